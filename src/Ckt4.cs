/*
 * Grades a student's wired motor circuit by inspecting and then simulating the shared module list
 * ModuloBase.g_VetModulos, and all of the work runs inside the constructor. First it counts parts
 * by type, then counts the wires on specific terminal indices of each module, then drives the
 * circuit by setting taLigado and button-press fields. After each such change it calls
 * validaManager.Validar and reads each module's Erro list for DESENERGIZADO. Results go to static
 * CorrecaoManager flags and a final EscreveRelatorio call. The order of steps matters: the safety
 * tests run only after the start tests pass, and they reuse the button module that started the
 * motor.
 */
using UnityEngine;

public class Ckt4 
{
	/// <summary>
	/// Creating an instance runs the whole grading once. It leaves the modules changed: the power,
	/// the breaker and the timers end switched on, and the emergency button ends with taLigado
	/// false. Nothing is kept in the instance; every result is written to CorrecaoManager.
	/// </summary>
	public Ckt4 ()
	{
		// Each counter tallies the modules of one type in g_VetModulos. ALIMENTACAO and
		// MOTOR_TRIFASICO6 have no counter, so their quantity is never graded.
		int qtdSinaleiros = 0;
		int qtdBotaoEmergencia = 0;
		int qtdContatores = 0;
		int qtdDisjuntores = 0;
		int qtdReleTermico = 0;
		int qtdTemporizadorEstrelaTriangulo = 0;
		int qtdReleFaltaFase = 0;

		// Each of these starts true and is cleared only when its count falls below the minimum
		// checked further down.
		bool pecasCorretaSinal = true;
		bool pecasCorretaBotaoEmergencia = true;
		bool pecasCorretaContator = true;
		bool pecasCorretaDisjuntor = true;
		bool pecasCorretaReleTermico = true;
		bool pecasCorretaTimer = true;
		bool pecasCorretaReleFaltaFase = true;
		
		bool sentidoDireto = false;
		
		// Set only by the wire-count scan; for every type except the contactor they can only go
		// from false to true.
		bool alimentacaoConectada = false;
		bool sinalConectado = false;
		bool botaoEmergenciaConectado = false;
		bool contatorConectado = false;
		bool disjuntorConectado = false;
		bool releTermicoConectado = false;
		bool motorConectado = false;
		bool releFaltaFaseConectado = false;
		
		// Set true when a module lacks DESENERGIZADO during the simulation. The safety tests later
		// clear some of them when the motor keeps running.
		bool botaoEmergenciaEnergizado = false;
		bool contatorEnergizado = false;
		bool disjuntorEnergizado = false;
		bool releTermicoEnergizado = false;
		bool motorEnergizado = false;
		bool motorEnergizadoTimer = false;
		bool timerEnergizado = false;
		bool releFaltaFaseEnergizado = false;
		bool sinalEnergizado = false;
		
		/// conta todas as pecas para ver se o aluno colocou correto: 1 sinaleiro; 1 botao emergencia, 3 contatores, 1 disjuntor tripolar, 1 rele termico, ...
		for ( int i = 0; i < ModuloBase.g_VetModulos.Count; i++ )
		{
			ModuloBase modulo = ModuloBase.g_VetModulos[i];
			
			if (modulo.Modulo == ModuloEnum.SINALEIROS_BOTOES)
			{
				qtdSinaleiros++;					
			}  else if (modulo.Modulo == ModuloEnum.BOTAO_EMERGENCIA)
			{
				qtdBotaoEmergencia++;				
			} else if (modulo.Modulo == ModuloEnum.CONTATOR)
			{
				qtdContatores++;
			} else if (modulo.Modulo == ModuloEnum.DISJUNTOR_TRIPOLAR)
			{
				qtdDisjuntores++;				
			} else if (modulo.Modulo == ModuloEnum.RELE_TERMICO )
			{
				qtdReleTermico++;				
			} else if (modulo.Modulo == ModuloEnum.TEMPORIZADOR_ESTRELA_TRIANGULO)
			{
				qtdTemporizadorEstrelaTriangulo++;
			}	else if (modulo.Modulo == ModuloEnum.RELE_FALTA_FASE)
			{
				qtdReleFaltaFase++;				
			}
		}
		
		if ( qtdSinaleiros == 0 )
		{
			pecasCorretaSinal = false;
		}					
		if ( qtdBotaoEmergencia == 0 )
		{
			pecasCorretaBotaoEmergencia = false;
		}
		// At least three contactors are required. For example, 2 contactors clears the flag, while
		// 4 passes this minimum but triggers g_pecasAmais below.
		if ( qtdContatores < 3 )
		{
			pecasCorretaContator = false;
		}
		if ( qtdDisjuntores == 0 )
		{
			pecasCorretaDisjuntor = false;
		}
		if ( qtdReleTermico == 0 )
		{
			pecasCorretaReleTermico = false;
		}
		if ( qtdTemporizadorEstrelaTriangulo == 0 )
		{
			pecasCorretaTimer = false;
		}
		if ( qtdReleFaltaFase == 0 )
		{
			pecasCorretaReleFaltaFase = false;
		}
		
		/// Passou pecas a mais
		if ( qtdSinaleiros > 1 || qtdBotaoEmergencia > 1 || qtdContatores > 3 || qtdDisjuntores > 1 || qtdReleTermico > 1
		    || qtdTemporizadorEstrelaTriangulo > 1 || qtdReleFaltaFase > 1 )
		{
			// This constructor only ever sets this flag to true and never clears it. Extra parts
			// do not block g_qtdPecasCorreta, because that check tests minimums only: two breakers
			// give both flags true.
			CorrecaoManager.g_pecasAmais = true;
		}
		
		
		/// so registra se as quantidades de pecas for a correta
		if ( pecasCorretaSinal == true && pecasCorretaBotaoEmergencia == true 
		    && pecasCorretaContator == true && pecasCorretaDisjuntor == true 
		    && pecasCorretaReleTermico == true && pecasCorretaTimer == true
			&& pecasCorretaReleFaltaFase == true )
		{
			// Like g_pecasAmais, this is only set true here, so a true value left from before
			// stays true.
			CorrecaoManager.g_qtdPecasCorreta = true;
		}
		
		/// varrendo pecas que estao conectadas: verifica se estao conectadas de maneira corret
		for ( int i = 0; i < ModuloBase.g_VetModulos.Count; i++ )
		{
			// For each module, qtd counts the wires on its terminal lists vetFios[j] whose other
			// end is an expected type on an accepted terminal index j. The module's flag becomes
			// true when qtd lands in that type's range. When several modules share a type, any one
			// in range sets the flag; the contactor is the only exception.
			ModuloBase modulo = ModuloBase.g_VetModulos[i];
			
			if (modulo.Modulo == ModuloEnum.ALIMENTACAO)
			{
				int   qtd = 0;
				for ( int j = 0; j < modulo.vetFios.Length; j++ )
				{
					for ( int k = 0; k < modulo.vetFios[j].Count; k++ )
					{
						// fio.vetModulo holds both ends of the wire, and one of them is this
						// module itself. So "either end is X" effectively tests the far end. Null
						// entries in a terminal list are skipped.
						Fio fio = modulo.vetFios[j][k];
						
						if ( fio != null )
						{
							// The else-if order decides which branch counts a wire: only the first
							// matching type is tried. A wire whose far end matches no branch, or
							// whose terminal is not listed, adds nothing.
							if ( fio.vetModulo[0].Modulo == ModuloEnum.DISJUNTOR_TRIPOLAR || fio.vetModulo[1].Modulo == ModuloEnum.DISJUNTOR_TRIPOLAR)
							{
								if ( j == 0 || j == 1 || j == 2 || j == 3 || j == 4 || j == 5 )
								{
									qtd++;
								}
							}							
							
							
							else if ( fio.vetModulo[0].Modulo == ModuloEnum.RELE_FALTA_FASE || fio.vetModulo[1].Modulo == ModuloEnum.RELE_FALTA_FASE)
							{
								if ( j == 0 || j == 1 || j == 2 || j == 3 || j == 4 || j == 5 || j == 10 || j == 12 || j == 14 || j == 16 || j == 18 )
								{
									qtd++;
								}
							}
							else if ( fio.vetModulo[0].Modulo == ModuloEnum.MOTOR_TRIFASICO6 || fio.vetModulo[1].Modulo == ModuloEnum.MOTOR_TRIFASICO6)
							{
								if ( j == 8 || j == 9 )
								{
									qtd++;
								}
							}							
							
							else if ( fio.vetModulo[0].Modulo == ModuloEnum.CONTATOR || fio.vetModulo[1].Modulo == ModuloEnum.CONTATOR)
							{
								if ( j == 11 || j == 13 || j == 15 || j == 17 || j == 19 )
								{
									qtd++;
								}
							}
							
							else if ( fio.vetModulo[0].Modulo == ModuloEnum.SINALEIROS_BOTOES || fio.vetModulo[1].Modulo == ModuloEnum.SINALEIROS_BOTOES)
							{
								if ( j == 11 || j == 13 || j == 15 || j == 17 || j == 19 )
								{
									qtd++;
								}
							}
							
							else if ( fio.vetModulo[0].Modulo == ModuloEnum.TEMPORIZADOR_ESTRELA_TRIANGULO|| fio.vetModulo[1].Modulo == ModuloEnum.TEMPORIZADOR_ESTRELA_TRIANGULO)
							{
								if ( j == 11 || j == 13 || j == 15 || j == 17 || j == 19 )
								{
									qtd++;
								}
							}
						}						
					}
				}
				
				// Accepts 6 to 14 inclusive. For example, six breaker wires on terminals 0 to 5
				// give qtd 6 and pass; 15 accepted wires fail.
				if ( qtd >= 6 && qtd <= 14 )
				{
					alimentacaoConectada = true;
				}
				
			} else if ( modulo.Modulo == ModuloEnum.DISJUNTOR_TRIPOLAR )
			{
				int qtd = 0;
				for ( int j = 0; j < modulo.vetFios.Length; j++ )
				{
					for ( int k = 0; k < modulo.vetFios[j].Count; k++ )
					{
						Fio fio = modulo.vetFios[j][k];
						
						if ( fio != null )
						{
							if ( fio.vetModulo[0].Modulo == ModuloEnum.ALIMENTACAO || fio.vetModulo[1].Modulo == ModuloEnum.ALIMENTACAO)
							{
								if ( j == 0 || j == 2 || j == 4 )
								{
									qtd++;
								}							
							}
							else if ( fio.vetModulo[0].Modulo == ModuloEnum.RELE_FALTA_FASE || fio.vetModulo[1].Modulo == ModuloEnum.RELE_FALTA_FASE)
							{						
								if ( j == 0 || j == 2 || j == 4 )
								{
									qtd++;
								}
							}
							else if ( fio.vetModulo[0].Modulo == ModuloEnum.CONTATOR || fio.vetModulo[1].Modulo == ModuloEnum.CONTATOR)
							{						
								if ( j == 1 || j == 3 || j == 5 )
								{
									qtd++;
								}
							}						
						}
					}
				}
				
				// Accepts 6 to 13 wires. The feed side is on even terminals 0, 2 and 4, and the
				// contactor side is on odd terminals 1, 3 and 5.
				if ( qtd >= 6 && qtd <= 13 )
				{
					disjuntorConectado = true;
				}
				
				
			} else if ( modulo.Modulo == ModuloEnum.CONTATOR )
			{
				int qtd = 0;
				for ( int j = 0; j < modulo.vetFios.Length; j++ )
				{
					for ( int k = 0; k < modulo.vetFios[j].Count; k++ )
					{
						Fio fio = modulo.vetFios[j][k];
						
						if ( fio != null )
						{
							if ( fio.vetModulo[0].Modulo == ModuloEnum.DISJUNTOR_TRIPOLAR || fio.vetModulo[1].Modulo == ModuloEnum.DISJUNTOR_TRIPOLAR)
							{
								if ( j == 10 || j == 12 || j == 14 )
								{
									qtd++;
								}							
							}
							else if ( fio.vetModulo[0].Modulo == ModuloEnum.RELE_TERMICO || fio.vetModulo[1].Modulo == ModuloEnum.RELE_TERMICO)
							{						
								if ( j == 11 || j == 13 || j == 15 )
								{
									qtd++;
								}
							}
							else if ( fio.vetModulo[0].Modulo == ModuloEnum.ALIMENTACAO || fio.vetModulo[1].Modulo == ModuloEnum.ALIMENTACAO)
							{						
								if ( j == 9 )
								{
									qtd++;
								}
							}
							else if ( fio.vetModulo[0].Modulo == ModuloEnum.SINALEIROS_BOTOES || fio.vetModulo[1].Modulo == ModuloEnum.SINALEIROS_BOTOES)
							{						
								if ( j == 4 || j == 5 || j == 6 || j == 7 || j == 9 )
								{
									qtd++;
								}
							}
							else if ( (fio.vetModulo[0] != modulo && fio.vetModulo[0].Modulo == ModuloEnum.CONTATOR) || (fio.vetModulo[1] != modulo && fio.vetModulo[1].Modulo == ModuloEnum.CONTATOR))
							{						
								if ( j == 4 || j == 5 || j == 6 || j == 7 || j == 8 || j == 9 || j == 10 || j == 11 || j == 12 || j == 13 || j == 14 || j == 15)
								{
									qtd++;
								}
							}
							else if ( fio.vetModulo[0].Modulo == ModuloEnum.MOTOR_TRIFASICO6 || fio.vetModulo[1].Modulo == ModuloEnum.MOTOR_TRIFASICO6)
							{						
								if ( j == 11 || j == 13 || j == 15 )
								{
									qtd++;
								}
							}
						}
					}
				}
				
				// A contactor with no accepted wires is skipped and leaves the flag unchanged. One
				// with 1 to 5 or more than 22 clears the flag, and the break leaves the whole
				// module scan. Modules after it in the list are then never checked and keep their
				// flags. For example, contactors with 8, 0 and 3 wires give true, then unchanged,
				// then false and stop.
				if ( qtd != 0)
				{
					if ( qtd >= 6 && qtd <= 22 )
					{
						contatorConectado = true;
					}
					else
					{
						contatorConectado = false;
						break;
					}
					
				}
			} else if ( modulo.Modulo == ModuloEnum.RELE_FALTA_FASE )
			{
				int qtd = 0;
				for ( int j = 0; j < modulo.vetFios.Length; j++ )
				{
					for ( int k = 0; k < modulo.vetFios[j].Count; k++ )
					{
						Fio fio = modulo.vetFios[j][k];
						
						if ( fio != null )
						{
							if ( fio.vetModulo[0].Modulo == ModuloEnum.ALIMENTACAO || fio.vetModulo[1].Modulo == ModuloEnum.ALIMENTACAO)
							{
								if ( j == 0 || j == 1 || j == 2 || j == 3 )
								{
									qtd++;
								}							
							}
							else if ( fio.vetModulo[0].Modulo == ModuloEnum.DISJUNTOR_TRIPOLAR || fio.vetModulo[1].Modulo == ModuloEnum.DISJUNTOR_TRIPOLAR)
							{						
								if ( j == 0 || j == 1 || j == 2 )
								{
									qtd++;
								}
							}
							else if ( fio.vetModulo[0].Modulo == ModuloEnum.RELE_TERMICO || fio.vetModulo[1].Modulo == ModuloEnum.RELE_TERMICO)
							{						
								if ( j == 5 )
								{
									qtd++;
								}
							}																					
						}
					}
				}
				
				// Accepts 5 to 8 wires. Terminals 0 to 3 take the power, 0 to 2 take the breaker,
				// and 5 takes the thermal relay.
				if ( qtd >= 5 && qtd <= 8)
				{
					releFaltaFaseConectado = true;
				}
				
			} else if ( modulo.Modulo == ModuloEnum.RELE_TERMICO)
			{
				int qtd = 0;
				for ( int j = 0; j < modulo.vetFios.Length; j++ )
				{
					for ( int k = 0; k < modulo.vetFios[j].Count; k++ )
					{
						Fio fio = modulo.vetFios[j][k];
						
						if ( fio != null )
						{
							if ( fio.vetModulo[0].Modulo == ModuloEnum.RELE_FALTA_FASE || fio.vetModulo[1].Modulo == ModuloEnum.RELE_FALTA_FASE)
							{
								if ( j == 2 )
								{
									qtd++;
								}							
							}
							else if ( fio.vetModulo[0].Modulo == ModuloEnum.BOTAO_EMERGENCIA || fio.vetModulo[1].Modulo == ModuloEnum.BOTAO_EMERGENCIA)
							{						
								if ( j == 3 )
								{
									qtd++;
								}
							}
							else if ( fio.vetModulo[0].Modulo == ModuloEnum.CONTATOR || fio.vetModulo[1].Modulo == ModuloEnum.CONTATOR)
							{						
								if ( j == 4 || j == 6 || j == 8 )
								{
									qtd++;
								}
							}
							else if ( fio.vetModulo[0].Modulo == ModuloEnum.MOTOR_TRIFASICO6 || fio.vetModulo[1].Modulo == ModuloEnum.MOTOR_TRIFASICO6)
							{						
								if ( j == 5 || j == 7 || j == 9 )
								{
									qtd++;
								}
							}
						}
					}
				}
				
				// Needs exactly 8. For example: one wire to the phase-loss relay on 2, one to the
				// emergency button on 3, contactors on 4, 6 and 8, and the motor on 5, 7 and 9.
				// Any extra accepted wire makes it 9 and fails.
				if ( qtd == 8 )
				{
					releTermicoConectado = true;
				}				
			}
			else if ( modulo.Modulo == ModuloEnum.SINALEIROS_BOTOES )
			{
				int qtd = 0;
				for ( int j = 0; j < modulo.vetFios.Length; j++ )
				{
					for ( int k = 0; k < modulo.vetFios[j].Count; k++ )
					{
						Fio fio = modulo.vetFios[j][k];
						
						if ( fio != null )
						{
							if ( fio.vetModulo[0].Modulo == ModuloEnum.ALIMENTACAO || fio.vetModulo[1].Modulo == ModuloEnum.ALIMENTACAO)
							{
								if ( j == 3)
								{
									qtd++;
								}							
							}
							else if ( fio.vetModulo[0].Modulo == ModuloEnum.BOTAO_EMERGENCIA || fio.vetModulo[1].Modulo == ModuloEnum.BOTAO_EMERGENCIA)
							{						
								if ( j == 6 )
								{
									qtd++;
								}
							}
							else if ( fio.vetModulo[0].Modulo == ModuloEnum.CONTATOR || fio.vetModulo[1].Modulo == ModuloEnum.CONTATOR)
							{						
								if ( j == 2 || j == 7 || j == 9 )
								{
									qtd++;
								}
							}
							else if ( fio.vetModulo[0].Modulo == ModuloEnum.SINALEIROS_BOTOES && fio.vetModulo[1].Modulo == ModuloEnum.SINALEIROS_BOTOES)
							{						
								if ( j == 7 || j == 8 )
								{
									qtd++;
								}
							}
						}
					}
				}

				// Accepts 4 to 7 wires.
				if ( qtd >= 4 && qtd <= 7 )
				{
					sinalConectado = true;
				}	
				
			} else if ( modulo.Modulo == ModuloEnum.BOTAO_EMERGENCIA )
			{
				int qtd = 0;
				for ( int j = 0; j < modulo.vetFios.Length; j++ )
				{
					for ( int k = 0; k < modulo.vetFios[j].Count; k++ )
					{
						Fio fio = modulo.vetFios[j][k];
						
						if ( fio != null )
						{
							if ( fio.vetModulo[0].Modulo == ModuloEnum.RELE_TERMICO || fio.vetModulo[1].Modulo == ModuloEnum.RELE_TERMICO)
							{
								if ( j == 2 )
								{
									qtd++;
								}							
							}
							else if ( fio.vetModulo[0].Modulo == ModuloEnum.SINALEIROS_BOTOES || fio.vetModulo[1].Modulo == ModuloEnum.SINALEIROS_BOTOES)
							{						
								if ( j == 3)
								{
									qtd++;
								}
							}
						}
					}
				}				
				
				// Needs exactly 2: for example, one wire to the thermal relay on terminal 2 and
				// one to the button module on terminal 3.
				if ( qtd == 2 )
				{
					botaoEmergenciaConectado = true;
				}	
				
			} else if ( modulo.Modulo == ModuloEnum.MOTOR_TRIFASICO6 )
			{
				int qtd = 0;
				for ( int j = 0; j < modulo.vetFios.Length; j++ )
				{
					for ( int k = 0; k < modulo.vetFios[j].Count; k++ )
					{
						Fio fio = modulo.vetFios[j][k];
						
						if ( fio != null )
						{
							if ( fio.vetModulo[0].Modulo == ModuloEnum.RELE_TERMICO || fio.vetModulo[1].Modulo == ModuloEnum.RELE_TERMICO)
							{
								// Every terminal except 6 accepts thermal relay, contactor and
								// motor-to-motor wires; terminal 6 accepts only the power module.
								if ( j != 6 )
								{
									qtd++;
								}	
							}
							else if ( fio.vetModulo[0].Modulo == ModuloEnum.ALIMENTACAO || fio.vetModulo[1].Modulo == ModuloEnum.ALIMENTACAO)
							{						
								if ( j == 6 )
								{
									qtd++;
								}
							}
							else if ( fio.vetModulo[0].Modulo == ModuloEnum.CONTATOR || fio.vetModulo[1].Modulo == ModuloEnum.CONTATOR)
							{						
								if ( j != 6 )
								{
									qtd++;
								}
							}
							else if ( fio.vetModulo[0].Modulo == ModuloEnum.MOTOR_TRIFASICO6 && fio.vetModulo[1].Modulo == ModuloEnum.MOTOR_TRIFASICO6)
							{						
								if ( j != 6 )
								{
									qtd++;
								}
							}
						}
					}
				}			

				// Accepts 7 to 10 inclusive, since both bounds are strict.
				if ( qtd > 6 && qtd < 11)
				{
					motorConectado = true;
				}	
			}
		}
		
		// The timer has no wire check, so it plays no part in this flag.
		if ( alimentacaoConectada && disjuntorConectado && contatorConectado && releTermicoConectado
			&& motorConectado && botaoEmergenciaConectado && sinalConectado && releFaltaFaseConectado )
		{
			CorrecaoManager.g_todasPecasConectadasCorretas = true;
		}
		
		/// verifica se eu coloco na posicao verificada o sistema energiza
		
		/// Liga power
		for ( int i = 0; i < ModuloBase.g_VetModulos.Count; i++ )
		{
			ModuloBase modulo = ModuloBase.g_VetModulos[i];
			
			///Liga Power
			if ( modulo.Modulo == ModuloEnum.ALIMENTACAO )
			{
				// From here on, the list order decides what each Validar sees. If the power module
				// comes after the breaker in the list, this loop has not switched it on yet when
				// the breaker is read. A later pass that rereads the breaker and the emergency
				// button covers that case.
				modulo.taLigado = true;
				Win.g_res.levelMain.validaManager.Validar();
				
			} else if ( modulo.Modulo == ModuloEnum.DISJUNTOR_TRIPOLAR )
			{
				modulo.taLigado = true;
				Win.g_res.levelMain.validaManager.Validar();

				if ( !modulo.Erro.Contains( ErroEnum.DESENERGIZADO ) )
				{
					disjuntorEnergizado = true;
				}
				
				
			} else if ( modulo.Modulo == ModuloEnum.BOTAO_EMERGENCIA )
			{
				// The emergency button is set to taLigado false before it is read. The safety test
				// later sets it true to check that the motor stops.
				modulo.taLigado = false;
				Win.g_res.levelMain.validaManager.Validar();

				if ( !modulo.Erro.Contains( ErroEnum.DESENERGIZADO ) )
				{
					botaoEmergenciaEnergizado = true;
				}
				
			} else if ( modulo.Modulo == ModuloEnum.TEMPORIZADOR_ESTRELA_TRIANGULO )
			{
				// The cast requires every TEMPORIZADOR_ESTRELA_TRIANGULO module to be a
				// ModuloTemporizadorEstrelaTriangulo, otherwise it throws InvalidCastException.
				// The timer is kept off for the first start test, and no Validar follows here; the
				// next button press picks up the change.
				ModuloTemporizadorEstrelaTriangulo moduloAux = (ModuloTemporizadorEstrelaTriangulo) modulo;
				moduloAux.taLigado = false;
				moduloAux.forcaTrocarContatos = false;
				moduloAux._tempoSelec = 30;
				
			}
		}

		// First start test. For each button module, green is pulsed (set true, Validar, set false,
		// Validar), then the motor is read. If the motor runs, the loop stops; otherwise red is
		// pulsed and the motor read again. Only the first MOTOR_TRIFASICO6 in the list is read,
		// and with no motor the flag stays false.
		sinalEnergizado = false;
		/// apertando botoes
		for ( int i = 0; i < ModuloBase.g_VetModulos.Count; i++ )
		{
			ModuloBase modulo = ModuloBase.g_VetModulos[i];
			
			if ( modulo.Modulo == ModuloEnum.SINALEIROS_BOTOES )
			{				
				ModuloSinaleirosBotoes moduloAux = (ModuloSinaleirosBotoes) modulo;
				moduloAux.botaoVerdePress = true;
				Win.g_res.levelMain.validaManager.Validar();
			
				moduloAux.botaoVerdePress = false;
				Win.g_res.levelMain.validaManager.Validar();

				for ( int j = 0; j < ModuloBase.g_VetModulos.Count; j++ )
				{
					ModuloBase modulo1 = ModuloBase.g_VetModulos[j];
	
					if ( modulo1.Modulo == ModuloEnum.MOTOR_TRIFASICO6 )
					{
						if ( !modulo1.Erro.Contains( ErroEnum.DESENERGIZADO ) )
						{
							sinalEnergizado = true;							
						}
						break;
					}
				}
				
				if ( sinalEnergizado )
				{
					break;
				}
				
				// Red is pulsed only when the green pulse left the motor without power.
				moduloAux.botaoVermelhoPress = true;
				Win.g_res.levelMain.validaManager.Validar();
			
				moduloAux.botaoVermelhoPress = false;
				Win.g_res.levelMain.validaManager.Validar();

				for ( int j = 0; j < ModuloBase.g_VetModulos.Count; j++ )
				{
					ModuloBase modulo1 = ModuloBase.g_VetModulos[j];
	
					if ( modulo1.Modulo == ModuloEnum.MOTOR_TRIFASICO6 )
					{
						if ( !modulo1.Erro.Contains( ErroEnum.DESENERGIZADO ) )
						{
							sinalEnergizado = true;
						}
						break;
					}
				}
				
				if ( sinalEnergizado )
				{
					break;
				}
			}
		}
		
		// sinaleirosPartida is the button module whose press started the motor after the power
		// cycle below; the safety tests press its green and red buttons to test the stop.
		ModuloSinaleirosBotoes sinaleirosPartida = null;
		// These hold the contactors that were energized after the first start test. A later pass
		// uses them to find a contactor that pulls in only after the power cycle.
		ModuloContator primeiroContatorLigado = null;
		ModuloContator segundoContatorLigado = null;
		
		/// verifica quais pecas estao energizadas
		for ( int i = 0; i < ModuloBase.g_VetModulos.Count; i++ )
		{
			ModuloBase modulo = ModuloBase.g_VetModulos[i];
			
			if ( modulo.Modulo == ModuloEnum.CONTATOR )
			{
				if ( !modulo.Erro.Contains( ErroEnum.DESENERGIZADO ) )
				{
					// The first energized contactor in list order becomes primeiroContatorLigado.
					// Every later one overwrites segundoContatorLigado, so with three energized
					// contactors the third replaces the second.
					if ( primeiroContatorLigado == null )
					{
						primeiroContatorLigado = (ModuloContator) modulo;
					}
					else
					{
						segundoContatorLigado = (ModuloContator) modulo;
					}
					contatorEnergizado = true;
				}				
				
			} else if ( modulo.Modulo == ModuloEnum.RELE_TERMICO )
			{
				if ( !modulo.Erro.Contains( ErroEnum.DESENERGIZADO ) )
				{
					releTermicoEnergizado = true;
				}				
			}			
			else if ( modulo.Modulo == ModuloEnum.TEMPORIZADOR_ESTRELA_TRIANGULO )
			{
				if ( !modulo.Erro.Contains( ErroEnum.DESENERGIZADO ) )
				{
					timerEnergizado = true;
				}	
				
			} else if ( modulo.Modulo == ModuloEnum.RELE_FALTA_FASE )
			{
				if ( !modulo.Erro.Contains( ErroEnum.DESENERGIZADO ) )
				{
					releFaltaFaseEnergizado = true;
				}	
			}
		}
		
		// The extra Validar gives a settled state before the breaker and emergency button are
		// reread. These flags are only ever set true here.
		Win.g_res.levelMain.validaManager.Validar();

		for ( int i = 0; i < ModuloBase.g_VetModulos.Count; i++ )
		{
			ModuloBase modulo = ModuloBase.g_VetModulos[i];
			
			if ( modulo.Modulo == ModuloEnum.DISJUNTOR_TRIPOLAR )
			{
				if ( !modulo.Erro.Contains( ErroEnum.DESENERGIZADO ) )
				{
					disjuntorEnergizado = true;
				}				
				
			}
			else if ( modulo.Modulo == ModuloEnum.BOTAO_EMERGENCIA )
			{
				if ( !modulo.Erro.Contains( ErroEnum.DESENERGIZADO ) )
				{
					botaoEmergenciaEnergizado = true;
				}				

			}
		}
		
		Win.g_res.levelMain.validaManager.Validar();
		
		/// verifica se o motor esta energizado
		for ( int i = 0; i < ModuloBase.g_VetModulos.Count; i++ )
		{
			ModuloBase modulo = ModuloBase.g_VetModulos[i];
			
			if ( modulo.Modulo == ModuloEnum.MOTOR_TRIFASICO6 )
			{
				if ( !modulo.Erro.Contains( ErroEnum.DESENERGIZADO ) )
				{
					// motorEnergizado becomes true if any motor module lacks DESENERGIZADO, not
					// just the first one.
					motorEnergizado = true;
				}
				// sentidoDireto ends up true only when the motor does not report FasesTrocadas; the
				// final check treats false as a failure.
				sentidoDireto = !((ModuloMotorTrifasico6) modulo).FasesTrocadas;
			}
		}

        /// confirmando a energizacao desligando e ligando novamente a alimentacao
        for ( int i = 0; i < ModuloBase.g_VetModulos.Count; i++ )
        {
            ModuloBase modulo = ModuloBase.g_VetModulos[i];

            ///Liga Power
            if ( modulo.Modulo == ModuloEnum.ALIMENTACAO )
            {
                // Power is switched off and on with a Validar after each step, so the second start
                // test begins from a fresh power-up.
                modulo.taLigado = false;
                Win.g_res.levelMain.validaManager.Validar();

                modulo.taLigado = true;
                Win.g_res.levelMain.validaManager.Validar();

            }

        }
		
		// Cleared so the flag reflects only this second start test. This value is the one the
		// energization gate checks.
		sinalEnergizado = false;
		/// apertando botoes
		for ( int i = 0; i < ModuloBase.g_VetModulos.Count; i++ )
		{
			ModuloBase modulo = ModuloBase.g_VetModulos[i];
			
			if ( modulo.Modulo == ModuloEnum.SINALEIROS_BOTOES )
			{				
				ModuloSinaleirosBotoes moduloAux = (ModuloSinaleirosBotoes) modulo;
				moduloAux.botaoVerdePress = true;
				Win.g_res.levelMain.validaManager.Validar();
			
				moduloAux.botaoVerdePress = false;
				Win.g_res.levelMain.validaManager.Validar();

				for ( int j = 0; j < ModuloBase.g_VetModulos.Count; j++ )
				{
					ModuloBase modulo1 = ModuloBase.g_VetModulos[j];
	
					if ( modulo1.Modulo == ModuloEnum.MOTOR_TRIFASICO6 )
					{
						if ( !modulo1.Erro.Contains( ErroEnum.DESENERGIZADO ) )
						{
							sinalEnergizado = true;							
						}
						break;
					}
				}
				
				if ( sinalEnergizado )
				{
					sinaleirosPartida = moduloAux;
					break;
				}
				
				moduloAux.botaoVermelhoPress = true;
				Win.g_res.levelMain.validaManager.Validar();
			
				moduloAux.botaoVermelhoPress = false;
				Win.g_res.levelMain.validaManager.Validar();

				for ( int j = 0; j < ModuloBase.g_VetModulos.Count; j++ )
				{
					ModuloBase modulo1 = ModuloBase.g_VetModulos[j];
	
					if ( modulo1.Modulo == ModuloEnum.MOTOR_TRIFASICO6 )
					{
						if ( !modulo1.Erro.Contains( ErroEnum.DESENERGIZADO ) )
						{
							sinalEnergizado = true;
						}
						break;
					}
				}
				
				if ( sinalEnergizado )
				{
					sinaleirosPartida = moduloAux;
					break;
				}
			}
		}
		
		/// verifica se outro contator esta energizado
		for ( int i = 0; i < ModuloBase.g_VetModulos.Count; i++ )
		{
			ModuloBase modulo = ModuloBase.g_VetModulos[i];
			
			if ( modulo.Modulo == ModuloEnum.CONTATOR )
			{
				// Only contactors not already recorded as primeiroContatorLigado or
				// segundoContatorLigado in the first button test count here, so this detects a
				// contactor that pulls in only after the power cycle. contatorEnergizado may
				// already be true from the earlier pass.
				if ( !modulo.Erro.Contains( ErroEnum.DESENERGIZADO ) && primeiroContatorLigado != modulo && segundoContatorLigado != modulo)
				{
					contatorEnergizado = true;
				}				
			}
		}
		
		for ( int i = 0; i < ModuloBase.g_VetModulos.Count; i++ )
		{
			ModuloBase modulo = ModuloBase.g_VetModulos[i];
			if ( modulo.Modulo == ModuloEnum.TEMPORIZADOR_ESTRELA_TRIANGULO )
			{
				ModuloTemporizadorEstrelaTriangulo moduloAux = (ModuloTemporizadorEstrelaTriangulo) modulo;
				// Timers are switched on only now, and one Validar after the loop applies them
				// all. motorEnergizadoTimer then requires the motor to keep running with the timer
				// on.
				moduloAux.taLigado = true;				
			}
		}
		Win.g_res.levelMain.validaManager.Validar();
		
		/// verifica se o motor esta energizado com o temporizador ligado
		for ( int i = 0; i < ModuloBase.g_VetModulos.Count; i++ )
		{
			ModuloBase modulo = ModuloBase.g_VetModulos[i];
			
			if ( modulo.Modulo == ModuloEnum.MOTOR_TRIFASICO6 )
			{
				if ( !modulo.Erro.Contains( ErroEnum.DESENERGIZADO ) )
				{
					motorEnergizadoTimer = true;
				}
				// sentidoDireto is overwritten here from the motor's FasesTrocadas after the timer
				// is on, so the value read at the end reflects the timer-on state, not the earlier
				// reading.
				sentidoDireto = !((ModuloMotorTrifasico6) modulo).FasesTrocadas;
				
			} 
		}
		
		/// so registra se o sistema energizou corretamente
		if ( disjuntorEnergizado == true && botaoEmergenciaEnergizado == true 
		    && releTermicoEnergizado == true && sinalEnergizado == true 
		    && contatorEnergizado == true && timerEnergizado == true
			&& releFaltaFaseEnergizado == true && motorEnergizado == true && motorEnergizadoTimer == true)
		{
			// All nine flags must be true. sentidoDireto is not in this gate; it is tested only in
			// the final check of the safety block.
			CorrecaoManager.g_sistemaEnergizadoCorreto = true;
		}
		
		// Each safety test switches one protection or presses stop, then clears a flag if the
		// motor still lacks DESENERGIZADO. It then restores the protection and restarts the motor
		// with a green pulse. The flags cleared here are the ones the final check reads.
		if ( CorrecaoManager.g_sistemaEnergizadoCorreto )
		{
			/// desligar e ligar novamente somente botao emergencia
			for ( int i = 0; i < ModuloBase.g_VetModulos.Count; i++ )
			{			
				ModuloBase modulo = ModuloBase.g_VetModulos[i];
				
				if ( modulo.Modulo == ModuloEnum.BOTAO_EMERGENCIA )
				{
					// taLigado true on the emergency button is the tripped state. If the motor
					// keeps running, motorEnergizado is cleared, not botaoEmergenciaEnergizado.
					modulo.taLigado = true;
					Win.g_res.levelMain.validaManager.Validar();
				}
			}
			
			for ( int i = 0; i < ModuloBase.g_VetModulos.Count; i++ )
			{
				ModuloBase modulo = ModuloBase.g_VetModulos[i];
				if ( modulo.Modulo == ModuloEnum.MOTOR_TRIFASICO6 )
				{
					if ( !modulo.Erro.Contains( ErroEnum.DESENERGIZADO ) )
					{
						motorEnergizado = false;
					}						
				} 
			}

			for ( int i = 0; i < ModuloBase.g_VetModulos.Count; i++ )
			{
				ModuloBase modulo = ModuloBase.g_VetModulos[i];
				if ( modulo.Modulo == ModuloEnum.BOTAO_EMERGENCIA )
				{
					// Restoring the button does not restart the motor. The green pulse in the next
					// test does that.
					modulo.taLigado = false;
					Win.g_res.levelMain.validaManager.Validar();
				}
			}
			
			for ( int i = 0; i < ModuloBase.g_VetModulos.Count; i++ )
			{			
				ModuloBase modulo = ModuloBase.g_VetModulos[i];
				
				if ( modulo.Modulo == ModuloEnum.SINALEIROS_BOTOES )
				{
					// sinaleirosPartida is never null here. The gate above needed sinalEnergizado
					// from the second start test, and that becomes true only where
					// sinaleirosPartida is assigned.
					if ( sinaleirosPartida == modulo )
					{
						ModuloSinaleirosBotoes moduloAux = (ModuloSinaleirosBotoes) modulo;
						// Green is pulsed to restart, then red. The motor is read after red, so it
						// must stop on the red press.
						moduloAux.botaoVerdePress = true;
						Win.g_res.levelMain.validaManager.Validar();
						moduloAux.botaoVerdePress = false;
						Win.g_res.levelMain.validaManager.Validar();
						moduloAux.botaoVermelhoPress = true;
						Win.g_res.levelMain.validaManager.Validar();
						moduloAux.botaoVermelhoPress = false;
						Win.g_res.levelMain.validaManager.Validar();
					}
				}
			}
			
			// The stop test feeds the same motorEnergizado flag as the emergency test, so either
			// failure clears it.
			for ( int i = 0; i < ModuloBase.g_VetModulos.Count; i++ )
			{
				ModuloBase modulo = ModuloBase.g_VetModulos[i];
				if ( modulo.Modulo == ModuloEnum.MOTOR_TRIFASICO6 )
				{
					if ( !modulo.Erro.Contains( ErroEnum.DESENERGIZADO ) )
					{
						motorEnergizado = false;
					}						
				} 
			}
			
			for ( int i = 0; i < ModuloBase.g_VetModulos.Count; i++ )
			{			
				ModuloBase modulo = ModuloBase.g_VetModulos[i];
				if ( modulo.Modulo == ModuloEnum.SINALEIROS_BOTOES )
				{				
					ModuloSinaleirosBotoes moduloAux = (ModuloSinaleirosBotoes) modulo;
					// Green is pulsed on every button module to restart the motor before the
					// thermal relay test.
					moduloAux.botaoVerdePress = true;
					Win.g_res.levelMain.validaManager.Validar();
				
					moduloAux.botaoVerdePress = false;
					Win.g_res.levelMain.validaManager.Validar();
				}
			}
			
			for ( int i = 0; i < ModuloBase.g_VetModulos.Count; i++ )
			{
				ModuloBase modulo = ModuloBase.g_VetModulos[i];
				if ( modulo.Modulo == ModuloEnum.RELE_TERMICO )
				{
					// Thermal relay test: with it off, the test passes only if the motor and every
					// contactor report DESENERGIZADO.
					modulo.taLigado = false;
					Win.g_res.levelMain.validaManager.Validar();
				}
			}
			
			for ( int i = 0; i < ModuloBase.g_VetModulos.Count; i++ )
			{
				ModuloBase modulo = ModuloBase.g_VetModulos[i];
				if ( modulo.Modulo == ModuloEnum.MOTOR_TRIFASICO6 )
				{
					if ( !modulo.Erro.Contains( ErroEnum.DESENERGIZADO ) )
					{
						releTermicoEnergizado = false;
					}						
				} 
				else if ( modulo.Modulo == ModuloEnum.CONTATOR )
				{
					if ( !modulo.Erro.Contains( ErroEnum.DESENERGIZADO ) )
					{
						// A contactor that stays energized fails the test even when the motor
						// itself is off.
						releTermicoEnergizado = false;
					}						
				} 
			}
			
			for ( int i = 0; i < ModuloBase.g_VetModulos.Count; i++ )
			{
				ModuloBase modulo = ModuloBase.g_VetModulos[i];
				if ( modulo.Modulo == ModuloEnum.RELE_TERMICO )
				{
					modulo.taLigado = true;
					Win.g_res.levelMain.validaManager.Validar();
				}
			}
			
			for ( int i = 0; i < ModuloBase.g_VetModulos.Count; i++ )
			{			
				ModuloBase modulo = ModuloBase.g_VetModulos[i];
				if ( modulo.Modulo == ModuloEnum.SINALEIROS_BOTOES )
				{				
					ModuloSinaleirosBotoes moduloAux = (ModuloSinaleirosBotoes) modulo;
					moduloAux.botaoVerdePress = true;
					Win.g_res.levelMain.validaManager.Validar();
				
					moduloAux.botaoVerdePress = false;
					Win.g_res.levelMain.validaManager.Validar();
				}
			}
			
			
			for ( int i = 0; i < ModuloBase.g_VetModulos.Count; i++ )
			{
				ModuloBase modulo = ModuloBase.g_VetModulos[i];
				if ( modulo.Modulo == ModuloEnum.DISJUNTOR_TRIPOLAR )
				{
					// Breaker test: with the breaker off, the motor must lose power, otherwise
					// disjuntorEnergizado is cleared.
					modulo.taLigado = false;
					Win.g_res.levelMain.validaManager.Validar();
				}
			}
			
			for ( int i = 0; i < ModuloBase.g_VetModulos.Count; i++ )
			{
				ModuloBase modulo = ModuloBase.g_VetModulos[i];
				if ( modulo.Modulo == ModuloEnum.MOTOR_TRIFASICO6 )
				{
					if ( !modulo.Erro.Contains( ErroEnum.DESENERGIZADO ) )
					{
						disjuntorEnergizado = false;
					}						
				} 
			}
			
			for ( int i = 0; i < ModuloBase.g_VetModulos.Count; i++ )
			{
				ModuloBase modulo = ModuloBase.g_VetModulos[i];
				if ( modulo.Modulo == ModuloEnum.DISJUNTOR_TRIPOLAR )
				{
					modulo.taLigado = true;
					Win.g_res.levelMain.validaManager.Validar();
				}
			}
			
			for ( int i = 0; i < ModuloBase.g_VetModulos.Count; i++ )
			{			
				ModuloBase modulo = ModuloBase.g_VetModulos[i];
				if ( modulo.Modulo == ModuloEnum.SINALEIROS_BOTOES )
				{				
					ModuloSinaleirosBotoes moduloAux = (ModuloSinaleirosBotoes) modulo;
					moduloAux.botaoVerdePress = true;
					Win.g_res.levelMain.validaManager.Validar();
				
					moduloAux.botaoVerdePress = false;
					Win.g_res.levelMain.validaManager.Validar();
				}
			}
			
			for ( int i = 0; i < ModuloBase.g_VetModulos.Count; i++ )
			{
				ModuloBase modulo = ModuloBase.g_VetModulos[i];
				if ( modulo.Modulo == ModuloEnum.RELE_FALTA_FASE )
				{
					// Phase-loss relay test: with it off, the motor must lose power, otherwise
					// releFaltaFaseEnergizado is cleared. The relay is then switched back on.
					modulo.taLigado = false;
					Win.g_res.levelMain.validaManager.Validar();
				}
			}
			
			for ( int i = 0; i < ModuloBase.g_VetModulos.Count; i++ )
			{
				ModuloBase modulo = ModuloBase.g_VetModulos[i];
				if ( modulo.Modulo == ModuloEnum.MOTOR_TRIFASICO6 )
				{
					if ( !modulo.Erro.Contains( ErroEnum.DESENERGIZADO ) )
					{
						releFaltaFaseEnergizado = false;
					}						
				} 
			}
			
			for ( int i = 0; i < ModuloBase.g_VetModulos.Count; i++ )
			{
				ModuloBase modulo = ModuloBase.g_VetModulos[i];
				if ( modulo.Modulo == ModuloEnum.RELE_FALTA_FASE )
				{
					modulo.taLigado = true;
					Win.g_res.levelMain.validaManager.Validar();
				}
			}
			
			// sinalEnergizado is not in this final check; a failing phase-loss test clears
			// releFaltaFaseEnergizado and with it g_sistemaEnergizadoCorreto.
			if ( !disjuntorEnergizado || !botaoEmergenciaEnergizado 
			    || !releTermicoEnergizado || !contatorEnergizado 
			    || !motorEnergizado || !motorEnergizadoTimer
				|| !sentidoDireto || !releFaltaFaseEnergizado )
			{
				// Clears a flag that was set true above. The final result is therefore true only
				// when energization, every protection test and the rotation check all pass.
				CorrecaoManager.g_sistemaEnergizadoCorreto = false;
			}
		}
		// Called on every run, whether or not the safety block ran. After that block,
		// motorEnergizado may have been cleared by the emergency or stop test; if the block was
		// skipped, it holds the start-test reading.
		CorrecaoManager.EscreveRelatorio( motorEnergizado );
	}
}	
