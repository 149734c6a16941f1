// Plays the Unity player's part: builds each scene's objects when it loads, runs frames, and turns
// the user's commands into pointer, click, key and typing input.
using System;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Jogador
{
	/// <summary>Starts the program: loads scene "levelIni" and runs until the login screen is drawn.</summary>
	public Jogador(string pastaDados)
	{
		Application.dataPath = pastaDados;
		Cena.Reiniciar();
		SceneManager.sceneLoaded -= MontarCena;
		SceneManager.sceneLoaded += MontarCena;
		Cena.CarregarAgora("levelIni");
		Quadros(3);
	}

	public bool Encerrou { get { return Cena.Encerrou; } }

	/// <summary>Builds just the objects the scripts look up in each scene.</summary>
	static void MontarCena(Scene cena, LoadSceneMode modo)
	{
		if (cena.name == "levelIni")
		{
			GameObject objs = new GameObject("Objs");
			objs.AddComponent<Res>();
			objs.AddComponent<Msg>();
			new GameObject("LevelIni").AddComponent<LevelIni>();
		}
		else if (cena.name == "level2D")
		{
			Camera();
			new GameObject("Level2D").AddComponent<Level2D>();
		}
		else if (cena.name == "levelMain")
		{
			Camera().AddComponent<CameraMoveSimple>();
			new GameObject("bancada_atras");
			for (int i = 1; i <= 5; i++)
			{
				GameObject pos = new GameObject("pos_modulos_" + i);
				pos.tag = "PosModulo";
				pos.layer = LayerMask.NameToLayer("Modulo");
				pos.AddComponent<Collider>();
				// The slots are rails across the bench, one below the other, from slot 1 where the
				// supply stands to slot 5 where the motor does.
				pos.transform.position = new Vector3(0, 0.8175f - (i - 1) * 0.5735f, -2.37f + (i - 1) * 0.477f);
			}
			new GameObject("LevelMain").AddComponent<LevelMain>();
		}
	}

	static GameObject Camera()
	{
		GameObject cam = new GameObject("Main Camera");
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		cam.AddComponent<AudioSource>();
		// In front of the bench, looking back at it.
		cam.transform.position = new Vector3(0, 1, 8);
		cam.transform.rotation = Quaternion.Euler(0, 180, 0);
		return cam;
	}

	public void Quadros(int n)
	{
		for (int i = 0; i < n && !Cena.Encerrou; i++)
			Cena.RodarQuadro();
	}

	static Vector2 Tela(Vector2 gui)
	{
		Input.mousePosition = new Vector3(gui.x, Screen.height - gui.y, 0);
		return gui;
	}

	/// <summary>
	/// The control the last frame drew with that text, texture name, control name, style name or kind,
	/// clickable ones first; "TEXT#N" takes the N-th of them.
	/// </summary>
	public static Controle Achar(string texto)
	{
		int n = 1, h = texto.LastIndexOf('#');
		if (h > 0 && int.TryParse(texto.Substring(h + 1), out n)) texto = texto.Substring(0, h);
		else n = 1;
		var achados = GUI.Desenhados.Where(c => c.Texto == texto || c.Imagem == texto || c.Nome == texto || c.Estilo == texto || c.Tipo == texto)
			.OrderBy(c => c.Tipo == "Label" || c.Tipo == "Box" || c.Tipo == "Texture").ToList();
		return n >= 1 && n <= achados.Count ? achados[n - 1] : null;
	}

	/// <summary>Moves the pointer over the control drawn with that text, off any 3D object; false when there is none.</summary>
	bool SobreControle(string texto)
	{
		Controle c = Achar(texto);
		if (c == null) return false;
		Physics.sobOPonteiro = null;
		Tela(c.Rect.center);
		Quadros(1);
		return true;
	}

	/// <summary>Runs one command line and returns what it prints.</summary>
	public string Executar(string linha)
	{
		linha = linha.Trim();
		int esp = linha.IndexOf(' ');
		string cmd = esp < 0 ? linha : linha.Substring(0, esp);
		string arg = esp < 0 ? string.Empty : linha.Substring(esp + 1);
		switch (cmd)
		{
			case "":
				return string.Empty;
			case "show":
				return Mostrar();
			case "click":
			{
				Controle c = Achar(arg);
				if (c == null) return "no control: " + arg + "\n";
				Physics.sobOPonteiro = null;
				// The pointer moves there first, as a hand does, then presses.
				Vector2 p = Tela(c.Rect.center);
				Quadros(1);
				Input.PressionarMouse(0);
				Quadros(1);
				GUI.Clicar(p);
				Input.SoltarMouse(0);
				// IMGUI lays a changed window out one frame late: two more frames let it settle.
				Quadros(3);
				return string.Empty;
			}
			case "type":
			{
				int e = arg.IndexOf(' ');
				GUI.Digitar(e < 0 ? arg : arg.Substring(0, e), e < 0 ? string.Empty : arg.Substring(e + 1));
				Quadros(2);
				return string.Empty;
			}
			case "key":
			{
				KeyCode k;
				if (arg.Equals("return", StringComparison.OrdinalIgnoreCase)) { Event.Teclar("return"); k = KeyCode.Return; }
				else if (!Enum.TryParse(arg, true, out k)) return "no key: " + arg + "\n";
				Input.Pressionar(k);
				Quadros(1);
				Input.Soltar(k);
				Quadros(2);
				return string.Empty;
			}
			case "point":
			{
				// "point PATH X": the point at x = X along the object.
				string[] partes = arg.Split(' ');
				GameObject g = GameObject.Find(partes[0]);
				if (!g) return "no object: " + partes[0] + "\n";
				Physics.sobOPonteiro = g.GetComponent<Collider>();
				Physics.pontoX = partes.Length > 1 ? float.Parse(partes[1], System.Globalization.CultureInfo.InvariantCulture) : (float?)null;
				Vector3 alvo = g.transform.position;
				if (Physics.pontoX.HasValue) alvo.x = Physics.pontoX.Value;
				// The pointer goes where the point shows on screen, kept on the bench between the
				// top bar and the bench controls.
				Vector3 p = UnityEngine.Camera.main.WorldToScreenPoint(alvo);
				Vector2 gui = new Vector2(p.x, Screen.height - p.y);
				bool naBancada = p.z > 0 && gui.x >= 0 && gui.x < Screen.width && gui.y > 100 && gui.y < Screen.height - 160;
				Tela(naBancada ? gui : new Vector2(Screen.width / 2, Screen.height / 2));
				Quadros(2);
				return string.Empty;
			}
			case "press":
			{
				if (arg != string.Empty && !SobreControle(arg)) return "no control: " + arg + "\n";
				Input.PressionarMouse(0);
				Quadros(2);
				return string.Empty;
			}
			case "release":
				Input.SoltarMouse(0);
				Quadros(2);
				return string.Empty;
			case "rclick":
				Input.PressionarMouse(1);
				Quadros(1);
				Input.SoltarMouse(1);
				Quadros(2);
				return string.Empty;
			case "wheel":
			{
				// "wheel N TEXT": over that control first. The wheel's axis holds for one frame.
				int e = arg.IndexOf(' ');
				if (e > 0 && !SobreControle(arg.Substring(e + 1))) return "no control: " + arg.Substring(e + 1) + "\n";
				Input.DefinirEixo("Mouse ScrollWheel", float.Parse(e > 0 ? arg.Substring(0, e) : arg, System.Globalization.CultureInfo.InvariantCulture));
				Quadros(3);
				return string.Empty;
			}
			case "frames":
				Quadros(int.Parse(arg));
				return string.Empty;
			case "quit":
				Application.Quit();
				return string.Empty;
			default:
				return "unknown command: " + cmd + "\n";
		}
	}

	/// <summary>What the last frame drew, and the messages since the last show.</summary>
	public string Mostrar()
	{
		StringBuilder sb = new StringBuilder("scene " + SceneManager.GetActiveScene().name + "\n");
		foreach (Controle c in GUI.Desenhados)
			if (c.Texto != string.Empty || !string.IsNullOrEmpty(c.Imagem) || !string.IsNullOrEmpty(c.Estilo) || c.Tipo != "Box" && c.Tipo != "Label")
				sb.Append("  ").Append(c).Append('\n');
		foreach (string m in Cena.Mensagens)
			sb.Append("message: ").Append(m).Append('\n');
		Cena.Mensagens.Clear();
		return sb.ToString();
	}
}
