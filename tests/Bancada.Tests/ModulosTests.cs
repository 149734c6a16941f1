/*
 * Exercises single modules on small benches. Each test drags one to three modules, wires them to
 * the supply fonte by terminal index, powers the bench and checks switch state, per-terminal
 * output voltages or error flags. Wiring again after a power-on first needs LeftShift back to
 * installation and then PinoOff.
 */
using UnityEngine;
using Xunit;

public class ModulosTests : Base
{
	/// <summary>
	/// This overload takes no arguments. It enters execution and turns the supply's switch on,
	/// while the four-argument Ligar still wires leads.
	/// </summary>
	void Ligar()
	{
		Executar();
		Clicar3D("obj0/chave");
	}

	/// <summary>
	/// A module counts as powered when its error list lacks DESENERGIZADO.
	/// </summary>
	static bool Energizado(ModuloBase m)
	{
		return !m.Erro.Contains(ErroEnum.DESENERGIZADO);
	}

	[Fact]
	public void EveryModuleOfThePaletteIsPlacedNamesItsTerminalsAndTakesALead()
	{
		ModuloEnum[] modulos = { ModuloEnum.DISJUNTOR_TRIPOLAR, ModuloEnum.DISJUNTOR_MOTOR, ModuloEnum.DISJUNTOR_MONOPOLAR, ModuloEnum.RELE_TERMICO,
			ModuloEnum.CONTATOR_TEMPORIZADOR, ModuloEnum.INVERSOR_FREQUENCIA, ModuloEnum.RELE_FALTA_FASE, ModuloEnum.TEMPORIZADOR_ESTRELA_TRIANGULO,
			ModuloEnum.TEMPORIZADOR_ONDELAY, ModuloEnum.TEMPORIZADOR_OFFDELAY, ModuloEnum.FIM_CURSO, ModuloEnum.SENSOR_INDUTIVO };
		ModuloBase[] vet = Montar(modulos);
		for (int i = 0; i < modulos.Length; i++)
		{
			Assert.Equal(modulos[i], vet[i].Modulo);
			// Each module names as many terminals as Res.vetQtdBornes gives for its kind, and none
			// of the names is empty.
			Assert.Equal(Res.vetQtdBornes[(int)modulos[i]], vet[i].vetNomeBornes.Length);
			Assert.DoesNotContain(string.Empty, vet[i].vetNomeBornes);
			// Pointing at base_1 has to show the name of terminal 1 as the hint.
			Rodar("point " + vet[i].name + "/bases/base_1");
			Assert.Equal(vet[i].vetNomeBornes[1], LevelMain.g_hint);
			// One lead is added per pass, so lead i is the one just added and has to be listed on
			// terminal 1.
			Ligar(fonte, 10, vet[i], 1);
			Assert.Contains(Fio.g_vetFio[i], vet[i].vetFios[1]);
		}
		SemErros();
	}

	[Fact]
	public void BreakersSwitchByTheirLeverAndTripOnAShort()
	{
		ModuloBase[] m = Montar(ModuloEnum.DISJUNTOR_TRIPOLAR, ModuloEnum.DISJUNTOR_MONOPOLAR);
		ModuloBase tripolar = m[0], monopolar = m[1];
		Ligar(fonte, 0, tripolar, 0);
		Ligar(fonte, 2, tripolar, 2);
		Ligar(fonte, 6, monopolar, 0);
		// Joining terminals 1 and 3 of the three-pole breaker makes a short behind it, which
		// appears once its lever closes.
		Ligar(tripolar, 1, tripolar, 3);
		Ligar();
		Assert.False(ModuloAlimentacao.g_caiuDisjuntorGeral);
		Clicar3D(monopolar.name + "/alavanca");
		Assert.True(monopolar.taLigado);
		// Closing the single-pole breaker puts neutral on its terminal 1.
		Assert.Contains(monopolar.VetTensaoBornesSaida[1], t => t.TpTensao == TpTensaoEnum.N);

		// Closing the three-pole breaker onto the short trips it and sets the protection flag,
		// while the general breaker stays on. OK then counts one protection trip and returns to
		// installation.
		Clicar3D(tripolar.name + "/alavanca");
		Assert.False(tripolar.taLigado);
		Assert.True(ModuloBase.g_caiuModuloProtecao);
		Assert.False(ModuloAlimentacao.g_caiuDisjuntorGeral);
		Assert.True(Desenhou("Circuito desconectado por un módulo de protección. \nHaga clic en 'Aceptar' para eliminarlos y volver al modo de instalación."));
		Rodar("click OK");
		Assert.Equal(1, CorrecaoManager.g_qtdProtecaoCaiu);
		Assert.Equal(ModosEnum.INSTALACAO, LevelMain.g_modo);
	}

