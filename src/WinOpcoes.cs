/*
 * Draws a modal options menu over the game and then the confirmation or settings dialog for
 * whichever entry was clicked. Show must run first: it caches the login and circuit windows, sizes
 * the menu from the protection status and the open circuit, resets the chosen option and snapshots
 * the user's message flags. Draw works as a two-stage state machine on _opcao. While it is Nada,
 * Draw shows the menu buttons, and each button only records an option. On later frames Draw shows
 * that option's dialog, which saves, quits, logs out, grades the circuit or loads the level2D
 * scene. Update refreshes the pointer-over-GUI flag every frame.
 */
using UnityEngine;
using System;
using System.Xml.Serialization;

public class WinOpcoes : Win
{
    /// <summary>
    /// Filled by Show; Draw's dialogs use it for logout, for the teacher check and to pick the
    /// window to return to.
    /// </summary>
    protected WinLogin winLogin;
    protected WinCkt winCkt;
    /// <summary>
    /// Current stage of the dialog. Nada shows the menu; any other value shows that option's dialog
    /// until the window is hidden or Show runs again.
    /// </summary>
    protected OpcoesEnum _opcao;
    /// <summary>
    /// Set only by Cerrar. Both Cerrar and Logout move to OpcoesEnum.Sair, and this flag makes the
    /// Sair dialog quit the application instead of calling DoLogout.
    /// </summary>
    protected bool _sair;
    /// <summary>
    /// Message flags as they were when Show ran; the Cancelar button in the Msg dialog copies them
    /// back to the user.
    /// </summary>
    protected bool msgDicaOld;
    protected bool msgAvisoOld;

    public WinOpcoes()
        : base(0, 0, 250, 210, "OPCIONES", TextAnchor.MiddleCenter) { }

    /// <summary>
    /// Read-only view of the current stage; only Draw changes it.
    /// </summary>
    public OpcoesEnum Opcao
    {
        get
        {
            return _opcao;
        }
    }

    public override void Show()
    {
        //pega a referência para WinLogin
        Usuario user;
        winLogin = (WinLogin)g_res.vetWin[(int)WinEnum.Login];
        winCkt = (WinCkt)g_res.vetWin[(int)WinEnum.Ckt];

        // Height gives room for one 33-pixel row per visible menu button. With protection OK and a
        // circuit open it is 210+123=333 with all rows, or 210+73=283 when a graded circuit is
        // only being viewed outside development mode. Without OK it is 240 with a circuit and 150
        // without.
        w = 250;
        if ((int)g_res.protecao.Status == (int)StatusProtEnum.OK)
            h = (210 + ((WinCkt.g_idCkt >= 0) ?
                    ((WinStatusUsuario.g_verCkt && g_res.protecao.tpCript != TpCriptEnum.Desenvolvimento) ? 73 : 123) : 0));
        else
            h = (WinCkt.g_idCkt >= 0 ? 240 : 150);

        // Each opening starts at the menu, whatever dialog was left open last time.
        _opcao = OpcoesEnum.Nada;
        tit = "OPCIONES";
        _sair = false;
        // Snapshot of the logged-in user's message flags so Cancelar in the Msg dialog can restore
        // them. If user is null the flags keep whatever an earlier Show stored.
        user = winLogin.user;
        if (user != null)
        {
            msgDicaOld = user.msgDica;
            msgAvisoOld = user.msgAviso;
        }
    }

