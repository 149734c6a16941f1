/*
 * Replays a walk-through script, one command per line of tutorial.txt, through the player and
 * checks how the tutorial step, windows and saved mark change. AteLinha runs a slice of the
 * script, and Linha finds where a slice ends, so a test can replay up to a chosen command and then
 * act on its own. The script is read once, and every test shares it.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class TutorialTests : Base
{
	/// <summary>
	/// Loaded when the class is first used. If tutorial.txt is absent, the type initializer throws
	/// and every test in the class fails.
	/// </summary>
	static readonly string[] g_roteiro = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "tutorial.txt"));

	/// <summary>Runs the walk-through script from its line de up to (not including) its line n.</summary>
	void AteLinha(int n, int de = 0)
	{
		// The upper bound is exclusive, so the line at index n is left for the caller to run or
		// replace. The assert fails at the first reply containing "no control".
		for (int i = de; i < n; i++)
			Assert.DoesNotContain("no control", jogador.Executar(g_roteiro[i]));
	}

	/// <summary>
	/// Gives the first exact match at or after apos, or -1. With -1 as n, AteLinha runs nothing.
	/// </summary>
	int Linha(string comando, int apos = 0)
	{
		return Array.IndexOf(g_roteiro, comando, apos);
	}

	[Fact]
	public void EveryStepMovesOnToTheEndAndTheStatusShowsTheTaskDone()
	{
		TutPassos passo = TutPassos.Nada, maximo = TutPassos.Nada;
		foreach (string linha in g_roteiro)
		{
			Assert.DoesNotContain("no control", jogador.Executar(linha));
			// The step may only rise, or drop back to Nada.
			Assert.True(LevelMain.tutPasso >= passo || LevelMain.tutPasso == TutPassos.Nada, linha);
			passo = LevelMain.tutPasso;
			// maximo keeps the highest step, because the step may return to Nada by the end.
			maximo = passo > maximo ? passo : maximo;
		}
		Assert.Equal(TutPassos.ConfirmeFinalizar, maximo);
		Assert.Equal(WinEnum.StatusUsuario, Win.g_res.WinVisible);
		Assert.True(Desenhou("rehacer"));
		// The tutorial user's slot 0 ends with a mark of 100.
		Assert.Equal(100, Usuario.LoadArqByEmail("ana@x.com").vetCkts[0].nota);
		SemErros();
	}

	[Fact]
	public void TheGreenLampAndTheTestLampLightOnTheirSteps()
	{
		AteLinha(Linha("point obj1/botao_verde"));
		Assert.Equal(TutPassos.CliqueBotoeira, LevelMain.tutPasso);
		Rodar("point obj1/botao_verde", "press");
		Assert.True(Modulo<ModuloSinaleirosBotoes>().sinaleiroVerdeOn);
		Assert.Equal(TutPassos.CliqueLampTeste, LevelMain.tutPasso);
		Rodar("release", "click LampOff");
		Clicar3D("obj1/bases/base_2");
		Clicar3D("obj1/bases/base_3");
		Rodar("point obj1/botao_verde", "press");
		Assert.True(LampadaTeste.g_ligada);
		Assert.Equal(TutPassos.CliqueOpcoes, LevelMain.tutPasso);
	}

	[Fact]
	public void OtherTerminalsAndDeletingModulesDoNotAdvanceAStep()
	{
		AteLinha(Linha("click PinoOff"));
		Clicar3D("obj1");
		Assert.Same(ModuloBase.g_VetModulos[1], ModuloBase.g_modulo);
		Rodar("key Delete");
		Assert.Equal(2, ModuloBase.g_VetModulos.Count);
		Assert.Equal(TutPassos.CliquePinoBananaLiga, LevelMain.tutPasso);

		// Resumes at the "click PinoOff" line, which the first slice stopped before, and runs up
		// to the R terminal command.
		AteLinha(Linha("point obj0/bases/base_0"), Linha("click PinoOff"));
		Assert.Equal(TutPassos.CliqueBorneR, LevelMain.tutPasso);
		Clicar3D("obj0/bases/base_2");
		Assert.Equal(TutPassos.CliqueBorneR, LevelMain.tutPasso);
		Assert.False(Fio.g_instalandoFio);
	}

	[Fact]
	public void SaveAndEarlyFinishAreRefusedWithTheirMessages()
	{
		AteLinha(Linha("click Componentes"));
		Rodar("click Opciones", "click Guardar");
		Assert.True(Desenhou("La opción Guardar está deshabilitada en el Tutorial"));
		Rodar("click Terminar");
		Assert.True(Desenhou("Termina el tutorial solo a la hora solicitada"));
		Assert.Equal(TutPassos.CliqueComponentes, LevelMain.tutPasso);
		Rodar("click Continuar");
		Assert.Equal(WinEnum.Nada, Win.g_res.WinVisible);
	}
}