	[Fact]
	public void AShortAheadOfABreakerTripsTheGeneralBreakerAlone()
	{
		ModuloBase tripolar = Montar(ModuloEnum.DISJUNTOR_TRIPOLAR)[0];
		// Two phases on the same input terminal short ahead of the breaker. The general breaker
		// trips even though this breaker stays closed, and no protection trip is counted.
		Ligar(fonte, 0, tripolar, 0);
		Ligar(fonte, 2, tripolar, 0);
		Executar();
		Clicar3D(tripolar.name + "/alavanca");
		Clicar3D("obj0/chave");
		Assert.True(ModuloAlimentacao.g_caiuDisjuntorGeral);
		Assert.True(tripolar.taLigado);
		Rodar("click OK");
		Assert.Equal(0, CorrecaoManager.g_qtdProtecaoCaiu);
	}

	[Fact]
	public void AMotorBreakerOnTwoPhasesWithNoMotorStaysOn()
	{
		ModuloBase disjuntor = Montar(ModuloEnum.DISJUNTOR_MOTOR)[0];
		// Two phases reach the motor breaker with nothing on its outputs, and closing its lever
		// must not trip it.
		Ligar(fonte, 0, disjuntor, 4);
		Ligar(fonte, 2, disjuntor, 6);
		Ligar();
		Clicar3D(disjuntor.name + "/alavanca");
		Assert.True(disjuntor.taLigado);
	}

	[Fact]
	public void ThermalRelayTripsOnTwoPhasesAndOkSwitchesItBackOn()
	{
		ModuloBase rele = Montar(ModuloEnum.RELE_TERMICO)[0];
		// Control voltage goes on terminal 2 and one phase on terminal 4, with output 5 to the
		// motor. With one phase, the relay stays closed and terminal 3 is positive.
		Ligar(fonte, 10, rele, 2);
		Ligar(fonte, 0, rele, 4);
		Ligar(rele, 5, Modulo<ModuloMotorTrifasico6>(), 0);
		Ligar();
		Assert.True(rele.taLigado);
		Assert.Contains(rele.VetTensaoBornesSaida[3], t => t.TpTensao == TpTensaoEnum.POSITIVO);
		// LeftShift returns to installation so that a second phase can be wired.
		Rodar("key LeftShift", "click PinoOff");
		Ligar(fonte, 2, rele, 6);
		Ligar();
		// With two phases the relay trips and terminal 3 loses its positive voltage. OK resets it
		// and draws the reset message.
		Assert.False(rele.taLigado);
		Assert.Empty(rele.VetTensaoBornesSaida[3].FindAll(t => t.TpTensao == TpTensaoEnum.POSITIVO));
		Rodar("click OK");
		Assert.True(rele.taLigado);
		Assert.True(Desenhou("Restablecimiento del relé térmico\n"));
	}

	[Fact]
	public void PhaseLossRelayClosesOnlyWithAllThreePhases()
	{
		ModuloBase rele = Montar(ModuloEnum.RELE_FALTA_FASE)[0];
		// Two phases plus control on terminal 3 leave the relay open with positive on terminal 4.
		// The third phase on terminal 2 closes it and moves the positive to terminal 5.
		Ligar(fonte, 0, rele, 0);
		Ligar(fonte, 2, rele, 1);
		Ligar(fonte, 10, rele, 3);
		Ligar();
		Assert.False(rele.taLigado);
		Assert.Contains(rele.VetTensaoBornesSaida[4], t => t.TpTensao == TpTensaoEnum.POSITIVO);
		Rodar("key LeftShift", "click PinoOff");
		Ligar(fonte, 4, rele, 2);
		Ligar();
		Assert.True(rele.taLigado);
		Assert.Contains(rele.VetTensaoBornesSaida[5], t => t.TpTensao == TpTensaoEnum.POSITIVO);
	}

