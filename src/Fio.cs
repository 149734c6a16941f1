using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A banana-plug lead joining two module terminals. Its root holds one pin per end, "pin"+id (tag
/// "Fio", layer "Fio"), each with a terminal child "base_k" (tag "Base", layer "Fio") that further
/// leads can be plugged on top of, stacking a tower.
/// </summary>
public class Fio : ModuloBase
{
	public static Fio g_fio;
	public static List<Fio> g_vetFio = new List<Fio>();
	public static bool g_instalandoFio;

	protected const float c_alturaPino = 0.1f;

	/// <summary>The module at each end.</summary>
	public List<ModuloBase> vetModulo = new List<ModuloBase>();
	/// <summary>The terminal index at each end.</summary>
	public List<int> VetIdBornes = new List<int>();
	public List<GameObject> VetPinosBanana = new List<GameObject>();
	/// <summary>The module terminal each end is plugged into.</summary>
	public List<GameObject> VetBases = new List<GameObject>();
	/// <summary>Every lead on the terminal of end torreBaseId, this one included.</summary>
	public List<Fio> VetTorreFios = new List<Fio>();
	public bool mostraBorneLabel;
	public int torreBaseId;

	/// <summary>Saved leads come back from their ends: module id and terminal of each.</summary>
	protected override void Inicializa(int id, ModuloEnum categoria, bool preDefinida, List<float> parametrosEspecificos)
	{
		base.Inicializa(id, categoria, preDefinida, parametrosEspecificos);
		gameObject.layer = LayerMask.NameToLayer("Fio");
		if (parametrosEspecificos != null)
			for (int i = 0; i + 1 < parametrosEspecificos.Count; i += 2)
				AdicionaPinosBanana(Funcoes.AchaPeca((int)parametrosEspecificos[i]).transform.Find("bases/base_" + (int)parametrosEspecificos[i + 1]).gameObject);
	}

	public override List<float> GetParametrosEspecificos()
	{
		List<float> vet = new List<float>();
		for (int i = 0; i < vetModulo.Count; i++)
		{
			vet.Add(vetModulo[i].Id);
			vet.Add(VetIdBornes[i]);
		}
		return vet;
	}

	/// <summary>
	/// Plugs the next end on a module terminal, or on the top of a lead already plugged there; true
	/// when that end is the second and the lead joins both modules. The second end is refused on the
	/// first end's own terminal.
	/// </summary>
	public bool AdicionaPinosBanana(GameObject borne)
	{
		if (borne.layer == LayerMask.NameToLayer("Fio"))
			borne = Funcoes.AchaBaseModuloConectado(borne);
		ModuloBase modulo = Funcoes.AchaBasePai(borne);
		int idBorne = int.Parse(borne.name.Substring(5));
		if (vetModulo.Count == 1 && vetModulo[0] == modulo && VetIdBornes[0] == idBorne)
			return false;

		int k = vetModulo.Count;
		GameObject pino = new GameObject("pin" + Id);
		pino.tag = "Fio";
		pino.layer = gameObject.layer;
		pino.AddComponent<Collider>();
		pino.transform.SetParent(transform, false);
		pino.transform.position = borne.transform.position + Vector3.up * c_alturaPino * (modulo.vetFios[idBorne].Count + 1);
		GameObject pinoBase = new GameObject("base_" + k);
		pinoBase.tag = "Base";
		pinoBase.layer = gameObject.layer;
		pinoBase.AddComponent<Collider>();
		pinoBase.AddComponent<Renderer>();
		pinoBase.transform.SetParent(pino.transform, false);

		vetModulo.Add(modulo);
		VetIdBornes.Add(idBorne);
		VetBases.Add(borne);
		VetPinosBanana.Add(pino);
		if (vetModulo.Count < 2)
			return false;

		for (int i = 0; i < 2; i++)
			vetModulo[i].vetFios[VetIdBornes[i]].Add(this);
		// A tower stands where more than one lead shares a terminal; each of its leads knows it.
		torreBaseId = 0;
		VetTorreFios = vetModulo[0].vetFios[VetIdBornes[0]];
		for (int i = 0; i < 2; i++)
		{
			List<Fio> torre = vetModulo[i].vetFios[VetIdBornes[i]];
			if (torre.Count > 1)
				foreach (Fio f in torre)
				{
					f.VetTorreFios = torre;
					f.torreBaseId = f.vetModulo[0] == vetModulo[i] && f.VetIdBornes[0] == VetIdBornes[i] ? 0 : 1;
				}
		}
		UpdateChildren();
		return true;
	}

	/// <summary>Unplugs the lead from its modules and takes it off the bench.</summary>
	public void RemoveFio()
	{
		for (int i = 0; i < vetModulo.Count && VetPinosBanana.Count == 2; i++)
			if (vetModulo[i])
				vetModulo[i].vetFios[VetIdBornes[i]].Remove(this);
		mostraBorneLabel = false;
		Destroy(gameObject);
	}

	/// <summary>Shows or hides the names of this lead's two terminals; showing them selects it in the tutorial.</summary>
	public void MostraConexoes(bool mostra)
	{
		mostraBorneLabel = mostra;
		if (mostra && LevelMain.tutPasso == TutPassos.SelecionaPino)
			LevelMain.SetTutPasso(LevelMain.tutPasso + 1);
	}

	/// <summary>Shows or hides the terminals of every lead of this lead's tower.</summary>
	public void MostraConexoesTorre(bool mostra)
	{
		foreach (Fio f in VetTorreFios)
			f.mostraBorneLabel = mostra;
		mostraBorneLabel = mostra;
	}

	public void OnGUI()
	{
		if (!mostraBorneLabel || VetPinosBanana.Count < 2)
			return;
		for (int i = 0; i < 2; i++)
		{
			Vector3 p = Camera.main.WorldToScreenPoint(VetPinosBanana[i].transform.position);
			GUI.Label(new Rect(p.x, Screen.height - p.y - 20, 60, 20), vetModulo[i].vetNomeBornes[VetIdBornes[i]], GUI.skin.customStyles[(int)CustomStyle.LabelHint]);
		}
	}
}
