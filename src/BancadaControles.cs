/*
 * Runs the bottom control panel of the bench screen with Unity's immediate-mode GUI: camera and
 * arrow buttons on a central base, the wiring and run tabs, the wire reset and banana plug
 * buttons, and the test lamp. Start must run first, since AtualizaRect fills every hit rect from
 * the screen size and WinStatusUsuario.g_verCkt; until then the rects are empty. Each Update calls
 * CalcMouseItem to hit-test the mouse, stores hover flags and Win.g_mouseOverGui, and turns a left
 * click into clicou* flags, often stepping LevelMain's tutorial along. Draw reads those flags: it
 * shows the confirm prompts for run and reset, applies the switch back to wiring mode, and picks
 * On/Off textures, while the camera and arrow flags stay set, as public fields, until the button
 * is released.
 */
using UnityEngine;

public class BancadaControles
{
    /// <summary>
    /// Gates both Draw and Update; Start sets it true. While false the panel is neither drawn nor
    /// hit-tested, so no click flag changes.
    /// </summary>
    public static bool g_mostraBancadaControles;
    /// <summary>
    /// Item under the mouse as found by the last Update; NADA when the cursor is over none of the
    /// tested rects.
    /// </summary>
    public ItensInteracaoEnum _mouseItem;
    /// <summary>
    /// Box for the yes/no prompts drawn by Draw; set in AtualizaRect.
    /// </summary>
    Rect _rtAlert;
    
    #region rects

    /// <summary>
    /// All rects are in GUI coordinates, measured from the top-left, and are placed relative to the
    /// horizontal screen center and the bottom edge. They stay zero-sized until AtualizaRect runs,
    /// and a zero-sized rect contains no point.
    /// </summary>
    Rect _rtBaseCamera,_rtCam,
            _rtSetaTurnEsq,_rtSetaTurnDir,
            _rtSetaEsq,_rtSetaDir,_rtSetaUp,_rtSetaDown;
    Rect _rtBtReset;

    Rect _rtPinoBanana, _rtStatusPino;

    Rect _rtBtInstall, _rtBtExecucao;

    Rect _rtStatusLampada, _rtLampada;

    #endregion

    #region over?

    /// <summary>
    /// Hover flags written by CalcMouseItem each Update; Draw uses them to choose the On or Off
    /// texture of each button.
    /// </summary>
    bool _overCam;
    bool _overSetaTurnEsq, _overSetaTurnDir,_overSetaEsq, _overSetaDir;
    bool _overSetaUp, _overSetaDown;
    bool _overResetFios;

    #endregion

    // clicou?
    public bool clicouExec;
    /// <summary>
    /// These are requests raised by a click in Update and consumed by Draw, which clears them:
    /// clicouExec and clicouReset stay up while their prompt is shown, clicouInstall is applied on
    /// the next Draw pass.
    /// </summary>
    public bool clicouInstall;
    public bool clicouReset;
    /// <summary>
    /// Unlike the request flags, clicouPino is a lasting toggle: it flips on each accepted click,
    /// picks the plug textures, and is cleared when the run mode is confirmed.
    /// </summary>
    public bool clicouPino;

    // clicou? controles
    public bool clicouCam;
    /// <summary>
    /// Camera and arrow flags are held states: Update sets one on mouse-down over its button and
    /// clears all of them on the next mouse-up, wherever the cursor is.
    /// </summary>
    public bool clicouSetaTurnEsq, clicouSetaTurnDir;
    public bool clicouSetaEsq, clicouSetaDir, clicouSetaUp, clicouSetaDown;


    /// <summary>
    /// Leaves the rects empty; Start must be called before Update or Draw so hit tests and drawing
    /// use real positions.
    /// </summary>
    public BancadaControles()
    {
    }

    /// <summary>
    /// Builds the rects, shows the panel and clears the plug and camera/arrow flags.
    /// </summary>
    public void Start()
    {
        AtualizaRect();
        g_mostraBancadaControles = true;

        clicouPino = clicouCam = false;
        clicouSetaTurnEsq = clicouSetaTurnDir = false;
        clicouSetaEsq = clicouSetaDir = false;
        clicouSetaUp = clicouSetaDown = false;
    }

