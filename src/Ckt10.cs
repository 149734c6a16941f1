/*
 * Grades a wired three-phase motor circuit entirely from the constructor. It reads the global list
 * ModuloBase.g_VetModulos and writes its results into CorrecaoManager statics. It works in three
 * stages: it counts modules per type, then counts wires that land on accepted terminals for each
 * module type, then simulates operation. The simulation toggles taLigado, button and timer fields,
 * calls Validar after every change, and only then reads each module's Erro list for DESENERGIZADO.
 * The start, restart and shutdown results are combined into g_sistemaEnergizadoCorreto before
 * EscreveRelatorio is called. Fields changed by the simulation are not restored; for example,
 * timers are left with taLigado and forcaTrocarContatos true.
 */
using UnityEngine;
using System;


public class Ckt10
{
	/// <summary>
	/// Creating an instance runs the whole grading; the object keeps no state of its own. The
	/// CorrecaoManager flags are only ever set to true here, except g_sistemaEnergizadoCorreto,
	/// which the shutdown checks may clear.
	/// </summary>
	public Ckt10 ()
	{
		//processa a contagem de modulos do circuito

		int i;

		// ALIMENTACAO and MOTOR_TRIFASICO12 have no counter here, so their presence or absence
		// does not affect g_qtdPecasCorreta.
		int qtdSinAlBt = 0;
		int qtdBotaoEmerg = 0;
		int qtdContator = 0;
		int qtdDisjMot = 0;
		int qtdTempOnDelay = 0;
		int qtdRFF = 0;
		

		// Presence flags start true and are cleared below when a count is too low. For example,
		// three contactors clear contemContator, because four are required.
		bool contemSinaleirosBotoes = true;
		bool contemBotaoEmergencia = true;
		bool contemContator = true;
		bool contemDisjuntorMotor = true;
		bool contemTempOnDelay = true;
		bool contemRFF = true;

		// Each energization flag becomes true only when a module read after a Validar call has no
		// DESENERGIZADO error. The shutdown stage clears some of these flags again when the motor
		// keeps running.
		bool disjuntorMotorEnergizado = false;

		bool temporizadorEnergizado = false;

		bool motorEnergizado = false;

		bool botaoEmergenciaEnergizado = false;

		bool contatoresEnergizados = false;

		bool releFaltaFaseEnergizado = false;

		bool motorEnergizadoSegundaPartida = false;


		// Slots are filled in list order with contactors that read as energized. They are only
		// tested for null, to derive contatoresEnergizados.
		ModuloContator modContS1 = null;
		ModuloContator modContS2 = null;
		ModuloContator modContK4 = null;
		ModuloContator modContK5 = null;

		// One flag per module type. A flag becomes true when at least one module of that type has
		// a wire count inside the accepted range for that type.
		bool contemModAlimentacao = false;
		bool contemModSinaleirosBotoes = false;
		bool contemModBotaoEmerg = false;
		bool contemModContator = false;
		bool contemModDisjMotor = false;
		bool contemModRFF = false;
		bool contemMotorTrifasico12 = false;


		for(i = 0; i < ModuloBase.g_VetModulos.Count; i++)
		{
			ModuloBase modulo = ModuloBase.g_VetModulos[i];

			if(modulo.Modulo == ModuloEnum.SINALEIROS_BOTOES)
			{
				qtdSinAlBt++;
			}
			else if(modulo.Modulo == ModuloEnum.BOTAO_EMERGENCIA)
			{
				qtdBotaoEmerg++;
			}
			else if(modulo.Modulo  == ModuloEnum.CONTATOR)
			{
				qtdContator++;
			}
			else if(modulo.Modulo == ModuloEnum.DISJUNTOR_MOTOR)
			{
				qtdDisjMot++;
			}
			else if(modulo.Modulo == ModuloEnum.TEMPORIZADOR_ONDELAY)
			{
				qtdTempOnDelay++;
			}
			else if(modulo.Modulo == ModuloEnum.RELE_FALTA_FASE)
			{
				qtdRFF++;
			}
		}

		if(qtdSinAlBt == 0)
		{
			contemSinaleirosBotoes = false;
		}
		if(qtdBotaoEmerg == 0)
		{
			contemBotaoEmergencia = false;
		}
		// Contactors are the only type that needs more than one unit; fewer than four count as
		// missing.
		if(qtdContator < 4)
		{
			contemContator = false;
		}
		if(qtdDisjMot == 0)
		{
			contemDisjuntorMotor = false;
		}
		if(qtdTempOnDelay == 0)
		{
			contemTempOnDelay = false;
		}
		if(qtdRFF == 0)
		{
			contemRFF = false;
		}

		// Extra pieces do not block g_qtdPecasCorreta. Five contactors with every other type
		// present set both g_pecasAmais and g_qtdPecasCorreta.
		if(qtdSinAlBt > 1 || qtdBotaoEmerg > 1 || qtdContator > 4 || qtdDisjMot > 1 || qtdTempOnDelay > 1 || qtdRFF > 1)
		{
			CorrecaoManager.g_pecasAmais = true;
		}

		if(contemSinaleirosBotoes == true && contemBotaoEmergencia == true && contemContator == true && contemDisjuntorMotor == true && contemTempOnDelay == true && contemRFF == true)
		{
			CorrecaoManager.g_qtdPecasCorreta = true;
		}

		//processa a conexao das pecas

		int j, k;
		// Shared by every module block and reset at the start of each one, so a count never
		// carries over between modules.
		int qtdFiosCertoParaMod = 0;

		for(i = 0; i < ModuloBase.g_VetModulos.Count; i++)
		{
			ModuloBase modulo = ModuloBase.g_VetModulos[i];

			if(modulo.Modulo == ModuloEnum.ALIMENTACAO)
			{
				qtdFiosCertoParaMod = 0;

				// vetFios is indexed by terminal j, and each entry holds a list of wires. A wire
				// is counted only when its other-module type matches and j is in that type's
				// accepted terminal set.
				for(j = 0; j < modulo.vetFios.Length; j++)
				{
					for(k = 0; k < modulo.vetFios[j].Count; k++)
					{
						Fio fio = modulo.vetFios[j][k];

						if(fio != null)
						{
							// Both ends of the wire are tested. Because the branches are else-if,
							// a wire that matches an earlier type is never tested against the
							// later type's terminal set.
							if(fio.vetModulo[0].Modulo == ModuloEnum.DISJUNTOR_MOTOR ||
								fio.vetModulo[1].Modulo == ModuloEnum.DISJUNTOR_MOTOR)
							{
								if(j == 0 || j == 1 || j == 2 || j == 3 || j == 4 || j == 5)
								{
									qtdFiosCertoParaMod++;
								}
							}
							else if(fio.vetModulo[0].Modulo == ModuloEnum.RELE_FALTA_FASE ||
								fio.vetModulo[1].Modulo == ModuloEnum.RELE_FALTA_FASE)
							{
								if(j == 0 || j == 1 || j == 2 || j == 3 || j == 4 || j == 5 || j == 10 || j == 12 || j == 14 || j == 16 || j == 18)
								{
									qtdFiosCertoParaMod++;
								}
							}
							else if(fio.vetModulo[0].Modulo == ModuloEnum.MOTOR_TRIFASICO12 ||
								fio.vetModulo[1].Modulo == ModuloEnum.MOTOR_TRIFASICO12)
							{
								if(j == 8 || j == 9)
								{
									qtdFiosCertoParaMod++;
								}
							}
							else if(fio.vetModulo[0].Modulo == ModuloEnum.CONTATOR ||
								fio.vetModulo[1].Modulo == ModuloEnum.CONTATOR)
							{
								if(j == 11 || j == 13 || j == 15 || j == 17 || j == 19)
								{
									qtdFiosCertoParaMod++;
								}
							}
							else if(fio.vetModulo[0].Modulo == ModuloEnum.SINALEIROS_BOTOES ||
								fio.vetModulo[1].Modulo == ModuloEnum.SINALEIROS_BOTOES)
							{
								if(j == 11 || j == 13 || j == 15 || j == 17 || j == 19)
								{
									qtdFiosCertoParaMod++;
								}
							}
						}
					}
				}

				// The != 0 test is implied by the lower bound. For example, six breaker wires on
				// terminals 0–5 plus five relay wires on 10–18 give 11, which lies inside 5..16.
				if(qtdFiosCertoParaMod != 0 && qtdFiosCertoParaMod >= 5 && qtdFiosCertoParaMod <= 16)
				{
					contemModAlimentacao = true;
				}
			}
			else if(modulo.Modulo == ModuloEnum.DISJUNTOR_MOTOR)
			{
				//checar ligaçao dos fios com os pontos de contato
				qtdFiosCertoParaMod = 0;

				for(j = 0; j < modulo.vetFios.Length; j++)
				{
					for(k = 0; k < modulo.vetFios[j].Count; k++)
					{
						Fio fio = modulo.vetFios[j][k];

						if(fio != null)
						{
							if(fio.vetModulo[0].Modulo == ModuloEnum.ALIMENTACAO ||
								fio.vetModulo[1].Modulo == ModuloEnum.ALIMENTACAO)
							{
								// Supply wires and relay wires share the accepted terminals 4, 6
								// and 8.
								if(j == 4 || j == 6 || j == 8)
								{
									qtdFiosCertoParaMod++;
								}
							}
							else if(fio.vetModulo[0].Modulo == ModuloEnum.RELE_FALTA_FASE ||
								fio.vetModulo[1].Modulo == ModuloEnum.RELE_FALTA_FASE)
							{
								if(j == 4 || j == 6 || j == 8)
								{
									qtdFiosCertoParaMod++;
								}
							}
							else if(fio.vetModulo[0].Modulo == ModuloEnum.CONTATOR ||
								fio.vetModulo[1].Modulo == ModuloEnum.CONTATOR)
							{
								if(j == 5 || j == 7 || j == 9)
								{
									qtdFiosCertoParaMod++;
								}
							}
							else if(fio.vetModulo[0].Modulo == ModuloEnum.BOTAO_EMERGENCIA ||
								fio.vetModulo[1].Modulo == ModuloEnum.BOTAO_EMERGENCIA)
							{
								if(j == 1)
									qtdFiosCertoParaMod++;
							}
						}
					}
				}

				// Three relay wires on 4, 6 and 8, three contactor wires on 5, 7 and 9 and one
				// emergency wire on 1 give 7, one short of the minimum of 8.
				if(qtdFiosCertoParaMod != 0 && qtdFiosCertoParaMod >= 8 && qtdFiosCertoParaMod <= 11)
				{
					contemModDisjMotor = true;
				}
			}
			else if(modulo.Modulo == ModuloEnum.CONTATOR)
			{
				//checar ligaçao dos fios com os pontos de contato
				qtdFiosCertoParaMod = 0;

				for(j = 0; j < modulo.vetFios.Length; j++)
				{
					for(k = 0; k < modulo.vetFios[j].Count; k++)
					{
						Fio fio = modulo.vetFios[j][k];

						if(fio != null)
						{
							if(fio.vetModulo[0].Modulo == ModuloEnum.DISJUNTOR_MOTOR ||
								fio.vetModulo[1].Modulo == ModuloEnum.DISJUNTOR_MOTOR)
							{
								if(j == 10 || j == 12 || j == 14)
								{
									qtdFiosCertoParaMod++;
								}
							}
							else if(fio.vetModulo[0].Modulo == ModuloEnum.ALIMENTACAO ||
								fio.vetModulo[1].Modulo == ModuloEnum.ALIMENTACAO)
							{
								if(j == 9)
								{
									qtdFiosCertoParaMod++;
								}
							}
							else if(fio.vetModulo[0].Modulo == ModuloEnum.SINALEIROS_BOTOES ||
								fio.vetModulo[1].Modulo == ModuloEnum.SINALEIROS_BOTOES)
							{
								if(j == 4 || j == 5 || j == 6 || j == 7 || j == 9)
								{
									qtdFiosCertoParaMod++;
								}
							}
							else if((fio.vetModulo[0] != modulo && fio.vetModulo[0].Modulo == ModuloEnum.CONTATOR) ||
								(fio.vetModulo[1] != modulo && fio.vetModulo[1].Modulo == ModuloEnum.CONTATOR))
							{
								if(j == 4 || j == 5 || j == 6 || j == 7 || j == 8 || j == 9 || j == 10 || j == 11 || j == 12 || j == 13 || j == 14 || j == 15)
								{
									qtdFiosCertoParaMod++;
								}
							}
						}
					}
				}

				// The flag is written only when some wire counted, and it can also be cleared.
				// With several contactors, the last one in list order that has any counted wire
				// decides the result; a contactor with zero counted wires leaves the flag as it
				// was.
				if(qtdFiosCertoParaMod != 0)
				{
					if(qtdFiosCertoParaMod >= 5 && qtdFiosCertoParaMod <= 18)
					{
						contemModContator = true;
					}
					else
						contemModContator = false;
				}
			}
			else if(modulo.Modulo == ModuloEnum.RELE_FALTA_FASE)
			{
				//checar ligaçao dos fios com os pontos de contato
				qtdFiosCertoParaMod = 0;

				for(j = 0; j < modulo.vetFios.Length; j++)
				{
					for(k = 0; k < modulo.vetFios[j].Count; k++)
					{
						Fio fio = modulo.vetFios[j][k];

						if(fio != null)
						{
							if(fio.vetModulo[0].Modulo == ModuloEnum.ALIMENTACAO ||
								fio.vetModulo[1].Modulo == ModuloEnum.ALIMENTACAO)
							{
								if(j == 0 || j == 1 || j == 2 || j == 3)
								{
									qtdFiosCertoParaMod++;
								}
							}
							else if(fio.vetModulo[0].Modulo == ModuloEnum.DISJUNTOR_MOTOR ||
								fio.vetModulo[1].Modulo == ModuloEnum.DISJUNTOR_MOTOR)
							{
								if(j == 0 || j == 1 || j == 2)
								{
									qtdFiosCertoParaMod++;
								}
							}
						}
					}
				}

				// Accepted range is 4..7. For example, four supply wires on terminals 0–3 give 4,
				// which passes.
				if(qtdFiosCertoParaMod != 0 && qtdFiosCertoParaMod >= 4 && qtdFiosCertoParaMod <= 7)
				{
					contemModRFF = true;
				}
			}
			else if(modulo.Modulo == ModuloEnum.SINALEIROS_BOTOES)
			{
				//checar ligaçao dos fios com os pontos de contato
				qtdFiosCertoParaMod = 0;

				for(j = 0; j < modulo.vetFios.Length; j++)
				{
					for(k = 0; k < modulo.vetFios[j].Count; k++)
					{
						Fio fio = modulo.vetFios[j][k];

						if(fio != null)
						{
							if(fio.vetModulo[0].Modulo == ModuloEnum.ALIMENTACAO ||
								fio.vetModulo[1].Modulo == ModuloEnum.ALIMENTACAO)
							{
								if(j == 3)
								{
									qtdFiosCertoParaMod++;
								}
							}
							else if(fio.vetModulo[0].Modulo == ModuloEnum.AUTOTRANSFORMADOR ||
								fio.vetModulo[1].Modulo == ModuloEnum.AUTOTRANSFORMADOR)
							{
								if(j == 6)
								{
									qtdFiosCertoParaMod++;
								}
							}
							else if(fio.vetModulo[0].Modulo == ModuloEnum.CONTATOR ||
								fio.vetModulo[1].Modulo == ModuloEnum.CONTATOR)
							{
								if(j == 2 || j == 7 || j == 9)
								{
									qtdFiosCertoParaMod++;
								}
							}
							else if(fio.vetModulo[0].Modulo == ModuloEnum.SINALEIROS_BOTOES &&
								fio.vetModulo[1].Modulo == ModuloEnum.SINALEIROS_BOTOES)
							{
								if(j == 7 || j == 8 || j == 9)
								{
									qtdFiosCertoParaMod++;
								}
							}
						}
					}
				}

				// Same last-writer rule as for contactors. A signal module with counted wires
				// outside 5..14 clears a flag that an earlier signal module had set.
				if(qtdFiosCertoParaMod != 0)
				{
					if(qtdFiosCertoParaMod >= 5 && qtdFiosCertoParaMod <= 14)
					{
						contemModSinaleirosBotoes = true;
					}
					else
						contemModSinaleirosBotoes = false;
				}
			}
			else if(modulo.Modulo == ModuloEnum.BOTAO_EMERGENCIA)
			{
				//checar ligaçao dos fios com os pontos de contato
				qtdFiosCertoParaMod = 0;

				for(j = 0; j < modulo.vetFios.Length; j++)
				{
					for(k = 0; k < modulo.vetFios[j].Count; k++)
					{
						Fio fio = modulo.vetFios[j][k];

						if(fio != null)
						{
							if(fio.vetModulo[0].Modulo == ModuloEnum.DISJUNTOR_MOTOR ||
								fio.vetModulo[1].Modulo == ModuloEnum.DISJUNTOR_MOTOR)
							{
								if(j == 2)
								{
									qtdFiosCertoParaMod++;
								}
							}
							else if(fio.vetModulo[0].Modulo == ModuloEnum.SINALEIROS_BOTOES ||
								fio.vetModulo[1].Modulo == ModuloEnum.SINALEIROS_BOTOES)
							{
								if(j == 3)
								{
									qtdFiosCertoParaMod++;
								}
							}
						}
					}
				}

				// Requires exactly two wires: one to the breaker on terminal 2 and one to a signal
				// module on terminal 3. A third accepted wire makes the count 3, and the check
				// fails.
				if(qtdFiosCertoParaMod == 2)
				{
					contemModBotaoEmerg = true;
				}
			}
			else if(modulo.Modulo == ModuloEnum.MOTOR_TRIFASICO12)
			{
				//checar ligaçao dos fios com os pontos de contato
				qtdFiosCertoParaMod = 0;

				for(j = 0; j < modulo.vetFios.Length; j++)
				{
					for(k = 0; k < modulo.vetFios[j].Count; k++)
					{
						Fio fio = modulo.vetFios[j][k];

						if(fio != null)
						{
							if(fio.vetModulo[0].Modulo == ModuloEnum.CONTATOR ||
								fio.vetModulo[1].Modulo == ModuloEnum.CONTATOR)
							{
								if(j == 0 || j == 1 || j == 2 || j == 3 || j == 4 || j == 5 || j == 6 || j == 7 || j == 8 || j == 9 || j == 10 || j == 11)
								{
									qtdFiosCertoParaMod++;
								}
							}
							else if(fio.vetModulo[0].Modulo == ModuloEnum.ALIMENTACAO ||
								fio.vetModulo[1].Modulo == ModuloEnum.ALIMENTACAO)
							{
								if(j == 12)
								{
									qtdFiosCertoParaMod++;
								}
							}
							else if(fio.vetModulo[0].Modulo == ModuloEnum.MOTOR_TRIFASICO12 ||
								fio.vetModulo[1].Modulo == ModuloEnum.MOTOR_TRIFASICO12)
							{
								if(j == 0 || j == 2 || j == 4)
								{
									qtdFiosCertoParaMod++;
								}
							}
						}
					}
				}

				// Requires an exact count. For example, twelve contactor wires on terminals 0–11
				// plus one supply wire on 12 give 13. An extra motor jumper on terminal 0 would
				// make it 14 and fail.
				if(qtdFiosCertoParaMod == 13)
				{
					contemMotorTrifasico12 = true;
				}
			}
		}

		// Timers have no wiring block, so their wiring does not affect
		// g_todasPecasConectadasCorretas.
		if(contemModAlimentacao && contemModDisjMotor && contemModContator && contemModRFF && contemMotorTrifasico12 && contemModSinaleirosBotoes && contemModBotaoEmerg)
		{
			CorrecaoManager.g_todasPecasConectadasCorretas = true;
		}

		//processa o energizamento do sistema

		int k1;

		for(i = 0; i < ModuloBase.g_VetModulos.Count; i++)
		{
			ModuloBase modulo = ModuloBase.g_VetModulos[i];

			// The supply is switched on first, so every Validar call after it evaluates a powered
			// circuit.
			if(modulo.Modulo == ModuloEnum.ALIMENTACAO)
			{
				modulo.taLigado = true; //ligando

				Win.g_res.levelMain.validaManager.Validar();
			}
			else if(modulo.Modulo == ModuloEnum.DISJUNTOR_MOTOR)
			{
				modulo.taLigado = true; //ligando

				Win.g_res.levelMain.validaManager.Validar();

				// A module counts as energized when DESENERGIZADO is absent from its Erro list
				// after Validar.
				if(modulo.Erro.Contains(ErroEnum.DESENERGIZADO) == false)
				{
					disjuntorMotorEnergizado = true;
				}
			}
			else if(modulo.Modulo == ModuloEnum.BOTAO_EMERGENCIA)
			{
				// The emergency button starts with taLigado false. The shutdown stage sets it to
				// true to cut power and back to false to rearm it.
				modulo.taLigado = false;

				Win.g_res.levelMain.validaManager.Validar();

				if(modulo.Erro.Contains(ErroEnum.DESENERGIZADO) == false)
				{
					botaoEmergenciaEnergizado = true;
				}
			}
			else if(modulo.Modulo == ModuloEnum.TEMPORIZADOR_ONDELAY)
			{
				// Timers start off with no forced contact changeover, so the first start attempt
				// runs before any timer switches. The 30 is written into _tempoSelec as given.
				ModuloTemporizadorOnDelay temp = (ModuloTemporizadorOnDelay)modulo;
				temp.taLigado = false;
				temp.forcaTrocarContatos = false;
				temp._tempoSelec = 30;
			}
		}
		
		// Becomes true as soon as the motor reads energized. It then stops the search through
		// further signal modules.
		bool sinaleiroPressionado = false;

		for(i = 0; i < ModuloBase.g_VetModulos.Count; i++)
		{
			ModuloBase modulo = ModuloBase.g_VetModulos[i];
			if(modulo.Modulo == ModuloEnum.SINALEIROS_BOTOES)
			{
				ModuloSinaleirosBotoes sin = (ModuloSinaleirosBotoes)modulo;

				// The button is pressed and then released, with Validar after each step, so the
				// circuit sees a momentary push rather than a held button.
				sin.botaoVerdePress = true;

				Win.g_res.levelMain.validaManager.Validar();

				sin.botaoVerdePress = false;

				Win.g_res.levelMain.validaManager.Validar();

				k = 0;
				// Because of the break, only the first MOTOR_TRIFASICO12 in list order is
				// inspected.
				for(k = 0; k < ModuloBase.g_VetModulos.Count; k++)
				{
					ModuloBase trifasico = ModuloBase.g_VetModulos[k];
					if(trifasico.Modulo == ModuloEnum.MOTOR_TRIFASICO12)
					{
						if(trifasico.Erro.Contains(ErroEnum.DESENERGIZADO) == false)
						{
							sinaleiroPressionado = true;
						}
						break;
					}
				}

				if(sinaleiroPressionado)
				{
					break;
				}

				// If the green button did not start the motor, the red button on the same module
				// is tried next.
				sin.botaoVermelhoPress = true;
				
				Win.g_res.levelMain.validaManager.Validar();
				
				sin.botaoVermelhoPress = false;

				Win.g_res.levelMain.validaManager.Validar();

				k = 0;
				for(k = 0; k < ModuloBase.g_VetModulos.Count; k++)
				{
					ModuloBase trifasico = ModuloBase.g_VetModulos[k];
					if(trifasico.Modulo == ModuloEnum.MOTOR_TRIFASICO12)
					{
						if(trifasico.Erro.Contains(ErroEnum.DESENERGIZADO) == false)
						{
							sinaleiroPressionado = true;
						}
						break;
					}
				}

				if(sinaleiroPressionado)
				{					
					break;
				}
			}
		}

		//apos testar, verificar os contatores energizados
		for(i = 0; i < ModuloBase.g_VetModulos.Count; i++)
		{
			ModuloBase modulo = ModuloBase.g_VetModulos[i];
			
			if(modulo.Modulo == ModuloEnum.CONTATOR)
			{
				if(modulo.Erro.Contains(ErroEnum.DESENERGIZADO) == false)
				{
					if(modContS1 == null)
					{
						modContS1 = (ModuloContator)modulo;
					}
					else if(modContS2 == null)
					{
						modContS2 = (ModuloContator)modulo;
					}
					else
					{
						// The fourth and any later energized contactors overwrite K4.
						modContK4 = (ModuloContator)modulo;
					}

					contatoresEnergizados = true;
				}
			}
			else if(modulo.Modulo == ModuloEnum.TEMPORIZADOR_ONDELAY)
			{
				if(modulo.Erro.Contains(ErroEnum.DESENERGIZADO) == false)
				{
					temporizadorEnergizado = true;
				}
			}
			else if(modulo.Modulo == ModuloEnum.RELE_FALTA_FASE)
			{
				if(modulo.Erro.Contains(ErroEnum.DESENERGIZADO) == false)
				{
					releFaltaFaseEnergizado = true;
				}
			}
		}

		// With three energized contactors A, B and C, the slots are S1=A, S2=B and K4=C. Since K4
		// is set, B moves to K5 and S2 becomes null.
		if(modContK4 == null && modContS1 == null && modContS2 == null)
		{
			contatoresEnergizados = false;
		}
		else if(modContK4 != null)
		{
			modContK5 = modContS2;
			modContS2 = null;
		}

		Win.g_res.levelMain.validaManager.Validar();


		//verificar disjuntor desligado
		for(i = 0; i < ModuloBase.g_VetModulos.Count; i++)
		{
			ModuloBase modulo = ModuloBase.g_VetModulos[i];
			
			if(modulo.Modulo == ModuloEnum.DISJUNTOR_MOTOR)
			{
				if(modulo.Erro.Contains(ErroEnum.DESENERGIZADO) == false)
				{
					disjuntorMotorEnergizado = true;
				}
			}
			else if(modulo.Modulo == ModuloEnum.BOTAO_EMERGENCIA)
			{
				if(modulo.Erro.Contains(ErroEnum.DESENERGIZADO) == false)
				{
					botaoEmergenciaEnergizado = true;
				}
			}
		}
		
		Win.g_res.levelMain.validaManager.Validar();


		//verificar contador desligado
		for(i = 0; i < ModuloBase.g_VetModulos.Count; i++)
		{
			ModuloBase modulo = ModuloBase.g_VetModulos[i];
			
			// motorEnergizado holds the motor state after the button sequence and before the
			// supply is cycled below. It is true if any motor module reads energized.
			if(modulo.Modulo == ModuloEnum.MOTOR_TRIFASICO12)
			{
				if(modulo.Erro.Contains(ErroEnum.DESENERGIZADO) == false)
				{
					motorEnergizado = true;
				}
			}
		}

		
		//desliga todos modulos alimentacao
		for(i = 0; i < ModuloBase.g_VetModulos.Count; i++)
		{
			ModuloBase modulo = ModuloBase.g_VetModulos[i];
			
			// Power-cycles each supply: off with Validar, then on with Validar. The supply is left
			// on.
			if(modulo.Modulo == ModuloEnum.ALIMENTACAO)
			{
				modulo.taLigado = false;

				Win.g_res.levelMain.validaManager.Validar();

				modulo.taLigado = true;

				Win.g_res.levelMain.validaManager.Validar();
			}
		}

		sinaleiroPressionado = false;

		//desliga sinaleiros
		for(i = ModuloBase.g_VetModulos.Count - 1; i >= 0; i--)
		{
			ModuloBase modulo = ModuloBase.g_VetModulos[i];
			if(modulo.Modulo == ModuloEnum.SINALEIROS_BOTOES)
			{
				ModuloSinaleirosBotoes sin = (ModuloSinaleirosBotoes)modulo;

				sin.botaoVermelhoPress = true;

				Win.g_res.levelMain.validaManager.Validar();

				sin.botaoVermelhoPress = false;

				Win.g_res.levelMain.validaManager.Validar();

				for(k1 = 0; k1 < ModuloBase.g_VetModulos.Count; k1++)
				{
					ModuloBase trifasico = ModuloBase.g_VetModulos[k1];
					if(trifasico.Modulo == ModuloEnum.MOTOR_TRIFASICO12)
					{
						if(trifasico.Erro.Contains(ErroEnum.DESENERGIZADO) == false)
						{
							sinaleiroPressionado = true;
						}
						break;
					}
				}

				if(sinaleiroPressionado)
				{					
					break;
				}

				sin.botaoVerdePress = true;
				
				Win.g_res.levelMain.validaManager.Validar();

				sin.botaoVerdePress = false;

				Win.g_res.levelMain.validaManager.Validar();

				for(k1 = 0; k1 < ModuloBase.g_VetModulos.Count; k1++)
				{
					ModuloBase trifasico = ModuloBase.g_VetModulos[k1];
					if(trifasico.Modulo == ModuloEnum.MOTOR_TRIFASICO12)
					{
						if(trifasico.Erro.Contains(ErroEnum.DESENERGIZADO) == false)
						{
							sinaleiroPressionado = true;
						}
						break;
					}
				}

				if(sinaleiroPressionado)
				{					
					break;
				}
			}
		}

		//aciona o temporizador
		for(i = 0; i < ModuloBase.g_VetModulos.Count; i++)
		{
			ModuloBase modulo = ModuloBase.g_VetModulos[i];
			
			if(modulo.Modulo == ModuloEnum.TEMPORIZADOR_ONDELAY)
			{
				// Timers are switched on with a forced contact changeover. A single Validar call
				// runs after all of them are set.
				ModuloTemporizadorOnDelay temp = (ModuloTemporizadorOnDelay)modulo;
				temp.taLigado = true;
				temp.forcaTrocarContatos = true;
			}
		}
		
		Win.g_res.levelMain.validaManager.Validar();

		//verifica se os temporizadores permitem o uso dos contatores
		for(i = 0; i < ModuloBase.g_VetModulos.Count; i++)
		{
			ModuloBase modulo = ModuloBase.g_VetModulos[i];
			
			// The slots from the first snapshot are not cleared, so a contactor found energized
			// here fills the first empty slot. contatoresEnergizados stays true if any contactor
			// was energized in either pass.
			if(modulo.Modulo == ModuloEnum.CONTATOR)
			{
				if(modulo.Erro.Contains(ErroEnum.DESENERGIZADO) == false)
				{
					if(modContS1 == null)
					{
						modContS1 = (ModuloContator)modulo;
					}
					else if(modContS2 == null)
					{
						modContS2 = (ModuloContator)modulo;
					}
					else if(modContK4 == null)
					{
						modContK4 = (ModuloContator)modulo;
					}
					else
					{
						modContK5 = (ModuloContator)modulo;
					}

					contatoresEnergizados = true;
				}
			}
		}

		if(modContS1 == null && modContS2 == null && modContK4 == null && modContK5 == null)
		{
			contatoresEnergizados = false;
		}



		//verificar trifasico energizado
		for(i = 0; i < ModuloBase.g_VetModulos.Count; i++)
		{
			ModuloBase modulo = ModuloBase.g_VetModulos[i];
			
			// Records whether the motor runs after the supply cycle and with the timer active.
			if(modulo.Modulo == ModuloEnum.MOTOR_TRIFASICO12)
			{
				if(modulo.Erro.Contains(ErroEnum.DESENERGIZADO) == false)
				{
					motorEnergizadoSegundaPartida = true;
				}
			}
		}

		// All seven checks must pass; motorEnergizado was set from the motor running after
		// the supply cycle.
		if(disjuntorMotorEnergizado && botaoEmergenciaEnergizado && contatoresEnergizados && temporizadorEnergizado && releFaltaFaseEnergizado && motorEnergizadoSegundaPartida && motorEnergizado)
		{
			CorrecaoManager.g_sistemaEnergizadoCorreto = true;
		}

		//desenergizar sistema
		if(CorrecaoManager.g_sistemaEnergizadoCorreto == true)
		{
			//Desenergizar BOTAO EMERGENCIA
			for(i = 0; i < ModuloBase.g_VetModulos.Count; i++)
			{
				ModuloBase modulo = ModuloBase.g_VetModulos[i];
				if(modulo.Modulo == ModuloEnum.BOTAO_EMERGENCIA)
				{
					// Setting taLigado to true presses the emergency button.
					modulo.taLigado = true;

					Win.g_res.levelMain.validaManager.Validar();
				}
			}

			//verificar trifasico desenergizado
			for(i = 0; i < ModuloBase.g_VetModulos.Count; i++)
			{
				ModuloBase modulo = ModuloBase.g_VetModulos[i];
				
				if(modulo.Modulo == ModuloEnum.MOTOR_TRIFASICO12)
				{
					if(modulo.Erro.Contains(ErroEnum.DESENERGIZADO) == false)
					{
						// The motor still running after the emergency press fails this test.
						motorEnergizado = false;
					}
				}
			}

			//Rearmar BOTAO EMERGENCIA
			for(i = 0; i < ModuloBase.g_VetModulos.Count; i++)
			{
				ModuloBase modulo = ModuloBase.g_VetModulos[i];
				if(modulo.Modulo == ModuloEnum.BOTAO_EMERGENCIA)
				{
					// Rearms the emergency button and presses green again, so the breaker test
					// starts from a running motor.
					modulo.taLigado = false;

					Win.g_res.levelMain.validaManager.Validar();
				}
			}

			for(i = 0; i < ModuloBase.g_VetModulos.Count; i++)
			{
				ModuloBase modulo = ModuloBase.g_VetModulos[i];
				if(modulo.Modulo == ModuloEnum.SINALEIROS_BOTOES)
				{
					ModuloSinaleirosBotoes sin = (ModuloSinaleirosBotoes)modulo;
					
					sin.botaoVerdePress = true;
					
					Win.g_res.levelMain.validaManager.Validar();
					
					sin.botaoVerdePress = false;
					
					Win.g_res.levelMain.validaManager.Validar();
				}
			}

			//Desenergizar DISJUNTORES MOTOPLUSADOR A
			for(i = 0; i < ModuloBase.g_VetModulos.Count; i++)
			{
				ModuloBase modulo = ModuloBase.g_VetModulos[i];
				if(modulo.Modulo == ModuloEnum.DISJUNTOR_MOTOR)
				{
					// Switches the breaker off. If the motor still runs, disjuntorMotorEnergizado
					// is cleared below.
					modulo.taLigado = false;

					Win.g_res.levelMain.validaManager.Validar();
				}
			}

			
			//verificar trifasico desenergizado
			for(i = 0; i < ModuloBase.g_VetModulos.Count; i++)
			{
				ModuloBase modulo = ModuloBase.g_VetModulos[i];
				
				if(modulo.Modulo == ModuloEnum.MOTOR_TRIFASICO12)
				{
					if(modulo.Erro.Contains(ErroEnum.DESENERGIZADO) == false)
					{
						disjuntorMotorEnergizado = false;
					}
				}
			}

			for(i = 0; i < ModuloBase.g_VetModulos.Count; i++)
			{
				ModuloBase modulo = ModuloBase.g_VetModulos[i];
				if(modulo.Modulo == ModuloEnum.DISJUNTOR_MOTOR)
				{
					// Switches the breaker back on and restarts with green before the relay test.
					modulo.taLigado = true;

					Win.g_res.levelMain.validaManager.Validar();
				}
			}


			for(i = 0; i < ModuloBase.g_VetModulos.Count; i++)
			{
				ModuloBase modulo = ModuloBase.g_VetModulos[i];
				if(modulo.Modulo == ModuloEnum.SINALEIROS_BOTOES)
				{
					ModuloSinaleirosBotoes sin = (ModuloSinaleirosBotoes)modulo;

					sin.botaoVerdePress = true;

					Win.g_res.levelMain.validaManager.Validar();

					sin.botaoVerdePress = false;

					Win.g_res.levelMain.validaManager.Validar();
				}
			}

			//Rele de falta de fase
			for(i = 0; i < ModuloBase.g_VetModulos.Count; i++)
			{
				ModuloBase modulo = ModuloBase.g_VetModulos[i];

				if(modulo.Modulo == ModuloEnum.RELE_FALTA_FASE)
				{
					// Switches the phase-loss relay off. A motor that keeps running clears
					// releFaltaFaseEnergizado.
					modulo.taLigado = false;

					Win.g_res.levelMain.validaManager.Validar();
				}
			}

			//verificar trifasico desenergizado
			for(i = 0; i < ModuloBase.g_VetModulos.Count; i++)
			{
				ModuloBase modulo = ModuloBase.g_VetModulos[i];
				
				if(modulo.Modulo == ModuloEnum.MOTOR_TRIFASICO12)
				{
					if(modulo.Erro.Contains(ErroEnum.DESENERGIZADO) == false)
					{
						releFaltaFaseEnergizado = false;
					}
				}
			}

			for(i = 0; i < ModuloBase.g_VetModulos.Count; i++)
			{
				ModuloBase modulo = ModuloBase.g_VetModulos[i];

				if(modulo.Modulo == ModuloEnum.RELE_FALTA_FASE)
				{
					// Switches the relay back on, so the circuit is left powered when the report
					// is written.
					modulo.taLigado = true;

					Win.g_res.levelMain.validaManager.Validar();
				}
			}

			// temporizadorEnergizado is not part of this recheck; a failed phase-loss relay test
			// clears releFaltaFaseEnergizado and with it the flag.
			if(disjuntorMotorEnergizado == false || botaoEmergenciaEnergizado == false || contatoresEnergizados == false ||
				motorEnergizado == false || motorEnergizadoSegundaPartida == false || releFaltaFaseEnergizado == false)
			{
				CorrecaoManager.g_sistemaEnergizadoCorreto = false;
			}
		}

		// Only motorEnergizado is passed to the report; the other results travel through
		// the CorrecaoManager statics.
		CorrecaoManager.EscreveRelatorio(motorEnergizado);
	}
}
