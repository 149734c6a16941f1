/*
 * Grades a circuit built from the modules in ModuloBase.g_VetModulos and records the outcome in
 * static flags on CorrecaoManager, all from one constructor. It makes three passes over the same
 * shared list: it counts module types, it counts each module's wires by slot index and by the type
 * at the other end, and it simulates operation. The simulation toggles switches and buttons and
 * calls validaManager.Validar() after each change, then reads which modules lack the DESENERGIZADO
 * error. Each Validar() call sees the states left by the earlier steps, so the order of steps
 * matters.
 */
using System;
using UnityEngine;

/// <summary>
/// Ckt6 has no members besides its constructor. Constructing one runs the whole grading once
/// against the current module list, and the results are read from CorrecaoManager, not from the
/// object.
/// </summary>
public class Ckt6
{
    /// <summary>
    /// Every local below lives only for this one run. The presence flags start true and are cleared
    /// by the count checks. The connection and energization flags start false and are set by the
    /// later passes.
    /// </summary>
    public Ckt6()
    {
        int j;
        int k;
        int l;
        // There is one counter per graded module type, filled by the first loop. The supply, the
        // motor and the autotransformer are not counted in this constructor, so their presence is
        // judged only through the wire check and the simulation.
        int qtdSinaleiros = 0;
        int qtdBotaoEmergencia = 0;
        int qtdContatores = 0;
        int qtdDisjuntores = 0;
        int qtdReleTermico = 0;
        int qtdTemporizador = 0;
        int qtdReleFaltaFase = 0;
        bool temSinaleiros = true;
        bool temBotaoEmergencia = true;
        bool temContatores = true;
        bool temDisjuntor = true;
        bool temReleTermico = true;
        bool temReleFaltaFase = true;
        bool temTemporizador = true;
        bool botaoEmergenciaEnergizado = false;
        bool contatorEnergizado = false;
        bool disjuntorEnergizado = false;
        bool motorEnergizado = false;
        bool releTermicoEnergizado = false;
        bool motorEnergizadoTemporizador = false;
        bool releFaltaFaseEnergizado = false;
        bool temporizadorEnergizado = false;
        bool motorAcionado = false;
        bool sentidoDireto = false;
        bool autoTransformadorConectado = false;
        // This is the button panel that the green-then-red sequence in the fault tests presses. It
        // is filled only when the second start test succeeds.
        ModuloSinaleirosBotoes moduloSinaleirosBotoes = null;
        // primeiroContatorLigado keeps the first energized contactor found in list order.
        // segundoContatorLigado is overwritten by each later one, so with three energized
        // contactors it holds the last of them.
        ModuloContator primeiroContatorLigado = null;
        ModuloContator segundoContatorLigado = null;
        // There is one connection flag per module type, set by the wire check. Most are only ever
        // set to true, so one passing module of a type is enough. contatorConectado and
        // sinaleirosConectados can also be set back to false.
        bool alimentacaoConectada = false;
        bool disjuntorConectado = false;
        bool contatorConectado = false;
        bool releFaltaFaseConectado = false;
        bool releTermicoConectado = false;
        bool botaoEmergenciaConectado = false;
        bool sinaleirosConectados = false;
        bool motorConectado = false;
        // This counter is reset to 0 at the start of each module's wire count and reused for every
        // module in the list.
        int qtdConexoes = 0;
        // The first pass tallies modules by their Modulo value. A type not named in this chain
        // falls through without being counted.
        for (j = 0; j < ModuloBase.g_VetModulos.Count; j++)
        {
            ModuloBase moduloBase = ModuloBase.g_VetModulos[j];
            if (moduloBase.Modulo == ModuloEnum.SINALEIROS_BOTOES)
            {
                qtdSinaleiros++;
            }
            else if (moduloBase.Modulo == ModuloEnum.BOTAO_EMERGENCIA)
            {
                qtdBotaoEmergencia++;
            }
            else if (moduloBase.Modulo == ModuloEnum.CONTATOR)
            {
                qtdContatores++;
            }
            else if (moduloBase.Modulo == ModuloEnum.DISJUNTOR_TRIPOLAR)
            {
                qtdDisjuntores++;
            }
            else if (moduloBase.Modulo == ModuloEnum.RELE_TERMICO)
            {
                qtdReleTermico++;
            }
            else if (moduloBase.Modulo == ModuloEnum.TEMPORIZADOR_ONDELAY)
            {
                qtdTemporizador++;
            }
            else if (moduloBase.Modulo == ModuloEnum.RELE_FALTA_FASE)
            {
                qtdReleFaltaFase++;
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
        // Contactors need at least three. Two contactors clear temContatores. Four pass this check
        // but set g_pecasAmais below.
        if (qtdContatores < 3)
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
        if (qtdReleFaltaFase == 0)
        {
            temReleFaltaFase = false;
        }
        // The extra-pieces flag is independent of the presence check. More than one of any
        // single-module type, or more than three contactors, sets it. A board with four contactors
        // and one of everything else therefore ends with both g_pecasAmais and g_qtdPecasCorreta
        // true. This constructor never sets either back to false.
        if (qtdSinaleiros > 1 || qtdBotaoEmergencia > 1 || qtdContatores > 3 || qtdDisjuntores > 1 || qtdReleTermico > 1 || qtdTemporizador > 1 || qtdReleFaltaFase > 1)
        {
            CorrecaoManager.g_pecasAmais = true;
        }
        // The count is correct only if every graded type is present. temReleFaltaFase tracks the
        // phase-loss relay and temTemporizador the on-delay timer.
        if (temSinaleiros && temBotaoEmergencia && temContatores && temDisjuntor && temReleTermico && temTemporizador && temReleFaltaFase)
        {
            CorrecaoManager.g_qtdPecasCorreta = true;
        }

        // Valida fios
        for (j = 0; j < ModuloBase.g_VetModulos.Count; j++)
        {
            ModuloBase moduloBase2 = ModuloBase.g_VetModulos[j];
            if (moduloBase2.Modulo == ModuloEnum.ALIMENTACAO)
            {
                qtdConexoes = 0;
                for (k = 0; k < moduloBase2.vetFios.Length; k++)
                {
                    for (l = 0; l < moduloBase2.vetFios[k].Count; l++)
                    {
                        Fio fio = moduloBase2.vetFios[k][l];
                        // Empty slots in a terminal's wire list are skipped, so they never count
                        // toward qtdConexoes.
                        if (fio != null)
                        {
                            // Both vetModulo entries are tested because either end may be the
                            // other module. The chain is ordered, so each wire is judged only by
                            // the first type it matches.
                            if (fio.vetModulo[0].Modulo == ModuloEnum.DISJUNTOR_TRIPOLAR || fio.vetModulo[1].Modulo == ModuloEnum.DISJUNTOR_TRIPOLAR)
                            {
                                if (k == 0 || k == 1 || k == 2 || k == 3 || k == 4 || k == 5)
                                {
                                    qtdConexoes++;
                                }
                            }
                            else if (fio.vetModulo[0].Modulo == ModuloEnum.RELE_FALTA_FASE || fio.vetModulo[1].Modulo == ModuloEnum.RELE_FALTA_FASE)
                            {
                                // Phase-loss relay wires count on supply slots 0 to 5, like
                                // breaker wires, and also on the even slots 10 to 18.
                                if (k == 0 || k == 1 || k == 2 || k == 3 || k == 4 || k == 5 || k == 10 || k == 12 || k == 14 || k == 16 || k == 18)
                                {
                                    qtdConexoes++;
                                }
                            }
                            else if (fio.vetModulo[0].Modulo == ModuloEnum.MOTOR_TRIFASICO6 || fio.vetModulo[1].Modulo == ModuloEnum.MOTOR_TRIFASICO6)
                            {
                                if (k == 8 || k == 9)
                                {
                                    qtdConexoes++;
                                }
                            }
                            else if (fio.vetModulo[0].Modulo == ModuloEnum.CONTATOR || fio.vetModulo[1].Modulo == ModuloEnum.CONTATOR)
                            {
                                // Contactor, button panel and star-delta timer wires share slots
                                // 11, 13, 15, 17 and 19. The count therefore cannot tell which of
                                // these types sits on a given slot.
                                if (k == 11 || k == 13 || k == 15 || k == 17 || k == 19)
                                {
                                    qtdConexoes++;
                                }
                            }
                            else if (fio.vetModulo[0].Modulo == ModuloEnum.SINALEIROS_BOTOES || fio.vetModulo[1].Modulo == ModuloEnum.SINALEIROS_BOTOES)
                            {
                                if (k == 11 || k == 13 || k == 15 || k == 17 || k == 19)
                                {
                                    qtdConexoes++;
                                }
                            }
                            else if (fio.vetModulo[0].Modulo == ModuloEnum.TEMPORIZADOR_ESTRELA_TRIANGULO || fio.vetModulo[1].Modulo == ModuloEnum.TEMPORIZADOR_ESTRELA_TRIANGULO)
                            {
                                if (k == 11 || k == 13 || k == 15 || k == 17 || k == 19)
                                {
                                    qtdConexoes++;
                                }
                            }
                        }
                    }
                }
                // The supply passes with 9 to 15 counted wires. Six breaker wires on slots 0 to 5,
                // two motor wires on 8 and 9 and one contactor wire on slot 11 give 9, which
                // passes. Dropping the contactor wire gives 8, which fails.
                if (qtdConexoes != 0 && qtdConexoes >= 9 && qtdConexoes <= 15)
                {
                    // Once any supply module passes, alimentacaoConectada stays true, because
                    // nothing below clears it.
                    alimentacaoConectada = true;
                }
            }
            else if (moduloBase2.Modulo == ModuloEnum.DISJUNTOR_TRIPOLAR)
            {
                qtdConexoes = 0;
                for (k = 0; k < moduloBase2.vetFios.Length; k++)
                {
                    for (l = 0; l < moduloBase2.vetFios[k].Count; l++)
                    {
                        Fio fio2 = moduloBase2.vetFios[k][l];
                        if (fio2 != null)
                        {
                            // Supply and phase-loss relay wires count on the breaker's even slots
                            // 0, 2 and 4. Contactor wires count on the odd slots 1, 3 and 5.
                            if (fio2.vetModulo[0].Modulo == ModuloEnum.ALIMENTACAO || fio2.vetModulo[1].Modulo == ModuloEnum.ALIMENTACAO)
                            {
                                if (k == 0 || k == 2 || k == 4)
                                {
                                    qtdConexoes++;
                                }
                            }
                            else if (fio2.vetModulo[0].Modulo == ModuloEnum.RELE_FALTA_FASE || fio2.vetModulo[1].Modulo == ModuloEnum.RELE_FALTA_FASE)
                            {
                                if (k == 0 || k == 2 || k == 4)
                                {
                                    qtdConexoes++;
                                }
                            }
                            else if (fio2.vetModulo[0].Modulo == ModuloEnum.CONTATOR || fio2.vetModulo[1].Modulo == ModuloEnum.CONTATOR)
                            {
                                if (k == 1 || k == 3 || k == 5)
                                {
                                    qtdConexoes++;
                                }
                            }
                        }
                    }
                }
                // The breaker passes with 6 to 9 counted wires. For example, three wires from the
                // supply plus three to a contactor give 6.
                if (qtdConexoes != 0 && qtdConexoes >= 6 && qtdConexoes <= 9)
                {
                    disjuntorConectado = true;
                }
            }
            else if (moduloBase2.Modulo == ModuloEnum.CONTATOR)
            {
                qtdConexoes = 0;
                for (k = 0; k < moduloBase2.vetFios.Length; k++)
                {
                    for (l = 0; l < moduloBase2.vetFios[k].Count; l++)
                    {
                        Fio fio3 = moduloBase2.vetFios[k][l];
                        if (fio3 != null)
                        {
                            // On a contactor, breaker wires count on slots 10, 12 and 14. Thermal
                            // relay and autotransformer wires share slots 11, 13 and 15. Three
                            // breaker wires and three thermal relay wires give 6, inside the 4 to
                            // 20 range checked below.
                            if (fio3.vetModulo[0].Modulo == ModuloEnum.DISJUNTOR_TRIPOLAR || fio3.vetModulo[1].Modulo == ModuloEnum.DISJUNTOR_TRIPOLAR)
                            {
                                if (k == 10 || k == 12 || k == 14)
                                {
                                    qtdConexoes++;
                                }
                            }
                            else if (fio3.vetModulo[0].Modulo == ModuloEnum.RELE_TERMICO || fio3.vetModulo[1].Modulo == ModuloEnum.RELE_TERMICO)
                            {
                                if (k == 11 || k == 13 || k == 15)
                                {
                                    qtdConexoes++;
                                }
                            }
                            else if (fio3.vetModulo[0].Modulo == ModuloEnum.ALIMENTACAO || fio3.vetModulo[1].Modulo == ModuloEnum.ALIMENTACAO)
                            {
                                if (k == 9)
                                {
                                    qtdConexoes++;
                                }
                            }
                            else if (fio3.vetModulo[0].Modulo == ModuloEnum.SINALEIROS_BOTOES || fio3.vetModulo[1].Modulo == ModuloEnum.SINALEIROS_BOTOES)
                            {
                                // Panel wires count on slots 4, 8 and 9, and timer wires on 2, 5,
                                // 6 and 9. Slot 9 also accepts a supply wire, so one slot can
                                // gather counts from three types.
                                if (k == 4 || k == 8 || k == 9)
                                {
                                    qtdConexoes++;
                                }
                            }
                            else if (fio3.vetModulo[0].Modulo == ModuloEnum.TEMPORIZADOR_ONDELAY || fio3.vetModulo[1].Modulo == ModuloEnum.TEMPORIZADOR_ONDELAY)
                            {
                                if (k == 2 || k == 5 || k == 6 || k == 9)
                                {
                                    qtdConexoes++;
                                }
                            }
                            else if (fio3.vetModulo[0].Modulo == ModuloEnum.AUTOTRANSFORMADOR || fio3.vetModulo[1].Modulo == ModuloEnum.AUTOTRANSFORMADOR)
                            {
                                if (k == 11 || k == 13 || k == 15)
                                {
                                    qtdConexoes++;
                                }
                            }
                            else if ((fio3.vetModulo[0] != moduloBase2 && fio3.vetModulo[0].Modulo == ModuloEnum.CONTATOR) || (fio3.vetModulo[1] != moduloBase2 && fio3.vetModulo[1].Modulo == ModuloEnum.CONTATOR))
                            {
                                if (k == 2 || k == 3 || k == 4 || k == 5 || k == 7 || k == 8 || k == 10 || k == 11 || k == 12 || k == 13 || k == 14 || k == 15)
                                {
                                    qtdConexoes++;
                                }
                            }
                        }
                    }
                }
                // A contactor passes with 4 to 20 counted wires. Unlike the other types, the else
                // branch clears the flag. As a result, contatorConectado ends up reflecting only
                // the last contactor in the list.
                if (qtdConexoes != 0 && qtdConexoes >= 4 && qtdConexoes <= 20)
                {
                    contatorConectado = true;
                }
                else
                {
                    contatorConectado = false;
                }
            }
            else if (moduloBase2.Modulo == ModuloEnum.RELE_FALTA_FASE)
            {
                qtdConexoes = 0;
                for (k = 0; k < moduloBase2.vetFios.Length; k++)
                {
                    for (l = 0; l < moduloBase2.vetFios[k].Count; l++)
                    {
                        Fio fio4 = moduloBase2.vetFios[k][l];
                        if (fio4 != null)
                        {
                            // Supply and breaker wires both count on slots 0 to 2, and slot 3
                            // counts only for the supply. Slot 5 counts only a thermal relay wire.
                            if (fio4.vetModulo[0].Modulo == ModuloEnum.ALIMENTACAO || fio4.vetModulo[1].Modulo == ModuloEnum.ALIMENTACAO)
                            {
                                if (k == 0 || k == 1 || k == 2 || k == 3)
                                {
                                    qtdConexoes++;
                                }
                            }
                            else if (fio4.vetModulo[0].Modulo == ModuloEnum.DISJUNTOR_TRIPOLAR || fio4.vetModulo[1].Modulo == ModuloEnum.DISJUNTOR_TRIPOLAR)
                            {
                                if (k == 0 || k == 1 || k == 2)
                                {
                                    qtdConexoes++;
                                }
                            }
                            else if (fio4.vetModulo[0].Modulo == ModuloEnum.RELE_TERMICO || fio4.vetModulo[1].Modulo == ModuloEnum.RELE_TERMICO)
                            {
                                if (k == 5)
                                {
                                    qtdConexoes++;
                                }
                            }
                        }
                    }
                }
                // The relay passes with 5 to 8. Four supply wires on slots 0 to 3 plus one thermal
                // relay wire on slot 5 give exactly 5.
                if (qtdConexoes != 0 && qtdConexoes >= 5 && qtdConexoes <= 8)
                {
                    releFaltaFaseConectado = true;
                }
            }
            else if (moduloBase2.Modulo == ModuloEnum.AUTOTRANSFORMADOR)
            {
                qtdConexoes = 0;
                for (k = 0; k < moduloBase2.vetFios.Length; k++)
                {
                    for (l = 0; l < moduloBase2.vetFios[k].Count; l++)
                    {
                        Fio fio5 = moduloBase2.vetFios[k][l];
                        if (fio5 != null)
                        {
                            if (fio5.vetModulo[0].Modulo == ModuloEnum.CONTATOR || fio5.vetModulo[1].Modulo == ModuloEnum.CONTATOR)
                            {
                                // Contactor wires count on three groups of three slots. Thermal
                                // relay wires share the middle group 7 to 9, but the contactor
                                // test runs first.
                                if (k == 0 || k == 1 || k == 2 || k == 7 || k == 8 || k == 9 || k == 13 || k == 14 || k == 15)
                                {
                                    qtdConexoes++;
                                }
                            }
                            else if (fio5.vetModulo[0].Modulo == ModuloEnum.RELE_TERMICO || fio5.vetModulo[1].Modulo == ModuloEnum.RELE_TERMICO)
                            {
                                if (k == 7 || k == 8 || k == 9)
                                {
                                    qtdConexoes++;
                                }
                            }
                            else if (fio5.vetModulo[0].Modulo == ModuloEnum.BOTAO_EMERGENCIA || fio5.vetModulo[1].Modulo == ModuloEnum.BOTAO_EMERGENCIA)
                            {
                                if (k == 16)
                                {
                                    qtdConexoes++;
                                }
                            }
                            else if (fio5.vetModulo[0].Modulo == ModuloEnum.SINALEIROS_BOTOES || fio5.vetModulo[1].Modulo == ModuloEnum.SINALEIROS_BOTOES)
                            {
                                if (k == 17)
                                {
                                    qtdConexoes++;
                                }
                            }
                        }
                    }
                }
                // The autotransformer needs exactly 11 counted wires, so 10 and 12 both fail. Nine
                // contactor wires on slots 0 to 2, 7 to 9 and 13 to 15, one emergency-button wire
                // on 16 and one panel wire on 17 make 11.
                if (qtdConexoes == 11)
                {
                    autoTransformadorConectado = true;
                }
            }
            else if (moduloBase2.Modulo == ModuloEnum.RELE_TERMICO)
            {
                qtdConexoes = 0;
                for (k = 0; k < moduloBase2.vetFios.Length; k++)
                {
                    for (l = 0; l < moduloBase2.vetFios[k].Count; l++)
                    {
                        Fio fio6 = moduloBase2.vetFios[k][l];
                        if (fio6 != null)
                        {
                            if (fio6.vetModulo[0].Modulo == ModuloEnum.RELE_FALTA_FASE || fio6.vetModulo[1].Modulo == ModuloEnum.RELE_FALTA_FASE)
                            {
                                if (k == 2)
                                {
                                    qtdConexoes++;
                                }
                            }
                            else if (fio6.vetModulo[0].Modulo == ModuloEnum.BOTAO_EMERGENCIA || fio6.vetModulo[1].Modulo == ModuloEnum.BOTAO_EMERGENCIA)
                            {
                                if (k == 3)
                                {
                                    qtdConexoes++;
                                }
                            }
                            else if (fio6.vetModulo[0].Modulo == ModuloEnum.CONTATOR || fio6.vetModulo[1].Modulo == ModuloEnum.CONTATOR)
                            {
                                if (k == 4 || k == 6 || k == 8)
                                {
                                    qtdConexoes++;
                                }
                            }
                            else if (fio6.vetModulo[0].Modulo == ModuloEnum.MOTOR_TRIFASICO6 || fio6.vetModulo[1].Modulo == ModuloEnum.MOTOR_TRIFASICO6)
                            {
                                if (k == 5 || k == 7 || k == 9)
                                {
                                    qtdConexoes++;
                                }
                            }
                        }
                    }
                }
                // The thermal relay needs exactly 8. For example: one phase-loss wire on slot 2,
                // one emergency-button wire on slot 3, three contactor wires on 4, 6 and 8, and
                // three motor wires on 5, 7 and 9.
                if (qtdConexoes == 8)
                {
                    releTermicoConectado = true;
                }
            }
            else if (moduloBase2.Modulo == ModuloEnum.SINALEIROS_BOTOES)
            {
                qtdConexoes = 0;
                for (k = 0; k < moduloBase2.vetFios.Length; k++)
                {
                    for (l = 0; l < moduloBase2.vetFios[k].Count; l++)
                    {
                        Fio fio7 = moduloBase2.vetFios[k][l];
                        if (fio7 != null)
                        {
                            if (fio7.vetModulo[0].Modulo == ModuloEnum.ALIMENTACAO || fio7.vetModulo[1].Modulo == ModuloEnum.ALIMENTACAO)
                            {
                                if (k == 3)
                                {
                                    qtdConexoes++;
                                }
                            }
                            else if (fio7.vetModulo[0].Modulo == ModuloEnum.AUTOTRANSFORMADOR || fio7.vetModulo[1].Modulo == ModuloEnum.AUTOTRANSFORMADOR)
                            {
                                if (k == 6)
                                {
                                    qtdConexoes++;
                                }
                            }
                            else if (fio7.vetModulo[0].Modulo == ModuloEnum.CONTATOR || fio7.vetModulo[1].Modulo == ModuloEnum.CONTATOR)
                            {
                                if (k == 2 || k == 3 || k == 7 || k == 8 || k == 9)
                                {
                                    qtdConexoes++;
                                }
                            }
                            else if (fio7.vetModulo[0].Modulo == ModuloEnum.SINALEIROS_BOTOES && fio7.vetModulo[1].Modulo == ModuloEnum.SINALEIROS_BOTOES)
                            {
                                if (k == 7 || k == 8)
                                {
                                    qtdConexoes++;
                                }
                            }
                            else if ((fio7.vetModulo[0].Modulo == ModuloEnum.TEMPORIZADOR_ONDELAY || fio7.vetModulo[1].Modulo == ModuloEnum.TEMPORIZADOR_ONDELAY) && k == 9)
                            {
                                qtdConexoes++;
                            }
                        }
                    }
                }
                // A button panel with no counted wires leaves sinaleirosConectados unchanged.
                if (qtdConexoes != 0)
                {
                    // A panel passes with 5 to 10 counted wires.
                    if (qtdConexoes >= 5 && qtdConexoes <= 10)
                    {
                        sinaleirosConectados = true;
                    }
                    else
                    {
                        sinaleirosConectados = false;
                        // This break leaves the outer module loop, not just this branch. Modules
                        // after this panel in the list are never wire-checked, so their connection
                        // flags keep the values from modules checked earlier, or false.
                        break;
                    }
                }
            }
            else if (moduloBase2.Modulo == ModuloEnum.BOTAO_EMERGENCIA)
            {
                qtdConexoes = 0;
                for (k = 0; k < moduloBase2.vetFios.Length; k++)
                {
                    for (l = 0; l < moduloBase2.vetFios[k].Count; l++)
                    {
                        Fio fio8 = moduloBase2.vetFios[k][l];
                        if (fio8 != null)
                        {
                            if (fio8.vetModulo[0].Modulo == ModuloEnum.RELE_TERMICO || fio8.vetModulo[1].Modulo == ModuloEnum.RELE_TERMICO)
                            {
                                if (k == 2)
                                {
                                    qtdConexoes++;
                                }
                            }
                            else if (fio8.vetModulo[0].Modulo == ModuloEnum.AUTOTRANSFORMADOR || fio8.vetModulo[1].Modulo == ModuloEnum.AUTOTRANSFORMADOR)
                            {
                                if (k == 3)
                                {
                                    qtdConexoes++;
                                }
                            }
                        }
                    }
                }
                // The emergency button needs exactly 2. For example, one thermal relay wire on
                // slot 2 and one autotransformer wire on slot 3.
                if (qtdConexoes == 2)
                {
                    botaoEmergenciaConectado = true;
                }
            }
            else if (moduloBase2.Modulo == ModuloEnum.MOTOR_TRIFASICO6)
            {
                qtdConexoes = 0;
                for (k = 0; k < moduloBase2.vetFios.Length; k++)
                {
                    for (l = 0; l < moduloBase2.vetFios[k].Count; l++)
                    {
                        Fio fio9 = moduloBase2.vetFios[k][l];
                        if (fio9 != null)
                        {
                            // Thermal relay wires and motor-to-motor wires count on any slot
                            // except 6. A supply wire counts only on slot 6. The motor passes with
                            // 8 to 10, because both bounds are strict, so 7 and 11 fail.
                            if (fio9.vetModulo[0].Modulo == ModuloEnum.RELE_TERMICO || fio9.vetModulo[1].Modulo == ModuloEnum.RELE_TERMICO)
                            {
                                if (k != 6)
                                {
                                    qtdConexoes++;
                                }
                            }
                            else if (fio9.vetModulo[0].Modulo == ModuloEnum.ALIMENTACAO || fio9.vetModulo[1].Modulo == ModuloEnum.ALIMENTACAO)
                            {
                                if (k == 6)
                                {
                                    qtdConexoes++;
                                }
                            }
                            else if (fio9.vetModulo[0].Modulo == ModuloEnum.MOTOR_TRIFASICO6 && fio9.vetModulo[1].Modulo == ModuloEnum.MOTOR_TRIFASICO6)
                            {
                                if (k != 6)
                                {
                                    qtdConexoes++;
                                }
                            }
                        }
                    }
                }
                if (qtdConexoes > 7 && qtdConexoes < 11)
                {
                    motorConectado = true;
                }
            }
        }
        // All nine connection flags must hold. Most flags latch true, so one correctly wired
        // module of each type is enough even if a duplicate is miswired. Contactors are the
        // exception, since the last one in the list decides. Button panels can also fail it, since
        // a miswired panel clears the flag and stops the loop.
        if (alimentacaoConectada && disjuntorConectado && contatorConectado && releTermicoConectado && releFaltaFaseConectado && autoTransformadorConectado && motorConectado && botaoEmergenciaConectado && sinaleirosConectados)
        {
            CorrecaoManager.g_todasPecasConectadasCorretas = true;
        }

        // Liga e desliga visualmente na placa (com sequencia de botao para energizar sistema)
        for (j = 0; j < ModuloBase.g_VetModulos.Count; j++)
        {
            ModuloBase moduloBase3 = ModuloBase.g_VetModulos[j];
            if (moduloBase3.Modulo == ModuloEnum.ALIMENTACAO)
            {
                moduloBase3.taLigado = true;
                // Validar() runs on the shared validaManager reached through Win.g_res.levelMain.
                // Every later read of Erro reflects the switch and button states set up to that
                // call.
                Win.g_res.levelMain.validaManager.Validar();
            }
            else if (moduloBase3.Modulo == ModuloEnum.DISJUNTOR_TRIPOLAR)
            {
                moduloBase3.taLigado = true;
                Win.g_res.levelMain.validaManager.Validar();
                // Energized means the module's Erro list lacks DESENERGIZADO. Every energization
                // check in this constructor uses this test.
                if (!moduloBase3.Erro.Contains(ErroEnum.DESENERGIZADO))
                {
                    disjuntorEnergizado = true;
                }
            }
            else if (moduloBase3.Modulo == ModuloEnum.BOTAO_EMERGENCIA)
            {
                moduloBase3.taLigado = false;
                Win.g_res.levelMain.validaManager.Validar();
                if (!moduloBase3.Erro.Contains(ErroEnum.DESENERGIZADO))
                {
                    botaoEmergenciaEnergizado = true;
                }
            }
            else if (moduloBase3.Modulo == ModuloEnum.TEMPORIZADOR_ONDELAY)
            {
                ((ModuloTemporizadorOnDelay)moduloBase3).taLigado = false;
                ((ModuloTemporizadorOnDelay)moduloBase3).forcaTrocarContatos = false;
                ((ModuloTemporizadorOnDelay)moduloBase3)._tempoSelec = 30;
            }
        }
        // The timers were switched off, with forcaTrocarContatos cleared and _tempoSelec set to
        // 30, without a Validar() of their own. They stay off through both start tests and are
        // only switched on at the timer step.
        motorAcionado = false;
        // Start test: press and release green, validating after each edge so any latching is
        // simulated, then check whether the motor is energized. If it is not, press and release
        // red and check again. motorAcionado means the motor ran after one of those presses.
        for (j = 0; j < ModuloBase.g_VetModulos.Count; j++)
        {
            ModuloBase moduloBase4 = ModuloBase.g_VetModulos[j];
            if (moduloBase4.Modulo == ModuloEnum.SINALEIROS_BOTOES)
            {
                ((ModuloSinaleirosBotoes)moduloBase4).botaoVerdePress = true;
                Win.g_res.levelMain.validaManager.Validar();
                ((ModuloSinaleirosBotoes)moduloBase4).botaoVerdePress = false;
                Win.g_res.levelMain.validaManager.Validar();
                // Only the first motor in the list is read, because the inner break stops at it
                // whether or not it is energized.
                for (k = 0; k < ModuloBase.g_VetModulos.Count; k++)
                {
                    ModuloBase moduloBase5 = ModuloBase.g_VetModulos[k];
                    if (moduloBase5.Modulo == ModuloEnum.MOTOR_TRIFASICO6)
                    {
                        if (!moduloBase5.Erro.Contains(ErroEnum.DESENERGIZADO))
                        {
                            motorAcionado = true;
                        }
                        break;
                    }
                }
                // If green alone started the motor, the loop ends here. Otherwise red is tried on
                // the same panel and then the next panel, so either button starting the motor
                // counts.
                if (motorAcionado)
                {
                    break;
                }
                ((ModuloSinaleirosBotoes)moduloBase4).botaoVermelhoPress = true;
                Win.g_res.levelMain.validaManager.Validar();
                ((ModuloSinaleirosBotoes)moduloBase4).botaoVermelhoPress = false;
                Win.g_res.levelMain.validaManager.Validar();
                for (k = 0; k < ModuloBase.g_VetModulos.Count; k++)
                {
                    ModuloBase moduloBase6 = ModuloBase.g_VetModulos[k];
                    if (moduloBase6.Modulo == ModuloEnum.MOTOR_TRIFASICO6)
                    {
                        if (!moduloBase6.Erro.Contains(ErroEnum.DESENERGIZADO))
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
        // This is a snapshot after the first start test. It records which contactors, thermal
        // relay, timer and phase-loss relay are energized. These flags only ever become true in
        // this pass.
        for (j = 0; j < ModuloBase.g_VetModulos.Count; j++)
        {
            ModuloBase moduloBase7 = ModuloBase.g_VetModulos[j];
            if (moduloBase7.Modulo == ModuloEnum.CONTATOR)
            {
                if (!moduloBase7.Erro.Contains(ErroEnum.DESENERGIZADO))
                {
                    // primeiroContatorLigado and segundoContatorLigado hold energized contactors
                    // seen in this state. The check further down uses them to look for a contactor
                    // that energizes only later.
                    if (primeiroContatorLigado == null)
                    {
                        primeiroContatorLigado = (moduloBase7 as ModuloContator);
                    }
                    else
                    {
                        segundoContatorLigado = (moduloBase7 as ModuloContator);
                    }
                    contatorEnergizado = true;
                }
            }
            else if (moduloBase7.Modulo == ModuloEnum.RELE_TERMICO)
            {
                if (!moduloBase7.Erro.Contains(ErroEnum.DESENERGIZADO))
                {
                    releTermicoEnergizado = true;
                }
            }
            else if (moduloBase7.Modulo == ModuloEnum.TEMPORIZADOR_ONDELAY)
            {
                if (!moduloBase7.Erro.Contains(ErroEnum.DESENERGIZADO))
                {
                    temporizadorEnergizado = true;
                }
            }
            else if (moduloBase7.Modulo == ModuloEnum.RELE_FALTA_FASE)
            {
                if (!moduloBase7.Erro.Contains(ErroEnum.DESENERGIZADO))
                {
                    releFaltaFaseEnergizado = true;
                }
            }
        }
        // One more Validar() before the breaker and emergency button are read again. A module that
        // read as de-energized in the power-up loop, because of list order, gets a second chance
        // here.
        Win.g_res.levelMain.validaManager.Validar();
        for (j = 0; j < ModuloBase.g_VetModulos.Count; j++)
        {
            ModuloBase moduloBase8 = ModuloBase.g_VetModulos[j];
            if (moduloBase8.Modulo == ModuloEnum.DISJUNTOR_TRIPOLAR)
            {
                if (!moduloBase8.Erro.Contains(ErroEnum.DESENERGIZADO))
                {
                    disjuntorEnergizado = true;
                }
            }
            else if (moduloBase8.Modulo == ModuloEnum.BOTAO_EMERGENCIA)
            {
                if (!moduloBase8.Erro.Contains(ErroEnum.DESENERGIZADO))
                {
                    botaoEmergenciaEnergizado = true;
                }
            }
        }
        Win.g_res.levelMain.validaManager.Validar();
        // motorEnergizado records whether any motor is energized after the first start test and
        // before the power cycle. The fault tests can later clear it, and its final value is what
        // the report receives.
        for (j = 0; j < ModuloBase.g_VetModulos.Count; j++)
        {
            ModuloBase moduloBase9 = ModuloBase.g_VetModulos[j];
            if (moduloBase9.Modulo == ModuloEnum.MOTOR_TRIFASICO6)
            {
                if (!moduloBase9.Erro.Contains(ErroEnum.DESENERGIZADO))
                {
                    motorEnergizado = true;
                }
                // sentidoDireto is overwritten by the later motor check, so only that later value
                // remains.
                sentidoDireto = !((ModuloMotorTrifasico6)moduloBase9).FasesTrocadas;
            }
        }
        // Power cycle: each supply is switched off and back on, with a Validar() after each edge.
        // The second start test then runs from that state.
        for (j = 0; j < ModuloBase.g_VetModulos.Count; j++)
        {
            ModuloBase moduloBase10 = ModuloBase.g_VetModulos[j];
            if (moduloBase10.Modulo == ModuloEnum.ALIMENTACAO)
            {
                moduloBase10.taLigado = false;
                Win.g_res.levelMain.validaManager.Validar();
                moduloBase10.taLigado = true;
                Win.g_res.levelMain.validaManager.Validar();
            }
        }
        // The first start test's result is discarded here. Only this second test feeds
        // motorAcionado into the final check, and it is also the test that remembers which panel
        // started the motor.
        motorAcionado = false;
        for (j = 0; j < ModuloBase.g_VetModulos.Count; j++)
        {
            ModuloBase moduloBase11 = ModuloBase.g_VetModulos[j];
            if (moduloBase11.Modulo == ModuloEnum.SINALEIROS_BOTOES)
            {
                ((ModuloSinaleirosBotoes)moduloBase11).botaoVerdePress = true;
                Win.g_res.levelMain.validaManager.Validar();
                ((ModuloSinaleirosBotoes)moduloBase11).botaoVerdePress = false;
                Win.g_res.levelMain.validaManager.Validar();
                for (k = 0; k < ModuloBase.g_VetModulos.Count; k++)
                {
                    ModuloBase moduloBase12 = ModuloBase.g_VetModulos[k];
                    if (moduloBase12.Modulo == ModuloEnum.MOTOR_TRIFASICO6)
                    {
                        if (!moduloBase12.Erro.Contains(ErroEnum.DESENERGIZADO))
                        {
                            motorAcionado = true;
                        }
                        break;
                    }
                }
                if (motorAcionado)
                {
                    // The panel is remembered only on success. If no button on any panel starts
                    // the motor, moduloSinaleirosBotoes stays null.
                    moduloSinaleirosBotoes = (ModuloSinaleirosBotoes)moduloBase11;
                    break;
                }
                ((ModuloSinaleirosBotoes)moduloBase11).botaoVermelhoPress = true;
                Win.g_res.levelMain.validaManager.Validar();
                ((ModuloSinaleirosBotoes)moduloBase11).botaoVermelhoPress = false;
                Win.g_res.levelMain.validaManager.Validar();
                for (k = 0; k < ModuloBase.g_VetModulos.Count; k++)
                {
                    ModuloBase moduloBase13 = ModuloBase.g_VetModulos[k];
                    if (moduloBase13.Modulo == ModuloEnum.MOTOR_TRIFASICO6)
                    {
                        if (!moduloBase13.Erro.Contains(ErroEnum.DESENERGIZADO))
                        {
                            motorAcionado = true;
                        }
                        break;
                    }
                }
                if (motorAcionado)
                {
                    moduloSinaleirosBotoes = (ModuloSinaleirosBotoes)moduloBase11;
                    break;
                }
            }
        }
        for (j = 0; j < ModuloBase.g_VetModulos.Count; j++)
        {
            ModuloBase moduloBase14 = ModuloBase.g_VetModulos[j];
            // contatorEnergizado is set if a contactor not recorded in the earlier state is now
            // energized. It is also already true from the earlier pass if any contactor was
            // energized then.
            if (moduloBase14.Modulo == ModuloEnum.CONTATOR && !moduloBase14.Erro.Contains(ErroEnum.DESENERGIZADO) && primeiroContatorLigado != moduloBase14 && segundoContatorLigado != moduloBase14)
            {
                contatorEnergizado = true;
            }
        }
        // Timer step: every on-delay timer is switched on, then a single Validar() runs for all of
        // them together.
        for (j = 0; j < ModuloBase.g_VetModulos.Count; j++)
        {
            ModuloBase moduloBase15 = ModuloBase.g_VetModulos[j];
            if (moduloBase15.Modulo == ModuloEnum.TEMPORIZADOR_ONDELAY)
            {
                ((ModuloTemporizadorOnDelay)moduloBase15).taLigado = true;
            }
        }
        Win.g_res.levelMain.validaManager.Validar();
        for (j = 0; j < ModuloBase.g_VetModulos.Count; j++)
        {
            ModuloBase moduloBase16 = ModuloBase.g_VetModulos[j];
            if (moduloBase16.Modulo == ModuloEnum.MOTOR_TRIFASICO6)
            {
                if (!moduloBase16.Erro.Contains(ErroEnum.DESENERGIZADO))
                {
                    // motorEnergizadoTemporizador is the motor being energized after the timer
                    // step. motorEnergizado is the motor being energized before it. Both are
                    // required.
                    motorEnergizadoTemporizador = true;
                }
                sentidoDireto = !((ModuloMotorTrifasico6)moduloBase16).FasesTrocadas;
            }
        }
        // All nine energization flags must be true. Suppose the motor ran after the first start
        // test but not after the timer step. Then motorEnergizadoTemporizador stays false and the
        // flag is not set.
        if (disjuntorEnergizado && botaoEmergenciaEnergizado && releTermicoEnergizado && motorAcionado && contatorEnergizado && temporizadorEnergizado && releFaltaFaseEnergizado && motorEnergizado && motorEnergizadoTemporizador)
        {
            CorrecaoManager.g_sistemaEnergizadoCorreto = true;
        }
        // The fault tests run only if the energization check passed. Each one switches one device,
        // runs Validar() and clears a flag if a motor is still energized, then switches the device
        // back. The green presses between tests give the motor a start before the next device is
        // switched.
        if (CorrecaoManager.g_sistemaEnergizadoCorreto)
        {
            for (j = 0; j < ModuloBase.g_VetModulos.Count; j++)
            {
                ModuloBase moduloBase17 = ModuloBase.g_VetModulos[j];
                // Emergency test: the button's taLigado goes true here, the opposite of its
                // power-up state, and goes back to false after the motors are read.
                if (moduloBase17.Modulo == ModuloEnum.BOTAO_EMERGENCIA)
                {
                    moduloBase17.taLigado = true;
                    Win.g_res.levelMain.validaManager.Validar();
                }
            }
            for (j = 0; j < ModuloBase.g_VetModulos.Count; j++)
            {
                ModuloBase moduloBase18 = ModuloBase.g_VetModulos[j];
                // Every motor is read here, not just the first, so any energized motor clears
                // motorEnergizado.
                if (moduloBase18.Modulo == ModuloEnum.MOTOR_TRIFASICO6 && !moduloBase18.Erro.Contains(ErroEnum.DESENERGIZADO))
                {
                    motorEnergizado = false;
                }
            }
            for (j = 0; j < ModuloBase.g_VetModulos.Count; j++)
            {
                ModuloBase moduloBase19 = ModuloBase.g_VetModulos[j];
                if (moduloBase19.Modulo == ModuloEnum.BOTAO_EMERGENCIA)
                {
                    moduloBase19.taLigado = false;
                    Win.g_res.levelMain.validaManager.Validar();
                }
            }
            // Only the remembered panel is pressed: green, then red, each pressed and released
            // with a Validar() after every edge. A motor still energized after red clears
            // motorEnergizado.
            for (j = 0; j < ModuloBase.g_VetModulos.Count; j++)
            {
                ModuloBase moduloBase20 = ModuloBase.g_VetModulos[j];
                if (moduloBase20.Modulo == ModuloEnum.SINALEIROS_BOTOES && moduloSinaleirosBotoes == moduloBase20)
                {
                    ((ModuloSinaleirosBotoes)moduloBase20).botaoVerdePress = true;
                    Win.g_res.levelMain.validaManager.Validar();
                    ((ModuloSinaleirosBotoes)moduloBase20).botaoVerdePress = false;
                    Win.g_res.levelMain.validaManager.Validar();
                    ((ModuloSinaleirosBotoes)moduloBase20).botaoVermelhoPress = true;
                    Win.g_res.levelMain.validaManager.Validar();
                    ((ModuloSinaleirosBotoes)moduloBase20).botaoVermelhoPress = false;
                    Win.g_res.levelMain.validaManager.Validar();
                }
            }
            for (j = 0; j < ModuloBase.g_VetModulos.Count; j++)
            {
                ModuloBase moduloBase21 = ModuloBase.g_VetModulos[j];
                if (moduloBase21.Modulo == ModuloEnum.MOTOR_TRIFASICO6 && !moduloBase21.Erro.Contains(ErroEnum.DESENERGIZADO))
                {
                    motorEnergizado = false;
                }
            }
            // Press green on every panel before the thermal relay is switched off.
            for (j = 0; j < ModuloBase.g_VetModulos.Count; j++)
            {
                ModuloBase moduloBase22 = ModuloBase.g_VetModulos[j];
                if (moduloBase22.Modulo == ModuloEnum.SINALEIROS_BOTOES)
                {
                    ((ModuloSinaleirosBotoes)moduloBase22).botaoVerdePress = true;
                    Win.g_res.levelMain.validaManager.Validar();
                    ((ModuloSinaleirosBotoes)moduloBase22).botaoVerdePress = false;
                    Win.g_res.levelMain.validaManager.Validar();
                }
            }
            for (j = 0; j < ModuloBase.g_VetModulos.Count; j++)
            {
                ModuloBase moduloBase23 = ModuloBase.g_VetModulos[j];
                // Thermal relay test: after it is switched off, an energized motor or contactor
                // clears the flag.
                if (moduloBase23.Modulo == ModuloEnum.RELE_TERMICO)
                {
                    moduloBase23.taLigado = false;
                    Win.g_res.levelMain.validaManager.Validar();
                }
            }
            for (j = 0; j < ModuloBase.g_VetModulos.Count; j++)
            {
                ModuloBase moduloBase24 = ModuloBase.g_VetModulos[j];
                if (moduloBase24.Modulo == ModuloEnum.MOTOR_TRIFASICO6)
                {
                    if (!moduloBase24.Erro.Contains(ErroEnum.DESENERGIZADO))
                    {
                        // Any contactor or motor still energized clears releTermicoEnergizado.
                        releTermicoEnergizado = false;
                    }
                }
                else if (moduloBase24.Modulo == ModuloEnum.CONTATOR && !moduloBase24.Erro.Contains(ErroEnum.DESENERGIZADO))
                {
                    releTermicoEnergizado = false;
                }
            }
            for (j = 0; j < ModuloBase.g_VetModulos.Count; j++)
            {
                ModuloBase moduloBase25 = ModuloBase.g_VetModulos[j];
                if (moduloBase25.Modulo == ModuloEnum.RELE_TERMICO)
                {
                    moduloBase25.taLigado = true;
                    Win.g_res.levelMain.validaManager.Validar();
                }
            }
            for (j = 0; j < ModuloBase.g_VetModulos.Count; j++)
            {
                ModuloBase moduloBase26 = ModuloBase.g_VetModulos[j];
                if (moduloBase26.Modulo == ModuloEnum.SINALEIROS_BOTOES)
                {
                    ((ModuloSinaleirosBotoes)moduloBase26).botaoVerdePress = true;
                    Win.g_res.levelMain.validaManager.Validar();
                    ((ModuloSinaleirosBotoes)moduloBase26).botaoVerdePress = false;
                    Win.g_res.levelMain.validaManager.Validar();
                }
            }
            // Breaker test: only an energized motor clears disjuntorEnergizado. Contactors are not
            // read here, unlike in the thermal relay test.
            for (j = 0; j < ModuloBase.g_VetModulos.Count; j++)
            {
                ModuloBase moduloBase27 = ModuloBase.g_VetModulos[j];
                if (moduloBase27.Modulo == ModuloEnum.DISJUNTOR_TRIPOLAR)
                {
                    moduloBase27.taLigado = false;
                    Win.g_res.levelMain.validaManager.Validar();
                }
            }
            for (j = 0; j < ModuloBase.g_VetModulos.Count; j++)
            {
                ModuloBase moduloBase28 = ModuloBase.g_VetModulos[j];
                if (moduloBase28.Modulo == ModuloEnum.MOTOR_TRIFASICO6 && !moduloBase28.Erro.Contains(ErroEnum.DESENERGIZADO))
                {
                    disjuntorEnergizado = false;
                }
            }
            for (j = 0; j < ModuloBase.g_VetModulos.Count; j++)
            {
                ModuloBase moduloBase29 = ModuloBase.g_VetModulos[j];
                if (moduloBase29.Modulo == ModuloEnum.DISJUNTOR_TRIPOLAR)
                {
                    moduloBase29.taLigado = true;
                    Win.g_res.levelMain.validaManager.Validar();
                }
            }
            // Press green again on every panel before the phase-loss relay test.
            for (j = 0; j < ModuloBase.g_VetModulos.Count; j++)
            {
                ModuloBase moduloBase30 = ModuloBase.g_VetModulos[j];
                if (moduloBase30.Modulo == ModuloEnum.SINALEIROS_BOTOES)
                {
                    ((ModuloSinaleirosBotoes)moduloBase30).botaoVerdePress = true;
                    Win.g_res.levelMain.validaManager.Validar();
                    ((ModuloSinaleirosBotoes)moduloBase30).botaoVerdePress = false;
                    Win.g_res.levelMain.validaManager.Validar();
                }
            }
            for (j = 0; j < ModuloBase.g_VetModulos.Count; j++)
            {
                ModuloBase moduloBase31 = ModuloBase.g_VetModulos[j];
                if (moduloBase31.Modulo == ModuloEnum.RELE_FALTA_FASE)
                {
                    // Switch the phase-loss relay off. A motor that stays energized clears
                    // releFaltaFaseEnergizado.
                    moduloBase31.taLigado = false;
                    Win.g_res.levelMain.validaManager.Validar();
                }
            }
            for (j = 0; j < ModuloBase.g_VetModulos.Count; j++)
            {
                ModuloBase moduloBase32 = ModuloBase.g_VetModulos[j];
                if (moduloBase32.Modulo == ModuloEnum.MOTOR_TRIFASICO6 && !moduloBase32.Erro.Contains(ErroEnum.DESENERGIZADO))
                {
                    releFaltaFaseEnergizado = false;
                }
            }
            // The phase-loss relay is switched back on, the last device restored by the fault
            // tests.
            for (j = 0; j < ModuloBase.g_VetModulos.Count; j++)
            {
                ModuloBase moduloBase33 = ModuloBase.g_VetModulos[j];
                if (moduloBase33.Modulo == ModuloEnum.RELE_FALTA_FASE)
                {
                    moduloBase33.taLigado = true;
                    Win.g_res.levelMain.validaManager.Validar();
                }
            }
            // Recheck with seven of the flags. temporizadorEnergizado and motorAcionado are not
            // part of this recheck.
            if (!disjuntorEnergizado || !botaoEmergenciaEnergizado || !releTermicoEnergizado || !contatorEnergizado || !motorEnergizado || !motorEnergizadoTemporizador || !releFaltaFaseEnergizado)
            {
                // The fault tests can only clear g_sistemaEnergizadoCorreto. Nothing after the
                // energization check sets it.
                CorrecaoManager.g_sistemaEnergizadoCorreto = false;
            }
        }
        // The report receives motorEnergizado. By this point it is false if the motor never
        // energized before the timer step, or if it kept running with the emergency button set.
        CorrecaoManager.EscreveRelatorio(motorEnergizado);
    }
}
