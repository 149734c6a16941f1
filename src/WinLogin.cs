/*
 * A login window that checks the entered e-mail and password against stored user records. A first
 * login with the built-in professor address and its expected password creates that professor's
 * record. A successful login sends professors to the users list and everyone else to their own
 * status window. DoLogout clears the session and returns to the login window, reloading the main
 * scene if needed. Other windows read user, email and EhProf.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class WinLogin: Win
{
	private const string Versao = "20131127.1535.v1.6";
	public const string EmailProf = "professor@escola.example";
	/// <summary>
	/// Public so the edit window can update it after an address change.
	/// </summary>
	public string email;
	protected string _senha, _msg;
	public Usuario user;
	protected bool _ehProf;

	public bool EhProf
	{
		get
		{
			return _ehProf;
		}
	}

	public WinLogin()
		: base(0, 150, 260, 230, "LOGIN", TextAnchor.UpperCenter)
	{
		email = _senha = _msg = "";
		user = null;
		_ehProf = false;
		customStyle = CustomStyle.BoxClaroRoundBorda;
	}

	public override void Draw()
	{
		Rect r = Rc;

		// A non-empty _msg replaces the form with an OK box until it is dismissed.
		if (_msg != "")
		{
			GUI.Box(new Rect(r.x, r.y, r.width, 145), tit);
			GUI.Box(new Rect(r.x + 30, r.y + 42, r.width - 60, 2), "", GUI.skin.customStyles[(int)CustomStyle.BoxEscuroRectSemBorda]);
			GUI.Label(new Rect(r.x + 30, r.y + 49, r.width - 60, 44), _msg);
			if (GUI.Button(new Rect(r.x + 30, r.y + 103, 90, 25), "OK") || Input.GetKeyUp(KeyCode.Escape) || Event.current.Equals(Event.KeyboardEvent("return")))
			{
				_msg = "";
			}
		}
		else
		{
			base.Draw();
			// Return submits only when some control has focus; on the first frame focus goes to
			// the e-mail field.
			if (GUI.GetNameOfFocusedControl() == "")
			{
				GUI.FocusControl("mail");
			}
			else if (Event.current.Equals(Event.KeyboardEvent("return")))
			{
				DoLogin();
			}

			GUI.skin.label.alignment = TextAnchor.MiddleLeft;
			GUI.skin.label.fontSize = 14;
			GUI.Label(new Rect(r.x + 30, r.y + 60, 50, 20), "e-mail");
			GUI.SetNextControlName("mail");
			email = GUI.TextField(new Rect(r.x + 30, r.y + 82, 200, 22), email, 80);

			GUI.Label(new Rect(r.x + 30, r.y + 110, 50, 20), "senha");
			GUI.SetNextControlName("senha");
			_senha = GUI.PasswordField(new Rect(r.x + 30, r.y + 132, 200, 22), _senha, '*', 20);

			if (GUI.Button(new Rect(r.x + 30, r.y + 182, 60, 25), "login"))
			{
				DoLogin();
			}

			// w and h come from the base Win; these buttons sit just below the window.
			if (GUI.Button(new Rect(r.x + w / 2 - 125, r.y + h + 5, 140, 28), new GUIContent("importar datos", Win.g_res.vetTex[(int)TexEnum.Import]), GUI.skin.customStyles[(int)CustomStyle.BtTransp]))
			{
				Win.g_res.WinVisible = WinEnum.Importar;
			}
			if (GUI.Button(new Rect(r.x + w / 2 + 20, r.y + h + 5, 100, 28), new GUIContent("créditos", Win.g_res.vetTex[(int)TexEnum.Creditos]), GUI.skin.customStyles[(int)CustomStyle.BtTransp]))
			{
				Win.g_res.WinVisible = WinEnum.Creditos;
			}

			GUI.Label(new Rect(UnityEngine.Screen.width - 210, UnityEngine.Screen.height - 30, 200, 28), Versao, GUI.skin.customStyles[(int)CustomStyle.Debug]);
		}
	}

	public void DoLogout()
	{
		_senha = _msg = "";
		user = null;
		_ehProf = false;
		// The circuit id is reset to -1 both in the static field and on the status window.
		WinCkt.g_idCkt = ((WinStatusUsuario)g_res.vetWin[(int)WinEnum.StatusUsuario]).IdCkt = -1;
		Win.g_res.WinVisible = WinEnum.Login;
		// The scene is loaded only if a different one is active.
		if (SceneManager.GetActiveScene().name != "level2D")
		{
			SceneManager.LoadScene("level2D");
		}
	}

	protected void DoLogin()
	{
		// The checks run in order, and only the first failure sets a message.
		if (email.Trim() == "")
		{
			_msg = "Ingrese correo electrónico";
		}
		else if (!Funcoes.IsEmail(email))
		{
			_msg = "Email inválido";
		}
		else if (_senha.Trim() == "")
		{
			_msg = "Digite la contraseña";
		}
		else
		{
			_msg = "";
			user = Usuario.LoadArqByEmail(email);
			_ehProf = (email == EmailProf);
			// With no stored record, only the professor address can log in, and only with the
			// expected password, which creates and saves its record.
			if (user == null)
			{
				if (!_ehProf)
				{
					_msg = "Usuario no encontrado.";
				}
				else if (_senha != "prof_simul")
				{
					_msg = "Usuario o contraseña inválido";
				}
				else
				{
					user = new Usuario(email, "Professor", _senha, true, true);
					user.SaveArq();
				}
			}
			else if (user.senha != _senha)
			{
				_msg = "Usuario o contraseña inválido";
				user = null;
			}

			if (user != null)
			{
				// The users-list window gets its title before it is shown, with a suffix for the
				// professor.
				g_res.vetWin[(int)WinEnum.StatusUsuarios].tit = "EDITAR LOGIN" + (_ehProf ? ": profesor" : "");
				if (_ehProf)
				{
					Win.g_res.WinVisible = WinEnum.StatusUsuarios;
				}
				else
				{
					((WinStatusUsuario)g_res.vetWin[(int)WinEnum.StatusUsuario]).user = user;
					Win.g_res.WinVisible = WinEnum.StatusUsuario;
				}
			}
		}
	}
}
