/*
 * A file browser that imports user records from disk or exports the chosen users' records to a
 * selected folder. ArqInfo is one listing entry, split into name and extension. Its ordering puts
 * ".." first, then folders, then files, using static sort settings shared by every instance.
 * Setting Drive or Pasta rebuilds _arqs through refreshConteudo; an IO failure restores the old
 * location and sets a message. Draw shows the drive column, the scrollable list, and import or
 * export controls depending on g_res.WinVisible. Show reads vetUsers for the export title.
 */
using System.IO;
using System.Collections.Generic;
using UnityEngine;

public class ArqInfo: System.IComparable<ArqInfo>
{
	// nome: isento de extensão (se esta existir)
	public string nome, ext;
	public bool ehArq;
	public bool selec;
	/// <summary>
	/// 0 sorts files by full name and 1 by extension; any other value leaves files tied.
	/// </summary>
	public static int sortCol;
	static public bool sortAsc = true;

	public ArqInfo(string nome, bool ehArq)
	{
		// Example: the file "a.b.dat" gives nome "a.b" and ext "dat". Folders keep their whole
		// name, dots included.
		int p = nome.LastIndexOf('.');
		if (!ehArq || p < 0)
		{
			this.nome = nome;
			ext = "";
		}
		else
		{
			this.nome = nome.Substring(0, p);
			ext = nome.Substring(p + 1);
		}
		this.ehArq = ehArq;
		selec = false;
	}

	public string getFullName()
	{
		// A file with no dot gets back its name without a trailing dot.
		return nome + ((ehArq && ext != "") ? "." + ext : "");
	}

	public int CompareTo(ArqInfo o)
	{
		int n = 0;
		// ".." sorts ahead of everything, and folders come before files no matter which column is
		// chosen. Folders compare only by name.
		if (!o.ehArq && (ehArq || o.nome == "..")) return 1;
		else if (!ehArq && (o.ehArq || nome == "..")) return -1;
		else if (!ehArq && !o.ehArq) n = nome.CompareTo(o.nome);
		else if (sortCol == 0)
		{
			n = getFullName().CompareTo(o.getFullName());
		}
		else if (sortCol == 1)
		{
			n = ext.CompareTo(o.ext);
		}
		// Descending order flips only n. The folder-before-file returns above are unaffected.
		if (n != 0 && !sortAsc) n *= -1;
		return n;
	}
}

public class WinImportarExportar: Win
{
	protected char _drive;
	protected string _pasta; // caminho sempre termina com /
	protected string _msg;
	protected char[] _drives;
	protected List<ArqInfo> _arqs;
	/// <summary>
	/// Number of visible rows, recomputed in each Draw from the window height.
	/// </summary>
	protected int numItens;
	protected bool todosArq = true;
	protected int driveScrollTop, arqScrollTop;
	/// <summary>
	/// Wheel deltas add up here until a whole step of 1 is reached.
	/// </summary>
	protected float scrollAcum;
	public List<Usuario> vetUsers;

	public WinImportarExportar()
		: base(0, 150, 730, 500, "", TextAnchor.UpperCenter)
	{
		// ' ' matches no drive, so refreshDrives below moves to the first drive and loads its
		// listing.
		_drive = ' ';
		_pasta = _msg = "";
		_drives = null;
		_arqs = new List<ArqInfo>();
		numItens = 11;
		driveScrollTop = arqScrollTop = 0;
		vetUsers = new List<Usuario>();

		refreshDrives();
	}

	/// <summary>
	/// Example: drive 'C' with _pasta "docs/" gives "C:/docs/".
	/// </summary>
	public string GetFullPath()
	{
		return _drive + ":/" + _pasta;
	}

	public char Drive
	{
		get
		{
			return _drive;
		}

		set
		{
			char oldDrive = _drive;
			string oldPasta = _pasta;
			// Pasta handles its own access and not-found errors. This catch restores both fields
			// for any other IOException, such as a drive that cannot be read.
			try
			{
				_drive = value;
				Pasta = "";
				_msg = "";
			}
			catch (IOException)
			{
				_drive = oldDrive;
				_pasta = oldPasta;
				_msg = "Erro ao acessar o drive " + value;
			}
		}
	}

