/*
 * Lets the logged-in user change their name, e-mail and password in an IMGUI window. Show closes
 * the window at once in demo status; otherwise it takes the address from the login window's user,
 * loads that address's stored record for the name, and clears every password field. Each Draw
 * shows either a pending message box or the form. A submit runs ordered checks that stop at the
 * first failure. On success it saves the record and sets the login and status windows to the same
 * Usuario instance.
 */
using UnityEngine;

public class WinEditarLogin: Win
{
	/// <summary>
	/// A non-empty _msg switches Draw into message-box mode; clearing it is the only way back to
	/// the form.
	/// </summary>
	protected string _nome, _email, _senhaAtual, _senha, _repeticaoSenha, _msg;
	/// <summary>
	/// Set on each Show and read throughout Draw, so Show has to run before the first Draw.
	/// </summary>
	protected WinLogin winLogin;

	public WinEditarLogin()
		: base(0, 150, 700, 385, "EDITAR LOGIN", TextAnchor.UpperCenter)
	{
	}

	public override void Show()
	{
		if (g_res.protecao.Status == StatusProtEnum.DEMO)
		{
			// The fields keep their old values here; the window is just hidden.
			g_res.levelMain.Msgs.AddMsg(TipoMsgEnum.Alerta, "La opción Editar inicio de sesión está desactivada en el modo de demostración");
			g_res.WinVisible = WinEnum.Nada;
			return;
		}
		winLogin = (WinLogin)g_res.vetWin[(int)WinEnum.Login];

		// If no file exists for the address, the name starts empty while the e-mail still comes
		// from the in-memory user.
		Usuario user = Usuario.LoadArqByEmail(winLogin.user.email);
		_nome = (user == null) ? "" : user.nome;
		_email = winLogin.user.email;
		_senhaAtual = _senha = _repeticaoSenha = _msg = "";
	}

	public override ItensInteracaoEnum CalcMouseItem()
	{
		Rect r = Rc;
		Vector2 mousePos = new Vector2(Input.mousePosition.x, g_mouseY);

		g_mouseOverGui = r.Contains(mousePos);
		if (g_mouseOverGui)
		{
			LevelMain.g_hint = "";
		}
		return ItensInteracaoEnum.NADA;
	}

	public override void Update()
	{
		base.Update();
		_mouseItem = CalcMouseItem();
	}

