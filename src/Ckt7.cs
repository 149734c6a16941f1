using UnityEngine;
using System;
using ICSharpCode.SharpZipLib.Zip;

public class Ckt7
{
    /// <summary>
    /// Grades the panel in three passes over ModuloBase.g_VetModulos: part counts, then wiring,
    /// then simulated operation. Results go only into CorrecaoManager flags, and the report is
    /// written at the end. The operation pass switches real module state, so it must run after the
    /// wiring pass reads the wires.
    /// </summary>
    public Ckt7()
    {
        #region "VARIÁVEIS"

        // n, u, w, x, y, aa and z count panel modules by kind. d counts the matching wire ends on
        // one module at a time. i, j, k and c are loop indexes that several loops share.
        int i, j, k, c, d, n = 0, u = 0, w = 0, x = 0, y = 0, z = 0, aa = 0;

        // estado1 to estado7 start true and are cleared when a required part is missing. Wiring
        // flags start false and are set only when a module's wire count lands in its accepted
        // range.
        bool estado1 = true, estado2 = true, estado3 = true, estado4 = true, estado5 = true, estado6 = true, estado7 = true;
        bool estado8 = false, estado9 = false, estado10 = false, estado11 = false, estado13 = false, estado14 = false, estado15 = false, estado16 = false;
        bool estado17 = false, estado18 = false;

        // bt1 to bt10 record the operation checks. They are raised when a module is found
        // energized and are lowered again during the protective-device cycle.
        bool bt1 = false, bt2 = false, bt3 = false, bt4 = false, bt5 = false, bt6 = false, bt7 = false, bt8 = false, bt9 = false, bt10 = false;

        ModuloContator cont1 = null;
        ModuloContator cont2 = null;
        ModuloContator cont3 = null;

        #endregion

        #region "CORRECAO AUTOMATICA - CHECAR SE TEM TODAS AS PEÇAS NECESSARIAS"

        // Counts each module kind once. Kinds that are not listed, such as the power supply and
        // the motor, are not counted here.
        for (i = 0; i < ModuloBase.g_VetModulos.Count; i++)
        {
            ModuloBase modulo = ModuloBase.g_VetModulos[i];

            if (modulo.Modulo == ModuloEnum.SINALEIROS_BOTOES)
                n++;
            else if (modulo.Modulo == ModuloEnum.BOTAO_EMERGENCIA)
                u++;
            else if (modulo.Modulo == ModuloEnum.CONTATOR)
                w++;
            else if (modulo.Modulo == ModuloEnum.DISJUNTOR_TRIPOLAR)
                x++;
            else if (modulo.Modulo == ModuloEnum.RELE_TERMICO)
                y++;
            else if (modulo.Modulo == ModuloEnum.TEMPORIZADOR_ONDELAY)
                aa++;
            else if (modulo.Modulo == ModuloEnum.RELE_FALTA_FASE)
                z++;
        }

        // The minimum counts are two button and signal-light modules and five contactors. Every
        // other listed part needs at least one.
        if (n < 2)
            estado1 = false;
        if (u == 0)
            estado2 = false;
        if (w < 5)
            estado3 = false;
        if (x == 0)
            estado4 = false;
        if (y == 0)
            estado5 = false;
        if (aa == 0)
            estado6 = false;
        if (z == 0)
            estado7 = false;

        // Extra parts are flagged separately from the minimum check. A panel can pass
        // g_qtdPecasCorreta and still set g_pecasAmais, for example with six contactors.
        if (n > 2 ||
           u > 1 ||
           w > 5 ||
           x > 1 ||
           y > 1 ||
           aa > 1 ||
           z > 1)
            CorrecaoManager.g_pecasAmais = true;

        if (estado1 == true &&
           estado2 == true &&
           estado3 == true &&
           estado4 == true &&
           estado5 == true &&
           estado6 == true &&
           estado7 == true)
            CorrecaoManager.g_qtdPecasCorreta = true;

        #endregion

        #region "CORRECAO AUTOMATICA - CHECAR FIACAO"

        // For each module, counts the wires whose other end is on an expected kind of module and
        // whose terminal index j is an allowed one. Only the total is compared with a range, so a
        // wire on a wrong terminal does not fail the check unless it moves the total out of range.
        for (i = 0; i < ModuloBase.g_VetModulos.Count; i++)
        {
            ModuloBase modulo = ModuloBase.g_VetModulos[i];

            if (modulo.Modulo == ModuloEnum.ALIMENTACAO)
            {
                d = 0;
                for (j = 0; j < modulo.vetFios.Length; j++)
                {
                    for (k = 0; k < modulo.vetFios[j].Count; k++)
                    {
                        // vetFios[j] holds every wire on terminal j, so a terminal with two wires
                        // counts twice.
                        Fio fio = modulo.vetFios[j][k];
                        if (fio != null)
                        {
                            // The branches are tested in order and only the first matching kind
                            // counts. A wire that joins two listed kinds is counted once, under
                            // the earlier branch.
                            if (fio.vetModulo[0].Modulo == ModuloEnum.DISJUNTOR_TRIPOLAR ||
                               fio.vetModulo[1].Modulo == ModuloEnum.DISJUNTOR_TRIPOLAR)
                            {
                                if (j == 0 || j == 1 || j == 2 || j == 3 || j == 4 || j == 5)
                                    d++;
                            }
                            else if (fio.vetModulo[0].Modulo == ModuloEnum.RELE_FALTA_FASE ||
                                    fio.vetModulo[1].Modulo == ModuloEnum.RELE_FALTA_FASE)
                            {
                                if (j == 0 || j == 1 || j == 2 || j == 3 || j == 4 || j == 5 || j == 10 || j == 12 || j == 14 || j == 16 || j == 18)
                                    d++;
                            }
                            else if (fio.vetModulo[0].Modulo == ModuloEnum.MOTOR_TRIFASICO6 ||
                                    fio.vetModulo[1].Modulo == ModuloEnum.MOTOR_TRIFASICO6)
                            {
                                if (j == 8 || j == 9)
                                    d++;
                            }
                            else if (fio.vetModulo[0].Modulo == ModuloEnum.CONTATOR ||
                                    fio.vetModulo[1].Modulo == ModuloEnum.CONTATOR)
                            {
                                if (j == 11 || j == 13 || j == 15 || j == 17 || j == 19)
                                    d++;
                            }
                            else if (fio.vetModulo[0].Modulo == ModuloEnum.SINALEIROS_BOTOES ||
                                    fio.vetModulo[1].Modulo == ModuloEnum.SINALEIROS_BOTOES)
                            {
                                if (j == 11 || j == 13 || j == 15 || j == 17 || j == 19)
                                    d++;
                            }
                            else if (fio.vetModulo[0].Modulo == ModuloEnum.TEMPORIZADOR_ESTRELA_TRIANGULO ||
                                    fio.vetModulo[1].Modulo == ModuloEnum.TEMPORIZADOR_ESTRELA_TRIANGULO)
                            {
                                if (j == 11 || j == 13 || j == 15 || j == 17 || j == 19)
                                    d++;
                            }
                        }
                    }
                }

                // The supply passes with 6 to 16 matching wires. For example, three breaker wires
                // plus three phase-relay wires give 6.
                if (d > 0 && d >= 6 && d <= 16)
                    estado8 = true;
            }
            else if (modulo.Modulo == ModuloEnum.DISJUNTOR_TRIPOLAR)
            {
                d = 0;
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
                                    d++;
                            }
                            else if (fio.vetModulo[0].Modulo == ModuloEnum.RELE_FALTA_FASE ||
                                    fio.vetModulo[1].Modulo == ModuloEnum.RELE_FALTA_FASE)
                            {
                                if (j == 0 || j == 2 || j == 4)
                                    d++;
                            }
                            else if (fio.vetModulo[0].Modulo == ModuloEnum.CONTATOR ||
                                    fio.vetModulo[1].Modulo == ModuloEnum.CONTATOR)
                            {
                                if (j == 1 || j == 3 || j == 5)
                                    d++;
                            }
                        }
                    }
                }

                // The breaker needs 6 to 9 matching wires: line-side terminals 0, 2 and 4 and
                // load-side terminals 1, 3 and 5.
                if (d > 0 && d >= 6 && d <= 9)
                    estado9 = true;
            }
            else if (modulo.Modulo == ModuloEnum.CONTATOR)
            {
                d = 0;
                for (j = 0; j < modulo.vetFios.Length; j++)
                {
                    for (k = 0; k < modulo.vetFios[j].Count; k++)
                    {
                        Fio fio = modulo.vetFios[j][k];
                        if (fio != null)
                        {
                            // The self-comparison skips the module's own side of the wire, so only
                            // links to another contactor count here.
                            if ((fio.vetModulo[0] != modulo && fio.vetModulo[0].Modulo == ModuloEnum.CONTATOR) ||
                               (fio.vetModulo[1] != modulo && fio.vetModulo[1].Modulo == ModuloEnum.CONTATOR))
                            {
                                if (j == 0 || j == 1 || j == 4 || j == 5 || j == 6 || j == 7 || j == 8 || j == 10 || j == 11 || j == 12 || j == 13 || j == 14 || j == 15)
                                    d++;
                            }
                            else if (fio.vetModulo[0].Modulo == ModuloEnum.SINALEIROS_BOTOES ||
                                    fio.vetModulo[1].Modulo == ModuloEnum.SINALEIROS_BOTOES)
                            {
                                if (j == 0 || j == 4 || j == 5 || j == 6 || j == 7 || j == 8 || j == 9)
                                    d++;
                            }
                            else if (fio.vetModulo[0].Modulo == ModuloEnum.TEMPORIZADOR_ESTRELA_TRIANGULO ||
                                    fio.vetModulo[1].Modulo == ModuloEnum.TEMPORIZADOR_ESTRELA_TRIANGULO)
                            {
                                if (j == 5 || j == 7 || j == 8 || j == 9)
                                    d++;
                            }
                            else if (fio.vetModulo[0].Modulo == ModuloEnum.ALIMENTACAO ||
                                    fio.vetModulo[1].Modulo == ModuloEnum.ALIMENTACAO)
                            {
                                if (j == 9)
                                    d++;
                            }
                            else if (fio.vetModulo[0].Modulo == ModuloEnum.DISJUNTOR_TRIPOLAR ||
                                    fio.vetModulo[1].Modulo == ModuloEnum.DISJUNTOR_TRIPOLAR)
                            {
                                if (j == 10 || j == 12 || j == 14)
                                    d++;
                            }
                            else if (fio.vetModulo[0].Modulo == ModuloEnum.AUTOTRANSFORMADOR ||
                                    fio.vetModulo[1].Modulo == ModuloEnum.AUTOTRANSFORMADOR)
                            {
                                if (j == 10 || j == 11 || j == 12 || j == 13 || j == 14 || j == 15)
                                    d++;
                            }
                            else if (fio.vetModulo[0].Modulo == ModuloEnum.RELE_TERMICO ||
                                    fio.vetModulo[1].Modulo == ModuloEnum.RELE_TERMICO)
                            {
                                if (j == 11 || j == 13 || j == 15)
                                    d++;
                            }
                        }
                    }
                }

                // A contactor with no matching wires is left alone. An out-of-range one clears
                // estado10 and breaks out of the whole module loop, so modules after it are not
                // checked for wiring.
                if (d > 0)
                {
                    if (d >= 5 && d <= 26)
                        estado10 = true;
                    else
                    {
                        estado10 = false;
                        break;
                    }
                }
            }
            else if (modulo.Modulo == ModuloEnum.RELE_FALTA_FASE)
            {
                d = 0;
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
                                    d++;
                            }
                            else if (fio.vetModulo[0].Modulo == ModuloEnum.DISJUNTOR_TRIPOLAR ||
                                    fio.vetModulo[1].Modulo == ModuloEnum.DISJUNTOR_TRIPOLAR)
                            {
                                if (j == 0 || j == 1 || j == 2)
                                    d++;
                            }
                            else if (fio.vetModulo[0].Modulo == ModuloEnum.RELE_TERMICO ||
                                    fio.vetModulo[1].Modulo == ModuloEnum.RELE_TERMICO)
                            {
                                if (j == 5)
                                    d++;
                            }
                        }
                    }
                }

                // The phase-fault relay passes with 5 to 20 matching wires.
                if (d > 0 && d >= 5 && d <= 20)
                    estado15 = true;
            }
            else if (modulo.Modulo == ModuloEnum.AUTOTRANSFORMADOR)
            {
                d = 0;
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
                                if (j == 0 || j == 1 || j == 2 || j == 7 || j == 8 || j == 9 || j == 13 || j == 14 || j == 15 || j == 17)
                                    d++;
                            }
                            else if (fio.vetModulo[0].Modulo == ModuloEnum.RELE_TERMICO ||
                                    fio.vetModulo[1].Modulo == ModuloEnum.RELE_TERMICO)
                            {
                                if (j == 7 || j == 8 || j == 9)
                                    d++;
                            }
                            else if (fio.vetModulo[0].Modulo == ModuloEnum.BOTAO_EMERGENCIA ||
                                    fio.vetModulo[1].Modulo == ModuloEnum.BOTAO_EMERGENCIA)
                            {
                                if (j == 16)
                                    d++;
                            }
                            else if (fio.vetModulo[0].Modulo == ModuloEnum.SINALEIROS_BOTOES ||
                                    fio.vetModulo[1].Modulo == ModuloEnum.SINALEIROS_BOTOES)
                            {
                                if (j == 17)
                                    d++;
                            }
                        }
                    }
                }

                // The autotransformer passes only with 11 to 13 matching wires.
                if (d >= 11 && d <= 13)
                    estado16 = true;
            }
            else if (modulo.Modulo == ModuloEnum.RELE_TERMICO)
            {
                d = 0;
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
                                    d++;
                            }
                            else if (fio.vetModulo[0].Modulo == ModuloEnum.BOTAO_EMERGENCIA ||
                                    fio.vetModulo[1].Modulo == ModuloEnum.BOTAO_EMERGENCIA)
                            {
                                if (j == 3)
                                    d++;
                            }
                            else if (fio.vetModulo[0].Modulo == ModuloEnum.CONTATOR ||
                                    fio.vetModulo[1].Modulo == ModuloEnum.CONTATOR)
                            {
                                if (j == 4 || j == 6 || j == 8)
                                    d++;
                            }
                            else if (fio.vetModulo[0].Modulo == ModuloEnum.MOTOR_TRIFASICO6 ||
                                    fio.vetModulo[1].Modulo == ModuloEnum.MOTOR_TRIFASICO6)
                            {
                                if (j == 5 || j == 7 || j == 9)
                                    d++;
                            }
                        }
                    }
                }

                // The thermal relay needs exactly 8 matching wires. One more or one fewer fails
                // it.
                if (d == 8)
                    estado13 = true;
            }
            else if (modulo.Modulo == ModuloEnum.SINALEIROS_BOTOES)
            {
                d = 0;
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
                                    d++;
                            }
                            else if (fio.vetModulo[0].Modulo == ModuloEnum.ALIMENTACAO ||
                                    fio.vetModulo[1].Modulo == ModuloEnum.ALIMENTACAO)
                            {
                                if (j == 1 || j == 2)
                                    d++;
                            }
                            else if (fio.vetModulo[0].Modulo == ModuloEnum.TEMPORIZADOR_ESTRELA_TRIANGULO ||
                                    fio.vetModulo[1].Modulo == ModuloEnum.TEMPORIZADOR_ESTRELA_TRIANGULO)
                            {
                                if (j == 1 || j == 2)
                                    d++;
                            }
                            else if (fio.vetModulo[0].Modulo == ModuloEnum.SINALEIROS_BOTOES &&
                                    fio.vetModulo[1].Modulo == ModuloEnum.SINALEIROS_BOTOES)
                            {
                                if (j == 1 || j == 2 || j == 4 || j == 7 || j == 8)
                                    d++;
                            }
                            else if (fio.vetModulo[0].Modulo == ModuloEnum.AUTOTRANSFORMADOR ||
                                    fio.vetModulo[1].Modulo == ModuloEnum.AUTOTRANSFORMADOR)
                            {
                                if (j == 6)
                                    d++;
                            }
                        }
                    }
                }

                // Like the contactor check, an out-of-range button module clears estado17 and
                // stops the wiring loop for all later modules.
                if (d > 0)
                {
                    if (d >= 2 && d <= 14)
                        estado17 = true;
                    else
                    {
                        estado17 = false;
                        break;
                    }
                }
            }
            else if (modulo.Modulo == ModuloEnum.BOTAO_EMERGENCIA)
            {
                d = 0;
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
                                    d++;
                            }
                            else if (fio.vetModulo[0].Modulo == ModuloEnum.AUTOTRANSFORMADOR ||
                                    fio.vetModulo[1].Modulo == ModuloEnum.AUTOTRANSFORMADOR)
                            {
                                if (j == 3)
                                    d++;
                            }
                        }
                    }
                }

                // The emergency button needs exactly 2 matching wires: terminal 2 to the thermal
                // relay and terminal 3 to the autotransformer.
                if (d == 2)
                    estado14 = true;
            }
            else if (modulo.Modulo == ModuloEnum.MOTOR_TRIFASICO6)
            {
                d = 0;
                for (j = 0; j < modulo.vetFios.Length; j++)
                {
                    for (k = 0; k < modulo.vetFios[j].Count; k++)
                    {
                        Fio fio = modulo.vetFios[j][k];
                        if (fio != null)
                        {
                            // Motor terminal 6 counts only toward the supply. Every other motor
                            // terminal counts toward the thermal relay, or toward wires between
                            // motor terminals.
                            if (fio.vetModulo[0].Modulo == ModuloEnum.RELE_TERMICO ||
                               fio.vetModulo[1].Modulo == ModuloEnum.RELE_TERMICO)
                            {
                                if (j != 6)
                                    d++;
                            }
                            else if (fio.vetModulo[0].Modulo == ModuloEnum.ALIMENTACAO ||
                                    fio.vetModulo[1].Modulo == ModuloEnum.ALIMENTACAO)
                            {
                                if (j == 6)
                                    d++;
                            }
                            else if (fio.vetModulo[0].Modulo == ModuloEnum.MOTOR_TRIFASICO6 &&
                                    fio.vetModulo[1].Modulo == ModuloEnum.MOTOR_TRIFASICO6)
                            {
                                if (j != 6)
                                    d++;
                            }
                        }
                    }
                }

                // The motor passes with 8 to 10 matching wires.
                if (d > 7 && d < 11)
                    estado18 = true;
            }
        }

        // All nine wiring flags must be set. estado11 and estado12 take no part in this check.
        if (estado8 == true &&
           estado9 == true &&
           estado10 == true &&
           estado13 == true &&
           estado16 == true &&
           estado15 == true &&
           estado18 == true &&
           estado14 == true &&
           estado17 == true)
            CorrecaoManager.g_todasPecasConectadasCorretas = true;

        #endregion

        #region "CORRECAO AUTOMATICA - CHECAR FUNCIONAMENTO"

        // Powers up the supply and the breaker and sets the module states, calling Validar after
        // each change so that later modules see the updated energy state.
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
                // DESENERGIZADO missing from Erro is read as energized throughout the operation
                // checks.
                if (!modulo.Erro.Contains(ErroEnum.DESENERGIZADO))
                    bt1 = true;
            }
            else if (modulo.Modulo == ModuloEnum.BOTAO_EMERGENCIA)
            {
                /* inicializando o botao de emergencia em desligado*/
                modulo.taLigado = false;
                Win.g_res.levelMain.validaManager.Validar();
                if (!modulo.Erro.Contains(ErroEnum.DESENERGIZADO))
                    bt3 = true;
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
        bt6 = false;
        // Presses and releases green, then red, on each button module in list order. It stops at
        // the first module that leaves the motor energized, so bt6 means some press sequence
        // energized the motor.
        for (i = 0; i < ModuloBase.g_VetModulos.Count; i++)
        {
            ModuloBase modulo = ModuloBase.g_VetModulos[i];
            if (modulo.Modulo == ModuloEnum.SINALEIROS_BOTOES)
            {
                /* ligando o botao*/
                ((ModuloSinaleirosBotoes)modulo).botaoVerdePress = true;
                // Each press and each release is validated separately, so the circuit sees a
                // momentary pulse and not a held button.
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
                            bt6 = true;

                        break;
                    }
                }
                if (bt6)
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
                            bt6 = true;

                        break;
                    }
                }
                if (bt6)
                    break;
            }
        }

        /* checa o leitor de ligados*/
        for (i = 0; i < ModuloBase.g_VetModulos.Count; i++)
        {
            ModuloBase modulo = ModuloBase.g_VetModulos[i];
            if (modulo.Modulo == ModuloEnum.CONTATOR)
            {
                if (!modulo.Erro.Contains(ErroEnum.DESENERGIZADO))
                {
                    // cont1 to cont3 hold the first three energized contactors for the second pass.
                    if (cont1 == null)
                        cont1 = (ModuloContator)modulo;
                    else if (cont2 == null)
                        cont2 = (ModuloContator)modulo;
                    else if (cont3 == null)
                        cont3 = (ModuloContator)modulo;
                    bt4 = true;
                }
            }
            else if (modulo.Modulo == ModuloEnum.RELE_TERMICO)
            {
                if (!modulo.Erro.Contains(ErroEnum.DESENERGIZADO))
                    bt5 = true;
            }
            else if (modulo.Modulo == ModuloEnum.TEMPORIZADOR_ONDELAY)
            {
                if (!modulo.Erro.Contains(ErroEnum.DESENERGIZADO))
                    bt7 = true;
            }
            else if (modulo.Modulo == ModuloEnum.RELE_FALTA_FASE)
            {
                if (!modulo.Erro.Contains(ErroEnum.DESENERGIZADO))
                    bt8 = true;
            }
        }
        Win.g_res.levelMain.validaManager.Validar();

        /* checa o Disjuntor Tripolar */
        for (i = 0; i < ModuloBase.g_VetModulos.Count; i++)
        {
            ModuloBase modulo = ModuloBase.g_VetModulos[i];
            if (modulo.Modulo == ModuloEnum.DISJUNTOR_TRIPOLAR)
            {
                if (!modulo.Erro.Contains(ErroEnum.DESENERGIZADO))
                    bt1 = true;
            }
            else if (modulo.Modulo == ModuloEnum.BOTAO_EMERGENCIA)
            {
                if (!modulo.Erro.Contains(ErroEnum.DESENERGIZADO))
                    bt3 = true;
            }
            else if (modulo.Modulo == ModuloEnum.AUTOTRANSFORMADOR)
            {
                if (!modulo.Erro.Contains(ErroEnum.DESENERGIZADO))
                    bt9 = true;
            }
        }
        Win.g_res.levelMain.validaManager.Validar();

        /* verifica se o motor está energizado para poder testar a troca de fase*/
        for (i = 0; i < ModuloBase.g_VetModulos.Count; i++)
        {
            ModuloBase m = ModuloBase.g_VetModulos[i];
            if (m.Modulo == ModuloEnum.MOTOR_TRIFASICO6)
            {
                if (!m.Erro.Contains(ErroEnum.DESENERGIZADO))
                    bt2 = true;

                // Keeps the motor's phase order from the first start so it can be compared after
                // the restart.
                estado11 = ((ModuloMotorTrifasico6)m).FasesTrocadas;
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
                Win.g_res.levelMain.validaManager.Validar();
                /* liga a alimentação*/
                modulo.taLigado = true;
                Win.g_res.levelMain.validaManager.Validar();
            }
        }

        /* checa o liga da sinaleiro*/
        bt6 = false;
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
                            bt6 = true;

                        break;
                    }
                }
                if (bt6)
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
                            bt6 = true;

                        break;
                    }
                }
                if (bt6)
                    break;
            }
        }

        /* checa o leitor de ligados*/
        for (i = 0; i < ModuloBase.g_VetModulos.Count; i++)
        {
            ModuloBase modulo = ModuloBase.g_VetModulos[i];
            if (modulo.Modulo == ModuloEnum.CONTATOR)
            {
                if (!modulo.Erro.Contains(ErroEnum.DESENERGIZADO))
                {
                    // Only a contactor not energized in the first pass sets bt4 here.
                    if (cont1 != (ModuloContator)modulo && cont2 != (ModuloContator)modulo && cont3 != (ModuloContator)modulo)
                        bt4 = true;
                }
            }
            else if (modulo.Modulo == ModuloEnum.RELE_TERMICO)
            {
                if (!modulo.Erro.Contains(ErroEnum.DESENERGIZADO))
                    bt5 = true;
            }
            else if (modulo.Modulo == ModuloEnum.TEMPORIZADOR_ONDELAY)
            {
                if (!modulo.Erro.Contains(ErroEnum.DESENERGIZADO))
                    bt7 = true;
            }
            else if (modulo.Modulo == ModuloEnum.RELE_FALTA_FASE)
            {
                if (!modulo.Erro.Contains(ErroEnum.DESENERGIZADO))
                    bt8 = true;
            }
        }
        Win.g_res.levelMain.validaManager.Validar();

        /* checa o Disjuntor Tripolar */
        for (i = 0; i < ModuloBase.g_VetModulos.Count; i++)
        {
            ModuloBase modulo = ModuloBase.g_VetModulos[i];
            if (modulo.Modulo == ModuloEnum.DISJUNTOR_TRIPOLAR)
            {
                if (!modulo.Erro.Contains(ErroEnum.DESENERGIZADO))
                    bt1 = true;
            }
            else if (modulo.Modulo == ModuloEnum.BOTAO_EMERGENCIA)
            {
                if (!modulo.Erro.Contains(ErroEnum.DESENERGIZADO))
                    bt3 = true;
            }
        }
        Win.g_res.levelMain.validaManager.Validar();

        /* verifica se o motor continua energizado e se as fases foram trocadas*/
        for (i = 0; i < ModuloBase.g_VetModulos.Count; i++)
        {
            ModuloBase m = ModuloBase.g_VetModulos[i];
            if (m.Modulo == ModuloEnum.MOTOR_TRIFASICO6)
            {
                if (!m.Erro.Contains(ErroEnum.DESENERGIZADO))
                    bt10 = true;

                // Ends true only when the phase order changed between the two starts. It turns
                // true-then-false, or false-then-true, into true, and equal readings into false.
                if (estado11)
                    estado11 = !((ModuloMotorTrifasico6)m).FasesTrocadas;
                else
                    estado11 = ((ModuloMotorTrifasico6)m).FasesTrocadas;
            }
        }

        // Every operation flag must be set before the protective-device cycle runs.
        if (bt1 == true &&
           bt3 == true &&
           bt5 == true &&
           bt9 == true &&
           bt6 == true &&
           bt4 == true &&
           bt7 == true &&
           bt8 == true &&
           bt2 == true &&
           bt10 == true)
            CorrecaoManager.g_sistemaEnergizadoCorreto = true;

        /* faz mais um ciclo de checagem */
        if (CorrecaoManager.g_sistemaEnergizadoCorreto == true)
        {
            /* liga o botao de emergencia*/
            for (i = 0; i < ModuloBase.g_VetModulos.Count; i++)
            {
                ModuloBase modulo = ModuloBase.g_VetModulos[i];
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
                    if (!modulo.Erro.Contains(ErroEnum.DESENERGIZADO))
                        bt2 = false;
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
                    Win.g_res.levelMain.validaManager.Validar();
                }
            }

            // Restarts with green and red after the emergency stop is released. bt6 shows whether
            // the motor ran.
            bt6 = false;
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
                                bt6 = true;

                            break;
                        }
                    }
                    if (bt6)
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
                                bt6 = true;

                            break;
                        }
                    }
                    if (bt6)
                        break;
                }
            }

            if (bt6 == true)
            {
                /* se ele ligou inicialmente de inverter o ciclo da sinaleiro*/
                bt6 = false;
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
                                if (m.Erro.Contains(ErroEnum.DESENERGIZADO))
                                    bt6 = true;

                                break;
                            }
                        }
                        if (bt6)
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
                                if (m.Erro.Contains(ErroEnum.DESENERGIZADO))
                                    bt6 = true;

                                break;
                            }
                        }
                        if (bt6)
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
                    if (!modulo.Erro.Contains(ErroEnum.DESENERGIZADO))
                        bt2 = false;
                }
            }

            /* ligando o botao verde para retornar ao padrao*/
            /* checa o liga da sinaleiro*/
            for (i = 0; i < ModuloBase.g_VetModulos.Count; i++)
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

            /* desliga o rele térmico*/
            for (i = 0; i < ModuloBase.g_VetModulos.Count; i++)
            {
                ModuloBase modulo = ModuloBase.g_VetModulos[i];
                if (modulo.Modulo == ModuloEnum.RELE_TERMICO)
                {
                    /* desligando o rele termico*/
                    modulo.taLigado = false;
                    Win.g_res.levelMain.validaManager.Validar();
                }
            }

            /* checa o leitor de ligados*/
            for (i = 0; i < ModuloBase.g_VetModulos.Count; i++)
            {
                // With the thermal relay open, any energized motor or contactor clears bt5.
                ModuloBase modulo = ModuloBase.g_VetModulos[i];
                if (modulo.Modulo == ModuloEnum.MOTOR_TRIFASICO6)
                {
                    if (!modulo.Erro.Contains(ErroEnum.DESENERGIZADO))
                        bt5 = false;
                }
                else if (modulo.Modulo == ModuloEnum.CONTATOR)
                {
                    if (!modulo.Erro.Contains(ErroEnum.DESENERGIZADO))
                        bt5 = false;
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
                    Win.g_res.levelMain.validaManager.Validar();
                }
            }

            /* ligando o botao verde para retornar ao padrao*/
            /* checa o liga da sinaleiro*/
            for (i = 0; i < ModuloBase.g_VetModulos.Count; i++)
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

            /* desliga o disjuntor*/
            for (i = 0; i < ModuloBase.g_VetModulos.Count; i++)
            {
                ModuloBase modulo = ModuloBase.g_VetModulos[i];
                if (modulo.Modulo == ModuloEnum.DISJUNTOR_TRIPOLAR)
                {
                    /* desligando o disjuntor tripolar*/
                    modulo.taLigado = false;
                    Win.g_res.levelMain.validaManager.Validar();
                }
            }

            /* checa o leitor de ligados*/
            for (i = 0; i < ModuloBase.g_VetModulos.Count; i++)
            {
                ModuloBase modulo = ModuloBase.g_VetModulos[i];
                // With the breaker open, an energized motor clears bt1.
                if (modulo.Modulo == ModuloEnum.MOTOR_TRIFASICO6)
                {
                    if (!modulo.Erro.Contains(ErroEnum.DESENERGIZADO))
                        bt1 = false;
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
                    Win.g_res.levelMain.validaManager.Validar();
                }
            }

            /* ligando o botao verde para retornar ao padrao*/
            /* checa o liga da sinaleiro*/
            for (i = 0; i < ModuloBase.g_VetModulos.Count; i++)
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

            /* desliga o rele de falta de fase*/
            for (i = 0; i < ModuloBase.g_VetModulos.Count; i++)
            {
                ModuloBase modulo = ModuloBase.g_VetModulos[i];
                if (modulo.Modulo == ModuloEnum.RELE_FALTA_FASE)
                {
                    /* desligando o rele de falta de fase*/
                    modulo.taLigado = false;
                    Win.g_res.levelMain.validaManager.Validar();
                }
            }

            /* checa se o motor está desligado para resetar ele */
            for (i = 0; i < ModuloBase.g_VetModulos.Count; i++)
            {
                ModuloBase modulo = ModuloBase.g_VetModulos[i];
                if (modulo.Modulo == ModuloEnum.MOTOR_TRIFASICO6)
                {
                    // With the phase relay open, an energized motor clears bt8, which fails the
                    // final test below.
                    if (!modulo.Erro.Contains(ErroEnum.DESENERGIZADO))
                        bt8 = false;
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
                    Win.g_res.levelMain.validaManager.Validar();
                }
            }

            /* se durante as apertadas dos botoes qualquer pecas nao estiver funcionando, encerra a checagem final*/
            if (bt1 == false ||
               bt3 == false ||
               bt5 == false ||
               bt4 == false ||
               bt2 == false ||
               bt10 == false ||
               estado11 == false ||
               bt8 == false)
                CorrecaoManager.g_sistemaEnergizadoCorreto = false;
        }

        // The report receives only bt2, which is whether the motor ran and then stopped under the
        // emergency stop.
        CorrecaoManager.EscreveRelatorio(bt2);

        #endregion
    }
}
