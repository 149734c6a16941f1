/*
 * Grades a circuit held in ModuloBase.g_VetModulos in three stages and records each result in
 * static flags of CorrecaoManager. The first stage counts modules by kind against fixed quotas.
 * The second takes each module's wires at chosen indexes of vetFios whose other end is a given
 * kind, and tests that count against a range. The third drives the simulation: it switches modules
 * and presses buttons, calls validaManager.Validar after each change, and then reads each module's
 * Erro list for DESENERGIZADO. The stages do not gate one another, and the operation stage leaves
 * the modules it touched in their new states.
 */
using UnityEngine;
using System;

/// <summary>
/// Has only a constructor, and it reports results through static state alone.
/// </summary>
public class Ckt7
{
    /// <summary>
    /// Constructing the object runs the whole grading once. Apart from g_sistemaEnergizadoCorreto,
    /// which the extra cycle may clear, it only ever sets CorrecaoManager flags to true. Nothing
    /// here resets them first, so a true left from before stays true.
    /// </summary>
    public Ckt7()
    {
        #region "VARIÁVEIS"

        // The qtd counters count panel modules by kind, and qtdConexoes counts the matching wire
        // ends on one module at a time. i, j, k and c are loop indexes that several loops share.
        int i, j, k, c, qtdConexoes, qtdSinaleiros = 0, qtdBotaoEmergencia = 0, qtdContatores = 0, qtdDisjuntores = 0, qtdReleTermico = 0, qtdReleFaltaFase = 0, qtdTemporizador = 0;

        // The tem flags start true and are cleared when a required part is missing. Wiring
        // flags start false and are set only when a module's wire count lands in its accepted
        // range.
        bool temSinaleiros = true, temBotaoEmergencia = true, temContatores = true, temDisjuntor = true, temReleTermico = true, temTemporizador = true, temReleFaltaFase = true;
        // sentidoInvertido is declared beside the wiring flags, but it is first assigned from the
        // motor's FasesTrocadas after the first operation pass.
        bool alimentacaoConectada = false, disjuntorConectado = false, contatorConectado = false, sentidoInvertido = false, releTermicoConectado = false, botaoEmergenciaConectado = false, releFaltaFaseConectado = false, autoTransformadorConectado = false;
        // Each of these two flags is set only by its own module block, and only when that module's
        // count falls in the block's range.
        bool sinaleirosConectados = false, motorConectado = false;

        // The energized flags and motorAcionado record the operation checks. They are raised when a
        // module is found energized and are lowered again during the protective-device cycle.
        bool disjuntorEnergizado = false, motorEnergizado = false, botaoEmergenciaEnergizado = false, contatorEnergizado = false, releTermicoEnergizado = false, motorAcionado = false, temporizadorEnergizado = false, releFaltaFaseEnergizado = false, autoTransformadorEnergizado = false, motorEnergizadoReverso = false;

        // These three references are filled in list order during the first-pass read and compared
        // by reference in the second. Example: with four contactors energized in the first pass,
        // the fourth is not recorded, so in the second pass it counts as newly energized.
        ModuloContator primeiroContatorLigado = null;
        ModuloContator segundoContatorLigado = null;
        ModuloContator terceiroContatorLigado = null;

        #endregion

        #region "CORRECAO AUTOMATICA - CHECAR SE TEM TODAS AS PEÇAS NECESSARIAS"

        // Tallies each listed kind in one pass. ALIMENTACAO, AUTOTRANSFORMADOR, MOTOR_TRIFASICO6
        // and TEMPORIZADOR_ESTRELA_TRIANGULO are not counted, so their numbers never affect either
        // part-count flag.
        for (i = 0; i < ModuloBase.g_VetModulos.Count; i++)
        {
            ModuloBase modulo = ModuloBase.g_VetModulos[i];

            if (modulo.Modulo == ModuloEnum.SINALEIROS_BOTOES)
                qtdSinaleiros++;
            else if (modulo.Modulo == ModuloEnum.BOTAO_EMERGENCIA)
                qtdBotaoEmergencia++;
            else if (modulo.Modulo == ModuloEnum.CONTATOR)
                qtdContatores++;
            else if (modulo.Modulo == ModuloEnum.DISJUNTOR_TRIPOLAR)
                qtdDisjuntores++;
            else if (modulo.Modulo == ModuloEnum.RELE_TERMICO)
                qtdReleTermico++;
            else if (modulo.Modulo == ModuloEnum.TEMPORIZADOR_ONDELAY)
                qtdTemporizador++;
            else if (modulo.Modulo == ModuloEnum.RELE_FALTA_FASE)
                qtdReleFaltaFase++;
        }

        // Minimums are two button modules, five contactors and one of each other counted kind.
        // Example: with four contactors, temContatores is cleared and g_qtdPecasCorreta is left
        // unset.
        if (qtdSinaleiros < 2)
            temSinaleiros = false;
        if (qtdBotaoEmergencia == 0)
            temBotaoEmergencia = false;
        if (qtdContatores < 5)
            temContatores = false;
        if (qtdDisjuntores == 0)
            temDisjuntor = false;
        if (qtdReleTermico == 0)
            temReleTermico = false;
        if (qtdTemporizador == 0)
            temTemporizador = false;
        if (qtdReleFaltaFase == 0)
            temReleFaltaFase = false;

        // Surplus is judged apart from shortage, so one extra of any counted kind sets
        // g_pecasAmais. g_qtdPecasCorreta can still be set in that case, because the shortage test
        // checks only minimums. Example: three button modules with every other count exact sets
        // both flags.
        if (qtdSinaleiros > 2 ||
           qtdBotaoEmergencia > 1 ||
           qtdContatores > 5 ||
           qtdDisjuntores > 1 ||
           qtdReleTermico > 1 ||
           qtdTemporizador > 1 ||
           qtdReleFaltaFase > 1)
            CorrecaoManager.g_pecasAmais = true;

        if (temSinaleiros == true &&
           temBotaoEmergencia == true &&
           temContatores == true &&
           temDisjuntor == true &&
           temReleTermico == true &&
           temTemporizador == true &&
           temReleFaltaFase == true)
            CorrecaoManager.g_qtdPecasCorreta = true;

        #endregion

        #region "CORRECAO AUTOMATICA - CHECAR FIACAO"

        // vetFios holds one list of wires per index j. A wire counts only when j is in the list
        // the branch gives for the kind at its other end. The first else-if that matches decides
        // the kind, and a wire whose other end matches no branch adds nothing.
        for (i = 0; i < ModuloBase.g_VetModulos.Count; i++)
        {
            ModuloBase modulo = ModuloBase.g_VetModulos[i];

            // qtdConexoes is reset for each module, so each supply module is judged alone. Any one
            // that lands in range sets alimentacaoConectada, and a later supply module out of
            // range does not clear it.
            if (modulo.Modulo == ModuloEnum.ALIMENTACAO)
            {
                qtdConexoes = 0;
                for (j = 0; j < modulo.vetFios.Length; j++)
                {
                    for (k = 0; k < modulo.vetFios[j].Count; k++)
                    {
                        Fio fio = modulo.vetFios[j][k];
                        // Null slots are skipped. Both entries of vetModulo are read with no null
                        // test, so every stored wire must have two ends.
                        if (fio != null)
                        {
                            if (fio.vetModulo[0].Modulo == ModuloEnum.DISJUNTOR_TRIPOLAR ||
                               fio.vetModulo[1].Modulo == ModuloEnum.DISJUNTOR_TRIPOLAR)
                            {
                                if (j == 0 || j == 1 || j == 2 || j == 3 || j == 4 || j == 5)
                                    qtdConexoes++;
                            }
                            else if (fio.vetModulo[0].Modulo == ModuloEnum.RELE_FALTA_FASE ||
                                    fio.vetModulo[1].Modulo == ModuloEnum.RELE_FALTA_FASE)
                            {
                                // Phase-relay wires count at indexes 0 to 5, like breaker wires,
                                // and also at the even indexes 10 to 18. One layout can therefore
                                // reach more counted wires than the other.
                                if (j == 0 || j == 1 || j == 2 || j == 3 || j == 4 || j == 5 || j == 10 || j == 12 || j == 14 || j == 16 || j == 18)
                                    qtdConexoes++;
                            }
                            else if (fio.vetModulo[0].Modulo == ModuloEnum.MOTOR_TRIFASICO6 ||
                                    fio.vetModulo[1].Modulo == ModuloEnum.MOTOR_TRIFASICO6)
                            {
                                if (j == 8 || j == 9)
                                    qtdConexoes++;
                            }
                            else if (fio.vetModulo[0].Modulo == ModuloEnum.CONTATOR ||
                                    fio.vetModulo[1].Modulo == ModuloEnum.CONTATOR)
                            {
                                // Contactor, button-module and TEMPORIZADOR_ESTRELA_TRIANGULO
                                // wires all count at the same odd indexes 11 to 19. Which of these
                                // kinds fills an index does not change the total.
                                if (j == 11 || j == 13 || j == 15 || j == 17 || j == 19)
                                    qtdConexoes++;
                            }
                            else if (fio.vetModulo[0].Modulo == ModuloEnum.SINALEIROS_BOTOES ||
                                    fio.vetModulo[1].Modulo == ModuloEnum.SINALEIROS_BOTOES)
                            {
                                if (j == 11 || j == 13 || j == 15 || j == 17 || j == 19)
                                    qtdConexoes++;
                            }
                            else if (fio.vetModulo[0].Modulo == ModuloEnum.TEMPORIZADOR_ESTRELA_TRIANGULO ||
                                    fio.vetModulo[1].Modulo == ModuloEnum.TEMPORIZADOR_ESTRELA_TRIANGULO)
                            {
                                if (j == 11 || j == 13 || j == 15 || j == 17 || j == 19)
                                    qtdConexoes++;
                            }
                        }
                    }
                }

                // Accepts 6 to 16 counted wires. Example: one breaker wire at each index 0 to 5
                // gives 6 and passes, and five such wires give 5 and fail.
                if (qtdConexoes > 0 && qtdConexoes >= 6 && qtdConexoes <= 16)
                    alimentacaoConectada = true;
            }
            else if (modulo.Modulo == ModuloEnum.DISJUNTOR_TRIPOLAR)
            {
                // At the breaker, supply and phase-relay wires count at even indexes 0, 2 and 4,
                // and contactor wires at odd indexes 1, 3 and 5. An index holding several wires
                // counts each one.
                qtdConexoes = 0;
                for (j = 0; j < modulo.vetFios.Length; j++)
                {
                    for (k = 0; k < modulo.vetFios[j].Count; k++)
                    {
                        Fio fio = modulo.vetFios[j][k];
                        if (fio != null)
                        {
                            if (fio.vetModulo[0].Modulo == ModuloEnum.ALIMENTACAO ||
                               fio.vetModulo[1].Modulo == ModuloEnum.ALIMENTACAO)
                            {
                                if (j == 0 || j == 2 || j == 4)
                                    qtdConexoes++;
                            }
                            else if (fio.vetModulo[0].Modulo == ModuloEnum.RELE_FALTA_FASE ||
                                    fio.vetModulo[1].Modulo == ModuloEnum.RELE_FALTA_FASE)
                            {
                                if (j == 0 || j == 2 || j == 4)
                                    qtdConexoes++;
                            }
                            else if (fio.vetModulo[0].Modulo == ModuloEnum.CONTATOR ||
                                    fio.vetModulo[1].Modulo == ModuloEnum.CONTATOR)
                            {
                                if (j == 1 || j == 3 || j == 5)
                                    qtdConexoes++;
                            }
                        }
                    }
                }

                // Accepts 6 to 9. Example: one wire at each of indexes 0 to 5 gives 6 and passes.
                // Three more contactor wires at 1, 3 and 5 give 9 and still pass, but a tenth
                // counted wire fails.
                if (qtdConexoes > 0 && qtdConexoes >= 6 && qtdConexoes <= 9)
                    disjuntorConectado = true;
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
                            // A wire whose ends are both this contactor is skipped by the
                            // self-check, while a wire to any other contactor counts at the listed
                            // indexes.
                            if ((fio.vetModulo[0] != modulo && fio.vetModulo[0].Modulo == ModuloEnum.CONTATOR) ||
                               (fio.vetModulo[1] != modulo && fio.vetModulo[1].Modulo == ModuloEnum.CONTATOR))
                            {
                                if (j == 0 || j == 1 || j == 4 || j == 5 || j == 6 || j == 7 || j == 8 || j == 10 || j == 11 || j == 12 || j == 13 || j == 14 || j == 15)
                                    qtdConexoes++;
                            }
                            else if (fio.vetModulo[0].Modulo == ModuloEnum.SINALEIROS_BOTOES ||
                                    fio.vetModulo[1].Modulo == ModuloEnum.SINALEIROS_BOTOES)
                            {
                                if (j == 0 || j == 4 || j == 5 || j == 6 || j == 7 || j == 8 || j == 9)
                                    qtdConexoes++;
                            }
                            else if (fio.vetModulo[0].Modulo == ModuloEnum.TEMPORIZADOR_ESTRELA_TRIANGULO ||
                                    fio.vetModulo[1].Modulo == ModuloEnum.TEMPORIZADOR_ESTRELA_TRIANGULO)
                            {
                                // Timer wires count at indexes 5, 7, 8 and 9. All of these except
                                // 9 also take contactor wires, and 5 through 9 take button-module
                                // wires.
                                if (j == 5 || j == 7 || j == 8 || j == 9)
                                    qtdConexoes++;
                            }
                            else if (fio.vetModulo[0].Modulo == ModuloEnum.ALIMENTACAO ||
                                    fio.vetModulo[1].Modulo == ModuloEnum.ALIMENTACAO)
                            {
                                if (j == 9)
                                    qtdConexoes++;
                            }
                            else if (fio.vetModulo[0].Modulo == ModuloEnum.DISJUNTOR_TRIPOLAR ||
                                    fio.vetModulo[1].Modulo == ModuloEnum.DISJUNTOR_TRIPOLAR)
                            {
                                // Breaker wires count only at even indexes 10 to 14, and
                                // autotransformer wires at any index from 10 to 15.
                                if (j == 10 || j == 12 || j == 14)
                                    qtdConexoes++;
                            }
                            else if (fio.vetModulo[0].Modulo == ModuloEnum.AUTOTRANSFORMADOR ||
                                    fio.vetModulo[1].Modulo == ModuloEnum.AUTOTRANSFORMADOR)
                            {
                                if (j == 10 || j == 11 || j == 12 || j == 13 || j == 14 || j == 15)
                                    qtdConexoes++;
                            }
                            else if (fio.vetModulo[0].Modulo == ModuloEnum.RELE_TERMICO ||
                                    fio.vetModulo[1].Modulo == ModuloEnum.RELE_TERMICO)
                            {
                                if (j == 11 || j == 13 || j == 15)
                                    qtdConexoes++;
                            }
                        }
                    }
                }

