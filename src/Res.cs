using System;
using UnityEngine;

/// <summary>
/// The program's resources, on the object "Objs" that lives through every scene: the art (blank
/// placeholders named after their enum values, since no art ships), the GUI skin, the module models,
/// the protection and the windows in WinEnum order.
/// </summary>
public class Res : MonoBehaviour
{
	public Win[] vetWin;
	public WinEnum winVisibleOld = WinEnum.Nada;
	protected WinEnum _winVisible = WinEnum.Nada;

	public LevelMain levelMain;
	public Protecao protecao;
	public GUISkin guiSkin;

	public Texture2D[] vetTex, vetCursores, vetIcoModels, vetImgCkt;
	public AudioClip[] vetSons, vetTutSnd;
	public GameObject[] vetModels;
	public GameObject _lampadaTeste;
	protected Material _matUI;

	/// <summary>Terminals of each module's model, by ModuloEnum: as many as its class names in vetNomeBornes.</summary>
	public static readonly int[] vetQtdBornes = { 0, 20, 7, 7, 13, 7, 18, 6, 10, 2, 10, 16, 16, 26, 6, 5, 5, 4, 12, 5, 4, 3 };

	/// <summary>The window on screen; opening one keeps the one it replaces in winVisibleOld and calls its Show.</summary>
	public WinEnum WinVisible
	{
		get { return _winVisible; }
		set
		{
			winVisibleOld = _winVisible;
			_winVisible = value;
			if (value != WinEnum.Nada)
				vetWin[(int)value].Show();
		}
	}

	public void Awake()
	{
		vetTex = Texturas(Enum.GetNames(typeof(TexEnum)));
		vetCursores = Texturas(Enum.GetNames(typeof(CursorEnum)));
		vetIcoModels = Texturas(Array.FindAll(Enum.GetNames(typeof(ModuloEnum)), n => n != "NADA"));
		string[] nomesCkt = new string[WinCkt.vetLbCkt.Length];
		for (int i = 0; i < nomesCkt.Length; i++) nomesCkt[i] = "circuito" + i;
		vetImgCkt = Texturas(nomesCkt);
		vetSons = Sons(Enum.GetNames(typeof(SomEnum)));
		vetTutSnd = Sons(Enum.GetNames(typeof(TutPassos)));

		guiSkin = Skin();
		_matUI = new Material();
		protecao = new Protecao();

		vetModels = new GameObject[vetIcoModels.Length];
		for (int i = 0; i < vetModels.Length; i++)
			vetModels[i] = Modelo((ModuloEnum)i);
		_lampadaTeste = new GameObject("lampadaTeste");
		new GameObject("pino_0").transform.parent = _lampadaTeste.transform;
		new GameObject("pino_1").transform.parent = _lampadaTeste.transform;
		DontDestroyOnLoad(_lampadaTeste);
	}

	public void Start()
	{
		// Import and export are one window, in the mode WinVisible names.
		WinImportarExportar winImpExp = new WinImportarExportar();
		vetWin = new Win[] { new WinLogin(), winImpExp, winImpExp, new WinCriarLogin(),
			new WinEditarLogin(), new WinCkt(), new WinComponentes(), new WinOpcoes(), new WinStatusUsuarios(), new WinStatusUsuario(),
			new WinCreditos() };
		WinVisible = WinEnum.Login;
	}

	/// <summary>Sets the material the GL lines are drawn with.</summary>
	public void aplicaMatUI()
	{
		_matUI.SetPass(0);
	}

	static Texture2D[] Texturas(string[] nomes)
	{
		Texture2D[] vet = new Texture2D[nomes.Length];
		for (int i = 0; i < nomes.Length; i++)
			vet[i] = new Texture2D(32, 32) { name = nomes[i] };
		return vet;
	}

	static AudioClip[] Sons(string[] nomes)
	{
		AudioClip[] vet = new AudioClip[nomes.Length];
		for (int i = 0; i < nomes.Length; i++)
			vet[i] = new AudioClip { name = nomes[i] };
		return vet;
	}

	/// <summary>One style per CustomStyle value, in the enum's order.</summary>
	static GUISkin Skin()
	{
		GUISkin skin = new GUISkin();
		string[] nomes = Enum.GetNames(typeof(CustomStyle));
		skin.customStyles = new GUIStyle[nomes.Length - 1];
		foreach (string n in nomes)
		{
			int i = (int)Enum.Parse(typeof(CustomStyle), n);
			if (i >= 0) skin.customStyles[i] = new GUIStyle { name = n };
		}
		return skin;
	}

	/// <summary>
	/// A placeholder model: a collider, a child "bases" with one terminal "base_i" per terminal, the
	/// parts its class looks up (the controls clicked on it, the motor's rotor), and the selection
	/// outline's renderer.
	/// </summary>
	static GameObject Modelo(ModuloEnum modulo)
	{
		GameObject obj = new GameObject(modulo.ToString());
		DontDestroyOnLoad(obj);
		if (modulo == ModuloEnum.FIO)
		{
			obj.tag = "Fio";
			return obj;
		}
		obj.tag = "Modulo";
		obj.layer = LayerMask.NameToLayer("Modulo");
		obj.AddComponent<Collider>();
		GameObject bases = Filho(obj, "bases");
		for (int i = 0; i < vetQtdBornes[(int)modulo]; i++)
		{
			GameObject b = Filho(bases, "base_" + i);
			b.tag = "Base";
			b.layer = obj.layer;
			b.AddComponent<Collider>();
			b.AddComponent<Renderer>();
		}
		Filho(obj, "selecao").AddComponent<Renderer>().enabled = false;
		foreach (string nome in Controles(modulo))
		{
			GameObject controle = Filho(obj, nome);
			controle.layer = obj.layer;
			controle.AddComponent<Collider>();
		}
		if (modulo >= ModuloEnum.MOTOR_MONOFASICO && modulo <= ModuloEnum.MOTOR_DAHLANDER)
			Filho(Filho(obj, "ModeloPecas"), "motor_rotacao");
		return obj;
	}

	/// <summary>The parts of a module that a click works in execution mode.</summary>
	static string[] Controles(ModuloEnum modulo)
	{
		switch (modulo)
		{
			case ModuloEnum.ALIMENTACAO: return new string[] { "chave" };
			case ModuloEnum.BOTAO_EMERGENCIA: return new string[] { "botao" };
			case ModuloEnum.SINALEIROS_BOTOES: return new string[] { "botao_verde", "botao_vermelho" };
			case ModuloEnum.DISJUNTOR_TRIPOLAR:
			case ModuloEnum.DISJUNTOR_MOTOR:
			case ModuloEnum.DISJUNTOR_MONOPOLAR: return new string[] { "alavanca" };
			case ModuloEnum.CONTATOR_TEMPORIZADOR:
			case ModuloEnum.TEMPORIZADOR_ESTRELA_TRIANGULO:
			case ModuloEnum.TEMPORIZADOR_ONDELAY:
			case ModuloEnum.TEMPORIZADOR_OFFDELAY: return new string[] { "ajuste" };
			case ModuloEnum.FIM_CURSO: return new string[] { "rolete" };
			case ModuloEnum.SENSOR_INDUTIVO: return new string[] { "alvo" };
			default: return new string[0];
		}
	}

	static GameObject Filho(GameObject pai, string nome)
	{
		GameObject g = new GameObject(nome);
		g.transform.SetParent(pai.transform, false);
		return g;
	}
}
