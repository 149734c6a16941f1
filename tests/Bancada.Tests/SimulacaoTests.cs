/*
 * Drives execution mode through the supply switch, push buttons and test lamp. The tests check
 * lamps, the contactor seal-in, motor direction, and how burns and shorts are handled. Each test
 * builds a bench with Montar, wires it by terminal index, enters execution and reads module state
 * or the static flags and counters left by the run.
 */
using UnityEngine;
using Xunit;

public class SimulacaoTests : Base
{
	[Fact]
	public void ExecutionAsksToLiftThePadlockAndEachSwitchIsCounted()
	{
		Montar();
		Rodar("click ExecOff");
		Assert.True(Desenhou("¿Quiere quitar el candado?"));
		// Answering No leaves the padlock on.
		Rodar("click No");
		Assert.Equal(ModosEnum.INSTALACAO, LevelMain.g_modo);
		Executar();
		Assert.Equal(ModosEnum.EXECUCAO, LevelMain.g_modo);
		Assert.Equal(ModuloEnum.NADA, LevelMain.g_Instancia);
		// LeftShift leaves execution at once, and re-entering asks again. The three counted
		// switches are Executar, this LeftShift and the Si.
		Rodar("key LeftShift");
		Assert.Equal(ModosEnum.INSTALACAO, LevelMain.g_modo);
		Rodar("key LeftShift", "click Si");
		Assert.Equal(ModosEnum.EXECUCAO, LevelMain.g_modo);
		Assert.Equal(3, Win.g_res.levelMain.QtdAlternouModos);
	}

	[Fact]
	public void TheDisconnectSwitchPowersTheGreenButtonAndLamp()
	{
		ModuloSinaleirosBotoes sinal = (ModuloSinaleirosBotoes)Montar(ModuloEnum.SINALEIROS_BOTOES)[0];
		// Supply 10 goes to the green button's terminal 8, its 9 to lamp terminal 2, and terminal
		// 3 back to supply 11. The asserts below show the lamp lit while the button is held and
		// dark before and after.
		Ligar(fonte, 10, sinal, 8);
		Ligar(sinal, 9, sinal, 2);
		Ligar(sinal, 3, fonte, 11);
		Executar();
		Clicar3D("obj0/chave");
		Assert.True(fonte.taLigado);
		Assert.Contains(sinal.VetTensaoBornesEntrada[8], t => t.TpTensao == TpTensaoEnum.POSITIVO);
		Assert.False(sinal.sinaleiroVerdeOn);
		Rodar("point " + sinal.name + "/botao_verde", "press");
		Assert.True(sinal.botaoVerdePress);
		Assert.True(sinal.sinaleiroVerdeOn);
		Rodar("release");
		Assert.False(sinal.sinaleiroVerdeOn);
		// Going back to installation also switches the supply off.
		Rodar("key LeftShift");
		Assert.False(fonte.taLigado);
		SemErros();
	}

	[Fact]
	public void StartAndStopAMotorThroughTheContactorAndItsSealIn()
	{
		ModuloBase[] m = Montar(ModuloEnum.SINALEIROS_BOTOES, ModuloEnum.CONTATOR, ModuloEnum.BOTAO_EMERGENCIA);
		ModuloSinaleirosBotoes sinal = (ModuloSinaleirosBotoes)m[0];
		ModuloBase contator = m[1], emergencia = m[2];
		ModuloMotorTrifasico6 motor = Modulo<ModuloMotorTrifasico6>();
		// The control path runs emergency 2-3, stop 6-7 and start 8-9 into coil terminal 8, with
		// coil 9 back to supply 11. Contactor contacts 0-1 bridge the start button so the coil
		// holds after release, and contacts 10 to 15 carry the phases to the motor.
		Ligar(fonte, 10, emergencia, 2);
		Ligar(emergencia, 3, sinal, 6);
		Ligar(sinal, 7, sinal, 8);
		Ligar(sinal, 9, contator, 8);
		Ligar(contator, 9, fonte, 11);
		Ligar(sinal, 8, contator, 0);
		Ligar(contator, 1, sinal, 9);
		Ligar(fonte, 0, contator, 10);
		Ligar(fonte, 2, contator, 12);
		Ligar(fonte, 4, contator, 14);
		Ligar(contator, 11, motor, 0);
		Ligar(contator, 13, motor, 2);
		Ligar(contator, 15, motor, 4);
		Ligar(motor, 1, motor, 3);
		Ligar(motor, 3, motor, 5);
		Executar();
		Clicar3D("obj0/chave");
		Assert.Contains(ErroEnum.DESENERGIZADO, motor.Erro);

		Clicar3D(sinal.name + "/botao_verde");
		Assert.True(contator.taLigado);
		Assert.DoesNotContain(ErroEnum.DESENERGIZADO, motor.Erro);
		Assert.False(motor.FasesTrocadas);

		Clicar3D(sinal.name + "/botao_vermelho");
		Assert.False(contator.taLigado);
		Assert.Contains(ErroEnum.DESENERGIZADO, motor.Erro);

		// Starting again and then pressing emergency breaks the seal-in, and the motor stops.
		Clicar3D(sinal.name + "/botao_verde");
		Clicar3D(emergencia.name + "/botao");
		Assert.Contains(ErroEnum.DESENERGIZADO, motor.Erro);
		SemErros();
	}

