/*
 * Grades the circuit built from the modules in ModuloBase.g_VetModulos and records the result in
 * CorrecaoManager's static flags, all inside the Ckt1 constructor. It runs in stages: it counts
 * the parts, then checks each module's wires terminal by terminal, then runs a simulation. The
 * simulation changes taLigado and button-press fields, calls validaManager.Validar after each
 * change, and reads a module as energized when its Erro list lacks DESENERGIZADO. The stop,
 * emergency, relay and breaker tests run only if the normal start passes. Each Validar sees the
 * state left by the steps before it, so the order of the steps matters.
 */
using UnityEngine;

public class Ckt1
{
	/// <summary>
	/// The flags on CorrecaoManager are only ever set to true here, except
	/// g_sistemaEnergizadoCorreto, which the fault tests can clear.
	/// </summary>
	public Ckt1()
	{
		// The loop indices and qtdConexoes are reused by every pass below, and each pass resets
		// the one it uses before counting.
		int i = 0;
		int j = 0;
		int k = 0;
		int qtdSinaleiros = 0;
		int qtdBotaoEmergencia = 0;
		int qtdContator = 0;
		int qtdDisjuntor = 0;
		int qtdRele = 0;
		// These start true and are cleared only when the matching count below is zero.
		bool temSinaleiros = true;
		bool temBotaoEmergencia = true;
		bool temContator = true;
		bool temDisjuntor = true;
		bool temRele = true;
		bool motorAcionado = false;
		bool botaoEmergenciaEnergizado = false;
		bool contatorEnergizado = false;
		bool disjuntorEnergizado = false;
		bool releEnergizado = false;
		bool motorEnergizado = false;
		bool alimentacaoConectada = false;
		bool sinaleirosConectados = false;
		bool botaoEmergenciaConectado = false;
		bool contatorConectado = false;
		bool disjuntorConectado = false;
		bool releConectado = false;
		bool motorConectado = false;
		int qtdConexoes = 0;
		// First pass: counts modules of five kinds. ALIMENTACAO and MOTOR_MONOFASICO are not
		// counted, so these part checks ignore them.
		for (i = 0; i < ModuloBase.g_VetModulos.Count; i++)
		{
			ModuloBase modulo = ModuloBase.g_VetModulos[i];
			if (modulo.Modulo == ModuloEnum.SINALEIROS_BOTOES)
			{
				qtdSinaleiros++;
				continue;
			}
			if (modulo.Modulo == ModuloEnum.BOTAO_EMERGENCIA)
			{
				qtdBotaoEmergencia++;
				continue;
			}
			if (modulo.Modulo == ModuloEnum.CONTATOR)
			{
				qtdContator++;
				continue;
			}
			if (modulo.Modulo == ModuloEnum.DISJUNTOR_MONOPOLAR)
			{
				qtdDisjuntor++;
				continue;
			}
			if (modulo.Modulo == ModuloEnum.RELE_TERMICO)
			{
				qtdRele++;
			}
		}
		if (qtdSinaleiros == 0)
		{
			temSinaleiros = false;
		}
		if (qtdBotaoEmergencia == 0)
		{
			temBotaoEmergencia = false;
		}
		if (qtdContator == 0)
		{
			temContator = false;
		}
		if (qtdDisjuntor == 0)
		{
			temDisjuntor = false;
		}
		if (qtdRele == 0)
		{
			temRele = false;
		}
		// Any one counted kind appearing twice is enough to set g_pecasAmais, even if
		// g_qtdPecasCorreta is also set.
		if (qtdSinaleiros > 1 || qtdBotaoEmergencia > 1 || qtdContator > 1 || qtdDisjuntor > 1 || qtdRele > 1)
		{
			CorrecaoManager.g_pecasAmais = true;
		}
		if (temSinaleiros && temBotaoEmergencia && temContator && temDisjuntor && temRele)
		{
			CorrecaoManager.g_qtdPecasCorreta = true;
		}
		// Second pass: each module counts the wires that land on the expected terminals and lead
		// to the expected kind of module, then compares the total with an allowed range.
		for (i = 0; i < ModuloBase.g_VetModulos.Count; i++)
		{
			ModuloBase modulo = ModuloBase.g_VetModulos[i];
			if (modulo.Modulo == ModuloEnum.ALIMENTACAO)
			{
				qtdConexoes = 0;
				// vetFios is indexed by terminal number j, and each entry holds a list of wires.
				// Every wire is counted separately, so two wires on one terminal add two.
				for (j = 0; j < modulo.vetFios.Length; j++)
				{
					for (k = 0; k < modulo.vetFios[j].Count; k++)
					{
						Fio fio = modulo.vetFios[j][k];
						// Null entries in a terminal's list are skipped rather than counted.
						if (fio != null)
						{
							// vetModulo holds both ends of the wire. This module is always one
							// end, so an either-end test matches the module on the far end.
							if (fio.vetModulo[0].Modulo == ModuloEnum.DISJUNTOR_MONOPOLAR || fio.vetModulo[1].Modulo == ModuloEnum.DISJUNTOR_MONOPOLAR)
							{
								if (j == 0 || j == 1)
								{
									qtdConexoes++;
								}
							}
							else if (fio.vetModulo[0].Modulo == ModuloEnum.CONTATOR || fio.vetModulo[1].Modulo == ModuloEnum.CONTATOR)
							{
								if (j == 6 || j == 7)
								{
									qtdConexoes++;
								}
							}
							else if (fio.vetModulo[0].Modulo == ModuloEnum.MOTOR_MONOFASICO || fio.vetModulo[1].Modulo == ModuloEnum.MOTOR_MONOFASICO)
							{
								if (j == 8 || j == 9)
								{
									qtdConexoes++;
								}
							}
							else if (fio.vetModulo[0].Modulo == ModuloEnum.RELE_TERMICO || fio.vetModulo[1].Modulo == ModuloEnum.RELE_TERMICO)
							{
								if (j == 10 || j == 12 || j == 14 || j == 16 || j == 18)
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
							else if ((fio.vetModulo[0].Modulo == ModuloEnum.SINALEIROS_BOTOES || fio.vetModulo[1].Modulo == ModuloEnum.SINALEIROS_BOTOES) && (j == 11 || j == 13 || j == 15 || j == 17 || j == 19))
							{
								qtdConexoes++;
							}
						}
					}
				}
				// For the power module, 4 to 6 matching wires count as connected. Example:
				// disjuntor on terminals 0 and 1, contator on 6 and 7 gives 4.
				if (qtdConexoes >= 4 && qtdConexoes <= 6)
				{
					alimentacaoConectada = true;
				}
			}
			else if (modulo.Modulo == ModuloEnum.DISJUNTOR_MONOPOLAR)
			{
				qtdConexoes = 0;
				for (j = 0; j < modulo.vetFios.Length; j++)
				{
					for (k = 0; k < modulo.vetFios[j].Count; k++)
					{
						Fio fio = modulo.vetFios[j][k];
						if (fio != null)
						{
							// Power must arrive on terminal 0 and the contator link must leave
							// from terminal 1.
							if (fio.vetModulo[0].Modulo == ModuloEnum.ALIMENTACAO || fio.vetModulo[1].Modulo == ModuloEnum.ALIMENTACAO)
							{
								if (j == 0)
								{
									qtdConexoes++;
								}
							}
							else if ((fio.vetModulo[0].Modulo == ModuloEnum.CONTATOR || fio.vetModulo[1].Modulo == ModuloEnum.CONTATOR) && j == 1)
							{
								qtdConexoes++;
							}
						}
					}
				}
				// The count must be exactly 2: one wire from power on terminal 0 plus one to the
				// contator on terminal 1. A third matching wire fails the check.
				if (qtdConexoes == 2)
				{
					disjuntorConectado = true;
				}
			}
			else if (modulo.Modulo == ModuloEnum.CONTATOR)
			{
				qtdConexoes = 0;
				for (j = 0; j < modulo.vetFios.Length; j++)
				{
					for (k = 0; k < modulo.vetFios[j].Count; k++)
					{
						Fio fio = modulo.vetFios[j][k];
						if (fio != null)
						{
							if (fio.vetModulo[0].Modulo == ModuloEnum.DISJUNTOR_MONOPOLAR || fio.vetModulo[1].Modulo == ModuloEnum.DISJUNTOR_MONOPOLAR)
							{
								if (j == 10)
								{
									qtdConexoes++;
								}
							}
							else if (fio.vetModulo[0].Modulo == ModuloEnum.RELE_TERMICO || fio.vetModulo[1].Modulo == ModuloEnum.RELE_TERMICO)
							{
								if (j == 11 || j == 13)
								{
									qtdConexoes++;
								}
							}
							else if (fio.vetModulo[0].Modulo == ModuloEnum.ALIMENTACAO || fio.vetModulo[1].Modulo == ModuloEnum.ALIMENTACAO)
							{
								if (j == 12 || j == 9)
								{
									qtdConexoes++;
								}
							}
							else if (fio.vetModulo[0].Modulo == ModuloEnum.SINALEIROS_BOTOES || fio.vetModulo[1].Modulo == ModuloEnum.SINALEIROS_BOTOES)
							{
								if (j == 4 || j == 5)
								{
									qtdConexoes++;
								}
							}
							else if (fio.vetModulo[0].Modulo == ModuloEnum.CONTATOR && fio.vetModulo[1].Modulo == ModuloEnum.CONTATOR && (j == 5 || j == 9))
							{
								qtdConexoes++;
							}
						}
					}
				}
				// Example within 5..9: disjuntor on 10, relay on 11 and 13, power on 12,
				// sinaleiros on 4 and 5 gives 6.
				if (qtdConexoes >= 5 && qtdConexoes <= 9)
				{
					contatorConectado = true;
				}
			}
			else if (modulo.Modulo == ModuloEnum.RELE_TERMICO)
			{
				qtdConexoes = 0;
				for (j = 0; j < modulo.vetFios.Length; j++)
				{
					for (k = 0; k < modulo.vetFios[j].Count; k++)
					{
						Fio fio = modulo.vetFios[j][k];
						if (fio != null)
						{
							if (fio.vetModulo[0].Modulo == ModuloEnum.CONTATOR || fio.vetModulo[1].Modulo == ModuloEnum.CONTATOR)
							{
								if (j == 4 || j == 6)
								{
									qtdConexoes++;
								}
							}
							else if (fio.vetModulo[0].Modulo == ModuloEnum.MOTOR_MONOFASICO || fio.vetModulo[1].Modulo == ModuloEnum.MOTOR_MONOFASICO)
							{
								if (j == 5 || j == 9)
								{
									qtdConexoes++;
								}
							}
							else if (fio.vetModulo[0].Modulo == ModuloEnum.RELE_TERMICO && fio.vetModulo[1].Modulo == ModuloEnum.RELE_TERMICO)
							{
								if (j == 7 || j == 8)
								{
									qtdConexoes++;
								}
							}
							else if (fio.vetModulo[0].Modulo == ModuloEnum.ALIMENTACAO || fio.vetModulo[1].Modulo == ModuloEnum.ALIMENTACAO)
							{
								if (j == 2)
								{
									qtdConexoes++;
								}
							}
							else if ((fio.vetModulo[0].Modulo == ModuloEnum.BOTAO_EMERGENCIA || fio.vetModulo[1].Modulo == ModuloEnum.BOTAO_EMERGENCIA) && j == 3)
							{
								qtdConexoes++;
							}
						}
					}
				}
				// The count must be exactly 8. Example: contator on 4 and 6, motor on 5 and 9,
				// jumpers on 7 and 8, power on 2 and emergency button on 3 gives 2+2+2+1+1 = 8.
				if (qtdConexoes == 8)
				{
					releConectado = true;
				}
			}
			else if (modulo.Modulo == ModuloEnum.MOTOR_MONOFASICO)
			{
				qtdConexoes = 0;
				for (j = 0; j < modulo.vetFios.Length; j++)
				{
					for (k = 0; k < modulo.vetFios[j].Count; k++)
					{
						Fio fio = modulo.vetFios[j][k];
						if (fio != null)
						{
							// Relay wires count on any motor terminal except 6, which is kept for
							// the power wire.
							if (fio.vetModulo[0].Modulo == ModuloEnum.RELE_TERMICO || fio.vetModulo[1].Modulo == ModuloEnum.RELE_TERMICO)
							{
								if (j != 6)
								{
									qtdConexoes++;
								}
							}
							else if ((fio.vetModulo[0].Modulo == ModuloEnum.ALIMENTACAO || fio.vetModulo[1].Modulo == ModuloEnum.ALIMENTACAO) && j == 6)
							{
								qtdConexoes++;
							}
						}
					}
				}
				// There is no upper bound, so any number of wires at or above 3 passes.
				if (qtdConexoes >= 3)
				{
					motorConectado = true;
				}
			}
			else if (modulo.Modulo == ModuloEnum.BOTAO_EMERGENCIA)
			{
				qtdConexoes = 0;
				for (j = 0; j < modulo.vetFios.Length; j++)
				{
					for (k = 0; k < modulo.vetFios[j].Count; k++)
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
							else if ((fio.vetModulo[0].Modulo == ModuloEnum.SINALEIROS_BOTOES || fio.vetModulo[1].Modulo == ModuloEnum.SINALEIROS_BOTOES) && j == 3)
							{
								qtdConexoes++;
							}
						}
					}
				}
				// The minimum is 2. Two wires to the relay on terminal 2 alone would also reach
				// it.
				if (qtdConexoes >= 2)
				{
					botaoEmergenciaConectado = true;
				}
			}
			else if (modulo.Modulo == ModuloEnum.SINALEIROS_BOTOES)
			{
				qtdConexoes = 0;
				for (j = 0; j < modulo.vetFios.Length; j++)
				{
					for (k = 0; k < modulo.vetFios[j].Count; k++)
					{
						Fio fio = modulo.vetFios[j][k];
						if (fio != null)
						{
							if (fio.vetModulo[0].Modulo == ModuloEnum.BOTAO_EMERGENCIA || fio.vetModulo[1].Modulo == ModuloEnum.BOTAO_EMERGENCIA)
							{
								if (j == 6 || j == 10)
								{
									qtdConexoes++;
								}
							}
							else if (fio.vetModulo[0].Modulo == ModuloEnum.CONTATOR || fio.vetModulo[1].Modulo == ModuloEnum.CONTATOR)
							{
								if (j == 0 || j == 1 || j == 2 || j == 3 || j == 5 || j == 7 || j == 8 || j == 9 || j == 11)
								{
									qtdConexoes++;
								}
							}
							else if (fio.vetModulo[0].Modulo == ModuloEnum.SINALEIROS_BOTOES && fio.vetModulo[1].Modulo == ModuloEnum.SINALEIROS_BOTOES && (j == 2 || j == 4 || j == 7 || j == 8 || j == 9 || j == 11))
							{
								qtdConexoes++;
							}
						}
					}
				}
				// 6 to 8 wires pass. Wires touching a contator count on nine listed terminals, and
				// sinaleiros-to-sinaleiros jumpers count on their own listed terminals.
				if (qtdConexoes >= 6 && qtdConexoes <= 8)
				{
					sinaleirosConectados = true;
				}
			}
			// This is tested after every module rather than once after the loop. The flags are
			// only ever set here, so the result is the same, and any one module of a kind passing
			// is enough for that kind.
			if (alimentacaoConectada && disjuntorConectado && contatorConectado && releConectado && motorConectado && botaoEmergenciaConectado && sinaleirosConectados)
			{
				CorrecaoManager.g_todasPecasConectadasCorretas = true;
			}
		}
		// Third pass, normal run: switches power and breaker on, sets the emergency module's
		// taLigado to false, and runs Validar after each change.
		for (i = 0; i < ModuloBase.g_VetModulos.Count; i++)
		{
			ModuloBase modulo = ModuloBase.g_VetModulos[i];
			if (modulo.Modulo == ModuloEnum.ALIMENTACAO)
			{
				modulo.taLigado = true;
				Win.g_res.levelMain.validaManager.Validar();
			}
			else if (modulo.Modulo == ModuloEnum.DISJUNTOR_MONOPOLAR)
			{
				modulo.taLigado = true;
				Win.g_res.levelMain.validaManager.Validar();
				// This is read right after this module's own Validar. If the power module comes
				// later in the list, the breaker can still read as unpowered here, which is why it
				// is checked again further down.
				if (!modulo.Erro.Contains(ErroEnum.DESENERGIZADO))
				{
					disjuntorEnergizado = true;
				}
			}
			else if (modulo.Modulo == ModuloEnum.BOTAO_EMERGENCIA)
			{
				modulo.taLigado = false;
				Win.g_res.levelMain.validaManager.Validar();
				if (!modulo.Erro.Contains(ErroEnum.DESENERGIZADO))
				{
					botaoEmergenciaEnergizado = true;
				}
			}
		}
		motorAcionado = false;
		for (i = 0; i < ModuloBase.g_VetModulos.Count; i++)
		{
			ModuloBase modulo = ModuloBase.g_VetModulos[i];
			if (modulo.Modulo != ModuloEnum.SINALEIROS_BOTOES)
			{
				continue;
			}
			// The cast assumes every SINALEIROS_BOTOES module is a ModuloSinaleirosBotoes; any
			// other type makes it throw InvalidCastException.
			ModuloSinaleirosBotoes sinaleiros = (ModuloSinaleirosBotoes)modulo;
			// This is a press followed by a release, each validated. The motor is read after the
			// release, so it only counts as started if it stays energized without the button held.
			sinaleiros.botaoVerdePress = true;
			Win.g_res.levelMain.validaManager.Validar();
			sinaleiros.botaoVerdePress = false;
			Win.g_res.levelMain.validaManager.Validar();
			// Only the first motor in the list is inspected; the break stops the search there.
			for (j = 0; j < ModuloBase.g_VetModulos.Count; j++)
			{
				ModuloBase outro = ModuloBase.g_VetModulos[j];
				if (outro.Modulo == ModuloEnum.MOTOR_MONOFASICO)
				{
					if (!outro.Erro.Contains(ErroEnum.DESENERGIZADO))
					{
						motorAcionado = true;
					}
					break;
				}
			}
			if (motorAcionado)
			{
				break;
			}
			// If the green button did not start the motor, the red button is tried the same way
			// before moving to the next sinaleiros module.
			sinaleiros.botaoVermelhoPress = true;
			Win.g_res.levelMain.validaManager.Validar();
			sinaleiros.botaoVermelhoPress = false;
			Win.g_res.levelMain.validaManager.Validar();
			for (j = 0; j < ModuloBase.g_VetModulos.Count; j++)
			{
				ModuloBase outro = ModuloBase.g_VetModulos[j];
				if (outro.Modulo == ModuloEnum.MOTOR_MONOFASICO)
				{
					if (!outro.Erro.Contains(ErroEnum.DESENERGIZADO))
					{
						motorAcionado = true;
					}
					break;
				}
			}
			if (motorAcionado)
			{
				break;
			}
		}
		// Contator and relay state are read after the start attempt, while the motor should be
		// running.
		for (i = 0; i < ModuloBase.g_VetModulos.Count; i++)
		{
			ModuloBase modulo = ModuloBase.g_VetModulos[i];
			if (modulo.Modulo == ModuloEnum.CONTATOR)
			{
				if (!modulo.Erro.Contains(ErroEnum.DESENERGIZADO))
				{
					contatorEnergizado = true;
				}
			}
			else if (modulo.Modulo == ModuloEnum.RELE_TERMICO && !modulo.Erro.Contains(ErroEnum.DESENERGIZADO))
			{
				releEnergizado = true;
			}
		}
		// This revalidates and reads breaker and emergency state a second time. Both flags can
		// only become true here, so this covers modules that read as unpowered earlier only
		// because of list order.
		Win.g_res.levelMain.validaManager.Validar();
		for (i = 0; i < ModuloBase.g_VetModulos.Count; i++)
		{
			ModuloBase modulo = ModuloBase.g_VetModulos[i];
			if (modulo.Modulo == ModuloEnum.DISJUNTOR_MONOPOLAR)
			{
				if (!modulo.Erro.Contains(ErroEnum.DESENERGIZADO))
				{
					disjuntorEnergizado = true;
				}
			}
			else if (modulo.Modulo == ModuloEnum.BOTAO_EMERGENCIA && !modulo.Erro.Contains(ErroEnum.DESENERGIZADO))
			{
				botaoEmergenciaEnergizado = true;
			}
		}
		Win.g_res.levelMain.validaManager.Validar();
		for (i = 0; i < ModuloBase.g_VetModulos.Count; i++)
		{
			ModuloBase modulo = ModuloBase.g_VetModulos[i];
			if (modulo.Modulo == ModuloEnum.MOTOR_MONOFASICO && !modulo.Erro.Contains(ErroEnum.DESENERGIZADO))
			{
				motorEnergizado = true;
			}
		}
		// All six conditions must hold for the normal run to pass. Only then do the fault tests
		// below run.
		if (disjuntorEnergizado && botaoEmergenciaEnergizado && motorAcionado && releEnergizado && contatorEnergizado && motorEnergizado)
		{
			CorrecaoManager.g_sistemaEnergizadoCorreto = true;
		}
		if (CorrecaoManager.g_sistemaEnergizadoCorreto)
		{
			for (i = 0; i < ModuloBase.g_VetModulos.Count; i++)
			{
				ModuloBase modulo = ModuloBase.g_VetModulos[i];
				if (modulo.Modulo == ModuloEnum.BOTAO_EMERGENCIA)
				{
					// Emergency test: sets the emergency module's taLigado to true. Any motor or
					// contator still energized clears its flag, and a lit green sinaleiro clears
					// botaoEmergenciaEnergizado.
					modulo.taLigado = true;
					Win.g_res.levelMain.validaManager.Validar();
				}
			}
			for (i = 0; i < ModuloBase.g_VetModulos.Count; i++)
			{
				ModuloBase modulo = ModuloBase.g_VetModulos[i];
				if (modulo.Modulo == ModuloEnum.MOTOR_MONOFASICO)
				{
					if (!modulo.Erro.Contains(ErroEnum.DESENERGIZADO))
					{
						motorEnergizado = false;
					}
				}
				else if (modulo.Modulo == ModuloEnum.CONTATOR)
				{
					if (!modulo.Erro.Contains(ErroEnum.DESENERGIZADO))
					{
						contatorEnergizado = false;
					}
				}
				else if (modulo.Modulo == ModuloEnum.SINALEIROS_BOTOES && ((ModuloSinaleirosBotoes)modulo).sinaleiroVerdeOn)
				{
					botaoEmergenciaEnergizado = false;
				}
			}
			for (i = 0; i < ModuloBase.g_VetModulos.Count; i++)
			{
				ModuloBase modulo = ModuloBase.g_VetModulos[i];
				if (modulo.Modulo == ModuloEnum.BOTAO_EMERGENCIA)
				{
					// This restores the emergency module's taLigado to false and starts the motor
					// again with the same green-then-red attempt as the first pass.
					modulo.taLigado = false;
					Win.g_res.levelMain.validaManager.Validar();
				}
			}
			motorAcionado = false;
			for (i = 0; i < ModuloBase.g_VetModulos.Count; i++)
			{
				ModuloBase modulo = ModuloBase.g_VetModulos[i];
				if (modulo.Modulo != ModuloEnum.SINALEIROS_BOTOES)
				{
					continue;
				}
				ModuloSinaleirosBotoes sinaleiros = (ModuloSinaleirosBotoes)modulo;
				sinaleiros.botaoVerdePress = true;
				Win.g_res.levelMain.validaManager.Validar();
				sinaleiros.botaoVerdePress = false;
				Win.g_res.levelMain.validaManager.Validar();
				for (j = 0; j < ModuloBase.g_VetModulos.Count; j++)
				{
					ModuloBase outro = ModuloBase.g_VetModulos[j];
					if (outro.Modulo == ModuloEnum.MOTOR_MONOFASICO)
					{
						if (!outro.Erro.Contains(ErroEnum.DESENERGIZADO))
						{
							motorAcionado = true;
						}
						break;
					}
				}
				if (motorAcionado)
				{
					break;
				}
				sinaleiros.botaoVermelhoPress = true;
				Win.g_res.levelMain.validaManager.Validar();
				sinaleiros.botaoVermelhoPress = false;
				Win.g_res.levelMain.validaManager.Validar();
				for (j = 0; j < ModuloBase.g_VetModulos.Count; j++)
				{
					ModuloBase outro = ModuloBase.g_VetModulos[j];
					if (outro.Modulo == ModuloEnum.MOTOR_MONOFASICO)
					{
						if (!outro.Erro.Contains(ErroEnum.DESENERGIZADO))
						{
							motorAcionado = true;
						}
						break;
					}
				}
				if (motorAcionado)
				{
					break;
				}
			}
			// Stop test, run only if the restart worked. Here motorAcionado is reused with the
			// opposite meaning: it becomes true when the motor reads DESENERGIZADO after a press.
			// If the restart failed, it stays false and fails the final check.
			if (motorAcionado)
			{
				motorAcionado = false;
				for (i = 0; i < ModuloBase.g_VetModulos.Count; i++)
				{
					ModuloBase modulo = ModuloBase.g_VetModulos[i];
					if (modulo.Modulo == ModuloEnum.SINALEIROS_BOTOES)
					{
						ModuloSinaleirosBotoes sinaleiros = (ModuloSinaleirosBotoes)modulo;
						sinaleiros.botaoVermelhoPress = true;
						Win.g_res.levelMain.validaManager.Validar();
						sinaleiros.botaoVermelhoPress = false;
						Win.g_res.levelMain.validaManager.Validar();
						for (j = 0; j < ModuloBase.g_VetModulos.Count; j++)
						{
							ModuloBase outro = ModuloBase.g_VetModulos[j];
							if (outro.Modulo == ModuloEnum.MOTOR_MONOFASICO)
							{
								if (outro.Erro.Contains(ErroEnum.DESENERGIZADO))
								{
									motorAcionado = true;
								}
								break;
							}
						}
						if (motorAcionado)
						{
							break;
						}
						// If the red press left the motor running, the green button is also tried
						// on this module before moving on.
						sinaleiros.botaoVerdePress = true;
						Win.g_res.levelMain.validaManager.Validar();
						sinaleiros.botaoVerdePress = false;
						Win.g_res.levelMain.validaManager.Validar();
						for (j = 0; j < ModuloBase.g_VetModulos.Count; j++)
						{
							ModuloBase outro = ModuloBase.g_VetModulos[j];
							if (outro.Modulo == ModuloEnum.MOTOR_MONOFASICO)
							{
								if (outro.Erro.Contains(ErroEnum.DESENERGIZADO))
								{
									motorAcionado = true;
								}
								break;
							}
						}
						if (motorAcionado)
						{
							break;
						}
					}
				}
			}
			// After the stop presses, a motor or contator still energized clears its flag.
			for (i = 0; i < ModuloBase.g_VetModulos.Count; i++)
			{
				ModuloBase modulo = ModuloBase.g_VetModulos[i];
				if (modulo.Modulo == ModuloEnum.MOTOR_MONOFASICO)
				{
					if (!modulo.Erro.Contains(ErroEnum.DESENERGIZADO))
					{
						motorEnergizado = false;
					}
				}
				else if (modulo.Modulo == ModuloEnum.CONTATOR && !modulo.Erro.Contains(ErroEnum.DESENERGIZADO))
				{
					contatorEnergizado = false;
				}
			}
			// Restarts the motor so the relay test below begins from a running state.
			for (i = 0; i < ModuloBase.g_VetModulos.Count; i++)
			{
				ModuloBase modulo = ModuloBase.g_VetModulos[i];
				if (modulo.Modulo == ModuloEnum.SINALEIROS_BOTOES)
				{
					ModuloSinaleirosBotoes sinaleiros = (ModuloSinaleirosBotoes)modulo;
					sinaleiros.botaoVerdePress = true;
					Win.g_res.levelMain.validaManager.Validar();
					sinaleiros.botaoVerdePress = false;
					Win.g_res.levelMain.validaManager.Validar();
				}
			}
			for (i = 0; i < ModuloBase.g_VetModulos.Count; i++)
			{
				ModuloBase modulo = ModuloBase.g_VetModulos[i];
				if (modulo.Modulo == ModuloEnum.RELE_TERMICO)
				{
					// Relay test: sets the relay's taLigado to false. If the motor or contator is
					// still energized afterwards, releEnergizado is cleared.
					modulo.taLigado = false;
					Win.g_res.levelMain.validaManager.Validar();
				}
			}
			for (i = 0; i < ModuloBase.g_VetModulos.Count; i++)
			{
				ModuloBase modulo = ModuloBase.g_VetModulos[i];
				if (modulo.Modulo == ModuloEnum.MOTOR_MONOFASICO)
				{
					if (!modulo.Erro.Contains(ErroEnum.DESENERGIZADO))
					{
						releEnergizado = false;
					}
				}
				else if (modulo.Modulo == ModuloEnum.CONTATOR && !modulo.Erro.Contains(ErroEnum.DESENERGIZADO))
				{
					releEnergizado = false;
				}
			}
			for (i = 0; i < ModuloBase.g_VetModulos.Count; i++)
			{
				ModuloBase modulo = ModuloBase.g_VetModulos[i];
				if (modulo.Modulo == ModuloEnum.RELE_TERMICO)
				{
					// This restores the relay and restarts the motor before the breaker test.
					modulo.taLigado = true;
					Win.g_res.levelMain.validaManager.Validar();
				}
			}
			for (i = 0; i < ModuloBase.g_VetModulos.Count; i++)
			{
				ModuloBase modulo = ModuloBase.g_VetModulos[i];
				if (modulo.Modulo == ModuloEnum.SINALEIROS_BOTOES)
				{
					ModuloSinaleirosBotoes sinaleiros = (ModuloSinaleirosBotoes)modulo;
					sinaleiros.botaoVerdePress = true;
					Win.g_res.levelMain.validaManager.Validar();
					sinaleiros.botaoVerdePress = false;
					Win.g_res.levelMain.validaManager.Validar();
				}
			}
			for (i = 0; i < ModuloBase.g_VetModulos.Count; i++)
			{
				ModuloBase modulo = ModuloBase.g_VetModulos[i];
				if (modulo.Modulo == ModuloEnum.DISJUNTOR_MONOPOLAR)
				{
					// Breaker test: switches the breaker off and leaves it off. The motor must
					// then read DESENERGIZADO, or motorEnergizado is cleared.
					modulo.taLigado = false;
					Win.g_res.levelMain.validaManager.Validar();
				}
			}
			for (i = 0; i < ModuloBase.g_VetModulos.Count; i++)
			{
				ModuloBase modulo = ModuloBase.g_VetModulos[i];
				if (modulo.Modulo == ModuloEnum.MOTOR_MONOFASICO && !modulo.Erro.Contains(ErroEnum.DESENERGIZADO))
				{
					motorEnergizado = false;
				}
			}
			// Any flag cleared by the fault tests, or a failed stop test, clears the result set at
			// the end of the normal run.
			if (!disjuntorEnergizado || !botaoEmergenciaEnergizado || !motorAcionado || !releEnergizado || !contatorEnergizado || !motorEnergizado)
			{
				CorrecaoManager.g_sistemaEnergizadoCorreto = false;
			}
		}
		// This runs on every path, with motorEnergizado as set by the normal run and possibly
		// cleared by the fault tests.
		CorrecaoManager.EscreveRelatorio(motorEnergizado);
	}
}
