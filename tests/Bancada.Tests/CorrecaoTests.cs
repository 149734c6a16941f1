/*
 * Grades whole circuits end to end. Each test builds a bench with the same clicks a student uses,
 * wires it from a compact lead list, finishes the task and reads the saved grade, the report or
 * the static grading flags. Montar turns the list into Ligar calls once the modules are dragged
 * in, and Terminar confirms the finish and returns the task 1 report. g_circuitos gives one
 * complete circuit for each task from 2 to 11. The one-lead-moved theory reuses those rows, while
 * task 1 is kept apart in c_ckt1 and c_modulos1.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CorrecaoTests : Base
{
	/// <summary>
	/// Opens a task, drags the modules on and wires "a.x-b.y" pairs, where a and b index the bench:
	/// 0 the supply, 1 the task's motor, then the dragged modules in order.
	/// </summary>
	ModuloBase[] Montar(int tarefa, ModuloEnum[] modulos, string ligacoes)
	{
		AbrirTarefa(tarefa);
		return Montar(modulos, ligacoes);
	}

	/// <summary>The same on the task already open.</summary>
	ModuloBase[] Montar(ModuloEnum[] modulos, string ligacoes)
	{
		// The palette is opened before the drags. The loop asserts that each drag returned a
		// module, so a missing module fails here rather than at a wrong bench index later.
		Rodar("click Componentes");
		// The second argument follows the module's position as 2, 3, 2, 3; for five modules it
		// runs 2, 3, 2, 3, 2.
		for (int i = 0; i < modulos.Length; i++)
			Assert.NotNull(Arrastar(modulos[i], 2 + i % 2));
		// Leads are wired between PinoOff here and PinoOn below.
		Rodar("click cerrar", "click PinoOff");
		// The bench is snapshotted after every drag, so the indices in the lead list refer to this
		// array.
		ModuloBase[] bancada = ModuloBase.g_VetModulos.ToArray();
		// Pairs are split on single spaces. A double, leading or trailing space would give an
		// empty piece, and int.Parse would throw on it. That is why the tests that cut a lead out
		// also remove one neighbouring space.
		foreach (string par in ligacoes.Split(' '))
		{
			// Splitting on both separators gives four numbers. For example, "3.1-4.10" becomes [3,
			// 1, 4, 10], which wires bench[3] terminal 1 to bench[4] terminal 10.
			int[] n = par.Split('-', '.').Select(int.Parse).ToArray();
			Ligar(bancada[n[0]], n[1], bancada[n[2]], n[3]);
		}
		Rodar("click PinoOn");
		return bancada;
	}

	string Terminar()
	{
		// Finishes the task through the menu and checks that the confirmation text is drawn before
		// answering Si. It then returns the report in slot 1 of the status window's user, which
		// fits the task 1 benches that call it.
		Rodar("click Opciones", "click Terminar");
		Assert.True(Desenhou("¿Seguro que quieres terminar?\n Recuerde: Después de terminar, no podrá modificar esta tarea, \n simplemente rehágala"));
		Rodar("click Si");
		return ((WinStatusUsuario)Win.g_res.vetWin[(int)WinEnum.StatusUsuario]).user.vetCkts[1].relTxt;
	}

	/// <summary>Task 1: single-phase motor started by a contactor, behind a breaker, a thermal relay and the emergency button.</summary>
	const string c_ckt1 = "0.0-3.0 3.1-4.10 0.6-4.12 4.11-5.4 4.13-5.6 5.5-1.0 5.9-1.1 5.7-5.8 1.0-1.2 1.2-1.4 1.1-1.3 1.3-1.5 0.8-1.6 " +
		"0.10-5.2 5.3-6.2 6.3-2.6 2.7-2.8 2.9-4.5 4.5-4.8 2.8-4.4 4.9-0.11 2.8-4.0 4.1-2.2 2.3-0.13";
	/// <summary>
	/// These fields are kept outside g_circuitos, so the grading theory does not run task 1. The
	/// other tests rebuild task 1's row from them.
	/// </summary>
	static readonly ModuloEnum[] c_modulos1 = { ModuloEnum.SINALEIROS_BOTOES, ModuloEnum.DISJUNTOR_MONOPOLAR, ModuloEnum.CONTATOR, ModuloEnum.RELE_TERMICO, ModuloEnum.BOTAO_EMERGENCIA };

	/// <summary>The control circuit of tasks 1 and 2: emergency button, stop and start buttons, the seal-in and the run lamp.</summary>
	const string c_comando = "0.10-5.2 5.3-6.2 6.3-2.6 2.7-2.8 2.9-4.5 4.5-4.8 2.8-4.4 4.9-0.11 2.8-4.0 4.1-2.2 2.3-0.13";

	/// <summary>
	/// Each row holds a task number, the dragged modules and a lead list, in task order from 2 to
	/// 11, so index 6 is task 8. Row 4 uses c_estrelaTriangulo, which is declared further down.
	/// That works because a const is a compile-time value with no initialization order. c_comando
	/// is joined in at compile time the same way.
	/// </summary>
	public static readonly object[][] g_circuitos =
	{
		new object[] { 2, new[] { ModuloEnum.SINALEIROS_BOTOES, ModuloEnum.DISJUNTOR_TRIPOLAR, ModuloEnum.CONTATOR, ModuloEnum.RELE_TERMICO, ModuloEnum.BOTAO_EMERGENCIA },
			"0.0-3.0 0.2-3.2 0.4-3.4 3.1-4.10 3.3-4.12 3.5-4.14 4.11-5.4 4.13-5.6 4.15-5.8 5.5-1.0 5.7-1.2 5.9-1.4 1.1-1.3 1.3-1.5 0.8-1.6 " + c_comando },
		new object[] { 3, new[] { ModuloEnum.SINALEIROS_BOTOES, ModuloEnum.SINALEIROS_BOTOES, ModuloEnum.DISJUNTOR_TRIPOLAR, ModuloEnum.CONTATOR, ModuloEnum.CONTATOR, ModuloEnum.RELE_TERMICO, ModuloEnum.BOTAO_EMERGENCIA },
			"0.0-4.0 0.2-4.2 0.4-4.4 4.1-5.10 4.3-5.12 4.5-5.14 5.10-6.10 5.12-6.12 5.14-6.14 5.11-7.4 5.13-7.6 5.15-7.8 6.11-7.8 6.13-7.6 6.15-7.4 " +
			"7.5-1.0 7.7-1.2 7.9-1.4 1.1-1.3 1.3-1.5 0.8-1.6 0.10-7.2 7.3-8.2 8.3-2.6 2.7-2.8 2.9-5.5 2.8-5.4 5.5-6.2 6.3-5.8 5.9-0.11 " +
			"2.7-3.8 3.9-6.5 3.8-6.4 6.5-5.2 5.3-6.8 6.9-0.13 2.8-5.0 5.1-2.2 2.3-0.15 3.8-6.0 6.1-3.2 3.3-0.17" },
		new object[] { 4, new[] { ModuloEnum.SINALEIROS_BOTOES, ModuloEnum.DISJUNTOR_TRIPOLAR, ModuloEnum.CONTATOR, ModuloEnum.CONTATOR, ModuloEnum.CONTATOR,
			ModuloEnum.RELE_TERMICO, ModuloEnum.BOTAO_EMERGENCIA, ModuloEnum.TEMPORIZADOR_ESTRELA_TRIANGULO, ModuloEnum.RELE_FALTA_FASE }, c_estrelaTriangulo },
		new object[] { 5, new[] { ModuloEnum.SINALEIROS_BOTOES, ModuloEnum.SINALEIROS_BOTOES, ModuloEnum.DISJUNTOR_TRIPOLAR, ModuloEnum.CONTATOR, ModuloEnum.CONTATOR,
			ModuloEnum.CONTATOR, ModuloEnum.CONTATOR, ModuloEnum.RELE_TERMICO, ModuloEnum.BOTAO_EMERGENCIA, ModuloEnum.TEMPORIZADOR_ESTRELA_TRIANGULO, ModuloEnum.RELE_FALTA_FASE },
			"0.0-4.0 0.2-4.2 0.4-4.4 4.0-12.0 4.2-12.1 4.4-12.2 4.1-5.10 4.3-5.12 4.5-5.14 5.10-6.10 5.12-6.12 5.14-6.14 6.11-5.15 6.13-5.13 6.15-5.11 " +
			"5.11-9.4 5.13-9.6 5.15-9.8 9.5-1.0 9.7-1.2 9.9-1.4 0.8-1.6 1.1-7.10 1.3-7.12 1.5-7.14 7.11-7.13 7.13-7.15 5.11-8.10 5.13-8.12 5.15-8.14 8.11-7.14 8.13-7.10 8.15-7.12 " +
			"0.12-12.3 12.5-9.2 9.3-10.2 10.3-2.6 2.7-2.8 2.9-5.5 2.8-5.4 5.5-6.2 6.3-5.8 5.9-0.11 2.7-3.8 3.9-6.5 3.8-6.4 6.5-5.2 5.3-6.8 6.9-0.13 " +
			"2.7-5.0 2.7-6.0 5.1-6.1 5.1-11.0 11.1-0.19 5.1-11.2 11.3-8.2 8.3-7.8 7.9-0.15 11.4-7.2 7.3-8.8 8.9-0.17" },
		new object[] { 6, new[] { ModuloEnum.SINALEIROS_BOTOES, ModuloEnum.DISJUNTOR_TRIPOLAR, ModuloEnum.CONTATOR, ModuloEnum.CONTATOR, ModuloEnum.CONTATOR,
			ModuloEnum.RELE_TERMICO, ModuloEnum.BOTAO_EMERGENCIA, ModuloEnum.TEMPORIZADOR_ONDELAY, ModuloEnum.RELE_FALTA_FASE },
			"0.0-4.0 0.2-4.2 0.4-4.4 4.0-11.0 4.2-11.1 4.4-11.2 4.1-5.10 4.3-5.12 4.5-5.14 5.10-6.10 5.12-6.12 5.14-6.14 5.11-2.0 5.13-2.1 5.15-2.2 " +
			"2.13-7.10 2.14-7.12 2.15-7.14 7.11-7.13 7.13-7.15 2.7-8.4 2.8-8.6 2.9-8.8 6.11-8.4 6.13-8.6 6.15-8.8 8.5-1.0 8.7-1.2 8.9-1.4 1.1-1.3 1.3-1.5 0.8-1.6 " +
			"0.12-11.3 11.5-8.2 8.3-9.2 9.3-2.16 2.17-3.6 3.7-3.8 3.8-5.4 5.5-3.9 5.4-6.4 6.5-5.5 3.9-10.0 10.1-0.17 3.9-10.2 10.3-6.2 6.3-7.8 " +
			"10.2-6.6 6.7-5.8 10.4-7.6 7.7-6.8 5.9-0.11 6.9-0.13 7.9-0.15 3.8-6.0 6.1-3.2 3.3-0.19" },
		new object[] { 7, new[] { ModuloEnum.SINALEIROS_BOTOES, ModuloEnum.SINALEIROS_BOTOES, ModuloEnum.DISJUNTOR_TRIPOLAR, ModuloEnum.CONTATOR, ModuloEnum.CONTATOR,
			ModuloEnum.CONTATOR, ModuloEnum.CONTATOR, ModuloEnum.CONTATOR, ModuloEnum.RELE_TERMICO, ModuloEnum.BOTAO_EMERGENCIA, ModuloEnum.TEMPORIZADOR_ONDELAY, ModuloEnum.RELE_FALTA_FASE },
			"0.0-5.0 0.2-5.2 0.4-5.4 5.0-14.0 5.2-14.1 5.4-14.2 5.1-6.10 5.3-6.12 5.5-6.14 6.10-7.10 6.12-7.12 6.14-7.14 7.11-6.15 7.13-6.13 7.15-6.11 " +
			"6.11-8.10 6.13-8.12 6.15-8.14 6.11-9.10 6.13-9.12 6.15-9.14 8.11-2.0 8.13-2.1 8.15-2.2 2.13-10.10 2.14-10.12 2.15-10.14 10.11-10.13 10.13-10.15 " +
			"2.7-11.4 2.8-11.6 2.9-11.8 9.11-11.4 9.13-11.6 9.15-11.8 11.5-1.0 11.7-1.2 11.9-1.4 1.1-1.3 1.3-1.5 0.8-1.6 " +
			"0.12-14.3 14.5-11.2 11.3-12.2 12.3-2.16 2.17-3.6 3.7-3.8 3.7-4.8 3.9-6.5 3.8-6.4 6.5-7.2 7.3-6.8 6.9-0.11 4.9-7.5 4.8-7.4 7.5-6.2 6.3-7.8 7.9-0.13 " +
			"3.7-6.0 3.7-7.0 6.1-7.1 6.1-13.0 13.1-0.15 6.1-13.2 13.3-9.2 9.3-8.8 9.3-10.8 13.4-10.6 10.7-9.8 8.9-0.17 9.9-0.19 10.9-8.9" },
		new object[] { 8, new[] { ModuloEnum.SINALEIROS_BOTOES, ModuloEnum.SINALEIROS_BOTOES, ModuloEnum.DISJUNTOR_MOTOR, ModuloEnum.CONTATOR, ModuloEnum.CONTATOR,
			ModuloEnum.CONTATOR, ModuloEnum.BOTAO_EMERGENCIA, ModuloEnum.RELE_FALTA_FASE },
			"0.0-4.4 0.2-4.6 0.4-4.8 4.4-9.0 4.6-9.1 4.8-9.2 0.10-9.3 4.5-5.10 4.7-5.12 4.9-5.14 5.10-6.10 5.12-6.12 5.14-6.14 " +
			"5.11-1.2 5.13-1.5 5.15-1.1 6.11-1.4 6.13-1.3 6.15-1.0 7.11-1.2 7.13-1.5 7.15-1.1 7.10-7.12 7.12-7.14 0.8-1.6 " +
			"9.5-4.0 4.1-8.2 8.3-2.6 2.7-3.6 3.7-2.8 3.7-3.8 2.9-5.5 2.8-5.4 5.5-6.2 6.3-5.8 5.9-0.11 3.9-6.5 3.8-6.4 6.5-5.2 5.3-6.8 5.3-7.8 6.9-0.13 7.9-0.15 " +
			"3.7-5.0 5.1-2.2 2.3-0.17 3.7-6.0 6.1-3.2 3.3-0.19" },
		new object[] { 9, new[] { ModuloEnum.SINALEIROS_BOTOES, ModuloEnum.DISJUNTOR_MOTOR, ModuloEnum.CONTATOR, ModuloEnum.CONTATOR, ModuloEnum.CONTATOR, ModuloEnum.CONTATOR,
			ModuloEnum.BOTAO_EMERGENCIA, ModuloEnum.TEMPORIZADOR_ONDELAY, ModuloEnum.RELE_FALTA_FASE },
			"0.0-3.4 0.2-3.6 0.4-3.8 3.4-10.0 3.6-10.1 3.8-10.2 0.10-10.3 3.5-4.10 3.7-4.12 3.9-4.14 4.11-1.0 4.13-1.2 4.15-1.4 4.10-6.10 4.12-6.12 4.14-6.14 " +
			"6.11-5.11 6.13-5.13 6.15-5.15 1.1-5.10 1.3-5.12 1.5-5.14 5.11-1.6 5.13-1.8 5.15-1.10 5.10-7.10 5.12-7.12 5.14-7.14 7.11-7.13 7.13-7.15 1.7-1.9 1.9-1.11 1.12-0.8 " +
			"10.5-3.0 3.1-8.2 8.3-2.6 2.7-2.8 2.9-4.5 2.8-4.4 4.5-4.8 4.9-0.11 4.5-9.0 9.1-0.19 4.5-9.2 9.3-6.2 6.3-5.8 9.4-5.2 5.3-6.8 5.3-7.8 5.9-0.13 6.9-0.15 7.9-6.9 " +
			"2.7-4.0 4.1-2.2 2.3-0.17" },
		new object[] { 10, new[] { ModuloEnum.SINALEIROS_BOTOES, ModuloEnum.DISJUNTOR_MOTOR, ModuloEnum.CONTATOR, ModuloEnum.CONTATOR, ModuloEnum.CONTATOR, ModuloEnum.CONTATOR,
			ModuloEnum.BOTAO_EMERGENCIA, ModuloEnum.TEMPORIZADOR_ONDELAY, ModuloEnum.RELE_FALTA_FASE },
			"0.0-3.4 0.2-3.6 0.4-3.8 3.4-10.0 3.6-10.1 3.8-10.2 0.10-10.3 3.5-4.10 3.7-4.12 3.9-4.14 4.11-1.0 4.13-1.2 4.15-1.4 4.10-6.10 4.12-6.12 4.14-6.14 " +
			"6.11-5.11 6.13-5.13 6.15-5.15 1.1-5.10 1.3-5.12 1.5-5.14 5.11-1.6 5.13-1.8 5.15-1.10 5.10-7.10 5.12-7.12 5.14-7.14 7.11-4.13 7.13-4.15 7.15-4.11 " +
			"1.11-1.0 1.7-1.2 1.9-1.4 1.12-0.8 " +
			"10.5-3.0 3.1-8.2 8.3-2.6 2.7-2.8 2.9-4.5 2.8-4.4 4.5-4.8 4.9-0.11 4.5-9.0 9.1-0.19 4.5-9.2 9.3-6.2 6.3-5.8 9.4-5.2 5.3-6.8 5.3-7.8 5.9-0.13 6.9-0.15 7.9-6.9 " +
			"2.7-4.0 4.1-2.2 2.3-0.17" },
		new object[] { 11, new[] { ModuloEnum.SINALEIROS_BOTOES, ModuloEnum.SINALEIROS_BOTOES, ModuloEnum.DISJUNTOR_MONOPOLAR, ModuloEnum.INVERSOR_FREQUENCIA },
			"0.0-4.0 4.1-5.1 0.6-5.0 0.8-5.2 0.9-5.11 5.23-1.0 5.24-1.2 5.25-1.4 1.1-1.3 1.3-1.5 " +
			"5.10-2.8 2.9-5.4 5.20-2.6 2.7-5.5 2.8-3.8 3.9-5.6 0.10-2.2 2.3-0.11" },
	};

	/// <summary>Task 4: star/delta start behind the phase-loss relay; main (4), star (5) and delta (6) contactors, the timer (9).</summary>
	const string c_estrelaTriangulo = "0.0-3.0 0.2-3.2 0.4-3.4 3.0-10.0 3.2-10.1 3.4-10.2 0.12-10.3 10.5-7.2 3.1-4.10 3.3-4.12 3.5-4.14 " +
		"4.11-7.4 4.13-7.6 4.15-7.8 7.5-1.0 7.7-1.2 7.9-1.4 0.8-1.6 1.1-5.11 1.3-5.13 1.5-5.15 5.10-5.12 5.12-5.14 " +
		"4.11-6.10 4.13-6.12 4.15-6.14 6.11-1.5 6.13-1.1 6.15-1.3 " +
		"7.3-8.2 8.3-2.6 2.7-2.8 2.9-4.5 2.8-4.4 4.5-4.8 4.9-0.11 2.8-4.0 4.1-2.2 2.3-0.17 " +
		"4.5-9.0 9.1-0.19 4.5-9.2 9.3-6.2 6.3-5.8 5.9-0.13 9.4-5.2 5.3-6.8 6.9-0.15 5.9-6.9";

	/// <summary>
	/// Each row builds its bench and finishes without Terminar's prompt check. It then reads the
	/// grade back through Usuario.LoadArqByEmail, and a failure shows the report together with the
	/// scene's messages.
	/// </summary>
	[Theory]
	[MemberData(nameof(g_circuitos))]
	public void EachTasksCircuitGrades100(int tarefa, ModuloEnum[] modulos, string ligacoes)
	{
		Montar(tarefa, modulos, ligacoes);
		Rodar("click Opciones", "click Terminar", "click Si");
		Ckt ckt = Usuario.LoadArqByEmail("ana@x.com").vetCkts[tarefa];
		Assert.True(ckt.nota == 100, ckt.relTxt + string.Join("\n", Cena.Mensagens));
	}

	/// <summary>
	/// A task's circuit with one lead moved so that it runs but fails one safety test: the green lamp
	/// fed ahead of the emergency button, the stop button bridged, the run contactor left without its
	/// coil after the timer, a contactor that latches outside the emergency button and cuts both start
	/// buttons, the phase-loss relay's contact bridged. Grading withdraws the energized pass.
	/// </summary>
	[Theory]
	[InlineData(1, "4.1-2.2", "5.3-2.2")]
	[InlineData(2, "4.1-2.2", "5.3-2.2")]
	[InlineData(3, "5.1-2.2", "7.3-2.2")]
	[InlineData(4, "8.3-2.6", "8.3-2.7")]
	[InlineData(6, "2.17-3.6", "2.17-3.7")]
	[InlineData(6, " 10.4-7.6", "")]
	[InlineData(5, "2.7-2.8 2.9-5.5 2.8-5.4 5.5-6.2 6.3-5.8 5.9-0.11 2.7-3.8 3.9-6.5 3.8-6.4", "2.7-13.2 13.3-2.8 2.9-5.5 2.7-5.4 5.5-6.2 6.3-5.8 " +
		"5.9-0.11 13.3-3.8 3.9-6.5 2.7-6.4 9.3-7.0 7.1-13.8 9.3-13.4 13.5-13.8 13.9-0.11", ModuloEnum.CONTATOR)]
	[InlineData(4, "10.5-7.2", "0.10-7.2")]
	[InlineData(5, "12.5-9.2", "0.10-9.2")]
	[InlineData(6, "11.5-8.2", "0.10-8.2")]
	[InlineData(7, "14.5-11.2", "0.10-11.2")]
	[InlineData(8, "9.5-4.0", "0.12-4.0")]
	[InlineData(9, "10.5-3.0", "0.12-3.0")]
	[InlineData(10, "10.5-3.0", "0.12-3.0")]
	public void AFaultOnlyTheSafetyTestsFindLosesTheEnergizedPass(int tarefa, string de, string para, params ModuloEnum[] mais)
	{
		// g_circuitos has no task 1 row, so one is built here in the same three-slot shape.
		object[] ckt = tarefa == 1 ? new object[] { 1, c_modulos1, c_ckt1 } : g_circuitos.First(c => (int)c[0] == tarefa);
		// Replace does nothing when the text is absent, which would grade an unchanged, correct
		// circuit. This check makes a stale de fail at once. Replace also changes every
		// occurrence, so de has to match just the intended lead.
		Assert.Contains(de, (string)ckt[2]);
		// Modules from mais are dragged after the row's own and take the next bench indices. Task
		// 5 drags eleven modules into indices 2 to 12, so the added contactor is 13, as its leads
		// use. The case that replaces " 10.4-7.6" with nothing drops that lead along with its
		// leading space.
		Montar(tarefa, ((ModuloEnum[])ckt[1]).Concat(mais).ToArray(), ((string)ckt[2]).Replace(de, para));
		Rodar("click Opciones", "click Terminar", "click Si");
		// The flag is the static result left by the grading just run, and the saved report is
		// shown on failure.
		Assert.False(CorrecaoManager.g_sistemaEnergizadoCorreto, Usuario.LoadArqByEmail("ana@x.com").vetCkts[tarefa].relTxt);
	}

	[Fact]
	public void Task1sCircuitGrades100AndTheStatusShowsIt()
	{
		Montar(1, c_modulos1, c_ckt1);
		string rel = Terminar();
		// Finishing leaves the bench for the level2D scene.
		Assert.Equal("level2D", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
		Ckt ckt = Usuario.LoadArqByEmail("ana@x.com").vetCkts[1];
		Assert.True(ckt.nota == 100, rel);
		Assert.Contains("Apto", ckt.relTxt);
		Assert.NotNull(Jogador.Achar("SinalVd"));
		SemErros();
	}

	[Fact]
	public void ATaskOpenForMoreThanADayIsGradedWithItsTime()
	{
		Montar(1, c_modulos1, c_ckt1);
		// Moves the private start time 26.5 hours back by reflection. If _tempoIni is renamed,
		// GetField returns null and this line throws.
		typeof(LevelMain).GetField("_tempoIni", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
			.SetValue(Win.g_res.levelMain, System.DateTime.Now.AddHours(-26.5));
		// 26.5 hours reads as 26 horas, 30 minutos. The seconds depend on how long the run took,
		// so the check stops at "y".
		Assert.Contains("Tiempo de ejecución: 26 horas, 30 minutos y", Terminar());
	}

	[Fact]
	public void ASecondGradingScoresOnlyItsOwnBench()
	{
		Montar(1, c_modulos1, c_ckt1);
		Terminar();
		// The first finish has to grade 100 so that a lower second grade cannot be a leftover of
		// the first.
		Assert.Equal(100, Usuario.LoadArqByEmail("ana@x.com").vetCkts[1].nota);
		// rehacer reopens the same task, so the overload without AbrirTarefa rebuilds it.
		Rodar("click rehacer");
		// Removing " 0.8-1.6" together with its leading space keeps single spaces between pairs.
		Montar(c_modulos1, c_ckt1.Replace(" 0.8-1.6", string.Empty));
		Terminar();
		Assert.True(Usuario.LoadArqByEmail("ana@x.com").vetCkts[1].nota < 100);
	}

	[Fact]
	public void ACircuitGradesTheSameFromExecutionWithThePowerOn()
	{
		// Row 6 is task 8, which is why slot 8 is read below.
		object[] ckt8 = g_circuitos[6];
		Montar((int)ckt8[0], (ModuloEnum[])ckt8[1], (string)ckt8[2]);
		// Unlike the other grading tests, this bench is still in execution with the supply on when
		// Terminar is clicked.
		Executar();
		Clicar3D("obj0/chave");
		Rodar("click Opciones", "click Terminar", "click Si");
		Ckt ckt = Usuario.LoadArqByEmail("ana@x.com").vetCkts[8];
		Assert.True(ckt.nota == 100, ckt.relTxt);
	}

	[Fact]
	public void AThermalRelayWiredToTheMotorAloneStaysDeenergized()
	{
		// Bench index 2 is the relay, the only dragged module. "2.5-1.0" joins its terminal 5 to
		// the motor's terminal 0, and no lead reaches the relay from the supply.
		ModuloBase[] b = Montar(1, new[] { ModuloEnum.RELE_TERMICO }, "2.5-1.0");
		Executar();
		Clicar3D("obj0/chave");
		Assert.Contains(ErroEnum.DESENERGIZADO, b[2].Erro);
	}

	[Fact]
	public void AMissingWireLowersTheScoreAndNoClosesTheQuestion()
	{
		// Both cuts keep single spaces: one removes a lead with its leading space, the other
		// removes the first pair with its trailing space.
		Montar(1, c_modulos1, c_ckt1.Replace(" 2.3-0.13", string.Empty).Replace("0.0-3.0 ", string.Empty));
		// No has to close the prompt and leave no window open. Terminar then grades the incomplete
		// bench.
		Rodar("click Opciones", "click Terminar", "click No");
		Assert.Equal(WinEnum.Nada, Win.g_res.WinVisible);
		Terminar();
		Ckt ckt = Usuario.LoadArqByEmail("ana@x.com").vetCkts[1];
		Assert.True(ckt.nota < 100);
		Assert.Contains("En desarrollo", ckt.relTxt);
	}

	[Fact]
	public void TheReportCountsModeSwitchesShortsAndBurnedModules()
	{
		// Supply terminals 0 and 2 go to the contactor's terminals 8 and 9, as in the burned-coil
		// test of SimulacaoTests.
		ModuloBase[] b = Montar(1, new[] { ModuloEnum.CONTATOR }, "0.0-2.8 0.2-2.9");
		// ExecOff then Si lifts the padlock. Switching on burns the contactor, and OK returns to
		// installation.
		Rodar("click ExecOff", "click Si");
		Clicar3D("obj0/chave");
		Rodar("click OK", "click PinoOff");
		// With the contactor gone, b[0] is still the supply. Joining its terminals 1 and 2 is the
		// short that the next power-on hits.
		Ligar(b[0], 1, b[0], 2);
		Rodar("click PinoOn", "click ExecOff", "click Si");
		Clicar3D("obj0/chave");
		Rodar("click OK");
		string rel = Terminar();
		// Each fault's OK back to installation counts as a switch too; grading powers the short once more.
		Assert.Contains("Quitar el candado:\n4 veces", rel);
		Assert.Contains("Módulos quemados: *Módulo Contador Tripolar ID", rel);
		Assert.Contains("Cortocircuitos ocurridos 2 veces", rel);
		// A burned module and shorts leave the grade at zero.
		Assert.Equal(0, Usuario.LoadArqByEmail("ana@x.com").vetCkts[1].nota);
	}

	[Fact]
	public void AShortRemovedBeforeGradingIsNamedInTheVerdict()
	{
		// Appending " 0.1-0.3" adds a short between two supply terminals to an otherwise correct
		// task 1 circuit. It is the last lead wired.
		Montar(1, c_modulos1, c_ckt1 + " 0.1-0.3");
		Executar();
		Clicar3D("obj0/chave");
		// OK after the trip returns to installation, where the lead can be selected and deleted.
		Rodar("click OK");
		Fio curto = Fio.g_vetFio.Last();
		// A lead is clicked through its pin child, whose name is built from the lead's Id.
		Clicar3D(curto.name + "/pin" + curto.Id);
		Rodar("key Delete");
		string rel = Terminar();
		Assert.Contains("Cortocircuitos ocurridos 1 vez", rel);
		// One short is counted, yet the verdict is still Apto with a reservation.
		Assert.Contains("Apto: El Estudiante completó correctamente la instalación de los módulos con el motor en marcha, sin embargo", rel);
	}

	[Fact]
	public void TheTeacherViewsAGradedBenchLockedInExecution()
	{
		Montar(1, c_modulos1, c_ckt1);
		Terminar();
		// Logs out and back in as the teacher, then opens the student's graded bench.
		Rodar("click Opciones", "click Logout", "click Si");
		Logar(WinLogin.EmailProf, "prof_simul");
		Rodar("click Ana", "click BtOlhoOn");
		// The teacher's view runs in levelMain, locked in execution with every module predefined.
		// 24 is the number of pairs in c_ckt1: 13 power leads and 11 control leads.
		Assert.Equal("levelMain", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
		Assert.True(WinStatusUsuario.g_verCkt);
		Assert.Equal(ModosEnum.EXECUCAO, LevelMain.g_modo);
		Assert.All(ModuloBase.g_VetModulos, m => Assert.True(m.preDefinida));
		Assert.Equal(24, Fio.g_vetFio.Count);
		// Relatório toggles the report: the first click draws the saved text and the second hides
		// it.
		Rodar("click Relatório");
		Assert.True(Desenhou(Usuario.LoadArqByEmail("ana@x.com").vetCkts[1].relTxt));
		Rodar("click Relatório", "click Opciones");
		// The teacher's menu offers neither saving nor finishing.
		Assert.False(Desenhou("Guardar") || Desenhou("Terminar"));
		Rodar("click Volver al estado");
		Assert.True(Desenhou("Desea realmente volver?"));
		Rodar("click Si");
		// Going back returns to the status window, where the grade and the verdict are unchanged.
		Assert.Equal(WinEnum.StatusUsuario, Win.g_res.WinVisible);
		Ckt ckt = ((WinStatusUsuario)Win.g_res.vetWin[(int)WinEnum.StatusUsuario]).user.vetCkts[1];
		Assert.Equal(100, ckt.nota);
		Assert.Contains("Apto", ckt.relTxt);
	}
}
