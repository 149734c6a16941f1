/*
 * A form that creates a user account from a name, an email and a password. Submitting, by button
 * or Return, runs the checks in order and stores the first failure in _msg. While _msg is set,
 * Draw shows only that message until it is dismissed. On success it creates and saves a Usuario,
 * gives it to the status and login windows, shows the status window and loads the level2D scene if
 * it is not already active.
 */
using UnityEngine;
using System;

public class WinCriarLogin : Win
{
  /// <summary>
  /// When _msg is not empty, Draw shows the message box in place of the form.
  /// </summary>
  protected string _nome, _email, _senha, _msg;

  public WinCriarLogin() : base(0, 150, 260, 280, "Creación de login", TextAnchor.UpperCenter)
  {
    _nome = _email = _senha = _msg = string.Empty;
    customStyle = CustomStyle.BoxClaroRoundBorda;
  }

  public string Nome { get { return _nome; } }
  public string Email { get { return _email; } }
  public string Senha { get { return _senha; } }

  public override ItensInteracaoEnum CalcMouseItem()
  {
    Rect rw = Rc;
    Vector2 mouse = new Vector2(Input.mousePosition.x, g_mouseY);
    if (rw.Contains(mouse))
    {
      LevelMain.g_hint = string.Empty;
      g_mouseOverGui = true;
    }
    else
      g_mouseOverGui = false;
    return ItensInteracaoEnum.NADA;
  }

  public override void Update()
  {
    base.Update();
    _mouseItem = CalcMouseItem();
  }

  public override void Draw()
  {
    Rect rw = Rc;
    // Message mode draws only a 145-pixel box and returns before the form; OK, Escape or Return
    // clears the message.
    if (_msg != string.Empty)
    {
      GUI.Box(new Rect(rw.x, rw.y, rw.width, 145), tit);
      GUI.Box(new Rect(rw.x + 30, rw.y + 42, rw.width - 60, 2), string.Empty, GUI.skin.customStyles[(int)CustomStyle.BoxEscuroRectSemBorda]);
      GUI.Label(new Rect(rw.x + 30, rw.y + 49, rw.width - 60, 44), _msg);
      if (GUI.Button(new Rect(rw.x + 30, rw.y + 103, 90, 25), "OK") || Input.GetKeyUp(KeyCode.Escape) || Event.current.Equals(Event.KeyboardEvent("return")))
        _msg = string.Empty;
      return;
    }
    base.Draw();
    // Puts focus on the name field whenever no control has it; this works through the name "nome"
    // that is set before that field.
    if (GUI.GetNameOfFocusedControl() == string.Empty)
      GUI.FocusControl("nome");
    // Submission is handled before the fields are drawn in the same pass, so it checks the values
    // from the previous frame's input.
    if (GUI.Button(new Rect(rw.x + 30, rw.y + rw.height - 50, 150, 25), "Creación de login") || Event.current.Equals(Event.KeyboardEvent("return")))
    {
      // The first failing check wins, so a blank name together with a bad email reports only the
      // name. The emptiness checks trim the text, but IsEmail and TemArq get the email untrimmed.
      if (_nome.Trim() == string.Empty)
        _msg = "Ingrese su nombre";
      else if (_email.Trim() == string.Empty)
        _msg = "Ingrese correo electrónico";
      else if (!Funcoes.IsEmail(_email))
        _msg = "Email inválido";
      else if (_senha.Trim() == string.Empty)
        _msg = "Digite la contraseña";
      else if (Usuario.TemArq(_email))
        _msg = "Este correo electrónico ya está registrado";
      else
      {
        g_res.WinVisible = WinEnum.Nada;
        Usuario user = new Usuario(_email, _nome, _senha, true, true);
        user.SaveArq(string.Empty);
        (g_res.vetWin[(int)WinEnum.StatusUsuario] as WinStatusUsuario).user = user;
        (g_res.vetWin[(int)WinEnum.Login] as WinLogin).user = user;
        g_res.WinVisible = WinEnum.StatusUsuario;
        // Clears every field so the form is empty the next time it opens.
        _nome = _email = _senha = _msg = string.Empty;
        if (!UnityEngine.SceneManagement.SceneManager.GetActiveScene().name.Equals("level2D"))
          UnityEngine.SceneManagement.SceneManager.LoadScene("level2D");
      }
    }
    GUI.skin.label.alignment = TextAnchor.MiddleLeft;
    GUI.skin.label.fontSize = 14;
    GUI.Label(new Rect(rw.x + 30, rw.y + 60, 50, 20), "nombre");
    GUI.SetNextControlName("nome");
    // Name and email are each limited to 80 characters; the password field below masks input with
    // '*' and allows 20 characters.
    _nome = GUI.TextField(new Rect(rw.x + 30, rw.y + 82, 200, 22), _nome, 80);
    GUI.Label(new Rect(rw.x + 30, rw.y + 105, 160, 30), "correo electrónico");
    GUI.SetNextControlName("mail");
    _email = GUI.TextField(new Rect(rw.x + 30, rw.y + 132, 200, 22), _email, 80);
    GUI.Label(new Rect(rw.x + 30, rw.y + 155, 70, 30), "contraseña");
    GUI.SetNextControlName("senha");
    _senha = GUI.PasswordField(new Rect(rw.x + 30, rw.y + 182, 200, 22), _senha, '*', 20);
  }
}