	public override void Draw()
	{
		// The dim overlay covers everything below the top 97 pixels in both modes.
		GUI.Box(new Rect(0, 97, Screen.width, Screen.height - 97), "", GUI.skin.customStyles[(int)CustomStyle.Transp70preto]);
		if (_msg != "")
		{
			Rect r = new Rect((Screen.width - 300) / 2, y, 300, 145);

			GUI.Box(r, tit);
			GUI.Box(new Rect(r.x + 30, r.y + 42, r.width - 60, 2), "", GUI.skin.customStyles[(int)CustomStyle.BoxEscuroRectSemBorda]);
			GUI.Label(new Rect(r.x + 30, r.y + 49, r.width - 60, 44), _msg);
			// Return only dismisses the box here; the form is not drawn in the same frame, so it
			// does not also submit.
			if (GUI.Button(new Rect(r.x + 30, r.y + 103, 90, 25), "OK") || Input.GetKeyUp(KeyCode.Escape) || Event.current.Equals(Event.KeyboardEvent("return")))
			{
				_msg = "";
			}
		}
		else
		{
			base.Draw();
			Rect r = Rc;
			// Nothing has focus on the first frame, so the name field gets it.
			if (GUI.GetNameOfFocusedControl() == "")
			{
				GUI.FocusControl("nome");
			}

			// Return submits without a click. The new password is optional: with both new fields
			// blank the current password is kept, but if one is filled the other must be too. For
			// example, a blank new password with a repeat of "abc" stops at the "nueva contraseña"
			// message.
			if (GUI.Button(new Rect(r.x + r.width - 250, r.y + 335, 100, 25), "editar login")|| Event.current.Equals(Event.KeyboardEvent("return")))
			{
				if (_nome.Trim() == "")
				{
					GUI.FocusControl("nome");
					_msg = "Ingrese su nombre";
				}
				else if (_email.Trim() == "")
				{
					GUI.FocusControl("email");
					_msg = "Ingrese correo electrónico";
				}
				else if (!Funcoes.IsEmail(_email))
				{
					GUI.FocusControl("email");
					_msg = "Email inválido";
				}
				else if (_senhaAtual.Trim() == "")
				{
					GUI.FocusControl("senhaAtual");
					_msg = "Digite la contraseña actual";
				}
				else if (_repeticaoSenha.Trim() != "" && _senha.Trim() == "")
				{
					GUI.FocusControl("senha");
					_msg = "Digite la nueva contraseña";
				}
				else if (_senha.Trim() != "" && _repeticaoSenha.Trim() == "")
				{
					GUI.FocusControl("repeticaoSenha");
					_msg = "Ingrese la repetición de contraseña";
				}
				else if (_senha != _repeticaoSenha)
				{
					GUI.FocusControl("senha");
					_msg = "La contraseña y la repetición no coinciden";
				}
				else if (_senhaAtual == _senha)
				{
					GUI.FocusControl("senha");
					_msg = "Nueva contraseña igual que la actual";
				}
				else if (_email != winLogin.user.email && Usuario.TemArq(_email))
				{
					GUI.FocusControl("email");
					_msg = "Este correo electrónico ya está registrado\n";
				}
				else
				{
					// A missing record file is rewritten from the logged-in user.
					Usuario user = Usuario.LoadArqByEmail(winLogin.user.email) ?? winLogin.user;
					// The current password is checked against the stored record, not only the
					// form.
					if (_senhaAtual != user.senha)
					{
						GUI.FocusControl("senhaAtual");
						_msg = "Contrasenã actual no coinciden";
					}
					else
					{
						user.email = _email;
						user.nome = _nome;
						if (_senha != "")
						{
							user.senha = _senha;
						}
						// The record is saved under its new address first, and only then is the
						// file under the old address removed, and only if the address changed.
						user.SaveArq();
						if (_email != winLogin.user.email)
						{
							Usuario.DelArqByEmail(winLogin.user.email);
							winLogin.email = _email;
						}
						// Both windows now share this object, so later edits through either one
						// affect the other.
						winLogin.user = ((WinStatusUsuario)g_res.vetWin[(int)WinEnum.StatusUsuario]).user = user;
						_senhaAtual = _senha = _repeticaoSenha = "";
						_msg = "Registro cambiado con éxito";
					}
				}
			}
			if (GUI.Button(new Rect(r.x + r.width - 98, r.y + 10, 73, 25), "fechar", GUI.skin.customStyles[(int)CustomStyle.BtClaroRectSemBorda]))
			{
				// Closing returns to a status window if one was open before; otherwise it hides
				// all windows.
				g_res.WinVisible = (g_res.winVisibleOld == WinEnum.StatusUsuario || g_res.winVisibleOld == WinEnum.StatusUsuarios) ? g_res.winVisibleOld : WinEnum.Nada;
			}

			GUI.Box(new Rect(r.x + 30, r.y + 42, r.width - 55, 2), "", GUI.skin.customStyles[(int)CustomStyle.BoxEscuroRectSemBorda]);
			// These GUI.skin.label settings are shared and stay in effect for later GUI calls.
			GUI.skin.label.alignment = TextAnchor.UpperLeft;
			GUI.skin.label.fontStyle = FontStyle.Bold;
			GUI.skin.label.fontSize = 18;
			GUI.Label(new Rect(r.x + 30, r.y + 65, 320, 50), "¿Cómo garantizar la seguridad de sus archivos?");

			GUI.skin.label.fontStyle = FontStyle.Normal;
			GUI.skin.label.fontSize = 14;
			GUI.Label(new Rect(r.x + 30, r.y + 125, r.width - 320, 200), "Su inicio de sesión se utiliza para realizar todas las tareas de esta instalación. Recuerde que el inicio de sesión creado en una estación de trabajo no se comunica con otras instalaciones. Por eso es importante que exportes tus tareas al final de las actividades, para mantener una copia de respaldo del trabajo realizado, asegurándote que tus datos de inicio de sesión y el desempeño en las actividades estén siempre actualizados.");

			GUI.skin.label.alignment = TextAnchor.MiddleLeft;
			GUI.Label(new Rect(r.x + r.width - 250, r.y + 65, 50, 20), "nome");
			GUI.SetNextControlName("nome");
			_nome = GUI.TextField(new Rect(r.x + r.width - 250, r.y + 87, 200, 22), _nome, 80);

			GUI.Label(new Rect(r.x + r.width - 250, r.y + 115, 50, 20), "e-mail");
			GUI.SetNextControlName("email");
			string tmpEmail = GUI.TextField(new Rect(r.x + r.width - 250, r.y + 137, 200, 22), _email, 80);
			// For the professor account the field is drawn, but typed changes are dropped, so that
			// address cannot be edited here.
			if (!winLogin.EhProf && _email != tmpEmail)
			{
				_email = tmpEmail;
			}

			GUI.Label(new Rect(r.x + r.width - 250, r.y + 165, 100, 20), "contraseña actual");
			GUI.SetNextControlName("senhaAtual");
			_senhaAtual = GUI.PasswordField(new Rect(r.x + r.width - 250, r.y + 187, 200, 22), _senhaAtual, '*', 20);

			GUI.Label(new Rect(r.x + r.width - 250, r.y + 215, 100, 20), "Nueva contraseña");
			GUI.SetNextControlName("senha");
			_senha = GUI.PasswordField(new Rect(r.x + r.width - 250, r.y + 237, 200, 22), _senha, '*', 20);

			GUI.Label(new Rect(r.x + r.width - 250, r.y + 265, 150, 20), "repetição de senha");
			GUI.SetNextControlName("repeticaoSenha");
			_repeticaoSenha = GUI.PasswordField(new Rect(r.x + r.width - 250, r.y + 287, 200, 22), _repeticaoSenha, '*', 20);
		}
	}
}