	public string Pasta
	{
		get
		{
			return _pasta;
		}

		set
		{
			string oldPasta = _pasta;
			try
			{
				// "" goes to the root, ".." removes the last folder, and anything else is appended
				// as a subfolder. Example: "a/b/" with ".." searches for '/' from index 2, finds
				// index 1, and keeps "a/"; "a/" finds no '/' from index 0, so the search gives -1
				// and the result is "".
				if (value == "")
				{
					_pasta = "";
				}
				else if (value == "..")
				{
					_pasta = _pasta.Substring(0, _pasta.LastIndexOf('/', _pasta.Length - 2) + 1);
				}
				else
				{
					_pasta += value + "/";
				}
				// refreshConteudo calls GetDirectories before clearing _arqs, so an unreadable
				// folder leaves the previous listing in place.
				refreshConteudo();
				_msg = "";
			}
			catch (System.UnauthorizedAccessException)
			{
				_pasta = oldPasta;
				_msg = "Acesso a carpetas " + value + " no autorizado";
			}
			catch (DirectoryNotFoundException)
			{
				_pasta = oldPasta;
				_msg = "Carpeta no encontrada\n";
			}
		}
	}

	public override void Update()
	{
		_mouseItem = CalcMouseItem();
	}

	public override ItensInteracaoEnum CalcMouseItem()
	{
		Rect r = Rc;

		g_mouseOverGui = r.Contains(new Vector2(Input.mousePosition.x, g_mouseY));
		if (g_mouseOverGui)
		{
			LevelMain.g_hint = "";
		}
		return ItensInteracaoEnum.NADA;
	}

	public override void Show()
	{
		if (g_res.WinVisible == WinEnum.Importar)
		{
			tit = "Importar Archivos";
		}
		else
		{
			// One user gets a singular title with their name; otherwise the title shows the count.
			tit = "Exportar Archivo" + ((vetUsers.Count == 1) ? " usuario " + vetUsers[0].nome : "s del " + vetUsers.Count + " usuarios");
		}
	}

