/// <summary>
/// Checks a circuit built from the modules in ModuloBase.g_VetModulos and records the outcome in
/// static CorrecaoManager flags, all inside the constructor. It first counts the parts of each
/// type. It then counts, for each module, the wires that reach the expected type of module at fixed
/// terminal indices and compares that count with an allowed range. Next it drives the circuit step
/// by step: each change to taLigado or to a button-press field is followed by
/// validaManager.Validar, and each module's Erro list is read for DESENERGIZADO to tell what is
/// powered. It starts the motor twice, expecting a different FasesTrocadas value and a different
/// energized contactor the second time; if that passes, emergency, stop, relay-trip and
/// breaker-open tests can still revoke the result. The steps share local flags and the global
/// module list, so their order matters, because each check reads the state left by earlier Validar
/// calls.
/// </summary>
public class Ckt3 {
    public Ckt3() {
        // Loop indices shared by every loop below: i walks the module list, j a terminal or a
        // second pass over the list, and l the wires on a terminal or a third pass. A nested loop
        // that reuses one of these names overwrites the outer loop's value.
        int i;
        int j;
        int l;

        // Part counts from the first pass over the module list; ALIMENTACAO and MOTOR_TRIFASICO6
        // modules are not counted.
        int qtdSinaleiros = 0;
        int qtdBotaoEmergencia = 0;
        int qtdContatores = 0;
        int qtdDisjuntores = 0;
        int qtdReleTermico = 0;

        // These start true and are cleared below only when a count falls short, so they say
        // whether enough parts exist, not whether there are too many.
        bool temSinaleiros = true;
        bool temBotaoEmergencia = true;
        bool temContatores = true;
        bool temDisjuntor = true;
        bool temReleTermico = true;

        // Results of the simulation stage. Each starts false and is set or cleared by later steps,
        // and only the combination tested near the end decides g_sistemaEnergizadoCorreto.
        bool motorAcionado = false;
        bool botaoEmergenciaEnergizado = false;
        bool motorEnergizado = false;
        bool disjuntorEnergizado = false;
        bool contatoresEnergizados = false;
        bool motorEnergizadoReverso = false;
        bool releEnergizado = false;
        bool sentidoInvertido = false;
        bool motorFasesTrocadasReverso = false;
        // The contactors seen energized after the first and the second start; they must be
        // different objects for contatoresEnergizados to be set.
        ModuloContator contatorPrimeiroSentido = null;
        ModuloContator contatorSegundoSentido = null;

        // Results of the wiring stage, one per module type; all seven must be true for
        // g_todasPecasConectadasCorretas.
        bool alimentacaoConectada = false;
        bool disjuntorConectado = false;
        bool releConectado = false;
        bool contatorConectado = false;
        bool motorConectado = false;
        bool sinaleirosConectados = false;
        bool botaoEmergenciaConectado = false;

        // Reset to zero for each module before its wires are counted, so two modules of the same
        // type are judged separately against that type's range.
        int qtdFiosSaida;

        // FasesTrocadas of the first motor module when the first start ran it; the second start
        // must produce the other value.
        bool fasesTrocadasPrimeiraPartida = false;

        bool motorFasesTrocadas = false;

        // First pass: tally modules by their Modulo value. Types outside the five counted ones
        // fall through every branch.
        for (i = 0; i < ModuloBase.g_VetModulos.Count; i++) {
            ModuloBase tempModulo = ModuloBase.g_VetModulos[i];

            if (tempModulo.Modulo == ModuloEnum.SINALEIROS_BOTOES) {
                qtdSinaleiros++;
            } else if (tempModulo.Modulo == ModuloEnum.BOTAO_EMERGENCIA) {
                qtdBotaoEmergencia++;
            } else if (tempModulo.Modulo == ModuloEnum.CONTATOR) {
                qtdContatores++;
            } else if (tempModulo.Modulo == ModuloEnum.DISJUNTOR_TRIPOLAR) {
                qtdDisjuntores++;
            } else if (tempModulo.Modulo == ModuloEnum.RELE_TERMICO) {
                qtdReleTermico++;
            }
        }
        // Two button modules and two contactors are required, and one of each other part. A
        // missing part clears its tem flag.
        if (qtdSinaleiros < 2) {
            temSinaleiros = false;
        }
        if (qtdBotaoEmergencia == 0) {
            temBotaoEmergencia = false;
        }
        if (qtdContatores < 2) {
            temContatores = false;
        }
        if (qtdDisjuntores == 0) {
            temDisjuntor = false;
        }
        if (qtdReleTermico == 0) {
            temReleTermico = false;
        }
        // Any surplus of any type sets g_pecasAmais, independently of the shortfall checks. For
        // example, three contactors set it while temContatores stays true. Nothing in this
        // constructor clears the flag.
        if (qtdSinaleiros > 2 || qtdBotaoEmergencia > 1 || qtdContatores > 2 || qtdDisjuntores > 1 || qtdReleTermico > 1) {
            CorrecaoManager.g_pecasAmais = true;
        }

        // g_qtdPecasCorreta needs every minimum met, and surplus parts do not block it, so a
        // layout can have both this flag and g_pecasAmais true.
        if (temSinaleiros && temBotaoEmergencia && temContatores && temDisjuntor && temReleTermico) {
            CorrecaoManager.g_qtdPecasCorreta = true;
        }

        // Second pass: vetFios is indexed by terminal j and holds a list of wires per terminal. A
        // wire matches a type if either of its modules, vetModulo[0] or vetModulo[1], has that
        // type. The branches form an if-else chain, so a wire touching two listed types is judged
        // only under the first type tested.
        for (i = 0; i < ModuloBase.g_VetModulos.Count; i++) {
            ModuloBase tempModulo = ModuloBase.g_VetModulos[i];

            if (tempModulo.Modulo == ModuloEnum.ALIMENTACAO) {
                qtdFiosSaida = 0;
                // Terminals 6 and 7, and any index above 19, appear in no branch, so wires on them
                // never count toward the supply.
                for (j = 0; j < tempModulo.vetFios.Length; j++) {
                    for (l = 0; l < tempModulo.vetFios[j].Count; l++) {
                        Fio tempFio = tempModulo.vetFios[j][l];

                        // Null entries in a terminal's wire list are skipped rather than counted.
                        if (tempFio != null) {
                            // Breaker wires count at terminals 0 to 5. A breaker wire at terminal
                            // 8 counts nothing, because the chain stops in this branch and never
                            // reaches the motor test that accepts 8.
                            if (tempFio.vetModulo[0].Modulo == ModuloEnum.DISJUNTOR_TRIPOLAR ||
                                tempFio.vetModulo[1].Modulo == ModuloEnum.DISJUNTOR_TRIPOLAR) {
                                if (j == 0 || j == 1 || j == 2 ||
                                    j == 3 || j == 4 || j == 5) {
                                    qtdFiosSaida++;
                                }
                            } else if (tempFio.vetModulo[0].Modulo == ModuloEnum.MOTOR_TRIFASICO6 ||
                                    tempFio.vetModulo[1].Modulo == ModuloEnum.MOTOR_TRIFASICO6) {
                                if (j == 8 || j == 9) {
                                    qtdFiosSaida++;
                                }
                            } else if (tempFio.vetModulo[0].Modulo == ModuloEnum.RELE_TERMICO ||
                                    tempFio.vetModulo[1].Modulo == ModuloEnum.RELE_TERMICO) {
                                // Relay wires use the even terminals 10 to 18, and contactor or
                                // button wires the odd terminals 11 to 19, so a relay wire at
                                // terminal 11 adds nothing.
                                if (j == 10 || j == 12 || j == 14 ||
                                    j == 16 || j == 18) {
                                    qtdFiosSaida++;
                                }
                            } else if (tempFio.vetModulo[0].Modulo == ModuloEnum.CONTATOR ||
                                    tempFio.vetModulo[1].Modulo == ModuloEnum.CONTATOR) {
                                if (j == 11 || j == 13 || j == 15 ||
                                    j == 17 || j == 19) {
                                    qtdFiosSaida++;
                                }
                            } else if (tempFio.vetModulo[0].Modulo == ModuloEnum.SINALEIROS_BOTOES ||
                                    tempFio.vetModulo[1].Modulo == ModuloEnum.SINALEIROS_BOTOES) {
                                // Accepts the same odd terminals as the contactor branch, and is
                                // reached only when the wire touches no breaker, motor, relay or
                                // contactor.
                                if (j == 11 || j == 13 || j == 15 ||
                                    j == 17 || j == 19) {
                                    qtdFiosSaida++;
                                }
                            }
                        }
                    }
                }

                // The supply counts as correct with 6 to 9 matching wires. For example, three phase
                // wires to the breaker seen at terminals 0 to 5, plus neutral and control wires,
                // fall in that range. This flag, like the breaker, relay, motor and emergency
                // button flags, is only ever set true, so a single matching module of that type is
                // enough.
                if (qtdFiosSaida != 0 && qtdFiosSaida >= 6 && qtdFiosSaida <= 9) {
                    alimentacaoConectada = true;
                }

            } else if (tempModulo.Modulo == ModuloEnum.DISJUNTOR_TRIPOLAR) {
                // The breaker counts supply wires on the even terminals 0, 2 and 4 and contactor
                // wires on the odd terminals 1, 3 and 5. For example, three supply wires and three
                // contactor wires give 6, and a second set of three contactor wires gives 9; both
                // fall inside 6 to 9.
                qtdFiosSaida = 0;
                for (j = 0; j < tempModulo.vetFios.Length; j++) {
                    for (l = 0; l < tempModulo.vetFios[j].Count; l++) {
                        Fio tempFio = tempModulo.vetFios[j][l];

                        if (tempFio != null) {

                            if (tempFio.vetModulo[0].Modulo == ModuloEnum.ALIMENTACAO ||
                                tempFio.vetModulo[1].Modulo == ModuloEnum.ALIMENTACAO) {
                                if (j == 0 || j == 2 ||
                                    j == 4) {
                                    qtdFiosSaida++;
                                }
                            } else if (tempFio.vetModulo[0].Modulo == ModuloEnum.CONTATOR ||
                                    tempFio.vetModulo[1].Modulo == ModuloEnum.CONTATOR) {
                                if (j == 1 || j == 3 ||
                                    j == 5) {
                                    qtdFiosSaida++;
                                }
                            }
                        }
                    }
                }

                if (qtdFiosSaida != 0 && qtdFiosSaida >= 6 && qtdFiosSaida <= 9) {
                    disjuntorConectado = true;
                }
            } else if (tempModulo.Modulo == ModuloEnum.CONTATOR) {
                // Contactor wires count as follows: breaker at 10, 12 and 14; relay at 11, 13 and
                // 15; supply at 9; SINALEIROS_BOTOES at 4 to 7 and 9; another contactor at 4 to
                // 15. For example, three breaker, three relay, one supply and four button wires
                // give 11, the lowest count that passes.
                qtdFiosSaida = 0;
                for (j = 0; j < tempModulo.vetFios.Length; j++) {
                    for (l = 0; l < tempModulo.vetFios[j].Count; l++) {
                        Fio tempFio = tempModulo.vetFios[j][l];

                        if (tempFio != null) {
                            if (tempFio.vetModulo[0].Modulo == ModuloEnum.DISJUNTOR_TRIPOLAR ||
                                tempFio.vetModulo[1].Modulo == ModuloEnum.DISJUNTOR_TRIPOLAR) {
                                if (j == 10 || j == 12 || j == 14) {
                                    qtdFiosSaida++;
                                }
                            } else if (tempFio.vetModulo[0].Modulo == ModuloEnum.RELE_TERMICO ||
                                    tempFio.vetModulo[1].Modulo == ModuloEnum.RELE_TERMICO) {
                                if (j == 11 || j == 13 || j == 15) {
                                    qtdFiosSaida++;
                                }
                            } else if (tempFio.vetModulo[0].Modulo == ModuloEnum.ALIMENTACAO ||
                                tempFio.vetModulo[1].Modulo == ModuloEnum.ALIMENTACAO) {
                                if (j == 9) {
                                    qtdFiosSaida++;
                                }
                            } else if (tempFio.vetModulo[0].Modulo == ModuloEnum.SINALEIROS_BOTOES ||
                                tempFio.vetModulo[1].Modulo == ModuloEnum.SINALEIROS_BOTOES) {
                                if (j == 4 || j == 5 || j == 6 || j == 7 || j == 9) {
                                    qtdFiosSaida++;
                                }
                            } else if ((tempFio.vetModulo[0] != tempModulo && tempFio.vetModulo[0].Modulo == ModuloEnum.CONTATOR) ||
                                ((tempFio.vetModulo[1] != tempModulo && tempFio.vetModulo[1].Modulo == ModuloEnum.CONTATOR))) {
                                // Counts only when a contactor other than tempModulo is on the
                                // wire, so a wire between two terminals of this same contactor
                                // adds nothing. Any terminal from 4 to 15 is accepted.
                                if (j == 4 || j == 5 || j == 6 || j == 7 || j == 8 || j == 9 || j == 10 || j == 11 || j == 12 || j == 13 || j == 14 || j == 15) {
                                    qtdFiosSaida++;
                                }
                            }
                        }
                    }
                }

                // This flag and sinaleirosConectados are reassigned on every matching module, so
                // only the last contactor and the last button module in the list decide the result.
                // The range 11 to 38 is wide because both contactors share the power and interlock
                // wiring.
                if (qtdFiosSaida != 0 && qtdFiosSaida >= 11 && qtdFiosSaida <= 38) {
                    contatorConectado = true;
                } else {
                    contatorConectado = false;
                }
            } else if (tempModulo.Modulo == ModuloEnum.RELE_TERMICO) {
                // Relay wires count as follows: supply at 2, emergency button at 3, contactor at
                // 4, 6 and 8, and motor at 5, 7 and 9. Three contactor, three motor, one supply
                // and one emergency wire give 8, the lowest accepted count; 12 or more fails.
                qtdFiosSaida = 0;
                for (j = 0; j < tempModulo.vetFios.Length; j++) {
                    for (l = 0; l < tempModulo.vetFios[j].Count; l++) {
                        Fio tempFio = tempModulo.vetFios[j][l];

                        if (tempFio != null) {
                            if (tempFio.vetModulo[0].Modulo == ModuloEnum.ALIMENTACAO ||
                                tempFio.vetModulo[1].Modulo == ModuloEnum.ALIMENTACAO) {
                                if (j == 2) {
                                    qtdFiosSaida++;
                                }
                            } else if (tempFio.vetModulo[0].Modulo == ModuloEnum.BOTAO_EMERGENCIA ||
                                tempFio.vetModulo[1].Modulo == ModuloEnum.BOTAO_EMERGENCIA) {
                                if (j == 3) {
                                    qtdFiosSaida++;
                                }
                            } else if (tempFio.vetModulo[0].Modulo == ModuloEnum.CONTATOR ||
                                tempFio.vetModulo[1].Modulo == ModuloEnum.CONTATOR) {
                                if (j == 4 || j == 6 || j == 8) {
                                    qtdFiosSaida++;
                                }
                            } else if (tempFio.vetModulo[0].Modulo == ModuloEnum.MOTOR_TRIFASICO6 ||
                                tempFio.vetModulo[1].Modulo == ModuloEnum.MOTOR_TRIFASICO6) {
                                if (j == 5 || j == 7 || j == 9) {
                                    qtdFiosSaida++;
                                }
                            }
                        }
                    }
                }
                if (qtdFiosSaida != 0 && qtdFiosSaida >= 8 && qtdFiosSaida <= 11) {
                    releConectado = true;
                }
            } else if (tempModulo.Modulo == ModuloEnum.SINALEIROS_BOTOES) {
                // SINALEIROS_BOTOES wires count as follows: supply at 3 and contactor at 2, 3, 7
                // and 9. Terminal 3 appears in both lists, and a supply wire there is judged by
                // the first branch.
                qtdFiosSaida = 0;
                for (j = 0; j < tempModulo.vetFios.Length; j++) {
                    for (l = 0; l < tempModulo.vetFios[j].Count; l++) {
                        Fio tempFio = tempModulo.vetFios[j][l];

                        if (tempFio != null) {
                            if (tempFio.vetModulo[0].Modulo == ModuloEnum.ALIMENTACAO ||
                                tempFio.vetModulo[1].Modulo == ModuloEnum.ALIMENTACAO) {
                                if (j == 3) {
                                    qtdFiosSaida++;
                                }
                            } else if (tempFio.vetModulo[0].Modulo == ModuloEnum.CONTATOR ||
                                tempFio.vetModulo[1].Modulo == ModuloEnum.CONTATOR) {
                                if (j == 2 || j == 3 || j == 7 || j == 9) {
                                    qtdFiosSaida++;
                                }
                            }
                        }
                    }
                }

                // One supply wire plus one contactor wire gives 2 and passes; zero wires, or ten
                // or more, clear the flag.
                if (qtdFiosSaida != 0 && qtdFiosSaida >= 2 && qtdFiosSaida <= 9) {
                    sinaleirosConectados = true;
                } else {
                    sinaleirosConectados = false;
                }
            } else if (tempModulo.Modulo == ModuloEnum.BOTAO_EMERGENCIA) {
                // The count must be exactly 2, from relay wires at terminal 2 and
                // SINALEIROS_BOTOES wires at terminal 3. Two wires on the same terminal also give
                // 2, and a third matching wire makes the count 3, which fails.
                qtdFiosSaida = 0;
                for (j = 0; j < tempModulo.vetFios.Length; j++) {
                    for (l = 0; l < tempModulo.vetFios[j].Count; l++) {
                        Fio tempFio = tempModulo.vetFios[j][l];

                        if (tempFio != null) {

                            if (tempFio.vetModulo[0].Modulo == ModuloEnum.RELE_TERMICO ||
                                tempFio.vetModulo[1].Modulo == ModuloEnum.RELE_TERMICO) {
                                if (j == 2) {
                                    qtdFiosSaida++;
                                }
                            } else if (tempFio.vetModulo[0].Modulo == ModuloEnum.SINALEIROS_BOTOES ||
                                tempFio.vetModulo[1].Modulo == ModuloEnum.SINALEIROS_BOTOES) {
                                if (j == 3) {
                                    qtdFiosSaida++;
                                }
                            }
                        }
                    }
                }

                if (qtdFiosSaida == 2) {
                    botaoEmergenciaConectado = true;
                }
            } else if (tempModulo.Modulo == ModuloEnum.MOTOR_TRIFASICO6) {
                // Motor wires count as follows: relay at any terminal except 6, supply only at 6,
                // and motor-to-motor wires at 0 to 5. The motor-to-motor branch uses &&, so both
                // of the wire's modules must be motors. Eight to ten matches pass. For example,
                // three relay, one supply and four motor-to-motor matches give 8, while three, one
                // and two give 6 and fail.
                qtdFiosSaida = 0;
                for (j = 0; j < tempModulo.vetFios.Length; j++) {
                    for (l = 0; l < tempModulo.vetFios[j].Count; l++) {
                        Fio tempFio = tempModulo.vetFios[j][l];

                        if (tempFio != null) {
                            if (tempFio.vetModulo[0].Modulo == ModuloEnum.RELE_TERMICO ||
                                tempFio.vetModulo[1].Modulo == ModuloEnum.RELE_TERMICO) {
                                if (j != 6) {
                                    qtdFiosSaida++;
                                }
                            } else if (tempFio.vetModulo[0].Modulo == ModuloEnum.ALIMENTACAO ||
                                tempFio.vetModulo[1].Modulo == ModuloEnum.ALIMENTACAO) {
                                if (j == 6) {
                                    qtdFiosSaida++;
                                }
                            } else if (tempFio.vetModulo[0].Modulo == ModuloEnum.MOTOR_TRIFASICO6 &&
                                tempFio.vetModulo[1].Modulo == ModuloEnum.MOTOR_TRIFASICO6) {
                                if (j == 0 || j == 1 || j == 2 || j == 3 || j == 4 || j == 5) {
                                    qtdFiosSaida++;
                                }
                            }
                        }
                    }
                }

                if (qtdFiosSaida > 7 && qtdFiosSaida < 11) {
                    motorConectado = true;
                }
            }
        }

        // All seven connection flags must hold; the part-count flags are not part of this test.
        if (alimentacaoConectada && disjuntorConectado && contatorConectado &&
            releConectado && motorConectado && botaoEmergenciaConectado && sinaleirosConectados) {
            CorrecaoManager.g_todasPecasConectadasCorretas = true;
        }

        // Simulation stage: switch the supply and breaker on, calling Validar after each single
        // change so that the Erro lists read next reflect that step.
        for (i = 0; i < ModuloBase.g_VetModulos.Count; i++) {
            ModuloBase tempModulo = ModuloBase.g_VetModulos[i];

            if (tempModulo.Modulo == ModuloEnum.ALIMENTACAO) {
                tempModulo.taLigado = true;
                Win.g_res.levelMain.validaManager.Validar();
            } else if (tempModulo.Modulo == ModuloEnum.DISJUNTOR_TRIPOLAR) {
                tempModulo.taLigado = true;
                Win.g_res.levelMain.validaManager.Validar();

                // Energized here means the DESENERGIZADO error is absent after validation.
                if (!tempModulo.Erro.Contains(ErroEnum.DESENERGIZADO)) {
                    disjuntorEnergizado = true;
                }
            } else if (tempModulo.Modulo == ModuloEnum.BOTAO_EMERGENCIA) {
                // The starts below run with the emergency button's taLigado false. The emergency
                // test later sets it true and expects the motor and contactors to be de-energized.
                tempModulo.taLigado = false;
                Win.g_res.levelMain.validaManager.Validar();

                if (!tempModulo.Erro.Contains(ErroEnum.DESENERGIZADO)) {
                    botaoEmergenciaEnergizado = true;
                }
            }
        }

        // First start: for each SINALEIROS_BOTOES module in list order, press and release green,
        // then red, and stop at the first press after which the motor runs. Only the first
        // MOTOR_TRIFASICO6 in the list is examined, because the inner loop breaks on it whether or
        // not it is energized.
        motorAcionado = false;
        for (i = 0; i < ModuloBase.g_VetModulos.Count; i++) {
            ModuloBase tempModulo = ModuloBase.g_VetModulos[i];

            if (tempModulo.Modulo == ModuloEnum.SINALEIROS_BOTOES) {
                ((ModuloSinaleirosBotoes)tempModulo).botaoVerdePress = true;
                Win.g_res.levelMain.validaManager.Validar();
                ((ModuloSinaleirosBotoes)tempModulo).botaoVerdePress = false;
                Win.g_res.levelMain.validaManager.Validar();

                for (j = 0; j < ModuloBase.g_VetModulos.Count; j++) {
                    ModuloBase tempModulo2 = ModuloBase.g_VetModulos[j];

                    if (tempModulo2.Modulo == ModuloEnum.MOTOR_TRIFASICO6) {
                        if (!tempModulo2.Erro.Contains(ErroEnum.DESENERGIZADO)) {
                            motorAcionado = true;
                            // The phase order seen at this first start is what the second start
                            // must differ from.
                            fasesTrocadasPrimeiraPartida = ((ModuloMotorTrifasico6)tempModulo2).FasesTrocadas;
                        }
                        break;
                    }
                }

                // Leaving on success keeps the running state for the contactor and relay checks
                // that follow, instead of going on to press red on this module.
                if (motorAcionado) {
                    break;
                }

                ((ModuloSinaleirosBotoes)tempModulo).botaoVermelhoPress = true;
                Win.g_res.levelMain.validaManager.Validar();
                ((ModuloSinaleirosBotoes)tempModulo).botaoVermelhoPress = false;
                Win.g_res.levelMain.validaManager.Validar();

                for (j = 0; j < ModuloBase.g_VetModulos.Count; j++) {
                    ModuloBase tempModulo2 = ModuloBase.g_VetModulos[j];

                    if (tempModulo2.Modulo == ModuloEnum.MOTOR_TRIFASICO6) {
                        if (!tempModulo2.Erro.Contains(ErroEnum.DESENERGIZADO)) {
                            motorAcionado = true;
                            fasesTrocadasPrimeiraPartida = ((ModuloMotorTrifasico6)tempModulo2).FasesTrocadas;
                        }
                        break;
                    }
                }

                if (motorAcionado) {
                    break;
                }
            }
        }

        // With the motor running in its first direction, remember the contactor that is energized.
        // releEnergizado requires the thermal relay to be energized at this point.
        for (i = 0; i < ModuloBase.g_VetModulos.Count; i++) {
            ModuloBase tempModulo = ModuloBase.g_VetModulos[i];

            if (tempModulo.Modulo == ModuloEnum.CONTATOR) {
                if (!tempModulo.Erro.Contains(ErroEnum.DESENERGIZADO)) {
                    // If several contactors are energized, the last one in the list is kept.
                    contatorPrimeiroSentido = (ModuloContator)tempModulo;
                }
            } else if (tempModulo.Modulo == ModuloEnum.RELE_TERMICO) {
                // releEnergizado is set only here; afterwards it is only cleared, by the
                // second-start and relay-trip checks.
                if (!tempModulo.Erro.Contains(ErroEnum.DESENERGIZADO)) {
                    releEnergizado = true;
                }
            }
        }

        // Re-validate so that the breaker and emergency checks read the state after the first
        // start.
        Win.g_res.levelMain.validaManager.Validar();

        // This pass can only set the two flags, so a device that was energized at the earlier
        // check still counts even if it is de-energized now.
        for (i = 0; i < ModuloBase.g_VetModulos.Count; i++) {
            ModuloBase tempModulo = ModuloBase.g_VetModulos[i];

            if (tempModulo.Modulo == ModuloEnum.DISJUNTOR_TRIPOLAR) {
                if (!tempModulo.Erro.Contains(ErroEnum.DESENERGIZADO)) {
                    disjuntorEnergizado = true;
                }
            } else if (tempModulo.Modulo == ModuloEnum.BOTAO_EMERGENCIA) {
                if (!tempModulo.Erro.Contains(ErroEnum.DESENERGIZADO)) {
                    botaoEmergenciaEnergizado = true;
                }
            }
        }

        Win.g_res.levelMain.validaManager.Validar();

        // motorEnergizado records that the motor runs after the first start, along with its phase
        // order for the direction comparison at the end.
        for (i = 0; i < ModuloBase.g_VetModulos.Count; i++) {
            ModuloBase tempModulo = ModuloBase.g_VetModulos[i];
            // This loop has no break, so the last energized motor module in the list supplies
            // motorFasesTrocadas.
            if (tempModulo.Modulo == ModuloEnum.MOTOR_TRIFASICO6) {
                if (!tempModulo.Erro.Contains(ErroEnum.DESENERGIZADO)) {
                    motorEnergizado = true;
                    motorFasesTrocadas = ((ModuloMotorTrifasico6)tempModulo).FasesTrocadas;
                }
            }
        }

        // Turn only the first supply module off and on again, with a Validar after each change, so
        // that the second start begins from a fresh power-up.
        for (i = 0; i < ModuloBase.g_VetModulos.Count; i++) {
            ModuloBase tempModulo = ModuloBase.g_VetModulos[i];

            if (tempModulo.Modulo == ModuloEnum.ALIMENTACAO) {
                tempModulo.taLigado = false;
                Win.g_res.levelMain.validaManager.Validar();
                tempModulo.taLigado = true;
                Win.g_res.levelMain.validaManager.Validar();
                break;
            }
        }

        // Second start: the same green-then-red search as the first, but success now needs a
        // running motor whose FasesTrocadas differs from fasesTrocadasPrimeiraPartida. For
        // example, if the first start gave false and green now gives false again, the supply is
        // power-cycled and red is tried; if red then gives true, motorAcionado is set and the
        // search stops.
        motorAcionado = false;
        for (i = 0; i < ModuloBase.g_VetModulos.Count; i++) {
            ModuloBase tempModulo = ModuloBase.g_VetModulos[i];

            if (tempModulo.Modulo == ModuloEnum.SINALEIROS_BOTOES) {
                ((ModuloSinaleirosBotoes)tempModulo).botaoVerdePress = true;
                Win.g_res.levelMain.validaManager.Validar();
                ((ModuloSinaleirosBotoes)tempModulo).botaoVerdePress = false;
                Win.g_res.levelMain.validaManager.Validar();

                for (j = 0; j < ModuloBase.g_VetModulos.Count; j++) {
                    ModuloBase tempModulo2 = ModuloBase.g_VetModulos[j];

                    if (tempModulo2.Modulo == ModuloEnum.MOTOR_TRIFASICO6) {
                        if (!tempModulo2.Erro.Contains(ErroEnum.DESENERGIZADO)) {
                            if (fasesTrocadasPrimeiraPartida != ((ModuloMotorTrifasico6)tempModulo2).FasesTrocadas) {
                                motorAcionado = true;
                            } else {
                                // A run with the same phase order as the first start is followed
                                // by power-cycling the first supply module before the next button
                                // is tried.
                                for (l = 0; l < ModuloBase.g_VetModulos.Count; l++) {
                                    ModuloBase tempModulo3 = ModuloBase.g_VetModulos[l];

                                    if (tempModulo3.Modulo == ModuloEnum.ALIMENTACAO) {
                                        tempModulo3.taLigado = false;
                                        Win.g_res.levelMain.validaManager.Validar();
                                        tempModulo3.taLigado = true;
                                        Win.g_res.levelMain.validaManager.Validar();
                                        break;
                                    }
                                }
                            }
                        }
                        break;
                    }
                }

                if (motorAcionado) {
                    break;
                }

                ((ModuloSinaleirosBotoes)tempModulo).botaoVermelhoPress = true;
                Win.g_res.levelMain.validaManager.Validar();
                ((ModuloSinaleirosBotoes)tempModulo).botaoVermelhoPress = false;
                Win.g_res.levelMain.validaManager.Validar();

                for (j = 0; j < ModuloBase.g_VetModulos.Count; j++) {
                    ModuloBase tempModulo2 = ModuloBase.g_VetModulos[j];

                    if (tempModulo2.Modulo == ModuloEnum.MOTOR_TRIFASICO6) {
                        if (!tempModulo2.Erro.Contains(ErroEnum.DESENERGIZADO)) {
                            if (fasesTrocadasPrimeiraPartida != ((ModuloMotorTrifasico6)tempModulo2).FasesTrocadas) {
                                motorAcionado = true;
                            } else {
                                for (l = 0; l < ModuloBase.g_VetModulos.Count; l++) {
                                    ModuloBase tempModulo3 = ModuloBase.g_VetModulos[l];

                                    if (tempModulo3.Modulo == ModuloEnum.ALIMENTACAO) {
                                        tempModulo3.taLigado = false;
                                        Win.g_res.levelMain.validaManager.Validar();
                                        tempModulo3.taLigado = true;
                                        Win.g_res.levelMain.validaManager.Validar();
                                        break;
                                    }
                                }
                            }
                        }
                        break;
                    }
                }

                if (motorAcionado) {
                    break;
                }
            }
        }

        // The second direction must energize a contactor other than the one remembered from the
        // first run. If the thermal relay drops out now, releEnergizado is cleared.
        for (i = 0; i < ModuloBase.g_VetModulos.Count; i++) {
            ModuloBase tempModulo = ModuloBase.g_VetModulos[i];

            if (tempModulo.Modulo == ModuloEnum.CONTATOR) {
                // The comparison is by reference, so if the same contactor is energized after both
                // starts, contatorSegundoSentido stays null and contatoresEnergizados is not set.
                if (!tempModulo.Erro.Contains(ErroEnum.DESENERGIZADO) && (contatorPrimeiroSentido != tempModulo)) {
                    contatorSegundoSentido = (ModuloContator)tempModulo;
                }
            } else if (tempModulo.Modulo == ModuloEnum.RELE_TERMICO) {
                if (tempModulo.Erro.Contains(ErroEnum.DESENERGIZADO)) {
                    releEnergizado = false;
                }
            }
        }

        // contatoresEnergizados means each direction has used its own contactor.
        if (contatorPrimeiroSentido != null && contatorSegundoSentido != null) {
            contatoresEnergizados = true;
        }

        // Re-validate before checking the breaker and the emergency button after the second start.
        Win.g_res.levelMain.validaManager.Validar();

        // Unlike the pass after the first start, this one can only clear the flags, so a device
        // de-energized now fails even though it was energized earlier.
        for (i = 0; i < ModuloBase.g_VetModulos.Count; i++) {
            ModuloBase tempModulo = ModuloBase.g_VetModulos[i];

            if (tempModulo.Modulo == ModuloEnum.DISJUNTOR_TRIPOLAR) {
                if (tempModulo.Erro.Contains(ErroEnum.DESENERGIZADO)) {
                    disjuntorEnergizado = false;
                }
            } else if (tempModulo.Modulo == ModuloEnum.BOTAO_EMERGENCIA) {
                if (tempModulo.Erro.Contains(ErroEnum.DESENERGIZADO)) {
                    botaoEmergenciaEnergizado = false;
                }
            }
        }

        Win.g_res.levelMain.validaManager.Validar();

        // motorEnergizadoReverso records that the motor runs after the second start, and its phase
        // order.
        for (i = 0; i < ModuloBase.g_VetModulos.Count; i++) {
            ModuloBase tempModulo = ModuloBase.g_VetModulos[i];
            // The last energized motor module in the list decides motorFasesTrocadasReverso. If no
            // motor is energized, motorEnergizadoReverso stays false and the phase value keeps its
            // initial false.
            if (tempModulo.Modulo == ModuloEnum.MOTOR_TRIFASICO6) {
                if (!tempModulo.Erro.Contains(ErroEnum.DESENERGIZADO)) {
                    motorEnergizadoReverso = true;
                    motorFasesTrocadasReverso = ((ModuloMotorTrifasico6)tempModulo).FasesTrocadas;
                }
            }
        }

        // sentidoInvertido is set when the phase order from the motorEnergizado reading differs
        // from the one from the motorEnergizadoReverso reading, so that the two runs turned the
        // motor in opposite directions.
        if (motorFasesTrocadas && !motorFasesTrocadasReverso || !motorFasesTrocadas && motorFasesTrocadasReverso) {
            sentidoInvertido = true;
        }

        // Here motorAcionado holds the result of the second start, a run whose phase order differs
        // from the first.
        if (disjuntorEnergizado && botaoEmergenciaEnergizado && motorAcionado && releEnergizado && contatoresEnergizados && motorEnergizado && motorEnergizadoReverso) {
            CorrecaoManager.g_sistemaEnergizadoCorreto = true;
        }


        // The safety tests run only after a provisional pass. Each one drives one input and then
        // checks what is still energized, clearing flags that the final verdict reads. They put
        // the emergency button, relay and breaker inputs back to the values set earlier.
        if (CorrecaoManager.g_sistemaEnergizadoCorreto) {
            for (i = 0; i < ModuloBase.g_VetModulos.Count; i++) {
                ModuloBase tempModulo = ModuloBase.g_VetModulos[i];

                if (tempModulo.Modulo == ModuloEnum.BOTAO_EMERGENCIA) {
                    // Set the emergency button's taLigado true; afterwards a motor or contactor
                    // that is still energized fails the test.
                    tempModulo.taLigado = true;
                    Win.g_res.levelMain.validaManager.Validar();

                }
            }

            for (i = 0; i < ModuloBase.g_VetModulos.Count; i++) {
                ModuloBase tempModulo = ModuloBase.g_VetModulos[i];

                if (tempModulo.Modulo == ModuloEnum.MOTOR_TRIFASICO6) {
                    if (!tempModulo.Erro.Contains(ErroEnum.DESENERGIZADO)) {
                        motorEnergizado = false;
                    }
                } else if (tempModulo.Modulo == ModuloEnum.CONTATOR) {
                    if (!tempModulo.Erro.Contains(ErroEnum.DESENERGIZADO)) {
                        contatoresEnergizados = false;
                    }
                } else if (tempModulo.Modulo == ModuloEnum.SINALEIROS_BOTOES) {
                    // A lit green signal on any SINALEIROS_BOTOES module while the emergency
                    // button is set also clears botaoEmergenciaEnergizado.
                    if (((ModuloSinaleirosBotoes)tempModulo).sinaleiroVerdeOn) {
                        botaoEmergenciaEnergizado = false;
                    }
                }
            }

            for (i = 0; i < ModuloBase.g_VetModulos.Count; i++) {
                ModuloBase tempModulo = ModuloBase.g_VetModulos[i];

                if (tempModulo.Modulo == ModuloEnum.BOTAO_EMERGENCIA) {
                    // Return the emergency button to taLigado false before the stop test.
                    tempModulo.taLigado = false;
                    Win.g_res.levelMain.validaManager.Validar();

                }
            }

            // Stop test: press and release green on every SINALEIROS_BOTOES module, then red on
            // each in turn. motorAcionado is reused here with the opposite sense: it becomes true
            // when the first motor module is de-energized after a red press, and the search stops
            // there.
            motorAcionado = false;
            for (i = 0; i < ModuloBase.g_VetModulos.Count; i++) {
                ModuloBase tempModulo = ModuloBase.g_VetModulos[i];

                if (tempModulo.Modulo == ModuloEnum.SINALEIROS_BOTOES) {
                    ((ModuloSinaleirosBotoes)tempModulo).botaoVerdePress = true;
                    Win.g_res.levelMain.validaManager.Validar();
                    ((ModuloSinaleirosBotoes)tempModulo).botaoVerdePress = false;
                    Win.g_res.levelMain.validaManager.Validar();
                }
            }

            for (i = 0; i < ModuloBase.g_VetModulos.Count; i++) {
                ModuloBase tempModulo = ModuloBase.g_VetModulos[i];

                if (tempModulo.Modulo == ModuloEnum.SINALEIROS_BOTOES) {
                    ((ModuloSinaleirosBotoes)tempModulo).botaoVermelhoPress = true;
                    Win.g_res.levelMain.validaManager.Validar();
                    ((ModuloSinaleirosBotoes)tempModulo).botaoVermelhoPress = false;
                    Win.g_res.levelMain.validaManager.Validar();

                    for (j = 0; j < ModuloBase.g_VetModulos.Count; j++) {
                        ModuloBase tempModulo2 = ModuloBase.g_VetModulos[j];

                        if (tempModulo2.Modulo == ModuloEnum.MOTOR_TRIFASICO6) {
                            if (tempModulo2.Erro.Contains(ErroEnum.DESENERGIZADO)) {
                                motorAcionado = true;
                            }
                            break;
                        }
                    }

                    if (motorAcionado) {
                        break;
                    }
                }
            }

            // After the red presses, a motor or contactor that is still energized clears
            // motorEnergizado or contatoresEnergizados. If no red press de-energized the motor,
            // motorAcionado stays false and the final verdict fails anyway.
            for (i = 0; i < ModuloBase.g_VetModulos.Count; i++) {
                ModuloBase tempModulo = ModuloBase.g_VetModulos[i];

                if (tempModulo.Modulo == ModuloEnum.MOTOR_TRIFASICO6) {
                    if (!tempModulo.Erro.Contains(ErroEnum.DESENERGIZADO)) {
                        motorEnergizado = false;
                    }
                } else if (tempModulo.Modulo == ModuloEnum.CONTATOR) {
                    if (!tempModulo.Erro.Contains(ErroEnum.DESENERGIZADO)) {
                        contatoresEnergizados = false;
                    }
                }
            }

            // Restart, then trip the thermal relay (taLigado false). The motor and the contactors
            // must drop, otherwise releEnergizado is cleared.
            for (i = 0; i < ModuloBase.g_VetModulos.Count; i++) {
                ModuloBase tempModulo = ModuloBase.g_VetModulos[i];

                if (tempModulo.Modulo == ModuloEnum.SINALEIROS_BOTOES) {
                    ((ModuloSinaleirosBotoes)tempModulo).botaoVerdePress = true;
                    Win.g_res.levelMain.validaManager.Validar();
                    ((ModuloSinaleirosBotoes)tempModulo).botaoVerdePress = false;
                    Win.g_res.levelMain.validaManager.Validar();
                }
            }

            for (i = 0; i < ModuloBase.g_VetModulos.Count; i++) {
                ModuloBase tempModulo = ModuloBase.g_VetModulos[i];

                if (tempModulo.Modulo == ModuloEnum.RELE_TERMICO) {
                    tempModulo.taLigado = false;
                    Win.g_res.levelMain.validaManager.Validar();
                }
            }

            for (i = 0; i < ModuloBase.g_VetModulos.Count; i++) {
                ModuloBase tempModulo = ModuloBase.g_VetModulos[i];

                if (tempModulo.Modulo == ModuloEnum.MOTOR_TRIFASICO6) {
                    if (!tempModulo.Erro.Contains(ErroEnum.DESENERGIZADO)) {
                        releEnergizado = false;
                    }
                } else if (tempModulo.Modulo == ModuloEnum.CONTATOR) {
                    if (!tempModulo.Erro.Contains(ErroEnum.DESENERGIZADO)) {
                        releEnergizado = false;
                    }
                }
            }

            // Reset the relay and restart, then open the breaker. A motor still energized with the
            // breaker open clears disjuntorEnergizado.
            for (i = 0; i < ModuloBase.g_VetModulos.Count; i++) {
                ModuloBase tempModulo = ModuloBase.g_VetModulos[i];

                // Restore the relay's taLigado to true before the green restart that precedes the
                // breaker test.
                if (tempModulo.Modulo == ModuloEnum.RELE_TERMICO) {
                    tempModulo.taLigado = true;
                    Win.g_res.levelMain.validaManager.Validar();
                }
            }

            for (i = 0; i < ModuloBase.g_VetModulos.Count; i++) {
                ModuloBase tempModulo = ModuloBase.g_VetModulos[i];

                if (tempModulo.Modulo == ModuloEnum.SINALEIROS_BOTOES) {
                    ((ModuloSinaleirosBotoes)tempModulo).botaoVerdePress = true;
                    Win.g_res.levelMain.validaManager.Validar();
                    ((ModuloSinaleirosBotoes)tempModulo).botaoVerdePress = false;
                    Win.g_res.levelMain.validaManager.Validar();
                }
            }

            for (i = 0; i < ModuloBase.g_VetModulos.Count; i++) {
                ModuloBase tempModulo = ModuloBase.g_VetModulos[i];

                if (tempModulo.Modulo == ModuloEnum.DISJUNTOR_TRIPOLAR) {
                    tempModulo.taLigado = false;
                    Win.g_res.levelMain.validaManager.Validar();
                }
            }

            for (i = 0; i < ModuloBase.g_VetModulos.Count; i++) {
                ModuloBase tempModulo = ModuloBase.g_VetModulos[i];

                if (tempModulo.Modulo == ModuloEnum.MOTOR_TRIFASICO6) {
                    if (!tempModulo.Erro.Contains(ErroEnum.DESENERGIZADO)) {
                        disjuntorEnergizado = false;
                    }
                }
            }

            // Close the breaker again so it ends with taLigado true, as it was set at the start of
            // the simulation.
            for (i = 0; i < ModuloBase.g_VetModulos.Count; i++) {
                ModuloBase tempModulo = ModuloBase.g_VetModulos[i];

                if (tempModulo.Modulo == ModuloEnum.DISJUNTOR_TRIPOLAR) {
                    tempModulo.taLigado = true;
                    Win.g_res.levelMain.validaManager.Validar();
                }
            }
        }

        // The final verdict also requires sentidoInvertido. The provisional pass above did not
        // check it, and any flag cleared during the safety tests revokes the pass.
        if (!disjuntorEnergizado || !botaoEmergenciaEnergizado || !motorAcionado || !releEnergizado || !contatoresEnergizados || !motorEnergizado || !motorEnergizadoReverso || !sentidoInvertido) {
            // Within this constructor, only this line clears g_sistemaEnergizadoCorreto, and it
            // never sets it, so a layout that failed the provisional pass stays false.
            CorrecaoManager.g_sistemaEnergizadoCorreto = false;
        }

        // The report receives only motorEnergizado, whether the motor started at all. The other
        // results are passed through the CorrecaoManager static flags.
        CorrecaoManager.EscreveRelatorio(motorEnergizado);
    }
}
