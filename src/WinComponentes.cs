/*
 * Shows a palette of module icons in a grid. Hovering an icon shows a large preview of that
 * module, and clicking it starts placing the module by writing its id to LevelMain.g_Instancia.
 * Draw lays out the icons and stores each button's rectangle in _vetIcoRects. CalcMouseItem then
 * hit-tests those rectangles in the next Update, so picking relies on the layout from the previous
 * Draw. The width comes from the column count, while the height grows as Draw adds rows.
 */
using UnityEngine;

public class WinComponentes : Win
{
  protected ModuloEnum idModulo;
  protected const int ICO_W = 64;
  protected int _col, _row;
  protected int _qtdCol = 4;
  /// <summary>
  /// Indexed by module id, with one slot for each icon model; Draw fills only the slots of the
  /// modules it shows.
  /// </summary>
  protected Rect[] _vetIcoRects = new Rect[g_res.vetIcoModels.Length];

  public WinComponentes() : base(20, 110, 0, 0, "Componentes", TextAnchor.UpperLeft)
  {
    idModulo = ModuloEnum.NADA;
    AtualizaRect();
  }

  public override void AtualizaRect()
  {
    // With the default 4 columns the width is 52 + 288 = 340.
    w = 52 + 72 * _qtdCol;
  }

  public override void Draw()
  {
    // While g_verCkt is set, the user status panel is drawn in place of the palette.
    if (WinStatusUsuario.g_verCkt)
    {
      (g_res.vetWin[(int)WinEnum.StatusUsuario] as WinStatusUsuario).DrawRel();
      return;
    }
    base.Draw();
    Rect rw = Rc;
    GUI.Box(new Rect(rw.x + 30, rw.y + 42, rw.width - 60, 2), string.Empty, GUI.skin.customStyles[(int)CustomStyle.BoxEscuroRectSemBorda]);
    if (GUI.Button(new Rect(rw.x + rw.width - 103, rw.y + 10, 73, 25), "cerrar", GUI.skin.customStyles[(int)CustomStyle.btGrayClaroSmall]))
    {
      // Closing advances the tutorial from FechaComponentes, but from ArrasteSinaleiro it steps
      // back one step.
      if (LevelMain.tutPasso == TutPassos.FechaComponentes)
        LevelMain.SetTutPasso(LevelMain.tutPasso + 1);
      else
        if (LevelMain.tutPasso == TutPassos.ArrasteSinaleiro)
        LevelMain.SetTutPasso(LevelMain.tutPasso - 1);
      g_res.WinVisible = WinEnum.Nada;
    }
    for (int i = 0; i < g_res.vetIcoModels.Length; i++)
    {
      // The modules listed here get no button and no rectangle in this pass.
      if (i == (int)ModuloEnum.ALIMENTACAO ||
        i == (int)ModuloEnum.MOTOR_MONOFASICO ||
        i == (int)ModuloEnum.MOTOR_TRIFASICO6 ||
        i == (int)ModuloEnum.MOTOR_TRIFASICO12 ||
        i == (int)ModuloEnum.MOTOR_DAHLANDER ||
        i == (int)ModuloEnum.AUTOTRANSFORMADOR ||
        i == (int)ModuloEnum.NADA)
        continue;

      // Recomputed for each icon, so the last row sets the height; six icons in four columns end
      // on row 1, giving 77 + 144 = 221.
      h = 77 + 72 * (_row + 1);
      _vetIcoRects[i] = new Rect(rw.x + 30 + _col * 72, rw.y + 55 + _row * 72, ICO_W, ICO_W);
      GUI.Button(_vetIcoRects[i], g_res.vetIcoModels[i], GUI.skin.customStyles[(int)CustomStyle.btImageAmarelo]);
      if (++_col >= _qtdCol)
      {
        ++_row;
        _col = 0;
      }
    }
    if (idModulo != ModuloEnum.NADA)
    {
      const int bh = 256;
      GUI.Box(new Rect(w + 30, 110, bh + 38, bh + 79), string.Empty);
      GUI.skin.label.fontSize = Funcoes.c_tamFonteTituloPecas;
      GUI.Label(new Rect(w + 48, 110, bh, 56), "Módulo " + ModuloBase.vetDescrModulos[(int)idModulo]);
      GUI.Box(new Rect(w + 48, 175, bh, bh), string.Empty, GUI.skin.customStyles[(int)CustomStyle.IcoContainer]);
      GUI.DrawTexture(new Rect(w + 48, 175, bh, bh), g_res.vetIcoModels[(int)idModulo]);
    }
    // Resets the grid cursor so the next Draw starts again at the top left.
    _row = _col = 0;
  }

  public override void Update()
  {
    base.Update();
    // Picking waits while a module or the plug tool is being placed.
    if (LevelMain.g_Instancia != ModuloEnum.NADA)
      return;
    _mouseItem = CalcMouseItem();
    // A click starts placement only outside the tutorial, or during ArrasteSinaleiro when the
    // hovered module is SINALEIROS_BOTOES.
    if (Input.GetMouseButtonDown(0) && _mouseItem == ItensInteracaoEnum.MODULO &&
      (LevelMain.tutPasso == TutPassos.Nada || LevelMain.tutPasso == TutPassos.ArrasteSinaleiro && idModulo == ModuloEnum.SINALEIROS_BOTOES))
    {
      if (ModuloBase.g_modulo)
      {
        // Turns off the renderers whose names start with "selecao" on the selected module, then
        // clears the selection before placement begins.
        foreach (Renderer r in ModuloBase.g_modulo.VetChildRenderers)
          if (r.name.IndexOf("selecao") == 0)
            r.enabled = false;
        ModuloBase.g_modulo = null;
      }
      LevelMain.g_Instancia = idModulo;
    }
  }

  public override ItensInteracaoEnum CalcMouseItem()
  {
    Rect rw = Rc;
    Vector2 mouse = new Vector2(Input.mousePosition.x, g_mouseY);
    // Resets the module and the cursor on every call, so moving off an icon clears the preview
    // that Draw shows.
    idModulo = ModuloEnum.NADA;
    LevelMain.g_Cursor = CursorEnum.Normal;
    if (g_mouseOverGui = rw.Contains(mouse))
    {
      LevelMain.g_hint = string.Empty;
      for (int i = 0; i < _vetIcoRects.Length; i++)
        if (_vetIcoRects[i].Contains(mouse))
        {
          idModulo = (ModuloEnum)i;
          LevelMain.g_Cursor = CursorEnum.Mao;
          return ItensInteracaoEnum.MODULO;
        }
    }
    return ItensInteracaoEnum.NADA;
  }
}
