/*
 * A two-probe test lamp. The constructor copies the probe models pino_0 and pino_1 and parks them
 * at y = -20. AdicionaPontaTeste places one probe on a module terminal and records that terminal's
 * module and index. Validar reads both terminals' voltage lists to set g_ligada, and
 * EscondePontasTeste parks both probes and forgets their terminals. The three static flags are
 * shared with the rest of the program, and each new instance resets them.
 */
using UnityEngine;

public class LampadaTeste {
	public static bool g_ativado = false;
	public static bool g_ligandoPrimeiraPonta = true;
	public static bool g_ligada = false;

	private GameObject[] _vetPontas;
	private ModuloBase[] _vetModulo;
	private int[] _vetId;

	/// <summary>
	/// Each new lamp starts off, inactive and waiting for its first probe, whatever a previous
	/// instance left in the statics.
	/// </summary>
	public LampadaTeste() {
		g_ativado = g_ligada = false;
		g_ligandoPrimeiraPonta = true;

		_vetModulo = new ModuloBase[2];
		_vetId = new int[2];
		_vetPontas = new GameObject[2];

		// Only direct children named exactly pino_0 and pino_1 are copied, into slots 0 and 1.
		foreach (Transform tr in Win.g_res._lampadaTeste.transform) {
			if (tr.name == "pino_0") {
				_vetPontas[0] = (GameObject)GameObject.Instantiate(tr.gameObject);
				// y = -20 keeps the copy far below the bench slots until a terminal is probed.
				_vetPontas[0].transform.position = new Vector3(0, -20, 0);
			} else if (tr.name == "pino_1") {
				_vetPontas[1] = (GameObject)GameObject.Instantiate(tr.gameObject);
				_vetPontas[1].transform.position = new Vector3(0, -20, 0);
			}
		}
	}