    /// <summary>
    /// Resolves the single item under the cursor. The first matching rect wins, so order settles
    /// overlaps: with g_verCkt set the lamp rect spans y from Screen.height-260 to
    /// Screen.height-135 and x from center-60 to center+58, covering the up arrow, which is tested
    /// earlier and so takes the click there.
    /// </summary>
    ItensInteracaoEnum CalcMouseItem()
    {
        // Input.mousePosition counts y from the bottom; the y compared against these top-left GUI
        // rects is taken from Win.g_mouseY instead.
        Vector2 mousePos = new Vector2(Input.mousePosition.x, Win.g_mouseY);
        _overCam = false;
        _overSetaTurnEsq = _overSetaTurnDir = _overSetaEsq = _overSetaDir = false;
        // Every call starts from all hover flags false and Win.g_mouseOverGui false, so a flag set
        // last frame never lingers.
        _overCam=_overSetaUp = _overSetaDown = _overResetFios = Win.g_mouseOverGui = false;
        // The bottom strip counts as panel even between buttons: with Screen.height 1080, any y of
        // 985 or more, or any point on the camera base, marks the mouse as over the GUI without
        // returning an item.
        if (_rtBaseCamera.Contains(mousePos) || mousePos.y >= Screen.height - 95)
            Win.g_mouseOverGui = true;

        if (_rtCam.Contains(mousePos))
        {
            Win.g_mouseOverGui = true;
            _overCam = true;
            return ItensInteracaoEnum.BT_CAM;
        }
        if (_rtSetaTurnEsq.Contains(mousePos))
        {
            Win.g_mouseOverGui = true;
            _overSetaTurnEsq = true;
            return ItensInteracaoEnum.BT_SETA_TURN_ESQ;
        }
        if (_rtSetaTurnDir.Contains(mousePos))
        {
            Win.g_mouseOverGui = true;
            _overSetaTurnDir = true;
            return ItensInteracaoEnum.BT_SETA_TURN_DIR;
        }

        if (_rtSetaEsq.Contains(mousePos))
        {
            Win.g_mouseOverGui = true;
            _overSetaEsq = true;
            return ItensInteracaoEnum.BT_SETA_ESQ;
        }
        if (_rtSetaDir.Contains(mousePos))
        {
            Win.g_mouseOverGui = true;
            _overSetaDir = true;
            return ItensInteracaoEnum.BT_SETA_DIR;
        }
        if (_rtSetaUp.Contains(mousePos))
        {
            Win.g_mouseOverGui = true;
            _overSetaUp = true;
            return ItensInteracaoEnum.BT_SETA_UP;
        }
        if (_rtSetaDown.Contains(mousePos))
        {
            Win.g_mouseOverGui = true;
            _overSetaDown = true;
            return ItensInteracaoEnum.BT_SETA_DOWN;
        }

        // Install and run tabs are hit in both modes; Update decides whether the click does
        // anything.
        if (_rtBtInstall.Contains(mousePos))
        {
            Win.g_mouseOverGui = true;
            return ItensInteracaoEnum.BT_INSTALL;
        }
        if (_rtBtExecucao.Contains(mousePos))
        {
            Win.g_mouseOverGui = true;
            return ItensInteracaoEnum.BT_EXECUCAO;
        }
        // Reset and plug are hit only in wiring mode, the lamp only outside it, matching what Draw
        // shows as active. Each status light counts as part of its button.
        if (LevelMain.g_modo == ModosEnum.INSTALACAO)
        {
            if (_rtBtReset.Contains(mousePos))
            {
                Win.g_mouseOverGui = true;
                _overResetFios = true;
                return ItensInteracaoEnum.BT_RESET_FIOS;
            }
            if (_rtPinoBanana.Contains(mousePos) || _rtStatusPino.Contains(mousePos))
            {
                Win.g_mouseOverGui = true;
                return ItensInteracaoEnum.BT_PINO_BANANA;
            }
        }
        else if (_rtLampada.Contains(mousePos) || _rtStatusLampada.Contains(mousePos))
        {
            Win.g_mouseOverGui = true;
            return ItensInteracaoEnum.BT_LAMPADA_TESTE;
        }
        return ItensInteracaoEnum.NADA;
    }

