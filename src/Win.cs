using UnityEngine;

/// <summary>
/// Base of the windows: a rect placed on the screen by x, y, w, h and an anchor, a title drawn in a
/// box of the window's style, and the GUI state the windows share.
/// </summary>
public class Win
{
	public static Res g_res;
	public static float g_mouseY;
	public static bool g_mouseOverGui;
	public static int g_screenWAnt, g_screenHAnt;
	public static float g_xTelaAnt, g_yTelaAnt;

	public string tit;
	public int x, y, w, h;
	protected TextAnchor _ancora;
	public CustomStyle customStyle;
	public ItensInteracaoEnum _mouseItem;

	public Win(int x, int y, int w, int h, string tit, TextAnchor ancora)
	{
		this.x = x;
		this.y = y;
		this.w = w;
		this.h = h;
		this.tit = tit;
		_ancora = ancora;
		customStyle = CustomStyle.Padrao;
		_mouseItem = ItensInteracaoEnum.NADA;
	}

	/// <summary>
	/// The window's rect on the screen: x and y are offsets from the side and edge the anchor names,
	/// so x 0 with a Center anchor centres the window across the screen.
	/// </summary>
	public Rect Rc
	{
		get
		{
			int col = (int)_ancora % 3, lin = (int)_ancora / 3;
			float rx = col == 0 ? x : col == 1 ? (Screen.width - w) / 2 + x : Screen.width - w - x;
			float ry = lin == 0 ? y : lin == 1 ? (Screen.height - h) / 2 + y : Screen.height - h - y;
			return new Rect(rx, ry, w, h);
		}
	}

	public virtual void Show()
	{
		_mouseItem = ItensInteracaoEnum.NADA;
	}

	public virtual void Draw()
	{
		GUI.Box(Rc, tit, customStyle == CustomStyle.Padrao ? GUI.skin.box : GUI.skin.customStyles[(int)customStyle]);
	}

	public virtual void Update()
	{
	}

	public virtual void AtualizaRect()
	{
	}

	public virtual ItensInteracaoEnum CalcMouseItem()
	{
		g_mouseOverGui = Rc.Contains(new Vector2(Input.mousePosition.x, g_mouseY));
		return ItensInteracaoEnum.NADA;
	}
}
