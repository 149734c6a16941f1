/*
 * Shows one user's status window, which also hosts a password form, a delete confirmation and a
 * per-task report, selected by the value of IdCkt. IdCkt -3 is the password form, -2 the delete
 * confirmation, -1 the task list, and any index of 0 or more shows that task's report. The setter
 * adjusts the title and size to match. Draw sends indexes of 0 or more to DrawRel. For the other
 * modes, a pending validation message replaces the window until OK is pressed. Task buttons store
 * the chosen index and the static g_carregarSalvo and g_verCkt flags, then load levelMain; the
 * options window reads the same statics to decide what to offer. Show must run before Draw so the
 * login and import/export windows are cached, and the public user field must be assigned by the
 * caller.
 */
using UnityEngine;
using System;
using System.Xml.Serialization;
/// <summary>
/// WinStatusUsuario exibe para o aluno os seus dados e as atividades realizadas e pode ser o relatório Win_WinStatusAlunos
/// </summary>
public class WinStatusUsuario : Win
{
    /// <summary>
    /// Set true by the eye button (viewing a graded task) and false by the hacer, rehacer or
    /// continuar buttons.
    /// </summary>
    public static bool g_verCkt;//indica se o circuito esta salvo mas o professor pode entrar em modo de correção e salvar

    /// <summary>
    /// Displayed user; it can differ from the logged-in user held by _winLogin when a teacher opens
    /// a student.
    /// </summary>
    public Usuario user;
    /// <summary>
    /// Pending validation message. While it is not empty, Draw shows only the message box.
    /// </summary>
    protected string _msg;
    protected string _senha_prof;
    protected string _senha;
    protected string _senha_repeat;
    protected WinLogin _winLogin;
    protected WinImportarExportar _winImpExp;
    /// <summary>
    /// Mode selector, as described for IdCkt. Starts at -1.
    /// </summary>
    protected int _idCkt;
    /// <summary>
    /// Height of the report text, computed on each frame for the scroll view.
    /// </summary>
    protected int _scrollH;
    protected Vector2 _scrollPos;

    public WinStatusUsuario()
        : base(0, 150, 730, 560, "ESTADO DEL USUARIO:", TextAnchor.UpperCenter)
    {
        customStyle = CustomStyle.BoxMedioRoundSemBorda;
        user = null;
        _msg = _senha_prof = _senha = _senha_repeat = string.Empty;
        _idCkt = -1;
    }

    /// <summary>
    /// Assigning -3 also clears all password fields and the message, so the form always opens
    /// empty.
    /// </summary>
    public int IdCkt
    {
        get
        {
            return _idCkt;
        }

        set
        {
            _idCkt = value;
            if (_idCkt == -3)
            {
                tit = "DEFINICIÓN DE CONTRASEÑA:";
                w = 470;
                h = 200;
                _msg = _senha_prof = _senha = _senha_repeat = string.Empty;
            }
            else if (_idCkt == -2)
            {
                tit = "ELIMINACIÓN DEL USUARIO";
                w = 470;
                h = 135;
            }
            else
            {
                if (_idCkt == -1)
                {
                    tit = "ESTADO DEL USUARIO:";
                }
                else
                {
                    tit = "INFORME DE EVALUACIÓN DE LA TAREA";
                }

                w = 730;
                h = 560;
            }
        }
    }

    public override void Show()
    {
        //pega a referência para WinLogin 
        _winLogin = (WinLogin)g_res.vetWin[(int)WinEnum.Login];
        //pega a referência para WinImportarExportar 
        _winImpExp = (WinImportarExportar)g_res.vetWin[(int)WinEnum.Importar];
    }