    /// <summary>
    /// Recomputes every rect from the current Screen size and WinStatusUsuario.g_verCkt, so it
    /// needs to run again whenever either changes. Example with a 1920x1080 screen: center 960,
    /// camera base at x 807 (960-153), y 922, 306 wide, centered on the screen.
    /// </summary>
    public void AtualizaRect()
    {
        // Integer division happens before the float conversion: a width of 1281 gives 640, not
        // 640.5.
        float lblXDir = Screen.width / 2;
        _rtBaseCamera = new Rect(lblXDir - (306 / 2), Screen.height - 158, 306, 155);
        _rtCam = new Rect(lblXDir - 25, Screen.height - 97, 47, 33);
        _rtSetaTurnEsq = new Rect((lblXDir - 120) , Screen.height - 157, 37, 57);
       
        _rtSetaTurnDir= new Rect((lblXDir + 80) , Screen.height - 157, 36, 57);
        _rtSetaUp = new Rect(lblXDir - 25, Screen.height - 145, 47, 35);
        _rtSetaDown = new Rect(lblXDir - 25, Screen.height - 50, 47, 35);
        _rtSetaDir = new Rect(lblXDir + 35 , Screen.height - 102, 35, 47);
        _rtSetaEsq = new Rect(lblXDir - 70 , Screen.height - 102, 35, 48);

        _rtBtReset = new Rect(lblXDir - 420, Screen.height - 70, 55, 47);

        _rtPinoBanana = new Rect(lblXDir - 350, Screen.height - 140, 86, 121);
        _rtStatusPino = new Rect(lblXDir - 260, Screen.height - 95, 36, 81);

        _rtBtInstall = new Rect(lblXDir - 180, Screen.height - 100, 95, 82);
        _rtBtExecucao = new Rect(lblXDir + 80, Screen.height - 100, 93, 82);

        // In circuit-view mode the lamp and its status move up over the camera base area instead
        // of sitting right of the run tab.
        if (!WinStatusUsuario.g_verCkt)
        {
            _rtStatusLampada = new Rect(lblXDir + 220, Screen.height - 95, 36, 81);
            _rtLampada = new Rect(lblXDir + 250, Screen.height - 145, 118, 125);
        }
        else
        {
            _rtStatusLampada = new Rect(lblXDir - 70, Screen.height - 180, 25, 25);
            _rtLampada = new Rect(lblXDir - 60, Screen.height - 260, 118, 125);
        }

        _rtAlert = new Rect(Screen.width / 2 - 125, Screen.height / 2 - 75, 270, 100);
    }

