/*
 * Shows the diagram image for the circuit picked by the static index g_idCkt, with a close button
 * and a button that opens the matching PDF. Update recomputes hover state each frame. Draw dims
 * the screen, draws the frame and the image from g_res.vetImgCkt, then handles the buttons.
 * g_idCkt must hold a valid index into g_res.vetImgCkt before Draw runs; its starting value of -1
 * is not one.
 */
using UnityEngine;

public class WinCkt : Win
{
  public static int g_idCkt = -1;
  /// <summary>
  /// Holds twelve labels, and every one but the last ends in a comma; nothing in this class reads
  /// them.
  /// </summary>
  public static readonly string[] vetLbCkt = new string[] { 
    "Tutorial - Conexión de señal,", "Arranque directo de motores monofásicos,",
    "Arranque directo de motores trifásicos,", "Arranque directo con motores trifásicos reversibles,",
    "Arranque en estrella / triángulo sin inversión de motores trifásicos,",
    "Arranque en estrella / triángulo con motores trifásicos reversibles,",
    "Arranque compensado sin inversión de motores trifásicos,", "Arranque compensado con inversión de motores trifásicos,",
    "Arranque del motor Dahlander sin marcha atrás,",
    "Arranque en serie en paralelo en estrella sin inversión de motores trifásicos,",
    "Arranque paralelo en serie triangular sin inversión de motores trifásicos,",
    "Arranque del motor mediante convertidor de frecuencia"
  };
  public WinCkt() : base(0, 150, 750, 550, "CIRCUITO", TextAnchor.UpperCenter)
  {
  }

  public override ItensInteracaoEnum CalcMouseItem()
  {
    Rect rw = Rc;
    Vector2 mouse = new Vector2(Input.mousePosition.x, g_mouseY);
    // Records whether the pointer is over this window and clears the hint while it is.
    g_mouseOverGui = rw.Contains(mouse);
    if (g_mouseOverGui)
      LevelMain.g_hint = string.Empty;
    return ItensInteracaoEnum.NADA;
  }

  public override void Update()
  {
    base.Update();
    _mouseItem = CalcMouseItem();
  }

  public override void Draw()
  {
    // Covers everything below the top 97 pixels in translucent black, and is drawn before
    // base.Draw so the window frame sits on top of it.
    GUI.Box(new Rect(0, 97, Screen.width, Screen.height - 97), string.Empty, GUI.skin.customStyles[(int)CustomStyle.Transp70preto]);
    base.Draw();
    Rect rImg = new Rect(Rc.x + 30, Rc.y + 60, 685, 453);
    GUI.Box(new Rect(Rc.x + 30, Rc.y + 42, Rc.width - 60, 2), string.Empty, GUI.skin.customStyles[(int)CustomStyle.BoxEscuroRectSemBorda]);
    GUI.DrawTexture(rImg, g_res.vetImgCkt[g_idCkt]);
    if (GUI.Button(new Rect(Rc.x + Rc.width - 103, Rc.y + 10, 73, 25), "cerrar", GUI.skin.customStyles[(int)CustomStyle.btGrayClaroSmall]))
    {
      g_res.WinVisible = WinEnum.Nada;
      // Closing hides all windows and, if the tutorial is waiting on the observe-circuit step,
      // moves it forward by one step.
      if (LevelMain.tutPasso == TutPassos.ObsCircuito)
        LevelMain.SetTutPasso(LevelMain.tutPasso + 1);
    }
    // For example, g_idCkt 3 opens dataPath + "/../bin/pdf/circuito3.pdf" in the editor and
    // dataPath + "/../pdf/circuito3.pdf" in a build.
    string path = UnityEngine.Application.isEditor ? "bin/" : string.Empty;
    if (GUI.Button(new Rect(Rc.x + Rc.width - 250, Rc.y + 10, 80, 25), "abrir pdf"))
      Application.OpenURL(Application.dataPath + "/../" + path + "pdf/circuito" + g_idCkt.ToString() + ".pdf");
  }
}
