using UnityEngine;

/// <summary>
/// The licence protection: asks the licence check once; a refusal leaves the program in DEMO, with
/// the limits the windows apply for it.
/// </summary>
public class Protecao
{
	protected StatusProtEnum _status;
	public TpCriptEnum tpCript = TpCriptEnum.Sim;

	public Protecao()
	{
		_status = Licenca.Verificar() ? StatusProtEnum.OK : StatusProtEnum.DEMO;
	}

	public StatusProtEnum Status
	{
		get { return _status; }
	}

	/// <summary>The notice shown in place of the windows when the protection has failed.</summary>
	public void Draw()
	{
		Rect r = new Rect((Screen.width - 400) / 2, 150, 400, 120);
		GUI.Box(r, "PROTECCIÓN", GUI.skin.customStyles[(int)CustomStyle.BoxClaroRoundBorda]);
		GUI.Label(new Rect(r.x + 30, r.y + 50, r.width - 60, 50), "No se encontró una licencia válida para este equipo.");
	}
}