	[Fact]
	public void SwappedPhasesRunTheMotorBackwardsAndDeltaRunsIt()
	{
		Montar();
		ModuloMotorTrifasico6 motor = Modulo<ModuloMotorTrifasico6>();
		// Phases 2 and 4 reach the motor swapped, and joining 0-5, 2-1 and 4-3 makes a delta, so
		// the motor runs reversed.
		Ligar(fonte, 0, motor, 0);
		Ligar(fonte, 4, motor, 2);
		Ligar(fonte, 2, motor, 4);
		Ligar(motor, 0, motor, 5);
		Ligar(motor, 2, motor, 1);
		Ligar(motor, 4, motor, 3);
		Executar();
		Clicar3D("obj0/chave");
		Assert.DoesNotContain(ErroEnum.DESENERGIZADO, motor.Erro);
		Assert.True(motor.FasesTrocadas);
	}

	[Fact]
	public void AnACCoilBurnsTheContactorAndOkRemovesIt()
	{
		ModuloBase contator = Montar(ModuloEnum.CONTATOR)[0];
		// Two phases across the coil burn the contactor, and OK removes it together with every
		// lead.
		Ligar(fonte, 0, contator, 8);
		Ligar(fonte, 2, contator, 9);
		Executar();
		Clicar3D("obj0/chave");
		Assert.True(Desenhou("Hay un módulo(s) quemado.Haga clic en 'Aceptar' para eliminarlos y volver al modo de instalación."));
		Rodar("click OK");
		Assert.DoesNotContain(contator, ModuloBase.g_VetModulos);
		// Destroyed Unity objects test false, so FindAll(f => f) keeps only leads that still
		// exist.
		Assert.Empty(Fio.g_vetFio.FindAll(f => f));
		Assert.Contains("Contador Tripolar ID", CorrecaoManager.g_modulosQueimadosTxt);
		Assert.Equal(ModosEnum.INSTALACAO, LevelMain.g_modo);
	}

	[Fact]
	public void AShortWithNoProtectionTripsTheGeneralBreaker()
	{
		Montar();
		// Supply terminals 1 and 2 are joined with no breaker between them.
		Ligar(fonte, 1, fonte, 2);
		Executar();
		Clicar3D("obj0/chave");
		Assert.True(ModuloAlimentacao.g_caiuDisjuntorGeral);
		Assert.False(fonte.taLigado);
		Assert.True(Desenhou("OK"));
		Rodar("click OK");
		Assert.Equal(1, CorrecaoManager.g_qtdCurtoCkt);
		Assert.Equal(ModosEnum.INSTALACAO, LevelMain.g_modo);
	}

	[Fact]
	public void TheTestLampLightsBetweenDifferentPotentialsOnly()
	{
		Montar();
		Executar();
		Clicar3D("obj0/chave");
		Rodar("click LampOff");
		Assert.True(LampadaTeste.g_ativado);
		// Each pair is two supply terminals clicked in turn, and the lamp has to light exactly
		// where acende says.
		string[][] pares = { new[] { "0", "2" }, new[] { "0", "1" }, new[] { "10", "11" }, new[] { "10", "12" }, new[] { "4", "8" }, new[] { "6", "8" } };
		bool[] acende = { true, false, true, false, true, false };
		for (int i = 0; i < pares.Length; i++)
		{
			Clicar3D("obj0/bases/base_" + pares[i][0]);
			Clicar3D("obj0/bases/base_" + pares[i][1]);
			Assert.Equal(acende[i], LampadaTeste.g_ligada);
		}
		// F turns the test lamp off and clears its lit state.
		Rodar("key F");
		Assert.False(LampadaTeste.g_ativado);
		Assert.False(LampadaTeste.g_ligada);
	}
}
