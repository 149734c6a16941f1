/*
 * Runs one Unity scene in which the user wires electrical modules on a bench, then runs the
 * circuit in an execution mode. Each frame, Update reads keys and the mouse, raycasts into the
 * scene and updates the static state shared with other classes: the selected module and wire, the
 * active tool, the mode and the cursor. It then passes control to the bench controls, the scene
 * interaction and the message objects. OnGUI draws the line overlay for wire labels, the top menu
 * bar, the open window, the drag icon, the tutorial caption, the modal alerts and the custom
 * cursor. A numbered tutorial is moved forward or back by SetTutPasso, and many actions are
 * refused until the expected step is reached.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// Unity calls Start once, then Update and OnGUI every frame; all three depend on Start having set
/// Win.g_res and created the helper objects.
/// </summary>
public class LevelMain : MonoBehaviour
{
    /// <summary>
    /// Tutorial captions, indexed by (int)tutPasso in OnGUI, so their order must follow the
    /// TutPassos enum; SetTutPasso indexes Win.g_res.vetTutSnd the same way, so a step added or
    /// removed has to be kept aligned in all three places.
    /// </summary>
    protected static string[] tutVetPassosLb = new string[] 
    {
        "",
        "Tenga en cuenta que se encuentra en modo “Instalación”." +
        "Haga clic en el icono del menú “Circuito” para ver el diagrama que debe montarse.",
        "Observe los componentes y conexiones necesarias para que el circuito funcione, y luego haga clic en el botón “cerrar” o presione la tecla ESC.",        
        "Haga clic en el icono del menú “Componentes” para seleccionar los componentes necesarios.",
        "Arrastre el “Módulo de señalizadores y botones” la mesa de trabajo.",
        "Para cerrar la ventana “Componentes”, haga clic en el botón “cerrar” o presione la tecla ESC,",
        "Para acercar o alejar la cámara, use el botón de desplazamiento del mouse o las teclas + y - .",
        "Para acceder a la cámara, use el botón de liberación del mouse o las teclas + y - .",
        "Para enmarcar los componentes y mejorar la visualización de las conexiones, utilice los controles de la cámara o las flechas de navegación.",
        "Para iniciar las conexiones, haga clic en la imagen “plug”, o presione la tecla F, para activar la herramienta.",
        "Para iniciar la primera conexión, haga clic en el “terminal R” de la “Fuente de alimentación 24VDC”.",
        "Para completar la primera conexión, haga clic en el “terminal x1” de la señal roja.",
        "Para iniciar la segunda conexión, haga clic en el “terminal x2” de la señal roja.",
        "Para completar la segunda conexión, haga clic en “terminal 13” del botón rojo.",
        "Vaya, estas llamadas se hicieron mal." +
        "Para deshacer, primero haga clic en la imagen “pin-banana”, o presione la tecla F, para deshabilitar la herramienta.",

        "Seleccione uno de los “plug” instalados haciendo clic en él.",
        "Tenga en cuenta que dos “plug” representan un conductor y el par se ha resaltado." +
        "Presione la tecla “Eliminar” para eliminar los dos pines seleccionados.",
        "Para quitar todos los “plug” a la vez, presione el botón “Reset” ubicado en la barra inferior.",        
        "Confirme la eliminación de todos los “plug”.",



        "¡Ahora conectemos correctamente!" +
        "Haga clic en la imagen “plug” o presione la tecla F para activar la herramienta.",
        "Para iniciar la primera conexión, haga clic en uno de los “terminales +” de la “Fuente de alimentación de 24 V CC”.",
        "Para completar la primera conexión, haga clic en “terminal 13” del botón verde.",
        "Para iniciar la segunda conexión, haga clic en “terminal 14” del botón verde.",
        "Para completar la segunda conexión, haga clic en el “terminal x1” de la señal verde.",
        "Para iniciar la última conexión, haga clic en “terminal x2” de la señal verde.",
        "Para completar las conexiones, haga clic en una de los “terminales -” de la “Fuente de alimentación 24VDC”.",
        "Para probar el funcionamiento del circuito, haga clic en el botón “Ejecución”.",
        "Confirme el cambio de modo para quitar el candado del “Módulo de fuente de alimentación”.",
        "Haga clic en el “interruptor de desconexión” del “Módulo de fuente de alimentación” para energizar el circuito.",
        "Haga clic en el botón verde para encender la señalización.",
        "Ahora haga clic en la imagen “Lámpara de prueba”, o presione la tecla F, para activar la herramienta.",
        "Haga clic en el “borne x1” de la señal verde.",
        "Haga clic en el “borne x2” de la señal verde.",
        "Tenga en cuenta que la “Lámpara de prueba” se enciende con la señal al hacer clic en el botón verde.",
        "Para finalizar el circuito, haga clic en el icono del menú “Opciones”.",
        "En este menú es posible realizar varias acciones." +
            "Haga clic en “Terminar” para generar su informe de rendimiento.",
        "Confirme la finalización."
    };

    /// <summary>
    /// Pulse timer for the tutorial highlight. SetTutPasso sets it to -3, and OnGUI adds frame time
    /// while a step is active. AlphaTex draws nothing below -1, so each new step starts with a
    /// pause of about two seconds. After that, the value runs from -1 to 1 and wraps, and the alpha
    /// is its absolute value. For example, -0.5 gives half opacity, and 0 gives an invisible
    /// highlight.
    /// </summary>
    public static float g_acum = -3;
    
    /// <summary>
    /// Cleared at the top of every Update and set only when the raycast hits something; null means
    /// the pointer is over nothing, over the GUI, or the bench is hidden.
    /// </summary>
    public static Transform g_mouseHitTransform;
    public static RaycastHit g_mouseRaycastHit;
    /// <summary>
    /// Kind of item being placed; FIO means the wire tool is on, and NADA means no tool, which most
    /// key handlers require.
    /// </summary>
    public static ModuloEnum g_Instancia;
    /// <summary>
    /// Chosen near the end of every Update by priority and drawn last in OnGUI.
    /// </summary>
    public static CursorEnum g_Cursor;
    /// <summary>
    /// Set when the left button is held and the pointer has moved since the press, cleared on
    /// release; while set, the raycast keeps running over the GUI and the Components window is not
    /// drawn.
    /// </summary>
    public static bool g_dragOn;
    public static ItensInteracaoEnum g_mouseInteracaoCenario;
    public static string g_hint;
    /// <summary>
    /// Installation or execution; many keys, buttons and deletions only act in INSTALACAO.
    /// </summary>
    public static ModosEnum g_modo;
    /// <summary>
    /// Current tutorial step; Nada means no tutorial, and every step-specific check in this class
    /// compares against it.
    /// </summary>
    public static TutPassos tutPasso;
    /// <summary>
    /// Public fields created in Start and used by other classes through Win.g_res.levelMain.
    /// </summary>
    public ValidaManager validaManager;
    public BancadaControles bancadaControles;
    public LampadaTeste lampadaTeste;
    protected Ray _mouseRay;
    protected InteracaoCenario _interacaoCenario;
    protected Msg _msg;
	/// <summary>
	/// True unless the module just pressed has at least one wire attached; a drag while it is false
	/// shows a warning once, then sets it back to true.
	/// </summary>
	protected bool _vetFiosNull;
    /// <summary>
    /// Counts every SetaModo call, including the one Start makes when only viewing a circuit.
    /// </summary>
    protected int _qtdAlternouModos;
	/// <summary>
	/// Screen positions of wire terminals, stored in pairs (two slots per wire); OnGUI draws a red
	/// line per pair, and Vector3.zero marks an empty slot. Replacing it with an empty array
	/// removes every label line.
	/// </summary>
	protected Vector3[] _vetFiosLabelPos;
    /// <summary>
    /// Screen position of the first pin of the wire being placed; Vector3.zero turns off the line
    /// to the pointer.
    /// </summary>
    protected Vector3 _pinoZeroScreenPos;
    /// <summary>
    /// Time the scene started, read through TempoIni.
    /// </summary>
    protected DateTime _tempoIni;

    public Msg Msgs
    {
        get { return _msg; }
    }

    public int QtdAlternouModos
    {
        get { return _qtdAlternouModos; }
    }

    public DateTime TempoIni
    {
        get { return _tempoIni; }
    }

    /// <summary>
    /// Moves to a tutorial step, resets the highlight pulse so it waits again before showing, and
    /// restarts the main camera's AudioSource with the clip for that step.
    /// </summary>
    public static void SetTutPasso(TutPassos tp)
    {
        tutPasso = tp;
        g_acum = -3;
        Camera.main.GetComponent<AudioSource>().Stop();
        Camera.main.GetComponent<AudioSource>().clip = Win.g_res.vetTutSnd[(int)tutPasso];
        Camera.main.GetComponent<AudioSource>().Play(17640);
    }

    /// <summary>
    /// Draws the highlight box with the current pulse alpha. It is called before the button it
    /// marks, so the button is drawn on top, and GUI.color is restored to white afterwards so later
    /// controls are not faded.
    /// </summary>
    public static void AlphaTex(Rect rc)
    {
        // While g_acum is between -3 and -1, the step has just changed and nothing is drawn yet.
        if (LevelMain.g_acum < -1)
        {
            return;
        }
        GUI.color = new Color(1, 1, 1, Mathf.Abs(LevelMain.g_acum));
        GUI.Box(rc, string.Empty, GUI.skin.customStyles[(int)CustomStyle.Highlight]);        
        GUI.color = Color.white;
    }

    void Start()
    {        
        // Start time of the session, exposed through TempoIni.
        _tempoIni = System.DateTime.Now;
        _qtdAlternouModos = 0;
        // The tutorial runs only when circuit id 0 is selected and the user is not just viewing a
        // circuit; otherwise it is off from the start.
        SetTutPasso(WinCkt.g_idCkt > 0 || WinStatusUsuario.g_verCkt ? TutPassos.Nada : TutPassos.CliqueCircuito);

        g_modo = ModosEnum.INSTALACAO;

        // Registers this object on the shared resources so other classes can reach it through
        // Win.g_res.levelMain.
        Win.g_res = GameObject.Find("Objs").GetComponent<Res>();
        Win.g_res.levelMain = this;
        g_Instancia = ModuloEnum.NADA;
        g_Cursor = CursorEnum.Normal;
        g_hint = string.Empty;
        // Static fields outlive a scene load, so the selection, module list, wire list and overlay
        // are reset here before any module is created.
        ModuloBase.g_modulo = null;
        ModuloBase.g_VetModulos = new List<ModuloBase>();
		Fio.g_vetFio = new List<Fio>();
		Fio.g_instalandoFio = false;
		_vetFiosLabelPos = new Vector3[0];

        // Plain helper objects, not components; the two that need it get their Start called here,
        // since Unity does not call it for them.
        lampadaTeste = new LampadaTeste();
        validaManager = new ValidaManager();
        _interacaoCenario = new InteracaoCenario();
        _interacaoCenario.Start();
        bancadaControles = new BancadaControles();
        bancadaControles.Start();        
        _msg = GameObject.Find("Objs").GetComponent<Msg>();
        _msg.Initialize();

        // Either places the default modules or restores a saved bench; StartInstances also adds
        // the motor when no tutorial is running.
        if (!WinStatusUsuario.g_carregarSalvo)
        {
            StartInstances();
        }
        else
        {
            Funcoes.Carregar();
        }

        // Viewing a saved circuit opens directly in execution mode, which also counts as one mode
        // switch.
        if (WinStatusUsuario.g_verCkt)
        {
            Win.g_res.levelMain.SetaModo(ModosEnum.EXECUCAO);
        }

        // The saved circuit record for the current id, whose counters are moved into
        // CorrecaoManager.
        Ckt ckt = ((WinStatusUsuario)Win.g_res.vetWin[(int)WinEnum.StatusUsuario]).user.vetCkts[WinCkt.g_idCkt];
        // No saved record means the counters start at zero.
        if (ckt == null)
        {
            CorrecaoManager.g_modulosQueimadosTxt = string.Empty;
            CorrecaoManager.g_qtdProtecaoCaiu = 0;
            CorrecaoManager.g_qtdCurtoCkt = 0;
        }
        else
        {
            // Each counter is copied to CorrecaoManager and then zeroed on the record, so the
            // record no longer holds it after this point.
            CorrecaoManager.g_modulosQueimadosTxt = ckt.queimadosTxt;
            ckt.queimadosTxt = string.Empty;
            CorrecaoManager.g_qtdProtecaoCaiu = ckt.qtdProtecaoCaiu;
            ckt.qtdProtecaoCaiu = 0;
            CorrecaoManager.g_qtdCurtoCkt = ckt.qtdCurtoCkt;
            ckt.qtdCurtoCkt = 0;
        }
    }

    void Update()
    {
        // Only the visible window receives Update; WinEnum.Nada means no window is open.
        if (Win.g_res.WinVisible != WinEnum.Nada)
        {
            Win.g_res.vetWin[(int)Win.g_res.WinVisible].Update();
        }

        // a resolucao da janela pode variar
        if (Win.g_screenWAnt != Screen.width || Win.g_screenHAnt != Screen.height)
        {
            Win.g_screenWAnt = Screen.width;
            Win.g_screenHAnt = Screen.height;
            bancadaControles.AtualizaRect();
            if (Win.g_res.WinVisible >= 0)
            {
                Win.g_res.vetWin[(int)Win.g_res.WinVisible].AtualizaRect();
            }            
        }

        // Escape in installation mode with no tool active undoes one thing at a time. It first
        // clears the selected module's highlight. Otherwise it hides the selected wire's
        // connections but keeps the wire selected. Otherwise it toggles the options window.
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            if (LevelMain.g_modo == ModosEnum.INSTALACAO)
            {
                if (LevelMain.g_Instancia == ModuloEnum.NADA)
                {
				    if (ModuloBase.g_modulo)
				    {
                        if (ModuloBase.g_modulo)
                        {
                            // Selection highlight renderers are the child renderers whose names
                            // begin with "selecao"; hiding them is how a module is shown as
                            // deselected.
                            foreach (Renderer r in ModuloBase.g_modulo.VetChildRenderers)
                            {
                                if (r.name.IndexOf("selecao") == 0)
                                {
                                    r.enabled = false;
                                }
                            }
                            ModuloBase.g_modulo = null;
                        }
				    }
				    else if (Fio.g_fio)
			        {
					    if (Fio.g_fio)
                        {
                            Fio.g_fio.MostraConexoes(false);
                            Fio.g_fio.MostraConexoesTorre(false);
                            // An empty array removes all label lines at once; SelecionaFios fills
                            // it again on later frames.
                            _vetFiosLabelPos = new Vector3[0];
                        }
			        }
                    else 
			        {
                        if (Win.g_res.WinVisible == WinEnum.Componentes || Win.g_res.WinVisible == WinEnum.Ckt)
                        {
                            // Closing the Components or Circuit window with Escape moves past the
                            // step that asks for it to be closed. During ArrasteSinaleiro the step
                            // goes back one, so the tutorial asks for Components to be opened
                            // again.
                            if (LevelMain.tutPasso == TutPassos.FechaComponentes ||
                                LevelMain.tutPasso == TutPassos.ObsCircuito)
                            {
                                SetTutPasso(LevelMain.tutPasso + 1);
                            }
                            else if (LevelMain.tutPasso == TutPassos.ArrasteSinaleiro)
                            {
                                SetTutPasso(LevelMain.tutPasso - 1);
                            }
                        }
					    // Options opens only when no window is open; Escape on Options or on any
					    // other window closes it. For example, with the Circuit window open,
					    // Escape leaves no window open.
					    Win.g_res.WinVisible = (Win.g_res.WinVisible == WinEnum.Opcoes ? WinEnum.Nada : 
							    Win.g_res.WinVisible == WinEnum.Nada ? WinEnum.Opcoes : WinEnum.Nada);
			        }
                }
			}
            else if (Win.g_res.WinVisible != WinEnum.Opcoes ||
                ((WinOpcoes)Win.g_res.vetWin[(int)WinEnum.Opcoes]).Opcao == OpcoesEnum.Nada)
            {
                Win.g_res.WinVisible = (Win.g_res.WinVisible == WinEnum.Opcoes ? WinEnum.Nada : 
                        Win.g_res.WinVisible == WinEnum.Nada ? WinEnum.Opcoes : WinEnum.Nada);
            }
        }
        else if (Input.GetKeyUp(KeyCode.F))
        {
            // F toggles the wire tool in installation mode, but only outside the tutorial or at a
            // step about the plug tool. At such a step, each press moves the tutorial forward by
            // one.
            if (LevelMain.g_modo == ModosEnum.INSTALACAO)
            {

                if (LevelMain.tutPasso == TutPassos.Nada ||
                    LevelMain.tutPasso == TutPassos.CliquePinoBananaLiga ||
                    LevelMain.tutPasso == TutPassos.CliquePinoBananaDesliga ||
                    LevelMain.tutPasso == TutPassos.CliquePinoBananaLigaCerto)
                {
                    bancadaControles.clicouPino = !bancadaControles.clicouPino;
                    if (LevelMain.tutPasso != TutPassos.Nada)
                    {
                        SetTutPasso(LevelMain.tutPasso + 1);
                    }
                    AtivaDesativaPinosBanana(bancadaControles.clicouPino);
                }
            }
            else 
            {
                // In execution mode, F toggles the test lamp. It moves forward from
                // CliqueLampTeste, and from any later lamp step it goes back to CliqueLampTeste,
                // because the lamp has been turned off.
                if (LevelMain.tutPasso == TutPassos.Nada ||
                    LevelMain.tutPasso == TutPassos.CliqueLampTeste||
                    LevelMain.tutPasso == TutPassos.CliqueLampTesteX1 ||
                    LevelMain.tutPasso == TutPassos.CliqueLampTesteX2 ||
                    LevelMain.tutPasso == TutPassos.CliqueLampTesteBotoeira)
                {
                    
			        LampadaTeste.g_ativado = !LampadaTeste.g_ativado;
                    if (LevelMain.tutPasso == TutPassos.CliqueLampTeste)
                    {
                        SetTutPasso(LevelMain.tutPasso + 1);
                    }
                    else if (LevelMain.tutPasso == TutPassos.CliqueLampTesteX1 ||
                        LevelMain.tutPasso == TutPassos.CliqueLampTesteX2 ||
                        LevelMain.tutPasso == TutPassos.CliqueLampTesteBotoeira)
                    {
                        SetTutPasso(TutPassos.CliqueLampTeste);
                    }

                    // Turning the lamp off removes any wire left half-placed and resets the lamp
                    // to wait for its first probe tip.
                    if (!LampadaTeste.g_ativado)
                    {
                        if (Fio.g_instalandoFio)
                        {
                            Fio.g_fio.RemoveFio();
                            Fio.g_instalandoFio = false;
                            Fio.g_fio = null;
                        }
                        LampadaTeste.g_ligandoPrimeiraPonta = true;
                        lampadaTeste.EscondePontasTeste();
                    }
                }
            }
        }
        else if (Input.GetKeyUp(KeyCode.LeftShift) || Input.GetKeyUp(KeyCode.RightShift))
        {
            if (g_Instancia == ModuloEnum.NADA)
            {
                if (LevelMain.g_modo == ModosEnum.INSTALACAO)
                {
                    bancadaControles.clicouExec = true;
                }
                else
                {
                    bancadaControles.clicouInstall = true;
                }
            }
        }

        // atalhos
        if (Input.GetKeyUp(KeyCode.F5))
        {            
            Win.g_res.WinVisible = (Win.g_res.WinVisible == WinEnum.Ckt ? WinEnum.Nada : WinEnum.Ckt);
        }
        else if (Input.GetKeyUp(KeyCode.F6))
        {
            if (LevelMain.g_modo == ModosEnum.INSTALACAO)
            {
                Win.g_res.WinVisible = (Win.g_res.WinVisible == WinEnum.Componentes ? WinEnum.Nada : WinEnum.Componentes);
            }
        }
        else if (Input.GetKeyUp(KeyCode.F7))
        {
            Win.g_res.WinVisible = (Win.g_res.WinVisible == WinEnum.EditarLogin ? WinEnum.Nada : WinEnum.EditarLogin);
        }

        // Converts the mouse y from Input's bottom-left origin to the GUI's top-left origin. For
        // example, on a 768-pixel-high screen, mouse y 700 becomes 68.
        Win.g_mouseY = Screen.height - Input.mousePosition.y;
        g_mouseHitTransform = null;

        // The raycast only runs while the bench is shown, and over the GUI only while dragging.
        // Passing the camera's culling mask means only layers the camera renders can be hit.
        if (BancadaControles.g_mostraBancadaControles)
        {
            if (!Win.g_mouseOverGui || g_dragOn)
            {
                _mouseRay = Camera.main.ScreenPointToRay(Input.mousePosition);
                if (Physics.Raycast(_mouseRay, out g_mouseRaycastHit, Mathf.Infinity, Camera.main.cullingMask))
                {
                    g_mouseHitTransform = g_mouseRaycastHit.transform;
                }
            }
        }
        // With the wire tool on, these mouse and Delete handlers are skipped; clicks go to the
        // wire placement code instead.
        if (g_Instancia != ModuloEnum.FIO)
        {
            if (Input.GetMouseButtonDown(0))
            {
                // The press position is stored so that a later held frame can tell whether the
                // pointer has moved, which starts a drag.
                Win.g_xTelaAnt = Input.mousePosition.x;
                Win.g_yTelaAnt = Win.g_mouseY;
                // Only a press on a module with leads warns of its drag.
                _vetFiosNull = true;
                if (g_mouseHitTransform)
                {
                    // Any press on a scene object first hides the connections of the previously
                    // selected wire.
                    if (Fio.g_fio)
                    {
                        Fio.g_fio.MostraConexoes(false);
                        Fio.g_fio.MostraConexoesTorre(false);
                        _vetFiosLabelPos = new Vector3[0];
                    }

                    // Pressing a module always deselects the wire. Only presses on the module's
                    // root object (tag "Modulo") can select it, and only in installation mode; a
                    // press on one of its parts is sent to the parent module instead.
                    if (g_mouseHitTransform.gameObject.layer == LayerMask.NameToLayer("Modulo"))
                    {
                        if (Fio.g_fio)
                        {
                            Fio.g_fio = null;
                        }

                        if (g_mouseHitTransform.tag == "Modulo")
                        {
							if (LevelMain.g_modo == ModosEnum.INSTALACAO)
                            {
                                if (ModuloBase.g_modulo)
                                {
                                    foreach (Renderer r in ModuloBase.g_modulo.VetChildRenderers)
                                    {
                                        if (r.name.IndexOf("selecao") == 0)
                                        {
                                            r.enabled = false;
                                        }
                                    }
                                }
                                
								ModuloBase.g_modulo = g_mouseHitTransform.GetComponent<ModuloBase>();

                                // Scans the module's wire lists; one non-empty list is enough to
                                // deselect the module and leave _vetFiosNull false, so a drag that
                                // follows shows the warning below.
                                _vetFiosNull = true;
                                for (int i = 0; i < ModuloBase.g_modulo.vetFios.Length; i++)
                                {
                                    if (ModuloBase.g_modulo.vetFios[i].Count > 0)
                                    {
                                        _vetFiosNull = false;
                                        break;
                                    }
                                }
                                if (!_vetFiosNull)
                                {
                                    ModuloBase.g_modulo = null;
                                }
                                else if (ModuloBase.g_modulo.preDefinida)
                                {
                                    ModuloBase.g_modulo = null;
                                    Win.g_res.levelMain.Msgs.AddMsg(TipoMsgEnum.Aviso, "Los componentes predefinidos no se pueden cambiar");
                                }
                                else if (!_msg.mostrouMsgRemoverModulo)
                                {
                                    _msg.mostrouMsgRemoverModulo = true;
                                    Win.g_res.levelMain.Msgs.AddMsg(TipoMsgEnum.Dica, 
										"Para eliminar componentes o conexiones, seleccione el elemento y presione 'Eliminar'");
                                }
							}
                        }

                        else if (g_mouseHitTransform.parent && g_mouseHitTransform.parent.GetComponent<ModuloBase>())
                        {
                            g_mouseHitTransform.parent.GetComponent<ModuloBase>().MouseOver3D();
                        }

                    }
                    else if (g_mouseHitTransform.gameObject.layer == LayerMask.NameToLayer("Fio"))
                    {
                        if (g_mouseHitTransform.tag == "Fio")
                        {
                            Fio.g_fio = Funcoes.AchaFio(g_mouseHitTransform.gameObject);
							Fio.g_fio.MostraConexoes(true);
                        }
                        else if (g_mouseHitTransform.tag == "Base")
                        {
                            Fio.g_fio = Funcoes.AchaFio(g_mouseHitTransform.parent.parent.gameObject);
							Fio.g_fio.MostraConexoes(true);
                        }
                    }
                    else if (Fio.g_fio)
                    {
                        Fio.g_fio = null;
                    }
                }
            }
            else if (Input.GetMouseButtonDown(1))
            {
                if (g_mouseHitTransform)
                {
                    if (Fio.g_fio)
                    {
                        Fio.g_fio.MostraConexoes(false);
                        Fio.g_fio.MostraConexoesTorre(false);
                        _vetFiosLabelPos = new Vector3[0];
                    }

                    if (g_mouseHitTransform.gameObject.layer == LayerMask.NameToLayer("Modulo"))
                    {
                        if (Fio.g_fio)
                        {
                            Fio.g_fio = null;
                        }
                    }
                    else if (g_mouseHitTransform.gameObject.layer == LayerMask.NameToLayer("Fio"))
                    {
                        if (g_mouseHitTransform.tag == "Fio")
                        {
                            Fio.g_fio = Funcoes.AchaFio(g_mouseHitTransform.gameObject);
                            Fio.g_fio.MostraConexoesTorre(true);
                        }
                        else if (g_mouseHitTransform.tag == "Base")
                        {
                            Fio.g_fio = Funcoes.AchaFio(g_mouseHitTransform.parent.parent.gameObject);
                            Fio.g_fio.MostraConexoesTorre(true);
                        }
                    }
                    else if (Fio.g_fio)
                    {
                        Fio.g_fio = null;
                    }
                }
            }
            else if (Input.GetMouseButton(0))
            {
                // Any movement from the press position starts a drag. The warning for a module
                // with wires fires once per press, because the flag is set back to true right
                // after it.
                if (Win.g_xTelaAnt != Input.mousePosition.x || Win.g_yTelaAnt != Win.g_mouseY)
                {
                    g_dragOn = true;
                    if (!_vetFiosNull)
                    {
                        _vetFiosNull = true;
                        Win.g_res.levelMain.Msgs.AddMsg(TipoMsgEnum.Aviso, "Los módulos que tienen cables conectados no se pueden cambiar");
                    }                    
                }
            }

            if (Input.GetMouseButtonUp(0))
            {
                g_dragOn = false;
            }

            // Delete is read only here, so it has no effect while the wire tool is on.
            if (Input.GetKeyDown(KeyCode.Delete))
            {
                RemoverModulosFios();
            }
        }
        else if (Fio.g_fio)
        {
            _pinoZeroScreenPos = Camera.main.WorldToScreenPoint(Fio.g_fio.VetPinosBanana[0].transform.position);
        }
        else
        {
            _pinoZeroScreenPos = Vector3.zero;
        }

		// Rebuilds the label overlay every frame from the wires' current screen positions.
		SelecionaFios();


        // The bench is hidden behind the Options, Circuit and Edit login windows, and behind the
        // report window that Components becomes when viewing a circuit.
        if (Win.g_res.WinVisible == WinEnum.Opcoes || 
            Win.g_res.WinVisible == WinEnum.Ckt ||
            Win.g_res.WinVisible == WinEnum.EditarLogin ||
            (WinStatusUsuario.g_verCkt && Win.g_res.WinVisible == WinEnum.Componentes))
        {
            BancadaControles.g_mostraBancadaControles = false;
        }
        else
        {
            BancadaControles.g_mostraBancadaControles = true;
        }

        // The drag-and-drop tip appears only the first time the Components window is open.
        if (Win.g_res.WinVisible == WinEnum.Componentes)
        {
            if (!_msg.mostrouMsgMenuComponentes)
            {
                _msg.mostrouMsgMenuComponentes = true;
                _msg.AddMsg(TipoMsgEnum.Dica, "Para insertar los módulos en la mesa de trabajo, haga clic y arraste su icono para la placa");
            }
        }

        // These run after the input handling, so they see this frame's selection, tool and drag
        // state.
        bancadaControles.Update();
        _interacaoCenario.Update();
        _msg.ManualUpdate();

        // The cursor is chosen by priority: test lamp (first or second tip), then a wire whose
        // second end is being placed, then the idle wire tool, then the hand over a module when no
        // wire is selected, then the normal cursor.
        if (LampadaTeste.g_ativado)
        {
            if (LampadaTeste.g_ligandoPrimeiraPonta)
            {
                g_Cursor = CursorEnum.Lamp1;
            }
            else
            {
                g_Cursor = CursorEnum.Lamp2;
            }
        }
        else if (Fio.g_instalandoFio)
        {
            g_Cursor = CursorEnum.Pino2;
        }
        else if (LevelMain.g_Instancia == ModuloEnum.FIO)
        {
            g_Cursor = CursorEnum.Pino1;
        }
        else if (!Fio.g_fio && g_mouseInteracaoCenario == ItensInteracaoEnum.MODULO)
        {
            g_Cursor = CursorEnum.Mao;
        }
        else
        {
            g_Cursor = CursorEnum.Normal;
        }

    } // fim do update

    /// <summary>
    /// Turns the wire tool on or off. Any module selection is always cleared first. Turning the
    /// tool on also clears the wire selection and its labels. Turning it off removes a wire whose
    /// first end was placed, but only when the tool was on. A call with false while the tool is off
    /// just clears the module selection.
    /// </summary>
    public void AtivaDesativaPinosBanana(bool ativa)
    {
        if (ModuloBase.g_modulo)
        {
            foreach (Renderer r in ModuloBase.g_modulo.VetChildRenderers)
            {
                if (r.name.IndexOf("selecao") == 0)
                {
                    r.enabled = false;
                }
            }
            ModuloBase.g_modulo = null;
        }

        if (ativa)
        {
            if (Fio.g_fio)
            {
                Fio.g_fio.MostraConexoes(false);
                Fio.g_fio.MostraConexoesTorre(false);
                _vetFiosLabelPos = new Vector3[0];
			    Fio.g_fio = null;
            }

            g_Instancia = ModuloEnum.FIO;
            g_Cursor = CursorEnum.Ligacao;
        }
        else if (LevelMain.g_Instancia == ModuloEnum.FIO)
        {
			// remove fios antig do clique inicial
			if (Fio.g_instalandoFio)
			{
				Fio.g_fio.RemoveFio();
				Fio.g_instalandoFio = false;
				Fio.g_fio = null;
			}
			
            g_Instancia = ModuloEnum.NADA;
            g_Cursor = CursorEnum.Normal;
        }
    }

    /// <summary>
    /// Switches mode and clears whatever is selected. A selected wire is handled first: one still
    /// being placed is removed, otherwise its labels are hidden. The module highlight is cleared
    /// only when no wire is selected. The active tool is dropped, and every call adds one to the
    /// switch counter.
    /// </summary>
    public void SetaModo(ModosEnum modo)
    {
        if (Fio.g_fio)
        {
            if (Fio.g_instalandoFio)
            {
                Fio.g_fio.RemoveFio();
                Fio.g_instalandoFio = false;
            }
            else
            {
                Fio.g_fio.MostraConexoes(false);
                Fio.g_fio.MostraConexoesTorre(false);
                _vetFiosLabelPos = new Vector3[0];
            }
			Fio.g_fio = null;
        }
        else if (ModuloBase.g_modulo)
        {
            foreach (Renderer r in ModuloBase.g_modulo.VetChildRenderers)
            {
                if (r.name.IndexOf("selecao") == 0)
                {
                    r.enabled = false;
                }
            }
            ModuloBase.g_modulo = null;
        }

        LevelMain.g_Instancia = ModuloEnum.NADA;
        LevelMain.g_modo = modo;
        _qtdAlternouModos++;
    }

    /// <summary>
    /// Deletes the current selection in installation mode only. A module can be deleted only when
    /// no tutorial is running. A wire can be deleted then, or at the DelPino step, which moves the
    /// tutorial forward.
    /// </summary>
    protected void RemoverModulosFios()
    {

        if (LevelMain.g_modo == ModosEnum.INSTALACAO)
        {
            if (ModuloBase.g_modulo)
            {
                if (LevelMain.tutPasso == TutPassos.Nada)
                {
                    // The module leaves the shared list before it is destroyed, so the list never
                    // holds a destroyed module.
                    ModuloBase.g_VetModulos.Remove(ModuloBase.g_modulo);
                    ModuloBase.g_modulo.Destroy();
                    ModuloBase.g_modulo = null;
                    Camera.main.GetComponent<AudioSource>().PlayOneShot(Win.g_res.vetSons[(int)SomEnum.RemoveModulo]);
                }
            }
            else if (Fio.g_fio)
            {
                if (LevelMain.tutPasso == TutPassos.Nada || LevelMain.tutPasso == TutPassos.DelPino)
                {
                    if (LevelMain.tutPasso == TutPassos.DelPino)
                    {
                        SetTutPasso(LevelMain.tutPasso + 1);
                    }

                    // The order matters: labels are hidden, the wire leaves the shared list, it is
                    // disconnected and destroyed, and g_fio is cleared last because every step
                    // before it goes through g_fio.
                    Fio.g_fio.MostraConexoes(false);
                    Fio.g_fio.MostraConexoesTorre(false);
                    _vetFiosLabelPos = new Vector3[0];
                    Fio.g_vetFio.Remove(Fio.g_fio);
                    Fio.g_fio.RemoveFio();
                    Fio.g_fio.Destroy();
                    Fio.g_fio = null;
                }
            }
        }
    }

    /// <summary>
    /// Disconnects and destroys every wire, then empties the list in one step after the loop, so
    /// the indexes stay valid while iterating. Does nothing in execution mode.
    /// </summary>
    public void RemoverTodosFios()
    {
        if (LevelMain.g_modo == ModosEnum.INSTALACAO)
        {
            for (int i = 0; i < Fio.g_vetFio.Count; i++)
            {
                Fio.g_vetFio[i].RemoveFio();
                Fio.g_vetFio[i].Destroy();
            }
            Fio.g_vetFio.Clear();
			_vetFiosLabelPos = new Vector3[0];
		}
    }

    void OnGUI()
    {
        // The system cursor is hidden every GUI pass, because a custom cursor texture is drawn at
        // the end of this method.
        Cursor.visible = false;

        // Moves the highlight pulse only while a tutorial step is active. Past 1, the value wraps
        // to -1, so the alpha goes from 1 down to 0 and back up to 1. For example, 0.98 plus 0.05
        // gives 1.03, which becomes -1, with full alpha.
        if (tutPasso != TutPassos.Nada) 
        {
            LevelMain.g_acum += Time.deltaTime;
            if (LevelMain.g_acum > 1)
            {
                LevelMain.g_acum = -1;
            }
        }

		// GL.LoadOrtho maps 0 to 1 onto the screen with a bottom-left origin, the same origin as
		// WorldToScreenPoint. That is why each pixel position is divided by the screen width and
		// height.
		GL.PushMatrix();
		Win.g_res.aplicaMatUI();
		GL.LoadOrtho();
		GL.Begin(GL.LINES);
		GL.Color(Color.red);
		if (_vetFiosLabelPos.Length > 0)
		{
			// Draws one line per pair of slots (i-1, i); for a length of 4, the pairs are (0,1)
			// and (2,3).
			for (int i = 1; i < _vetFiosLabelPos.Length; i += 2)
			{
				// A pair with both slots empty is skipped; a single empty end is drawn from slot 0
				// instead, so that line joins the first label.
				if (_vetFiosLabelPos[i - 1] == Vector3.zero && _vetFiosLabelPos[i] == Vector3.zero)
					continue;

				if (_vetFiosLabelPos[i - 1] != Vector3.zero)
				{
					GL.Vertex(new Vector3(_vetFiosLabelPos[i - 1].x / Screen.width, 
										_vetFiosLabelPos[i - 1].y / Screen.height, 0));
				}
				else
				{
					GL.Vertex(new Vector3(_vetFiosLabelPos[0].x / Screen.width, _vetFiosLabelPos[0].y / Screen.height, 0));
				}

				if (_vetFiosLabelPos[i] != Vector3.zero)
				{
					GL.Vertex(new Vector3(_vetFiosLabelPos[i].x / Screen.width, _vetFiosLabelPos[i].y / Screen.height, 0));
				}
				else
				{
					GL.Vertex(new Vector3(_vetFiosLabelPos[0].x / Screen.width, _vetFiosLabelPos[0].y / Screen.height, 0));
				}
			}
		}
		// Line from the first pin of the wire being placed to the pointer, in the same normalised
		// coordinates.
		if (LevelMain.g_Instancia == ModuloEnum.FIO && Fio.g_fio && _pinoZeroScreenPos != Vector3.zero)
		{
			GL.Vertex(new Vector3(_pinoZeroScreenPos.x / Screen.width, _pinoZeroScreenPos.y / Screen.height, 0));
			GL.Vertex(new Vector3(Input.mousePosition.x / Screen.width, Input.mousePosition.y / Screen.height, 0));
		}
		GL.End();
		GL.PopMatrix();

#region BARRA HORIZONTAL SUPERIOR
        // The top bar is three stacked boxes of 58, 35 and 4 pixels, 97 in all; the modal overlays
        // below start at y 97, so the bar stays visible.
        GUI.skin = Win.g_res.guiSkin;
        GUI.Box(new Rect(0, 0, Screen.width, 58), string.Empty, GUI.skin.customStyles[(int)CustomStyle.BoxMedioRectSemBorda]);
        GUI.Box(new Rect(0, 58, Screen.width, 35), string.Empty, GUI.skin.customStyles[(int)CustomStyle.BoxEscuroRectSemBorda]);
        GUI.Box(new Rect(0, 93, Screen.width, 4), string.Empty, GUI.skin.customStyles[(int)CustomStyle.BoxMedioRectSemBorda]);


        // The highlight is drawn before its button so the button stays on top of it.
        if (LevelMain.tutPasso == TutPassos.CliqueCircuito)
        {
            LevelMain.AlphaTex(new Rect(Screen.width - 471, 4, 88, 90));
        }
        if (GUI.Button(new Rect(Screen.width - 469, 8, 82, 50),
                new GUIContent(string.Empty, Win.g_res.vetTex[(int)(Win.g_res.WinVisible == WinEnum.Ckt ?
                                    TexEnum.BtCircuitoOn : TexEnum.BtCircuitoOff)]),
                GUI.skin.customStyles[(int)CustomStyle.BtGenerico])
            ||
            GUI.Button(new Rect(Screen.width - 483, 63, 110, 25),
                "Circuito",
                GUI.skin.customStyles[(int)(Win.g_res.WinVisible == WinEnum.Ckt ? CustomStyle.BtClaroRectSemBorda : CustomStyle.BtTransp)]))
        {
            // The Circuit button responds only up to the CliqueCircuito step, and moves the
            // tutorial forward by one when clicked at that step.
            if (LevelMain.tutPasso <= TutPassos.CliqueCircuito)
            {
                // This guard also protects the other top-bar buttons: a click is ignored while the
                // options window shows anything other than its main menu.
                if (Win.g_res.WinVisible != WinEnum.Opcoes || 
                    ((WinOpcoes)Win.g_res.vetWin[(int)WinEnum.Opcoes]).Opcao == OpcoesEnum.Nada)
                {
                    Win.g_res.WinVisible = (Win.g_res.WinVisible == WinEnum.Ckt ? WinEnum.Nada : WinEnum.Ckt);
                    if (LevelMain.tutPasso == TutPassos.CliqueCircuito)
                    {
                        SetTutPasso(LevelMain.tutPasso + 1);
                    }
                }
            }
        }

        // When only viewing a circuit, the Components slot opens the report instead, with the
        // report icon and label.
        TexEnum icoOpcao;
        if (WinStatusUsuario.g_verCkt)
        {
            icoOpcao = (Win.g_res.WinVisible == WinEnum.Componentes ? TexEnum.BtRelatorioOn : TexEnum.BtRelatorioOff);
        }
        else 
        {
            icoOpcao = (Win.g_res.WinVisible == WinEnum.Componentes ? TexEnum.BtComponentesOn : TexEnum.BtComponentesOff);
        }

        GUI.Box(new Rect(Screen.width - 368, 65, 1, 20), string.Empty, GUI.skin.customStyles[(int)CustomStyle.BoxMedioRectSemBorda]);
        if (LevelMain.tutPasso == TutPassos.CliqueComponentes)
        {
            LevelMain.AlphaTex(new Rect(Screen.width - 355, 4, 125, 90));
        }
        if (GUI.Button(new Rect(Screen.width - 336, 8, 82, 50),
                new GUIContent(string.Empty, Win.g_res.vetTex[(int)icoOpcao]),
                GUI.skin.customStyles[(int)CustomStyle.BtGenerico])
            ||
            GUI.Button(new Rect(Screen.width - 362, 63, 135, 25),
                (WinStatusUsuario.g_verCkt ? "Relatório" : "Componentes"),
                GUI.skin.customStyles[(int)(Win.g_res.WinVisible == WinEnum.Componentes ? CustomStyle.BtClaroRectSemBorda : CustomStyle.BtTransp)]))
        {
            // Components responds outside the tutorial and at the two steps that open it or drag
            // from it. Closing it during ArrasteSinaleiro goes back one step.
            if (LevelMain.tutPasso == TutPassos.Nada ||
                LevelMain.tutPasso == TutPassos.CliqueComponentes ||
                LevelMain.tutPasso == TutPassos.ArrasteSinaleiro)
            {
                if (Win.g_res.WinVisible != WinEnum.Opcoes || 
                    ((WinOpcoes)Win.g_res.vetWin[(int)WinEnum.Opcoes]).Opcao == OpcoesEnum.Nada)
                {
                    // In execution mode, unless viewing a circuit, the button does not open
                    // Components; it just closes whatever window is open.
                    if (LevelMain.g_modo == ModosEnum.INSTALACAO || WinStatusUsuario.g_verCkt)
                    {
                        if (LevelMain.tutPasso == TutPassos.CliqueComponentes)
                        {
                            SetTutPasso(LevelMain.tutPasso + 1);
                        }
                        else if (LevelMain.tutPasso == TutPassos.ArrasteSinaleiro && Win.g_res.WinVisible == WinEnum.Componentes)
                        {
                            SetTutPasso(LevelMain.tutPasso - 1);
                        }
                        if (Win.g_res.WinVisible == WinEnum.Componentes)
                        {
                            Win.g_res.WinVisible = WinEnum.Nada;
                        }
                        else
                        {
                            // When viewing, the status window is given the current circuit id
                            // before the report opens.
                            if (WinStatusUsuario.g_verCkt)
                            {
                                ((WinStatusUsuario)Win.g_res.vetWin[(int)WinEnum.StatusUsuario]).IdCkt = WinCkt.g_idCkt;
                            }
                            Win.g_res.WinVisible = WinEnum.Componentes;
                        }
                    }
                    else
                    {
                        Win.g_res.WinVisible = WinEnum.Nada;
                    }
                }
            }
        }

		GUI.Box(new Rect(Screen.width - 222, 65, 1, 20), string.Empty, GUI.skin.customStyles[(int)CustomStyle.BoxMedioRectSemBorda]);
        if (GUI.Button(new Rect(Screen.width - 203, 8, 82, 50), 
				new GUIContent(string.Empty, Win.g_res.vetTex[(int)(Win.g_res.WinVisible == WinEnum.EditarLogin ? 
									TexEnum.BtEditarOn : TexEnum.BtEditarOff)]), 
				GUI.skin.customStyles[(int)CustomStyle.BtGenerico])
				|| 
				GUI.Button(new Rect(Screen.width - 216, 63, 110, 25), 
				"Editar login", GUI.skin.customStyles[(int)(Win.g_res.WinVisible == WinEnum.EditarLogin ? CustomStyle.BtClaroRectSemBorda : CustomStyle.BtTransp)]))
		{
            // Edit login responds only when no tutorial is running.
            if (LevelMain.tutPasso == TutPassos.Nada)
            {
                if (Win.g_res.WinVisible != WinEnum.Opcoes ||
                    ((WinOpcoes)Win.g_res.vetWin[(int)WinEnum.Opcoes]).Opcao == OpcoesEnum.Nada)
                {
                    Win.g_res.WinVisible = (Win.g_res.WinVisible == WinEnum.EditarLogin ? WinEnum.Nada : WinEnum.EditarLogin);
                }
            }
		}

        GUI.Box(new Rect(Screen.width - 102, 65, 1, 20), string.Empty, GUI.skin.customStyles[(int)CustomStyle.BoxMedioRectSemBorda]);
        if (LevelMain.tutPasso == TutPassos.CliqueOpcoes)
        {
            LevelMain.AlphaTex(new Rect(Screen.width - 93, 4, 76, 90));
        }
        if (GUI.Button(new Rect(Screen.width - 86, 8, 58, 50),
                new GUIContent(string.Empty, Win.g_res.vetTex[(int)(Win.g_res.WinVisible == WinEnum.Opcoes ? 
                                    TexEnum.BtOpcoesOn : TexEnum.BtOpcoesOff)]), 
                GUI.skin.customStyles[(int)CustomStyle.BtGenerico])
                || 
                GUI.Button(new Rect(Screen.width - 96, 63, 80, 25), 
                    "Opciones", GUI.skin.customStyles[(int)(Win.g_res.WinVisible == WinEnum.Opcoes ? CustomStyle.BtClaroRectSemBorda : CustomStyle.BtTransp)]))            
        {
            if (Win.g_res.WinVisible != WinEnum.Opcoes ||
                ((WinOpcoes)Win.g_res.vetWin[(int)WinEnum.Opcoes]).Opcao == OpcoesEnum.Nada)
            {
                // Opening or closing Options moves forward from FechaComponentes or CliqueOpcoes,
                // and goes back from ArrasteSinaleiro or CliqueFinalizar.
                if (LevelMain.tutPasso == TutPassos.FechaComponentes ||
                    LevelMain.tutPasso == TutPassos.CliqueOpcoes)
                {
                    SetTutPasso(LevelMain.tutPasso + 1);
                }
                else if (LevelMain.tutPasso == TutPassos.ArrasteSinaleiro ||
                    LevelMain.tutPasso == TutPassos.CliqueFinalizar)
                {
                    SetTutPasso(LevelMain.tutPasso - 1);
                }
                Win.g_res.WinVisible = (Win.g_res.WinVisible == WinEnum.Opcoes ? WinEnum.Nada : WinEnum.Opcoes);
            }
            
        }
#endregion BARRA HORIZONTAL SUPERIOR

        // When viewing a circuit, any open window is drawn. Otherwise every window except
        // Components is drawn, and Components is drawn only while nothing is being dragged.
        if (Win.g_res.WinVisible != WinEnum.Nada && WinStatusUsuario.g_verCkt ||
            (Win.g_res.WinVisible != WinEnum.Nada && !WinStatusUsuario.g_verCkt && Win.g_res.WinVisible != WinEnum.Componentes) ||
            (Win.g_res.WinVisible == WinEnum.Componentes && !g_dragOn))
        {
            Win.g_res.vetWin[(int)Win.g_res.WinVisible].Draw();
        }

#region ICONE ARRASTA E SOLTA
		// During a drag, a 49-pixel icon is centred on the pointer while the scene shows no piece.
		// The icon is, in order of priority: the module type being placed, the selected module, or
		// the wire tool.
		if (g_dragOn) 
		{
			Rect icoRect = new Rect(Input.mousePosition.x - 24.5F, Win.g_mouseY - 24.5F, 49, 49);
            if (!_interacaoCenario.isPecaVisible && LevelMain.g_Instancia != ModuloEnum.NADA) 
            {
				GUI.Box(icoRect, string.Empty);
				GUI.DrawTexture(icoRect, Win.g_res.vetIcoModels[(int)LevelMain.g_Instancia]);
			}
			else if (ModuloBase.g_modulo && !_interacaoCenario.isPecaVisible)
			{
				GUI.Box(icoRect, string.Empty);
				GUI.DrawTexture(icoRect, Win.g_res.vetIcoModels[(int)ModuloBase.g_modulo.Modulo]);
			}
            else if (LevelMain.g_Instancia == ModuloEnum.FIO && !_interacaoCenario.isPecaVisible)
            {
                GUI.Box(icoRect, string.Empty);
                GUI.DrawTexture(icoRect, Win.g_res.vetIcoModels[(int)LevelMain.g_Instancia]);
            }
		}
#endregion ICONE ARRASTA E SOLTA


#region INDICADOR CIRCUITO
		// coloca um prefixo de 0 nos numeros menores que 10
        GUI.Box(new Rect(148, 65, 4, 20), string.Empty, GUI.skin.customStyles[(int)CustomStyle.BtClaroRectSemBorda]);
        GUI.Label(new Rect(148, 63, 97, 25), "TAREA " + (WinCkt.g_idCkt).ToString("d2"), GUI.skin.customStyles[(int)CustomStyle.BtTransp]);
        GUI.Box(new Rect(243, 65, 2, 20), string.Empty, GUI.skin.customStyles[(int)CustomStyle.BoxMedioRectSemBorda]);
        // BtTransp is a shared style, so its alignment is changed only for this label and set back
        // to centred right after.
        GUI.skin.customStyles[(int)CustomStyle.BtTransp].alignment = TextAnchor.MiddleLeft;
        // The circuit name is looked up by id, so it is drawn only for ids of 0 or more.
        if (WinCkt.g_idCkt >= 0)
        {
            GUI.Label(new Rect(243, 63, 550, 25), WinCkt.vetLbCkt[WinCkt.g_idCkt], GUI.skin.customStyles[(int)CustomStyle.BtTransp]);
        }
        GUI.skin.customStyles[(int)CustomStyle.BtTransp].alignment = TextAnchor.MiddleCenter;
#endregion INDICADOR CIRCUITO


        GUI.DrawTexture(new Rect(0, -2, Win.g_res.vetTex[(int)TexEnum.Logo].width, Win.g_res.vetTex[(int)TexEnum.Logo].height), 
                                                Win.g_res.vetTex[(int)TexEnum.Logo]);

        _msg.Draw();
        bancadaControles.Draw();
        
		// The caption is 610 pixels wide, centred horizontally and placed 210 pixels above the
		// bottom of the screen.
		if (tutPasso > TutPassos.Nada)
		{
			GUI.Label(new Rect((Screen.width - 610) / 2, Screen.height - 210, 610, 43), tutVetPassosLb[(int)tutPasso], GUI.skin.customStyles[(int)CustomStyle.Transp70preto]);
		}

        // While burnt modules are listed, each GUI pass hides the bench, closes any window and
        // shows a blocking dialog, unless the user status window is open.
        if (ModuloBase.g_moduloQueimado.Count > 0 && Win.g_res.WinVisible != WinEnum.StatusUsuario)
        {
            BancadaControles.g_mostraBancadaControles = false;
            Win.g_res.WinVisible = WinEnum.Nada;
           

            GUI.Box(new Rect(0, 97, Screen.width, Screen.height - 97), string.Empty, GUI.skin.customStyles[(int)CustomStyle.Transp70preto]);
            GUI.Box(new Rect((Screen.width / 2) - 150, (Screen.height / 2) - 75, 300, 100), string.Empty);
            string s = "Hay un módulo(s) quemado.";
            s += "Haga clic en 'Aceptar' para eliminarlos y volver al modo de instalación.";
            GUI.Label(new Rect((Screen.width / 2) - 150, (Screen.height / 2) - 75, 300, 50), s, GUI.skin.customStyles[(int)CustomStyle.LabelDiretorios]);
            if (GUI.Button(new Rect((Screen.width / 2) - 25, (Screen.height / 2) - 20, 50, 25), "OK"))
            {
                // OK logs each burnt module's description and id in the correction text and calls
                // RemoverTudo on it. The outer loop repeats until the list is empty, then returns
                // to installation mode.
                while (ModuloBase.g_moduloQueimado.Count > 0)
                {
                    for (int i = 0; i < ModuloBase.g_moduloQueimado.Count; i++)
                    {
                        CorrecaoManager.g_modulosQueimadosTxt += "*Módulo " +
                            ModuloBase.vetDescrModulos[(int)ModuloBase.g_moduloQueimado[i].Modulo] +
                            " ID " + ModuloBase.g_moduloQueimado[i].Id + "; ";
                        ModuloBase.g_moduloQueimado[i].RemoverTudo();
                    }
                }

                BancadaControles.g_mostraBancadaControles = true;
                SetaModo(ModosEnum.INSTALACAO);
            }
        }

		// A tripped general breaker shows its own dialog; OK clears the flag, counts one short
		// circuit and returns to installation mode.
		if (ModuloAlimentacao.g_caiuDisjuntorGeral && Win.g_res.WinVisible != WinEnum.StatusUsuario) 
		{
			BancadaControles.g_mostraBancadaControles = false;
			Win.g_res.WinVisible = WinEnum.Nada;
			GUI.Box(new Rect(0, 97, Screen.width, Screen.height - 97), string.Empty, GUI.skin.customStyles[(int)CustomStyle.Transp70preto]);
			GUI.Box(new Rect((Screen.width/2) - 150, (Screen.height/2) - 90, 300, 120), string.Empty);
			string s = "Se disparó el disyuntor general." +
					"\u00A0Se produjo un cortocircuito y no se instaló ninguna protección." +
					"\nHaga clic en 'Aceptar' para eliminarlos y volver al modo de instalación.";
			GUI.Label(new Rect((Screen.width/2) - 150, (Screen.height/2) - 75, 300, 50), s, GUI.skin.customStyles[(int)CustomStyle.LabelDiretorios]);
			if (GUI.Button(new Rect((Screen.width/2) - 25, (Screen.height/2) - 15, 50, 25), "OK"))
			{
				ModuloAlimentacao.g_caiuDisjuntorGeral = false;
				BancadaControles.g_mostraBancadaControles = true;
				CorrecaoManager.g_qtdCurtoCkt++;
				SetaModo(ModosEnum.INSTALACAO);
			}
		}

		// A tripped protection module counts one event and returns to installation mode. Any
		// thermal relay left off is switched back on with an alert, and the flag is cleared last,
		// which closes the dialog.
		if (ModuloBase.g_caiuModuloProtecao && Win.g_res.WinVisible != WinEnum.StatusUsuario) 
		{
			BancadaControles.g_mostraBancadaControles = false;
			Win.g_res.WinVisible = WinEnum.Nada;
			GUI.Box(new Rect(0, 97, Screen.width, Screen.height - 97), string.Empty, GUI.skin.customStyles[(int)CustomStyle.Transp70preto]);
			GUI.Box(new Rect((Screen.width/2) - 150, (Screen.height/2) - 90, 300, 120), string.Empty);
			string s = "Circuito desconectado por un módulo de protección. " +
					"\nHaga clic en 'Aceptar' para eliminarlos y volver al modo de instalación.";
			GUI.Label(new Rect((Screen.width/2) - 150, (Screen.height/2) - 75, 300, 50), s, GUI.skin.customStyles[(int)CustomStyle.LabelDiretorios]);
			if (GUI.Button(new Rect((Screen.width/2) - 25, (Screen.height/2) - 15, 50, 25), "OK"))
			{
				CorrecaoManager.g_qtdProtecaoCaiu++;
                SetaModo(ModosEnum.INSTALACAO);

                foreach (ModuloBase mb in ModuloBase.g_VetModulos)
                {
                    if (mb.Modulo == ModuloEnum.RELE_TERMICO && !mb.taLigado)
                    {
                        mb.taLigado = true;
                        Win.g_res.levelMain.Msgs.AddMsg(TipoMsgEnum.Alerta, "Restablecimiento del relé térmico\n");
                    }
                }

				BancadaControles.g_mostraBancadaControles = true;
				ModuloBase.g_caiuModuloProtecao = false;
			}
		}

        // The hint is drawn after the dialogs so it appears above them.
        Funcoes.DesenhaHint();

		#region CURSOR
		// The cursor is drawn last so it is on top of everything. The normal cursor is shifted 12
		// pixels left; the other cursors start exactly at the pointer.
		Rect mouseRect = new Rect(Input.mousePosition.x - (g_Cursor == CursorEnum.Normal ? 12F : 0),
									Win.g_mouseY, 32, 32);
		GUI.DrawTexture(mouseRect, Win.g_res.vetCursores[(int)g_Cursor]);
		#endregion CURSOR

	}// fim OnGui

    // serve para verificar se houve curto-circuito ou queima de módulo antes de ir para o relatório
    public void VerificaProtecaoParaRelatorio()
    {
        // Burnt modules are only logged in the correction text here. The list is then cleared
        // without calling RemoverTudo, so the OnGUI dialog does not appear for them.
        if (ModuloBase.g_moduloQueimado.Count > 0)
        {
            for (int i = 0; i < ModuloBase.g_moduloQueimado.Count; i++)
            {
                CorrecaoManager.g_modulosQueimadosTxt += "*Módulo " +
                ModuloBase.vetDescrModulos[(int)ModuloBase.g_moduloQueimado[i].Modulo] +
                " ID " + ModuloBase.g_moduloQueimado[i].Id + "; ";
            }
            ModuloBase.g_moduloQueimado.Clear();
        }

		// Each pending breaker or protection event is counted once, and its flag is cleared so the
		// matching OnGUI dialog is not shown.
		if (ModuloAlimentacao.g_caiuDisjuntorGeral) 
		{
			ModuloAlimentacao.g_caiuDisjuntorGeral = false;
			CorrecaoManager.g_qtdCurtoCkt++;
		}

		if (ModuloBase.g_caiuModuloProtecao) 
		{
			CorrecaoManager.g_qtdProtecaoCaiu++;
			ModuloBase.g_caiuModuloProtecao = false;
		}
    }

	/// <summary>
	/// Places the default modules and uses ModuloBase.g_modulo as a temporary handle, which is set
	/// back to null at the end so nothing starts selected. The power module always goes to slot 1;
	/// the motor goes to slot 5.
	/// </summary>
	protected void StartInstances()
	{
		// alimentacao
		ModuloBase.g_modulo = ModuloBase.GetInstance(-1, ModuloEnum.ALIMENTACAO, true, null,  new Vector3(5.995F, 0.8175F, -2.22F));
        ModuloBase.g_modulo.transform.parent = GameObject.Find("pos_modulos_1").transform;
        ModuloBase.g_modulo.posQuadro = 1;
		ModuloBase.g_VetModulos.Add(ModuloBase.g_modulo);
		
		// motor
        if (LevelMain.tutPasso == TutPassos.Nada)
        {
            ModuloEnum tipoMotor;
            // The motor type depends on the circuit id, checked in this order: 1 gives
            // single-phase; any other id up to 7, and 11, give the six-terminal three-phase motor;
            // 8 gives Dahlander; anything else gives the twelve-terminal motor. For example, 9
            // gives twelve terminals, and 0 gives six.
            if (WinCkt.g_idCkt == 1)
            {
                tipoMotor = ModuloEnum.MOTOR_MONOFASICO;
            }
            else if (WinCkt.g_idCkt <= 7 || WinCkt.g_idCkt == 11)
            {
                tipoMotor = ModuloEnum.MOTOR_TRIFASICO6;
            }
            else if (WinCkt.g_idCkt == 8)
            {
                tipoMotor = ModuloEnum.MOTOR_DAHLANDER;
            }
            else
            {
                tipoMotor = ModuloEnum.MOTOR_TRIFASICO12;
            }
            ModuloBase.g_modulo = ModuloBase.GetInstance(-1, tipoMotor, 
                true, null, new Vector3(5.995F, -1.4765F, -0.0882F));
            ModuloBase.g_modulo.transform.parent = GameObject.Find("pos_modulos_5").transform;
            ModuloBase.g_modulo.posQuadro = 5;
            ModuloBase.g_VetModulos.Add(ModuloBase.g_modulo);
            // Circuits 6 and 7 also get an autotransformer in slot 5.
            if (WinCkt.g_idCkt == 6 || WinCkt.g_idCkt == 7)
            {
                ModuloBase.g_modulo = ModuloBase.GetInstance(-1, ModuloEnum.AUTOTRANSFORMADOR, 
                    true, null, new Vector3(2F, -1.4765F, -0.05F));
                ModuloBase.g_modulo.transform.parent = GameObject.Find("pos_modulos_5").transform;
                ModuloBase.g_modulo.posQuadro = 5;
                ModuloBase.g_VetModulos.Add(ModuloBase.g_modulo);
            }
        }

		ModuloBase.g_modulo = null;
	}

	//**********************************************************
	//* SelecionaFios
	//*
	//* Faz a selecao do label de fios que devem ser mostrados na tela.
	//*
    public void SelecionaFios()
    {
        #region VERIFICA SE TEM ALGUM FIO
        // With no wires, the overlay array is left as it is.
        if (Fio.g_vetFio.Count > 0)
        {
            #region VERIFICA FIOS LIGADOS A ALGUMA TORRE

            int i = 0;
            int j = 0;
            bool torreEncontrada = false;
            Fio fioAtual = null;
            // Finds the first wire whose labels are shown and stops at it if it belongs to a tower
            // of more than one wire. If none qualifies, fioAtual ends as the last wire. The array
            // is reallocated at two slots per wire whenever any wire shows labels.
            for (i = 0; i < Fio.g_vetFio.Count; i++) // procura um fio selecionado e ligado a uma torre
            {
                fioAtual = Fio.g_vetFio[i];
                if (fioAtual.mostraBorneLabel)
                {
                    _vetFiosLabelPos = new Vector3[Fio.g_vetFio.Count * 2];
                    if (fioAtual.VetTorreFios != null && fioAtual.VetTorreFios.Count > 1)
                    {
                        torreEncontrada = true;
                        break;
                    }
                }
            }
            #endregion VERIFICA FIOS LIGADOS A ALGUMA TORRE

            // caso alguma torre seja encontrada, mosra somente os borns da igação e das torres
            if (torreEncontrada)
            {
                // The tower's base is the wire's own pin at torreBaseId; its module and terminal
                // id are used to skip repeated terminals.
                ModuloBase moduloBase = fioAtual.vetModulo[fioAtual.torreBaseId];
                ModuloBase moduloAtual;
                int idBorneBase = fioAtual.VetIdBornes[fioAtual.torreBaseId];
                // Tower wire i writes its pins into slots 2i and 2i+1. Pins after the first wire
                // that sit on the base module and terminal are skipped, so their slots stay zero
                // and OnGUI draws those lines to slot 0. For example, a tower of 3 wires fills
                // slots 0 to 5.
                for (i = 0; i < fioAtual.VetTorreFios.Count; i++)
                {
                    for (j = 0; j < fioAtual.VetTorreFios[i].VetPinosBanana.Count; j++)
                    {
                        moduloAtual = fioAtual.VetTorreFios[i].vetModulo[j];
                        int idBorneAtual = fioAtual.VetTorreFios[i].VetIdBornes[j];
                        if (i > 0 && moduloBase == moduloAtual && idBorneBase == idBorneAtual)
                        {
                            continue;
                        }
                        _vetFiosLabelPos[j + (i * 2)] = Camera.main.WorldToScreenPoint(fioAtual.VetTorreFios[i].VetPinosBanana[j].transform.position);
                    }
                }
                
                // mostra os bornes da ligação
                if (fioAtual.torreBaseId == fioAtual.VetTorreFios[0].torreBaseId)
                {
                    if (fioAtual.torreBaseId == 0)
                    {
                        _vetFiosLabelPos[0] = Camera.main.WorldToScreenPoint(fioAtual.VetTorreFios[0].VetPinosBanana[0].transform.position);
                        _vetFiosLabelPos[1] = Camera.main.WorldToScreenPoint(fioAtual.VetTorreFios[0].VetPinosBanana[1].transform.position);
                    }
                    else
                    {
                        _vetFiosLabelPos[0] = Camera.main.WorldToScreenPoint(fioAtual.VetTorreFios[0].VetPinosBanana[1].transform.position);
                        _vetFiosLabelPos[1] = Camera.main.WorldToScreenPoint(fioAtual.VetTorreFios[0].VetPinosBanana[0].transform.position);
                    }
                }
                else
                {
                    if (fioAtual.VetIdBornes[fioAtual.torreBaseId] == fioAtual.VetTorreFios[0].VetIdBornes[0])
                    {
                        _vetFiosLabelPos[0] = Camera.main.WorldToScreenPoint(fioAtual.VetTorreFios[0].VetPinosBanana[0].transform.position);
                        _vetFiosLabelPos[1] = Camera.main.WorldToScreenPoint(fioAtual.VetTorreFios[0].VetPinosBanana[1].transform.position);
                    }
                    else if (fioAtual.VetIdBornes[fioAtual.torreBaseId] == fioAtual.VetTorreFios[0].VetIdBornes[1])
                    {
                        _vetFiosLabelPos[0] = Camera.main.WorldToScreenPoint(fioAtual.VetTorreFios[0].VetPinosBanana[1].transform.position);
                        _vetFiosLabelPos[1] = Camera.main.WorldToScreenPoint(fioAtual.VetTorreFios[0].VetPinosBanana[0].transform.position);
                    }
                }
            }
            else // caso contrario mostra todos os bornes
            {
                // Without a tower, each wire that shows labels writes its pins into slots 2i and
                // 2i+1, where i is its position in Fio.g_vetFio.
                for (i = 0; i < Fio.g_vetFio.Count; i++)
                {
                    fioAtual = Fio.g_vetFio[i];
                    if (fioAtual.mostraBorneLabel)
                    {
                        for (j = 0; j < fioAtual.VetPinosBanana.Count; j++)
                        {
                            _vetFiosLabelPos[j + (i * 2)] = Camera.main.WorldToScreenPoint(fioAtual.VetPinosBanana[j].transform.position);
                        }
                    }
                }
            }
        }
        #endregion VERIFICA SE TEM ALGUM FIO
    }
}
