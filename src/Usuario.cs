using System;
using System.IO;
using LitJson;
using UnityEngine;

/// <summary>
/// A learner or the teacher, kept in one file per user, &lt;pastaDados&gt;/&lt;email&gt;.dat: the user as JSON
/// packed by Zipper.
/// </summary>
public class Usuario : IComparable<Usuario>
{
	/// <summary>Column the lists sort by: 0 the name, j the mark of task j.</summary>
	public static int sortCol = 0;
	public static bool sortAsc = true;

	public string email, nome, senha;
	public bool marcado;
	public bool msgDica, msgAviso;
	public Ckt[] vetCkts;

	public static string pastaDados
	{
		get { return Application.dataPath + "/dados/"; }
	}

	public Usuario()
	{
		vetCkts = new Ckt[WinCkt.vetLbCkt.Length];
	}

	public Usuario(string email, string nome, string senha, bool msgDica, bool msgAviso)
		: this()
	{
		this.email = email;
		this.nome = nome;
		this.senha = senha;
		this.msgDica = msgDica;
		this.msgAviso = msgAviso;
	}

	public int CompareTo(Usuario outro)
	{
		int n = sortCol == 0 ? string.Compare(nome, outro.nome, StringComparison.CurrentCultureIgnoreCase) : Nota(sortCol).CompareTo(outro.Nota(sortCol));
		return sortAsc ? n : -n;
	}

	/// <summary>The mark of task j: -2 when it was never saved, -1 saved and not graded.</summary>
	protected float Nota(int j)
	{
		return vetCkts[j] == null ? -2 : vetCkts[j].nota;
	}

	/// <summary>The user kept in that file, or null for a file that can't be read as a user.</summary>
	public static Usuario LoadArq(string path)
	{
		// LitJson writes and reads public static fields too: the lists' sort stays as it is.
		int col = sortCol;
		bool asc = sortAsc;
		Usuario user;
		try
		{
			user = JsonMapper.ToObject<Usuario>(Zipper.UnzipString(File.ReadAllText(path)));
		}
		catch (Exception)
		{
			user = null;
		}
		sortCol = col;
		sortAsc = asc;
		return user;
	}

	public static Usuario LoadArqByEmail(string email)
	{
		return TemArq(email) ? LoadArq(Arq(email)) : null;
	}

	public static bool TemArq(string email)
	{
		return File.Exists(Arq(email));
	}

	public static void DelArqByEmail(string email)
	{
		File.Delete(Arq(email));
	}

	static string Arq(string email)
	{
		return pastaDados + email + ".dat";
	}

	public void SaveArq(string path = "")
	{
		if (path == string.Empty)
		{
			Directory.CreateDirectory(pastaDados);
			path = Arq(email);
		}
		File.WriteAllText(path, Zipper.ZipString(JsonMapper.ToJson(this)));
	}

	public void ExportArq(string folder)
	{
		SaveArq(Path.Combine(folder, email + ".dat"));
	}

	/// <summary>Takes the tasks and settings of an imported copy; the local login data stay.</summary>
	public void FromUsuario(Usuario user)
	{
		nome = user.nome;
		msgDica = user.msgDica;
		msgAviso = user.msgAviso;
		vetCkts = user.vetCkts;
	}
}
