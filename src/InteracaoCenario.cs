/*
 * Handles the left mouse button each frame for the scene. It sorts what the mouse ray hit, then
 * uses button press, hold and release to place test-lamp probes, lay wires between terminals, and
 * create, drag, place or deselect modules on mounting rows. Tutorial steps limit which clicks
 * count. All of this works through static state in LevelMain, ModuloBase, Fio and LampadaTeste:
 * the ray hit, the current placement mode, the selected module and the wire being laid. Update
 * reads LevelMain.g_mouseHitTransform and g_mouseRaycastHit as they stand when it runs. Start
 * clears the two drag flags.
 */
using System;
using UnityEngine;

public class InteracaoCenario {
	/// <summary>
	/// Added to the mounting row's Z so a module sits slightly in front of the row, both when it is
	/// created on a row and while it is dragged along one.
	/// </summary>
	public const float c_offsetZ        = 0.15f;

	/// <summary>
	/// Set true while a dragged module is shown over a valid, unblocked row spot, or while hovering
	/// a terminal with no module selected. Set false when the module is hidden or discarded.
	/// </summary>
	public bool isPecaVisible;
	public bool isPecaColliding;

	/// <summary>
	/// Where the selected module was when the press began; on release it is put back here if it was
	/// dropped off a row or on a blocked spot.
	/// </summary>
	protected Vector3 _positionAnt;

	/// <summary>
	/// Loop index kept as a field, shared by the collider loops on press and release.
	/// </summary>
	protected int _x;

	/// <summary>
	/// Set on the frame a dragged module becomes visible or hidden; each flag is cleared when the
	/// other is set.
	/// </summary>
	private bool _tocouInsereModulo = false;
	private bool _tocouRemoveModulo = false;

	public InteracaoCenario() {
	}

	public void Start() {
		_tocouInsereModulo = _tocouRemoveModulo = false;
	}