    /// <summary>
    /// Draws the panel and, first, handles the pending requests raised by Update. Each tutorial
    /// highlight is requested through LevelMain.AlphaTex just before the button it frames is drawn.
    /// </summary>
    public void Draw()
    {
        if (g_mostraBancadaControles)
        {
            // Only one request is handled per pass: run prompt first, then reset prompt, then the
            // switch to wiring mode.
            if (clicouExec)
            {
                GUI.Box(_rtAlert, string.Empty);
                {
                    GUI.Label(new Rect(_rtAlert.x + 20, _rtAlert.y + 10, _rtAlert.width - 40, 50), "¿Quiere quitar el candado?", GUI.skin.customStyles[(int)CustomStyle.LabelDiretorios]);
                }
                // Yes confirms leaving wiring mode: the mode becomes EXECUCAO, plug mode is turned
                // off both here and in the level, and the prompt closes.
                if (GUI.Button(new Rect(_rtAlert.x + 82, _rtAlert.y + 60, 50, 25), "Si"))
                {
                    // tut
                    if (LevelMain.tutPasso == TutPassos.RemoverCadeado)
                        LevelMain.SetTutPasso(LevelMain.tutPasso+1);

                    // continua
                    Win.g_res.levelMain.SetaModo(ModosEnum.EXECUCAO);
                    clicouPino = false;
                    Win.g_res.levelMain.AtivaDesativaPinosBanana(false);

                    clicouExec = false;
                }
                // No closes the prompt with the mode unchanged; at the RemoverCadeado step the
                // tutorial moves back one step.
                if (GUI.Button(new Rect(_rtAlert.x + 137, _rtAlert.y + 60, 50, 25), "No"))
                {
                    // tut
                    if (LevelMain.tutPasso == TutPassos.RemoverCadeado)
                        LevelMain.SetTutPasso(LevelMain.tutPasso - 1);

                    clicouExec = false;
                }
            }
            else if (clicouReset)
            {
                GUI.Box(_rtAlert, string.Empty);
                {
                    GUI.Label(new Rect(_rtAlert.x + 20, _rtAlert.y + 10, _rtAlert.width - 40, 50), "¿Quiere quitar todos los plug?", GUI.skin.customStyles[(int)CustomStyle.LabelDiretorios]);
                }
                // Yes closes the prompt and removes every wire through the level.
                if (GUI.Button(new Rect(_rtAlert.x + 82, _rtAlert.y + 60, 50, 25), "Si"))
                {
                    // tut
                    if (LevelMain.tutPasso == TutPassos.ConfirmeResetPinos)
                        LevelMain.SetTutPasso(LevelMain.tutPasso+1);

                    clicouReset = false;
                    Win.g_res.levelMain.RemoverTodosFios();
                }
                // No only closes the prompt, stepping the tutorial back if it is at
                // ConfirmeResetPinos.
                if (GUI.Button(new Rect(_rtAlert.x + 137, _rtAlert.y + 60, 50, 25), "No"))
                {
                    // tut
                    if (LevelMain.tutPasso == TutPassos.ConfirmeResetPinos)
                        LevelMain.SetTutPasso(LevelMain.tutPasso - 1);

                    clicouReset = false;
                }
            }
            else if (clicouInstall)
            {
                // tut
                if (LevelMain.tutPasso > TutPassos.CliqueBorneNegativo)
                    LevelMain.SetTutPasso(TutPassos.CliqueExecucao);

                // continua
                Win.g_res.levelMain.SetaModo(ModosEnum.INSTALACAO);
                // Switching back to wiring needs no prompt; a tutorial past CliqueBorneNegativo is
                // sent back to CliqueExecucao. The test lamp is turned off and its probe state
                // reset to the first tip, the same reset Update does when the lamp is switched
                // off.
                LampadaTeste.g_ativado = false;
                LampadaTeste.g_ligandoPrimeiraPonta = true;
                Win.g_res.levelMain.lampadaTeste.EscondePontasTeste();

                // Cleared after use so the switch is applied once.
                clicouInstall = false;
            }

            // caixas janela lateral
            GUI.Box(new Rect(0, Screen.height - 30, Screen.width / 2 - 235, 20), string.Empty, GUI.skin.customStyles[(int)CustomStyle.BoxEscuroRectSemBorda]);
            // Dark bars fill the bottom edge on both sides of the central panel: the left one ends
            // at center-235, the right one starts at center+230 and runs to the screen edge.
            GUI.Box(new Rect(Screen.width / 2 + 230, Screen.height - 30, Screen.width / 2 - 230, 20), string.Empty, GUI.skin.customStyles[(int)CustomStyle.BoxEscuroRectSemBorda]);

            if (LevelMain.g_modo == ModosEnum.INSTALACAO)
            {
                // Inside this branch the mode is INSTALACAO, so these conditions always pick
                // AbaDirOff for the left tab and AbaEsqOn for the right tab.
                GUI.DrawTexture(new Rect(Screen.width / 2 - 560, Screen.height - 95, 517, 85), Win.g_res.vetTex[(int)(LevelMain.g_modo == ModosEnum.EXECUCAO ? TexEnum.AbaEsqOff : TexEnum.AbaDirOff)]);
                GUI.DrawTexture(new Rect(Screen.width / 2 + 40, Screen.height - 95, 517, 85), Win.g_res.vetTex[(int)(LevelMain.g_modo == ModosEnum.INSTALACAO ? TexEnum.AbaEsqOn : TexEnum.AbaDirOn)]);
            }
            else
            {
                // Run mode: full tabs normally, narrower 202-wide tabs in circuit-view mode.
                if (!WinStatusUsuario.g_verCkt)
                {
                    GUI.DrawTexture(new Rect(Screen.width / 2 - 560, Screen.height - 95, 517, 85), Win.g_res.vetTex[(int)TexEnum.AbaEsqOff]);
                    GUI.DrawTexture(new Rect(Screen.width / 2 + 40, Screen.height - 95, 517, 85), Win.g_res.vetTex[(int)TexEnum.AbaDirOn]);
                }
                else
                {
                    GUI.DrawTexture(new Rect(Screen.width / 2 - 245, Screen.height - 95, 202, 85), Win.g_res.vetTex[(int)TexEnum.AbaEsqVis]);
                    GUI.DrawTexture(new Rect(Screen.width / 2 + 40, Screen.height - 95, 202, 85), Win.g_res.vetTex[(int)TexEnum.AbaDirVis]);
                }
            }

            // The base is drawn before the camera and arrow buttons so they sit on top of it.
            GUI.DrawTexture(_rtBaseCamera, Win.g_res.vetTex[(int)TexEnum.BaseCamera]);

            // tut
            if (LevelMain.tutPasso == TutPassos.CameraPadrao)
                LevelMain.AlphaTex(new Rect(_rtCam.x - 5, _rtCam.y - 5, _rtCam.width + 10, _rtCam.height + 10));
            else if (LevelMain.tutPasso == TutPassos.EnquadrarComponentes)
            {
                // One highlight covers the four-arrow cross: from center-75, Screen.height-150, a
                // 148 by 140 box reaches center+73 and Screen.height-10, just enclosing the left,
                // right, up and down arrows.
                LevelMain.AlphaTex(new Rect(_rtSetaEsq.x - 5, _rtSetaUp.y - 5, 148, 140));
                LevelMain.AlphaTex(new Rect(_rtSetaTurnEsq.x-5, _rtSetaTurnEsq.y-5, _rtSetaTurnEsq.width+10, _rtSetaTurnEsq.height+10));
                LevelMain.AlphaTex(new Rect(_rtSetaTurnDir.x-4, _rtSetaTurnDir.y-5, _rtSetaTurnDir.width+10, _rtSetaTurnDir.height+10));
            }

            // Hover state from the last Update chooses the On or Off texture.
            GUI.DrawTexture(_rtCam, Win.g_res.vetTex[(int)(_overCam ? TexEnum.CamOn : TexEnum.CamOff)]);
            GUI.DrawTexture(_rtSetaTurnEsq, Win.g_res.vetTex[(int)(_overSetaTurnEsq ? TexEnum.SetaTurnEsqOn : TexEnum.SetaTurnEsqOff)]);
            GUI.DrawTexture(_rtSetaTurnDir, Win.g_res.vetTex[(int)(_overSetaTurnDir ? TexEnum.SetaTurnDirOn : TexEnum.SetaTurnDirOff)]);
            GUI.DrawTexture(_rtSetaEsq, Win.g_res.vetTex[(int)(_overSetaEsq ? TexEnum.SetaEsqOn : TexEnum.SetaEsqOff)]);
            GUI.DrawTexture(_rtSetaDir, Win.g_res.vetTex[(int)(_overSetaDir ? TexEnum.SetaDirOn : TexEnum.SetaDirOff)]);
            GUI.DrawTexture(_rtSetaUp, Win.g_res.vetTex[(int)(_overSetaUp ? TexEnum.SetaUpOn : TexEnum.SetaUpOff)]);
            GUI.DrawTexture(_rtSetaDown, Win.g_res.vetTex[(int)(_overSetaDown ? TexEnum.SetaDownOn : TexEnum.SetaDownOff)]);

            if (LevelMain.g_modo == ModosEnum.INSTALACAO)
            {
                // tut
                if (LevelMain.tutPasso == TutPassos.CliqueResetPinos)
                    LevelMain.AlphaTex(new Rect(_rtBtReset.x - 5, _rtBtReset.y - 5, _rtBtReset.width + 10, _rtBtReset.height + 15));

                GUI.DrawTexture(_rtBtReset, Win.g_res.vetTex[(int)(_overResetFios ? TexEnum.ResetOn : TexEnum.ResetOff)]);

                // tut
                if (LevelMain.tutPasso == TutPassos.CliquePinoBananaLiga || LevelMain.tutPasso == TutPassos.CliquePinoBananaDesliga || LevelMain.tutPasso == TutPassos.CliquePinoBananaLigaCerto)
                    LevelMain.AlphaTex(new Rect(_rtPinoBanana.x - 5, _rtPinoBanana.y - 5, _rtPinoBanana.width + 45, _rtPinoBanana.height + 13));

                // Plug and its status light follow the clicouPino toggle, not hover.
                GUI.DrawTexture(_rtPinoBanana, Win.g_res.vetTex[(int)(clicouPino ? TexEnum.PinoOn : TexEnum.PinoOff)]);
                GUI.DrawTexture(_rtStatusPino, Win.g_res.vetTex[(int)(clicouPino ? TexEnum.StatusOn : TexEnum.StatusOff)]);

                // In wiring mode the install tab shows as on and the run tab as off; the lamp is
                // drawn in its disabled look since it cannot be clicked here.
                GUI.DrawTexture(_rtBtInstall, Win.g_res.vetTex[(int)TexEnum.InstallOn]);

                // tut
                if (LevelMain.tutPasso == TutPassos.CliqueExecucao)
                    LevelMain.AlphaTex(new Rect(_rtBtExecucao.x+2, _rtBtExecucao.y+4, _rtBtExecucao.width-3, _rtBtExecucao.height+3));

                GUI.DrawTexture(_rtBtExecucao, Win.g_res.vetTex[(int)TexEnum.ExecOff]);

                GUI.DrawTexture(_rtStatusLampada, Win.g_res.vetTex[(int)TexEnum.StatusDisp]);
                GUI.DrawTexture(_rtLampada, Win.g_res.vetTex[(int)TexEnum.LampDisp]);
                GUI.Label(new Rect(_rtLampada.x, _rtLampada.y + 100, 150, 30), "Lámpara de prueba", GUI.skin.customStyles[(int)CustomStyle.BtTransp]);
            }
            else
            {
                // Lamp has three looks: off while not activated, and once activated LampLigOn or
                // LampOn depending on LampadaTeste.g_ligada.
                GUI.DrawTexture(_rtLampada, Win.g_res.vetTex[(int)(LampadaTeste.g_ativado ? (LampadaTeste.g_ligada ? TexEnum.LampLigOn : TexEnum.LampOn) : TexEnum.LampOff)]);

                if (!WinStatusUsuario.g_verCkt)
                {
                    // tut
                    if (LevelMain.tutPasso == TutPassos.CliqueLampTeste)
                        LevelMain.AlphaTex(new Rect(_rtStatusLampada.x - 2, _rtLampada.y + 17, _rtLampada.width + 43, _rtLampada.height - 8));

                    GUI.Label(new Rect(_rtLampada.x, _rtLampada.y + 100, 150, 30), "Lámpara de prueba", GUI.skin.customStyles[(int)CustomStyle.BtTransp]);
                    GUI.DrawTexture(_rtStatusLampada, Win.g_res.vetTex[(int)(LampadaTeste.g_ativado ? TexEnum.StatusOn : TexEnum.StatusOff)]);
                    // Wiring-only controls are drawn disabled in run mode, matching CalcMouseItem,
                    // which does not hit-test them outside INSTALACAO.
                    GUI.DrawTexture(_rtBtReset, Win.g_res.vetTex[(int)TexEnum.ResetDisp]);
                    GUI.DrawTexture(_rtPinoBanana, Win.g_res.vetTex[(int)TexEnum.PinoDisp]);
                    GUI.DrawTexture(_rtStatusPino, Win.g_res.vetTex[(int)TexEnum.StatusDisp]);
                    GUI.DrawTexture(_rtBtInstall, Win.g_res.vetTex[(int)TexEnum.InstallOff]);
                    GUI.DrawTexture(_rtBtExecucao, Win.g_res.vetTex[(int)TexEnum.ExecOn]);
                }
                else
                {
                    // In circuit-view mode the lamp status uses the view textures, and a fixed
                    // caption with an eye icon is placed near the top-right corner.
                    GUI.DrawTexture(_rtStatusLampada, Win.g_res.vetTex[(int)(LampadaTeste.g_ativado ? TexEnum.VisuOn : TexEnum.VisuOff)]);
                    GUI.Box(new Rect(Screen.width - 161, 113, 25, 25), string.Empty, GUI.skin.customStyles[(int)CustomStyle.BtOlhoOn]);
                    GUI.Box(new Rect(Screen.width - 131, 113, 115, 45), "VER EL CIRCUITO", GUI.skin.customStyles[(int)CustomStyle.Transp70preto]);
                }
            }
        }
    }

