/*
 * Shows a scrolling credits list, and closing it returns to the login window. Draw places the
 * labels from top to bottom and adds each row's height to the running offset scrollH. The offset
 * reached at the end becomes the content height that BeginScrollView gets on the next frame, so
 * the scroll extent lags one frame behind the layout and is 0 on the first frame.
 */
using UnityEngine;

public class WinCreditos : Win
{
  /// <summary>
  /// Scroll offset that GUI.BeginScrollView returns each frame; it keeps the list position between
  /// frames.
  /// </summary>
  protected Vector2 scrollPos;
  /// <summary>
  /// Serves first as the running y offset while labels are laid out, then as the content height for
  /// the next frame's scroll view.
  /// </summary>
  protected int scrollH;

  public WinCreditos() : base(0, 150, 730, 560, "CRÉDITOS", TextAnchor.UpperCenter)
  {
    scrollPos = Vector2.zero;
  }

  public override void Draw()
  {
    base.Draw();
    Rect rw = Rc;
    if (GUI.Button(new Rect(rw.x + rw.width - 98, rw.y + 10, 73, 25), "cerrar", GUI.skin.customStyles[(int)CustomStyle.btGrayClaroSmall]))
      g_res.WinVisible = WinEnum.Login;
    GUI.Box(new Rect(rw.x + 30, rw.y + 42, rw.width - 55, 2), string.Empty, GUI.skin.customStyles[(int)CustomStyle.BoxEscuroRectSemBorda]);
    // With the 730 by 560 window the visible area is 670 by 480, while the content is 652 wide and
    // scrollH tall.
    scrollPos = GUI.BeginScrollView(new Rect(rw.x + 30, rw.y + 60, rw.width - 60, rw.height - 80), scrollPos, new Rect(0, 0, rw.width - 78, scrollH));
    // Reset only after the previous total has been passed to BeginScrollView above.
    scrollH = 0;
    // These skin settings are global and stay set after this window draws, so later GUI code
    // inherits the last values: upper-left alignment, size 14, normal style.
    GUI.skin.label.alignment = TextAnchor.UpperLeft;
    GUI.skin.label.fontSize = 18;
    GUI.skin.label.fontStyle = FontStyle.Bold;
    GUI.Label(new Rect(0, scrollH, rw.width - 78, 25), "AUTOMATUS - SISTEMAS EDUCATIVOS DE AUTOMATIZACIÓN INDUSTRIAL");
    // The spacing follows one pattern: a name row adds 25, a role row adds 35 before the next
    // name, and the last entry of a group adds 45 before a heading.
    scrollH += 35;
    GUI.skin.label.fontSize = 14;
    GUI.skin.label.fontStyle = FontStyle.Normal;
    GUI.Label(new Rect(0, scrollH, rw.width - 78, 25), "Paulo Ferreira");
    scrollH += 25;
    GUI.skin.label.fontStyle = FontStyle.Italic;
    GUI.Label(new Rect(0, scrollH, rw.width - 78, 25), "Diretor");      scrollH += 35;
    GUI.skin.label.fontStyle = FontStyle.Normal;
    GUI.Label(new Rect(0, scrollH, rw.width - 78, 25), "Tiago Nunes");
    scrollH += 25;
    GUI.skin.label.fontStyle = FontStyle.Italic;
    GUI.Label(new Rect(0, scrollH, rw.width - 78, 25), "Gerente de Negócios");      scrollH += 35;
    GUI.skin.label.fontStyle = FontStyle.Normal;
    GUI.Label(new Rect(0, scrollH, rw.width - 78, 25), "Bruno Lima");
    scrollH += 25;
    GUI.skin.label.fontStyle = FontStyle.Italic;
    GUI.Label(new Rect(0, scrollH, rw.width - 78, 25), "Coordenador de P&D");      scrollH += 45;
    GUI.skin.label.fontSize = 18;
    GUI.skin.label.fontStyle = FontStyle.Bold;
    // Two-line heading with a 50-pixel label, followed by a 60-pixel advance.
    GUI.Label(new Rect(0, scrollH, rw.width - 78, 50), "DALVOZA-RS - INSTITUIÇÃO PARCEIRA\nDEPARTAMENTO REGIONAL");
    scrollH += 60;
    GUI.skin.label.fontSize = 14;
    GUI.skin.label.fontStyle = FontStyle.Normal;
    GUI.Label(new Rect(0, scrollH, rw.width - 78, 25), "Sérgio Antunes Prado");
    scrollH += 25;
    GUI.skin.label.fontStyle = FontStyle.Italic;
    // This person has two role rows, so the first row adds only 25 and the second adds 35.
    GUI.Label(new Rect(0, scrollH, rw.width - 78, 25), "Presidente do Sistema SYVANIX");
    scrollH += 25;
    GUI.Label(new Rect(0, scrollH, rw.width - 78, 25), "Presidente Nato do Conselho Regional");      scrollH += 35;
    GUI.skin.label.fontStyle = FontStyle.Normal;
    GUI.Label(new Rect(0, scrollH, rw.width - 78, 25), "Marta Oliveira");
    scrollH += 25;
    GUI.skin.label.fontStyle = FontStyle.Italic;
    GUI.Label(new Rect(0, scrollH, rw.width - 78, 25), "Diretor de Educação e Tecnologia do Sistema SYVANIX");      scrollH += 35;
    GUI.skin.label.fontStyle = FontStyle.Normal;
    GUI.Label(new Rect(0, scrollH, rw.width - 78, 25), "Rui Campos");
    scrollH += 25;
    GUI.skin.label.fontStyle = FontStyle.Italic;
    GUI.Label(new Rect(0, scrollH, rw.width - 78, 25), "Diretor Regional");      scrollH += 35;
    GUI.skin.label.fontStyle = FontStyle.Normal;
    GUI.Label(new Rect(0, scrollH, rw.width - 78, 25), "Pedro Matos");
    scrollH += 25;
    GUI.skin.label.fontStyle = FontStyle.Italic;
    GUI.Label(new Rect(0, scrollH, rw.width - 78, 25), "Diretor de Operações");      scrollH += 35;
    GUI.skin.label.fontStyle = FontStyle.Normal;
    GUI.Label(new Rect(0, scrollH, rw.width - 78, 25), "Diego Ramos");
    scrollH += 25;
    GUI.skin.label.fontStyle = FontStyle.Italic;
    GUI.Label(new Rect(0, scrollH, rw.width - 78, 25), "Gerente da Gerência de Desenvolvimento Educacional/GDE");      scrollH += 35;
    GUI.skin.label.fontStyle = FontStyle.Normal;
    GUI.Label(new Rect(0, scrollH, rw.width - 78, 25), "Henrique Vieira Souto");
    scrollH += 25;
    GUI.skin.label.fontStyle = FontStyle.Italic;
    GUI.Label(new Rect(0, scrollH, rw.width - 78, 25), "Coordenador do Projeto e Design Educacional");      scrollH += 35;
    GUI.skin.label.fontStyle = FontStyle.Normal;
    GUI.Label(new Rect(0, scrollH, rw.width - 78, 25), "Vítor Almeida Reis");
    scrollH += 25;
    GUI.skin.label.fontStyle = FontStyle.Italic;
    GUI.Label(new Rect(0, scrollH, rw.width - 78, 25), "Designer de interação e interface");      scrollH += 35;
    GUI.skin.label.fontStyle = FontStyle.Normal;
    GUI.Label(new Rect(0, scrollH, rw.width - 78, 25), "Hugo Pires Rocha");
    scrollH += 25;
    GUI.skin.label.fontStyle = FontStyle.Italic;
    GUI.Label(new Rect(0, scrollH, rw.width - 78, 25), "Programador Lider");      scrollH += 35;
    GUI.skin.label.fontStyle = FontStyle.Normal;
    GUI.Label(new Rect(0, scrollH, rw.width - 78, 25), "Caio Mendes Batista");
    scrollH += 25;
    GUI.skin.label.fontStyle = FontStyle.Italic;
    GUI.Label(new Rect(0, scrollH, rw.width - 78, 25), "Programador");      scrollH += 35;
    GUI.skin.label.fontStyle = FontStyle.Normal;
    GUI.Label(new Rect(0, scrollH, rw.width - 78, 25), "Gustavo Teles");
    scrollH += 25;
    GUI.skin.label.fontStyle = FontStyle.Italic;
    GUI.Label(new Rect(0, scrollH, rw.width - 78, 25), "Programador");      scrollH += 35;
    GUI.skin.label.fontStyle = FontStyle.Normal;
    GUI.Label(new Rect(0, scrollH, rw.width - 78, 25), "Otávio Dias");
    scrollH += 25;
    GUI.skin.label.fontStyle = FontStyle.Italic;
    GUI.Label(new Rect(0, scrollH, rw.width - 78, 25), "Ilustrador");      scrollH += 35;
    GUI.skin.label.fontStyle = FontStyle.Normal;
    GUI.Label(new Rect(0, scrollH, rw.width - 78, 25), "Renato Farias");
    scrollH += 25;
    GUI.skin.label.fontStyle = FontStyle.Italic;
    // The extra 45 separates this group from the sound effects heading.
    GUI.Label(new Rect(0, scrollH, rw.width - 78, 25), "Locutor");      scrollH += 45;
    GUI.skin.label.fontSize = 18;
    GUI.skin.label.fontStyle = FontStyle.Bold;
    GUI.Label(new Rect(0, scrollH, rw.width - 78, 25), "EFEITOS SONOROS");
    scrollH += 35;
    GUI.skin.label.fontSize = 14;
    // Still drawn bold, because only the font size changed after the heading; the style goes back
    // to normal on the next line.
    GUI.Label(new Rect(0, scrollH, rw.width - 78, 25), "Site http://www.freesound.org");   scrollH += 35;
    GUI.skin.label.fontStyle = FontStyle.Normal;
    // Each sound credit adds 25. Traced from 0, the offset after the last of the eight credits is
    // 1310, far taller than the 480-pixel view, so the list scrolls.
    GUI.Label(new Rect(0, scrollH, rw.width - 78, 25), "Oil (low pass filter).wav by sfxuser1");
    scrollH += 25;
    GUI.Label(new Rect(0, scrollH, rw.width - 78, 25), "Button Click.wav by sfxuser2");scrollH += 25;
    GUI.Label(new Rect(0, scrollH, rw.width - 78, 25), "Switch 35.wav by sfxuser3");            scrollH += 25;
    GUI.Label(new Rect(0, scrollH, rw.width - 78, 25), "light_switch_click.mp3 by sfxuser4"); scrollH += 25;
    GUI.Label(new Rect(0, scrollH, rw.width - 78, 25), "Switch.mp3 by sfxuser5");          scrollH += 25;
    GUI.Label(new Rect(0, scrollH, rw.width - 78, 25), "jack_plug.wav by sfxuser6");     scrollH += 25;
    GUI.Label(new Rect(0, scrollH, rw.width - 78, 25), "Soap dispenser by sfxuser7");       scrollH += 25;
    GUI.Label(new Rect(0, scrollH, rw.width - 78, 25), "trs.aif by sfxuser8");                scrollH += 25;
    // Must follow BeginScrollView within the same Draw, or the GUI layout stack is left
    // unbalanced.
    GUI.EndScrollView();
  }
}
