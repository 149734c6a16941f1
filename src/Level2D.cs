/*
 * Runs the main 2D screen: each frame, Update records the screen size, converts the mouse Y to GUI
 * coordinates and forwards Update to the window chosen by Win.g_res.WinVisible. OnGUI draws the
 * header bands, then header buttons that depend on the protecao status and on whether winLogin has
 * a user; these buttons switch screens only by changing WinVisible. After that it draws the logo,
 * the visible window and a custom cursor texture. State is shared through Win's static fields and
 * LevelMain.g_Cursor.
 */
using UnityEngine;

public class Level2D : MonoBehaviour
{
    protected WinLogin winLogin;

    public Level2D()
    {
    }

    public void Start()
    {
        LevelMain.g_Cursor = CursorEnum.Normal;
        // OnGUI reads user and EhProf from this cached login window, so it must be set before the
        // first OnGUI.
        this.winLogin = (WinLogin) Win.g_res.vetWin[(int)WinEnum.Login];
    }

    public void Update()
    {
        // Stores the current screen size in Win's shared fields whenever it changes.
        if ((Win.g_screenWAnt != Screen.width) || (Win.g_screenHAnt != Screen.height))
        {
            Win.g_screenWAnt = Screen.width;
            Win.g_screenHAnt = Screen.height;
        }
        // Input.mousePosition has its origin at the bottom-left and GUI at the top-left; with
        // height 600 and mouse y 100 this gives 500.
        Win.g_mouseY = Screen.height - Input.mousePosition.y;
        // OnGUI uses the same check before Draw, so a FALHOU status or Nada stops both updating
        // and drawing of windows.
        if ((Win.g_res.WinVisible != WinEnum.Nada) && (Win.g_res.protecao.Status != StatusProtEnum.FALHOU))
        {
            Win.g_res.vetWin[(int) Win.g_res.WinVisible].Update();
        }
    }