	public override void Draw()
	{
		base.Draw();
		int i;
		GUIStyle st = GUI.skin.customStyles[(int)CustomStyle.TextFieldDialogo];
		Vector2 mousePos = new Vector2(Input.mousePosition.x, g_mouseY);
		Rect arqRect;
		Rect r = Rc;

		// caminho
		GUI.Box(new Rect(r.x + 30, r.y + 42, r.width - 60, 2), "", GUI.skin.customStyles[(int)CustomStyle.BoxEscuroRectSemBorda]);
		GUI.TextField(new Rect(r.x + 30, r.y + 47, r.width - 60, 22), _pasta, st);

		// Example: a height of 500 gives (500 - 165) / 25 = 13.4, floored to 13 rows.
		numItens = Mathf.FloorToInt((r.height - 165) / 25);
		GUI.skin.label.fontStyle = FontStyle.Bold;
		GUI.skin.label.alignment = TextAnchor.MiddleLeft;
		GUI.skin.label.fontSize = 14;
		GUI.Label(new Rect(r.x + 33, r.y + 69, 62, 23), "DRIVE");
		// Clicking the current column's header reverses the order; clicking the other header
		// switches to it in ascending order.
		if (GUI.Button(new Rect(r.x + 92, r.y + 69, r.width - 203, 23), "NOME", GUI.skin.label)) // ordena por nome
		{
			if (ArqInfo.sortCol != 0)
			{
				ArqInfo.sortCol = 0;
				ArqInfo.sortAsc = true;
			}
			else
			{
				ArqInfo.sortAsc = !ArqInfo.sortAsc;
			}
			_arqs.Sort();
		}
		if (GUI.Button(new Rect(r.x + r.width - 110, r.y + 69, 80, 23), "EXTENSÃO", GUI.skin.label)) // ordena por extensão
		{
			if (ArqInfo.sortCol != 1)
			{
				ArqInfo.sortCol = 1;
				ArqInfo.sortAsc = true;
			}
			else
			{
				ArqInfo.sortAsc = !ArqInfo.sortAsc;
			}
			_arqs.Sort();
		}
		GUI.skin.label.fontStyle = FontStyle.Normal;

		GUI.Box(new Rect(r.x + 29, r.y + 94, 54, 25 * numItens), "", st);

		// These shared styles are left-aligned only for the list rows and are reset after the
		// list.
		GUI.skin.customStyles[(int)CustomStyle.BtTransp].alignment = TextAnchor.MiddleLeft;
		GUI.skin.customStyles[(int)CustomStyle.BtClaroRectSemBorda].alignment = TextAnchor.MiddleLeft;
		GUI.skin.customStyles[(int)CustomStyle.BtClaroRectSemBorda].fontStyle = FontStyle.Normal;
		if (_drives.Length <= numItens)
		{
			driveScrollTop = 0;
		}
		else
		{
			// With size 1 and range 0 to count - numItens + 1, the top index runs from 0 to count
			// - numItens. Example: 15 drives and 13 rows give a maximum of 2.
			driveScrollTop = (int)GUI.VerticalScrollbar(new Rect(r.x + 68, r.y + 94, 17, 25 * numItens), (float)driveScrollTop, 1.0f, 0f, (float)(_drives.Length - numItens + 1));
		}
		for (i = 0; i < numItens; i++)
		{
			if (i + driveScrollTop >= _drives.Length)
			{
				break;
			}
			if (GUI.Button(new Rect(r.x + 30, r.y + 94 + 25 * i, 37, 22), _drives[i + driveScrollTop] + ":\\", GUI.skin.customStyles[(int)((_drive == _drives[i + driveScrollTop]) ? CustomStyle.BtClaroRectSemBorda : CustomStyle.BtTransp)]))
			{
				Drive = _drives[i + driveScrollTop];
			}
		}

		arqRect = new Rect(r.x + 88, r.y + 94, r.width - 118, 25 * numItens);
		GUI.Box(arqRect, "", st);
		if (_arqs.Count <= numItens)
		{
			arqScrollTop = 0;
		}
		else
		{
			// manipula wheel da scrollbar
			if (arqRect.Contains(mousePos))
			{
				// A negative wheel delta moves down a row, clamped so the last page stays full.
				scrollAcum += Input.GetAxis("Mouse ScrollWheel");
				if (scrollAcum <= -1.0f) // mousewheel para baixo
				{
					scrollAcum++;
					arqScrollTop++;
					if (arqScrollTop > _arqs.Count - numItens)
					{
						arqScrollTop = _arqs.Count - numItens;
					}
				}
				else if (scrollAcum >= 1.0f) // mousewheel para cima
				{
					scrollAcum--;
					arqScrollTop--;
					if (arqScrollTop < 0)
					{
						arqScrollTop = 0;
					}
				}
			}
			// Drawn after the wheel step so the bar shows the wheel position and a drag can still
			// override it.
			arqScrollTop = (int)GUI.VerticalScrollbar(new Rect(r.x + r.width - 45, r.y + 94, 17, 25 * numItens), (float)arqScrollTop, 1.0f, 0f, (float)(_arqs.Count - numItens + 1));
		}
		for (i = 0; i < numItens; i++)
		{
			if (i + arqScrollTop >= _arqs.Count)
			{
				break;
			}
			// se estiver exportando jogos, desabilita pastas
			if (Win.g_res.WinVisible == WinEnum.Importar || (Win.g_res.WinVisible == WinEnum.Exportar && !_arqs[i + arqScrollTop].ehArq))
			{
				st = GUI.skin.customStyles[(int)((_arqs[i + arqScrollTop].selec) ? CustomStyle.BtClaroRectSemBorda : CustomStyle.BtTransp)];
				if (GUI.Button(new Rect(r.x + 89, r.y + 94 + 25 * i, r.width - 199, 22), new GUIContent(" " + _arqs[i + arqScrollTop].nome, Win.g_res.vetTex[_arqs[i + arqScrollTop].ehArq ? (int)TexEnum.Arq : (int)TexEnum.Pasta]), st) ||
					GUI.Button(new Rect(r.x + r.width - 110, r.y + 94 + 25 * i, 65, 22), _arqs[i + arqScrollTop].ext, st))
				{
					// A folder click navigates and rebuilds _arqs; a file click toggles its
					// selection.
					if (!_arqs[i + arqScrollTop].ehArq)
					{
						Pasta = _arqs[i + arqScrollTop].nome;
					}
					else
					{
						_arqs[i + arqScrollTop].selec = !_arqs[i + arqScrollTop].selec;
					}
				}
			}
		}

		GUI.skin.customStyles[(int)CustomStyle.BtTransp].alignment = TextAnchor.MiddleCenter;
		GUI.skin.customStyles[(int)CustomStyle.BtClaroRectSemBorda].alignment = TextAnchor.MiddleCenter;
		GUI.skin.customStyles[(int)CustomStyle.BtClaroRectSemBorda].fontStyle = FontStyle.Bold;

		GUI.Label(new Rect(r.x + 30, r.y + r.height - 85, r.width - 60, 40), _msg);
		if (GUI.Button(new Rect(r.x + r.width - 98, r.y + 10, 68, 25), "voltar", GUI.skin.customStyles[(int)CustomStyle.BtClaroRectSemBorda]))
		{
			_msg = "";
			Win.g_res.WinVisible = (Win.g_res.winVisibleOld == WinEnum.StatusUsuarios || Win.g_res.winVisibleOld == WinEnum.StatusUsuario || Win.g_res.winVisibleOld == WinEnum.Login) ? Win.g_res.winVisibleOld : WinEnum.Nada;
		}

		if (Win.g_res.WinVisible == WinEnum.Importar)
		{
			if (GUI.Button(new Rect(r.x + 30, r.y + r.height - 45, 85, 25), "importar"))// importa arquivos selecionados
			{
				// Files that fail to load stay selected and are not counted. Successful ones are
				// cleared from the selection and counted in k.
				i = 0;
				int k = 0;
				for (; i < _arqs.Count; i++)
				{
					if (!_arqs[i].selec)
					{
						continue;
					}
					Usuario userArq = Usuario.LoadArq(GetFullPath() + _arqs[i].nome + "." + _arqs[i].ext);
					if (userArq != null)
					{
						Usuario user = Usuario.LoadArqByEmail(userArq.email);
						if (user == null)
						{
							// No local record has this address, so the loaded record is saved as a
							// new one.
							userArq.SaveArq();
						}
						else
						{
							// atualiza arq existente, mantem dados de acesso local
							user.FromUsuario(userArq);
							user.SaveArq();
							// If the import matches the logged-in user, the in-memory copy is also
							// refreshed.
							if (((WinLogin)g_res.vetWin[(int)WinEnum.Login]).user != null && (user.email == ((WinLogin)g_res.vetWin[(int)WinEnum.Login]).user.email))
							{
								((WinLogin)g_res.vetWin[(int)WinEnum.Login]).user.FromUsuario(user);
							}
						}
						_arqs[i].selec = false;
						k++;
					}
				}
				_msg = k + " arquivo" + ((k == 1) ? " importado" : "s importados");
			}

			if ((GUI.Toggle(new Rect(r.x + r.width - 308, r.y + r.height - 45, 115, 15), todosArq, "Todos arquivos") && !todosArq) ||
				(GUI.Toggle(new Rect(r.x + r.width - 185, r.y + r.height - 45, 155, 15), !todosArq, "Somente arquivos dat") && todosArq))
			{
				todosArq = !todosArq;
				refreshConteudo();
			}
		}
		else if (Win.g_res.WinVisible == WinEnum.Exportar)
		{
			if (GUI.Button(new Rect(r.x + 30, r.y + r.height - 45, 85, 25), "exportar"))// exporta arquivos
			{
				try
				{
					// The message is updated after each user, so after an access error it reflects
					// how many were written.
					for (i = 0; i < vetUsers.Count; i++)
					{
						vetUsers[i].ExportArq(GetFullPath());
						_msg = (i + 1) + " Arquivo" + ((i > 0)? "s exportados" : " exportado");
					}
					// Opens the destination folder through the system once every user has been
					// written.
					Application.OpenURL(GetFullPath());
				}
				catch (System.UnauthorizedAccessException)
				{
					_msg = "Elija otra carpeta, no tiene permiso para escribir en ella.";
				}
			}
		}
	}