    /// <summary>
    /// Clears the hover hint and raises g_mouseOverGui while the pointer is inside the window
    /// rectangle. It always returns NADA, because this window has no interaction items of its own.
    /// </summary>
    public override ItensInteracaoEnum CalcMouseItem()
    {
        Rect r = Rc;
        Vector2 v = new Vector2(Input.mousePosition.x, g_mouseY);

        if (r.Contains(v))
        {
            LevelMain.g_hint = string.Empty;
            g_mouseOverGui = true;
        }
        else
        {
            g_mouseOverGui = false;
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
        // Dims the screen below the 97-pixel top strip before the window frame is drawn, so the
        // frame stays on top.
        GUI.Box(new Rect(0, 97, Screen.width, Screen.height - 97), string.Empty, GUI.skin.customStyles[(int)CustomStyle.Transp70preto]);
        base.Draw();

        Rect r = Rc;
        int y = 0;
        bool salvarAntes = false;
        // Read again on every frame. The Msg dialog edits this object's flags directly.
        Usuario user = ((WinLogin)g_res.vetWin[(int)WinEnum.Login]).user;

        if (_opcao == OpcoesEnum.Nada)
        {
            y = 56;
            if (WinCkt.g_idCkt >= 0)
            {
                // Guardar and Terminar are hidden when a graded circuit is only being viewed,
                // unless the encryption type is Desenvolvimento. Volver is always offered while a
                // circuit is open.
                if (!WinStatusUsuario.g_verCkt || g_res.protecao.tpCript == TpCriptEnum.Desenvolvimento)
                {
                    if (GUI.Button(new Rect(r.x + 30, r.y + y, 190, 25), "Guardar"))
                    {
                        // Saving is blocked during the tutorial. The alert is shown and _opcao
                        // stays Nada, so the menu remains.
                        if (LevelMain.tutPasso == TutPassos.Nada)
                        {
                            //Save
                            Funcoes.Salvar(false);//false: no sair o nao salvar
                            _opcao = OpcoesEnum.Salvar;
                        }
                        else
                        {
                            g_res.levelMain.Msgs.AddMsg(TipoMsgEnum.Alerta, "La opción Guardar está deshabilitada en el Tutorial");
                        }
                    }
                    y += 33;
                }
                
                if (!WinStatusUsuario.g_verCkt || g_res.protecao.tpCript == TpCriptEnum.Desenvolvimento)
                {
                    if (GUI.Button(new Rect(r.x + 30, r.y + y, 190, 25), "Terminar"))
                    {
                        // Finishing is allowed outside the tutorial, or at the tutorial step that
                        // asks for it. In that case the tutorial moves to the next step before the
                        // confirmation appears.
                        if (LevelMain.tutPasso == TutPassos.Nada || LevelMain.tutPasso == TutPassos.CliqueFinalizar)
                        {
                            _opcao = OpcoesEnum.Finalizar;
                            if (LevelMain.tutPasso == TutPassos.CliqueFinalizar) LevelMain.SetTutPasso(LevelMain.tutPasso + 1);
                        }
                        else
                        {
                            g_res.levelMain.Msgs.AddMsg(TipoMsgEnum.Alerta, "Termina el tutorial solo a la hora solicitada");
                        }
                    }
                    y += 33;
                }

                if (GUI.Button(new Rect(r.x + 30, r.y + y, 190, 25), "Volver al estado"))
                {
                    _opcao = OpcoesEnum.Voltar;
                }
                y += 33;
            }

            //version demo nao aceita Mensagens e Sair
            if ((int)g_res.protecao.Status == (int)StatusProtEnum.OK)
            {
                if (GUI.Button(new Rect(r.x + 30, r.y + y, 190, 25), "Mensajes"))
                {
                    _opcao = OpcoesEnum.Msg;
                }
                y += 33;

                if (GUI.Button(new Rect(r.x + 30, r.y + y, 190, 25), "Logout"))
                {
                    _opcao = OpcoesEnum.Sair;
                }
                y += 33;
            }

            // Quitting uses the same confirmation as Logout. The Sair dialog tells them apart by
            // _sair.
            if (GUI.Button(new Rect(r.x + 30, r.y + y, 190, 25), "Cerrar"))
            {
                _opcao = OpcoesEnum.Sair;
                _sair = true;
            }
            // Larger gap, so Continuar sits apart from the other buttons.
            y += 44;
            if (GUI.Button(new Rect(r.x + 30, r.y + y, 190, 25), "Continuar", GUI.skin.customStyles[(int)CustomStyle.FundoAzul]))
            {
                // Closing the menu at the tutorial's click-finish step moves the tutorial back one
                // step.
                if (LevelMain.tutPasso == TutPassos.CliqueFinalizar) LevelMain.SetTutPasso(LevelMain.tutPasso - 1);
                // Return target used by every dismiss action in this window. With a circuit open
                // it hides all windows (Nada). Otherwise it shows the user list to a teacher and
                // the user's own status to a student.
                g_res.WinVisible = WinCkt.g_idCkt >= 0 ? WinEnum.Nada : winLogin.EhProf ? WinEnum.StatusUsuarios : WinEnum.StatusUsuario;
            }
        }
        else
        {
            // Sub-dialogs are 100 high and untitled. This runs every frame, so the Finalizar and
            // Msg branches must override it after this line on each frame too.
            h = 100;
            tit = string.Empty;

            if (_opcao == OpcoesEnum.TutConcluiu)
            {
                GUI.Label(new Rect(r.x, r.y + 20, r.width, 25), "Felicitaciones, ha completado el tutorial.", GUI.skin.customStyles[(int)CustomStyle.LabelDiretorios]);
                // Centres the 50-wide button; with width 250 it lands at r.x + 100.
                if (GUI.Button(new Rect(r.x + (r.width - 50) / 2, r.y + 20 + 33, 50, 25), "OK"))
                {
                    g_res.WinVisible = WinEnum.StatusUsuario;
                    UnityEngine.SceneManagement.SceneManager.LoadScene("level2D");
                }
            }
            else if (_opcao == OpcoesEnum.Salvar)
            {
                GUI.Label(new Rect(r.x + 30, r.y + 20, 190, 25), "Tarea guardada con éxito", GUI.skin.customStyles[(int)CustomStyle.LabelDiretorios]);
                if (GUI.Button(new Rect(r.x + 100, r.y + 53, 50, 25), "OK"))
                {
                    g_res.WinVisible = WinEnum.Nada;
                }
            }
            else if (_opcao == OpcoesEnum.Finalizar)
            {
                // Reset to 100 above on every frame, so the taller confirmation has to set its
                // height again each time.
                h = 150;
                GUI.Label(new Rect(r.x, r.y, 250, 100), "¿Seguro que quieres terminar?\n Recuerde: Después de terminar, no podrá modificar esta tarea, \n simplemente rehágala", GUI.skin.customStyles[(int)CustomStyle.LabelDiretorios]);
                if (GUI.Button(new Rect(r.x + 30, r.y + 100, 90, 25), "Si"))
                {
                    // After grading, both copies of the circuit id are cleared. The IdCkt setter
                    // with -1 also returns the status window to its list title and size.
                    CorrecaoManager.Corrigir();
                    ((WinStatusUsuario)g_res.vetWin[(int)WinEnum.StatusUsuario]).IdCkt = -1;
                    WinCkt.g_idCkt = -1;

                    // In the tutorial the scene is not reloaded yet. The dialog switches to
                    // TutConcluiu, and that dialog's OK loads level2D.
                    if (LevelMain.tutPasso == TutPassos.ConfirmeFinalizar)
                    {
                        LevelMain.SetTutPasso(TutPassos.Nada);
                        _opcao = OpcoesEnum.TutConcluiu;
                    }
                    else
                    {
                        g_res.WinVisible = WinEnum.StatusUsuario;
                        UnityEngine.SceneManagement.SceneManager.LoadScene("level2D");
                    }
                }
                if (GUI.Button(new Rect(r.x + 130, r.y + 100, 90, 25), "No"))
                {
                    g_res.WinVisible = WinEnum.Nada;
                    // Declining during the tutorial's confirm step sends the tutorial back to the
                    // step that asks for the options menu.
                    if (LevelMain.tutPasso == TutPassos.ConfirmeFinalizar) LevelMain.SetTutPasso(TutPassos.CliqueOpcoes);
                }
            }
            else if (_opcao == OpcoesEnum.Sair)
            {
                // Save is offered only for an open circuit outside the tutorial that is new or not
                // yet finished (grade -1). A graded task loaded for viewing (g_verCkt) is not
                // re-saved. Recomputed every frame.
                salvarAntes = WinCkt.g_idCkt >= 0 && LevelMain.tutPasso == TutPassos.Nada && !WinStatusUsuario.g_verCkt &&
                    (!WinStatusUsuario.g_carregarSalvo ||
                    ((WinLogin)g_res.vetWin[(int)WinEnum.Login]).user.vetCkts[WinCkt.g_idCkt] == null ||
                    ((WinLogin)g_res.vetWin[(int)WinEnum.Login]).user.vetCkts[WinCkt.g_idCkt].nota == -1);

                // With a save prompt there are three buttons: Si at 30, No at 85, Cancelar at 140.
                // Without one, Si at 72 and No at 127 are centred as a pair.
                GUI.Label(new Rect(r.x + 20, r.y, 210, 50), salvarAntes ? "¿Quieres ahorrar antes de salir?" : "¿De verdad quieres irte?", GUI.skin.customStyles[(int)CustomStyle.LabelDiretorios]);
                if (GUI.Button(new Rect(r.x + (salvarAntes ? 30 : 72), r.y + 60, 50, 25), "Si"))
                {
                    if (salvarAntes)
                    {
                        Funcoes.Salvar(false);//false: no sair o nao salvar
                    }

                    // Runs after the optional save, so the circuit is written before the
                    // application quits or the user logs out.
                    if (_sair)
                    {
                        Application.Quit();
                    }
                    else
                    {
                        winLogin.DoLogout();
                    }
                }
                // "No" has two meanings. Without a save prompt it answers "really leave?", so the
                // menu closes and the user stays. With one it means leave without saving.
                if (GUI.Button(new Rect(r.x + (salvarAntes ? 85 : 127), r.y + 60, 50, 25), "No"))
                {
                    if (!salvarAntes)
                    {
                        g_res.WinVisible = WinCkt.g_idCkt >= 0 ? WinEnum.Nada : winLogin.EhProf ? WinEnum.StatusUsuarios : WinEnum.StatusUsuario;
                    }
                    else
                    {
                        if (_sair)
                        {
                            Application.Quit();
                        }
                        else
                        {
                            winLogin.DoLogout();
                        }
                    }
                }
                if (salvarAntes)
                {
                    if (GUI.Button(new Rect(r.x + 140, r.y + 60, 80, 25), "Cancelar"))
                    {
                        g_res.WinVisible = WinCkt.g_idCkt >= 0 ? WinEnum.Nada : winLogin.EhProf ? WinEnum.StatusUsuarios : WinEnum.StatusUsuario;
                    }
                }
            }
            else if (_opcao == OpcoesEnum.Msg)
            {
                // The message settings need a wider window, set again on every frame because the
                // line above the branch resets the height.
                w = 350; h = 200;
                tit = "Configuración de mensajería";
                GUI.Label(new Rect(r.x + 20, r.y + 60, 300, 25), "Haga clic para habilitar / deshabilitar el tipo de mensaje.", GUI.skin.customStyles[(int)CustomStyle.LabelDiretorios]);
                // The toggles write straight into the user object, so changes take effect at once.
                // Guardar persists them with SaveArq; Cancelar restores the Show snapshot.
                user.msgDica = GUI.Toggle(new Rect(r.x + 62, r.y + 100, 110, 25), user.msgDica, "Habilitar consejo.");
                user.msgAviso = GUI.Toggle(new Rect(r.x + 177, r.y + 100, 110, 25), user.msgAviso, "Habilitar Aviso.");
                if (GUI.Button(new Rect(r.x + 72, r.y + 150, 100, 25), "Guardar"))
                {
                    ((WinLogin)g_res.vetWin[(int)WinEnum.Login]).user.SaveArq(string.Empty);
                    g_res.WinVisible = WinCkt.g_idCkt >= 0 ? WinEnum.Nada : winLogin.EhProf ? WinEnum.StatusUsuarios : WinEnum.StatusUsuario;
                }
                if (GUI.Button(new Rect(r.x + 177, r.y + 150, 100, 25), "Cancelar"))
                {
                    user.msgDica = msgDicaOld;
                    user.msgAviso = msgAvisoOld;
                    g_res.WinVisible = WinCkt.g_idCkt >= 0 ? WinEnum.Nada : winLogin.EhProf ? WinEnum.StatusUsuarios : WinEnum.StatusUsuario;
                }
            }
            else if (_opcao == OpcoesEnum.Voltar)
            {
                // Same save-offer rule as the Sair dialog.
                salvarAntes = WinCkt.g_idCkt >= 0 && LevelMain.tutPasso == TutPassos.Nada && !WinStatusUsuario.g_verCkt &&
                              (!WinStatusUsuario.g_carregarSalvo ||
                               ((WinLogin)g_res.vetWin[(int)WinEnum.Login]).user.vetCkts[WinCkt.g_idCkt] == null ||
                               ((WinLogin)g_res.vetWin[(int)WinEnum.Login]).user.vetCkts[WinCkt.g_idCkt].nota == -1
                              );

                GUI.Label(new Rect(r.x + 20, r.y, 210, 50), salvarAntes ? "¿Quieres guardar antes de regresar?" : "Desea realmente volver?", GUI.skin.customStyles[(int)CustomStyle.LabelDiretorios]);
                if (GUI.Button(new Rect(r.x + (salvarAntes ? 30 : 72), r.y + 60, 50, 25), "Si"))
                {
                    if (salvarAntes)
                    {
                        Funcoes.Salvar(false);//false: no sair o nao salvar
                    }

                    // Returning to the status screen always leaves the tutorial.
                    if (LevelMain.tutPasso > TutPassos.Nada) LevelMain.SetTutPasso(TutPassos.Nada);

                    // Clears both circuit ids and reloads level2D. The same steps follow for "No"
                    // when a save was offered, only without saving.
                    g_res.WinVisible = WinEnum.StatusUsuario;
                    ((WinStatusUsuario)g_res.vetWin[(int)WinEnum.StatusUsuario]).IdCkt = -1;
                    WinCkt.g_idCkt = -1;
                    UnityEngine.SceneManagement.SceneManager.LoadScene("level2D");
                }
                if (GUI.Button(new Rect(r.x + (salvarAntes ? 85 : 127), r.y + 60, 50, 25), "No"))
                {
                    if (!salvarAntes)
                    {
                        g_res.WinVisible = WinCkt.g_idCkt >= 0 ? WinEnum.Nada : winLogin.EhProf ? WinEnum.StatusUsuarios : WinEnum.StatusUsuario;
                    }
                    else
                    {
                        if (LevelMain.tutPasso > TutPassos.Nada) LevelMain.SetTutPasso(TutPassos.Nada);

                        g_res.WinVisible = WinEnum.StatusUsuario;
                        ((WinStatusUsuario)g_res.vetWin[(int)WinEnum.StatusUsuario]).IdCkt = -1;
                        WinCkt.g_idCkt = -1;
                        UnityEngine.SceneManagement.SceneManager.LoadScene("level2D");
                    }
                }
                if (salvarAntes)
                {
                    if (GUI.Button(new Rect(r.x + 140, r.y + 60, 80, 25), "Cancelar"))
                    {
                        g_res.WinVisible = WinCkt.g_idCkt >= 0 ? WinEnum.Nada : winLogin.EhProf ? WinEnum.StatusUsuarios : WinEnum.StatusUsuario;
                    }
                }
            }
        }
    }
}