	public void Update() {
		// valida se nao eh um modulo do gui
		if (LevelMain.g_mouseHitTransform && !Win.g_mouseOverGui) {
			LevelMain.g_mouseInteracaoCenario = CalcMouseItem();
		} else {
			LevelMain.g_mouseInteracaoCenario = ItensInteracaoEnum.NADA;
		}

		if (Input.GetMouseButtonDown(0)) {
			// Test-lamp probing on a terminal. A hit on the wire layer is redirected to the module
			// terminal the wire plugs into, so probing a wire end probes that terminal.
			if (LampadaTeste.g_ativado && LevelMain.g_mouseInteracaoCenario == ItensInteracaoEnum.BASE) {
				GameObject go = LevelMain.g_mouseHitTransform.gameObject;
				if (go.layer == LayerMask.NameToLayer("Fio")) {
					go = Funcoes.AchaBaseModuloConectado(go);
				}
				ModuloBase moduloBase = Funcoes.AchaBasePai(go);

				// primeiro passo, permite conectar terminais em qualquer ordem
				if (LevelMain.tutPasso == TutPassos.Nada || (moduloBase != null && (LevelMain.tutPasso == TutPassos.CliqueLampTesteX1 || LevelMain.tutPasso == TutPassos.CliqueLampTesteX2) && moduloBase.Modulo == ModuloEnum.SINALEIROS_BOTOES)) {
					int id;
					if (LevelMain.tutPasso != TutPassos.Nada) {
						id = int.Parse(go.name.Substring(5));
						if ((LevelMain.tutPasso == TutPassos.CliqueLampTesteX1 && id == 2) || (LevelMain.tutPasso == TutPassos.CliqueLampTesteX2 && id == 3)) {
							// oka, continua
						} else {
							id = -1;
						}
					} else {
						id = 0;
					}

					if (id > -1) {

						if (LevelMain.tutPasso != TutPassos.Nada) {
							LevelMain.SetTutPasso(LevelMain.tutPasso + 1);
						}

						// Probes alternate. When the flag is true, the old probes are hidden and
						// probe 0 is placed. Otherwise probe 1 is placed and the circuit is
						// validated.
						if (LampadaTeste.g_ligandoPrimeiraPonta) {
							LampadaTeste.g_ligandoPrimeiraPonta = false;
							Win.g_res.levelMain.lampadaTeste.EscondePontasTeste();
							Win.g_res.levelMain.lampadaTeste.AdicionaPontaTeste(LevelMain.g_mouseHitTransform.gameObject, 0);
						} else {
							LampadaTeste.g_ligandoPrimeiraPonta = true;
							Win.g_res.levelMain.lampadaTeste.AdicionaPontaTeste(LevelMain.g_mouseHitTransform.gameObject, 1);
							Win.g_res.levelMain.validaManager.Validar();
						}
					}
				}
			} else if (Fio.g_instalandoFio && Fio.g_fio && LevelMain.g_mouseInteracaoCenario == ItensInteracaoEnum.BASE) {
				ModuloBase moduloBase = Funcoes.AchaBasePai(LevelMain.g_mouseHitTransform.gameObject);

				// primeiro passo, permite conectar terminais em qualquer ordem
				if (LevelMain.tutPasso == TutPassos.Nada || ((LevelMain.tutPasso == TutPassos.CliqueSinaleiroVmX1 || LevelMain.tutPasso == TutPassos.CliqueBotoeira13 || LevelMain.tutPasso == TutPassos.CliqueBotoeiraVm13 || LevelMain.tutPasso == TutPassos.CliqueSinaleiroX1) && (moduloBase != null && moduloBase.Modulo == ModuloEnum.SINALEIROS_BOTOES) || (LevelMain.tutPasso == TutPassos.CliqueBorneNegativo && moduloBase != null && moduloBase.Modulo == ModuloEnum.ALIMENTACAO))) {
					int id;
					if (LevelMain.tutPasso != TutPassos.CliqueSinaleiroVmX1 && LevelMain.tutPasso != TutPassos.CliqueBotoeira13 && LevelMain.tutPasso != TutPassos.CliqueBotoeiraVm13 && LevelMain.tutPasso != TutPassos.CliqueSinaleiroX1 && LevelMain.tutPasso != TutPassos.CliqueBorneNegativo) {
						id = -1;
					} else {
						id = int.Parse(LevelMain.g_mouseHitTransform.gameObject.name.Substring(5));
						// Tutorial terminal ids accepted here: CliqueSinaleiroVmX1 needs 0,
						// CliqueBotoeira13 needs 8, CliqueBotoeiraVm13 needs 4, CliqueSinaleiroX1
						// needs 2, and CliqueBorneNegativo needs one of 11, 13, 15, 17 or 19.
						// Outside the tutorial, id stays -1, but the Nada check below still lets
						// the click through.
						if ((LevelMain.tutPasso == TutPassos.CliqueSinaleiroVmX1 && id == 0) || (LevelMain.tutPasso == TutPassos.CliqueBotoeira13 && id == 8) || (LevelMain.tutPasso == TutPassos.CliqueBotoeiraVm13 && id == 4) || (LevelMain.tutPasso == TutPassos.CliqueSinaleiroX1 && id == 2) || (LevelMain.tutPasso == TutPassos.CliqueBorneNegativo && (id == 11 || id == 13 || id == 15 || id == 17 || id == 19))) {
						} else {
							id = -1;
						}
					}

					if (LevelMain.tutPasso == TutPassos.Nada || id > -1) {
						if (Fio.g_fio.AdicionaPinosBanana(LevelMain.g_mouseHitTransform.gameObject)) {
							if (LevelMain.tutPasso == TutPassos.CliqueSinaleiroVmX1 || LevelMain.tutPasso == TutPassos.CliqueBotoeira13 || LevelMain.tutPasso == TutPassos.CliqueBotoeiraVm13 || LevelMain.tutPasso == TutPassos.CliqueSinaleiroX1 || LevelMain.tutPasso == TutPassos.CliqueBorneNegativo) {
								LevelMain.SetTutPasso(LevelMain.tutPasso + 1);
							}
							Fio.g_vetFio.Add(Fio.g_fio);
							Fio.g_fio = null;
							Fio.g_instalandoFio = false;
							Camera.main.GetComponent<AudioSource>().PlayOneShot(Win.g_res.vetSons[(int)SomEnum.PlugPinoBanana]);
						}
					}
				}
			} else if (LevelMain.g_Instancia == ModuloEnum.FIO && !Fio.g_fio && LevelMain.g_mouseInteracaoCenario == ItensInteracaoEnum.BASE) {
				ModuloBase moduloBase = Funcoes.AchaBasePai(LevelMain.g_mouseHitTransform.gameObject);

				// primeiro passo, permite conectar terminais em qualquer ordem
				if (LevelMain.tutPasso == TutPassos.Nada || (moduloBase != null && ((LevelMain.tutPasso == TutPassos.CliqueBorneR || LevelMain.tutPasso == TutPassos.CliqueBornePositivo) && moduloBase.Modulo == ModuloEnum.ALIMENTACAO) || (moduloBase != null && (LevelMain.tutPasso == TutPassos.CliqueBotoeira14 || LevelMain.tutPasso == TutPassos.CliqueSinaleiroX2 || LevelMain.tutPasso == TutPassos.CliqueSinaleiroVmX2) && moduloBase.Modulo == ModuloEnum.SINALEIROS_BOTOES))) {
					int id;
					if (LevelMain.tutPasso != TutPassos.CliqueBorneR && LevelMain.tutPasso != TutPassos.CliqueBornePositivo && LevelMain.tutPasso != TutPassos.CliqueBotoeira14 && LevelMain.tutPasso != TutPassos.CliqueSinaleiroX2 && LevelMain.tutPasso != TutPassos.CliqueSinaleiroVmX2) {
						id = -1;
					} else {
						id = int.Parse(LevelMain.g_mouseHitTransform.gameObject.name.Substring(5));
						// Here the tutorial advances as soon as the id matches, before the wire
						// exists. Accepted ids: CliqueBorneR takes 0 or 1, CliqueBornePositivo
						// takes 10, 12, 14, 16 or 18, CliqueBotoeira14 takes 9, CliqueSinaleiroX2
						// takes 3, CliqueSinaleiroVmX2 takes 1.
						if ((LevelMain.tutPasso == TutPassos.CliqueBorneR && id != 0 && id != 1) || (LevelMain.tutPasso == TutPassos.CliqueBornePositivo && id != 10 && id != 12 && id != 14 && id != 16 && id != 18) || (LevelMain.tutPasso == TutPassos.CliqueBotoeira14 && id != 9) || (LevelMain.tutPasso == TutPassos.CliqueSinaleiroX2 && id != 3) || (LevelMain.tutPasso == TutPassos.CliqueSinaleiroVmX2 && id != 1)) {
							id = -1;
						} else {
							LevelMain.SetTutPasso(LevelMain.tutPasso + 1);
						}
					}

					if (LevelMain.tutPasso == TutPassos.Nada || id > -1) {
						Fio.g_fio = (Fio)ModuloBase.GetInstance(-1, LevelMain.g_Instancia, false, null, Vector3.zero);
						Fio.g_fio.AdicionaPinosBanana(LevelMain.g_mouseHitTransform.gameObject);
						Fio.g_instalandoFio = true;
						Camera.main.GetComponent<AudioSource>().PlayOneShot(Win.g_res.vetSons[(int)SomEnum.PlugPinoBanana]);
					}
				}
			} else if (ModuloBase.g_modulo && LevelMain.g_mouseInteracaoCenario == ItensInteracaoEnum.MODULO && LevelMain.g_Instancia < 0) {
				_positionAnt = ModuloBase.g_modulo.transform.position;
				for (_x = 1; _x < ModuloBase.g_modulo.VetChildColliders.Length; _x++) {
					ModuloBase.g_modulo.VetChildColliders[_x].enabled = false;
				}
			} else if (ModuloBase.g_modulo && LevelMain.g_mouseInteracaoCenario != ItensInteracaoEnum.MODULO) {
				foreach (Renderer renderer in ModuloBase.g_modulo.VetChildRenderers)
				{
					if (renderer.name.IndexOf("selecao") == 0) {
						renderer.enabled = false;
					}
				}
				ModuloBase.g_modulo = null;
			}
		}

		if (Input.GetMouseButton(0)) {
			if (LevelMain.g_mouseHitTransform && LevelMain.g_Instancia != ModuloEnum.NADA) {
				// In placement mode the first row hit creates the module. The row id is the row
				// name from its thirteenth character on. It is kept if PosInstalar is 0 and the
				// row is not 4 or 5, or if PosInstalar equals the row: for example, PosInstalar 3
				// fits row 3 but not row 4. Each discard of an uncommitted module also decrements
				// PROX_ID.
				if (ModuloBase.g_modulo == null && LevelMain.g_mouseHitTransform.tag == "PosModulo" && LevelMain.g_Instancia != ModuloEnum.FIO) {
					int id = int.Parse(LevelMain.g_mouseHitTransform.name.Substring(12));
					Vector3 vectorP = new Vector3();
					vectorP = LevelMain.g_mouseHitTransform.position;
					ModuloBase.g_modulo = ModuloBase.GetInstance(-1, LevelMain.g_Instancia, false, null, new Vector3(LevelMain.g_mouseRaycastHit.point.x, vectorP.y, vectorP.z + c_offsetZ));
					if ((ModuloBase.g_modulo.PosInstalar() == 0 && id != 4 && id != 5) || ModuloBase.g_modulo.PosInstalar() == id) {
						ModuloBase.g_modulo.transform.parent = LevelMain.g_mouseHitTransform;
					} else {
						ModuloBase.PROX_ID--;
						ModuloBase.g_modulo.Destroy();
						ModuloBase.g_modulo = null;
					}
				} else if (LevelMain.g_mouseHitTransform.tag != "Modulo" && LevelMain.g_mouseHitTransform.tag != "PosModulo") {
					isPecaVisible = false;
					if (ModuloBase.g_modulo) {
						ModuloBase.PROX_ID--;
						ModuloBase.g_modulo.Destroy();
						ModuloBase.g_modulo = null;
					}
				}
			}

			if (LevelMain.g_dragOn && LevelMain.g_mouseHitTransform)
			{
				if (ModuloBase.g_modulo) {
					//we don't want the objects hit by mouse dragging to be the PIECE that is being dragged
					//so we find all the colliders of the PIECE and turn them off while dragging
					foreach (Transform child in ModuloBase.g_modulo.transform) {
						if (child.GetComponent<Collider>()) {
							child.GetComponent<Collider>().enabled = false;
						}
						foreach (Transform child2 in child) {
							if (child2.GetComponent<Collider>()) {
								child2.GetComponent<Collider>().enabled = false;
							}
						}
					}

					if (LevelMain.g_mouseHitTransform.tag == "PosModulo" || LevelMain.g_mouseHitTransform.tag == "Modulo") {
						// Moving onto another row reparents the module, then posQuadro is parsed
						// from the text after "modulos_" in the parent's name and checked with the
						// same row rule. If the rule fails, the position is not updated and the
						// module stays where it was.
						if (LevelMain.g_mouseHitTransform.tag == "PosModulo" && LevelMain.g_mouseHitTransform.name != ModuloBase.g_modulo.transform.parent.name)
						{
							ModuloBase.g_modulo.transform.parent = LevelMain.g_mouseHitTransform;
						}

						ModuloBase.g_modulo.posQuadro = int.Parse(ModuloBase.g_modulo.transform.parent.name.Substring(ModuloBase.g_modulo.transform.parent.name.IndexOf("modulos_") + 8));
						if ((ModuloBase.g_modulo.PosInstalar() == 0 && ModuloBase.g_modulo.posQuadro != 4 && ModuloBase.g_modulo.posQuadro != 5) || ModuloBase.g_modulo.PosInstalar() == ModuloBase.g_modulo.posQuadro) {
							// On a blocked spot the module is hidden but still follows the mouse,
							// so it can be shown again once clear.
							if (ModuloBase.g_modulo.colidiuBloqueia) {
								isPecaVisible = _tocouInsereModulo = false;
								if (!_tocouRemoveModulo) {
									_tocouRemoveModulo = true;
								}
								foreach (Renderer renderer in ModuloBase.g_modulo.VetChildRenderers)
								{
									renderer.enabled = false;
								}
							} else {
								isPecaVisible = true;
								_tocouRemoveModulo = false;
								if (!_tocouInsereModulo) {
									_tocouInsereModulo = true;
								}
								foreach (Renderer renderer in ModuloBase.g_modulo.VetChildRenderers)
								{
									renderer.enabled = true;
								}
							}

							// X follows the hit point; Y and Z come from the row, so the module
							// only slides along it.
							ModuloBase.g_modulo.transform.position = new Vector3(LevelMain.g_mouseRaycastHit.point.x, ModuloBase.g_modulo.transform.parent.transform.position.y, ModuloBase.g_modulo.transform.parent.transform.position.z + c_offsetZ);
						}
					} else {
						// Off any row, the module is hidden.
						if (isPecaVisible) {
							foreach (Renderer renderer in ModuloBase.g_modulo.VetChildRenderers)
							{
								renderer.enabled = false;
							}
						}
						_tocouInsereModulo = isPecaVisible = false;
						if (!_tocouRemoveModulo) {
							_tocouRemoveModulo = true;
						}
					}
				} else {
					// With no module selected, rows and modules hide the piece in wire mode, while
					// terminals show it and switch to the connection cursor if the terminal has a
					// renderer.
					if (LevelMain.g_Instancia == ModuloEnum.FIO && (LevelMain.g_mouseHitTransform.tag == "PosModulo" || LevelMain.g_mouseHitTransform.tag == "Modulo")) {
						isPecaVisible = false;
					} else if (LevelMain.g_mouseHitTransform.tag == "Base") {
						isPecaVisible = true;
						if (LevelMain.g_mouseHitTransform.GetComponent<Renderer>()) {
							LevelMain.g_Cursor = CursorEnum.Ligacao;
						}
					}
				}
			}
		}

		if (Input.GetMouseButtonUp(0)) {
			// Colliders and renderers turned off during the drag are turned back on.
			if (ModuloBase.g_modulo) {
				for (_x = 1; _x < ModuloBase.g_modulo.VetChildColliders.Length; _x++) {
					ModuloBase.g_modulo.VetChildColliders[_x].enabled = true;
				}
				foreach (Renderer renderer in ModuloBase.g_modulo.VetChildRenderers)
				{
					renderer.enabled = true;
				}

				if (LevelMain.g_Instancia != ModuloEnum.NADA) {
					// A new module is committed only if it isn't blocked. Otherwise it is
					// destroyed, the mode is reset, and the method returns early.
					if (!ModuloBase.g_modulo.colidiuBloqueia) {
						if (LevelMain.tutPasso == TutPassos.ArrasteSinaleiro) {
							LevelMain.SetTutPasso(LevelMain.tutPasso + 1);
						}

						ModuloBase.g_VetModulos.Add(ModuloBase.g_modulo);
						Camera.main.GetComponent<AudioSource>().PlayOneShot(Win.g_res.vetSons[(int)SomEnum.InsereModulo]);

						foreach (Renderer renderer in ModuloBase.g_modulo.VetChildRenderers)
						{
							if (renderer.name.IndexOf("selecao") == 0) {
								renderer.enabled = false;
							}
						}

						ModuloBase.g_modulo = null;
					} else {
						ModuloBase.PROX_ID--;
						ModuloBase.g_modulo.Destroy();
						ModuloBase.g_modulo = null;

						LevelMain.g_Instancia = ModuloEnum.NADA;

						return;
					}
				} else if (LevelMain.g_mouseHitTransform && (LevelMain.g_mouseHitTransform.tag != "PosModulo" && LevelMain.g_mouseHitTransform.tag != "Modulo") || ModuloBase.g_modulo.colidiuBloqueia) {
					// volta pra antiga posicao
					ModuloBase.g_modulo.transform.position = _positionAnt;
				} else if (ModuloBase.g_modulo.transform.position != _positionAnt) {
					Camera.main.GetComponent<AudioSource>().PlayOneShot(Win.g_res.vetSons[(int)SomEnum.InsereModulo]); // Som de mover o modulo.
				}
			}

			// FIO mode outlasts the release; every other placement mode ends here.
			if (LevelMain.g_Instancia != ModuloEnum.FIO) {
				LevelMain.g_Instancia = ModuloEnum.NADA;
			}
		}
	}