	public void refreshDrives()
	{
		int i;
		bool achou = false;
		string[] d = Directory.GetLogicalDrives();
		List<char> c = new List<char>();

		for (i = 0; i < d.Length; i++)
		{
			// Only the first character of each drive string is kept as the drive letter.
			c.Add(d[i][0]);
			if (_drive == d[i][0])
			{
				achou = true;
			}
		}
		_drives = c.ToArray();
		// If the current drive is gone, the first drive is used. This relies on at least one
		// logical drive being listed.
		if (!achou) // se o drive atual nao mais existe, pula pro inicio
		{
			_drive = _drives[0];
			refreshConteudo();
		}
	}

	public void refreshConteudo()
	{
		int i, p;
		// Entry names are cut from the returned paths by removing this many leading characters, so
		// those paths must begin with exactly GetFullPath().
		int l = GetFullPath().Length;
		string[] d = Directory.GetDirectories(GetFullPath());
		_arqs.Clear();
		// ".." appears only below the drive root.
		if (_pasta != "")
		{
			_arqs.Add(new ArqInfo("..", false));
		}
		for (i = 0; i < d.Length; i++)
		{
			_arqs.Add(new ArqInfo(d[i].Substring(l), false));
		}
		d = Directory.GetFiles(GetFullPath());
		for (i = 0; i < d.Length; i++)
		{
			if (!todosArq && ((p = d[i].LastIndexOf('.')) < 0 || d[i].Substring(p + 1).ToLower() != "dat"))
			{
				continue;
			}
			_arqs.Add(new ArqInfo(d[i].Substring(l), true));
		}
		_arqs.Sort();
	}
}