    public void OnGUI()
    {
        GUI.skin = Win.g_res.guiSkin;
        // Three full-width header bands are stacked at y 0–58, 58–93 and 93–97.
        GUI.Box(new Rect(0f, 0f, Screen.width, 58f), string.Empty, GUI.skin.customStyles[(int)CustomStyle.BoxMedioRectSemBorda]);
        GUI.Box(new Rect(0f, 58f, Screen.width, 35f), string.Empty, GUI.skin.customStyles[(int)CustomStyle.BoxEscuroRectSemBorda]);
        GUI.Box(new Rect(0f, 93f, Screen.width, 4f), string.Empty, GUI.skin.customStyles[(int)CustomStyle.BoxMedioRectSemBorda]);
        // When the status is FALHOU, only a quit button and protecao's own drawing replace the
        // header buttons.
        if (Win.g_res.protecao.Status == StatusProtEnum.FALHOU)
        {
            if (GUI.Button(new Rect(Screen.width - 72, 22f, 50f, 25f), "salir", GUI.skin.customStyles[(int)CustomStyle.BtClaroRectSemBorda]))
            {
                Application.Quit();
            }
            Win.g_res.protecao.Draw();
        }
        else if (this.winLogin.user == null)
        {
            // With no user, the header offers "create login" on the Login screen and a login
            // button on any other screen.
            if (Win.g_res.WinVisible == WinEnum.Login)
            {
                GUI.Label(new Rect(Screen.width - 335, 22f, 160f, 25f), "¿Tu primer acceso?");
                if (GUI.Button(new Rect(Screen.width - 212, 22f, 130f, 25f), "Creación de login", GUI.skin.customStyles[(int)CustomStyle.BtClaroRectSemBorda]))
                {
                    Win.g_res.WinVisible = WinEnum.CriarLogin;
                }
            }
            else if (GUI.Button(new Rect(Screen.width - 147, 22f, 65f, 25f), "login", GUI.skin.customStyles[(int)CustomStyle.BtClaroRectSemBorda]))
            {
                Win.g_res.WinVisible = WinEnum.Login;
            }
            if (GUI.Button(new Rect(Screen.width - 77, 22f, 55f, 25f), "salir", GUI.skin.customStyles[(int)CustomStyle.BtClaroRectSemBorda]))
            {
                Application.Quit();
            }
        }
        else
        {
            // The edit button appears only when the status is OK, but the options button appears
            // for any status other than FALHOU.
            if (Win.g_res.protecao.Status == StatusProtEnum.OK)
            {
                // The icon and the text label below it are two buttons; because || short-circuits,
                // a click on the icon skips drawing the label for that frame.
                if (GUI.Button(new Rect(Screen.width - 203, 8f, 82f, 50f), new GUIContent(string.Empty, Win.g_res.vetTex[(int)((Win.g_res.WinVisible == WinEnum.EditarLogin) ? TexEnum.BtEditarOn : TexEnum.BtEditarOff)]), GUI.skin.customStyles[(int)CustomStyle.BtGenerico]) || GUI.Button(new Rect(Screen.width - 216, 63f, 110f, 25f), "Editar login", GUI.skin.customStyles[(int)((Win.g_res.WinVisible == WinEnum.EditarLogin) ? CustomStyle.BtClaroRectSemBorda : CustomStyle.BtTransp)]))
                {
                    // Clicking again while editing returns to the role's main screen: StatusUsuarios
                    // for teachers, StatusUsuario otherwise.
                    Win.g_res.WinVisible = (Win.g_res.WinVisible != WinEnum.EditarLogin) ? WinEnum.EditarLogin : ((!this.winLogin.EhProf) ? WinEnum.StatusUsuario : WinEnum.StatusUsuarios);
                }
                // A one-pixel divider separates the two text buttons.
                GUI.Box(new Rect(Screen.width - 102, 65f, 1f, 20f), string.Empty, GUI.skin.customStyles[(int)CustomStyle.BoxMedioRectSemBorda]);
            }
            if (GUI.Button(new Rect(Screen.width - 86, 8f, 58f, 50f), new GUIContent(string.Empty, Win.g_res.vetTex[(int)((Win.g_res.WinVisible == WinEnum.Opcoes) ? TexEnum.BtOpcoesOn : TexEnum.BtOpcoesOff)]), GUI.skin.customStyles[(int)CustomStyle.BtGenerico]) || GUI.Button(new Rect(Screen.width - 96f, 63f, 80f, 25f), "Opciones", GUI.skin.customStyles[(int)((Win.g_res.WinVisible == WinEnum.Opcoes) ? CustomStyle.BtClaroRectSemBorda : CustomStyle.BtTransp)]))
            {
                // This uses the same toggle as the edit button: it opens Opcoes or returns to the
                // role's main screen.
                Win.g_res.WinVisible = (Win.g_res.WinVisible != WinEnum.Opcoes) ? WinEnum.Opcoes : ((!this.winLogin.EhProf) ? WinEnum.StatusUsuario : WinEnum.StatusUsuarios);
            }
        }
        GUI.DrawTexture(new Rect(0f, -2f, Win.g_res.vetTex[(int)TexEnum.Logo].width, Win.g_res.vetTex[(int)TexEnum.Logo].height), Win.g_res.vetTex[(int)TexEnum.Logo]);
        if ((Win.g_res.WinVisible != WinEnum.Nada) && (Win.g_res.protecao.Status != StatusProtEnum.FALHOU))
        {
            // The window is drawn after the logo, so it paints over it.
            Win.g_res.vetWin[(int) Win.g_res.WinVisible].Draw();
        }
        Cursor.visible = false;
        // The Normal cursor is shifted 12 px left, so mouse x 300 gives rect x 288; other cursors
        // start at the mouse x.
        Rect screenRect = new Rect(Input.mousePosition.x - ((LevelMain.g_Cursor != CursorEnum.Normal) ? 0f : 12f), Win.g_mouseY, 32f, 32f);
        GUI.DrawTexture(screenRect, Win.g_res.vetCursores[(int) LevelMain.g_Cursor]);
    }
}
