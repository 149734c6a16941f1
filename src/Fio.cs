using System.Collections.Generic;
using UnityEngine;

/// <summary>A banana-plug lead joining two module terminals.</summary>
public class Fio : ModuloBase
{
	public static Fio g_fio;
	public static List<Fio> g_vetFio = new List<Fio>();
	public static bool g_instalandoFio;

	public List<ModuloBase> vetModulo = new List<ModuloBase>();
	public List<int> VetIdBornes = new List<int>();
	public List<GameObject> VetPinosBanana = new List<GameObject>();
	public List<GameObject> VetBases = new List<GameObject>();
	public List<Fio> VetTorreFios = new List<Fio>();
	public bool mostraBorneLabel;
	public int torreBaseId;

	public void MostraConexoes(bool mostra)
	{
	}

	public void MostraConexoesTorre(bool mostra)
	{
	}

	public void RemoveFio()
	{
	}

	public bool AdicionaPinosBanana(GameObject borne)
	{
		return false;
	}
}