    public void DrawRel()
    {
        //desenha a janela de diálogo
        GUI.Box(new Rect(0, 97, Screen.width, Screen.height - 97), string.Empty, GUI.skin.customStyles[(int)CustomStyle.Transp70preto]);
        base.Draw();

        // With no user or no record for this task, only the dimmed backdrop and frame are drawn.
        if (user == null || user.vetCkts[_idCkt] == null) return;

        Rect r = Rc;
        //a janela é desenhada relativa ao retângulo Rc
        GUI.Box(new Rect(r.x + 30, r.y + 42, r.width - 60, 2), string.Empty, GUI.skin.customStyles[(int)CustomStyle.BoxEscuroRectSemBorda]);
        GUI.skin.label.alignment = TextAnchor.UpperLeft;
        GUI.skin.label.fontSize = 14;
        // The text is measured at width r.width - 78, 18 pixels narrower than the scroll view,
        // which is also the inner width used below.
        _scrollH = (int)GUI.skin.label.CalcHeight(new GUIContent(user.vetCkts[_idCkt].relTxt), (r.width - 78));

        _scrollPos = GUI.BeginScrollView(new Rect(r.x + 30, r.y + 60, r.width - 60, r.height - 80), _scrollPos, new Rect(0, 0, r.width - 78, _scrollH));
        GUI.Label(new Rect(0, 0, r.width - 78, _scrollH), user.vetCkts[_idCkt].relTxt);
        GUI.EndScrollView();

        // Closing returns to the window recorded in winVisibleOld. The task list sets that to
        // StatusUsuario before opening a report.
        if (GUI.Button(new Rect(r.x + r.width - (70 + 30), r.y + 10, 70 + 3, 25), "fechar", GUI.skin.customStyles[(int)CustomStyle.FundoAzul]))
        {
            IdCkt = -1;
            g_res.WinVisible = g_res.winVisibleOld;
        }
    }