    /// <summary>
    /// Hit-tests once per frame, then acts only on the frame the left button goes down or up; a
    /// click is matched against the rects from the last AtualizaRect.
    /// </summary>
    public void Update()
    {
        if (g_mostraBancadaControles)
        {
            _mouseItem = CalcMouseItem();

            if (Input.GetMouseButtonDown(0))
            {
                // The install tab acts only from run mode and never in circuit-view mode, where
                // such a click matches no other branch and is ignored. The click just raises
                // clicouInstall; Draw performs the switch.
                if (_mouseItem == ItensInteracaoEnum.BT_INSTALL && !WinStatusUsuario.g_verCkt)
                {
                    if (LevelMain.g_modo == ModosEnum.EXECUCAO)
                        clicouInstall = true;
                }
                else if (_mouseItem == ItensInteracaoEnum.BT_EXECUCAO)
                {
                    // While the tutorial is running, the run tab works only from
                    // CliqueBorneNegativo onward. A click in wiring mode opens the confirmation
                    // prompt instead of switching at once.
                    if (LevelMain.tutPasso == TutPassos.Nada || LevelMain.tutPasso >= TutPassos.CliqueBorneNegativo)
                    {
                        if (LevelMain.tutPasso == TutPassos.CliqueExecucao)
                            LevelMain.SetTutPasso(LevelMain.tutPasso + 1);

                        // Clicking the run tab while already in run mode does nothing beyond the
                        // tutorial step.
                        if (LevelMain.g_modo == ModosEnum.INSTALACAO)
                            clicouExec = true;
                    }
                }
                else if (_mouseItem == ItensInteracaoEnum.BT_RESET_FIOS)
                {
                    // Reset is allowed only outside the tutorial or at its CliqueResetPinos step;
                    // it opens the confirm prompt drawn by Draw rather than removing wires at
                    // once.
                    if (LevelMain.tutPasso == TutPassos.Nada || LevelMain.tutPasso == TutPassos.CliqueResetPinos)
                    {
                        if (LevelMain.tutPasso == TutPassos.CliqueResetPinos)
                            LevelMain.SetTutPasso(LevelMain.tutPasso + 1);

                        clicouReset = true;
                    }
                }
                else if (_mouseItem == ItensInteracaoEnum.BT_PINO_BANANA)
                {
                    // Plug toggling is open outside the tutorial and at its three plug steps; each
                    // accepted click flips clicouPino and passes the new state to the level.
                    if (LevelMain.tutPasso == TutPassos.Nada || LevelMain.tutPasso == TutPassos.CliquePinoBananaLiga || LevelMain.tutPasso == TutPassos.CliquePinoBananaDesliga || LevelMain.tutPasso == TutPassos.CliquePinoBananaLigaCerto)
                    {
                        // Set false right after the click, so readers of Win.g_mouseOverGui see
                        // false until the next CalcMouseItem call.
                        Win.g_mouseOverGui = false;
                        clicouPino = !clicouPino;

                        // Any of the three plug steps advances by one on each toggle.
                        if (LevelMain.tutPasso != TutPassos.Nada)
                            LevelMain.SetTutPasso(LevelMain.tutPasso+1);

                        Win.g_res.levelMain.AtivaDesativaPinosBanana(clicouPino);
                    }
                }
                else if (_mouseItem == ItensInteracaoEnum.BT_LAMPADA_TESTE)
                {
                    // Lamp toggling is open outside the tutorial and at four lamp steps.
                    if (LevelMain.tutPasso == TutPassos.Nada || LevelMain.tutPasso == TutPassos.CliqueLampTeste || LevelMain.tutPasso == TutPassos.CliqueLampTesteX1 || LevelMain.tutPasso == TutPassos.CliqueLampTesteX2 || LevelMain.tutPasso == TutPassos.CliqueLampTesteBotoeira)
                    {
                        Win.g_mouseOverGui = false;
                        // From CliqueLampTeste the tutorial advances; from X1, X2 or Botoeira it
                        // is set back to CliqueLampTeste.
                        LampadaTeste.g_ativado = !LampadaTeste.g_ativado;

                        // tut
                        if (LevelMain.tutPasso == TutPassos.CliqueLampTeste)
                            LevelMain.SetTutPasso(LevelMain.tutPasso + 1);
                        else if (LevelMain.tutPasso == TutPassos.CliqueLampTesteX1 || LevelMain.tutPasso == TutPassos.CliqueLampTesteX2 || LevelMain.tutPasso == TutPassos.CliqueLampTesteBotoeira)
                            LevelMain.SetTutPasso(TutPassos.CliqueLampTeste);

                        // Turning the lamp off resets the probe to its first tip and hides the
                        // tips, the same state Draw leaves after switching to wiring mode.
                        if (!LampadaTeste.g_ativado)
                        {
                            LampadaTeste.g_ligandoPrimeiraPonta = true;
                            Win.g_res.levelMain.lampadaTeste.EscondePontasTeste();
                        }
                    }
                }
                else if (_mouseItem == ItensInteracaoEnum.BT_CAM)
                {
                    // Camera and arrow clicks are accepted at any tutorial step; for the camera
                    // only CameraPadrao advances the tutorial.
                    clicouCam = true;
                    // tut
                    if (LevelMain.tutPasso == TutPassos.CameraPadrao)
                        LevelMain.SetTutPasso(LevelMain.tutPasso + 1);
                }
                else if (_mouseItem == ItensInteracaoEnum.BT_SETA_TURN_ESQ)
                {
                    // Any of the six arrows advances the EnquadrarComponentes step, so one arrow
                    // click is enough.
                    clicouSetaTurnEsq = true;
                    // tut
                    if (LevelMain.tutPasso == TutPassos.EnquadrarComponentes)
                        LevelMain.SetTutPasso(LevelMain.tutPasso + 1);
                }
                else if (_mouseItem == ItensInteracaoEnum.BT_SETA_TURN_DIR)
                {
                    clicouSetaTurnDir = true;
                    // tut
                    if (LevelMain.tutPasso == TutPassos.EnquadrarComponentes)
                        LevelMain.SetTutPasso(LevelMain.tutPasso + 1);
                }
                else if (_mouseItem == ItensInteracaoEnum.BT_SETA_ESQ)
                {
                    clicouSetaEsq = true;
                    // tut
                    if (LevelMain.tutPasso == TutPassos.EnquadrarComponentes)
                        LevelMain.SetTutPasso(LevelMain.tutPasso + 1);
                }
                else if (_mouseItem == ItensInteracaoEnum.BT_SETA_DIR)
                {
                    clicouSetaDir = true;
                    // tut
                    if (LevelMain.tutPasso == TutPassos.EnquadrarComponentes)
                        LevelMain.SetTutPasso(LevelMain.tutPasso + 1);
                }
                else if (_mouseItem == ItensInteracaoEnum.BT_SETA_UP)
                {
                    clicouSetaUp = true;
                    // tut
                    if (LevelMain.tutPasso == TutPassos.EnquadrarComponentes)
                        LevelMain.SetTutPasso(LevelMain.tutPasso + 1);
                }
                else if (_mouseItem == ItensInteracaoEnum.BT_SETA_DOWN)
                {
                    clicouSetaDown = true;
                    // tut
                    if (LevelMain.tutPasso == TutPassos.EnquadrarComponentes)
                        LevelMain.SetTutPasso(LevelMain.tutPasso + 1);
                }
            }
            else if (Input.GetMouseButtonUp(0))
            {
                // Release clears every held camera and arrow flag, even if the cursor left the
                // button while pressed.
                clicouCam = false;
                clicouSetaTurnEsq = clicouSetaTurnDir = false;
                clicouSetaEsq = clicouSetaDir = clicouSetaUp = clicouSetaDown = false;
            }
        }
    }
}