	/// <summary>
	/// Calcs the mouse item.
	/// </summary>
	/// <returns>
	/// The mouse item.
	/// </returns>
	private ItensInteracaoEnum CalcMouseItem() {
		// The hint is cleared each frame and rebuilt only for terminals, modules and wires; rows
		// map to POS_MODULO with no hint.
		ItensInteracaoEnum retorno = ItensInteracaoEnum.NADA;
		LevelMain.g_hint = string.Empty;

		if (LevelMain.g_mouseHitTransform.tag == "Base") {
			retorno = ItensInteracaoEnum.BASE;
			MontaHint(LevelMain.g_mouseHitTransform);
		} else if (LevelMain.g_mouseHitTransform.tag == "Modulo") {
			retorno = ItensInteracaoEnum.MODULO;
			MontaHint(LevelMain.g_mouseHitTransform);
		} else if (LevelMain.g_mouseHitTransform.tag == "PosModulo") {
			retorno = ItensInteracaoEnum.POS_MODULO;
		} else if (LevelMain.g_mouseHitTransform.tag == "Fio") {
			retorno = ItensInteracaoEnum.FIO;
			MontaHint(LevelMain.g_mouseHitTransform);
		}

		return retorno;
	}

	/// <summary>
	/// Monta o HINT.
	/// </summary>
	/// <param name='modulo'>
	/// Modulo.
	/// </param>
	private void MontaHint(Transform modulo) {
		ModuloBase moduloBase;

		// For a terminal on the module layer, the number after the first "_" in its name indexes
		// the terminal names of the ModuloBase two levels up; for example, "x_3" gives index 3. A
		// module shows the description for its enum value.
		if (modulo.gameObject.layer == LayerMask.NameToLayer("Modulo")) {
			moduloBase = modulo.GetComponent<ModuloBase>();

			if (modulo.tag == "Base") {
				int index = int.Parse(modulo.name.Substring(modulo.name.IndexOf("_") + 1));
				moduloBase = modulo.parent.parent.GetComponent<ModuloBase>();
				LevelMain.g_hint = moduloBase.vetNomeBornes[index];
			} else if (modulo.tag == "Modulo") {
				LevelMain.g_hint = ModuloBase.vetDescrModulos[(int)moduloBase.Modulo];
			}
		} else if (modulo.gameObject.layer == LayerMask.NameToLayer("Fio")) {
			if (modulo.tag == "Base") {
				int index = int.Parse(modulo.name.Substring(modulo.name.IndexOf("_") + 1));
				Fio fioModulo = Funcoes.AchaFio(modulo.parent.parent.gameObject);
				if (fioModulo == null) {
					return;
				}
				moduloBase = fioModulo.vetModulo[index];
				LevelMain.g_hint = moduloBase.vetNomeBornes[fioModulo.VetIdBornes[index]];
			}
		}
	}
}