    public override void Draw()
    {
        if (_idCkt >= 0)
        {
            DrawRel();
        }
        else
        {
            Rect r = Rc;
            //a janela é desenhada relativa ao retângulo Rc
            if (_msg != string.Empty)
            {
                GUI.Box(new Rect(r.x, r.y, r.width, 145), tit);
                GUI.Box(new Rect(r.x + 30, r.y + 42, r.width - 60, 2), string.Empty, GUI.skin.customStyles[(int)CustomStyle.BoxEscuroRectSemBorda]);
                GUI.Label(new Rect(r.x + 30, r.y + 49, r.width - 60, 44), _msg);
                if (GUI.Button(new Rect(r.x + 30, r.y + 103, 90, 25), "OK"))
                {
                    _msg = string.Empty;
                }
            }
            else
            {
                base.Draw();
                if (user == null) return;

                int i, y;
                Rect buttonR;
                CustomStyle status;

                GUI.Box(new Rect(r.x + 30, r.y + 42, r.width - 60, 2), string.Empty, GUI.skin.customStyles[(int)CustomStyle.BoxEscuroRectSemBorda]);

                if (_idCkt == -3)
                {
                    //definição de senha
                    if (GUI.GetNameOfFocusedControl() == string.Empty) UnityEngine.GUI.FocusControl("senha_prof");

                    GUI.skin.label.alignment = TextAnchor.UpperLeft;
                    GUI.Label(new Rect(r.x + 232, r.y + 17, r.width - 262, 22), user.nome);

                    GUI.skin.label.alignment = TextAnchor.MiddleRight;
                    GUI.Label(new Rect(r.x + 30, r.y + 55, 105, 22), "Contraseña del profesor:");
                    GUI.SetNextControlName("senha_prof");
                    // Each password field accepts at most 20 characters, masked with '*'.
                    _senha_prof = GUI.PasswordField(new Rect(r.x + 137, r.y + 55, r.width - 167, 22), _senha_prof, '*', 20);

                    GUI.Label(new Rect(r.x + 30, r.y + 83, 105, 22), "Nueva contraseña:");
                    GUI.SetNextControlName("senha");
                    _senha = GUI.PasswordField(new Rect(r.x + 137, r.y + 83, r.width - 167, 22), _senha, '*', 20);

                    GUI.Label(new Rect(r.x + 30, r.y + 111, 105, 22), "Repetición:");
                    GUI.SetNextControlName("senha_repeat");
                    _senha_repeat = GUI.PasswordField(new Rect(r.x + 137, r.y + 111, r.width - 167, 22), _senha_repeat, '*', 20);

                    GUI.skin.label.alignment = TextAnchor.UpperLeft;
                    if (GUI.Button(new Rect(r.x + 30, r.y + r.height - 45, 85, 25), "definir"))
                    {
                        // Checks run in order. The first failure focuses the offending field and
                        // sets _msg; nothing is saved until every check passes.
                        if (_senha_prof.Trim() == string.Empty)
                        {
                            GUI.FocusControl("senha_prof");
                            _msg = "Ingrese la contraseña del profesor";
                        }
                        else if (_senha.Trim() == string.Empty)
                        {
                            GUI.FocusControl("senha");
                            _msg = "Ingrese la contraseña";
                        }
                        else if (_senha_repeat.Trim() == string.Empty)
                        {
                            GUI.FocusControl("senha_repeat");
                            _msg = "Ingrese la contraseña nuevamente";
                        }
                        else if (_senha != _senha_repeat)
                        {
                            GUI.FocusControl("senha");
                            _msg = "Las contraseñas no coinciden";
                        }
                        else if (_senha_prof != _winLogin.user.senha)
                        {
                            GUI.FocusControl("senha_prof");
                            _msg = "La contraseña del profesor no coincide";
                        }
                        else
                        {
                            user.senha = _senha;
                            user.SaveArq(string.Empty);
                            _msg = _senha_prof = _senha = _senha_repeat = string.Empty;

                            // The form is only offered to teachers, so success goes back to the
                            // user list.
                            g_res.WinVisible = WinEnum.StatusUsuarios;
                        }
                    }
                    if (GUI.Button(new Rect(r.x + 120, r.y + r.height - 45, 85, 25), "cancelar"))
                    {
                        IdCkt = -1;
                    }
                }
                else if (_idCkt == -2)
                {
                    //deleção de usuário
                    GUI.skin.label.alignment = TextAnchor.UpperLeft;
                    GUI.Label(new Rect(r.x + 30, r.y + 52, r.width - 60, 60), "¿Quieres eliminar al usuario?");
                    if (GUI.Button(new Rect(r.x + 30, r.y + r.height - 45, 60, 25), "si"))
                    {
                        // Removes the stored user file by email and drops the reference. A teacher
                        // returns to the list; a student has deleted their own account and is
                        // logged out.
                        Usuario.DelArqByEmail(user.email);
                        user = null;
                        IdCkt = -1;
                        if (_winLogin.EhProf)
                        {
                            g_res.WinVisible = WinEnum.StatusUsuarios;
                        }
                        else
                        {
                            _winLogin.DoLogout();
                        }
                    }
                    if (GUI.Button(new Rect(r.x + 95, r.y + r.height - 45, 60, 25), "no"))
                    {
                        IdCkt = -1;
                    }

                }
                else if (_idCkt == -1)
                {
                    //No caso de ser o professor eles mostram mais informações do aluno e, caso selecionado, as suas atividades               

                    //exibe o nome do usuario e algumas informações
                    GUI.skin.label.alignment = TextAnchor.MiddleLeft;
                    GUI.Label(new Rect(r.x + 260, r.y + 10, 250, 24), user.nome);
                    GUI.skin.label.fontStyle = FontStyle.Bold;
                    // Chained assignment: the label and the striped row style both use size 12 for
                    // the table. The end of the loop sets both back to 14.
                    GUI.skin.label.fontSize = GUI.skin.customStyles[(int)CustomStyle.BoxMedio2RectSemBorda].fontSize = 12;

                    GUI.Label(new Rect(r.x + 30, r.y + 57, 380, 22), "TAREA");
                    GUI.Label(new Rect(r.x + 406, r.y + 57, 50, 22), "STATUS");
                    GUI.Label(new Rect(r.x + 471, r.y + 57, 80, 22), "CONCLUSIÓN");
                    GUI.Label(new Rect(r.x + 597, r.y + 57, 60, 22), "ACCIONES");
                    GUI.skin.label.fontStyle = FontStyle.Normal;
                    // One row per task label, 33 pixels apart. Even rows are drawn as a shaded box
                    // and odd rows as plain text, giving alternating stripes; for example row 3
                    // sits at r.y + 88 + 99 = 187.
                    for (i = 0; i < WinCkt.vetLbCkt.Length; i++)
                    {
                        //Todos os circuitos são exibidos e caso algum seja clicado .
                        if (i % 2 > 0)
                        {
                            GUI.Label(new Rect(r.x + 35, r.y + 88 + i * 33, 390, 25), i.ToString("d2") + " - " + WinCkt.vetLbCkt[i]);
                        }
                        else
                        {
                            GUI.Label(new Rect(r.x + 30, r.y + 84 + i * 33, r.width - 60, 33), i.ToString("d2") + " - " + WinCkt.vetLbCkt[i], GUI.skin.customStyles[(int)CustomStyle.BoxMedio2RectSemBorda]);
                        }

                        // Status icon: no record means not started, grade -1 means saved but
                        // unfinished, above 70 is green, 51 to 70 yellow, and 50 or below red. A
                        // grade of exactly 70 is yellow and exactly 50 is red.
                        if (user.vetCkts[i] == null)
                        {
                            //caso ainda não foi resolvido
                            status = CustomStyle.SinalCz;
                        }
                        else
                        {
                            if (user.vetCkts[i].nota == -1)
                            {
                                status = CustomStyle.SinalSave;//(desenvolvimento não finalizado)
                            }
                            else if (user.vetCkts[i].nota > 70)
                            {
                                status = CustomStyle.SinalVd;//(resolvido - verde) a nota é maior que 70
                            }
                            else if (user.vetCkts[i].nota > 50)
                            {
                                status = CustomStyle.SinalAm;//(resolvido - ámarelo) 70 > nota > 50
                            }
                            else
                            {
                                status = CustomStyle.SinalVm;//(resolvido - vermelho) 50 > nota
                            }
                        }

                        buttonR = new Rect(r.x + 420, r.y + 88 + i * 33, 25, 25);
                        // Only graded tasks get a clickable icon, which opens that task's report.
                        if ((user.vetCkts[i] == null) || (user.vetCkts[i] != null && user.vetCkts[i].nota == -1))
                        {
                            GUI.Box(buttonR, string.Empty, GUI.skin.customStyles[(int)status]);
                        }
                        else
                        {
                            if (GUI.Button(buttonR, string.Empty, GUI.skin.customStyles[(int)status]))
                            {
                                g_res.winVisibleOld = WinEnum.StatusUsuario;
                                IdCkt = i;
                            }
                        }

                        GUI.skin.label.alignment = TextAnchor.MiddleCenter;
                        // The completion date appears only for graded tasks; the others show "-".
                        GUI.Label(new Rect(r.x + 475, r.y + 88 + i * 33, 72, 25), (user.vetCkts[i] == null || (user.vetCkts[i] != null && user.vetCkts[i].nota == -1)) ? "-" : user.vetCkts[i].Data.ToString("dd/MM/yyyy"));
                        GUI.skin.label.alignment = TextAnchor.MiddleLeft;

                        //se não for o professor
                        if (!_winLogin.EhProf)
                        {
                            // Only students get this button. In DEMO status only task 0 can be
                            // started.
                            if (i == 0 || g_res.protecao.Status != StatusProtEnum.DEMO)
                            {
                                // Label by record state: grade -1 continues the saved work, any
                                // other record redoes the task, and no record starts it.
                                if (GUI.Button(new Rect(r.x + 575, r.y + 88 + i * 33, 90, 25), (user.vetCkts[i] != null && user.vetCkts[i].nota == -1) ? "continuar" : user.vetCkts[i] != null ? "rehacer" : "hacer"))
                                {
                                    g_res.WinVisible = WinEnum.Nada;
                                    IdCkt = i;
                                    WinCkt.g_idCkt = i;
                                    // Saved work is loaded only when the task is unfinished. A
                                    // redo or first attempt starts from the initial randomization.
                                    g_carregarSalvo = (user.vetCkts[i] != null && user.vetCkts[i].nota == -1);
                                    g_verCkt = false;//considerando que a versão sem proteção nao existe mais
                                    UnityEngine.SceneManagement.SceneManager.LoadScene("levelMain");//levelMain
                                    // Stops drawing further rows once a scene load has started.
                                    break;
                                }
                            }
                        }

                        //botão para ver o circuito em correção
                        buttonR = new Rect(r.x + (_winLogin.EhProf ? 606 : 670), r.y + 88 + i * 33, 25, 25);
                        // Only graded tasks can be opened for correction. Unstarted and unfinished
                        // tasks show the disabled icon.
                        if (user.vetCkts[i] == null || user.vetCkts[i].nota < 0)
                        {
                            //Não mostra o "olho" que serve para corrigir
                            GUI.Label(buttonR, string.Empty, GUI.skin.customStyles[(int)CustomStyle.BtOlhoOff]);
                        }
                        else if (GUI.Button(buttonR, string.Empty, GUI.skin.customStyles[(int)CustomStyle.BtOlhoOn]))
                        {
                            g_res.WinVisible = WinEnum.Nada;
                            IdCkt = i;
                            WinCkt.g_idCkt = i;
                            // Both flags are set: the saved circuit is loaded, and the options
                            // window treats it as view-only and will not offer to save it.
                            g_carregarSalvo = g_verCkt = true;//abre o desenvolvida da tarefa para o professor fazer uma correção
                            UnityEngine.SceneManagement.SceneManager.LoadScene("levelMain");
                            break;
                        }
                    }
                    //retorna o tamanho da fonte ao normal
                    GUI.skin.label.fontSize = GUI.skin.customStyles[(int)CustomStyle.BoxMedio2RectSemBorda].fontSize = 14;

                    // Export, import and delete are offered only when the protection status is OK.
                    if (g_res.protecao.Status == StatusProtEnum.OK)
                    {
                        if (GUI.Button(new Rect(r.x + 30, r.y + r.height - 45, 130, 25), "exportar datos"))
                        {
                            // The export list is emptied first, so only this user is exported.
                            _winImpExp.vetUsers.Clear();
                            _winImpExp.vetUsers.Add(user);
                            g_res.WinVisible = WinEnum.Exportar;
                        }
                        if (GUI.Button(new Rect(r.x + 165, r.y + r.height - 45, 130, 25), "importar datos"))
                        {
                            g_res.WinVisible = WinEnum.Importar;
                        }
                        if (GUI.Button(new Rect(r.x + 300, r.y + r.height - 45, 130, 25), "eliminar usuario"))
                        {
                            IdCkt = -2;
                        }
                        if (_winLogin.EhProf)
                        {
                            if (GUI.Button(new Rect(r.x + 435, r.y + r.height - 45, 130, 25), "definición de contrasenã"))
                            {
                                IdCkt = -3;
                            }
                            //botão:regressar
                            if (GUI.Button(new Rect(r.x + r.width - (90 + 8), r.y + 10, 68, 25), "regressar", GUI.skin.customStyles[(int)CustomStyle.FundoAzul]))
                            {
                                g_res.WinVisible = WinEnum.StatusUsuarios;
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Static flag read by levelMain and the options window. The task buttons set it to true only
    /// when a saved file should be loaded: continuing an unfinished task or viewing a graded one.
    /// </summary>
    public static bool g_carregarSalvo = false;//carregará o ficheiro de circuito randomizado salvo ou a randomização inicial
}
