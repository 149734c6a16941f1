using UnityEngine;

/// <summary>The tips, warnings and alerts drawn over the bench.</summary>
public class Msg : MonoBehaviour
{
	public bool mostrouMsgRemoverModulo, mostrouMsgMenuComponentes, mostrouMsgCameraControles;

	public void Initialize()
	{
	}

	public void ManualUpdate()
	{
	}

	public void Draw()
	{
	}

	public void AddMsg(TipoMsgEnum tipo, string msg)
	{
	}
}