	[Fact]
	public void TimersChangeTheirContactsAfterTheirTimeOrAtOnceWhenForced()
	{
		ModuloBase[] m = Montar(ModuloEnum.TEMPORIZADOR_ONDELAY, ModuloEnum.TEMPORIZADOR_ESTRELA_TRIANGULO, ModuloEnum.TEMPORIZADOR_OFFDELAY);
		var onDelay = (ModuloTemporizadorOnDelay)m[0];
		var estrela = (ModuloTemporizadorEstrelaTriangulo)m[1];
		// All three timers take supply terminals 10, 11 and 12 on their terminals 0 to 2.
		foreach (ModuloBase t in m)
		{
			Ligar(fonte, 10, t, 0);
			Ligar(fonte, 11, t, 1);
			Ligar(fonte, 12, t, 2);
		}
		// Setting the star-delta timer to 30 keeps it unswitched after the 260 frames that switch
		// the on-delay timer.
		estrela._tempoSelec = 30;
		Ligar();
		Assert.False(onDelay.taLigado);
		Assert.True(m[2].taLigado);
		Assert.Contains(estrela.VetTensaoBornesSaida[3], t => t.TpTensao == TpTensaoEnum.POSITIVO);
		Assert.Empty(estrela.VetTensaoBornesSaida[4]);
		Rodar("frames 260");
		Assert.True(onDelay.taLigado);
		Assert.Contains(onDelay.VetTensaoBornesSaida[4], t => t.TpTensao == TpTensaoEnum.POSITIVO);
		Assert.False(estrela.taLigado);

		// forcaTrocarContatos makes the next Validar swap the star-delta contacts at once, moving
		// positive from terminal 3 to terminal 4.
		estrela.forcaTrocarContatos = true;
		Win.g_res.levelMain.validaManager.Validar();
		Assert.Contains(estrela.VetTensaoBornesSaida[4], t => t.TpTensao == TpTensaoEnum.POSITIVO);
		Assert.Empty(estrela.VetTensaoBornesSaida[3]);

		// Switching the supply off leaves the off-delay timer on until 260 more frames pass.
		Clicar3D("obj0/chave");
		Assert.True(m[2].taLigado);
		Rodar("frames 260");
		Assert.False(m[2].taLigado);
	}

	[Fact]
	public void TheInverterRunsTheMotorFromItsControlInputs()
	{
		ModuloBase[] m = Montar(ModuloEnum.INVERSOR_FREQUENCIA, ModuloEnum.SINALEIROS_BOTOES, ModuloEnum.SINALEIROS_BOTOES);
		ModuloBase inversor = m[0];
		ModuloSinaleirosBotoes sinal = (ModuloSinaleirosBotoes)m[1], reverso = (ModuloSinaleirosBotoes)m[2];
		ModuloMotorTrifasico6 motor = Modulo<ModuloMotorTrifasico6>();
		// Inverter terminal 10 feeds both button modules. Each green button, on 8-9, closes into
		// inverter input 6 or 4, and the first module's red button, on 6-7, sits between terminals
		// 20 and 5.
		Ligar(inversor, 10, reverso, 8);
		Ligar(reverso, 9, inversor, 6);
		Ligar(fonte, 0, inversor, 1);
		Ligar(fonte, 6, inversor, 0);
		Ligar(inversor, 10, sinal, 8);
		Ligar(sinal, 9, inversor, 4);
		Ligar(inversor, 20, sinal, 6);
		Ligar(sinal, 7, inversor, 5);
		// Outputs 23 to 25 go to motor terminals 0, 2 and 4, with terminals 1, 3 and 5 joined.
		for (int i = 0; i < 3; i++)
			Ligar(inversor, 23 + i, motor, 2 * i);
		Ligar(motor, 1, motor, 3);
		Ligar(motor, 3, motor, 5);
		Ligar();
		Assert.True(Energizado(inversor));
		Assert.False(Energizado(motor));
		Clicar3D(sinal.name + "/botao_verde");
		Assert.True(Energizado(motor));
		Clicar3D(sinal.name + "/botao_vermelho");
		Assert.False(Energizado(motor));
		// The second module's green button reverses the motor, and pressing the first module's
		// green button restores the forward order.
		Clicar3D(reverso.name + "/botao_verde");
		Assert.True(motor.FasesTrocadas);
		Rodar("point " + sinal.name + "/botao_verde", "press");
		Assert.False(motor.FasesTrocadas);
	}

