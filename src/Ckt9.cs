/*
 * Grades a wired circuit in one constructor pass over the global module list
 * ModuloBase.g_VetModulos and writes the verdicts into static flags on CorrecaoManager. It first
 * counts modules by kind to set g_pecasAmais and g_qtdPecasCorreta. It then walks each module's
 * per-terminal wire lists and checks whether the number of accepted connections falls in a fixed
 * range, which sets g_todasPecasConectadasCorretas. Finally it drives the circuit by toggling
 * taLigado and the button flags. After each change it calls validaManager.Validar and reads each
 * module's Erro list for DESENERGIZADO, and it ends by calling EscreveRelatorio.
 */
using System;

public class Ckt9
{
	public Ckt9 ()
	{
		// Presence flags start true and are cleared below only when a count falls short.
		bool temSinaleiros = true;
		bool temBotaoEmergencia = true;
		bool temContatores = true;
		bool temDisjuntorMotor = true;
		bool temReleFaltaFase = true;
		bool temTemporizador = true;
		// Filled by the first loop over the module list; kinds not listed here, such as
		// ALIMENTACAO and MOTOR_TRIFASICO12, are never counted.
		int qtdSinaleiros = 0;
		int qtdBotaoEmergencia = 0;
		int qtdContatores = 0;
		int qtdDisjuntorMotor = 0;
		int qtdReleFaltaFase = 0;
		int qtdTemporizador = 0;
		// Energized verdicts, written only by the simulation phase further down; a module counts
		// as energized when DESENERGIZADO is absent from its Erro list.
		bool botaoEmergenciaEnergizado = false;
		bool contatoresEnergizados = false;
		bool disjuntorMotorEnergizado = false;
		bool motorEnergizado = false;
		bool motorEnergizadoComutado = false;
		bool motorLigado = false;
		bool temporizadorEnergizado = false;
		bool releFaltaFaseEnergizado = false;
		// Slots for the contactors seen energized: contatorSec0 and contatorSec2 before the timer
		// is switched, contatorSec1 and contatorSec3 after it.
		ModuloContator contatorSec0 = null;
		ModuloContator contatorSec1 = null;
		ModuloContator contatorSec2 = null;
		ModuloContator contatorSec3 = null;
		// Connection verdicts, one per graded kind, combined into g_todasPecasConectadasCorretas.
		bool alimentacaoConectada = false;
		bool sinaleirosConectados = false;
		bool botaoEmergenciaConectado = false;
		bool contatoresConectados = false;
		bool disjuntorMotorConectado = false;
		bool releFaltaFaseConectado = false;
		bool motorConectado = false;
		for (int i = 0; i < ModuloBase.g_VetModulos.Count; i++) {
			ModuloBase modulo = ModuloBase.g_VetModulos [i];
			if (modulo.Modulo == ModuloEnum.SINALEIROS_BOTOES) {
				qtdSinaleiros++;
			} else if (modulo.Modulo == ModuloEnum.BOTAO_EMERGENCIA) {
				qtdBotaoEmergencia++;
			} else if (modulo.Modulo == ModuloEnum.CONTATOR) {
				qtdContatores++;
			} else if (modulo.Modulo == ModuloEnum.DISJUNTOR_MOTOR) {
				qtdDisjuntorMotor++;
			} else if (modulo.Modulo == ModuloEnum.TEMPORIZADOR_ONDELAY) {
				qtdTemporizador++;
			} else if (modulo.Modulo == ModuloEnum.RELE_FALTA_FASE) {
				qtdReleFaltaFase++;
			}
		}
		if (qtdSinaleiros == 0) {
			temSinaleiros = false;
		}
		if (qtdBotaoEmergencia == 0) {
			temBotaoEmergencia = false;
		}
		// Contactors need four modules, while every other kind needs one; for example, three
		// contactors clear temContatores, so g_qtdPecasCorreta is not set at 76.
		if (qtdContatores < 4) {
			temContatores = false;
		}
		if (qtdDisjuntorMotor == 0) {
			temDisjuntorMotor = false;
		}
		if (qtdTemporizador == 0) {
			temTemporizador = false;
		}
		if (qtdReleFaltaFase == 0) {
			temReleFaltaFase = false;
		}
		// Extra parts are flagged independently of the quantity check, so five contactors set both
		// g_pecasAmais and g_qtdPecasCorreta.
		if (qtdSinaleiros > 1 || qtdBotaoEmergencia > 1 || qtdContatores > 4 || qtdDisjuntorMotor > 1 || qtdTemporizador > 1 || qtdReleFaltaFase > 1) {
			CorrecaoManager.g_pecasAmais = true;
		}
		if (temSinaleiros && temBotaoEmergencia && temContatores && temDisjuntorMotor && temTemporizador && temReleFaltaFase) {
			CorrecaoManager.g_qtdPecasCorreta = true;
		}
		// qtdConexoes, j and k are shared by all the loops below and are reset before each use: j
		// indexes a module's terminal lists in vetFios, and k indexes the module list.
		int qtdConexoes = 0;
		int j = 0;
		int k = 0;
		// For each graded module, every non-null wire on every terminal j is tested. A wire adds 1
		// when either end (vetModulo[0] or vetModulo[1]) is of a listed kind and j is in that
		// kind's allowed set. Because of the else-if chain, a wire is tested only against the
		// first kind it matches.
		for (; k < ModuloBase.g_VetModulos.Count; k++) {
			ModuloBase modulo = ModuloBase.g_VetModulos [k];
			if (modulo.Modulo == ModuloEnum.ALIMENTACAO) {
				qtdConexoes = 0;
				j = 0;
				for (; j < modulo.vetFios.Length; j++) {
					int i = 0;
					for (; i < modulo.vetFios [j].Count; i++) {
						Fio fio = modulo.vetFios [j] [i];
						if (fio != null) {
							// Example: a wire on terminal 2 reaching DISJUNTOR_MOTOR adds 1. The
							// same wire on terminal 7 adds nothing, and because it already matched
							// this branch it is not tried against the later kinds.
							if (fio.vetModulo [0].Modulo == ModuloEnum.DISJUNTOR_MOTOR || fio.vetModulo [1].Modulo == ModuloEnum.DISJUNTOR_MOTOR) {
								if (j == 0 || j == 1 || j == 2 || j == 3 || j == 4 || j == 5) {
									qtdConexoes++;
								}
							} else if (fio.vetModulo [0].Modulo == ModuloEnum.RELE_FALTA_FASE || fio.vetModulo [1].Modulo == ModuloEnum.RELE_FALTA_FASE) {
								if (j == 0 || j == 1 || j == 2 || j == 3 || j == 4 || j == 5 || j == 10 || j == 12 || j == 14 || j == 16 || j == 18) {
									qtdConexoes++;
								}
							} else if (fio.vetModulo [0].Modulo == ModuloEnum.MOTOR_TRIFASICO12 || fio.vetModulo [1].Modulo == ModuloEnum.MOTOR_TRIFASICO12) {
								if (j == 8 || j == 9) {
									qtdConexoes++;
								}
							} else if (fio.vetModulo [0].Modulo == ModuloEnum.CONTATOR || fio.vetModulo [1].Modulo == ModuloEnum.CONTATOR) {
								if (j == 11 || j == 13 || j == 15 || j == 17 || j == 19) {
									qtdConexoes++;
								}
							} else if (fio.vetModulo [0].Modulo == ModuloEnum.SINALEIROS_BOTOES || fio.vetModulo [1].Modulo == ModuloEnum.SINALEIROS_BOTOES) {
								if (j == 11 || j == 13 || j == 15 || j == 17 || j == 19) {
									qtdConexoes++;
								}
							} else if (fio.vetModulo [0].Modulo == ModuloEnum.TEMPORIZADOR_ONDELAY || fio.vetModulo [1].Modulo == ModuloEnum.TEMPORIZADOR_ONDELAY) {
								if (j == 11 || j == 13 || j == 15 || j == 17 || j == 19) {
									qtdConexoes++;
								}
							}
						}
					}
				}
				// Accepts 6 to 16 counted wires; the flag is only ever set to true, so any one
				// ALIMENTACAO module in range is enough.
				if (qtdConexoes != 0 && qtdConexoes >= 6 && qtdConexoes <= 16) {
					alimentacaoConectada = true;
				}
			} else if (modulo.Modulo == ModuloEnum.DISJUNTOR_MOTOR) {
				qtdConexoes = 0;
				j = 0;
				for (; j < modulo.vetFios.Length; j++) {
					int i = 0;
					for (; i < modulo.vetFios [j].Count; i++) {
						Fio fio = modulo.vetFios [j] [i];
						if (fio != null) {
							if (fio.vetModulo [0].Modulo == ModuloEnum.ALIMENTACAO || fio.vetModulo [1].Modulo == ModuloEnum.ALIMENTACAO) {
								if (j == 4 || j == 6 || j == 8) {
									qtdConexoes++;
								}
							} else if (fio.vetModulo [0].Modulo == ModuloEnum.RELE_FALTA_FASE || fio.vetModulo [1].Modulo == ModuloEnum.RELE_FALTA_FASE) {
								if (j == 0 || j == 4 || j == 6 || j == 8) {
									qtdConexoes++;
								}
							} else if (fio.vetModulo [0].Modulo == ModuloEnum.CONTATOR || fio.vetModulo [1].Modulo == ModuloEnum.CONTATOR) {
								if (j == 5 || j == 7 || j == 9) {
									qtdConexoes++;
								}
							} else if (fio.vetModulo [0].Modulo == ModuloEnum.BOTAO_EMERGENCIA || fio.vetModulo [1].Modulo == ModuloEnum.BOTAO_EMERGENCIA) {
								if (j == 1) {
									qtdConexoes++;
								}
							}
						}
					}
				}
				// Accepts 8 to 11 counted wires on a motor breaker; as with the supply, one module
				// in range sets the flag.
				if (qtdConexoes != 0 && qtdConexoes >= 8 && qtdConexoes <= 11) {
					disjuntorMotorConectado = true;
				}
			} else if (modulo.Modulo == ModuloEnum.CONTATOR) {
				qtdConexoes = 0;
				j = 0;
				for (; j < modulo.vetFios.Length; j++) {
					int i = 0;
					for (; i < modulo.vetFios [j].Count; i++) {
						Fio fio = modulo.vetFios [j] [i];
						if (fio != null) {
							if (fio.vetModulo [0].Modulo == ModuloEnum.DISJUNTOR_MOTOR || fio.vetModulo [1].Modulo == ModuloEnum.DISJUNTOR_MOTOR) {
								if (j == 10 || j == 12 || j == 14) {
									qtdConexoes++;
								}
							} else if (fio.vetModulo [0].Modulo == ModuloEnum.ALIMENTACAO || fio.vetModulo [1].Modulo == ModuloEnum.ALIMENTACAO) {
								if (j == 9) {
									qtdConexoes++;
								}
							} else if (fio.vetModulo [0].Modulo == ModuloEnum.SINALEIROS_BOTOES || fio.vetModulo [1].Modulo == ModuloEnum.SINALEIROS_BOTOES) {
								if (j == 4 || j == 5 || j == 6 || j == 7 || j == 9) {
									qtdConexoes++;
								}
							} else if ((fio.vetModulo [0] != modulo && fio.vetModulo [0].Modulo == ModuloEnum.CONTATOR) || (fio.vetModulo [1] != modulo && fio.vetModulo [1].Modulo == ModuloEnum.CONTATOR)) {
								if (j == 4 || j == 5 || j == 6 || j == 7 || j == 8 || j == 9 || j == 10 || j == 11 || j == 12 || j == 13 || j == 14 || j == 15) {
									qtdConexoes++;
								}
							}
						}
					}
				}
				// Every contactor with at least one counted wire rewrites this verdict, so the
				// last such contactor in list order decides. For example, counts of 5 then 20 give
				// false, while 20 then 5 give true; a contactor with zero counted wires leaves the
				// verdict unchanged.
				if (qtdConexoes != 0) {
					if (qtdConexoes >= 3 && qtdConexoes <= 18) {
						contatoresConectados = true;
					} else {
						contatoresConectados = false;
					}
				}
			} else if (modulo.Modulo == ModuloEnum.RELE_FALTA_FASE) {
				qtdConexoes = 0;
				j = 0;
				for (; j < modulo.vetFios.Length; j++) {
					int i = 0;
					for (; i < modulo.vetFios [j].Count; i++) {
						Fio fio = modulo.vetFios [j] [i];
						if (fio != null) {
							if (fio.vetModulo [0].Modulo == ModuloEnum.ALIMENTACAO || fio.vetModulo [1].Modulo == ModuloEnum.ALIMENTACAO) {
								if (j == 0 || j == 1 || j == 2 || j == 3) {
									qtdConexoes++;
								}
							} else if (fio.vetModulo [0].Modulo == ModuloEnum.DISJUNTOR_MOTOR || fio.vetModulo [1].Modulo == ModuloEnum.DISJUNTOR_MOTOR) {
								if (j == 0 || j == 1 || j == 2) {
									qtdConexoes++;
								}
							}
						}
					}
				}
				// Accepts 4 to 7 wires counted toward the supply and the motor breaker.
				if (qtdConexoes != 0 && qtdConexoes >= 4 && qtdConexoes <= 7) {
					releFaltaFaseConectado = true;
				}
			} else if (modulo.Modulo == ModuloEnum.SINALEIROS_BOTOES) {
				qtdConexoes = 0;
				j = 0;
				for (; j < modulo.vetFios.Length; j++) {
					int i = 0;
					for (; i < modulo.vetFios [j].Count; i++) {
						Fio fio = modulo.vetFios [j] [i];
						if (fio != null) {
							// Both ends must be SINALEIROS_BOTOES here (&&), unlike the other
							// tests, which accept either end.
							if (fio.vetModulo [0].Modulo == ModuloEnum.SINALEIROS_BOTOES && fio.vetModulo [1].Modulo == ModuloEnum.SINALEIROS_BOTOES) {
								if (j == 7 || j == 8) {
									qtdConexoes++;
								}
							} else if (fio.vetModulo [0].Modulo == ModuloEnum.BOTAO_EMERGENCIA && fio.vetModulo [1].Modulo == ModuloEnum.BOTAO_EMERGENCIA) {
								if (j == 6) {
									qtdConexoes++;
								}
							} else if (fio.vetModulo [0].Modulo == ModuloEnum.CONTATOR || fio.vetModulo [1].Modulo == ModuloEnum.CONTATOR) {
								if (j == 2 || j == 3 || j == 7 || j == 8 || j == 9) {
									qtdConexoes++;
								}
							} else if (fio.vetModulo [0].Modulo == ModuloEnum.TEMPORIZADOR_ONDELAY || fio.vetModulo [1].Modulo == ModuloEnum.TEMPORIZADOR_ONDELAY) {
								if (j == 3 || j == 9) {
									qtdConexoes++;
								}
							} else if (fio.vetModulo [0].Modulo == ModuloEnum.ALIMENTACAO || fio.vetModulo [1].Modulo == ModuloEnum.ALIMENTACAO) {
								if (j == 3) {
									qtdConexoes++;
								}
							}
						}
					}
				}
				// Same last-one-wins rule as the contactors, with an accepted range of 5 to 14.
				if (qtdConexoes != 0) {
					if (qtdConexoes >= 5 && qtdConexoes <= 14) {
						sinaleirosConectados = true;
					} else {
						sinaleirosConectados = false;
					}
				}
			} else if (modulo.Modulo == ModuloEnum.BOTAO_EMERGENCIA) {
				qtdConexoes = 0;
				j = 0;
				for (; j < modulo.vetFios.Length; j++) {
					int i = 0;
					for (; i < modulo.vetFios [j].Count; i++) {
						Fio fio = modulo.vetFios [j] [i];
						if (fio != null) {
							if (fio.vetModulo [0].Modulo == ModuloEnum.DISJUNTOR_MOTOR || fio.vetModulo [1].Modulo == ModuloEnum.DISJUNTOR_MOTOR) {
								if (j == 2) {
									qtdConexoes++;
								}
							} else if (fio.vetModulo [0].Modulo == ModuloEnum.SINALEIROS_BOTOES || fio.vetModulo [1].Modulo == ModuloEnum.SINALEIROS_BOTOES) {
								if (j == 3) {
									qtdConexoes++;
								}
							}
						}
					}
				}
				// Needs exactly two counted wires. For example, one on terminal 2 to the breaker
				// plus one on terminal 3 to the button panel passes, while a third counted wire
				// fails.
				if (qtdConexoes != 0 && qtdConexoes == 2) {
					botaoEmergenciaConectado = true;
				}
			} else if (modulo.Modulo == ModuloEnum.MOTOR_TRIFASICO12) {
				qtdConexoes = 0;
				j = 0;
				for (; j < modulo.vetFios.Length; j++) {
					int i = 0;
					for (; i < modulo.vetFios [j].Count; i++) {
						Fio fio = modulo.vetFios [j] [i];
						if (fio != null) {
							if (fio.vetModulo [0].Modulo == ModuloEnum.CONTATOR || fio.vetModulo [1].Modulo == ModuloEnum.CONTATOR) {
								if (j == 0 || j == 1 || j == 2 || j == 3 || j == 4 || j == 5 || j == 6 || j == 8 || j == 10) {
									qtdConexoes++;
								}
							} else if (fio.vetModulo [0].Modulo == ModuloEnum.ALIMENTACAO || fio.vetModulo [1].Modulo == ModuloEnum.ALIMENTACAO) {
								if (j == 12) {
									qtdConexoes++;
								}
							} else if (fio.vetModulo [0].Modulo == ModuloEnum.MOTOR_TRIFASICO12 || fio.vetModulo [1].Modulo == ModuloEnum.MOTOR_TRIFASICO12) {
								if (j == 7 || j == 9 || j == 11) {
									qtdConexoes++;
								}
							}
						}
					}
				}
				// The motor must show exactly 14 counted wires across its contactor, supply and
				// motor-to-motor terminals.
				if (qtdConexoes != 0 && qtdConexoes == 14) {
					motorConectado = true;
				}
			}
		}
		// All seven connection verdicts must hold together.
		if (alimentacaoConectada && disjuntorMotorConectado && contatoresConectados && releFaltaFaseConectado && motorConectado && botaoEmergenciaConectado && sinaleirosConectados) {
			CorrecaoManager.g_todasPecasConectadasCorretas = true;
		}
		// Sets the starting state: supply and breaker on, emergency button taLigado false, and
		// timers off with forced contact change off and _tempoSelec at 30. Validar runs after each
		// change so that Erro reflects it before it is read.
		for (j = 0; j < ModuloBase.g_VetModulos.Count; j++) {
			ModuloBase modulo = ModuloBase.g_VetModulos [j];
			if (modulo.Modulo == ModuloEnum.ALIMENTACAO) {
				modulo.taLigado = true;
				Win.g_res.levelMain.validaManager.Validar ();
			} else if (modulo.Modulo == ModuloEnum.DISJUNTOR_MOTOR) {
				modulo.taLigado = true;
				Win.g_res.levelMain.validaManager.Validar ();
				// Energized here means DESENERGIZADO is absent from Erro after the Validar just
				// above.
				if (!modulo.Erro.Contains (ErroEnum.DESENERGIZADO)) {
					disjuntorMotorEnergizado = true;
				}
			} else if (modulo.Modulo == ModuloEnum.BOTAO_EMERGENCIA) {
				modulo.taLigado = false;
				Win.g_res.levelMain.validaManager.Validar ();
				if (!modulo.Erro.Contains (ErroEnum.DESENERGIZADO)) {
					botaoEmergenciaEnergizado = true;
				}
			} else if (modulo.Modulo == ModuloEnum.TEMPORIZADOR_ONDELAY) {
				((ModuloTemporizadorOnDelay)modulo).taLigado = false;
				((ModuloTemporizadorOnDelay)modulo).forcaTrocarContatos = false;
				((ModuloTemporizadorOnDelay)modulo)._tempoSelec = 30;
			}
		}
		// First start attempt. For each SINALEIROS_BOTOES module in list order, it presses and
		// releases green, then checks the first MOTOR_TRIFASICO12 in the list. If that motor is
		// not desenergized, the search stops; otherwise red is pressed and released and the motor
		// is checked again.
		motorLigado = false;
		j = 0;
		for (; j < ModuloBase.g_VetModulos.Count; j++) {
			ModuloBase modulo = ModuloBase.g_VetModulos [j];
			if (modulo.Modulo == ModuloEnum.SINALEIROS_BOTOES) {
				((ModuloSinaleirosBotoes)modulo).botaoVerdePress = true;
				Win.g_res.levelMain.validaManager.Validar ();
				((ModuloSinaleirosBotoes)modulo).botaoVerdePress = false;
				Win.g_res.levelMain.validaManager.Validar ();
				k = 0;
				for (; k < ModuloBase.g_VetModulos.Count; k++) {
					ModuloBase motor = ModuloBase.g_VetModulos [k];
					if (motor.Modulo == ModuloEnum.MOTOR_TRIFASICO12) {
						if (!motor.Erro.Contains (ErroEnum.DESENERGIZADO)) {
							motorLigado = true;
						}
						// Only the first motor module in the list is ever examined by this check.
						break;
					}
				}
				// Breaking here leaves later button modules unpressed once the motor runs.
				if (motorLigado) {
					break;
				}
				((ModuloSinaleirosBotoes)modulo).botaoVermelhoPress = true;
				Win.g_res.levelMain.validaManager.Validar ();
				((ModuloSinaleirosBotoes)modulo).botaoVermelhoPress = false;
				Win.g_res.levelMain.validaManager.Validar ();
				k = 0;
				for (; k < ModuloBase.g_VetModulos.Count; k++) {
					ModuloBase motor = ModuloBase.g_VetModulos [k];
					if (motor.Modulo == ModuloEnum.MOTOR_TRIFASICO12) {
						if (!motor.Erro.Contains (ErroEnum.DESENERGIZADO)) {
							motorLigado = true;
						}
						break;
					}
				}
				if (motorLigado) {
					break;
				}
			}
		}
		// Records the contactors energized after the start attempt. The first in list order goes
		// into contatorSec0 and each later one overwrites contatorSec2; for example, with A, B and
		// C energized, the slots hold A and C.
		j = 0;
		for (; j < ModuloBase.g_VetModulos.Count; j++) {
			ModuloBase modulo = ModuloBase.g_VetModulos [j];
			if (modulo.Modulo == ModuloEnum.CONTATOR) {
				if (!modulo.Erro.Contains (ErroEnum.DESENERGIZADO)) {
					if (contatorSec0 == null) {
						contatorSec0 = (ModuloContator)modulo;
					} else {
						contatorSec2 = (ModuloContator)modulo;
					}
					contatoresEnergizados = true;
				}
			} else if (modulo.Modulo == ModuloEnum.TEMPORIZADOR_ONDELAY) {
				if (!modulo.Erro.Contains (ErroEnum.DESENERGIZADO)) {
					temporizadorEnergizado = true;
				}
			} else if (modulo.Modulo == ModuloEnum.RELE_FALTA_FASE && !modulo.Erro.Contains (ErroEnum.DESENERGIZADO)) {
				releFaltaFaseEnergizado = true;
			}
		}
		// At least two contactors must be energized in this phase.
		if (contatorSec0 == null || contatorSec2 == null) {
			contatoresEnergizados = false;
		}
		// Reads again after a fresh Validar. These loops only raise flags, so a true recorded at
		// the start is kept.
		Win.g_res.levelMain.validaManager.Validar ();
		j = 0;
		for (; j < ModuloBase.g_VetModulos.Count; j++) {
			ModuloBase modulo = ModuloBase.g_VetModulos [j];
			if (modulo.Modulo == ModuloEnum.DISJUNTOR_MOTOR) {
				if (!modulo.Erro.Contains (ErroEnum.DESENERGIZADO)) {
					disjuntorMotorEnergizado = true;
				}
			} else if (modulo.Modulo == ModuloEnum.BOTAO_EMERGENCIA && !modulo.Erro.Contains (ErroEnum.DESENERGIZADO)) {
				botaoEmergenciaEnergizado = true;
			}
		}
		// motorEnergizado records whether the motor runs before the timer is switched.
		Win.g_res.levelMain.validaManager.Validar ();
		j = 0;
		for (; j < ModuloBase.g_VetModulos.Count; j++) {
			ModuloBase modulo = ModuloBase.g_VetModulos [j];
			if (modulo.Modulo == ModuloEnum.MOTOR_TRIFASICO12 && !modulo.Erro.Contains (ErroEnum.DESENERGIZADO)) {
				motorEnergizado = true;
			}
		}
		// Turns the supply off and on with Validar in between, so the second start attempt begins
		// from an unpowered circuit.
		j = 0;
		for (; j < ModuloBase.g_VetModulos.Count; j++) {
			ModuloBase modulo = ModuloBase.g_VetModulos [j];
			if (modulo.Modulo == ModuloEnum.ALIMENTACAO) {
				modulo.taLigado = false;
				Win.g_res.levelMain.validaManager.Validar ();
				modulo.taLigado = true;
				Win.g_res.levelMain.validaManager.Validar ();
			}
		}
		// Second start attempt. It walks the button modules from last to first and tries red
		// before green, the reverse of the first attempt.
		motorLigado = false;
		j = ModuloBase.g_VetModulos.Count - 1;
		for (; j >= 0; j--) {
			ModuloBase modulo = ModuloBase.g_VetModulos [j];
			if (modulo.Modulo == ModuloEnum.SINALEIROS_BOTOES) {
				((ModuloSinaleirosBotoes)modulo).botaoVermelhoPress = true;
				Win.g_res.levelMain.validaManager.Validar ();
				((ModuloSinaleirosBotoes)modulo).botaoVermelhoPress = false;
				Win.g_res.levelMain.validaManager.Validar ();
				k = 0;
				for (; k < ModuloBase.g_VetModulos.Count; k++) {
					ModuloBase motor = ModuloBase.g_VetModulos [k];
					if (motor.Modulo == ModuloEnum.MOTOR_TRIFASICO12) {
						if (!motor.Erro.Contains (ErroEnum.DESENERGIZADO)) {
							motorLigado = true;
						}
						break;
					}
				}
				if (motorLigado) {
					break;
				}
				((ModuloSinaleirosBotoes)modulo).botaoVerdePress = true;
				Win.g_res.levelMain.validaManager.Validar ();
				((ModuloSinaleirosBotoes)modulo).botaoVerdePress = false;
				Win.g_res.levelMain.validaManager.Validar ();
				k = 0;
				for (; k < ModuloBase.g_VetModulos.Count; k++) {
					ModuloBase motor = ModuloBase.g_VetModulos [k];
					if (motor.Modulo == ModuloEnum.MOTOR_TRIFASICO12) {
						if (!motor.Erro.Contains (ErroEnum.DESENERGIZADO)) {
							motorLigado = true;
						}
						break;
					}
				}
				if (motorLigado) {
					break;
				}
			}
		}
		// Sets taLigado and forcaTrocarContatos on every timer module, then runs a single Validar
		// pass at 472 before the contactors are read.
		j = 0;
		for (; j < ModuloBase.g_VetModulos.Count; j++) {
			ModuloBase modulo = ModuloBase.g_VetModulos [j];
			if (modulo.Modulo == ModuloEnum.TEMPORIZADOR_ONDELAY) {
				((ModuloTemporizadorOnDelay)modulo).taLigado = true;
				((ModuloTemporizadorOnDelay)modulo).forcaTrocarContatos = true;
			}
		}
		Win.g_res.levelMain.validaManager.Validar ();
		j = 0;
		for (; j < ModuloBase.g_VetModulos.Count; j++) {
			ModuloBase modulo = ModuloBase.g_VetModulos [j];
			// Takes contactors energized now that are not already in contatorSec0 or contatorSec2.
			// The first goes into contatorSec1 and later ones overwrite contatorSec3; for example,
			// with A and C stored and A, B and D now energized, B goes into Sec1 and D into Sec3.
			if (modulo.Modulo == ModuloEnum.CONTATOR && !modulo.Erro.Contains (ErroEnum.DESENERGIZADO) && contatorSec0 != modulo && contatorSec2 != modulo) {
				if (contatorSec1 == null) {
					contatorSec1 = (ModuloContator)modulo;
				} else {
					contatorSec3 = (ModuloContator)modulo;
				}
				// This can set the flag back to true after 391 cleared it; the test just below
				// settles the value.
				contatoresEnergizados = true;
			}
		}
		// Requires a first-phase contactor plus two newly energized ones.
		if (contatorSec0 == null || contatorSec1 == null || contatorSec3 == null) {
			contatoresEnergizados = false;
		}
		// motorEnergizadoComutado records whether the motor still runs after the timer switch.
		j = 0;
		for (; j < ModuloBase.g_VetModulos.Count; j++) {
			ModuloBase modulo = ModuloBase.g_VetModulos [j];
			if (modulo.Modulo == ModuloEnum.MOTOR_TRIFASICO12 && !modulo.Erro.Contains (ErroEnum.DESENERGIZADO)) {
				motorEnergizadoComutado = true;
			}
		}
		// Sets the energized verdict only when all seven energized flags hold; the fault tests
		// below run only in that case.
		if (disjuntorMotorEnergizado && botaoEmergenciaEnergizado && contatoresEnergizados && temporizadorEnergizado && releFaltaFaseEnergizado && motorEnergizado && motorEnergizadoComutado) {
			CorrecaoManager.g_sistemaEnergizadoCorreto = true;
		}
		if (CorrecaoManager.g_sistemaEnergizadoCorreto) {
			j = 0;
			for (; j < ModuloBase.g_VetModulos.Count; j++) {
				ModuloBase modulo = ModuloBase.g_VetModulos [j];
				// Sets taLigado on the emergency button. If the motor then still lacks
				// DESENERGIZADO, motorEnergizado is cleared, so the button must cut the motor.
				if (modulo.Modulo == ModuloEnum.BOTAO_EMERGENCIA) {
					modulo.taLigado = true;
					Win.g_res.levelMain.validaManager.Validar ();
				}
			}
			j = 0;
			for (; j < ModuloBase.g_VetModulos.Count; j++) {
				ModuloBase modulo = ModuloBase.g_VetModulos [j];
				if (modulo.Modulo == ModuloEnum.MOTOR_TRIFASICO12 && !modulo.Erro.Contains (ErroEnum.DESENERGIZADO)) {
					motorEnergizado = false;
				}
			}
			// Returns the emergency button to taLigado false before the motor is restarted.
			j = 0;
			for (; j < ModuloBase.g_VetModulos.Count; j++) {
				ModuloBase modulo = ModuloBase.g_VetModulos [j];
				if (modulo.Modulo == ModuloEnum.BOTAO_EMERGENCIA) {
					modulo.taLigado = false;
					Win.g_res.levelMain.validaManager.Validar ();
				}
			}
			// Restart attempt using the same green-then-red sequence as the first start attempt.
			motorLigado = false;
			j = 0;
			for (; j < ModuloBase.g_VetModulos.Count; j++) {
				ModuloBase modulo = ModuloBase.g_VetModulos [j];
				if (modulo.Modulo == ModuloEnum.SINALEIROS_BOTOES) {
					((ModuloSinaleirosBotoes)modulo).botaoVerdePress = true;
					Win.g_res.levelMain.validaManager.Validar ();
					((ModuloSinaleirosBotoes)modulo).botaoVerdePress = false;
					Win.g_res.levelMain.validaManager.Validar ();
					k = 0;
					for (; k < ModuloBase.g_VetModulos.Count; k++) {
						ModuloBase motor = ModuloBase.g_VetModulos [k];
						if (motor.Modulo == ModuloEnum.MOTOR_TRIFASICO12) {
							if (!motor.Erro.Contains (ErroEnum.DESENERGIZADO)) {
								motorLigado = true;
							}
							break;
						}
					}
					if (motorLigado) {
						break;
					}
					((ModuloSinaleirosBotoes)modulo).botaoVermelhoPress = true;
					Win.g_res.levelMain.validaManager.Validar ();
					((ModuloSinaleirosBotoes)modulo).botaoVermelhoPress = false;
					Win.g_res.levelMain.validaManager.Validar ();
					k = 0;
					for (; k < ModuloBase.g_VetModulos.Count; k++) {
						ModuloBase motor = ModuloBase.g_VetModulos [k];
						if (motor.Modulo == ModuloEnum.MOTOR_TRIFASICO12) {
							if (!motor.Erro.Contains (ErroEnum.DESENERGIZADO)) {
								motorLigado = true;
							}
							break;
						}
					}
					if (motorLigado) {
						break;
					}
				}
			}
			// Runs only when the restart succeeded. In this block the meaning of motorLigado is
			// inverted: it becomes true when the motor shows DESENERGIZADO, meaning the stop
			// worked, and red is tried before green.
			if (motorLigado) {
				motorLigado = false;
				j = 0;
				for (; j < ModuloBase.g_VetModulos.Count; j++) {
					ModuloBase modulo = ModuloBase.g_VetModulos [j];
					if (modulo.Modulo == ModuloEnum.SINALEIROS_BOTOES) {
						((ModuloSinaleirosBotoes)modulo).botaoVermelhoPress = true;
						Win.g_res.levelMain.validaManager.Validar ();
						((ModuloSinaleirosBotoes)modulo).botaoVermelhoPress = false;
						Win.g_res.levelMain.validaManager.Validar ();
						k = 0;
						for (; k < ModuloBase.g_VetModulos.Count; k++) {
							ModuloBase motor = ModuloBase.g_VetModulos [k];
							if (motor.Modulo == ModuloEnum.MOTOR_TRIFASICO12) {
								if (motor.Erro.Contains (ErroEnum.DESENERGIZADO)) {
									motorLigado = true;
								}
								break;
							}
						}
						if (motorLigado) {
							break;
						}
						((ModuloSinaleirosBotoes)modulo).botaoVerdePress = true;
						Win.g_res.levelMain.validaManager.Validar ();
						((ModuloSinaleirosBotoes)modulo).botaoVerdePress = false;
						Win.g_res.levelMain.validaManager.Validar ();
						k = 0;
						for (; k < ModuloBase.g_VetModulos.Count; k++) {
							ModuloBase motor = ModuloBase.g_VetModulos [k];
							if (motor.Modulo == ModuloEnum.MOTOR_TRIFASICO12) {
								if (motor.Erro.Contains (ErroEnum.DESENERGIZADO)) {
									motorLigado = true;
								}
								break;
							}
						}
						if (motorLigado) {
							break;
						}
					}
				}
			}
			// If the motor still runs here, motorEnergizado is cleared. When the restart failed,
			// the block above is skipped and the motor is already unpowered, so no flag changes.
			j = 0;
			for (; j < ModuloBase.g_VetModulos.Count; j++) {
				ModuloBase modulo = ModuloBase.g_VetModulos [j];
				if (modulo.Modulo == ModuloEnum.MOTOR_TRIFASICO12 && !modulo.Erro.Contains (ErroEnum.DESENERGIZADO)) {
					motorEnergizado = false;
				}
			}
			// Presses green to restart the motor before the breaker test.
			j = 0;
			for (; j < ModuloBase.g_VetModulos.Count; j++) {
				ModuloBase modulo = ModuloBase.g_VetModulos [j];
				if (modulo.Modulo == ModuloEnum.SINALEIROS_BOTOES) {
					((ModuloSinaleirosBotoes)modulo).botaoVerdePress = true;
					Win.g_res.levelMain.validaManager.Validar ();
					((ModuloSinaleirosBotoes)modulo).botaoVerdePress = false;
					Win.g_res.levelMain.validaManager.Validar ();
				}
			}
			// Turning the breaker off must stop the motor; if the motor still lacks DESENERGIZADO,
			// disjuntorMotorEnergizado is cleared.
			j = 0;
			for (; j < ModuloBase.g_VetModulos.Count; j++) {
				ModuloBase modulo = ModuloBase.g_VetModulos [j];
				if (modulo.Modulo == ModuloEnum.DISJUNTOR_MOTOR) {
					modulo.taLigado = false;
					Win.g_res.levelMain.validaManager.Validar ();
				}
			}
			j = 0;
			for (; j < ModuloBase.g_VetModulos.Count; j++) {
				ModuloBase modulo = ModuloBase.g_VetModulos [j];
				if (modulo.Modulo == ModuloEnum.MOTOR_TRIFASICO12 && !modulo.Erro.Contains (ErroEnum.DESENERGIZADO)) {
					disjuntorMotorEnergizado = false;
				}
			}
			// Turns the breaker back on so the following tests start from a powered circuit.
			j = 0;
			for (; j < ModuloBase.g_VetModulos.Count; j++) {
				ModuloBase modulo = ModuloBase.g_VetModulos [j];
				if (modulo.Modulo == ModuloEnum.DISJUNTOR_MOTOR) {
					modulo.taLigado = true;
					Win.g_res.levelMain.validaManager.Validar ();
				}
			}
			// Presses green to restart the motor before the phase-relay test.
			j = 0;
			for (; j < ModuloBase.g_VetModulos.Count; j++) {
				ModuloBase modulo = ModuloBase.g_VetModulos [j];
				if (modulo.Modulo == ModuloEnum.SINALEIROS_BOTOES) {
					((ModuloSinaleirosBotoes)modulo).botaoVerdePress = true;
					Win.g_res.levelMain.validaManager.Validar ();
					((ModuloSinaleirosBotoes)modulo).botaoVerdePress = false;
					Win.g_res.levelMain.validaManager.Validar ();
				}
			}
			// Turning the phase relay off must stop the motor; otherwise releFaltaFaseEnergizado
			// is cleared.
			j = 0;
			for (; j < ModuloBase.g_VetModulos.Count; j++) {
				ModuloBase modulo = ModuloBase.g_VetModulos [j];
				if (modulo.Modulo == ModuloEnum.RELE_FALTA_FASE) {
					modulo.taLigado = false;
					Win.g_res.levelMain.validaManager.Validar ();
				}
			}
			j = 0;
			for (; j < ModuloBase.g_VetModulos.Count; j++) {
				ModuloBase modulo = ModuloBase.g_VetModulos [j];
				if (modulo.Modulo == ModuloEnum.MOTOR_TRIFASICO12 && !modulo.Erro.Contains (ErroEnum.DESENERGIZADO)) {
					releFaltaFaseEnergizado = false;
				}
			}
			// Turns the phase relay back on after its test.
			j = 0;
			for (; j < ModuloBase.g_VetModulos.Count; j++) {
				ModuloBase modulo = ModuloBase.g_VetModulos [j];
				if (modulo.Modulo == ModuloEnum.RELE_FALTA_FASE) {
					modulo.taLigado = true;
					Win.g_res.levelMain.validaManager.Validar ();
				}
			}
			// Re-checks six of the seven flags that set the energized result; the timer flag is not
			// part of this recheck.
			if (!disjuntorMotorEnergizado || !botaoEmergenciaEnergizado || !contatoresEnergizados || !motorEnergizado || !motorEnergizadoComutado || !releFaltaFaseEnergizado) {
				CorrecaoManager.g_sistemaEnergizadoCorreto = false;
			}
		}
		// The report receives motorEnergizado, which the emergency and stop tests may have
		// cleared.
		CorrecaoManager.EscreveRelatorio (motorEnergizado);
	}
}
