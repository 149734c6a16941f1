using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The tips, warnings and alerts drawn over the bench, each for a few seconds. The user's Mensajes
/// switches turn tips (msgDica) and warnings (msgAviso) off; alerts always show.
/// </summary>
public class Msg : MonoBehaviour
{
	protected const float c_duracao = 6f;
	protected const int c_maxMsgs = 4;

	public bool mostrouMsgRemoverModulo, mostrouMsgMenuComponentes, mostrouMsgCameraControles;

	protected List<TipoMsgEnum> _vetTipo = new List<TipoMsgEnum>();
	protected List<string> _vetMsg = new List<string>();
	protected List<float> _vetTempo = new List<float>();

	public void Initialize()
	{
		_vetTipo.Clear();
		_vetMsg.Clear();
		_vetTempo.Clear();
		mostrouMsgRemoverModulo = mostrouMsgMenuComponentes = mostrouMsgCameraControles = false;
	}

	public void AddMsg(TipoMsgEnum tipo, string msg)
	{
		Usuario user = ((WinLogin)Win.g_res.vetWin[(int)WinEnum.Login]).user;
		if (user != null && (tipo == TipoMsgEnum.Dica && !user.msgDica || tipo == TipoMsgEnum.Aviso && !user.msgAviso))
			return;
		_vetTipo.Add(tipo);
		_vetMsg.Add(msg);
		_vetTempo.Add(c_duracao);
	}

	/// <summary>Counts the messages' time down and drops the expired ones.</summary>
	public void ManualUpdate()
	{
		for (int i = _vetTempo.Count - 1; i >= 0; i--)
		{
			_vetTempo[i] -= Time.deltaTime;
			if (_vetTempo[i] <= 0)
			{
				_vetTipo.RemoveAt(i);
				_vetMsg.RemoveAt(i);
				_vetTempo.RemoveAt(i);
			}
		}
	}

	/// <summary>The newest messages, stacked down the right side below the top bar.</summary>
	public void Draw()
	{
		float y = 105;
		for (int i = Mathf.Max(0, _vetMsg.Count - c_maxMsgs); i < _vetMsg.Count; i++)
		{
			CustomStyle estilo = _vetTipo[i] == TipoMsgEnum.Alerta ? CustomStyle.BalaoAlerta : _vetTipo[i] == TipoMsgEnum.Dica ? CustomStyle.BalaoDica : CustomStyle.BalaoAviso;
			TexEnum ico = _vetTipo[i] == TipoMsgEnum.Alerta ? TexEnum.MsgAlerta : _vetTipo[i] == TipoMsgEnum.Dica ? TexEnum.MsgDica : TexEnum.MsgAviso;
			float h = Mathf.Max(40, GUI.skin.customStyles[(int)estilo].CalcHeight(new GUIContent(_vetMsg[i]), 300) + 16);
			Rect r = new Rect(Screen.width - 360, y, 350, h);
			GUI.Box(r, _vetMsg[i], GUI.skin.customStyles[(int)estilo]);
			GUI.DrawTexture(new Rect(r.x + 4, r.y + 4, 32, 32), Win.g_res.vetTex[(int)ico]);
			y += h + 5;
		}
	}
}