	[Fact]
	public void TheInverterStaysOffWithOnePhaseOnLAndN()
	{
		ModuloBase inversor = Montar(ModuloEnum.INVERSOR_FREQUENCIA)[0];
		// A phase goes on inverter terminal 1 and supply terminal 1 on terminal 0. The inverter
		// stays unpowered and its terminal 10 carries nothing.
		Ligar(fonte, 0, inversor, 1);
		Ligar(fonte, 1, inversor, 0);
		Ligar();
		Assert.False(Energizado(inversor));
		Assert.Empty(inversor.VetTensaoBornesSaida[10]);
	}

	[Fact]
	public void TheAutotransformerFeedsItsTapsWhenItsStarIsClosed()
	{
		// The autotransformer comes with the task 6 bench, so fonte is fetched again from that
		// bench.
		AbrirTarefa(6);
		fonte = Modulo<ModuloAlimentacao>();
		ModuloBase auto = Modulo<ModuloAutoTransformador>();
		Rodar("click PinoOff");
		Ligar(fonte, 0, auto, 0);
		Ligar();
		Assert.Empty(auto.VetTensaoBornesSaida[10]);
		Rodar("key LeftShift", "click PinoOff");
		// Joining terminals 13, 14 and 15 closes the star, after which taps 10 and 7 carry phase
		// R.
		Ligar(auto, 13, auto, 14);
		Ligar(auto, 14, auto, 15);
		Ligar();
		Assert.Contains(auto.VetTensaoBornesSaida[10], t => t.TpTensao == TpTensaoEnum.R);
		Assert.Contains(auto.VetTensaoBornesSaida[7], t => t.TpTensao == TpTensaoEnum.R);
	}

	[Fact]
	public void LimitSwitchAndSensorSwitchWhenClicked()
	{
		ModuloBase[] m = Montar(ModuloEnum.FIM_CURSO, ModuloEnum.SENSOR_INDUTIVO);
		ModuloBase fim = m[0], sensor = m[1];
		Ligar(fonte, 10, fim, 0);
		Ligar(fonte, 12, fim, 2);
		Ligar(fonte, 14, sensor, 0);
		Ligar(fonte, 11, sensor, 1);
		Ligar();
		Assert.Contains(fim.VetTensaoBornesSaida[3], t => t.TpTensao == TpTensaoEnum.POSITIVO);
		Assert.Empty(sensor.VetTensaoBornesSaida[2]);
		// Clicking the roller moves positive from terminal 3 to terminal 1. Clicking the target
		// puts positive on the sensor's output 2.
		Clicar3D(fim.name + "/rolete");
		Clicar3D(sensor.name + "/alvo");
		Assert.Contains(fim.VetTensaoBornesSaida[1], t => t.TpTensao == TpTensaoEnum.POSITIVO);
		Assert.Empty(fim.VetTensaoBornesSaida[3]);
		Assert.Contains(sensor.VetTensaoBornesSaida[2], t => t.TpTensao == TpTensaoEnum.POSITIVO);
	}

	[Fact]
	public void ATimersSettingComesBackWithTheSavedBench()
	{
		var timer = (ModuloTemporizadorOnDelay)Montar(ModuloEnum.TEMPORIZADOR_ONDELAY)[0];
		Rodar("click PinoOn");
		// Two clicks on the adjustment give 15. Saving, leaving and continuing reloads the bench,
		// and the value has to survive.
		Clicar3D(timer.name + "/ajuste");
		Clicar3D(timer.name + "/ajuste");
		Assert.Equal(15, timer._tempoSelec);
		Rodar("click Opciones", "click Guardar", "click OK", "click Opciones", "click Volver al estado", "click No", "click continuar");
		Assert.Equal(15, Modulo<ModuloTemporizadorOnDelay>()._tempoSelec);
	}
}
