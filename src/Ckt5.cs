/*
 * Grades a motor-control circuit built from the shared module list ModuloBase.g_VetModulos, all
 * inside the constructor, and writes the verdicts into static flags of CorrecaoManager. It first
 * checks how many modules of each kind exist against required minimums and maximums. It then
 * counts, for each module, the wires that lead to an expected kind of module from an expected
 * terminal slot, and accepts the module if the count falls in a fixed range. Finally it drives the
 * simulation by flipping taLigado and button flags, calling validaManager.Validar after each
 * change and reading each module's Erro list for DESENERGIZADO. Each step starts from the state
 * the step before it left, so the order of steps matters.
 */
using System;
using UnityEngine;

public class Ckt5
{
	public Ckt5()
	{
		// Per-kind module counts. The first scan fills them, and they are then compared against
		// required minimums and allowed maximums.
		int qtdSinaleiros = 0;
		int qtdEmergencia = 0;
		int qtdContatores = 0;
		int qtdDisjuntores = 0;
		int qtdReleTermico = 0;
		int qtdTemporizador = 0;
		int qtdFaltaFase = 0;
		// These presence flags start true and are cleared only when a count falls below its
		// minimum. Every one of them must stay true for the quantity check to pass.
		bool temSinaleiros = true;
		bool temEmergencia = true;
		bool temContatores = true;
		bool temDisjuntor = true;
		bool temReleTermico = true;
		bool temFaltaFase = true;
		bool temTemporizador = true;
		bool motorPartiu = true;
		// Results of the powered tests. Each starts false and is set true when the matching module
		// is found without DESENERGIZADO after a Validar call. The extended tests can later set
		// some of them back to false.
		bool emergenciaOk = false;
		bool disjuntorOk = false;
		bool contatorOk = false;
		bool releTermicoOk = false;
		bool temporizadorOk = false;
		bool faltaFaseOk = false;
		bool motorEnergizado = false;
		bool motorEnergizadoReverso = false;
		bool fasesInvertidas = false;
		// The contactors found energized in the forward run and in the reverse run. The reverse
		// run skips primeiroContator, so the two runs must energize different contactors.
		ModuloContator primeiroContator = null;
		ModuloContator segundoContator = null;
		// Wiring verdicts, one per module kind. Most are only ever set true, so one passing module
		// of that kind is enough. contatorConectado is the exception.
		bool alimentacaoConectada = false;
		bool motorConectado = false;
		bool disjuntorConectado = false;
		bool contatorConectado = false;
		bool releTermicoConectado = false;
		bool faltaFaseConectado = false;
		bool sinaleirosConectados = false;
		bool emergenciaConectada = false;
		// Shared wire counter. It is reset to zero at the start of each module's branch, so no
		// count carries over from one module to the next.
		int qtdConexoes = 0;
		// Counts every module kind the grader cares about. Kinds not listed here, such as the
		// power supply and the motor, are not counted.
		for (int i = 0; i < ModuloBase.g_VetModulos.Count; i++)
		{
			ModuloBase modulo = ModuloBase.g_VetModulos[i];
			if (modulo.Modulo == ModuloEnum.SINALEIROS_BOTOES)
			{
				qtdSinaleiros++;
			}
			else if (modulo.Modulo == ModuloEnum.BOTAO_EMERGENCIA)
			{
				qtdEmergencia++;
			}
			else if (modulo.Modulo == ModuloEnum.CONTATOR)
			{
				qtdContatores++;
			}
			else if (modulo.Modulo == ModuloEnum.DISJUNTOR_TRIPOLAR)
			{
				qtdDisjuntores++;
			}
			else if (modulo.Modulo == ModuloEnum.RELE_TERMICO)
			{
				qtdReleTermico++;
			}
			else if (modulo.Modulo == ModuloEnum.TEMPORIZADOR_ESTRELA_TRIANGULO)
			{
				qtdTemporizador++;
			}
			else if (modulo.Modulo == ModuloEnum.RELE_FALTA_FASE)
			{
				qtdFaltaFase++;
			}
		}
		// Minimums: at least 2 signal/button modules, at least 4 contactors and at least 1 of each
		// other listed kind.
		if (qtdSinaleiros < 2)
		{
			temSinaleiros = false;
		}
		if (qtdEmergencia == 0)
		{
			temEmergencia = false;
		}
		if (qtdContatores < 4)
		{
			temContatores = false;
		}
		if (qtdDisjuntores == 0)
		{
			temDisjuntor = false;
		}
		if (qtdReleTermico == 0)
		{
			temReleTermico = false;
		}
		if (qtdTemporizador == 0)
		{
			temTemporizador = false;
		}
		if (qtdFaltaFase == 0)
		{
			temFaltaFase = false;
		}
		// Any count above its expected number marks extra parts. This does not clear
		// g_qtdPecasCorreta, so a build can have every required part and extra parts at the same
		// time.
		if (qtdSinaleiros > 2 || qtdEmergencia > 1 || qtdContatores > 4 || qtdDisjuntores > 1 || qtdReleTermico > 1 || qtdTemporizador > 1 || qtdFaltaFase > 1)
		{
			CorrecaoManager.g_pecasAmais = true;
		}
		// This method only ever sets these CorrecaoManager flags to true, so a true value from an
		// earlier run is left in place.
		if (temSinaleiros && temEmergencia && temContatores && temDisjuntor && temReleTermico && temTemporizador && temFaltaFase)
		{
			CorrecaoManager.g_qtdPecasCorreta = true;
		}
		// Wiring pass. For each module it walks vetFios[j][k], where j is the terminal slot and k
		// is each wire on that slot. A wire counts when either end, vetModulo[0] or vetModulo[1],
		// is a module of the expected kind and j is one of the slots allowed for that kind.
		for (int i = 0; i < ModuloBase.g_VetModulos.Count; i++)
		{
			ModuloBase modulo = ModuloBase.g_VetModulos[i];
			if (modulo.Modulo == ModuloEnum.ALIMENTACAO)
			{
				qtdConexoes = 0;
				for (int j = 0; j < modulo.vetFios.Length; j++)
				{
					for (int k = 0; k < modulo.vetFios[j].Count; k++)
					{
						Fio fio = modulo.vetFios[j][k];
						if (fio != null)
						{
							// The else-if order decides which slot list applies. A wire whose two
							// ends are both listed kinds is judged only by the first branch that
							// matches.
							if (fio.vetModulo[0].Modulo == ModuloEnum.DISJUNTOR_TRIPOLAR || fio.vetModulo[1].Modulo == ModuloEnum.DISJUNTOR_TRIPOLAR)
							{
								// A breaker wire counts on slots 0 to 5.
								if (j == 0 || j == 1 || j == 2 || j == 3 || j == 4 || j == 5)
								{
									qtdConexoes++;
								}
							}
							else if (fio.vetModulo[0].Modulo == ModuloEnum.RELE_FALTA_FASE || fio.vetModulo[1].Modulo == ModuloEnum.RELE_FALTA_FASE)
							{
								if (j == 0 || j == 1 || j == 2 || j == 3 || j == 4 || j == 5 || j == 10 || j == 12 || j == 14 || j == 16 || j == 18)
								{
									qtdConexoes++;
								}
							}
							else if (fio.vetModulo[0].Modulo == ModuloEnum.MOTOR_TRIFASICO6 || fio.vetModulo[1].Modulo == ModuloEnum.MOTOR_TRIFASICO6)
							{
								if (j == 8 || j == 9)
								{
									qtdConexoes++;
								}
							}
							else if (fio.vetModulo[0].Modulo == ModuloEnum.CONTATOR || fio.vetModulo[1].Modulo == ModuloEnum.CONTATOR)
							{
								if (j == 11 || j == 13 || j == 15 || j == 17 || j == 19)
								{
									qtdConexoes++;
								}
							}
							else if (fio.vetModulo[0].Modulo == ModuloEnum.SINALEIROS_BOTOES || fio.vetModulo[1].Modulo == ModuloEnum.SINALEIROS_BOTOES)
							{
								if (j == 11 || j == 13 || j == 15 || j == 17 || j == 19)
								{
									qtdConexoes++;
								}
							}
							else if (fio.vetModulo[0].Modulo == ModuloEnum.TEMPORIZADOR_ESTRELA_TRIANGULO || fio.vetModulo[1].Modulo == ModuloEnum.TEMPORIZADOR_ESTRELA_TRIANGULO)
							{
								if (j == 11 || j == 13 || j == 15 || j == 17 || j == 19)
								{
									qtdConexoes++;
								}
							}
						}
					}
				}
				// The power supply passes with 9 to 15 counted wires. For example, six breaker
				// wires on slots 0 to 5 plus three more counted wires gives 9 and passes. The six
				// breaker wires alone give 6 and fail.
				if (qtdConexoes != 0 && qtdConexoes >= 9 && qtdConexoes <= 15)
				{
					alimentacaoConectada = true;
				}
			}
			else if (modulo.Modulo == ModuloEnum.DISJUNTOR_TRIPOLAR)
			{
				qtdConexoes = 0;
				for (int j = 0; j < modulo.vetFios.Length; j++)
				{
					for (int k = 0; k < modulo.vetFios[j].Count; k++)
					{
						Fio fio = modulo.vetFios[j][k];
						if (fio != null)
						{
							// The breaker accepts power-supply and phase-loss-relay wires only on
							// even slots 0, 2 and 4, and contactor wires only on odd slots 1, 3
							// and 5.
							if (fio.vetModulo[0].Modulo == ModuloEnum.ALIMENTACAO || fio.vetModulo[1].Modulo == ModuloEnum.ALIMENTACAO)
							{
								if (j == 0 || j == 2 || j == 4)
								{
									qtdConexoes++;
								}
							}
							else if (fio.vetModulo[0].Modulo == ModuloEnum.RELE_FALTA_FASE || fio.vetModulo[1].Modulo == ModuloEnum.RELE_FALTA_FASE)
							{
								if (j == 0 || j == 2 || j == 4)
								{
									qtdConexoes++;
								}
							}
							else if (fio.vetModulo[0].Modulo == ModuloEnum.CONTATOR || fio.vetModulo[1].Modulo == ModuloEnum.CONTATOR)
							{
								if (j == 1 || j == 3 || j == 5)
								{
									qtdConexoes++;
								}
							}
						}
					}
				}
				// The breaker passes with 6 to 9 counted wires. For example, three input wires
				// plus three contactor wires gives 6.
				if (qtdConexoes != 0 && qtdConexoes >= 6 && qtdConexoes <= 9)
				{
					disjuntorConectado = true;
				}
			}
			else if (modulo.Modulo == ModuloEnum.CONTATOR)
			{
				qtdConexoes = 0;
				for (int j = 0; j < modulo.vetFios.Length; j++)
				{
					for (int k = 0; k < modulo.vetFios[j].Count; k++)
					{
						Fio fio = modulo.vetFios[j][k];
						if (fio != null)
						{
							// A wire is recognised as going to another contactor only when its
							// matching end is not this module. This keeps a wire from counting on
							// its own module.
							if (fio.vetModulo[0].Modulo == ModuloEnum.DISJUNTOR_TRIPOLAR || fio.vetModulo[1].Modulo == ModuloEnum.DISJUNTOR_TRIPOLAR)
							{
								if (j == 10 || j == 12 || j == 14)
								{
									qtdConexoes++;
								}
							}
							else if (fio.vetModulo[0].Modulo == ModuloEnum.RELE_TERMICO || fio.vetModulo[1].Modulo == ModuloEnum.RELE_TERMICO)
							{
								if (j == 11 || j == 13 || j == 15)
								{
									qtdConexoes++;
								}
							}
							else if (fio.vetModulo[0].Modulo == ModuloEnum.ALIMENTACAO || fio.vetModulo[1].Modulo == ModuloEnum.ALIMENTACAO)
							{
								if (j == 9)
								{
									qtdConexoes++;
								}
							}
							else if (fio.vetModulo[0].Modulo == ModuloEnum.SINALEIROS_BOTOES || fio.vetModulo[1].Modulo == ModuloEnum.SINALEIROS_BOTOES)
							{
								if (j == 4 || j == 5 || j == 6 || j == 7 || j == 9)
								{
									qtdConexoes++;
								}
							}
							else if ((fio.vetModulo[0] != modulo && fio.vetModulo[0].Modulo == ModuloEnum.CONTATOR) || (fio.vetModulo[1] != modulo && fio.vetModulo[1].Modulo == ModuloEnum.CONTATOR))
							{
								if (j == 4 || j == 5 || j == 6 || j == 7 || j == 8 || j == 9 || j == 10 || j == 11 || j == 12 || j == 13 || j == 14 || j == 15)
								{
									qtdConexoes++;
								}
							}
						}
					}
				}
				// Unlike the other verdicts, this one is overwritten for every contactor,
				// including the else branch. After the loop it holds the result for the last
				// contactor in g_VetModulos only.
				if (qtdConexoes != 0 && qtdConexoes >= 7 && qtdConexoes <= 20)
				{
					contatorConectado = true;
				}
				else
				{
					contatorConectado = false;
				}
			}
			else if (modulo.Modulo == ModuloEnum.RELE_FALTA_FASE)
			{
				// The phase-loss relay accepts power-supply wires on slots 0 to 3, breaker wires
				// on slots 0 to 2 and a thermal-relay wire on slot 5. It passes with 5 to 8
				// counted wires.
				qtdConexoes = 0;
				for (int j = 0; j < modulo.vetFios.Length; j++)
				{
					for (int k = 0; k < modulo.vetFios[j].Count; k++)
					{
						Fio fio = modulo.vetFios[j][k];
						if (fio != null)
						{
							if (fio.vetModulo[0].Modulo == ModuloEnum.ALIMENTACAO || fio.vetModulo[1].Modulo == ModuloEnum.ALIMENTACAO)
							{
								if (j == 0 || j == 1 || j == 2 || j == 3)
								{
									qtdConexoes++;
								}
							}
							else if (fio.vetModulo[0].Modulo == ModuloEnum.DISJUNTOR_TRIPOLAR || fio.vetModulo[1].Modulo == ModuloEnum.DISJUNTOR_TRIPOLAR)
							{
								if (j == 0 || j == 1 || j == 2)
								{
									qtdConexoes++;
								}
							}
							else if (fio.vetModulo[0].Modulo == ModuloEnum.RELE_TERMICO || fio.vetModulo[1].Modulo == ModuloEnum.RELE_TERMICO)
							{
								if (j == 5)
								{
									qtdConexoes++;
								}
							}
						}
					}
				}
				if (qtdConexoes != 0 && qtdConexoes >= 5 && qtdConexoes <= 8)
				{
					faltaFaseConectado = true;
				}
			}
			else if (modulo.Modulo == ModuloEnum.RELE_TERMICO)
			{
				// The thermal relay must count exactly 8 wires. One wire on each allowed slot
				// gives this total: slot 2 to the phase-loss relay, slot 3 to the emergency
				// button, slots 4, 6 and 8 to contactors, and slots 5, 7 and 9 to the motor, so 1
				// + 1 + 3 + 3 = 8.
				qtdConexoes = 0;
				for (int j = 0; j < modulo.vetFios.Length; j++)
				{
					for (int k = 0; k < modulo.vetFios[j].Count; k++)
					{
						Fio fio = modulo.vetFios[j][k];
						if (fio != null)
						{
							if (fio.vetModulo[0].Modulo == ModuloEnum.RELE_FALTA_FASE || fio.vetModulo[1].Modulo == ModuloEnum.RELE_FALTA_FASE)
							{
								if (j == 2)
								{
									qtdConexoes++;
								}
							}
							else if (fio.vetModulo[0].Modulo == ModuloEnum.BOTAO_EMERGENCIA || fio.vetModulo[1].Modulo == ModuloEnum.BOTAO_EMERGENCIA)
							{
								if (j == 3)
								{
									qtdConexoes++;
								}
							}
							else if (fio.vetModulo[0].Modulo == ModuloEnum.CONTATOR || fio.vetModulo[1].Modulo == ModuloEnum.CONTATOR)
							{
								if (j == 4 || j == 6 || j == 8)
								{
									qtdConexoes++;
								}
							}
							else if (fio.vetModulo[0].Modulo == ModuloEnum.MOTOR_TRIFASICO6 || fio.vetModulo[1].Modulo == ModuloEnum.MOTOR_TRIFASICO6)
							{
								if (j == 5 || j == 7 || j == 9)
								{
									qtdConexoes++;
								}
							}
						}
					}
				}
				// Both a missing wire and an extra wire on an allowed slot fail this exact match.
				if (qtdConexoes == 8)
				{
					releTermicoConectado = true;
				}
			}
			else if (modulo.Modulo == ModuloEnum.SINALEIROS_BOTOES)
			{
				qtdConexoes = 0;
				for (int j = 0; j < modulo.vetFios.Length; j++)
				{
					for (int k = 0; k < modulo.vetFios[j].Count; k++)
					{
						Fio fio = modulo.vetFios[j][k];
						if (fio != null)
						{
							if (fio.vetModulo[0].Modulo == ModuloEnum.ALIMENTACAO || fio.vetModulo[1].Modulo == ModuloEnum.ALIMENTACAO)
							{
								if (j == 1 || j == 3)
								{
									qtdConexoes++;
								}
							}
							else if (fio.vetModulo[0].Modulo == ModuloEnum.BOTAO_EMERGENCIA || fio.vetModulo[1].Modulo == ModuloEnum.BOTAO_EMERGENCIA)
							{
								if (j == 6)
								{
									qtdConexoes++;
								}
							}
							else if (fio.vetModulo[0].Modulo == ModuloEnum.CONTATOR || fio.vetModulo[1].Modulo == ModuloEnum.CONTATOR)
							{
								if (j == 0 || j == 1 || j == 2 || j == 3 || j == 6 || j == 7 || j == 8 || j == 9 || j == 10 || j == 11)
								{
									qtdConexoes++;
								}
							}
							else if (fio.vetModulo[0].Modulo == ModuloEnum.SINALEIROS_BOTOES && fio.vetModulo[1].Modulo == ModuloEnum.SINALEIROS_BOTOES)
							{
								if (j == 4 || j == 5 || j == 6 || j == 7)
								{
									qtdConexoes++;
								}
							}
						}
					}
				}
				// A signal module with no counted wires leaves the flag unchanged. A count outside
				// 2 to 18 sets the flag false and the break leaves the whole wiring loop, so
				// modules later in g_VetModulos are not examined in this pass.
				if (qtdConexoes != 0)
				{
					if (qtdConexoes >= 2 && qtdConexoes <= 18)
					{
						sinaleirosConectados = true;
					}
					else
					{
						sinaleirosConectados = false;
						break;
					}
				}
			}
			else if (modulo.Modulo == ModuloEnum.BOTAO_EMERGENCIA)
			{
				// The emergency button must count exactly 2 wires: slot 2 to the thermal relay and
				// slot 3 to a signal/button module.
				qtdConexoes = 0;
				for (int j = 0; j < modulo.vetFios.Length; j++)
				{
					for (int k = 0; k < modulo.vetFios[j].Count; k++)
					{
						Fio fio = modulo.vetFios[j][k];
						if (fio != null)
						{
							if (fio.vetModulo[0].Modulo == ModuloEnum.RELE_TERMICO || fio.vetModulo[1].Modulo == ModuloEnum.RELE_TERMICO)
							{
								if (j == 2)
								{
									qtdConexoes++;
								}
							}
							else if (fio.vetModulo[0].Modulo == ModuloEnum.SINALEIROS_BOTOES || fio.vetModulo[1].Modulo == ModuloEnum.SINALEIROS_BOTOES)
							{
								if (j == 3)
								{
									qtdConexoes++;
								}
							}
						}
					}
				}
				if (qtdConexoes == 2)
				{
					emergenciaConectada = true;
				}
			}
			else if (modulo.Modulo == ModuloEnum.MOTOR_TRIFASICO6)
			{
				// The motor must count exactly 7 wires: slots 0, 2 and 4 to the thermal relay,
				// slot 6 to the power supply, and slots 1, 3 and 5 to contactors, so 3 + 1 + 3 =
				// 7.
				qtdConexoes = 0;
				for (int j = 0; j < modulo.vetFios.Length; j++)
				{
					for (int k = 0; k < modulo.vetFios[j].Count; k++)
					{
						Fio fio = modulo.vetFios[j][k];
						if (fio != null)
						{
							if (fio.vetModulo[0].Modulo == ModuloEnum.RELE_TERMICO || fio.vetModulo[1].Modulo == ModuloEnum.RELE_TERMICO)
							{
								if (j == 0 || j == 2 || j == 4)
								{
									qtdConexoes++;
								}
							}
							else if (fio.vetModulo[0].Modulo == ModuloEnum.ALIMENTACAO || fio.vetModulo[1].Modulo == ModuloEnum.ALIMENTACAO)
							{
								if (j == 6)
								{
									qtdConexoes++;
								}
							}
							else if (fio.vetModulo[0].Modulo == ModuloEnum.CONTATOR || fio.vetModulo[1].Modulo == ModuloEnum.CONTATOR)
							{
								if (j == 1 || j == 3 || j == 5)
								{
									qtdConexoes++;
								}
							}
						}
					}
				}
				if (qtdConexoes == 7)
				{
					motorConectado = true;
				}
			}
		}
		// Every wiring verdict must hold. This includes contatorConectado, which reflects only the
		// last contactor.
		if (alimentacaoConectada && disjuntorConectado && contatorConectado && releTermicoConectado && faltaFaseConectado && motorConectado && emergenciaConectada && sinaleirosConectados)
		{
			CorrecaoManager.g_todasPecasConectadasCorretas = true;
		}
		// Powered setup. It turns on the supply and the breaker, sets taLigado false on the
		// emergency button and resets the star-delta timer, calling Validar after each switch.
		// Later steps assume this starting state.
		for (int i = 0; i < ModuloBase.g_VetModulos.Count; i++)
		{
			ModuloBase modulo = ModuloBase.g_VetModulos[i];
			if (modulo.Modulo == ModuloEnum.ALIMENTACAO)
			{
				modulo.taLigado = true;
				Win.g_res.levelMain.validaManager.Validar();
			}
			else if (modulo.Modulo == ModuloEnum.DISJUNTOR_TRIPOLAR)
			{
				modulo.taLigado = true;
				Win.g_res.levelMain.validaManager.Validar();
				// The breaker and the emergency button are read right after their own Validar
				// call. This gives an early pass that the checks further down can add to.
				if (!modulo.Erro.Contains(ErroEnum.DESENERGIZADO))
				{
					disjuntorOk = true;
				}
			}
			else if (modulo.Modulo == ModuloEnum.BOTAO_EMERGENCIA)
			{
				modulo.taLigado = false;
				Win.g_res.levelMain.validaManager.Validar();
				if (!modulo.Erro.Contains(ErroEnum.DESENERGIZADO))
				{
					emergenciaOk = true;
				}
			}
			else if (modulo.Modulo == ModuloEnum.TEMPORIZADOR_ESTRELA_TRIANGULO)
			{
				((ModuloTemporizadorEstrelaTriangulo)modulo).taLigado = false;
				((ModuloTemporizadorEstrelaTriangulo)modulo).forcaTrocarContatos = false;
				((ModuloTemporizadorEstrelaTriangulo)modulo)._tempoSelec = 30;
			}
		}
		// Forward start test. For each signal/button module it pulses green, checks the motor,
		// then pulses red and checks again. It stops at the first pulse that energizes the motor.
		// Either button may therefore act as the start button here.
		motorPartiu = false;
		for (int i = 0; i < ModuloBase.g_VetModulos.Count; i++)
		{
			ModuloBase modulo = ModuloBase.g_VetModulos[i];
			if (modulo.Modulo == ModuloEnum.SINALEIROS_BOTOES)
			{
				((ModuloSinaleirosBotoes)modulo).botaoVerdePress = true;
				// Each button is set true then false, with a Validar after each, which makes a
				// press and release. The motor is read after the release.
				Win.g_res.levelMain.validaManager.Validar();
				((ModuloSinaleirosBotoes)modulo).botaoVerdePress = false;
				Win.g_res.levelMain.validaManager.Validar();
				// Only the first motor in g_VetModulos is read, because the inner loop breaks
				// after it whatever its state.
				for (int j = 0; j < ModuloBase.g_VetModulos.Count; j++)
				{
					ModuloBase moduloMotor = ModuloBase.g_VetModulos[j];
					if (moduloMotor.Modulo == ModuloEnum.MOTOR_TRIFASICO6)
					{
						if (!moduloMotor.Erro.Contains(ErroEnum.DESENERGIZADO))
						{
							motorPartiu = true;
						}
						break;
					}
				}
				if (motorPartiu)
				{
					break;
				}
				((ModuloSinaleirosBotoes)modulo).botaoVermelhoPress = true;
				Win.g_res.levelMain.validaManager.Validar();
				((ModuloSinaleirosBotoes)modulo).botaoVermelhoPress = false;
				Win.g_res.levelMain.validaManager.Validar();
				for (int j = 0; j < ModuloBase.g_VetModulos.Count; j++)
				{
					ModuloBase moduloMotor = ModuloBase.g_VetModulos[j];
					if (moduloMotor.Modulo == ModuloEnum.MOTOR_TRIFASICO6)
					{
						if (!moduloMotor.Erro.Contains(ErroEnum.DESENERGIZADO))
						{
							motorPartiu = true;
						}
						break;
					}
				}
				if (motorPartiu)
				{
					break;
				}
			}
		}
		// While the motor runs forward, it records the first energized contactor as
		// primeiroContator. It also marks the thermal relay, the timer and the phase-loss relay as
		// passing if they have power.
		for (int i = 0; i < ModuloBase.g_VetModulos.Count; i++)
		{
			ModuloBase modulo = ModuloBase.g_VetModulos[i];
			if (modulo.Modulo == ModuloEnum.CONTATOR)
			{
				if (!modulo.Erro.Contains(ErroEnum.DESENERGIZADO))
				{
					if (primeiroContator == null)
					{
						primeiroContator = (ModuloContator)modulo;
					}
					contatorOk = true;
				}
			}
			else if (modulo.Modulo == ModuloEnum.RELE_TERMICO)
			{
				if (!modulo.Erro.Contains(ErroEnum.DESENERGIZADO))
				{
					releTermicoOk = true;
				}
			}
			else if (modulo.Modulo == ModuloEnum.TEMPORIZADOR_ESTRELA_TRIANGULO)
			{
				if (!modulo.Erro.Contains(ErroEnum.DESENERGIZADO))
				{
					temporizadorOk = true;
				}
			}
			else if (modulo.Modulo == ModuloEnum.RELE_FALTA_FASE && !modulo.Erro.Contains(ErroEnum.DESENERGIZADO))
			{
				faltaFaseOk = true;
			}
		}
		// Validar is called again before the breaker and emergency button are re-read. These flags
		// are only set true, so a pass from the earlier check is kept.
		Win.g_res.levelMain.validaManager.Validar();
		for (int i = 0; i < ModuloBase.g_VetModulos.Count; i++)
		{
			ModuloBase modulo = ModuloBase.g_VetModulos[i];
			if (modulo.Modulo == ModuloEnum.DISJUNTOR_TRIPOLAR)
			{
				if (!modulo.Erro.Contains(ErroEnum.DESENERGIZADO))
				{
					disjuntorOk = true;
				}
			}
			else if (modulo.Modulo == ModuloEnum.BOTAO_EMERGENCIA && !modulo.Erro.Contains(ErroEnum.DESENERGIZADO))
			{
				emergenciaOk = true;
			}
		}
		Win.g_res.levelMain.validaManager.Validar();
		for (int i = 0; i < ModuloBase.g_VetModulos.Count; i++)
		{
			ModuloBase modulo = ModuloBase.g_VetModulos[i];
			if (modulo.Modulo == ModuloEnum.MOTOR_TRIFASICO6)
			{
				if (!modulo.Erro.Contains(ErroEnum.DESENERGIZADO))
				{
					motorEnergizado = true;
				}
				// It records the phase order seen in the forward run. If there are several motors,
				// the last one in the list wins.
				fasesInvertidas = ((ModuloMotorTrifasico6)modulo).FasesTrocadas;
			}
		}
		// The supply is switched off and then on, with a Validar after each, so that the running
		// forward state is dropped before the reverse test.
		for (int i = 0; i < ModuloBase.g_VetModulos.Count; i++)
		{
			ModuloBase modulo = ModuloBase.g_VetModulos[i];
			if (modulo.Modulo == ModuloEnum.ALIMENTACAO)
			{
				modulo.taLigado = false;
				Win.g_res.levelMain.validaManager.Validar();
				modulo.taLigado = true;
				Win.g_res.levelMain.validaManager.Validar();
			}
		}
		motorPartiu = false;
		// Reverse start test. It walks the modules from the end of the list and pulses red before
		// green, the opposite of the forward test. This way a different button or module can start
		// the motor in the other direction.
		for (int i = ModuloBase.g_VetModulos.Count - 1; i >= 0; i--)
		{
			ModuloBase modulo = ModuloBase.g_VetModulos[i];
			if (modulo.Modulo == ModuloEnum.SINALEIROS_BOTOES)
			{
				((ModuloSinaleirosBotoes)modulo).botaoVermelhoPress = true;
				Win.g_res.levelMain.validaManager.Validar();
				((ModuloSinaleirosBotoes)modulo).botaoVermelhoPress = false;
				Win.g_res.levelMain.validaManager.Validar();
				for (int j = 0; j < ModuloBase.g_VetModulos.Count; j++)
				{
					ModuloBase moduloMotor = ModuloBase.g_VetModulos[j];
					if (moduloMotor.Modulo == ModuloEnum.MOTOR_TRIFASICO6)
					{
						if (!moduloMotor.Erro.Contains(ErroEnum.DESENERGIZADO))
						{
							motorPartiu = true;
						}
						break;
					}
				}
				if (motorPartiu)
				{
					break;
				}
				((ModuloSinaleirosBotoes)modulo).botaoVerdePress = true;
				Win.g_res.levelMain.validaManager.Validar();
				((ModuloSinaleirosBotoes)modulo).botaoVerdePress = false;
				Win.g_res.levelMain.validaManager.Validar();
				for (int j = 0; j < ModuloBase.g_VetModulos.Count; j++)
				{
					ModuloBase moduloMotor = ModuloBase.g_VetModulos[j];
					if (moduloMotor.Modulo == ModuloEnum.MOTOR_TRIFASICO6)
					{
						if (!moduloMotor.Erro.Contains(ErroEnum.DESENERGIZADO))
						{
							motorPartiu = true;
						}
						break;
					}
				}
				if (motorPartiu)
				{
					break;
				}
			}
		}
		for (int i = 0; i < ModuloBase.g_VetModulos.Count; i++)
		{
			ModuloBase modulo = ModuloBase.g_VetModulos[i];
			if (modulo.Modulo == ModuloEnum.CONTATOR)
			{
				// The second contactor must be energized and must differ from primeiroContator.
				// contatorOk is set here too, but it was already set true in the forward run if a
				// contactor had power.
				if (!modulo.Erro.Contains(ErroEnum.DESENERGIZADO) && primeiroContator != modulo)
				{
					if (segundoContator == null)
					{
						segundoContator = (ModuloContator)modulo;
					}
					contatorOk = true;
				}
			}
			else if (modulo.Modulo == ModuloEnum.RELE_TERMICO)
			{
				if (!modulo.Erro.Contains(ErroEnum.DESENERGIZADO))
				{
					releTermicoOk = true;
				}
			}
			else if (modulo.Modulo == ModuloEnum.TEMPORIZADOR_ESTRELA_TRIANGULO)
			{
				if (!modulo.Erro.Contains(ErroEnum.DESENERGIZADO))
				{
					temporizadorOk = true;
				}
			}
			else if (modulo.Modulo == ModuloEnum.RELE_FALTA_FASE && !modulo.Erro.Contains(ErroEnum.DESENERGIZADO))
			{
				faltaFaseOk = true;
			}
		}
		Win.g_res.levelMain.validaManager.Validar();
		for (int i = 0; i < ModuloBase.g_VetModulos.Count; i++)
		{
			ModuloBase modulo = ModuloBase.g_VetModulos[i];
			if (modulo.Modulo == ModuloEnum.DISJUNTOR_TRIPOLAR)
			{
				if (!modulo.Erro.Contains(ErroEnum.DESENERGIZADO))
				{
					disjuntorOk = true;
				}
			}
			else if (modulo.Modulo == ModuloEnum.BOTAO_EMERGENCIA && !modulo.Erro.Contains(ErroEnum.DESENERGIZADO))
			{
				emergenciaOk = true;
			}
		}
		Win.g_res.levelMain.validaManager.Validar();
		for (int i = 0; i < ModuloBase.g_VetModulos.Count; i++)
		{
			ModuloBase modulo = ModuloBase.g_VetModulos[i];
			if (modulo.Modulo == ModuloEnum.MOTOR_TRIFASICO6)
			{
				if (!modulo.Erro.Contains(ErroEnum.DESENERGIZADO))
				{
					motorEnergizadoReverso = true;
				}
				// This compares the reverse phase order with the forward one and is true only when
				// they differ. For example, forward false and reverse true gives (!true == false)
				// = true. Forward false and reverse false gives (!false == false) = false.
				fasesInvertidas = !((ModuloMotorTrifasico6)modulo).FasesTrocadas == fasesInvertidas;
			}
		}
		// The basic powered test passes only if the motor started forward and in reverse, and the
		// breaker, emergency button, contactor, thermal relay, timer and phase-loss relay each had
		// power at some point.
		if (disjuntorOk && emergenciaOk && releTermicoOk && motorPartiu && contatorOk && temporizadorOk && faltaFaseOk && motorEnergizado && motorEnergizadoReverso)
		{
			CorrecaoManager.g_sistemaEnergizadoCorreto = true;
		}
		// The extended trip tests run only when the basic gate passed. Each one flips one module,
		// checks the motor and restores the module. Most failures clear one of the ok flags used
		// in the final gate.
		if (CorrecaoManager.g_sistemaEnergizadoCorreto)
		{
			for (int i = 0; i < ModuloBase.g_VetModulos.Count; i++)
			{
				ModuloBase modulo = ModuloBase.g_VetModulos[i];
				if (modulo.Modulo == ModuloEnum.BOTAO_EMERGENCIA)
				{
					// With the emergency module's taLigado set true, the motor must be
					// de-energized. motorEnergizado is reused from here on to mean the motor
					// reacted correctly, and it is cleared if power remains.
					modulo.taLigado = true;
					Win.g_res.levelMain.validaManager.Validar();
				}
			}
			for (int i = 0; i < ModuloBase.g_VetModulos.Count; i++)
			{
				ModuloBase modulo = ModuloBase.g_VetModulos[i];
				if (modulo.Modulo == ModuloEnum.MOTOR_TRIFASICO6 && !modulo.Erro.Contains(ErroEnum.DESENERGIZADO))
				{
					motorEnergizado = false;
				}
			}
			for (int i = 0; i < ModuloBase.g_VetModulos.Count; i++)
			{
				ModuloBase modulo = ModuloBase.g_VetModulos[i];
				if (modulo.Modulo == ModuloEnum.BOTAO_EMERGENCIA)
				{
					modulo.taLigado = false;
					Win.g_res.levelMain.validaManager.Validar();
				}
			}
			// Restart test after the emergency is released. It uses the same green-then-red pulse
			// sequence as the forward test.
			motorPartiu = false;
			for (int i = 0; i < ModuloBase.g_VetModulos.Count; i++)
			{
				ModuloBase modulo = ModuloBase.g_VetModulos[i];
				if (modulo.Modulo == ModuloEnum.SINALEIROS_BOTOES)
				{
					((ModuloSinaleirosBotoes)modulo).botaoVerdePress = true;
					Win.g_res.levelMain.validaManager.Validar();
					((ModuloSinaleirosBotoes)modulo).botaoVerdePress = false;
					Win.g_res.levelMain.validaManager.Validar();
					for (int j = 0; j < ModuloBase.g_VetModulos.Count; j++)
					{
						ModuloBase moduloMotor = ModuloBase.g_VetModulos[j];
						if (moduloMotor.Modulo == ModuloEnum.MOTOR_TRIFASICO6)
						{
							if (!moduloMotor.Erro.Contains(ErroEnum.DESENERGIZADO))
							{
								motorPartiu = true;
							}
							break;
						}
					}
					if (motorPartiu)
					{
						break;
					}
					((ModuloSinaleirosBotoes)modulo).botaoVermelhoPress = true;
					Win.g_res.levelMain.validaManager.Validar();
					((ModuloSinaleirosBotoes)modulo).botaoVermelhoPress = false;
					Win.g_res.levelMain.validaManager.Validar();
					for (int j = 0; j < ModuloBase.g_VetModulos.Count; j++)
					{
						ModuloBase moduloMotor = ModuloBase.g_VetModulos[j];
						if (moduloMotor.Modulo == ModuloEnum.MOTOR_TRIFASICO6)
						{
							if (!moduloMotor.Erro.Contains(ErroEnum.DESENERGIZADO))
							{
								motorPartiu = true;
							}
							break;
						}
					}
					if (motorPartiu)
					{
						break;
					}
				}
			}
			// Stop test, entered only after a successful restart. motorPartiu is reset and now
			// means the motor became de-energized, so the checks below look for DESENERGIZADO
			// without negation. If the restart failed, motorPartiu stays false and the final gate
			// fails.
			if (motorPartiu)
			{
				motorPartiu = false;
				for (int i = 0; i < ModuloBase.g_VetModulos.Count; i++)
				{
					ModuloBase modulo = ModuloBase.g_VetModulos[i];
					if (modulo.Modulo == ModuloEnum.SINALEIROS_BOTOES)
					{
						((ModuloSinaleirosBotoes)modulo).botaoVermelhoPress = true;
						Win.g_res.levelMain.validaManager.Validar();
						((ModuloSinaleirosBotoes)modulo).botaoVermelhoPress = false;
						Win.g_res.levelMain.validaManager.Validar();
						for (int j = 0; j < ModuloBase.g_VetModulos.Count; j++)
						{
							ModuloBase moduloMotor = ModuloBase.g_VetModulos[j];
							if (moduloMotor.Modulo == ModuloEnum.MOTOR_TRIFASICO6)
							{
								if (moduloMotor.Erro.Contains(ErroEnum.DESENERGIZADO))
								{
									motorPartiu = true;
								}
								break;
							}
						}
						if (motorPartiu)
						{
							break;
						}
						((ModuloSinaleirosBotoes)modulo).botaoVerdePress = true;
						Win.g_res.levelMain.validaManager.Validar();
						((ModuloSinaleirosBotoes)modulo).botaoVerdePress = false;
						Win.g_res.levelMain.validaManager.Validar();
						for (int j = 0; j < ModuloBase.g_VetModulos.Count; j++)
						{
							ModuloBase moduloMotor = ModuloBase.g_VetModulos[j];
							if (moduloMotor.Modulo == ModuloEnum.MOTOR_TRIFASICO6)
							{
								if (moduloMotor.Erro.Contains(ErroEnum.DESENERGIZADO))
								{
									motorPartiu = true;
								}
								break;
							}
						}
						if (motorPartiu)
						{
							break;
						}
					}
				}
			}
			// After the stop sequence the motor must be off, otherwise motorEnergizado is cleared.
			for (int i = 0; i < ModuloBase.g_VetModulos.Count; i++)
			{
				ModuloBase modulo = ModuloBase.g_VetModulos[i];
				if (modulo.Modulo == ModuloEnum.MOTOR_TRIFASICO6 && !modulo.Erro.Contains(ErroEnum.DESENERGIZADO))
				{
					motorEnergizado = false;
				}
			}
			// Green is pulsed to start the motor again, so that the thermal-relay trip below is
			// tested while the motor is running.
			for (int i = 0; i < ModuloBase.g_VetModulos.Count; i++)
			{
				ModuloBase modulo = ModuloBase.g_VetModulos[i];
				if (modulo.Modulo == ModuloEnum.SINALEIROS_BOTOES)
				{
					((ModuloSinaleirosBotoes)modulo).botaoVerdePress = true;
					Win.g_res.levelMain.validaManager.Validar();
					((ModuloSinaleirosBotoes)modulo).botaoVerdePress = false;
					Win.g_res.levelMain.validaManager.Validar();
				}
			}
			for (int i = 0; i < ModuloBase.g_VetModulos.Count; i++)
			{
				ModuloBase modulo = ModuloBase.g_VetModulos[i];
				if (modulo.Modulo == ModuloEnum.RELE_TERMICO)
				{
					// With the thermal relay's taLigado false, neither the motor nor any contactor
					// may keep power, otherwise releTermicoOk is cleared.
					modulo.taLigado = false;
					Win.g_res.levelMain.validaManager.Validar();
				}
			}
			for (int i = 0; i < ModuloBase.g_VetModulos.Count; i++)
			{
				ModuloBase modulo = ModuloBase.g_VetModulos[i];
				if (modulo.Modulo == ModuloEnum.MOTOR_TRIFASICO6)
				{
					if (!modulo.Erro.Contains(ErroEnum.DESENERGIZADO))
					{
						releTermicoOk = false;
					}
				}
				else if (modulo.Modulo == ModuloEnum.CONTATOR && !modulo.Erro.Contains(ErroEnum.DESENERGIZADO))
				{
					releTermicoOk = false;
				}
			}
			for (int i = 0; i < ModuloBase.g_VetModulos.Count; i++)
			{
				ModuloBase modulo = ModuloBase.g_VetModulos[i];
				if (modulo.Modulo == ModuloEnum.RELE_TERMICO)
				{
					// The thermal relay is restored and green is pulsed, so the motor is running
					// again before the breaker is switched off.
					modulo.taLigado = true;
					Win.g_res.levelMain.validaManager.Validar();
				}
			}
			for (int i = 0; i < ModuloBase.g_VetModulos.Count; i++)
			{
				ModuloBase modulo = ModuloBase.g_VetModulos[i];
				if (modulo.Modulo == ModuloEnum.SINALEIROS_BOTOES)
				{
					((ModuloSinaleirosBotoes)modulo).botaoVerdePress = true;
					Win.g_res.levelMain.validaManager.Validar();
					((ModuloSinaleirosBotoes)modulo).botaoVerdePress = false;
					Win.g_res.levelMain.validaManager.Validar();
				}
			}
			for (int i = 0; i < ModuloBase.g_VetModulos.Count; i++)
			{
				ModuloBase modulo = ModuloBase.g_VetModulos[i];
				if (modulo.Modulo == ModuloEnum.DISJUNTOR_TRIPOLAR)
				{
					// With the breaker off, the motor must lose power, otherwise disjuntorOk is
					// cleared. The breaker is then switched back on and green is pulsed to restart
					// the motor.
					modulo.taLigado = false;
					Win.g_res.levelMain.validaManager.Validar();
				}
			}
			for (int i = 0; i < ModuloBase.g_VetModulos.Count; i++)
			{
				ModuloBase modulo = ModuloBase.g_VetModulos[i];
				if (modulo.Modulo == ModuloEnum.MOTOR_TRIFASICO6 && !modulo.Erro.Contains(ErroEnum.DESENERGIZADO))
				{
					disjuntorOk = false;
				}
			}
			for (int i = 0; i < ModuloBase.g_VetModulos.Count; i++)
			{
				ModuloBase modulo = ModuloBase.g_VetModulos[i];
				if (modulo.Modulo == ModuloEnum.DISJUNTOR_TRIPOLAR)
				{
					modulo.taLigado = true;
					Win.g_res.levelMain.validaManager.Validar();
				}
			}
			for (int i = 0; i < ModuloBase.g_VetModulos.Count; i++)
			{
				ModuloBase modulo = ModuloBase.g_VetModulos[i];
				if (modulo.Modulo == ModuloEnum.SINALEIROS_BOTOES)
				{
					((ModuloSinaleirosBotoes)modulo).botaoVerdePress = true;
					Win.g_res.levelMain.validaManager.Validar();
					((ModuloSinaleirosBotoes)modulo).botaoVerdePress = false;
					Win.g_res.levelMain.validaManager.Validar();
				}
			}
			for (int i = 0; i < ModuloBase.g_VetModulos.Count; i++)
			{
				ModuloBase modulo = ModuloBase.g_VetModulos[i];
				if (modulo.Modulo == ModuloEnum.RELE_FALTA_FASE)
				{
					// With the phase-loss relay switched off, the motor must lose power, otherwise
					// faltaFaseOk is cleared. The relay is then switched back on.
					modulo.taLigado = false;
					Win.g_res.levelMain.validaManager.Validar();
				}
			}
			for (int i = 0; i < ModuloBase.g_VetModulos.Count; i++)
			{
				ModuloBase modulo = ModuloBase.g_VetModulos[i];
				if (modulo.Modulo == ModuloEnum.MOTOR_TRIFASICO6 && !modulo.Erro.Contains(ErroEnum.DESENERGIZADO))
				{
					faltaFaseOk = false;
				}
			}
			for (int i = 0; i < ModuloBase.g_VetModulos.Count; i++)
			{
				ModuloBase modulo = ModuloBase.g_VetModulos[i];
				if (modulo.Modulo == ModuloEnum.RELE_FALTA_FASE)
				{
					modulo.taLigado = true;
					Win.g_res.levelMain.validaManager.Validar();
				}
			}
			// The final gate includes the restart and stop test (motorPartiu), the phase-loss test
			// and the phase-order comparison. A build whose motor runs only one way fails here even
			// when every trip test passed.
			if (!disjuntorOk || !emergenciaOk || !releTermicoOk || !contatorOk || !motorEnergizado || !motorEnergizadoReverso || !fasesInvertidas || !motorPartiu || !faltaFaseOk)
			{
				CorrecaoManager.g_sistemaEnergizadoCorreto = false;
			}
		}
		// The report is written in every case, whether or not the powered tests ran or passed.
		// motorEnergizado may have been cleared by the emergency or stop checks.
		CorrecaoManager.EscreveRelatorio(motorEnergizado);
	}
}
