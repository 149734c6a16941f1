/// <summary>
/// Grades a circuit built from the shared module list ModuloBase.g_VetModulos and records the
/// results as static flags on CorrecaoManager, all inside the constructor. It runs three passes in
/// order. First it counts pieces by module type. Then it checks each supply, breaker, inverter and
/// motor for wires on expected terminal slots. Finally it drives the circuit by switching supply
/// and breakers and pressing buttons, calling validaManager.Validar after every change and reading
/// the DESENERGIZADO error of breaker and motor; the motor is started twice with different button
/// orders so a change in its FasesTrocadas reading can be detected.
/// </summary>
public class Ckt11{
	public Ckt11(){
		#region declaracao de variaveis
		// i, j and l are shared by every loop below; each loop sets its own start value, so none
		// carries a value from one pass into the next.
		int i,j,l;

		int qtdBotoes = 0;
		int qtdDisjuntores = 0;
		int qtdInversores = 0;

		bool temBotoes = true;
		bool temDisjuntor = true;
		bool temInversor = true;

		bool fasesTroc = false;
		bool disjuntorEnergizado = false;
		bool motorEnergizado = false;

		bool motorAcionado = false;
		bool alimentacaoConectada = false;
		bool motorEnergizadoReverso = false;
		bool disjuntorConectado = false;
		bool motorConectado = false;
		bool inversorConectado = false;

		// cont is reused as the per-module wire tally in the wiring pass and reset to zero at the
		// start of each checked module.
		int cont = 0;
		#endregion

		#region contar peças
		// Modules of other types are ignored here; only these three kinds are counted toward the
		// piece totals.
		for(i = 0;i < ModuloBase.g_VetModulos.Count; i++){
			ModuloBase mb = ModuloBase.g_VetModulos[i];
			if(mb.Modulo == ModuloEnum.SINALEIROS_BOTOES){ qtdBotoes++; }
			else if(mb.Modulo == ModuloEnum.DISJUNTOR_MONOPOLAR){ qtdDisjuntores++; }
			else if(mb.Modulo == ModuloEnum.INVERSOR_FREQUENCIA){ qtdInversores++; }
		}

		// Two button modules are required, while one breaker and one inverter suffice; supply and
		// motor modules are not counted in this test.
		if(qtdBotoes < 2){ temBotoes = false; }
		if(qtdDisjuntores == 0){ temDisjuntor = false; }
		if(qtdInversores == 0){ temInversor = false; }

		// Surplus is flagged apart from shortage, so three button modules with one breaker and one
		// inverter set both g_pecasAmais and g_qtdPecasCorreta.
		if(qtdBotoes > 2 || qtdDisjuntores > 1 || qtdInversores > 1){ CorrecaoManager.g_pecasAmais = true; }

		if(temBotoes && temDisjuntor && temInversor){ CorrecaoManager.g_qtdPecasCorreta = true; }
		#endregion

		#region validar conexão de fios
		// For each checked module, every wire in every terminal slot vetFios[j] is scanned; a wire
		// counts when either of its two end modules has the expected type and j is one of the
		// slots listed for that type, and null entries are skipped.
		for(i = 0;i < ModuloBase.g_VetModulos.Count; i++){
			ModuloBase mb = ModuloBase.g_VetModulos[i];
			#region alimentacao
			if(mb.Modulo == ModuloEnum.ALIMENTACAO){
				cont = 0;
				// j is the terminal slot on this supply module and l walks the wires attached to
				// that slot, so two matching wires on one slot count twice.
				for(j = 0; j < mb.vetFios.Length;j++){
					for(l = 0; l < mb.vetFios[j].Count; l++){
						Fio f = mb.vetFios[j][l];
						if(f != null)
						{
							// The else-if chain tests the inverter condition twice. The first
							// inverter branch catches those wires, so it accepts the slots of both.
							if(f.vetModulo[0].Modulo == ModuloEnum.DISJUNTOR_MONOPOLAR || f.vetModulo[1].Modulo == ModuloEnum.DISJUNTOR_MONOPOLAR)
							{
							 	if(j == 0 || j == 1)
								{
									cont ++;
								}
							}
							else if(f.vetModulo[0].Modulo == ModuloEnum.INVERSOR_FREQUENCIA || f.vetModulo[1].Modulo == ModuloEnum.INVERSOR_FREQUENCIA )
							{
								if(j == 6 || j == 7 || j == 8 || j == 9 || j == 10 || j == 12 || j == 14 || j == 16 || j == 18)
								{
									cont ++;
								}
							}
							else if (f.vetModulo[0].Modulo == ModuloEnum.MOTOR_TRIFASICO6 || f.vetModulo[1].Modulo == ModuloEnum.MOTOR_TRIFASICO6)
							{
								if(j == 8 || j == 9)
								{
									cont ++;
								}
							}
							else if(f.vetModulo[0].Modulo == ModuloEnum.INVERSOR_FREQUENCIA || f.vetModulo[1].Modulo == ModuloEnum.INVERSOR_FREQUENCIA)
							{
								if(j == 10 || j == 12 || j == 14 || j == 16 || j == 18)
								{
									cont ++;
								}
							}
							else if(f.vetModulo[0].Modulo == ModuloEnum.SINALEIROS_BOTOES || f.vetModulo[1].Modulo == ModuloEnum.SINALEIROS_BOTOES)
							{
								if(j == 10 || j == 12 || j == 14 || j == 16 || j == 18)
								{
									cont ++;
								}
							}
						}
					}
				}

				if(cont != 0)
				{
					// The range is inclusive: two breaker wires on slots 0 and 1 plus three
					// inverter wires on slots 6, 7 and 8 give cont 5 and pass, while eleven
					// matching wires fail.
					if(cont >= 5 && cont <= 10)
					{
						alimentacaoConectada = true;
					}
				}
			}
			#endregion

			#region disjuntor monopolar
			else if(mb.Modulo == ModuloEnum.DISJUNTOR_MONOPOLAR){
				cont = 0; 
				for(j = 0; j < mb.vetFios.Length;j++){
					for(l = 0; l < mb.vetFios[j].Count; l++){
						Fio f = mb.vetFios[j][l];
						if(f != null)
						{
							// A supply wire counts only on slot 0 and an inverter wire only on
							// slot 1; wires to any other module type add nothing.
							if(f.vetModulo[0].Modulo == ModuloEnum.ALIMENTACAO || f.vetModulo[1].Modulo == ModuloEnum.ALIMENTACAO)
							{
								if(j == 0)
								{
									cont ++;
								}
							}
							else if(f.vetModulo[0].Modulo == ModuloEnum.INVERSOR_FREQUENCIA || f.vetModulo[1].Modulo == ModuloEnum.INVERSOR_FREQUENCIA)
							{
							 	if(j == 1)
								{
									cont ++;
								}
							}
						}
					}
				}

				// Exact match: one supply wire on slot 0 plus one inverter wire on slot 1 gives 2,
				// while a second supply wire on slot 0 makes 3 and fails.
				if(cont == 2)
				{
					disjuntorConectado = true;
				}
			}
			#endregion

			#region inversor de frequencia
			else if(mb.Modulo == ModuloEnum.INVERSOR_FREQUENCIA){
				cont = 0;
				for(j = 0; j < mb.vetFios.Length;j++){
					for(l = 0; l < mb.vetFios[j].Count; l++){
						Fio f = mb.vetFios[j][l];
						if(f != null)
						{
							// Accepted slots are supply on 0, 2 and 11, breaker on 1, buttons on
							// 4, 5, 6, 10 and 20, and motor on 23, 24 and 25.
							if(f.vetModulo[0].Modulo == ModuloEnum.ALIMENTACAO || f.vetModulo[1].Modulo == ModuloEnum.ALIMENTACAO)
							{
								if(j == 0 || j == 2 || j == 11)
								{
									cont ++;
								}
							}
							else if(f.vetModulo[0].Modulo == ModuloEnum.DISJUNTOR_MONOPOLAR || f.vetModulo[1].Modulo == ModuloEnum.DISJUNTOR_MONOPOLAR)
							{
								if(j == 1)
								{
									cont ++;
								}
							}
							else if(f.vetModulo[0].Modulo == ModuloEnum.SINALEIROS_BOTOES || f.vetModulo[1].Modulo == ModuloEnum.SINALEIROS_BOTOES )
							{
								if(j == 4 || j == 5 || j == 6 || j == 10 || j == 20 )
								{
									cont ++;
								}
							}
							else if(f.vetModulo[0].Modulo == ModuloEnum.MOTOR_TRIFASICO6 || f.vetModulo[1].Modulo == ModuloEnum.MOTOR_TRIFASICO6)
							{
								if(j == 23 || j == 24 || j == 25)
								{
									cont ++;
								}
							}
						}
					}
				}

				if(cont != 0)
				{
					// Passing needs 11 or 12 tallied wires, e.g. three supply, one breaker, five
					// button and three motor wires add up to 12.
					if(cont >= 11 && cont <= 12 )
					{
						inversorConectado =  true;
					}
				}
			}
			#endregion

			#region motor trifasico6
			else if(mb.Modulo == ModuloEnum.MOTOR_TRIFASICO6){
				cont = 0;
				for(j = 0; j < mb.vetFios.Length;j++){
					for(l = 0; l < mb.vetFios[j].Count; l++){
						Fio f = mb.vetFios[j][l];
						if(f != null)
						{
							// This branch comes first, so an inverter wire on slot 6 is tallied
							// here and the supply branch below only sees other wires on that slot.
							if(f.vetModulo[0].Modulo == ModuloEnum.INVERSOR_FREQUENCIA || f.vetModulo[1].Modulo == ModuloEnum.INVERSOR_FREQUENCIA)
							{
							 	if(j == 0 || j == 2 || j == 4 || j == 6)
								{
									cont ++;
								}
							}
							else if(f.vetModulo[0].Modulo == ModuloEnum.MOTOR_TRIFASICO6 || f.vetModulo[1].Modulo == ModuloEnum.MOTOR_TRIFASICO6)
							{
								// Because either end is tested, a jumper between two motor
								// terminals matches here when it sits on slot 1, 3 or 5.
								if(j == 1 || j == 3 || j == 5 )
								{
									cont ++;
								}
							}
							else if(f.vetModulo[0].Modulo == ModuloEnum.ALIMENTACAO || f.vetModulo[1].Modulo == ModuloEnum.ALIMENTACAO)
							{
								if(j == 6)
								{
									cont ++;
								}
							}
						}
					}
				}

				// Exact tally of 7, e.g. inverter wires on slots 0, 2, 4 and 6 plus jumpers on 1,
				// 3 and 5; a supply wire on slot 6 in place of the inverter one also gives 7.
				if(cont == 7)
				{
					motorConectado = true;
				}
			}
			#endregion
		}

		// Each flag is set only by its own module check, so a missing module type leaves its flag
		// false; with two modules of one type, either passing is enough.
		if(alimentacaoConectada && disjuntorConectado && motorConectado && inversorConectado){ CorrecaoManager.g_todasPecasConectadasCorretas = true; }
		#endregion

		#region validar energização
		// From here on every state change is followed by a Validar call, and Erro is read only
		// after that call, so each check sees the result of the new state.
		for(i = 0; i < ModuloBase.g_VetModulos.Count; i++){
			ModuloBase mb = ModuloBase.g_VetModulos[i];
			if(mb.Modulo == ModuloEnum.ALIMENTACAO){ mb.taLigado = true; Win.g_res.levelMain.validaManager.Validar(); }
			else if(mb.Modulo == ModuloEnum.DISJUNTOR_MONOPOLAR)
			{ 
				mb.taLigado = true; 
				Win.g_res.levelMain.validaManager.Validar();
				// A breaker counts as energized when its Erro list lacks DESENERGIZADO after it is
				// switched on.
				if(!mb.Erro.Contains(ErroEnum.DESENERGIZADO)){ disjuntorEnergizado = true; }
			}
		}

		motorAcionado = false;
		// Forward start test: for each button module a green press and release is tried first,
		// then red; a running motor ends the whole search through the outer break.
		for(i = 0; i < ModuloBase.g_VetModulos.Count; i++){
			ModuloBase mb = ModuloBase.g_VetModulos[i];
			if(mb.Modulo == ModuloEnum.SINALEIROS_BOTOES)
			{
				((ModuloSinaleirosBotoes)mb).botaoVerdePress = true;
				Win.g_res.levelMain.validaManager.Validar();
				((ModuloSinaleirosBotoes)mb).botaoVerdePress = false;
				Win.g_res.levelMain.validaManager.Validar();
				for(j = 0; j < ModuloBase.g_VetModulos.Count; j++)
				{
					ModuloBase mb1 = ModuloBase.g_VetModulos[j];
					if(mb1.Modulo == ModuloEnum.MOTOR_TRIFASICO6)
					{
						if(!mb1.Erro.Contains(ErroEnum.DESENERGIZADO)){ motorAcionado = true; }
						// Only the first motor module in the list is checked.
						break;
					}
				}

				if(motorAcionado)
				{
					break;
				}

				((ModuloSinaleirosBotoes)mb).botaoVermelhoPress = true;
				Win.g_res.levelMain.validaManager.Validar();
				((ModuloSinaleirosBotoes)mb).botaoVermelhoPress = false;
				Win.g_res.levelMain.validaManager.Validar();
				for(j = 0; j < ModuloBase.g_VetModulos.Count; j++)
				{
					ModuloBase mb1 = ModuloBase.g_VetModulos[j];
					if(mb1.Modulo == ModuloEnum.MOTOR_TRIFASICO6)
					{
						if(!mb1.Erro.Contains(ErroEnum.DESENERGIZADO)){ motorAcionado = true; }
						break;
					}
				}
				if(motorAcionado)
				{
					break;
				}
			}
		}
		// Breakers are checked again after the buttons have run, so a breaker seen energized at
		// either point sets disjuntorEnergizado.
		for(i = 0; i < ModuloBase.g_VetModulos.Count; i++){
			ModuloBase mb = ModuloBase.g_VetModulos[i];
			if(mb.Modulo == ModuloEnum.DISJUNTOR_MONOPOLAR && !mb.Erro.Contains(ErroEnum.DESENERGIZADO)){ disjuntorEnergizado = true; }			
		}
		Win.g_res.levelMain.validaManager.Validar();

		for(i = 0; i < ModuloBase.g_VetModulos.Count; i++){
			ModuloBase mb = ModuloBase.g_VetModulos[i];
			if(mb.Modulo == ModuloEnum.MOTOR_TRIFASICO6)
			{
				if(!mb.Erro.Contains(ErroEnum.DESENERGIZADO)){ motorEnergizado = true; }
				// The phase reading from this first start is kept so the second start can be
				// compared with it.
				fasesTroc = ((ModuloMotorTrifasico6)mb).FasesTrocadas;
			}		
		}

		// Switching the supply off and back on, with Validar after each step, re-powers the
		// circuit between the two start tests.
		for(i = 0; i < ModuloBase.g_VetModulos.Count; i++){
			ModuloBase mb = ModuloBase.g_VetModulos[i];
			if(mb.Modulo == ModuloEnum.ALIMENTACAO)
			{
				mb.taLigado = false;
				Win.g_res.levelMain.validaManager.Validar();
				mb.taLigado = true;
				Win.g_res.levelMain.validaManager.Validar();
			}
		}

		motorAcionado = false;
		// The second start test walks the modules backwards and presses red before green.
		for(i = ModuloBase.g_VetModulos.Count - 1;i >= 0; i--){
			ModuloBase mb = ModuloBase.g_VetModulos[i];
			if(mb.Modulo == ModuloEnum.SINALEIROS_BOTOES)
			{
				((ModuloSinaleirosBotoes)mb).botaoVermelhoPress = true;
				Win.g_res.levelMain.validaManager.Validar();
				((ModuloSinaleirosBotoes)mb).botaoVermelhoPress = false;
				Win.g_res.levelMain.validaManager.Validar();
				for(j = 0; j < ModuloBase.g_VetModulos.Count; j++)
				{
					ModuloBase mb1 = ModuloBase.g_VetModulos[j];
					if(mb1.Modulo == ModuloEnum.MOTOR_TRIFASICO6)
					{
						if(!mb1.Erro.Contains(ErroEnum.DESENERGIZADO)){ motorAcionado = true; }
						break;
					}
				}

				if(motorAcionado)
				{
					break;
				}

				((ModuloSinaleirosBotoes)mb).botaoVerdePress = true;
				Win.g_res.levelMain.validaManager.Validar();
				((ModuloSinaleirosBotoes)mb).botaoVerdePress = false;
				Win.g_res.levelMain.validaManager.Validar();
				for(j = 0; j < ModuloBase.g_VetModulos.Count; j++)
				{
					ModuloBase mb1 = ModuloBase.g_VetModulos[j];
					if(mb1.Modulo == ModuloEnum.MOTOR_TRIFASICO6)
					{
						if(!mb1.Erro.Contains(ErroEnum.DESENERGIZADO)){ motorAcionado = true; }
						break;
					}
				}
				if(motorAcionado)
				{
					break;
				}
			}
		}
	
		for(i = 0; i < ModuloBase.g_VetModulos.Count; i++){
			ModuloBase mb = ModuloBase.g_VetModulos[i];
			if(mb.Modulo == ModuloEnum.MOTOR_TRIFASICO6)
			{
				if(!mb.Erro.Contains(ErroEnum.DESENERGIZADO)){ motorEnergizadoReverso = true; }
				// fasesTroc becomes true only when the two readings differ, e.g. false after the
				// first start and true after the second; equal readings, both true included, give
				// false.
				fasesTroc = ((ModuloMotorTrifasico6)mb).FasesTrocadas != fasesTroc;
			}		
		}
		#endregion
		// All four must hold: breaker powered, motor running in both start tests, and a changed
		// phase reading.
		if(disjuntorEnergizado && motorEnergizadoReverso && motorEnergizado && fasesTroc){ CorrecaoManager.g_sistemaEnergizadoCorreto = true; }
	
		// Only a passing system goes through the stop and breaker tests below, which can clear the
		// flag but never set it.
		if(CorrecaoManager.g_sistemaEnergizadoCorreto){
			motorAcionado = false;
			for(i = 0; i < ModuloBase.g_VetModulos.Count; i++){
				ModuloBase mb = ModuloBase.g_VetModulos[i];
				if(mb.Modulo == ModuloEnum.SINALEIROS_BOTOES)
				{
					((ModuloSinaleirosBotoes)mb).botaoVerdePress = true;
					Win.g_res.levelMain.validaManager.Validar();
					((ModuloSinaleirosBotoes)mb).botaoVerdePress = false;
					Win.g_res.levelMain.validaManager.Validar();
					for(j = 0; j < ModuloBase.g_VetModulos.Count; j++)
					{
						ModuloBase mb1 = ModuloBase.g_VetModulos[j];
						if(mb1.Modulo == ModuloEnum.MOTOR_TRIFASICO6)
						{
							if(!mb1.Erro.Contains(ErroEnum.DESENERGIZADO)){ motorAcionado = true; }
							break;
						}
					}
					if(motorAcionado)
					{
						break;
					}

					((ModuloSinaleirosBotoes)mb).botaoVermelhoPress = true;
					Win.g_res.levelMain.validaManager.Validar();
					((ModuloSinaleirosBotoes)mb).botaoVermelhoPress = false;
					Win.g_res.levelMain.validaManager.Validar();
					for(j = 0; j < ModuloBase.g_VetModulos.Count; j++)
					{
						ModuloBase mb1 = ModuloBase.g_VetModulos[j];
						if(mb1.Modulo == ModuloEnum.MOTOR_TRIFASICO6)
						{
							if(!mb1.Erro.Contains(ErroEnum.DESENERGIZADO)){ motorAcionado = true; }
							break;
						}
					}
					if(motorAcionado)
					{
						break;
					}
				}
			}

			if(motorAcionado)
			{
				// The stop test mirrors the start test but waits for DESENERGIZADO to be present,
				// trying red before green.
				motorAcionado = false;
				for(i = 0; i < ModuloBase.g_VetModulos.Count; i++){
					ModuloBase mb = ModuloBase.g_VetModulos[i];
					if(mb.Modulo == ModuloEnum.SINALEIROS_BOTOES)
					{
						((ModuloSinaleirosBotoes)mb).botaoVermelhoPress = true;
						Win.g_res.levelMain.validaManager.Validar();
						((ModuloSinaleirosBotoes)mb).botaoVermelhoPress = false;
						Win.g_res.levelMain.validaManager.Validar();
						for(j = 0; j < ModuloBase.g_VetModulos.Count; j++)
						{
							ModuloBase mb1 = ModuloBase.g_VetModulos[j];
							if(mb1.Modulo == ModuloEnum.MOTOR_TRIFASICO6)
							{
								if(mb1.Erro.Contains(ErroEnum.DESENERGIZADO)){ motorAcionado = true; }
								break;
							}
						}
						if(motorAcionado)
						{
							break;
						}

						((ModuloSinaleirosBotoes)mb).botaoVerdePress = true;
						Win.g_res.levelMain.validaManager.Validar();
						((ModuloSinaleirosBotoes)mb).botaoVerdePress = false;
						Win.g_res.levelMain.validaManager.Validar();
						for(j = 0; j < ModuloBase.g_VetModulos.Count; j++)
						{
							ModuloBase mb1 = ModuloBase.g_VetModulos[j];
							if(mb1.Modulo == ModuloEnum.MOTOR_TRIFASICO6)
							{
								if(mb1.Erro.Contains(ErroEnum.DESENERGIZADO)){ motorAcionado = true; }
								break;
							}
						}
						if(motorAcionado)
						{
							break;
						}
					}
				}
			}

			
			for(i = 0; i < ModuloBase.g_VetModulos.Count; i++){
				ModuloBase mb = ModuloBase.g_VetModulos[i];
				// Runs whether or not the stop test found a stopping button; a motor still
				// energized here clears motorEnergizado.
				if(mb.Modulo == ModuloEnum.MOTOR_TRIFASICO6 && !mb.Erro.Contains(ErroEnum.DESENERGIZADO)){ motorEnergizado = false; }
			}


			// Every button module gets a green press and release before the breakers are opened.
			for(i = 0; i < ModuloBase.g_VetModulos.Count; i++){
				ModuloBase mb = ModuloBase.g_VetModulos[i];
				if(mb.Modulo == ModuloEnum.SINALEIROS_BOTOES)
				{
					((ModuloSinaleirosBotoes)mb).botaoVerdePress = true;
					Win.g_res.levelMain.validaManager.Validar();
					((ModuloSinaleirosBotoes)mb).botaoVerdePress = false;
					Win.g_res.levelMain.validaManager.Validar();
				}
			}

			for(i = 0; i < ModuloBase.g_VetModulos.Count; i++){
				ModuloBase mb = ModuloBase.g_VetModulos[i];
				if(mb.Modulo == ModuloEnum.DISJUNTOR_MONOPOLAR)
				{
					// Each breaker opening is followed by Validar, so the motor check below sees
					// the circuit without the breaker.
					mb.taLigado = false;
					Win.g_res.levelMain.validaManager.Validar();
				}
			}

			for(i = 0; i < ModuloBase.g_VetModulos.Count; i++){
				ModuloBase mb = ModuloBase.g_VetModulos[i];
				// Once the breakers are opened, an energized motor means power bypasses the
				// breaker, and disjuntorEnergizado is cleared.
				if(mb.Modulo == ModuloEnum.MOTOR_TRIFASICO6 && !mb.Erro.Contains(ErroEnum.DESENERGIZADO)){ disjuntorEnergizado = false; }	
			}


			for(i = 0; i < ModuloBase.g_VetModulos.Count; i++){
				ModuloBase mb = ModuloBase.g_VetModulos[i];
				if(mb.Modulo == ModuloEnum.DISJUNTOR_MONOPOLAR)
				{
					// Breakers are closed again before the final decision.
					mb.taLigado = true;
					Win.g_res.levelMain.validaManager.Validar();
				}
			}

			// Any flag cleared by the stop or breaker tests revokes the earlier pass.
			if(!disjuntorEnergizado || !motorEnergizado || !motorEnergizadoReverso)
			{
				CorrecaoManager.g_sistemaEnergizadoCorreto = false;
			}
		}

		// For a passing system the report receives motorEnergizado already cleared if the motor
		// failed to stop.
		CorrecaoManager.EscreveRelatorio(motorEnergizado);
	}
}