                // A contactor with no matching wires is left alone. An out-of-range one clears
                // contatorConectado and breaks out of the whole module loop, so modules after it
                // are not checked for wiring.
                if (qtdConexoes > 0)
                {
                    // Range is 5 to 26. Example: three breaker wires at 10, 12 and 14 plus two
                    // wires to other contactors give 5 and set the flag. A contactor with exactly
                    // four counted wires takes the else branch.
                    if (qtdConexoes >= 5 && qtdConexoes <= 26)
                        contatorConectado = true;
                    else
                    {
                        contatorConectado = false;
                        // After this break, flags of modules later in the list stay false even if
                        // those modules are wired correctly. The combined test below already fails
                        // through contatorConectado.
                        break;
                    }
                }
            }
            else if (modulo.Modulo == ModuloEnum.RELE_FALTA_FASE)
            {
                // At the phase relay, supply wires count at indexes 0 to 3, breaker wires at 0 to
                // 2 and thermal-relay wires only at 5.
                qtdConexoes = 0;
                for (j = 0; j < modulo.vetFios.Length; j++)
                {
                    for (k = 0; k < modulo.vetFios[j].Count; k++)
                    {
                        Fio fio = modulo.vetFios[j][k];
                        if (fio != null)
                        {
                            if (fio.vetModulo[0].Modulo == ModuloEnum.ALIMENTACAO ||
                               fio.vetModulo[1].Modulo == ModuloEnum.ALIMENTACAO)
                            {
                                if (j == 0 || j == 1 || j == 2 || j == 3)
                                    qtdConexoes++;
                            }
                            else if (fio.vetModulo[0].Modulo == ModuloEnum.DISJUNTOR_TRIPOLAR ||
                                    fio.vetModulo[1].Modulo == ModuloEnum.DISJUNTOR_TRIPOLAR)
                            {
                                if (j == 0 || j == 1 || j == 2)
                                    qtdConexoes++;
                            }
                            else if (fio.vetModulo[0].Modulo == ModuloEnum.RELE_TERMICO ||
                                    fio.vetModulo[1].Modulo == ModuloEnum.RELE_TERMICO)
                            {
                                if (j == 5)
                                    qtdConexoes++;
                            }
                        }
                    }
                }

                // Accepts 5 to 20. Example: four supply wires at 0 to 3 plus one thermal-relay
                // wire at 5 give 5 and pass.
                if (qtdConexoes > 0 && qtdConexoes >= 5 && qtdConexoes <= 20)
                    releFaltaFaseConectado = true;
            }
            else if (modulo.Modulo == ModuloEnum.AUTOTRANSFORMADOR)
            {
                // The autotransformer has the narrowest range below, 11 to 13, so only two extra
                // wires beyond the minimum are tolerated.
                qtdConexoes = 0;
                for (j = 0; j < modulo.vetFios.Length; j++)
                {
                    for (k = 0; k < modulo.vetFios[j].Count; k++)
                    {
                        Fio fio = modulo.vetFios[j][k];
                        if (fio != null)
                        {
                            if (fio.vetModulo[0].Modulo == ModuloEnum.CONTATOR ||
                               fio.vetModulo[1].Modulo == ModuloEnum.CONTATOR)
                            {
                                // Index 17 counts a wire to either a contactor or a button module,
                                // and indexes 7 to 9 also count thermal-relay wires.
                                if (j == 0 || j == 1 || j == 2 || j == 7 || j == 8 || j == 9 || j == 13 || j == 14 || j == 15 || j == 17)
                                    qtdConexoes++;
                            }
                            else if (fio.vetModulo[0].Modulo == ModuloEnum.RELE_TERMICO ||
                                    fio.vetModulo[1].Modulo == ModuloEnum.RELE_TERMICO)
                            {
                                if (j == 7 || j == 8 || j == 9)
                                    qtdConexoes++;
                            }
                            else if (fio.vetModulo[0].Modulo == ModuloEnum.BOTAO_EMERGENCIA ||
                                    fio.vetModulo[1].Modulo == ModuloEnum.BOTAO_EMERGENCIA)
                            {
                                if (j == 16)
                                    qtdConexoes++;
                            }
                            else if (fio.vetModulo[0].Modulo == ModuloEnum.SINALEIROS_BOTOES ||
                                    fio.vetModulo[1].Modulo == ModuloEnum.SINALEIROS_BOTOES)
                            {
                                if (j == 17)
                                    qtdConexoes++;
                            }
                        }
                    }
                }

                // Example: ten contactor wires, one at each listed index, plus one
                // emergency-button wire at 16 give 11 and pass. Three more counted wires give 14
                // and fail.
                if (qtdConexoes >= 11 && qtdConexoes <= 13)
                    autoTransformadorConectado = true;
            }
            else if (modulo.Modulo == ModuloEnum.RELE_TERMICO)
            {
                // The thermal relay has no range and needs exactly 8 counted wires.
                qtdConexoes = 0;
                for (j = 0; j < modulo.vetFios.Length; j++)
                {
                    for (k = 0; k < modulo.vetFios[j].Count; k++)
                    {
                        Fio fio = modulo.vetFios[j][k];
                        if (fio != null)
                        {
                            if (fio.vetModulo[0].Modulo == ModuloEnum.RELE_FALTA_FASE ||
                               fio.vetModulo[1].Modulo == ModuloEnum.RELE_FALTA_FASE)
                            {
                                if (j == 2)
                                    qtdConexoes++;
                            }
                            else if (fio.vetModulo[0].Modulo == ModuloEnum.BOTAO_EMERGENCIA ||
                                    fio.vetModulo[1].Modulo == ModuloEnum.BOTAO_EMERGENCIA)
                            {
                                if (j == 3)
                                    qtdConexoes++;
                            }
                            else if (fio.vetModulo[0].Modulo == ModuloEnum.CONTATOR ||
                                    fio.vetModulo[1].Modulo == ModuloEnum.CONTATOR)
                            {
                                if (j == 4 || j == 6 || j == 8)
                                    qtdConexoes++;
                            }
                            else if (fio.vetModulo[0].Modulo == ModuloEnum.MOTOR_TRIFASICO6 ||
                                    fio.vetModulo[1].Modulo == ModuloEnum.MOTOR_TRIFASICO6)
                            {
                                if (j == 5 || j == 7 || j == 9)
                                    qtdConexoes++;
                            }
                        }
                    }
                }

                // Example: one phase-relay wire at 2, one emergency wire at 3, contactor wires at
                // 4, 6 and 8 and motor wires at 5, 7 and 9 make 8. One extra contactor wire at 4
                // makes 9 and fails.
                if (qtdConexoes == 8)
                    releTermicoConectado = true;
            }
            else if (modulo.Modulo == ModuloEnum.SINALEIROS_BOTOES)
            {
                // Contactor wires count at every index from 0 to 9 except 3. Supply and timer
                // wires count at 1 and 2, and autotransformer wires only at 6.
                qtdConexoes = 0;
                for (j = 0; j < modulo.vetFios.Length; j++)
                {
                    for (k = 0; k < modulo.vetFios[j].Count; k++)
                    {
                        Fio fio = modulo.vetFios[j][k];
                        if (fio != null)
                        {
                            if (fio.vetModulo[0].Modulo == ModuloEnum.CONTATOR ||
                               fio.vetModulo[1].Modulo == ModuloEnum.CONTATOR)
                            {
                                if (j == 0 || j == 1 || j == 2 || j == 4 || j == 5 || j == 6 || j == 7 || j == 8 || j == 9)
                                    qtdConexoes++;
                            }
                            else if (fio.vetModulo[0].Modulo == ModuloEnum.ALIMENTACAO ||
                                    fio.vetModulo[1].Modulo == ModuloEnum.ALIMENTACAO)
                            {
                                if (j == 1 || j == 2)
                                    qtdConexoes++;
                            }
                            else if (fio.vetModulo[0].Modulo == ModuloEnum.TEMPORIZADOR_ESTRELA_TRIANGULO ||
                                    fio.vetModulo[1].Modulo == ModuloEnum.TEMPORIZADOR_ESTRELA_TRIANGULO)
                            {
                                if (j == 1 || j == 2)
                                    qtdConexoes++;
                            }
                            else if (fio.vetModulo[0].Modulo == ModuloEnum.SINALEIROS_BOTOES &&
                                    fio.vetModulo[1].Modulo == ModuloEnum.SINALEIROS_BOTOES)
                            {
                                // Both ends must be button modules. With no self-check here, a
                                // wire joining two slots of this same module also counts at the
                                // listed indexes.
                                if (j == 1 || j == 2 || j == 4 || j == 7 || j == 8)
                                    qtdConexoes++;
                            }
                            else if (fio.vetModulo[0].Modulo == ModuloEnum.AUTOTRANSFORMADOR ||
                                    fio.vetModulo[1].Modulo == ModuloEnum.AUTOTRANSFORMADOR)
                            {
                                if (j == 6)
                                    qtdConexoes++;
                            }
                        }
                    }
                }

                // Like the contactor check, an out-of-range button module clears
                // sinaleirosConectados and stops the wiring loop for all later modules.
                if (qtdConexoes > 0)
                {
                    // Range is 2 to 14. Example: two contactor wires at listed indexes give 2 and
                    // pass. A single one gives 1, takes the else branch and ends the wiring loop.
                    if (qtdConexoes >= 2 && qtdConexoes <= 14)
                        sinaleirosConectados = true;
                    else
                    {
                        sinaleirosConectados = false;
                        break;
                    }
                }
            }
            else if (modulo.Modulo == ModuloEnum.BOTAO_EMERGENCIA)
            {
                // The emergency button counts only thermal-relay wires at index 2 and
                // autotransformer wires at index 3.
                qtdConexoes = 0;
                for (j = 0; j < modulo.vetFios.Length; j++)
                {
                    for (k = 0; k < modulo.vetFios[j].Count; k++)
                    {
                        Fio fio = modulo.vetFios[j][k];
                        if (fio != null)
                        {
                            if (fio.vetModulo[0].Modulo == ModuloEnum.RELE_TERMICO ||
                               fio.vetModulo[1].Modulo == ModuloEnum.RELE_TERMICO)
                            {
                                if (j == 2)
                                    qtdConexoes++;
                            }
                            else if (fio.vetModulo[0].Modulo == ModuloEnum.AUTOTRANSFORMADOR ||
                                    fio.vetModulo[1].Modulo == ModuloEnum.AUTOTRANSFORMADOR)
                            {
                                if (j == 3)
                                    qtdConexoes++;
                            }
                        }
                    }
                }

                // Needs exactly 2. One wire of each listed kind passes, and so do two
                // thermal-relay wires at index 2 with none at 3.
                if (qtdConexoes == 2)
                    botaoEmergenciaConectado = true;
            }
            else if (modulo.Modulo == ModuloEnum.MOTOR_TRIFASICO6)
            {
                // Thermal-relay and motor-to-motor wires count at every index except 6, and supply
                // wires count only at 6.
                qtdConexoes = 0;
                for (j = 0; j < modulo.vetFios.Length; j++)
                {
                    for (k = 0; k < modulo.vetFios[j].Count; k++)
                    {
                        Fio fio = modulo.vetFios[j][k];
                        if (fio != null)
                        {
                            if (fio.vetModulo[0].Modulo == ModuloEnum.RELE_TERMICO ||
                               fio.vetModulo[1].Modulo == ModuloEnum.RELE_TERMICO)
                            {
                                if (j != 6)
                                    qtdConexoes++;
                            }
                            else if (fio.vetModulo[0].Modulo == ModuloEnum.ALIMENTACAO ||
                                    fio.vetModulo[1].Modulo == ModuloEnum.ALIMENTACAO)
                            {
                                if (j == 6)
                                    qtdConexoes++;
                            }
                            else if (fio.vetModulo[0].Modulo == ModuloEnum.MOTOR_TRIFASICO6 &&
                                    fio.vetModulo[1].Modulo == ModuloEnum.MOTOR_TRIFASICO6)
                            {
                                // Both ends must be motors, so with no self-check a wire between
                                // two slots of this motor counts.
                                if (j != 6)
                                    qtdConexoes++;
                            }
                        }
                    }
                }

                // Accepts 8 to 10, since the bounds 7 and 11 are exclusive. Example: six
                // thermal-relay wires plus one supply wire give 7 and fail. Adding one
                // motor-to-motor wire gives 8 and passes.
                if (qtdConexoes > 7 && qtdConexoes < 11)
                    motorConectado = true;
            }
        }

        // All nine wiring flags must be set. sentidoInvertido takes no part in this check.
        if (alimentacaoConectada == true &&
           disjuntorConectado == true &&
           contatorConectado == true &&
           releTermicoConectado == true &&
           autoTransformadorConectado == true &&
           releFaltaFaseConectado == true &&
           motorConectado == true &&
           botaoEmergenciaConectado == true &&
           sinaleirosConectados == true)
            CorrecaoManager.g_todasPecasConectadasCorretas = true;

        #endregion

        #region "CORRECAO AUTOMATICA - CHECAR FUNCIONAMENTO"

        // Sets up the first pass in list order. Supply and breaker are switched on and the
        // emergency button off, each followed by Validar. The timer's fields are set with no
        // Validar of their own, so they take effect at the next call.
        for (i = 0; i < ModuloBase.g_VetModulos.Count; i++)
        {
            ModuloBase modulo = ModuloBase.g_VetModulos[i];

            if (modulo.Modulo == ModuloEnum.ALIMENTACAO)
            {
                /* ligando a alimentação*/
                modulo.taLigado = true;
                Win.g_res.levelMain.validaManager.Validar();
            }
            else if (modulo.Modulo == ModuloEnum.DISJUNTOR_TRIPOLAR)
            {
                /* ligando o disjuntor tripolar*/
                modulo.taLigado = true;
                Win.g_res.levelMain.validaManager.Validar();
                // If the supply module comes later in the list, this read happens before the
                // supply is switched on. disjuntorEnergizado is read again after the button
                // presses, and a true here is never lowered until the breaker test in the extra
                // cycle.
                if (!modulo.Erro.Contains(ErroEnum.DESENERGIZADO))
                    disjuntorEnergizado = true;
            }
            else if (modulo.Modulo == ModuloEnum.BOTAO_EMERGENCIA)
            {
                /* inicializando o botao de emergencia em desligado*/
                modulo.taLigado = false;
                Win.g_res.levelMain.validaManager.Validar();
                // Like the breaker, the emergency button is read right after its own Validar. It
                // gets another read after the presses.
                if (!modulo.Erro.Contains(ErroEnum.DESENERGIZADO))
                    botaoEmergenciaEnergizado = true;
            }
            else if (modulo.Modulo == ModuloEnum.TEMPORIZADOR_ONDELAY)
            {
                /* setando o temporizador*/
                ((ModuloTemporizadorOnDelay)modulo).taLigado = false;
                ((ModuloTemporizadorOnDelay)modulo).forcaTrocarContatos = false;
                ((ModuloTemporizadorOnDelay)modulo)._tempoSelec = 30;
            }
        }

        /* checa o liga da sinaleiro*/
        motorAcionado = false;
        // Presses and releases green, then red, on each button module in list order. It stops at
        // the first module that leaves the motor energized, so motorAcionado means some press
        // sequence energized the motor.
        for (i = 0; i < ModuloBase.g_VetModulos.Count; i++)
        {
            ModuloBase modulo = ModuloBase.g_VetModulos[i];
            if (modulo.Modulo == ModuloEnum.SINALEIROS_BOTOES)
            {
                /* ligando o botao*/
                ((ModuloSinaleirosBotoes)modulo).botaoVerdePress = true;
                // Each press sets the flag, runs Validar, clears it and runs Validar again, so the
                // simulation sees the button down and then up.
                Win.g_res.levelMain.validaManager.Validar();
                ((ModuloSinaleirosBotoes)modulo).botaoVerdePress = false;
                Win.g_res.levelMain.validaManager.Validar();

                /* checando se o motor foi ligado*/
                for (c = 0; c < ModuloBase.g_VetModulos.Count; c++)
                {
                    // Only the first motor in the list is inspected. The break ends the search
                    // whether or not that motor is energized.
                    ModuloBase m = ModuloBase.g_VetModulos[c];
                    if (m.Modulo == ModuloEnum.MOTOR_TRIFASICO6)
                    {
                        if (!m.Erro.Contains(ErroEnum.DESENERGIZADO))
                            motorAcionado = true;

                        break;
                    }
                }
                // Stopping here skips the red press, so the motor stays energized for the reads
                // that follow.
                if (motorAcionado)
                    break;

                /* desligando o botao*/
                ((ModuloSinaleirosBotoes)modulo).botaoVermelhoPress = true;
                Win.g_res.levelMain.validaManager.Validar();
                ((ModuloSinaleirosBotoes)modulo).botaoVermelhoPress = false;
                Win.g_res.levelMain.validaManager.Validar();

                /* checando se o motor foi desligado*/
                for (c = 0; c < ModuloBase.g_VetModulos.Count; c++)
                {
                    ModuloBase m = ModuloBase.g_VetModulos[c];
                    if (m.Modulo == ModuloEnum.MOTOR_TRIFASICO6)
                    {
                        if (!m.Erro.Contains(ErroEnum.DESENERGIZADO))
                            motorAcionado = true;

                        break;
                    }
                }
                // A true here means the motor was still energized after red. The loop ends with
                // the same result as a start by green.
                if (motorAcionado)
                    break;
            }
        }

        /* checa o leitor de ligados*/
        for (i = 0; i < ModuloBase.g_VetModulos.Count; i++)
        {
            // These reads see the state left by the last press's Validar, and no new Validar runs
            // before them.
            ModuloBase modulo = ModuloBase.g_VetModulos[i];
            if (modulo.Modulo == ModuloEnum.CONTATOR)
            {
                if (!modulo.Erro.Contains(ErroEnum.DESENERGIZADO))
                {
                    // primeiroContatorLigado to terceiroContatorLigado hold the first three
                    // energized contactors for the second pass.
                    if (primeiroContatorLigado == null)
                        primeiroContatorLigado = (ModuloContator)modulo;
                    else if (segundoContatorLigado == null)
                        segundoContatorLigado = (ModuloContator)modulo;
                    else if (terceiroContatorLigado == null)
                        terceiroContatorLigado = (ModuloContator)modulo;
                    // One energized contactor is enough to set this flag.
                    contatorEnergizado = true;
                }
            }
            else if (modulo.Modulo == ModuloEnum.RELE_TERMICO)
            {
                if (!modulo.Erro.Contains(ErroEnum.DESENERGIZADO))
                    releTermicoEnergizado = true;
            }
            else if (modulo.Modulo == ModuloEnum.TEMPORIZADOR_ONDELAY)
            {
                if (!modulo.Erro.Contains(ErroEnum.DESENERGIZADO))
                    temporizadorEnergizado = true;
            }
            else if (modulo.Modulo == ModuloEnum.RELE_FALTA_FASE)
            {
                if (!modulo.Erro.Contains(ErroEnum.DESENERGIZADO))
                    releFaltaFaseEnergizado = true;
            }
        }
        // This Validar runs after the reads above, so it affects only the breaker, emergency and
        // autotransformer reads below.
        Win.g_res.levelMain.validaManager.Validar();

        /* checa o Disjuntor Tripolar */
        for (i = 0; i < ModuloBase.g_VetModulos.Count; i++)
        {
            ModuloBase modulo = ModuloBase.g_VetModulos[i];
            if (modulo.Modulo == ModuloEnum.DISJUNTOR_TRIPOLAR)
            {
                if (!modulo.Erro.Contains(ErroEnum.DESENERGIZADO))
                    disjuntorEnergizado = true;
            }
            else if (modulo.Modulo == ModuloEnum.BOTAO_EMERGENCIA)
            {
                if (!modulo.Erro.Contains(ErroEnum.DESENERGIZADO))
                    botaoEmergenciaEnergizado = true;
            }
            else if (modulo.Modulo == ModuloEnum.AUTOTRANSFORMADOR)
            {
                // autoTransformadorEnergizado is read only here, and the second pass does not look
                // at it again.
                if (!modulo.Erro.Contains(ErroEnum.DESENERGIZADO))
                    autoTransformadorEnergizado = true;
            }
        }
        Win.g_res.levelMain.validaManager.Validar();

        /* verifica se o motor está energizado para poder testar a troca de fase*/
        for (i = 0; i < ModuloBase.g_VetModulos.Count; i++)
        {
            ModuloBase m = ModuloBase.g_VetModulos[i];
            if (m.Modulo == ModuloEnum.MOTOR_TRIFASICO6)
            {
                // Only this read raises motorEnergizado. In the extra cycle it can only be
                // lowered.
                if (!m.Erro.Contains(ErroEnum.DESENERGIZADO))
                    motorEnergizado = true;

                // FasesTrocadas is kept for comparison with the second pass. The loop has no
                // break, so with several motors the last one in the list decides.
                sentidoInvertido = ((ModuloMotorTrifasico6)m).FasesTrocadas;
            }
        }

        /* SEGUNDO LOOP EM SENTIDO INVERSO*/

        /* submete a alimentacao e faz o teste das fases... */
        for (i = 0; i < ModuloBase.g_VetModulos.Count; i++)
        {
            ModuloBase modulo = ModuloBase.g_VetModulos[i];
            if (modulo.Modulo == ModuloEnum.ALIMENTACAO)
            {
                /* desliga a alimentação*/
                modulo.taLigado = false;
                // The supply is switched off and back on, with Validar after each. Buttons,
                // breaker and emergency button are not touched between the two passes.
                Win.g_res.levelMain.validaManager.Validar();
                /* liga a alimentação*/
                modulo.taLigado = true;
                Win.g_res.levelMain.validaManager.Validar();
            }
        }

        /* checa o liga da sinaleiro*/
        motorAcionado = false;
        // The second pass walks the list backwards and presses red before green, so with several
        // button modules the last one in the list is tried first.
        for (i = ModuloBase.g_VetModulos.Count - 1; i >= 0; i--)
        {
            ModuloBase modulo = ModuloBase.g_VetModulos[i];
            if (modulo.Modulo == ModuloEnum.SINALEIROS_BOTOES)
            {
                /* desligando o botao*/
                ((ModuloSinaleirosBotoes)modulo).botaoVermelhoPress = true;
                Win.g_res.levelMain.validaManager.Validar();
                ((ModuloSinaleirosBotoes)modulo).botaoVermelhoPress = false;
                Win.g_res.levelMain.validaManager.Validar();

                /* checando se o motor foi desligado*/
                for (c = 0; c < ModuloBase.g_VetModulos.Count; c++)
                {
                    ModuloBase m = ModuloBase.g_VetModulos[c];
                    if (m.Modulo == ModuloEnum.MOTOR_TRIFASICO6)
                    {
                        if (!m.Erro.Contains(ErroEnum.DESENERGIZADO))
                            motorAcionado = true;

                        break;
                    }
                }
                // If the motor is still energized after red, the loop ends at once with
                // motorAcionado true and green is never pressed.
                if (motorAcionado)
                    break;

                /* ligando o botao*/
                ((ModuloSinaleirosBotoes)modulo).botaoVerdePress = true;
                Win.g_res.levelMain.validaManager.Validar();
                ((ModuloSinaleirosBotoes)modulo).botaoVerdePress = false;
                Win.g_res.levelMain.validaManager.Validar();

                /* checando se o motor foi ligado*/
                for (c = 0; c < ModuloBase.g_VetModulos.Count; c++)
                {
                    ModuloBase m = ModuloBase.g_VetModulos[c];
                    if (m.Modulo == ModuloEnum.MOTOR_TRIFASICO6)
                    {
                        if (!m.Erro.Contains(ErroEnum.DESENERGIZADO))
                            motorAcionado = true;

                        break;
                    }
                }
                if (motorAcionado)
                    break;
            }
        }

        /* checa o leitor de ligados*/
        for (i = 0; i < ModuloBase.g_VetModulos.Count; i++)
        {
            // contatorEnergizado and the other flags in this loop only rise. A true from the first
            // pass carries over, and this loop can only add to it.
            ModuloBase modulo = ModuloBase.g_VetModulos[i];
            if (modulo.Modulo == ModuloEnum.CONTATOR)
            {
                if (!modulo.Erro.Contains(ErroEnum.DESENERGIZADO))
                {
                    // Only a contactor not energized in the first pass sets contatorEnergizado
                    // here.
                    if (primeiroContatorLigado != modulo && segundoContatorLigado != modulo && terceiroContatorLigado != modulo)
                        contatorEnergizado = true;
                }
            }
            else if (modulo.Modulo == ModuloEnum.RELE_TERMICO)
            {
                if (!modulo.Erro.Contains(ErroEnum.DESENERGIZADO))
                    releTermicoEnergizado = true;
            }
            else if (modulo.Modulo == ModuloEnum.TEMPORIZADOR_ONDELAY)
            {
                if (!modulo.Erro.Contains(ErroEnum.DESENERGIZADO))
                    temporizadorEnergizado = true;
            }
            else if (modulo.Modulo == ModuloEnum.RELE_FALTA_FASE)
            {
                if (!modulo.Erro.Contains(ErroEnum.DESENERGIZADO))
                    releFaltaFaseEnergizado = true;
            }
        }
        // Runs between the second-pass reads so the breaker and emergency reads below see the
        // updated state.
        Win.g_res.levelMain.validaManager.Validar();

        /* checa o Disjuntor Tripolar */
        for (i = 0; i < ModuloBase.g_VetModulos.Count; i++)
        {
            ModuloBase modulo = ModuloBase.g_VetModulos[i];
            if (modulo.Modulo == ModuloEnum.DISJUNTOR_TRIPOLAR)
            {
                if (!modulo.Erro.Contains(ErroEnum.DESENERGIZADO))
                    disjuntorEnergizado = true;
            }
            else if (modulo.Modulo == ModuloEnum.BOTAO_EMERGENCIA)
            {
                if (!modulo.Erro.Contains(ErroEnum.DESENERGIZADO))
                    botaoEmergenciaEnergizado = true;
            }
        }
        Win.g_res.levelMain.validaManager.Validar();

        /* verifica se o motor continua energizado e se as fases foram trocadas*/
        for (i = 0; i < ModuloBase.g_VetModulos.Count; i++)
        {
            ModuloBase m = ModuloBase.g_VetModulos[i];
            if (m.Modulo == ModuloEnum.MOTOR_TRIFASICO6)
            {
                // motorEnergizadoReverso records whether the motor is energized after the second
                // pass's presses.
                if (!m.Erro.Contains(ErroEnum.DESENERGIZADO))
                    motorEnergizadoReverso = true;

                // sentidoInvertido ends true only when the two FasesTrocadas readings differ.
                // Example: false then true gives true, true then true gives false, and false then
                // false gives false.
                if (sentidoInvertido)
                    sentidoInvertido = !((ModuloMotorTrifasico6)m).FasesTrocadas;
                else
                    sentidoInvertido = ((ModuloMotorTrifasico6)m).FasesTrocadas;
            }
        }

        // All ten flags must be true. motorAcionado reflects only the second pass here, because it
        // was reset before that pass. sentidoInvertido is not part of this test and is only
        // required in the extra cycle.
        if (disjuntorEnergizado == true &&
           botaoEmergenciaEnergizado == true &&
           releTermicoEnergizado == true &&
           autoTransformadorEnergizado == true &&
           motorAcionado == true &&
           contatorEnergizado == true &&
           temporizadorEnergizado == true &&
           releFaltaFaseEnergizado == true &&
           motorEnergizado == true &&
           motorEnergizadoReverso == true)
            CorrecaoManager.g_sistemaEnergizadoCorreto = true;

        /* faz mais um ciclo de checagem */
        if (CorrecaoManager.g_sistemaEnergizadoCorreto == true)
        {
            /* liga o botao de emergencia*/
            for (i = 0; i < ModuloBase.g_VetModulos.Count; i++)
            {
                ModuloBase modulo = ModuloBase.g_VetModulos[i];
                // Switching the emergency button to taLigado true starts the extra cycle, which
                // runs only when the energized check passed. In that case motorEnergizado is known
                // to be true.
                if (modulo.Modulo == ModuloEnum.BOTAO_EMERGENCIA)
                {
                    /* ligando o botao*/
                    modulo.taLigado = true;
                    Win.g_res.levelMain.validaManager.Validar();
                }
            }

            /* checa se o motor está desligado para resetar ele */
            for (i = 0; i < ModuloBase.g_VetModulos.Count; i++)
            {
                ModuloBase modulo = ModuloBase.g_VetModulos[i];
                if (modulo.Modulo == ModuloEnum.MOTOR_TRIFASICO6)
                {
                    // If the motor is still energized with the emergency button on,
                    // motorEnergizado is cleared. Otherwise it keeps its first-pass true, and that
                    // value also goes to the report.
                    if (!modulo.Erro.Contains(ErroEnum.DESENERGIZADO))
                        motorEnergizado = false;
                }
            }

            /* desliga o botao de emergencia*/
            for (i = 0; i < ModuloBase.g_VetModulos.Count; i++)
            {
                ModuloBase modulo = ModuloBase.g_VetModulos[i];
                if (modulo.Modulo == ModuloEnum.BOTAO_EMERGENCIA)
                {
                    /* desligando o botao*/
                    modulo.taLigado = false;
                    // The emergency button is set back off before the restart presses.
                    Win.g_res.levelMain.validaManager.Validar();
                }
            }

            // Restarts with green and red after the emergency stop is released. motorAcionado shows
            // whether the motor ran.
            motorAcionado = false;
            // Each button module is pressed green, then red, in list order, and the loop stops at
            // the first one that leaves the first motor energized.
            for (i = 0; i < ModuloBase.g_VetModulos.Count; i++)
            {
                ModuloBase modulo = ModuloBase.g_VetModulos[i];
                if (modulo.Modulo == ModuloEnum.SINALEIROS_BOTOES)
                {
                    /* ligando o botao*/
                    ((ModuloSinaleirosBotoes)modulo).botaoVerdePress = true;
                    Win.g_res.levelMain.validaManager.Validar();
                    ((ModuloSinaleirosBotoes)modulo).botaoVerdePress = false;
                    Win.g_res.levelMain.validaManager.Validar();

                    /* checando se o motor foi ligado*/
                    for (c = 0; c < ModuloBase.g_VetModulos.Count; c++)
                    {
                        ModuloBase m = ModuloBase.g_VetModulos[c];
                        if (m.Modulo == ModuloEnum.MOTOR_TRIFASICO6)
                        {
                            if (!m.Erro.Contains(ErroEnum.DESENERGIZADO))
                                motorAcionado = true;

                            break;
                        }
                    }
                    // A green press that leaves the motor energized ends the loop before red is
                    // tried on this module.
                    if (motorAcionado)
                        break;

                    /* desligando o botao*/
                    ((ModuloSinaleirosBotoes)modulo).botaoVermelhoPress = true;
                    Win.g_res.levelMain.validaManager.Validar();
                    ((ModuloSinaleirosBotoes)modulo).botaoVermelhoPress = false;
                    Win.g_res.levelMain.validaManager.Validar();

                    /* checando se o motor foi desligado*/
                    for (c = 0; c < ModuloBase.g_VetModulos.Count; c++)
                    {
                        ModuloBase m = ModuloBase.g_VetModulos[c];
                        if (m.Modulo == ModuloEnum.MOTOR_TRIFASICO6)
                        {
                            if (!m.Erro.Contains(ErroEnum.DESENERGIZADO))
                                motorAcionado = true;

                            break;
                        }
                    }
                    if (motorAcionado)
                        break;
                }
            }

            // This runs only when the restart energized the motor. Below, motorAcionado is reused
            // with its meaning reversed.
            if (motorAcionado == true)
            {
                /* se ele ligou inicialmente de inverter o ciclo da sinaleiro*/
                motorAcionado = false;
                for (i = 0; i < ModuloBase.g_VetModulos.Count; i++)
                {
                    ModuloBase modulo = ModuloBase.g_VetModulos[i];
                    if (modulo.Modulo == ModuloEnum.SINALEIROS_BOTOES)
                    {
                        /* desligando o botao*/
                        ((ModuloSinaleirosBotoes)modulo).botaoVermelhoPress = true;
                        Win.g_res.levelMain.validaManager.Validar();
                        ((ModuloSinaleirosBotoes)modulo).botaoVermelhoPress = false;
                        Win.g_res.levelMain.validaManager.Validar();

                        /* checando se o motor foi desligado*/
                        for (c = 0; c < ModuloBase.g_VetModulos.Count; c++)
                        {
                            ModuloBase m = ModuloBase.g_VetModulos[c];
                            if (m.Modulo == ModuloEnum.MOTOR_TRIFASICO6)
                            {
                                // The test is reversed here. motorAcionado is raised when the
                                // motor is de-energized, so the loop stops at the first module
                                // whose red press stops the motor.
                                if (m.Erro.Contains(ErroEnum.DESENERGIZADO))
                                    motorAcionado = true;

                                break;
                            }
                        }
                        // Stopping here leaves the motor de-energized before the second
                        // motorEnergizado check.
                        if (motorAcionado)
                            break;

                        /* ligando o botao*/
                        ((ModuloSinaleirosBotoes)modulo).botaoVerdePress = true;
                        Win.g_res.levelMain.validaManager.Validar();
                        ((ModuloSinaleirosBotoes)modulo).botaoVerdePress = false;
                        Win.g_res.levelMain.validaManager.Validar();

                        /* checando se o motor continua desligado*/
                        for (c = 0; c < ModuloBase.g_VetModulos.Count; c++)
                        {
                            ModuloBase m = ModuloBase.g_VetModulos[c];
                            if (m.Modulo == ModuloEnum.MOTOR_TRIFASICO6)
                            {
                                // Here too a de-energized motor raises the flag. A green press
                                // that fails to start the motor ends the loop.
                                if (m.Erro.Contains(ErroEnum.DESENERGIZADO))
                                    motorAcionado = true;

                                break;
                            }
                        }
                        if (motorAcionado)
                            break;
                    }
                }
            }

            /* checa se o motor está desligado para resetar ele */
            for (i = 0; i < ModuloBase.g_VetModulos.Count; i++)
            {
                ModuloBase modulo = ModuloBase.g_VetModulos[i];
                if (modulo.Modulo == ModuloEnum.MOTOR_TRIFASICO6)
                {
                    // A motor still energized at this point also clears motorEnergizado, even
                    // though the emergency button is off by now.
                    if (!modulo.Erro.Contains(ErroEnum.DESENERGIZADO))
                        motorEnergizado = false;
                }
            }

            /* ligando o botao verde para retornar ao padrao*/
            /* checa o liga da sinaleiro*/
            for (i = 0; i < ModuloBase.g_VetModulos.Count; i++)
            {
                // Green is pressed on every button module, with no motor check and no break,
                // before the thermal relay is switched off.
                ModuloBase modulo = ModuloBase.g_VetModulos[i];
                if (modulo.Modulo == ModuloEnum.SINALEIROS_BOTOES)
                {
                    ((ModuloSinaleirosBotoes)modulo).botaoVerdePress = true;
                    Win.g_res.levelMain.validaManager.Validar();
                    ((ModuloSinaleirosBotoes)modulo).botaoVerdePress = false;
                    Win.g_res.levelMain.validaManager.Validar();
                }
            }

            /* desliga o rele térmico*/
            for (i = 0; i < ModuloBase.g_VetModulos.Count; i++)
            {
                ModuloBase modulo = ModuloBase.g_VetModulos[i];
                if (modulo.Modulo == ModuloEnum.RELE_TERMICO)
                {
                    /* desligando o rele termico*/
                    modulo.taLigado = false;
                    // Switching the thermal relay to taLigado false, with its own Validar, sets up
                    // the reads below. No other Validar runs before them.
                    Win.g_res.levelMain.validaManager.Validar();
                }
            }

            /* checa o leitor de ligados*/
            for (i = 0; i < ModuloBase.g_VetModulos.Count; i++)
            {
                // With the thermal relay open, any energized motor or contactor clears
                // releTermicoEnergizado.
                ModuloBase modulo = ModuloBase.g_VetModulos[i];
                // Contactors are checked along with the motor, so one energized contactor is
                // enough to fail the thermal-relay test.
                if (modulo.Modulo == ModuloEnum.MOTOR_TRIFASICO6)
                {
                    if (!modulo.Erro.Contains(ErroEnum.DESENERGIZADO))
                        releTermicoEnergizado = false;
                }
                else if (modulo.Modulo == ModuloEnum.CONTATOR)
                {
                    if (!modulo.Erro.Contains(ErroEnum.DESENERGIZADO))
                        releTermicoEnergizado = false;
                }
            }

            /* liga o rele térmico*/
            for (i = 0; i < ModuloBase.g_VetModulos.Count; i++)
            {
                ModuloBase modulo = ModuloBase.g_VetModulos[i];
                if (modulo.Modulo == ModuloEnum.RELE_TERMICO)
                {
                    /* ligando o rele termico*/
                    modulo.taLigado = true;
                    // The relay is switched back on before the breaker test, so the breaker is
                    // checked with the thermal relay's taLigado true.
                    Win.g_res.levelMain.validaManager.Validar();
                }
            }

            /* ligando o botao verde para retornar ao padrao*/
            /* checa o liga da sinaleiro*/
            for (i = 0; i < ModuloBase.g_VetModulos.Count; i++)
            {
                ModuloBase modulo = ModuloBase.g_VetModulos[i];
                // Green is pressed again on every button module, with no check, before the breaker
                // is switched off.
                if (modulo.Modulo == ModuloEnum.SINALEIROS_BOTOES)
                {
                    ((ModuloSinaleirosBotoes)modulo).botaoVerdePress = true;
                    Win.g_res.levelMain.validaManager.Validar();
                    ((ModuloSinaleirosBotoes)modulo).botaoVerdePress = false;
                    Win.g_res.levelMain.validaManager.Validar();
                }
            }

            /* desliga o disjuntor*/
            for (i = 0; i < ModuloBase.g_VetModulos.Count; i++)
            {
                ModuloBase modulo = ModuloBase.g_VetModulos[i];
                if (modulo.Modulo == ModuloEnum.DISJUNTOR_TRIPOLAR)
                {
                    /* desligando o disjuntor tripolar*/
                    modulo.taLigado = false;
                    // The breaker's own Validar is the last call before the read below, so that
                    // read sees the state with the breaker off.
                    Win.g_res.levelMain.validaManager.Validar();
                }
            }

            /* checa o leitor de ligados*/
            for (i = 0; i < ModuloBase.g_VetModulos.Count; i++)
            {
                ModuloBase modulo = ModuloBase.g_VetModulos[i];
                // With the breaker open, an energized motor clears disjuntorEnergizado.
                if (modulo.Modulo == ModuloEnum.MOTOR_TRIFASICO6)
                {
                    // Only the motor is read here. An energized contactor alone does not clear
                    // disjuntorEnergizado.
                    if (!modulo.Erro.Contains(ErroEnum.DESENERGIZADO))
                        disjuntorEnergizado = false;
                }
            }

            /* liga o Disjuntor Tripolar */
            for (i = 0; i < ModuloBase.g_VetModulos.Count; i++)
            {
                ModuloBase modulo = ModuloBase.g_VetModulos[i];
                if (modulo.Modulo == ModuloEnum.DISJUNTOR_TRIPOLAR)
                {
                    /* ligando o disjuntor tripolar*/
                    modulo.taLigado = true;
                    // The breaker is switched back on so the phase-relay test runs with the
                    // breaker and thermal relay both on.
                    Win.g_res.levelMain.validaManager.Validar();
                }
            }

            /* ligando o botao verde para retornar ao padrao*/
            /* checa o liga da sinaleiro*/
            for (i = 0; i < ModuloBase.g_VetModulos.Count; i++)
            {
                ModuloBase modulo = ModuloBase.g_VetModulos[i];
                // Green is pressed on every button module once more before the phase relay is
                // switched off.
                if (modulo.Modulo == ModuloEnum.SINALEIROS_BOTOES)
                {
                    ((ModuloSinaleirosBotoes)modulo).botaoVerdePress = true;
                    Win.g_res.levelMain.validaManager.Validar();
                    ((ModuloSinaleirosBotoes)modulo).botaoVerdePress = false;
                    Win.g_res.levelMain.validaManager.Validar();
                }
            }

            /* desliga o rele de falta de fase*/
            for (i = 0; i < ModuloBase.g_VetModulos.Count; i++)
            {
                ModuloBase modulo = ModuloBase.g_VetModulos[i];
                if (modulo.Modulo == ModuloEnum.RELE_FALTA_FASE)
                {
                    /* desligando o rele de falta de fase*/
                    modulo.taLigado = false;
                    // The phase relay's own Validar is the last call before the motor read that
                    // follows.
                    Win.g_res.levelMain.validaManager.Validar();
                }
            }

            /* checa se o motor está desligado para resetar ele */
            for (i = 0; i < ModuloBase.g_VetModulos.Count; i++)
            {
                ModuloBase modulo = ModuloBase.g_VetModulos[i];
                if (modulo.Modulo == ModuloEnum.MOTOR_TRIFASICO6)
                {
                    // With the phase relay open, an energized motor clears releFaltaFaseEnergizado,
                    // which fails the final test below.
                    if (!modulo.Erro.Contains(ErroEnum.DESENERGIZADO))
                        releFaltaFaseEnergizado = false;
                }
            }

            /* liga o rele de falta de fase*/
            for (i = 0; i < ModuloBase.g_VetModulos.Count; i++)
            {
                ModuloBase modulo = ModuloBase.g_VetModulos[i];
                if (modulo.Modulo == ModuloEnum.RELE_FALTA_FASE)
                {
                    /* ligando o rele de falta de fase*/
                    modulo.taLigado = true;
                    // Switching the phase relay back on means the breaker, thermal relay and phase
                    // relay all end with taLigado true, while the emergency button ends off. The
                    // final test then can only lower g_sistemaEnergizadoCorreto, and it now also
                    // requires sentidoInvertido.
                    Win.g_res.levelMain.validaManager.Validar();
                }
            }

            /* se durante as apertadas dos botoes qualquer pecas nao estiver funcionando, encerra a checagem final*/
            if (disjuntorEnergizado == false ||
               botaoEmergenciaEnergizado == false ||
               releTermicoEnergizado == false ||
               contatorEnergizado == false ||
               motorEnergizado == false ||
               motorEnergizadoReverso == false ||
               sentidoInvertido == false ||
               releFaltaFaseEnergizado == false)
                CorrecaoManager.g_sistemaEnergizadoCorreto = false;
        }

        // The report receives only motorEnergizado, which is whether the motor ran and then stopped
        // under the emergency stop.
        CorrecaoManager.EscreveRelatorio(motorEnergizado);

        #endregion
    }
}
