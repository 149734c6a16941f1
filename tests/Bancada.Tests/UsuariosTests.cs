/*
 * Drives the login, user-status and teacher-list windows through the player and checks both the
 * drawn text and the user files left on disk. Each test seeds users with Salvar, and may log in
 * with Logar or unlock features with Licenciar. Sort order lives in the static Usuario.sortCol and
 * sortAsc, so tests that depend on order set it first. Export and import tests work in a uniquely
 * named folder under "/:/" and remove it in finally even when an assert fails.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class UsuariosTests : Base
{
	[Fact]
	public void CreateLoginChecksEachFieldInOrderThenSavesAndOpensTheStatus()
	{
		Salvar("ana@x.com", "Ana");
		Rodar("click Creación de login");
		string[] passos = { "type nome Bia", "type mail bia", "type mail ana@x.com", "type senha 1", "type mail bia@x.com" };
		string[] msgs = { "Ingrese su nombre", "Ingrese correo electrónico", "Email inválido", "Digite la contraseña", "Este correo electrónico ya está registrado" };
		for (int i = 0; i < msgs.Length; i++)
		{
			Rodar("click Creación de login");
			Assert.True(Desenhou(msgs[i]), msgs[i]);
			Rodar("click OK", passos[i]);
			// An empty password is typed once the email is valid, so the next click reaches the
			// password message.
			if (i == 2) Rodar("type senha ");
		}
		Rodar("click Creación de login");
		Assert.Equal(WinEnum.StatusUsuario, Win.g_res.WinVisible);
		Assert.Equal("Bia", Usuario.LoadArqByEmail("bia@x.com").nome);
		SemErros();
	}

	[Fact]
	public void LogInAsLearnerWrongPasswordUnknownAndTeacher()
	{
		Salvar("ana@x.com", "Ana");
		Logar("ana@x.com", "999");
		Assert.True(Desenhou("Usuario o contraseña inválido"));
		Rodar("click OK");
		Logar("nadie@x.com");
		Assert.True(Desenhou("Usuario no encontrado."));
		Rodar("click OK");
		Logar("ana@x.com");
		Assert.Equal(WinEnum.StatusUsuario, Win.g_res.WinVisible);
		Assert.True(Desenhou("Ana"));

		Rodar("click Opciones", "click Cerrar");
		Assert.True(Desenhou("¿De verdad quieres irte?"));
		Rodar("click Si");
		Assert.True(jogador.Encerrou);
	}

	[Fact]
	public void TeacherIsCreatedOnFirstLoginAndLeftOutOfTheList()
	{
		Salvar("ana@x.com", "Ana");
		Logar(WinLogin.EmailProf, "prof_simul");
		Assert.Equal(WinEnum.StatusUsuarios, Win.g_res.WinVisible);
		Assert.True(Usuario.TemArq(WinLogin.EmailProf));
		Assert.True(Desenhou("Ana"));
		Assert.False(Desenhou("Professor"));
	}

	[Fact]
	public void LearnerStatusShowsEachMarkAndOpensAGradedReport()
	{
		// null leaves slot 0 empty, and the marks fill the slots after it. The five markers
		// asserted below follow from these values.
		Salvar("ana@x.com", "Ana", null, -1, 90, 60, 10);
		Logar("ana@x.com");
		Assert.Equal(new[] { "SinalCz", "SinalSave", "SinalVd", "SinalAm", "SinalVm" }, Marcas(5));
		Assert.NotNull(Jogador.Achar("hacer"));
		Assert.Null(Jogador.Achar("hacer#2"));
		Assert.Null(Jogador.Achar("continuar"));
		Rodar("click SinalVd");
		Assert.True(Desenhou("informe 2"));
		Rodar("click fechar");
		Assert.Equal(WinEnum.StatusUsuario, Win.g_res.WinVisible);
		Assert.Equal(-1, ((WinStatusUsuario)Win.g_res.vetWin[9]).IdCkt);
	}

	/// <summary>
	/// Collects drawn controls whose style starts with "Sinal", in draw order and capped at n.
	/// Controls with no style are skipped.
	/// </summary>
	static string[] Marcas(int n)
	{
		var r = new System.Collections.Generic.List<string>();
		foreach (Controle c in GUI.Desenhados)
			if (c.Estilo != null && c.Estilo.StartsWith("Sinal") && r.Count < n) r.Add(c.Estilo);
		return r.ToArray();
	}

	[Fact]
	public void LicensedLearnerDeletesHimselfAfterConfirming()
	{
		Licenciar();
		Salvar("ana@x.com", "Ana");
		Logar("ana@x.com");
		Rodar("click eliminar usuario", "click no");
		Assert.True(Usuario.TemArq("ana@x.com"));
		Rodar("click eliminar usuario");
		Assert.True(Desenhou("¿Quieres eliminar al usuario?"));
		Rodar("click si");
		Assert.False(Usuario.TemArq("ana@x.com"));
		Assert.Equal(WinEnum.Login, Win.g_res.WinVisible);
	}

	[Fact]
	public void TeacherSortsByNameAndByTaskMarkAgainReverses()
	{
		Salvar("b@x.com", "Bruno", null, 40);
		Salvar("a@x.com", "Ana", null, 90);
		Salvar("c@x.com", "Carla");
		Logar(WinLogin.EmailProf, "prof_simul");
		// Fixes the static sort state so the first C01 click has a known result. Ascending by mark
		// gives Carla (none), Bruno (40), Ana (90), and a second click reverses it.
		Usuario.sortCol = 0; Usuario.sortAsc = true;
		Rodar("click C01");
		Assert.Equal(new[] { "Carla", "Bruno", "Ana" }, Nomes());
		Rodar("click C01");
		Assert.Equal(new[] { "Ana", "Bruno", "Carla" }, Nomes());
		// The first NOMBRE click sorts by name and the second reverses it, which leaves sortAsc
		// false.
		Rodar("click NOMBRE", "click NOMBRE");
		Assert.Equal(new[] { "Carla", "Bruno", "Ana" }, Nomes());
		Assert.False(Usuario.sortAsc);

		Rodar("click SinalVm");
		Assert.True(Desenhou("informe 1"));
		Rodar("click fechar", "click Carla");
		Assert.Equal("Carla", ((WinStatusUsuario)Win.g_res.vetWin[9]).user.nome);
	}

	/// <summary>
	/// Collects the three seeded names from drawn buttons, in draw order.
	/// </summary>
	static string[] Nomes()
	{
		var r = new System.Collections.Generic.List<string>();
		foreach (Controle c in GUI.Desenhados)
			if (c.Tipo == "Button" && (c.Texto == "Ana" || c.Texto == "Bruno" || c.Texto == "Carla")) r.Add(c.Texto);
		return r.ToArray();
	}

	[Fact]
	public void LicensedTeacherSetsALearnersPasswordWithHisOwn()
	{
		Licenciar();
		Salvar("a@x.com", "Ana");
		Logar(WinLogin.EmailProf, "prof_simul");
		// Each round changes one field: first the teacher password is empty, then the new
		// passwords differ, then the teacher password is wrong. Only the fourth round saves.
		Rodar("click Ana", "click definición de contrasenã", "type senha 456", "type senha_repeat 789", "click definir");
		Assert.True(Desenhou("Ingrese la contraseña del profesor"));
		Rodar("click OK", "type senha_prof prof_simul", "type senha 456", "type senha_repeat 789", "click definir");
		Assert.True(Desenhou("Las contraseñas no coinciden"));
		Rodar("click OK", "type senha_prof errada", "type senha 456", "type senha_repeat 456", "click definir");
		Assert.True(Desenhou("La contraseña del profesor no coincide"));
		Rodar("click OK", "type senha_prof prof_simul", "type senha 456", "type senha_repeat 456", "click definir");
		Assert.Equal("456", Usuario.LoadArqByEmail("a@x.com").senha);
		Assert.Equal(WinEnum.StatusUsuarios, Win.g_res.WinVisible);
		Rodar("click Ana", "click regressar");
		Assert.Equal(WinEnum.StatusUsuarios, Win.g_res.WinVisible);
	}

	[Fact]
	public void TeacherDeletesTheSelectedUsersAfterTheQuestion()
	{
		Salvar("a@x.com", "Ana");
		Salvar("b@x.com", "Bruno");
		Usuario.sortCol = 0;
		Usuario.sortAsc = true;
		Logar(WinLogin.EmailProf, "prof_simul");
		Rodar("click eliminar usuarios seleccionados");
		Assert.True(Desenhou("Seleccionar usuarios para eliminar."));
		// With sort column 0 ascending, "click Toggle-" picks the first row, which is Ana, so only
		// her file goes.
		Rodar("click cerrar", "click Toggle-");
		Rodar("click eliminar usuarios seleccionados");
				Assert.True(Desenhou("¿Quieres eliminar al usuario Ana ?"));
		Rodar("click si");
		Assert.False(Usuario.TemArq("a@x.com"));
		Assert.True(Usuario.TemArq("b@x.com"));
		Assert.False(Desenhou("Ana"));
	}

	[Fact]
	public void ExportWritesTheSelectedUsersAndImportMergesKeepingTheLocalLogin()
	{
		// A GUID keeps the folder name unique between runs.
		string pastaExp = "/:/bancada-" + System.Guid.NewGuid().ToString("N");
		Directory.CreateDirectory(pastaExp);
		try
		{
			Salvar("a@x.com", "Ana", null, 80);
			Logar(WinLogin.EmailProf, "prof_simul");
			// Folder and file entries are drawn with a leading space, hence "click  " with two
			// spaces.
			Rodar("click Toggle-", "click exportar datos", "click /:\\", "click  " + Path.GetFileName(pastaExp), "click exportar");
						Assert.True(Desenhou("1 Arquivo exportado"));
			Assert.True(File.Exists(pastaExp + "/a@x.com.dat"));

			// The local copy gets a different password and loses slot 1. After import it keeps the
			// local password and gets mark 80 back from the exported file.
			Usuario local = Usuario.LoadArqByEmail("a@x.com");
			local.senha = "local";
			local.vetCkts[1] = null;
			local.SaveArq();
			Rodar("click voltar", "click importar datos", "click Somente arquivos dat", "click /:\\", "click  " + Path.GetFileName(pastaExp), "click  a@x.com", "click importar");
			Assert.True(Desenhou("1 arquivo importado"));
			Usuario junto = Usuario.LoadArqByEmail("a@x.com");
			Assert.Equal("local", junto.senha);
			Assert.Equal(80, junto.vetCkts[1].nota);
		}
		finally
		{
			Directory.Delete(pastaExp, true);
		}
	}

	[Fact]
	public void ImportFromTheLoginWindowSavesANewUserAndDotDotGoesUp()
	{
		string pastaExp = "/:/bancada-" + System.Guid.NewGuid().ToString("N");
		Directory.CreateDirectory(pastaExp);
		try
		{
			// Exports and then deletes the local file, so the import has to create the user anew.
			Salvar("a@x.com", "Ana").ExportArq(pastaExp);
			Usuario.DelArqByEmail("a@x.com");
			Rodar("click importar datos", "click /:\\", "click  " + Path.GetFileName(pastaExp));
						Assert.True(Desenhou(" .."));
			Rodar("click  a@x.com", "click importar");
			Assert.True(Usuario.TemArq("a@x.com"));
			// ".." goes up to the parent folder, where the temporary folder is listed again.
			Rodar("click  ..");
			Assert.True(Desenhou(" " + Path.GetFileName(pastaExp)));
			Rodar("click voltar");
			Assert.Equal(WinEnum.Login, Win.g_res.WinVisible);
		}
		finally
		{
			Directory.Delete(pastaExp, true);
		}
	}

	[Fact]
	public void LicensedEditLoginChecksThenMovesTheFileToTheNewEmail()
	{
		Licenciar();
		Salvar("a@x.com", "Ana");
		Logar("a@x.com");
		Rodar("click Editar login", "click editar login");
		Assert.True(Desenhou("Digite la contraseña actual"));
		Rodar("click OK", "type senhaAtual 999", "click editar login");
		Assert.True(Desenhou("Contrasenã actual no coinciden"));
		Rodar("click OK", "type senhaAtual 123", "type senha 456", "click editar login");
		Assert.True(Desenhou("Ingrese la repetición de contraseña"));
		Rodar("click OK", "type repeticaoSenha 456", "type email ana@y.com", "click editar login");
		Assert.True(Desenhou("Registro cambiado con éxito"));
		Assert.False(Usuario.TemArq("a@x.com"));
		Assert.Equal("456", Usuario.LoadArqByEmail("ana@y.com").senha);
	}

	[Fact]
	public void CreditsScrollAndCloseBackToLogin()
	{
		Rodar("click créditos");
		Assert.Equal(WinEnum.Creditos, Win.g_res.WinVisible);
		// Scrolling moves the credits up, so the name's y must fall.
		float antes = Jogador.Achar("Paulo Ferreira").Rect.y;
		Rodar("click scroll");
		Assert.True(Jogador.Achar("Paulo Ferreira").Rect.y < antes);
		Rodar("click cerrar");
		Assert.Equal(WinEnum.Login, Win.g_res.WinVisible);
	}

	[Fact]
	public void OptionsContinueAndLicensedMessagesAndLogout()
	{
		Salvar("a@x.com", "Ana");
		Logar("a@x.com");
		Rodar("click Opciones");
		// Without a license, Options shows no Mensajes entry.
		Assert.False(Desenhou("Mensajes"));
		Rodar("click Continuar");
		Assert.Equal(WinEnum.StatusUsuario, Win.g_res.WinVisible);

		Licenciar();
		// Cancelar leaves msgDica true both in the file and on the login window's user. Guardar
		// then saves the toggled value, false.
		Rodar("click Opciones", "click Mensajes", "click Habilitar consejo.", "click Cancelar");
		Assert.True(Usuario.LoadArqByEmail("a@x.com").msgDica);
		Assert.True(((WinLogin)Win.g_res.vetWin[0]).user.msgDica);
		Rodar("click Opciones", "click Mensajes", "click Habilitar consejo.", "click Guardar");
		Assert.False(Usuario.LoadArqByEmail("a@x.com").msgDica);
		Rodar("click Opciones", "click Logout", "click Si");
		Assert.Equal(WinEnum.Login, Win.g_res.WinVisible);
		Assert.Null(((WinLogin)Win.g_res.vetWin[0]).user);
	}

	[Fact]
	public void TheTeachersMessagesAreHisOwn()
	{
		Licenciar();
		Salvar("a@x.com", "Ana");
		Logar(WinLogin.EmailProf, "prof_simul");
		// The teacher's Guardar writes to his own file, and Ana's status window keeps msgDica
		// true.
		Rodar("click Ana", "click regressar", "click Opciones", "click Mensajes", "click Habilitar consejo.", "click Guardar");
		Assert.False(Usuario.LoadArqByEmail(WinLogin.EmailProf).msgDica);
		Assert.True(((WinStatusUsuario)Win.g_res.vetWin[(int)WinEnum.StatusUsuario]).user.msgDica);
		SemErros();
	}

	[Fact]
	public void TheTeachersEditLoginClosesBackToTheList()
	{
		Licenciar();
		Logar(WinLogin.EmailProf, "prof_simul");
		Rodar("click Editar login", "click fechar");
		Assert.Equal(WinEnum.StatusUsuarios, Win.g_res.WinVisible);
	}

	[Fact]
	public void AFileThatIsNotAUsersIsLeftOutOfTheListAndOfImport()
	{
		string pastaExp = "/:/bancada-" + System.Guid.NewGuid().ToString("N");
		Directory.CreateDirectory(pastaExp);
		try
		{
			Salvar("a@x.com", "Ana");
			Salvar("b@x.com", "Bruno");
			// The junk file sits in both the data folder and the import folder. The import counts
			// 0, and the list still shows both real users.
			File.WriteAllText(Usuario.pastaDados + "lixo.dat", "lixo");
			File.WriteAllText(pastaExp + "/lixo.dat", "lixo");
			Rodar("click importar datos", "click /:\\", "click  " + Path.GetFileName(pastaExp), "click  lixo", "click importar");
			Assert.True(Desenhou("0 arquivos importados"));
			Rodar("click voltar");
			Logar(WinLogin.EmailProf, "prof_simul");
			Assert.True(Desenhou("Ana") && Desenhou("Bruno"));
			SemErros();
		}
		finally
		{
			Directory.Delete(pastaExp, true);
		}
	}

	[Fact]
	public void DatFileRoundTripsThroughZipperAndLitJsonWithoutTouchingTheSort()
	{
		// sortCol is 3 when saving and 0 before loading. Loading must leave it at 0, and slot 0
		// stays null while 75.5 lands in slot 1.
		Usuario.sortCol = 3;
		Salvar("a@x.com", "Ana", null, 75.5f);
		Usuario.sortCol = 0;
		Usuario u = Usuario.LoadArqByEmail("a@x.com");
		Assert.Equal(0, Usuario.sortCol);
		Assert.Equal("Ana", u.nome);
		Assert.Equal(75.5f, u.vetCkts[1].nota);
		Assert.Null(u.vetCkts[0]);
		Assert.Equal(WinCkt.vetLbCkt.Length, u.vetCkts.Length);
	}
}
