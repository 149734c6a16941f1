#pragma warning disable 169
#pragma warning disable 109
/// <summary>
/// Grades a reversing three-phase motor panel entirely inside the constructor. Constructing it
/// writes the CorrecaoManager flags, toggles module states on the shared ModuloBase.g_VetModulos
/// list, and ends by writing the report. Every Erro read below depends on the Validar call that
/// precedes it, so the order of state change, then Validar, then read must be kept.
/// </summary>
public class Ckt3 {
    public Ckt3() {
        int i;
        int j;
        int l;

        int va_botaoVerdeOn = 0;
        int va_botaoEmergenciaOn = 0;
        int va_contatorOn = 0;
        int va_disjuntorOn = 0;
        int va_releTermicoOn = 0;

        bool _ttbv = true;
        bool _ttbl = true;
        bool _ttcm = true;
        bool _ttdj = true;
        bool _ttrt = true;

        bool p58 = false;
        bool p254 = false;
        bool p5 = false;
        bool p128 = false;
        bool p260 = false;
        bool p259 = false;
        bool sat5 = false;
        bool sat177 = false;
        bool motorFasesTrocadasReverso = false;
        ModuloContator moduloContatorDesenergizadoOn = null;
        ModuloContator moduloContatorLigado = null;

        bool todasPecasConectadasCorretas1 = false;
        bool todasPecasConectadasCorretas2 = false;
        bool todasPecasConectadasCorretas3 = false;
        bool todasPecasConectadasCorretas4 = false;
        bool todasPecasConectadasCorretas5 = false;
        bool todasPecasConectadasCorretas6 = false;
        bool todasPecasConectadasCorretas7 = false;

        int qtdFiosSaida;

        bool motorFasesTrocadasFalse = false;

        bool motorFasesTrocadosTrue = false;

        // First pass: count each module type placed. Types outside these five are not counted
        // here.
        for (i = 0; i < ModuloBase.g_VetModulos.Count; i++) {
            ModuloBase tempModulo = ModuloBase.g_VetModulos[i];

            if (tempModulo.Modulo == ModuloEnum.SINALEIROS_BOTOES) {
                va_botaoVerdeOn++;
            } else if (tempModulo.Modulo == ModuloEnum.BOTAO_EMERGENCIA) {
                va_botaoEmergenciaOn++;
            } else if (tempModulo.Modulo == ModuloEnum.CONTATOR) {
                va_contatorOn++;
            } else if (tempModulo.Modulo == ModuloEnum.DISJUNTOR_TRIPOLAR) {
                va_disjuntorOn++;
            } else if (tempModulo.Modulo == ModuloEnum.RELE_TERMICO) {
                va_releTermicoOn++;
            }
        }
        // Two button modules and two contactors are required, and one of each other part. A
        // missing part clears its _tt flag.
        if (va_botaoVerdeOn < 2) {
            _ttbv = false;
        }
        if (va_botaoEmergenciaOn == 0) {
            _ttbl = false;
        }
        if (va_contatorOn < 2) {
            _ttcm = false;
        }
        if (va_disjuntorOn == 0) {
            _ttdj = false;
        }
        if (va_releTermicoOn == 0) {
            _ttrt = false;
        }
        // Extra parts only raise g_pecasAmais. They do not clear g_qtdPecasCorreta, so a layout
        // with three contactors can still pass the quantity check.
        if (va_botaoVerdeOn > 2 || va_botaoEmergenciaOn > 1 || va_contatorOn > 2 || va_disjuntorOn > 1 || va_releTermicoOn > 1) {
            CorrecaoManager.g_pecasAmais = true;
        }

        if (_ttbv && _ttbl && _ttcm && _ttdj && _ttrt) {
            CorrecaoManager.g_qtdPecasCorreta = true;
        }

        // Second pass: for each module, count the wires whose other end goes to an expected module
        // type on an expected terminal index j. A wire counts once per terminal list it sits in,
        // so a range of counts is accepted rather than an exact number.
        for (i = 0; i < ModuloBase.g_VetModulos.Count; i++) {
            ModuloBase tempModulo = ModuloBase.g_VetModulos[i];

            if (tempModulo.Modulo == ModuloEnum.ALIMENTACAO) {
                qtdFiosSaida = 0;
                for (j = 0; j < tempModulo.vetFios.Length; j++) {
                    for (l = 0; l < tempModulo.vetFios[j].Count; l++) {
                        // Each non-null wire is read as having exactly two ends, vetModulo[0] and
                        // vetModulo[1], and both ends must be non-null. Only the first matching
                        // branch of the else-if chain counts, so a wire joining two listed types
                        // is checked against the earlier branch only.
                        Fio tempFio = tempModulo.vetFios[j][l];

                        if (tempFio != null) {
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
                                if (j == 11 || j == 13 || j == 15 ||
                                    j == 17 || j == 19) {
                                    qtdFiosSaida++;
                                }
                            }
                        }
                    }
                }

                // The supply counts as correct with 6 to 9 matching wires. For example, three
                // phase wires to the breaker seen at terminals 0 to 5, plus neutral and control
                // wires, fall in that range. This flag, like flags 2, 3, 5 and 7, is only ever set
                // true, so a single matching module of that type is enough.
                if (qtdFiosSaida != 0 && qtdFiosSaida >= 6 && qtdFiosSaida <= 9) {
                    todasPecasConectadasCorretas1 = true;
                }

            } else if (tempModulo.Modulo == ModuloEnum.DISJUNTOR_TRIPOLAR) {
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

                // The breaker accepts 6 to 9 counted wires. Its supply-side terminals are even and
                // its contactor-side terminals are odd.
                if (qtdFiosSaida != 0 && qtdFiosSaida >= 6 && qtdFiosSaida <= 9) {
                    todasPecasConectadasCorretas2 = true;
                }
            } else if (tempModulo.Modulo == ModuloEnum.CONTATOR) {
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
                                if (j == 4 || j == 5 || j == 6 || j == 7 || j == 8 || j == 9 || j == 10 || j == 11 || j == 12 || j == 13 || j == 14 || j == 15) {
                                    qtdFiosSaida++;
                                }
                            }
                        }
                    }
                }

                // This flag and flag 6 are reassigned on every matching module, so only the last
                // contactor and the last button module in the list decide the result. The range 11
                // to 38 is wide because both contactors share the power and interlock wiring.
                if (qtdFiosSaida != 0 && qtdFiosSaida >= 11 && qtdFiosSaida <= 38) {
                    todasPecasConectadasCorretas4 = true;
                } else {
                    todasPecasConectadasCorretas4 = false;
                }
            } else if (tempModulo.Modulo == ModuloEnum.RELE_TERMICO) {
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
                // The thermal relay needs 8 to 11 counted wires: its power inputs from the
                // contactors, its outputs to the motor, and its contact wired between the supply
                // and the emergency button.
                if (qtdFiosSaida != 0 && qtdFiosSaida >= 8 && qtdFiosSaida <= 11) {
                    todasPecasConectadasCorretas3 = true;
                }
            } else if (tempModulo.Modulo == ModuloEnum.SINALEIROS_BOTOES) {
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

                if (qtdFiosSaida != 0 && qtdFiosSaida >= 2 && qtdFiosSaida <= 9) {
                    todasPecasConectadasCorretas6 = true;
                } else {
                    todasPecasConectadasCorretas6 = false;
                }
            } else if (tempModulo.Modulo == ModuloEnum.BOTAO_EMERGENCIA) {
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

                // The emergency button must have exactly two counted wires: one to the thermal
                // relay on terminal 2 and one to the buttons on terminal 3.
                if (qtdFiosSaida == 2) {
                    todasPecasConectadasCorretas7 = true;
                }
            } else if (tempModulo.Modulo == ModuloEnum.MOTOR_TRIFASICO6) {
                qtdFiosSaida = 0;
                for (j = 0; j < tempModulo.vetFios.Length; j++) {
                    for (l = 0; l < tempModulo.vetFios[j].Count; l++) {
                        Fio tempFio = tempModulo.vetFios[j][l];

                        if (tempFio != null) {
                            // Any wire to the thermal relay counts unless it is on terminal 6,
                            // which is reserved for the supply.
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

                // 8 to 10 counted motor wires pass. This is the one check with strict bounds.
                if (qtdFiosSaida > 7 && qtdFiosSaida < 11) {
                    todasPecasConectadasCorretas5 = true;
                }
            }
        }

        // All seven per-module wiring flags must hold for the wiring to be marked correct.
        if (todasPecasConectadasCorretas1 && todasPecasConectadasCorretas2 && todasPecasConectadasCorretas4 &&
            todasPecasConectadasCorretas3 && todasPecasConectadasCorretas5 && todasPecasConectadasCorretas7 && todasPecasConectadasCorretas6) {
            CorrecaoManager.g_todasPecasConectadasCorretas = true;
        }

        // Third stage: live simulation. Power on the supply and the breaker, and leave the
        // emergency button unlatched (taLigado false). Later, setting it to true is the state that
        // must cut the motor.
        for (i = 0; i < ModuloBase.g_VetModulos.Count; i++) {
            ModuloBase tempModulo = ModuloBase.g_VetModulos[i];

            if (tempModulo.Modulo == ModuloEnum.ALIMENTACAO) {
                tempModulo.taLigado = true;
                Win.g_res.levelMain.validaManager.Validar();
            } else if (tempModulo.Modulo == ModuloEnum.DISJUNTOR_TRIPOLAR) {
                tempModulo.taLigado = true;
                Win.g_res.levelMain.validaManager.Validar();

                if (!tempModulo.Erro.Contains(ErroEnum.DESENERGIZADO)) {
                    p128 = true;
                }
            } else if (tempModulo.Modulo == ModuloEnum.BOTAO_EMERGENCIA) {
                tempModulo.taLigado = false;
                Win.g_res.levelMain.validaManager.Validar();

                if (!tempModulo.Erro.Contains(ErroEnum.DESENERGIZADO)) {
                    p254 = true;
                }
            }
        }

        // Press and release the green button, then the red one, on each button module. Stop at the
        // first press that leaves the motor energized, and record that motor's phase order as the
        // first direction.
        p58 = false;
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
                            p58 = true;
                            motorFasesTrocadasFalse = ((ModuloMotorTrifasico6)tempModulo2).FasesTrocadas;
                        }
                        // Only the first motor in the list is inspected.
                        break;
                    }
                }

                if (p58) {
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
                            p58 = true;
                            motorFasesTrocadasFalse = ((ModuloMotorTrifasico6)tempModulo2).FasesTrocadas;
                        }
                        break;
                    }
                }

                if (p58) {
                    break;
                }
            }
        }

        // With the motor running in its first direction, remember the contactor that is energized.
        // sat5 requires the thermal relay to be energized at this point.
        for (i = 0; i < ModuloBase.g_VetModulos.Count; i++) {
            ModuloBase tempModulo = ModuloBase.g_VetModulos[i];

            if (tempModulo.Modulo == ModuloEnum.CONTATOR) {
                if (!tempModulo.Erro.Contains(ErroEnum.DESENERGIZADO)) {
                    moduloContatorDesenergizadoOn = (ModuloContator)tempModulo;
                }
            } else if (tempModulo.Modulo == ModuloEnum.RELE_TERMICO) {
                if (!tempModulo.Erro.Contains(ErroEnum.DESENERGIZADO)) {
                    sat5 = true;
                }
            }
        }

        Win.g_res.levelMain.validaManager.Validar();

        // The breaker and the emergency button must also still be energized with the motor
        // running. These checks only ever set their flags true here.
        for (i = 0; i < ModuloBase.g_VetModulos.Count; i++) {
            ModuloBase tempModulo = ModuloBase.g_VetModulos[i];

            if (tempModulo.Modulo == ModuloEnum.DISJUNTOR_TRIPOLAR) {
                if (!tempModulo.Erro.Contains(ErroEnum.DESENERGIZADO)) {
                    p128 = true;
                }
            } else if (tempModulo.Modulo == ModuloEnum.BOTAO_EMERGENCIA) {
                if (!tempModulo.Erro.Contains(ErroEnum.DESENERGIZADO)) {
                    p254 = true;
                }
            }
        }

        Win.g_res.levelMain.validaManager.Validar();

        // p5 records that the motor runs after the first start, along with its phase order for the
        // direction comparison at the end.
        for (i = 0; i < ModuloBase.g_VetModulos.Count; i++) {
            ModuloBase tempModulo = ModuloBase.g_VetModulos[i];
            if (tempModulo.Modulo == ModuloEnum.MOTOR_TRIFASICO6) {
                if (!tempModulo.Erro.Contains(ErroEnum.DESENERGIZADO)) {
                    p5 = true;
                    motorFasesTrocadosTrue = ((ModuloMotorTrifasico6)tempModulo).FasesTrocadas;
                }
            }
        }

        for (i = 0; i < ModuloBase.g_VetModulos.Count; i++) {
            ModuloBase tempModulo = ModuloBase.g_VetModulos[i];

            // Cycle the supply off and on to stop the motor before trying to start it in the other
            // direction. Without this the first contactor would stay sealed in.
            if (tempModulo.Modulo == ModuloEnum.ALIMENTACAO) {
                tempModulo.taLigado = false;
                Win.g_res.levelMain.validaManager.Validar();
                tempModulo.taLigado = true;
                Win.g_res.levelMain.validaManager.Validar();
                break;
            }
        }

        // Second start attempt. It succeeds only when the motor runs with a phase order different
        // from the first run. A start in the same direction cycles the supply again so that the
        // next button can be tried from rest.
        p58 = false;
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
                            if (motorFasesTrocadasFalse != ((ModuloMotorTrifasico6)tempModulo2).FasesTrocadas) {
                                p58 = true;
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

                if (p58) {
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
                            if (motorFasesTrocadasFalse != ((ModuloMotorTrifasico6)tempModulo2).FasesTrocadas) {
                                p58 = true;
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

                if (p58) {
                    break;
                }
            }
        }

        // The second direction must energize a contactor other than the one remembered from the
        // first run. If the thermal relay drops out now, sat5 is cleared.
        for (i = 0; i < ModuloBase.g_VetModulos.Count; i++) {
            ModuloBase tempModulo = ModuloBase.g_VetModulos[i];

            if (tempModulo.Modulo == ModuloEnum.CONTATOR) {
                if (!tempModulo.Erro.Contains(ErroEnum.DESENERGIZADO) && (moduloContatorDesenergizadoOn != tempModulo)) {
                    moduloContatorLigado = (ModuloContator)tempModulo;
                }
            } else if (tempModulo.Modulo == ModuloEnum.RELE_TERMICO) {
                if (tempModulo.Erro.Contains(ErroEnum.DESENERGIZADO)) {
                    sat5 = false;
                }
            }
        }

        // p260 means each direction has used its own contactor.
        if (moduloContatorDesenergizadoOn != null && moduloContatorLigado != null) {
            p260 = true;
        }

        Win.g_res.levelMain.validaManager.Validar();

        // A dead breaker or emergency button during the second run clears flags that were set
        // during the first run.
        for (i = 0; i < ModuloBase.g_VetModulos.Count; i++) {
            ModuloBase tempModulo = ModuloBase.g_VetModulos[i];

            if (tempModulo.Modulo == ModuloEnum.DISJUNTOR_TRIPOLAR) {
                if (tempModulo.Erro.Contains(ErroEnum.DESENERGIZADO)) {
                    p128 = false;
                }
            } else if (tempModulo.Modulo == ModuloEnum.BOTAO_EMERGENCIA) {
                if (tempModulo.Erro.Contains(ErroEnum.DESENERGIZADO)) {
                    p254 = false;
                }
            }
        }

        Win.g_res.levelMain.validaManager.Validar();

        // p259 records that the motor runs after the second start, and its phase order.
        for (i = 0; i < ModuloBase.g_VetModulos.Count; i++) {
            ModuloBase tempModulo = ModuloBase.g_VetModulos[i];
            if (tempModulo.Modulo == ModuloEnum.MOTOR_TRIFASICO6) {
                if (!tempModulo.Erro.Contains(ErroEnum.DESENERGIZADO)) {
                    p259 = true;
                    motorFasesTrocadasReverso = ((ModuloMotorTrifasico6)tempModulo).FasesTrocadas;
                }
            }
        }

        // sat177 is set when the phase order from the p5 reading differs from the one from the
        // p259 reading, so that the two runs turned the motor in opposite directions.
        if (motorFasesTrocadosTrue && !motorFasesTrocadasReverso || !motorFasesTrocadosTrue && motorFasesTrocadasReverso) {
            sat177 = true;
        }

        // A provisional pass is needed before the safety tests run. The final verdict is decided
        // again below.
        if (p128 && p254 && p58 && sat5 && p260 && p5 && p259) {
            CorrecaoManager.g_sistemaEnergizadoCorreto = true;
        }


        // Safety tests. Each fault action below must leave the motor and the contactors
        // de-energized. If anything stays live, the matching flag is cleared.
        if (CorrecaoManager.g_sistemaEnergizadoCorreto) {
            for (i = 0; i < ModuloBase.g_VetModulos.Count; i++) {
                ModuloBase tempModulo = ModuloBase.g_VetModulos[i];

                // Latch the emergency button. The motor, the contactors and the green pilot light
                // must all go dark.
                if (tempModulo.Modulo == ModuloEnum.BOTAO_EMERGENCIA) {
                    tempModulo.taLigado = true;
                    Win.g_res.levelMain.validaManager.Validar();

                }
            }

            for (i = 0; i < ModuloBase.g_VetModulos.Count; i++) {
                ModuloBase tempModulo = ModuloBase.g_VetModulos[i];

                if (tempModulo.Modulo == ModuloEnum.MOTOR_TRIFASICO6) {
                    if (!tempModulo.Erro.Contains(ErroEnum.DESENERGIZADO)) {
                        p5 = false;
                    }
                } else if (tempModulo.Modulo == ModuloEnum.CONTATOR) {
                    if (!tempModulo.Erro.Contains(ErroEnum.DESENERGIZADO)) {
                        p260 = false;
                    }
                } else if (tempModulo.Modulo == ModuloEnum.SINALEIROS_BOTOES) {
                    if (((ModuloSinaleirosBotoes)tempModulo).sinaleiroVerdeOn) {
                        p254 = false;
                    }
                }
            }

            // Release the emergency button, then restart with green and stop with red. The red
            // button must de-energize the motor.
            for (i = 0; i < ModuloBase.g_VetModulos.Count; i++) {
                ModuloBase tempModulo = ModuloBase.g_VetModulos[i];

                if (tempModulo.Modulo == ModuloEnum.BOTAO_EMERGENCIA) {
                    tempModulo.taLigado = false;
                    Win.g_res.levelMain.validaManager.Validar();

                }
            }

            p58 = false;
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
                                p58 = true;
                            }
                            break;
                        }
                    }

                    if (p58) {
                        break;
                    }
                }
            }

            // After the red stop, neither the motor nor any contactor may remain energized.
            for (i = 0; i < ModuloBase.g_VetModulos.Count; i++) {
                ModuloBase tempModulo = ModuloBase.g_VetModulos[i];

                if (tempModulo.Modulo == ModuloEnum.MOTOR_TRIFASICO6) {
                    if (!tempModulo.Erro.Contains(ErroEnum.DESENERGIZADO)) {
                        p5 = false;
                    }
                } else if (tempModulo.Modulo == ModuloEnum.CONTATOR) {
                    if (!tempModulo.Erro.Contains(ErroEnum.DESENERGIZADO)) {
                        p260 = false;
                    }
                }
            }

            // Restart, then trip the thermal relay (taLigado false). The motor and the contactors
            // must drop, otherwise sat5 is cleared.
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
                        sat5 = false;
                    }
                } else if (tempModulo.Modulo == ModuloEnum.CONTATOR) {
                    if (!tempModulo.Erro.Contains(ErroEnum.DESENERGIZADO)) {
                        sat5 = false;
                    }
                }
            }

            // Reset the relay and restart, then open the breaker. A motor still energized with the
            // breaker open clears p128.
            for (i = 0; i < ModuloBase.g_VetModulos.Count; i++) {
                ModuloBase tempModulo = ModuloBase.g_VetModulos[i];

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
                        p128 = false;
                    }
                }
            }

            // Close the breaker again after the test, so the panel is left with the breaker on.
            for (i = 0; i < ModuloBase.g_VetModulos.Count; i++) {
                ModuloBase tempModulo = ModuloBase.g_VetModulos[i];

                if (tempModulo.Modulo == ModuloEnum.DISJUNTOR_TRIPOLAR) {
                    tempModulo.taLigado = true;
                    Win.g_res.levelMain.validaManager.Validar();
                }
            }
        }

        // The final verdict also requires sat177. The provisional pass above did not check it, and
        // any flag cleared during the safety tests revokes the pass.
        if (!p128 || !p254 || !p58 || !sat5 || !p260 || !p5 || !p259 || !sat177) {
            CorrecaoManager.g_sistemaEnergizadoCorreto = false;
        }

        // The report receives only p5, whether the motor started at all. The other results are
        // passed through the CorrecaoManager static flags.
        CorrecaoManager.EscreveRelatorio(p5);
    }
}
