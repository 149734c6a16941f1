/*
 * Integration tests that drive the program through player commands: Base logs a learner in, opens
 * a task row and sends clicks, key presses, drags and frame runs, and each test then checks the
 * program's statics (ModuloBase.g_VetModulos, Fio.g_vetFio, Win.g_res.WinVisible, LevelMain
 * fields) and whether a text or object was drawn. Each test starts from statics restored by Base
 * and its own temporary data folder, and most tests end with SemErros, which fails on any logged
 * message that starts with ERROR.
 */
using UnityEngine;
using Xunit;

public class BancadaTests : Base
{
	[Fact]
	public void OpeningATaskPlacesTheSupplyAndTheTasksMotor()
	{
		// Row 7 of the status list is clicked, because AbrirTarefa opens row n + 1. A task above 0
		// is licensed first.
		AbrirTarefa(6);
		Assert.Equal("levelMain", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
		foreach (string t in new[] { "Circuito", "Componentes", "Editar login", "Opciones", "TAREA 06", WinCkt.vetLbCkt[6], "PinoOff", "ExecOff" })
			Assert.True(Desenhou(t), t);
		// Task 6 places exactly three modules: the supply in slot 1, the three-phase motor in slot
		// 5 and the autotransformer.
		Assert.Equal(3, ModuloBase.g_VetModulos.Count);
		Assert.Equal("pos_modulos_1", Modulo<ModuloAlimentacao>().transform.parent.name);
		Assert.Equal("pos_modulos_5", Modulo<ModuloMotorTrifasico6>().transform.parent.name);
		Assert.NotNull(Modulo<ModuloAutoTransformador>());
		Assert.True(Modulo<ModuloMotorTrifasico6>().preDefinida);
		SemErros();
	}

	[Fact]
	public void TheTutorialGetsOnlyTheSupply()
	{
		// Task 0 is opened without a licence, and only the supply module is placed.
		AbrirTarefa(0);
		Assert.Single(ModuloBase.g_VetModulos);
		Assert.True(Desenhou("TAREA 00"));
	}

	[Fact]
	public void CircuitWindowShowsTheDiagramOpensThePdfAndCloses()
	{
		AbrirTarefa(3);
		Rodar("click Circuito");
		Assert.True(Desenhou("circuito3"));
		// Messages are cleared so that the pdf check sees only what the "abrir pdf" click logged.
		Cena.Mensagens.Clear();
		Rodar("click abrir pdf");
		Assert.Contains(Cena.Mensagens, m => m.EndsWith("/../pdf/circuito3.pdf"));
		Rodar("click cerrar");
		Assert.Equal(WinEnum.Nada, Win.g_res.WinVisible);
		// F5 reopens the circuit window after it has been closed, and Escape closes it again.
		Rodar("key F5");
		Assert.Equal(WinEnum.Ckt, Win.g_res.WinVisible);
		Rodar("key Escape");
		Assert.Equal(WinEnum.Nada, Win.g_res.WinVisible);
	}

	[Fact]
	public void PaletteOffersAllButThePlacedModulesAndPlacesWherePosInstalarAllows()
	{
		AbrirTarefa(3);
		Rodar("key F6");
		// Task 3 already holds its predefined modules, so none of these six kinds may appear in
		// the palette.
		foreach (ModuloEnum m in new[] { ModuloEnum.ALIMENTACAO, ModuloEnum.MOTOR_MONOFASICO, ModuloEnum.MOTOR_TRIFASICO6, ModuloEnum.MOTOR_TRIFASICO12, ModuloEnum.MOTOR_DAHLANDER, ModuloEnum.AUTOTRANSFORMADOR })
			Assert.False(Desenhou(m.ToString()), m.ToString());
		Assert.True(Desenhou("SINALEIROS_BOTOES"));

		Rodar("press SINALEIROS_BOTOES");
		Assert.True(Desenhou("Módulo Señalizadores y Botones"));
		// A drop on slot 4 is refused in task 3, so the count stays at the two predefined modules;
		// slot 3 is then accepted, and posQuadro records it.
		Rodar("point pos_modulos_4", "release");
		Assert.Equal(2, ModuloBase.g_VetModulos.Count);
		ModuloBase sinal = Arrastar(ModuloEnum.SINALEIROS_BOTOES, 3);
		Assert.Equal("pos_modulos_3", sinal.transform.parent.name);
		Assert.Equal(3, sinal.posQuadro);

		// Pressing and releasing the FIO icon selects the lead tool instead of placing a module.
		Rodar("press FIO", "release");
		Assert.Equal(ModuloEnum.FIO, LevelMain.g_Instancia);
		SemErros();
	}

	[Fact]
	public void TheFirstPaletteDragGivesNoWarning()
	{
		AbrirTarefa(3);
		Rodar("click Componentes");
		Arrastar(ModuloEnum.SINALEIROS_BOTOES, 2);
		Assert.False(Desenhou("Los módulos que tienen cables conectados no se pueden cambiar"));
	}

	[Fact]
	public void ModulesAreSelectedMovedAndDeletedUnlessWiredOrPredefined()
	{
		AbrirTarefa(3);
		Rodar("click Componentes");
		ModuloBase sinal = Arrastar(ModuloEnum.SINALEIROS_BOTOES, 2);
		Rodar("click cerrar");
		// obj0 is predefined, so clicking it selects nothing and shows the warning.
		Clicar3D("obj0");
		Assert.Null(ModuloBase.g_modulo);
		Assert.True(Desenhou("Los componentes predefinidos no se pueden cambiar"));

		Clicar3D(sinal.name);
		Assert.Equal(sinal, ModuloBase.g_modulo);
		Assert.True(Desenhou("Para eliminar componentes o conexiones, seleccione el elemento y presione 'Eliminar'"));
		// The number after the slot name sets the drop point; the module is expected at world x =
		// 1.5, within 3 decimals.
		Rodar("point " + sinal.name, "press", "point pos_modulos_3 1.5", "release");
		Assert.Equal("pos_modulos_3", sinal.transform.parent.name);
		Assert.Equal(1.5f, sinal.transform.position.x, 3);

		// Escape first drops the selection, next opens the options window, then closes it.
		Rodar("key Escape");
		Assert.Null(ModuloBase.g_modulo);
		Rodar("key Escape");
		Assert.Equal(WinEnum.Opcoes, Win.g_res.WinVisible);
		Rodar("key Escape");
		Assert.Equal(WinEnum.Nada, Win.g_res.WinVisible);

		Clicar3D(sinal.name);
		Rodar("key Delete");
		Assert.DoesNotContain(sinal, ModuloBase.g_VetModulos);
		// Object's implicit bool is false once the module is destroyed.
		Assert.False(sinal);
	}

	[Fact]
	public void WiringJoinsTerminalsStacksTowersAndLeadsAreRemoved()
	{
		AbrirTarefa(3);
		Rodar("click Componentes");
		ModuloBase sinal = Arrastar(ModuloEnum.SINALEIROS_BOTOES, 2);
		ModuloBase fonte = Modulo<ModuloAlimentacao>();
		Rodar("click cerrar", "click PinoOff");
		// A lead from supply terminal 10 to terminal 8, then a second lead from terminal 8 to
		// terminal 2. The second lead starts on terminal 8, where the first lead is plugged, so
		// terminal 8 holds a tower of two leads.
		Ligar(fonte, 10, sinal, 8);
		Ligar(sinal, 8, sinal, 2);
		Assert.Equal(2, Fio.g_vetFio.Count);
		Fio fio = Fio.g_vetFio[0];
		Assert.Equal(new[] { 10, 8 }, fio.VetIdBornes);
		Assert.Same(fonte, fio.vetModulo[0]);
		Assert.Contains(fio, fonte.vetFios[10]);
		Assert.Contains(fio, sinal.vetFios[8]);
		Assert.Equal(2, Fio.g_vetFio[1].VetTorreFios.Count);

		// A lead plugged on top of another goes to the module terminal under it.
		Clicar3D(Fio.g_vetFio[1].name + "/pin" + Fio.g_vetFio[1].Id + "/base_0");
		// The new lead starts from the top lead's pin, yet its first terminal is 8, the module
		// terminal under the tower, which then holds three leads.
		Clicar3D(sinal.name + "/bases/base_3");
		Assert.Equal(8, Fio.g_vetFio[2].VetIdBornes[0]);
		Assert.Equal(3, sinal.vetFios[8].Count);

		// With the plug tool on, a click on a module does not select it.
		Clicar3D(sinal.name);
		Assert.Null(ModuloBase.g_modulo);

		// A right click on a lead of a tower shows the whole tower.
		Rodar("click PinoOn", "point " + fio.name + "/pin" + fio.Id, "rclick");
		Assert.True(Fio.g_vetFio[1].mostraBorneLabel && fio.mostraBorneLabel);
		Rodar("key Escape", "click PinoOff");

		Clicar3D(fonte.name + "/bases/base_12");
		// A lead started on terminal 12 is dropped when the tool is switched off: the count stays
		// 3 and no lead is still being installed.
		Rodar("click PinoOn");
		Assert.Equal(3, Fio.g_vetFio.Count);
		Assert.False(Fio.g_instalandoFio);

		Clicar3D(fio.name + "/pin" + fio.Id);
		Assert.True(fio.mostraBorneLabel);
		// The selected lead shows the supply terminal's label "+" and number 13. Deleting it also
		// removes it from the supply's terminal 10.
		Assert.True(Desenhou("+") && Desenhou("13"));
		Rodar("key Delete");
		Assert.DoesNotContain(fio, Fio.g_vetFio);
		Assert.Empty(fonte.vetFios[10]);

		Rodar("click ResetOff");
		// Reset asks first; Si removes every lead and empties the module terminals.
		Assert.True(Desenhou("¿Quiere quitar todos los plug?"));
		Rodar("click Si");
		Assert.Empty(Fio.g_vetFio);
		Assert.Empty(sinal.vetFios[2]);
		SemErros();
	}

	[Fact]
	public void PointingShowsTerminalNamesAndDescriptionsAndMessagesExpire()
	{
		AbrirTarefa(3);
		Rodar("point obj0/bases/base_4");
		// The hint for terminal 4 of obj0 is "T".
		Assert.Equal("T", LevelMain.g_hint);
		Rodar("point obj0");
		Assert.True(Desenhou("Fuente de alimentación"));

		Rodar("click Componentes");
		string dica = "Para insertar los módulos en la mesa de trabajo, haga clic y arraste su icono para la placa";
		Assert.True(Desenhou(dica));
		// The tip expires within 400 frames.
		Rodar("frames 400");
		Assert.False(Desenhou(dica));
	}

	[Fact]
	public void TipsAndWarningsFollowTheUsersMessageSwitches()
	{
		Licenciar();
		Usuario u = Salvar("ana@x.com", "Ana");
		// The user's tip switch is saved off before login, so no tip is drawn. F7 opens the login
		// editor because a licence is set, unlike the demo in the last test.
		u.msgDica = false;
		u.SaveArq();
		Logar("ana@x.com");
		Rodar("click hacer#4", "click Componentes");
		Assert.False(Desenhou("Para insertar los módulos en la mesa de trabajo, haga clic y arraste su icono para la placa"));
		Rodar("key F7");
		Assert.Equal(WinEnum.EditarLogin, Win.g_res.WinVisible);
	}

	[Fact]
	public void CameraMovesByKeysAndBenchArrowsAndResets()
	{
		AbrirTarefa(3);
		Transform cam = UnityEngine.Camera.main.transform;
		Vector3 inicio = cam.position;
		Rodar("key W");
		// W raises the camera, holding the bench's right arrow for 10 frames moves it sideways,
		// and Alpha1 with the wheel brings it nearer along z.
		Assert.True(cam.position.y > inicio.y);
		Rodar("press SetaDirOff", "frames 10", "release");
		Assert.NotEqual(inicio.x, cam.position.x);
		Rodar("key Alpha1", "wheel 1");
		Assert.True(cam.position.z < inicio.z);
		Rodar("key Alpha1");
		// A second Alpha1 restores the start; Assert.Equal passes through Vector3.Equals, which
		// allows 1e-5.
		Assert.Equal(inicio, cam.position);
		// W is held down for 400 frames, and the test expects the height to be capped at 8.1.
		Input.Pressionar(KeyCode.W);
		Rodar("frames 400");
		Assert.True(cam.position.y <= 8.1f);
	}

	[Fact]
	public void SavedBenchComesBackOnContinue()
	{
		AbrirTarefa(3);
		Rodar("click Componentes");
		ModuloBase sinal = Arrastar(ModuloEnum.SINALEIROS_BOTOES, 2);
		Rodar("click cerrar", "click PinoOff");
		Ligar(Modulo<ModuloAlimentacao>(), 10, sinal, 8);
		Rodar("click PinoOn", "click Opciones", "click Guardar");
		Assert.True(Desenhou("Tarea guardada con éxito"));
		// No answers the second save prompt and returns to the status window; a mark of -1 means
		// saved but not graded.
		Rodar("click OK", "click Opciones", "click Volver al estado", "click No");
		Assert.Equal(WinEnum.StatusUsuario, Win.g_res.WinVisible);
		Assert.NotNull(Jogador.Achar("SinalSave"));
		Assert.Equal(-1, Usuario.LoadArqByEmail("ana@x.com").vetCkts[3].nota);

		Rodar("click continuar");
		// Continue rebuilds the saved bench: the same slot and x offset, and one lead between
		// terminals 10 and 8.
		Assert.Equal(3, ModuloBase.g_VetModulos.Count);
		ModuloSinaleirosBotoes volta = Modulo<ModuloSinaleirosBotoes>();
		Assert.Equal("pos_modulos_2", volta.transform.parent.name);
		Assert.Equal(sinal.transform.localPosition.x, volta.transform.localPosition.x, 3);
		Fio fio = Assert.Single(Fio.g_vetFio);
		Assert.Equal(new[] { 10, 8 }, fio.VetIdBornes);
		Assert.Contains(fio, volta.vetFios[8]);
		SemErros();
	}

	[Fact]
	public void AContinuedTaskKeepsItsMotorLocked()
	{
		AbrirTarefa(8);
		// Task 8 is saved and continued, and the Dahlander motor must still refuse Delete.
		Rodar("click Opciones", "click Guardar", "click OK", "click Opciones", "click Volver al estado", "click No", "click continuar");
		ModuloBase motor = Modulo<ModuloMotorDahlander>();
		Clicar3D(motor.name);
		Rodar("key Delete");
		Assert.Contains(motor, ModuloBase.g_VetModulos);
	}

	[Fact]
	public void LeavingAnUnsavedTaskAsksToSaveFirst()
	{
		AbrirTarefa(3);
		Rodar("click Opciones", "click Volver al estado");
		Assert.True(Desenhou("¿Quieres guardar antes de regresar?"));
		// Si saves and goes back to level2D, leaving the mark at -1.
		Rodar("click Si");
		Assert.Equal("level2D", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
		Assert.Equal(-1, Usuario.LoadArqByEmail("ana@x.com").vetCkts[3].nota);
	}

	[Fact]
	public void EditLoginInATaskWarnsInDemoAndStaysClosed()
	{
		// Task 0 runs without a licence, so F7 only warns and no window opens.
		AbrirTarefa(0);
		Rodar("key F7");
		Assert.Equal(WinEnum.Nada, Win.g_res.WinVisible);
		Assert.True(Desenhou("La opción Editar inicio de sesión está desactivada en el modo de demostración"));
	}
}