	/// <summary>
	/// Lights the lamp only when both probes are placed and their terminals carry different
	/// potentials. Each side gathers every voltage type found on the terminal's input and output
	/// lists. Any pair of different types among R, S, T, N and Z lights it, and so does NEGATIVO
	/// on one side against a type above Z on the other. For example, probe 0 on S and probe 1 on T
	/// lights the lamp, while S on both sides leaves it off.
	/// </summary>
	public void Validar() {
		// Cleared first, so any exit without a lighting pair leaves the lamp off.
		g_ligada = false;
		// A probe counts as placed once its module is set; EscondePontasTeste sets both back to
		// null.
		if (_vetModulo[0] != null && _vetModulo[1] != null) {
			int i = 0;
			// Unsuffixed flags describe probe 0's terminal, the 2-suffixed ones probe 1's.
			bool vR = false, vS = false, vT = false, vN = false, vZ = false;
			bool vR2 = false, vS2 = false, vT2 = false, vN2 = false, vZ2 = false;
			bool vNeg = false, vNeg2 = false;
			bool des = false, des2 = false;
			for (i = 0; i < _vetModulo[0].VetTensaoBornesEntrada[_vetId[0]].Count; i++) {
				// This relies on R, S, T, N and Z being ordered at or below Z in TpTensaoEnum.
				// Any type above Z other than NEGATIVO counts as "des", which can only light the
				// lamp against a negative terminal.
				if (_vetModulo[0].VetTensaoBornesEntrada[_vetId[0]][i].TpTensao <= TpTensaoEnum.Z) {
					if (_vetModulo[0].VetTensaoBornesEntrada[_vetId[0]][i].TpTensao == TpTensaoEnum.R) {
						vR = true;
					} else if (_vetModulo[0].VetTensaoBornesEntrada[_vetId[0]][i].TpTensao == TpTensaoEnum.S) {
						vS = true;
					} else if (_vetModulo[0].VetTensaoBornesEntrada[_vetId[0]][i].TpTensao == TpTensaoEnum.T) {
						vT = true;
					} else if (_vetModulo[0].VetTensaoBornesEntrada[_vetId[0]][i].TpTensao == TpTensaoEnum.N) {
						vN = true;
					} else if (_vetModulo[0].VetTensaoBornesEntrada[_vetId[0]][i].TpTensao == TpTensaoEnum.Z) {
						vZ = true;
					}
				} else if (_vetModulo[0].VetTensaoBornesEntrada[_vetId[0]][i].TpTensao == TpTensaoEnum.NEGATIVO) {
					vNeg = true;
				} else {
					des = true;
				}
			}
			// Output voltages feed the same flags as inputs, so a type on either list of the
			// terminal counts.
			for (i = 0; i < _vetModulo[0].VetTensaoBornesSaida[_vetId[0]].Count; i++) {
				if (_vetModulo[0].VetTensaoBornesSaida[_vetId[0]][i].TpTensao <= TpTensaoEnum.Z) {
					if (_vetModulo[0].VetTensaoBornesSaida[_vetId[0]][i].TpTensao == TpTensaoEnum.R) {
						vR = true;
					} else if (_vetModulo[0].VetTensaoBornesSaida[_vetId[0]][i].TpTensao == TpTensaoEnum.S) {
						vS = true;
					} else if (_vetModulo[0].VetTensaoBornesSaida[_vetId[0]][i].TpTensao == TpTensaoEnum.T) {
						vT = true;
					} else if (_vetModulo[0].VetTensaoBornesSaida[_vetId[0]][i].TpTensao == TpTensaoEnum.N) {
						vN = true;
					} else if (_vetModulo[0].VetTensaoBornesSaida[_vetId[0]][i].TpTensao == TpTensaoEnum.Z) {
						vZ = true;
					}
				} else if (_vetModulo[0].VetTensaoBornesSaida[_vetId[0]][i].TpTensao == TpTensaoEnum.NEGATIVO) {
					vNeg = true;
				} else {
					des = true;
				}
			}
			// Same scan for probe 1, into the 2-suffixed flags.
			for (i = 0; i < _vetModulo[1].VetTensaoBornesEntrada[_vetId[1]].Count; i++) {
				if (_vetModulo[1].VetTensaoBornesEntrada[_vetId[1]][i].TpTensao <= TpTensaoEnum.Z) {
					if (_vetModulo[1].VetTensaoBornesEntrada[_vetId[1]][i].TpTensao == TpTensaoEnum.R) {
						vR2 = true;
					} else if (_vetModulo[1].VetTensaoBornesEntrada[_vetId[1]][i].TpTensao == TpTensaoEnum.S) {
						vS2 = true;
					} else if (_vetModulo[1].VetTensaoBornesEntrada[_vetId[1]][i].TpTensao == TpTensaoEnum.T) {
						vT2 = true;
					} else if (_vetModulo[1].VetTensaoBornesEntrada[_vetId[1]][i].TpTensao == TpTensaoEnum.N) {
						vN2 = true;
					} else if (_vetModulo[1].VetTensaoBornesEntrada[_vetId[1]][i].TpTensao == TpTensaoEnum.Z) {
						vZ2 = true;
					}
				} else if (_vetModulo[1].VetTensaoBornesEntrada[_vetId[1]][i].TpTensao == TpTensaoEnum.NEGATIVO) {
					vNeg2 = true;
				} else {
					des2 = true;
				}
			}
			for (i = 0; i < _vetModulo[1].VetTensaoBornesSaida[_vetId[1]].Count; i++) {
				if (_vetModulo[1].VetTensaoBornesSaida[_vetId[1]][i].TpTensao <= TpTensaoEnum.Z) {
					if (_vetModulo[1].VetTensaoBornesSaida[_vetId[1]][i].TpTensao == TpTensaoEnum.R) {
						vR2 = true;
					} else if (_vetModulo[1].VetTensaoBornesSaida[_vetId[1]][i].TpTensao == TpTensaoEnum.S) {
						vS2 = true;
					} else if (_vetModulo[1].VetTensaoBornesSaida[_vetId[1]][i].TpTensao == TpTensaoEnum.T) {
						vT2 = true;
					} else if (_vetModulo[1].VetTensaoBornesSaida[_vetId[1]][i].TpTensao == TpTensaoEnum.N) {
						vN2 = true;
					} else if (_vetModulo[1].VetTensaoBornesSaida[_vetId[1]][i].TpTensao == TpTensaoEnum.Z) {
						vZ2 = true;
					}
				} else if (_vetModulo[1].VetTensaoBornesSaida[_vetId[1]][i].TpTensao == TpTensaoEnum.NEGATIVO) {
					vNeg2 = true;
				} else {
					des2 = true;
				}
			}

			// Only pairs from different sides are tested, and N against Z is not among them: probe
			// 0 on N and probe 1 on Z leaves the lamp off, as does R on both.
			if ((vR && vS2) || (vS && vR2) || (vR && vT2) || (vT && vR2) || (vS && vT2) || (vT && vS2)
				|| (vN && vR2) || (vR && vN2) || (vN && vS2) || (vS && vN2) || (vN && vT2) || (vT && vN2)
				|| (vZ && vR2) || (vR && vZ2) || (vZ && vS2) || (vS && vZ2) || (vZ && vT2) || (vT && vZ2)
				|| (des && vNeg2) || (vNeg && des2)) {
				g_ligada = true;
			}
		}
	}

	public void AdicionaPontaTeste(GameObject baseModulo, int ponta) {
		// The position is taken before any redirect, so a probe set on a stacked lead's pin sits
		// at that pin while its voltages come from the module terminal under it.
		Vector3 posTemp = baseModulo.transform.position;
		if (baseModulo.layer == LayerMask.NameToLayer("Fio")) {
			baseModulo = Funcoes.AchaBaseModuloConectado(baseModulo);
		}
		// When no module terminal is found, the probe keeps its previous place and terminal.
		if (baseModulo != null) {
			// Terminal objects are named base_k: "base_12" gives index 12.
			int id = int.Parse(baseModulo.transform.name.Substring(5));
			ModuloBase modulo = Funcoes.AchaBasePai(baseModulo);

			// The copy has no parent, so its local position is the world position of the probed
			// object.
			_vetPontas[ponta].transform.localPosition = new Vector3(posTemp.x, posTemp.y, posTemp.z);
			_vetPontas[ponta].transform.localEulerAngles = new Vector3(90, 0, 0);
			_vetModulo[ponta] = modulo;
			_vetId[ponta] = id;
		}
	}

	public void EscondePontasTeste() {
		// Clearing the modules makes the next Validar leave the lamp off until both probes are
		// placed again.
		g_ligada = false;
		_vetPontas[0].transform.position = new Vector3(0, -20, 0);
		_vetPontas[1].transform.position = new Vector3(0, -20, 0);
		_vetModulo[0] = null;
		_vetModulo[1] = null;
		_vetId[0] = 0;
		_vetId[1] = 0;
	}
}
