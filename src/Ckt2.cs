/*
 * Grades the circuit built from the modules in ModuloBase.g_VetModulos and writes the outcome into
 * static CorrecaoManager flags, all from inside the Ckt2 constructor. It first counts each module
 * type to flag extra or missing pieces. It then counts, for each module, the wires on chosen
 * terminal indices whose other end has an expected type. Next it drives the circuit by switching
 * taLigado and pressing panel buttons, calling Validar after every change and reading each
 * module's DESENERGIZADO error to see what is powered. If that start test passes, a final phase
 * checks that the emergency button, the stop button, the relay trip and the breaker each remove
 * power, and EscreveRelatorio ends the run.
 */
using UnityEngine;
using System;
using System.Collections;                                               // lista sem generic.
using System.Xml.Serialization;


/// <summary>
/// Declares no fields and no other members. Constructing an instance runs the whole check once and
/// leaves nothing on the object, so results can only be read from CorrecaoManager.
/// </summary>
public class Ckt2
{
    /// <summary>
    /// Runs every stage in a fixed sequence on the shared module list. Later stages depend on the
    /// taLigado and button state left by earlier ones, so moving a block changes what each Validar
    /// call sees. The constructor never sets g_pecasAmais, g_qtdPecasCorreta or
    /// g_todasPecasConectadasCorretas to false, so a true value set before it runs survives.
    /// </summary>
    public Ckt2()
    {
        // j and k are reused as loop indices across all stages. Inside the wire loops, k is also
        // the terminal index that the per-terminal rules test.
        int j = 0;
        int k = 0;
        // These per-type counts come from the first scan. A count above 1 marks extra pieces, and
        // a count of 0 marks a missing piece.
        int qtdDisjuntorTripolar = 0;
        int qtdRele = 0;
        int qtdContator = 0;
        int qtdLigaDesliga = 0;
        int qtdEmergencia = 0;
        // Each starts true and drops to false only when the matching count is zero. They feed only
        // the missing-pieces check.
        bool temLigaDesliga = true;
        bool temEmergencia = true;
        bool temContator = true;
        bool temDisjuntorTripolar = true;
        bool temRele = true;
        // motorAcionado records the outcome of the button searches. The five *Energizado flags
        // record which modules lacked DESENERGIZADO. All start false, are raised during the start
        // test, and may be lowered again in the final phase.
        bool motorAcionado = false;
        bool emergenciaEnergizada = false;
        bool disjuntorEnergizado = false;
        bool contatorEnergizado = false;
        bool releEnergizado = false;
        bool motorEnergizado = false;
        // Each is set true when any module of that type ends its wire count inside the accepted
        // range. Nothing sets them back to false, so with several modules of one type a single
        // passing module is enough.
        bool todasConexoesAlimentacaoCheck = false;
        bool todasConexoesDisjuntorCheck = false;
        bool todasConexoesContatorCheck = false;
        bool todasConexoesReleCheck = false;
        bool todasConexoesMotorCheck = false;
        bool todasConexoesEmergenciaCheck = false;
        bool todasConexoesLigaDesligaCheck = false;
        // Holds the running wire count for the module being inspected. It is reset to 0 at the top
        // of each per-module block.
        int qtdConexoes = 0;


        //Peças a mais;
        for (j = 0; j < ModuloBase.g_VetModulos.Count; j++)
        {
            // MOTOR_TRIFASICO6 and ALIMENTACAO are not counted in this scan, so having none or
            // several of them affects neither the extra-pieces flag nor the missing-pieces flag.
            ModuloBase modBase = ModuloBase.g_VetModulos[j];
            if (modBase.Modulo == ModuloEnum.SINALEIROS_BOTOES)
            {
                qtdLigaDesliga++;
            }
            else if (modBase.Modulo == ModuloEnum.BOTAO_EMERGENCIA)
            {
                qtdEmergencia++;
            }
            else if (modBase.Modulo == ModuloEnum.CONTATOR)
            {
                qtdContator++;
            }
            else if (modBase.Modulo == ModuloEnum.DISJUNTOR_TRIPOLAR)
            {
                qtdDisjuntorTripolar++;
            }
            else if (modBase.Modulo == ModuloEnum.RELE_TERMICO)
            {
                qtdRele++;
            }
        }
        // Example: if every counted type is present once except BOTAO_EMERGENCIA, qtdEmergencia
        // stays 0, temEmergencia becomes false, and g_qtdPecasCorreta is not set.
        if (qtdLigaDesliga == 0)
        {
            temLigaDesliga = false;
        }
        if (qtdEmergencia == 0)
        {
            temEmergencia = false;
        }
        if (qtdContator == 0)
        {
            temContator = false;
        }
        if (qtdDisjuntorTripolar == 0)
        {
            temDisjuntorTripolar = false;
        }
        if (qtdRele == 0)
        {
            temRele = false;
        }

        
        // Any type present twice or more raises g_pecasAmais. For example, two CONTATOR modules
        // give qtdContator = 2, and the flag is set even if everything else is correct. The
        // missing-pieces test below is independent, so both flags can end up true together.
        if (qtdLigaDesliga > 1 || qtdEmergencia > 1 || qtdContator > 1 || qtdDisjuntorTripolar > 1 || qtdRele > 1)
        {
            CorrecaoManager.g_pecasAmais = true;
        }


        //Peças a menos:
        if ( temLigaDesliga == true && temEmergencia == true && temContator == true && temDisjuntorTripolar == true && temRele == true )
        {
            // Set only when all five counted types appear at least once.
            CorrecaoManager.g_qtdPecasCorreta = true;
        }



        //Cordenadas Todas conexões das peças:
        for ( j = 0; j < ModuloBase.g_VetModulos.Count; j++ )
        {
            // For each module, this walks every terminal list vetFios[k] and counts the wires
            // where either vetModulo[0] or vetModulo[1] has an expected type and k is an allowed
            // terminal. In the if/else-if chain, a wire is checked only against the first type it
            // matches. A wire is counted once for each terminal list it appears in.
            ModuloBase modBase = ModuloBase.g_VetModulos[j];

            //Verificação do módulo de ALIMENTAÇÃO 
            if ( modBase.Modulo == ModuloEnum.ALIMENTACAO )
            {
                // Null entries in a terminal list are skipped. vetFios[k] itself and both
                // vetModulo ends are dereferenced without a check, so they must be non-null.
                qtdConexoes = 0;
                for ( k = 0; k < modBase.vetFios.Length; k++ )
                {
                   for (int i = 0; i < modBase.vetFios[k].Count; i++)
                   {
                       Fio fio = modBase.vetFios[k][i];
                       if (fio != null)
                       {
                          // Rules for the supply module: DISJUNTOR_TRIPOLAR wires count on k 0–5,
                          // MOTOR_TRIFASICO6 wires on k 8–9, RELE_TERMICO wires on even k 10–18,
                          // and CONTATOR or SINALEIROS_BOTOES wires on odd k 11–19.
                          if (fio.vetModulo[0].Modulo == ModuloEnum.DISJUNTOR_TRIPOLAR || fio.vetModulo[1].Modulo == ModuloEnum.DISJUNTOR_TRIPOLAR)
                          {
                             if (k == 0 || k == 1 || k == 2 || k == 3 || k == 4 || k == 5)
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
                          else if (fio.vetModulo[0].Modulo == ModuloEnum.RELE_TERMICO || fio.vetModulo[1].Modulo == ModuloEnum.RELE_TERMICO)
                          {
                            if (k == 10 || k == 12 || k == 14 || k == 16 || k == 18 )
                            {
                                qtdConexoes++;
                            }
                          }

                          else if (fio.vetModulo[0].Modulo == ModuloEnum.CONTATOR || fio.vetModulo[1].Modulo == ModuloEnum.CONTATOR)
                          {
                            if (k == 11 || k == 13 || k == 15 || k == 17 || k == 19 )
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
                       }
                    }
                }
                // Accepts 6, 7 or 8 counted wires. For example, six DISJUNTOR_TRIPOLAR wires on k
                // 0–5 give 6 and pass, and adding one motor wire on k 8 gives 7, which also
                // passes.
                if (qtdConexoes > 5 && qtdConexoes < 9)
                {
                    todasConexoesAlimentacaoCheck = true;
                }
            }


            //Verificação do módulo DISJUNTOR TRIPOLAR
            else if (modBase.Modulo == ModuloEnum.DISJUNTOR_TRIPOLAR)
            {
                qtdConexoes = 0;
                for (k = 0; k < modBase.vetFios.Length; k++)
                {
                   for (int i = 0; i < modBase.vetFios[k].Count; i++)
                   {
                       Fio fio = modBase.vetFios[k][i];
                       if (fio != null)
                       {
                           // Only ALIMENTACAO wires on k 0, 2, 4 and CONTATOR wires on k 1, 3, 5
                           // are counted. Wires to other types, or on other terminals, are
                           // ignored.
                           if(fio.vetModulo[0].Modulo == ModuloEnum.ALIMENTACAO || fio.vetModulo[1].Modulo == ModuloEnum.ALIMENTACAO)
                           {
                               if(k == 0 || k == 2 || k == 4)
                               {
                                   qtdConexoes++;
                               }
                           }
                           else if(fio.vetModulo[0].Modulo == ModuloEnum.CONTATOR || fio.vetModulo[1].Modulo == ModuloEnum.CONTATOR)
                           {
                               if(k == 1 || k == 3 || k == 5)
                               {
                                   qtdConexoes++;
                               }
                           }
                       }
                    }
                }
                // Needs exactly 6, such as three supply wires plus three CONTATOR wires. A seventh
                // matching wire, for example a second ALIMENTACAO wire on k 0, makes the total 7
                // and the check fails.
                if (qtdConexoes == 6)
                {
                    todasConexoesDisjuntorCheck = true;
                }
            }



            //Verificação do módulo of CONTATOR      
            else if (modBase.Modulo == ModuloEnum.CONTATOR)
            {
                qtdConexoes = 0;
                for (k = 0; k < modBase.vetFios.Length; k++)
                {
                    for (int i = 0; i < modBase.vetFios[k].Count; i++)
                   {
                       Fio fio = modBase.vetFios[k][i];
                       if (fio != null)
                       {
                          // Rules for the CONTATOR module: DISJUNTOR_TRIPOLAR counts on k 10, 12,
                          // 14; RELE_TERMICO on k 11, 13, 15; ALIMENTACAO on k 9;
                          // SINALEIROS_BOTOES on k 4 or 5. A wire with CONTATOR at both ends
                          // counts on k 5 or 9.
                          if (fio.vetModulo[0].Modulo == ModuloEnum.DISJUNTOR_TRIPOLAR || fio.vetModulo[1].Modulo == ModuloEnum.DISJUNTOR_TRIPOLAR)            //Disjuntor->Contator
                          {
                             if(k == 10 || k == 12 || k == 14)
                             {
                                 qtdConexoes++;
                             }
                          }
                          else if(fio.vetModulo[0].Modulo == ModuloEnum.RELE_TERMICO || fio.vetModulo[1].Modulo == ModuloEnum.RELE_TERMICO)                        //Contator->Rele
                          {
                             if (k == 11 || k == 13 || k == 15)
                             {
                                 qtdConexoes++;
                             }
                          }
                          else if (fio.vetModulo[0].Modulo == ModuloEnum.ALIMENTACAO || fio.vetModulo[1].Modulo == ModuloEnum.ALIMENTACAO)                       //Contator->Alimentação
                          {
                             if (k == 9)
                             {
                                 qtdConexoes++;
                             }
                          }
                          else if (fio.vetModulo[0].Modulo == ModuloEnum.SINALEIROS_BOTOES || fio.vetModulo[1].Modulo == ModuloEnum.SINALEIROS_BOTOES)
                          {
                             if (k == 4 || k == 5)
                             {
                                  qtdConexoes++;
                              }
                          }
                          else if (fio.vetModulo[0].Modulo == ModuloEnum.CONTATOR && fio.vetModulo[1].Modulo == ModuloEnum.CONTATOR)
                          {
                              if (k == 5 || k == 9)
                              {
                                  qtdConexoes++;
                              }
                          }
                       }
                    }
                }

                // Accepts 8 to 12 counted wires. For example, three DISJUNTOR_TRIPOLAR, three
                // RELE_TERMICO, one ALIMENTACAO and one SINALEIROS_BOTOES wire give 8.
                if (qtdConexoes != 0 && qtdConexoes >= 8 && qtdConexoes <= 12)
                {
                    todasConexoesContatorCheck = true;
                }
            }



            //Verificação do módulo of RELE TÉRMICO
            else if (modBase.Modulo == ModuloEnum.RELE_TERMICO)
            {
                qtdConexoes = 0;
                for (k = 0; k < modBase.vetFios.Length; k++)
                {
                   for (int i = 0; i < modBase.vetFios[k].Count; i++)
                   {
                       Fio fio = modBase.vetFios[k][i];
                       if (fio != null)
                       {
                          // Rules for the RELE_TERMICO module: CONTATOR wires count on k 4, 6, 8;
                          // MOTOR_TRIFASICO6 on k 5, 7, 9; ALIMENTACAO on k 2; BOTAO_EMERGENCIA on
                          // k 3.
                          if (fio.vetModulo[0].Modulo == ModuloEnum.CONTATOR || fio.vetModulo[1].Modulo == ModuloEnum.CONTATOR)                    //Contator->Rele
                          {
                             if (k == 4 || k == 6 || k == 8)
                             {
                                 qtdConexoes++;
                             }
                          }
                          else if(fio.vetModulo[0].Modulo == ModuloEnum.MOTOR_TRIFASICO6 || fio.vetModulo[1].Modulo == ModuloEnum.MOTOR_TRIFASICO6)                //Rele->Motor
                          {
                             if (k == 5 || k == 7 || k == 9)
                             {
                                 qtdConexoes++;
                             }
                          }
                          else if (fio.vetModulo[0].Modulo == ModuloEnum.ALIMENTACAO || fio.vetModulo[1].Modulo == ModuloEnum.ALIMENTACAO)                    //Rele->Alimentação
                          {
                             if (k == 2)
                             {
                                 qtdConexoes++;
                             }
                          }
                          else if (fio.vetModulo[0].Modulo == ModuloEnum.BOTAO_EMERGENCIA || fio.vetModulo[1].Modulo == ModuloEnum.BOTAO_EMERGENCIA)                    //Rele->Emergencia
                          {
                             if (k == 3)
                             {
                                 qtdConexoes++;
                             }
                          }
                       }
                    }
                }
                // Needs exactly 8, which one wire on each of those eight terminals gives (3 + 3 +
                // 1 + 1). A doubled wire on one terminal together with a missing one elsewhere
                // also totals 8.
                if (qtdConexoes == 8)
                {
                    todasConexoesReleCheck = true;
                }
            }


            //Verificação do módulo of MOTOR TRIFASICO
            else if (modBase.Modulo == ModuloEnum.MOTOR_TRIFASICO6)
            {
                qtdConexoes = 0;
                for (k = 0; k < modBase.vetFios.Length; k++)
                {
                   for (int i = 0; i < modBase.vetFios[k].Count; i++)
                   {
                       Fio fio = modBase.vetFios[k][i];
                       if (fio != null)
                       {
                          // Rules for the motor: a RELE_TERMICO wire counts on every terminal
                          // except k 6, ALIMENTACAO counts only on k 6, and a wire with
                          // MOTOR_TRIFASICO6 at both ends counts on k 0–5.
                          if (fio.vetModulo[0].Modulo == ModuloEnum.RELE_TERMICO || fio.vetModulo[1].Modulo == ModuloEnum.RELE_TERMICO)                    //Rele->Motor
                          {
                             if (k != 6)
                             {
                                 qtdConexoes++;
                             }
                           }
                          else if (fio.vetModulo[0].Modulo == ModuloEnum.ALIMENTACAO || fio.vetModulo[1].Modulo == ModuloEnum.ALIMENTACAO)                    //Alimentação->Motor
                          {
                             if (k == 6)
                             {
                                 qtdConexoes++;
                             }
                          }
                          else if (fio.vetModulo[0].Modulo == ModuloEnum.MOTOR_TRIFASICO6 && fio.vetModulo[1].Modulo == ModuloEnum.MOTOR_TRIFASICO6)
                          {
                             if (k == 0 || k == 1 || k == 2 || k == 3 || k == 4 || k == 5)
                             {
                                 qtdConexoes++;
                             }
                          }
                       }
                    }
                }
                // Accepts 8, 9 or 10. For example, three relay wires, one supply wire on k 6 and
                // four motor-to-motor entries give 8.
                if (qtdConexoes > 7 && qtdConexoes < 11)
                {
                    todasConexoesMotorCheck = true;
                }
            } 


            //Verificação do módulo of EMERGÊNCIA
            else if (modBase.Modulo == ModuloEnum.BOTAO_EMERGENCIA)
            {
                qtdConexoes = 0;
                for (k = 0; k < modBase.vetFios.Length; k++)
                {
                   for (int i = 0; i < modBase.vetFios[k].Count; i++)
                   {
                       Fio fio = modBase.vetFios[k][i];
                       if (fio != null)
                       {
                           // For BOTAO_EMERGENCIA, RELE_TERMICO wires count on k 2 and
                           // SINALEIROS_BOTOES wires on k 3.
                           if (fio.vetModulo[0].Modulo == ModuloEnum.RELE_TERMICO || fio.vetModulo[1].Modulo == ModuloEnum.RELE_TERMICO)                           //Rele->Emergencia
                           {
                              if (k == 2)
                              {
                                  qtdConexoes++;
                              }
                           }
                           else if (fio.vetModulo[0].Modulo == ModuloEnum.SINALEIROS_BOTOES || fio.vetModulo[1].Modulo == ModuloEnum.SINALEIROS_BOTOES)                      //Emergencia->Sinaleiros
                           {
                              if (k == 3)
                              {
                                  qtdConexoes++;
                              }
                           }
                        }
                    }
                }
                // Any total of 2 or more passes, with no upper limit. For example, one relay wire
                // plus one panel wire gives 2.
                if (qtdConexoes != 0 && qtdConexoes >= 2)
                {
                    todasConexoesEmergenciaCheck = true;
                }
            }


            //Verificação do módulo of SINALEIROS
            else if (modBase.Modulo == ModuloEnum.SINALEIROS_BOTOES)
            {
                qtdConexoes = 0;
                for (k = 0; k < modBase.vetFios.Length; k++)
                {
                   for (int i = 0; i < modBase.vetFios[k].Count; i++)
                   {
                       Fio fio = modBase.vetFios[k][i];
                       if (fio != null)
                       {
                          // For SINALEIROS_BOTOES, BOTAO_EMERGENCIA wires count on k 6. CONTATOR
                          // wires, and wires with SINALEIROS_BOTOES at both ends, count on k 2, 7,
                          // 8 or 9.
                          if (fio.vetModulo[0].Modulo == ModuloEnum.BOTAO_EMERGENCIA || fio.vetModulo[1].Modulo == ModuloEnum.BOTAO_EMERGENCIA)                        //Emergencia->Sinaleiros
                          {
                              if (k == 6)
                              {
                                  qtdConexoes++;
                              }
                          }
                          else if (fio.vetModulo[0].Modulo == ModuloEnum.CONTATOR || fio.vetModulo[1].Modulo == ModuloEnum.CONTATOR)              //Sinaleiro->Contatores
                          {
                              if (k == 2 || k == 7 || k == 8 || k == 9)
                              {
                                  qtdConexoes++;
                              }
                          }
                          else if (fio.vetModulo[0].Modulo == ModuloEnum.SINALEIROS_BOTOES && fio.vetModulo[1].Modulo == ModuloEnum.SINALEIROS_BOTOES)                        //Sinaleiro-Verde->Sinaleiros-Vermelho
                          {
                              if (k == 2 || k == 7 || k == 8 || k == 9)
                              {
                                   qtdConexoes++;  
                              }
                          }
                       }
                    }
               }
               // Accepts 3 to 7 counted wires.
               if (qtdConexoes != 0 && qtdConexoes >= 3 && qtdConexoes <= 7)
               {
                   todasConexoesLigaDesligaCheck = true;
               }
            }

        }

        // All seven per-type flags are required. If a layout has no module of some type, that flag
        // stays false and g_todasPecasConectadasCorretas is never set.
        if (todasConexoesAlimentacaoCheck == true && todasConexoesDisjuntorCheck == true && todasConexoesContatorCheck == true && todasConexoesReleCheck == true && todasConexoesMotorCheck == true && todasConexoesEmergenciaCheck == true && todasConexoesLigaDesligaCheck == true)
        {
            CorrecaoManager.g_todasPecasConectadasCorretas = true;
        }   





        //Ligando os Módulos, para teste de cada um:
        //Alimentação
        for (j = 0; j < ModuloBase.g_VetModulos.Count; j++)
        {
            // Start-up state: each ALIMENTACAO and DISJUNTOR_TRIPOLAR gets taLigado = true, with
            // Validar after each change. The breaker is read right after its own update, in list
            // order. It is read again after a later Validar, so a module that shows DESENERGIZADO
            // here can still pass.
            ModuloBase modBase = ModuloBase.g_VetModulos[j];
            if (modBase.Modulo == ModuloEnum.ALIMENTACAO)
            {
                modBase.taLigado = true;
                Win.g_res.levelMain.validaManager.Validar();
            }
            else if (modBase.Modulo == ModuloEnum.DISJUNTOR_TRIPOLAR)
            {
                modBase.taLigado = true;
                Win.g_res.levelMain.validaManager.Validar();
                if (!modBase.Erro.Contains(ErroEnum.DESENERGIZADO))
                {
                    disjuntorEnergizado = true;
                }
            }
            else if (modBase.Modulo == ModuloEnum.BOTAO_EMERGENCIA)
            {
                // BOTAO_EMERGENCIA gets taLigado = false for the start test. The final phase sets
                // the opposite value to check that power drops.
                modBase.taLigado = false;
                Win.g_res.levelMain.validaManager.Validar();
                if (!modBase.Erro.Contains(ErroEnum.DESENERGIZADO))
                {
                    emergenciaEnergizada = true;
                }
            }


        }



        // Energizando os Módulos:
        motorAcionado = false;
        // For each SINALEIROS_BOTOES module, this presses and releases botaoVerdePress, then reads
        // the first MOTOR_TRIFASICO6 in the list. If the motor lacks DESENERGIZADO, motorAcionado
        // is set and the outer loop stops. Otherwise it tries botaoVermelhoPress the same way, so
        // either button starting the motor is accepted.
        for(j = 0; j < ModuloBase.g_VetModulos.Count; j++)
        {
            ModuloBase modBase = ModuloBase.g_VetModulos[j];
            if (modBase.Modulo == ModuloEnum.SINALEIROS_BOTOES)
            {
                ((ModuloSinaleirosBotoes)modBase).botaoVerdePress = true;
                // Validar runs after both the press and the release, so the motor is read in the
                // state that follows the release.
                Win.g_res.levelMain.validaManager.Validar();
                ((ModuloSinaleirosBotoes)modBase).botaoVerdePress = false;
                Win.g_res.levelMain.validaManager.Validar();
                for (k = 0; k < ModuloBase.g_VetModulos.Count; k++)
                {
                    ModuloBase modBase2 = ModuloBase.g_VetModulos[k];
                    if (modBase2.Modulo == ModuloEnum.MOTOR_TRIFASICO6)         // testa se o motor está desenergizado
                    {
                        // The flag turns true when the motor lacks the DESENERGIZADO error, i.e.
                        // when it is running.
                        if (!modBase2.Erro.Contains(ErroEnum.DESENERGIZADO))       // se Contem Erro, a bool fica falsa, senão (esta energizado) a bool fica true
                        {
                            motorAcionado = true;                  // verifica se está desernegizado, para saber se está correto.
                        }
                        // Only the first MOTOR_TRIFASICO6 in the list is inspected. Any later
                        // motor is ignored.
                        break;
                    }
                }
                if (motorAcionado)      // verifica se está desernegizado, para saber se está correto.
                {
                    // Breaking here skips the other button, so the state left by the green press
                    // is what the later reads see.
                    break;
                }
                ((ModuloSinaleirosBotoes)modBase).botaoVermelhoPress = true;
                Win.g_res.levelMain.validaManager.Validar();
                ((ModuloSinaleirosBotoes)modBase).botaoVermelhoPress = false;
                Win.g_res.levelMain.validaManager.Validar();
                for (k = 0; k < ModuloBase.g_VetModulos.Count; k++)
                {
                    ModuloBase modBase2 = ModuloBase.g_VetModulos[k];
                    if (modBase2.Modulo == ModuloEnum.MOTOR_TRIFASICO6)         // testa se o motor está energizado
                    {
                        if (!modBase2.Erro.Contains(ErroEnum.DESENERGIZADO))        // se Contem Erro, a bool fica falsa, senão (esta energizado) a bool fica true
                        {
                            motorAcionado = true;                   // verifica se está desernegizado, para saber se está correto.
                        }
                        break;
                    }
                }
                if (motorAcionado)      // verifica se está desernegizado, para saber se está correto.
                {
                    break;
                }
            }
        }


        // Reads CONTATOR and RELE_TERMICO in the state left by the last button release, without
        // another Validar. Any one module of each type that lacks DESENERGIZADO sets its flag.
        for (j = 0; j < ModuloBase.g_VetModulos.Count; j++)
        {
            ModuloBase modBase = ModuloBase.g_VetModulos[j];
            if (modBase.Modulo == ModuloEnum.CONTATOR)
            {
                // testa se o contator está desernegizado:
                if (!modBase.Erro.Contains(ErroEnum.DESENERGIZADO))       // se Contem Erro, a bool fica falsa, senão (esta energizado) a bool fica true
                {
                    contatorEnergizado = true;                    // verifica se está desernegizado, para saber se está correto.
                }
            }
            else if (modBase.Modulo == ModuloEnum.RELE_TERMICO)
            {
                if (!modBase.Erro.Contains(ErroEnum.DESENERGIZADO))         // se Contem Erro, a bool fica falsa, senão (esta energizado) a bool fica true
                {
                    releEnergizado = true;
                }
            }
        }



        // Recomputes before the breaker and emergency button are read again. Their first reads may
        // have happened before modules later in the list had been switched.
        Win.g_res.levelMain.validaManager.Validar();



        // Only raises flags, so a true value from the first read is kept even if this read shows
        // DESENERGIZADO.
        for (j = 0; j < ModuloBase.g_VetModulos.Count; j++)
        {
            ModuloBase modBase = ModuloBase.g_VetModulos[j];
                                                            // verificação desta peça no meio da energização para poder alternar o estado da mesma de acordo com as outras para poder dar a continuidade na verificação.
            if (modBase.Modulo == ModuloEnum.DISJUNTOR_TRIPOLAR)
            {
                if (!modBase.Erro.Contains(ErroEnum.DESENERGIZADO))
                {
                    disjuntorEnergizado = true;
                }
            }
            else if (modBase.Modulo == ModuloEnum.BOTAO_EMERGENCIA)
            {
                if (!modBase.Erro.Contains(ErroEnum.DESENERGIZADO))
                {
                    emergenciaEnergizada = true;
                }
            }
        }



        // One more Validar before the motor read. motorEnergizado is kept apart from
        // motorAcionado, which was taken during the button loop.
        Win.g_res.levelMain.validaManager.Validar();


        for (j = 0; j < ModuloBase.g_VetModulos.Count; j++)
        {
            ModuloBase modBase = ModuloBase.g_VetModulos[j];
            if (modBase.Modulo == ModuloEnum.MOTOR_TRIFASICO6)          // testa se o motor está energizado
            {
                if (!modBase.Erro.Contains(ErroEnum.DESENERGIZADO))        // se Contem Erro, a bool fica falsa, senão (esta energizado) a bool fica true
                {
                    motorEnergizado = true;                    // verifica se está desernegizado, para saber se está correto.
                }
            }
        }


        // Correção de ligar energizado, se todos os booleanos estiverem true, todos os modulos envolvidos estão energizados, fazendo com que o circuito esteja energizado.
        if ( motorAcionado && emergenciaEnergizada && disjuntorEnergizado && contatorEnergizado && releEnergizado && motorEnergizado )
        {
            // Example: the motor started by a button but RELE_TERMICO still carries DESENERGIZADO.
            // releEnergizado stays false, so g_sistemaEnergizadoCorreto is neither set nor cleared
            // here.
            CorrecaoManager.g_sistemaEnergizadoCorreto = true;
        }




        // Fase final de verificação VERIFICANDO TODA VERIFICAÇÃO.
        if (CorrecaoManager.g_sistemaEnergizadoCorreto == true)
        {
            // Runs only when the start test passed. Each sub-test can clear one of the same flags,
            // and the block ends by revoking g_sistemaEnergizadoCorreto if any of them is false.
            for (j = 0; j < ModuloBase.g_VetModulos.Count; j++)
            {
                ModuloBase modBase = ModuloBase.g_VetModulos[j];
                if (modBase.Modulo == ModuloEnum.BOTAO_EMERGENCIA)
                {
                    // Emergency test: every BOTAO_EMERGENCIA gets taLigado = true. After that, the
                    // motor and contactor must carry DESENERGIZADO and no panel may show
                    // sinaleiroVerdeOn.
                    modBase.taLigado = true;
                    Win.g_res.levelMain.validaManager.Validar();
                }
            }
            for (j = 0; j < ModuloBase.g_VetModulos.Count; j++)         // verifica se todos estão Desenergizados, para então confirmar essa parte da verificação.
            {
                ModuloBase modBase = ModuloBase.g_VetModulos[j];
                if (modBase.Modulo == ModuloEnum.MOTOR_TRIFASICO6)
                {
                    // A running motor here clears motorEnergizado, so an emergency failure also
                    // shows in the value passed to EscreveRelatorio.
                    if (!modBase.Erro.Contains(ErroEnum.DESENERGIZADO))
                    {
                        motorEnergizado = false;
                    }
                }
                else if (modBase.Modulo == ModuloEnum.CONTATOR)
                {
                    // testa se o contator está desernegizado:
                    if (!modBase.Erro.Contains(ErroEnum.DESENERGIZADO))
                    {
                        contatorEnergizado = false;
                    }
                }
                else if (modBase.Modulo == ModuloEnum.SINALEIROS_BOTOES)
                {
                    ModuloSinaleirosBotoes modSina = (ModuloSinaleirosBotoes)modBase;
                    // A green lamp still on after the emergency stop fails the emergency test.
                    if (modSina.sinaleiroVerdeOn)
                    {
                        emergenciaEnergizada = false;
                    }
                }
            }
            for (j = 0; j < ModuloBase.g_VetModulos.Count; j++)
            {
                ModuloBase modBase = ModuloBase.g_VetModulos[j];
                if (modBase.Modulo == ModuloEnum.BOTAO_EMERGENCIA)
                {
                    // Returns the emergency button to its start-test state, taLigado = false,
                    // before the restart.
                    modBase.taLigado = false;
                    Win.g_res.levelMain.validaManager.Validar();
                }
            }


            // Restart using the same green-then-red search as the start test, so the stop test
            // below begins with a running motor when either button can start it.
            motorAcionado = false;
            for (j = 0; j < ModuloBase.g_VetModulos.Count; j++)
            {
                ModuloBase modBase = ModuloBase.g_VetModulos[j];
                if (modBase.Modulo == ModuloEnum.SINALEIROS_BOTOES)
                {
                    ((ModuloSinaleirosBotoes)modBase).botaoVerdePress = true;
                    Win.g_res.levelMain.validaManager.Validar();
                    ((ModuloSinaleirosBotoes)modBase).botaoVerdePress = false;
                    Win.g_res.levelMain.validaManager.Validar();
                    for (k = 0; k < ModuloBase.g_VetModulos.Count; k++)
                    {
                        ModuloBase modBase2 = ModuloBase.g_VetModulos[k];
                        if (modBase2.Modulo == ModuloEnum.MOTOR_TRIFASICO6)         // testa se o motor está energizado
                        {
                            if (!modBase2.Erro.Contains(ErroEnum.DESENERGIZADO))        // se Contem Erro, a bool fica falsa, senão (esta energizado) a bool fica true
                            {
                                motorAcionado = true;                   // verifica se está desernegizado, para saber se está correto.
                            }
                            break;
                        }
                    }
                    if (motorAcionado)      // verifica se está desernegizado, para saber se está correto.
                    {
                        break;
                    }
                    ((ModuloSinaleirosBotoes)modBase).botaoVermelhoPress = true;
                    Win.g_res.levelMain.validaManager.Validar();
                    ((ModuloSinaleirosBotoes)modBase).botaoVermelhoPress = false;
                    Win.g_res.levelMain.validaManager.Validar();
                    for (k = 0; k < ModuloBase.g_VetModulos.Count; k++)
                    {
                        ModuloBase modBase2 = ModuloBase.g_VetModulos[k];
                        if (modBase2.Modulo == ModuloEnum.MOTOR_TRIFASICO6)         // testa se o motor está energizado
                        {
                            if (!modBase2.Erro.Contains(ErroEnum.DESENERGIZADO))        // se Contem Erro, a bool fica falsa, senão (esta energizado) a bool fica true
                            {
                                motorAcionado = true;                   // verifica se está desernegizado, para saber se está correto.
                            }
                            break;
                        }
                    }
                    if (motorAcionado)      // verifica se está desernegizado, para saber se está correto.
                    {
                        break;
                    }
                }
            }
            // If the restart failed, this block is skipped and motorAcionado stays false, which by
            // itself revokes the energized result.
            if (motorAcionado)
            {
               // Reset so that only the stop test decides the flag. If neither button stops the
               // motor, it stays false and the final check revokes the result.
               motorAcionado = false;
                // Stop test: red is pressed first, then green. Here motorAcionado turns true when
                // the motor does carry DESENERGIZADO, which is the inverse of the start loops.
                for (j = 0; j < ModuloBase.g_VetModulos.Count; j++)
               {
                   ModuloBase modBase = ModuloBase.g_VetModulos[j];
                   if (modBase.Modulo == ModuloEnum.SINALEIROS_BOTOES)
                   {
                       ((ModuloSinaleirosBotoes)modBase).botaoVermelhoPress = true;
                       Win.g_res.levelMain.validaManager.Validar();
                       ((ModuloSinaleirosBotoes)modBase).botaoVermelhoPress = false;
                       Win.g_res.levelMain.validaManager.Validar();
                       for (k = 0; k < ModuloBase.g_VetModulos.Count; k++)
                       {
                           ModuloBase modBase2 = ModuloBase.g_VetModulos[k];
                           if (modBase2.Modulo == ModuloEnum.MOTOR_TRIFASICO6)         // testa se o motor está energizado
                           {
                               // No negation here, unlike the start loops: finding DESENERGIZADO
                               // is the success case.
                               if (modBase2.Erro.Contains(ErroEnum.DESENERGIZADO))
                               {
                                   motorAcionado = true;                   // verifica se está desernegizado, para saber se está correto.
                               }
                               break;
                           }
                       }
                       if (motorAcionado)      // verifica se está desernegizado, para saber se está correto.
                       {
                           break;
                       }
                       ((ModuloSinaleirosBotoes)modBase).botaoVerdePress = true;
                       Win.g_res.levelMain.validaManager.Validar();
                       ((ModuloSinaleirosBotoes)modBase).botaoVerdePress = false;
                       Win.g_res.levelMain.validaManager.Validar();
                       for (k = 0; k < ModuloBase.g_VetModulos.Count; k++)
                       {
                           ModuloBase modBase2 = ModuloBase.g_VetModulos[k];
                           if (modBase2.Modulo == ModuloEnum.MOTOR_TRIFASICO6)         // testa se o motor está energizado
                           {
                               if (modBase2.Erro.Contains(ErroEnum.DESENERGIZADO))
                               {
                                   motorAcionado = true;                   // verifica se está desernegizado, para saber se está correto.
                               }
                               break;
                           }
                       }
                       if (motorAcionado)      // verifica se está desernegizado, para saber se está correto.
                       {
                           break;
                       }
                   }
               }
            }              

            // After the stop test, a motor or contactor still without DESENERGIZADO clears its own
            // flag.
            for (j = 0; j < ModuloBase.g_VetModulos.Count; j++)         // verifica se todos estão Desenergizados, para então confirmar essa parte da verificação.
            {
                ModuloBase modBase = ModuloBase.g_VetModulos[j];
                if (modBase.Modulo == ModuloEnum.MOTOR_TRIFASICO6)
                {
                    if (!modBase.Erro.Contains(ErroEnum.DESENERGIZADO))
                    {
                        motorEnergizado = false;
                    }
                }
                else if (modBase.Modulo == ModuloEnum.CONTATOR)
                {
                    // testa se o contator está desernegizado:
                    if (!modBase.Erro.Contains(ErroEnum.DESENERGIZADO))
                    {
                        contatorEnergizado = false;
                    }
                }
            }

            // Presses and releases green on every panel so the relay trip below acts on a
            // restarted circuit. Red is not tried here.
            for (j = 0; j < ModuloBase.g_VetModulos.Count; j++)
            {
                ModuloBase modBase = ModuloBase.g_VetModulos[j];
                if (modBase.Modulo == ModuloEnum.SINALEIROS_BOTOES)
                {
                    ((ModuloSinaleirosBotoes)modBase).botaoVerdePress = true;
                    Win.g_res.levelMain.validaManager.Validar();
                    ((ModuloSinaleirosBotoes)modBase).botaoVerdePress = false;
                    Win.g_res.levelMain.validaManager.Validar();
                }
            }


            // The thermal relay is tripped by setting taLigado = false. Motor or contactor still
            // running afterwards clears releEnergizado, not the motor or contactor flags.
            for (j = 0; j < ModuloBase.g_VetModulos.Count; j++)
            {
                ModuloBase modBase = ModuloBase.g_VetModulos[j];
                if (modBase.Modulo == ModuloEnum.RELE_TERMICO)
                {
                    modBase.taLigado = false;
                    Win.g_res.levelMain.validaManager.Validar();
                }
            }       

            for (j = 0; j < ModuloBase.g_VetModulos.Count; j++)         // verifica se todos estão Desenergizados, para então confirmar essa parte da verificação.
            {
                ModuloBase modBase = ModuloBase.g_VetModulos[j];
                if (modBase.Modulo == ModuloEnum.MOTOR_TRIFASICO6)
                {
                    if (!modBase.Erro.Contains(ErroEnum.DESENERGIZADO))
                    {
                        releEnergizado = false;
                    }
                }
                else if (modBase.Modulo == ModuloEnum.CONTATOR)
                {
                    // testa se o contator está desernegizado:
                    if (!modBase.Erro.Contains(ErroEnum.DESENERGIZADO))
                    {
                        releEnergizado = false;
                    }
                }
            }

            // Sets every RELE_TERMICO back to taLigado = true, then presses green again, so the
            // breaker test starts from a restarted circuit.
            for (j = 0; j < ModuloBase.g_VetModulos.Count; j++)
            {
                ModuloBase modBase = ModuloBase.g_VetModulos[j];
                if (modBase.Modulo == ModuloEnum.RELE_TERMICO)
                {
                    modBase.taLigado = true;
                    Win.g_res.levelMain.validaManager.Validar();
                }
            }

            for (j = 0; j < ModuloBase.g_VetModulos.Count; j++)
            {
                ModuloBase modBase = ModuloBase.g_VetModulos[j];
                if (modBase.Modulo == ModuloEnum.SINALEIROS_BOTOES)
                {
                    ((ModuloSinaleirosBotoes)modBase).botaoVerdePress = true;
                    Win.g_res.levelMain.validaManager.Validar();
                    ((ModuloSinaleirosBotoes)modBase).botaoVerdePress = false;
                    Win.g_res.levelMain.validaManager.Validar();
                }
            }            

            // Breaker test: every DISJUNTOR_TRIPOLAR gets taLigado = false and is left that way
            // when the constructor returns. A motor still without DESENERGIZADO afterwards clears
            // motorEnergizado.
            for (j = 0; j < ModuloBase.g_VetModulos.Count; j++)
            {
                ModuloBase modBase = ModuloBase.g_VetModulos[j];
                if (modBase.Modulo == ModuloEnum.DISJUNTOR_TRIPOLAR)
                {
                    modBase.taLigado = false;
                    Win.g_res.levelMain.validaManager.Validar();
                }
            }

            for (j = 0; j < ModuloBase.g_VetModulos.Count; j++)         // verifica se todos estão Desenergizados, para então confirmar essa parte da verificação.
            {
                ModuloBase modBase = ModuloBase.g_VetModulos[j];
                if (modBase.Modulo == ModuloEnum.MOTOR_TRIFASICO6)
                {
                    if (!modBase.Erro.Contains(ErroEnum.DESENERGIZADO))
                    {
                        motorEnergizado = false;
                    }
                }
            }

            // Any flag cleared in the final phase withdraws the earlier energized result. A flag
            // left false before this phase could not have reached it, because the energized check
            // required all of them.
            if(!disjuntorEnergizado || !emergenciaEnergizada || !motorAcionado || !releEnergizado || !contatorEnergizado || !motorEnergizado)
            {
                // disjuntorEnergizado is never cleared in this phase, so it cannot be the cause of
                // this revocation.
                CorrecaoManager.g_sistemaEnergizadoCorreto = false;
            }
  
        }

        // The report receives motorEnergizado as left by the last check that touched it. When
        // the final phase is skipped, that is the value from the start test.
        CorrecaoManager.EscreveRelatorio(motorEnergizado);

        return;
    }


}
