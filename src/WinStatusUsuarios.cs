/*
 * Shows every user loaded from the data folder except one fixed email. Each row has a checkbox,
 * the user's name and one grade marker per circuit. Show must run first: it reloads the list
 * through Refresh and fetches the import/export window. Draw runs on every GUI pass and branches
 * on _opcao between the list view and a removal question. Clicking a name or a graded marker
 * passes the user and circuit id to the StatusUsuario window and makes that window visible.
 * Sorting goes through List.Sort and is steered by the static Usuario.sortCol and Usuario.sortAsc.
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic;
using LitJson;

public class WinStatusUsuarios:Win
{
	/// <summary>
	/// Rebuilt by Refresh. Each entry's marcado flag holds its checkbox state between frames and
	/// drives both export and removal.
	/// </summary>
	private List<Usuario> vetUsers;
	protected WinImportarExportar winImpExp;
	
	protected string pergunta;

	/// <summary>
	/// numItens is how many rows fit on screen, scrollTop is the index of the first visible user,
	/// and scrollAcum gathers wheel movement until it adds up to a whole row.
	/// </summary>
	protected int numItens;
	protected int scrollTop;
	protected float scrollAcum;
	
	protected OpcoesEnum _opcao;
	/// <summary>
	/// Setting the mode also resizes the window and sets its title. In Remover mode the setter
	/// writes the question that Draw shows.
	/// </summary>
	public OpcoesEnum Opcao
	{
		set
		{
			_opcao = value;
			if(value == OpcoesEnum.Nada)
			{
				tit = "ESTADO DE LOS USUARIOS";
				w = 730;
				h = 500;
			}
			else if(value == OpcoesEnum.Remover)
			{
				// Counts every checked user and keeps only the first checked name for the
				// single-user wording.
				int j;
				int cont = 0;
				string nome = string.Empty;
				for(j = 0; j < vetUsers.Count; j++)
				{
					if(vetUsers[j].marcado)
					{
						cont++;
						if(cont == 1)
						{
							nome = vetUsers[j].nome;
						}
					}
				}
				
				tit = "ELIMINACIÓN DEL USUARIO";
				// With 0 checked users the text asks the user to select someone and does not start
				// with '¿'. With 1 checked user it names that user, and with 3 it says "s 3
				// usuarios seleccionado". Draw tests the first character of this text.
				pergunta = cont == 0?"Seleccionar usuarios para eliminar.":"¿Quieres eliminar al" + (cont == 1?" usuario " + nome +" ?":"s " + cont + " usuarios seleccionado ?");
				
				w = 470;
				h = 135;
			}
		}
	}
	
	public WinStatusUsuarios():base(0, 150, 730, 500,"ESTADO DE LOS USUARIOS", TextAnchor.UpperCenter)
	{
		customStyle = CustomStyle.BoxMedioRoundSemBorda;
		vetUsers = new List<Usuario>();
		numItens = 10;
		scrollTop = 0;
		_opcao = OpcoesEnum.Nada;
	}
	
	public override void Show()
	{
		Refresh();
		// winImpExp is set only here, and the export button relies on it, so Show must run before
		// the first Draw.
		winImpExp = (WinImportarExportar)g_res.vetWin[(int)WinEnum.Importar];
	}
	
	public override void Draw()
	{
		Rect rBt;
		Rect rAux = Rc;
		
		WinStatusUsuario winStatUsu = (WinStatusUsuario)g_res.vetWin[(int)WinEnum.StatusUsuario];
		
		base.Draw();
		
		GUI.Box(new Rect(rAux.x + 30, rAux.y + 42, rAux.width - 60, 2), string.Empty, GUI.skin.customStyles[(int)CustomStyle.BoxEscuroRectSemBorda]);
		
		if(_opcao == OpcoesEnum.Nada) //Nada
		{
			CustomStyle skCirculo;

			GUI.skin.label.alignment = TextAnchor.MiddleLeft;
			
			GUI.skin.label.fontSize = 14;
			GUI.skin.label.fontStyle = FontStyle.Bold;
			// Clicking a new column sorts it ascending, and clicking the same column again flips
			// the direction. Column 0 is the name.
			if(GUI.Button(new Rect(rAux.x + 30, rAux.y + 57, 230, 22), "NOMBRE", GUI.skin.label))
			{
				if(Usuario.sortCol != 0)
				{
					Usuario.sortCol = 0;
					Usuario.sortAsc = true;
				}
				else
				{
					Usuario.sortAsc = !Usuario.sortAsc;
				}
				
				vetUsers.Sort();
			}
			
			// Index 0 of WinCkt.vetLbCkt gets no header. Column j sits at x 225 + j*40, so C01 is
			// at 265, which lines up with the markers below.
			for(int j = 1; j < WinCkt.vetLbCkt.Length;j++)
			{
				if(GUI.Button(new Rect(rAux.x + 225 + j * 40, rAux.y + 57, 40, 25), "C" + j.ToString("d2"), GUI.skin.label))
				{
					if(Usuario.sortCol != j)
					{
						Usuario.sortCol = j;
						Usuario.sortAsc = true;
					}
					else
					{
						Usuario.sortAsc = !Usuario.sortAsc;
					}
					
					vetUsers.Sort();
				}
			}
			
			GUI.skin.label.fontStyle = FontStyle.Normal;

			Vector2 mouseGui;
			int next;
			int vez;
			
			if(vetUsers.Count <= numItens)
			{
				scrollTop = 0;
			}
			else
			{

				mouseGui = new Vector2(Input.mousePosition.x,g_mouseY);
				// The wheel only scrolls while the mouse is over the list area, which is 33 px per
				// row, so 330 px for 10 rows.
				if(new Rect(rAux.x + 30, rAux.y + 86, rAux.width - 43,33 * numItens).Contains(mouseGui))
				{
					// Each full unit of wheel movement moves one row. Negative movement advances
					// scrollTop, which is capped at Count - numItens; with 15 users the cap is 5.
					scrollAcum += Input.GetAxis("Mouse ScrollWheel");
					if(scrollAcum <= -1)
					{
						scrollAcum++;
						scrollTop++;
						if(scrollTop > vetUsers.Count - numItens)
						{
							scrollTop = vetUsers.Count - numItens;
						}
					}
					else if(scrollAcum >= 1)
					{
						scrollAcum--;
						scrollTop--;
						if(scrollTop < 0)
						{
							scrollTop = 0;
						}
					}
				}
				
				// The scrollbar value wins after the wheel step. With 15 users the range runs up
				// to 6 with a thumb size of 1, so the value stays between 0 and 5, and the int
				// cast truncates fractions.
				scrollTop = (int)GUI.VerticalScrollbar(new Rect(rAux.x + rAux.width -30,rAux.y + 86, 17,33 * numItens), scrollTop, 1.0f,0, vetUsers.Count - numItens + 1);
			}
			
			for(int i = 0; i < numItens;i++)
			{
				// next is the absolute user index, and the loop stops once it passes the last
				// user.
				if((next = (i + scrollTop)) >= vetUsers.Count)
				{
					break;
				}
				
				// The stripe depends on the absolute index, so each stripe stays with its user
				// while scrolling.
				if(next % 2 == 0)
				{
					GUI.Box(new Rect(rAux.x + 30, rAux.y + 86 + i * 33, rAux.width - 60,33), string.Empty, GUI.skin.customStyles[(int)CustomStyle.BoxMedio2RectSemBorda]);
				}
				vetUsers[next].marcado = GUI.Toggle(new Rect(rAux.x + 37, rAux.y + 90 + i * 33, 15, 15), vetUsers[next].marcado, string.Empty);
				if(GUI.Button(new Rect(rAux.x + 55, rAux.y + 86 + i * 33, 210, 33), vetUsers[next].nome, GUI.skin.label))
				{
					winStatUsu.user = vetUsers[next];
					// Clicking a name opens the status window with IdCkt -1, while clicking a
					// marker passes that circuit's number.
					winStatUsu.IdCkt = -1;
					g_res.WinVisible = WinEnum.StatusUsuario;
				}
				
				// Starts at 1 to match the headers. For example, a grade of 71 gives SinalVd, 70
				// gives SinalAm, and 50 gives SinalVm.
				for(vez = 1;vez < vetUsers[next].vetCkts.Length;vez++)
				{
					if(vetUsers[next].vetCkts[vez] == null)
					{
						skCirculo = CustomStyle.SinalCz;
					}
					else if(vetUsers[next].vetCkts[vez].nota == -1)
					{
						skCirculo = CustomStyle.SinalSave;
					}
					else if(vetUsers[next].vetCkts[vez].nota > 70)
					{
						skCirculo = CustomStyle.SinalVd;
					}
					else if(vetUsers[next].vetCkts[vez].nota > 50)
					{
						skCirculo = CustomStyle.SinalAm;
					}
					else
					{
						skCirculo = CustomStyle.SinalVm;
					}
		
					rBt = new Rect(rAux.x + 225 + vez * 40, rAux.y + 90 + i * 33, 25, 25);
					
					// Empty circuits and circuits graded -1 are drawn as inert boxes, so only
					// graded circuits are clickable.
					if(vetUsers[next].vetCkts[vez] == null || vetUsers[next].vetCkts[vez].nota == -1)
					{
						GUI.Box(rBt, string.Empty, GUI.skin.customStyles[(int)skCirculo]);
					}
					else if(GUI.Button(rBt, string.Empty, GUI.skin.customStyles[(int)skCirculo]))
					{
						winStatUsu.user = vetUsers[next];
						winStatUsu.IdCkt = vez;
						g_res.WinVisible = WinEnum.StatusUsuario;
					}
				}	
			}
			
			if(GUI.Button(new Rect(rAux.x + 30, rAux.y + rAux.height - 45,130, 25),"exportar datos"))
			{
					// Rebuilds the export list from the checked users. With none checked, Exportar
					// still opens with an empty list.
					winImpExp.vetUsers.Clear();
					for(int i = 0; i < vetUsers.Count;i++)
					{
						if(vetUsers[i].marcado)
						{
							winImpExp.vetUsers.Add(vetUsers[i]);	
						}
					}
					g_res.WinVisible = WinEnum.Exportar;
			}
			
			if(GUI.Button(new Rect(rAux.x + 165, rAux.y + rAux.height - 45,130, 25),"importar datos"))
			{
					g_res.WinVisible = WinEnum.Importar;
			}
			
			if(GUI.Button(new Rect(rAux.x + 300, rAux.y + rAux.height - 45,230, 25),"eliminar usuarios seleccionados"))
			{
					Opcao = OpcoesEnum.Remover;
			}

		}
		else if(_opcao == OpcoesEnum.Remover) //Remover
		{
			GUI.skin.label.alignment = TextAnchor.UpperLeft;
			
			GUI.Label(new Rect(rAux.x + 30, rAux.y + 52, rAux.width - 60,60), pergunta);
			// The text starts with '¿' only when the setter counted at least one checked user, so
			// this chooses between si/no and a lone cerrar.
			if(pergunta[0] == '¿')
			{
				if(GUI.Button(new Rect(rAux.x + 30, rAux.y + rAux.height - 45,60, 25),"si"))
				{
					for(int i = 0; i < vetUsers.Count;i++)
					{
						if(vetUsers[i].marcado)
						{
							Usuario.DelArqByEmail(vetUsers[i].email);
						}
					}
					// Reloads from disk so the deleted users leave the list before the window
					// returns to the list view.
					Refresh();
					Opcao = OpcoesEnum.Nada;
				}
				if(GUI.Button(new Rect(rAux.x + 95, rAux.y + rAux.height - 45,60, 25),"no"))
				{
					Opcao = OpcoesEnum.Nada;
				}
			}
			else
			{
				if(GUI.Button(new Rect(rAux.x + 30, rAux.y + rAux.height - 45,80, 25),"cerrar"))
				{
					Opcao = OpcoesEnum.Nada;
				}
			}
		}
	}

	protected void Refresh()
	{
		//Carrega os usurios e o progresso deles.
		string[] vetFiles = Directory.GetFiles(Usuario.pastaDados + "/");
		// Loads every file in Usuario.pastaDados and skips files that LoadArq returns as null. The
		// list is then sorted by the current sortCol and sortAsc.
		vetUsers.Clear();
		for(int i = 0; i < vetFiles.Length; i++)
		{
			Usuario user = Usuario.LoadArq(vetFiles[i]);

			if(user != null && user.email != "professor@escola.example") //Remove o professor da lista.
			{
				vetUsers.Add(user);
			}
		}
		
		vetUsers.Sort();
	}

	/// <summary>
	/// Nested here, so inside this class it hides the global OpcoesEnum.
	/// </summary>
	public enum OpcoesEnum
	{
		Nada = 0,
		Remover = 1
	}
}
