/// <summary>
/// Grades a circuit built from the modules in ModuloBase.g_VetModulos and records the verdict in
/// static CorrecaoManager flags, all from inside the constructor. It first counts modules by type
/// to set g_pecasAmais and g_qtdPecasCorreta. It then counts each module's wires by terminal index
/// and by the type at the other end to decide g_todasPecasConectadasCorretas. Next it drives the
/// circuit by changing taLigado and button-press fields, calling validaManager.Validar after each
/// change and reading whether each module's Erro list holds DESENERGIZADO. Two start runs, a
/// contactor tally and protection tests on the emergency button, breaker and phase-loss relay
/// decide g_sistemaEnergizadoCorreto, and EscreveRelatorio runs last with motorEnergizado.
/// </summary>
public class Ckt8{public Ckt8(){int i,j,k;int qtdSinaleiros=0,qtdBotaoEmergencia=0,qtdContatores=0,qtdDisjuntorMotor=0,qtdReleFaltaFase=0;bool temSinaleiros=true,temBotaoEmergencia=true,temContatores=true,temDisjuntorMotor=true,temReleFaltaFase=true;bool botaoEmergenciaEnergizado=false,disjuntorMotorEnergizado=false,contatoresEnergizados=false,velocidadeTrocada=false,motorEnergizado=false;bool motorAcionado=true,releFaltaFaseEnergizado=false;bool motorEnergizadoSegundaPartida=false;ModuloContator contator1=null,contator2=null,contator3=null;
    // validando quantidade de peças
    bool alimentacaoConectada=false,motorConectado=false,botaoEmergenciaConectado=false,disjuntorMotorConectado=false,sinaleirosConectados=false,releFaltaFaseConectado=false,contatorConectado=false;int qtdConexoes=0;
    // Counts modules by type in one pass. ALIMENTACAO and MOTOR_DAHLANDER modules are not counted
    // and have no quantity rule here.
    for(i=0;i<ModuloBase.g_VetModulos.Count;i++)
    {
        ModuloBase modulo=ModuloBase.g_VetModulos[i];
        if(modulo.Modulo==ModuloEnum.SINALEIROS_BOTOES)
            qtdSinaleiros++;
        else if(modulo.Modulo==ModuloEnum.BOTAO_EMERGENCIA)
            qtdBotaoEmergencia++;
        else if(modulo.Modulo==ModuloEnum.CONTATOR)
            qtdContatores++;
        else if(modulo.Modulo==ModuloEnum.DISJUNTOR_MOTOR)
            qtdDisjuntorMotor++;
        else if(modulo.Modulo==ModuloEnum.RELE_FALTA_FASE)
            qtdReleFaltaFase++;
    }
    // Sinaleiros need at least two modules, contactors at least three and the other three types at
    // least one. For example, a single SINALEIROS_BOTOES module makes temSinaleiros false.
    if(qtdSinaleiros<2)
        temSinaleiros=false;
    if(qtdBotaoEmergencia==0)
        temBotaoEmergencia=false;
    // Three contactors are the minimum, and four or five still pass both this check and the excess
    // check below.
    if(qtdContatores<3)
        temContatores=false;
    if(qtdDisjuntorMotor==0)
        temDisjuntorMotor=false;
    if(qtdReleFaltaFase==0)
        temReleFaltaFase=false;
    // Excess is judged apart from the minimum. Three SINALEIROS_BOTOES modules give temSinaleiros
    // true and also set g_pecasAmais, so both flags can be true at once. This code only ever sets
    // the flag to true.
    if(qtdSinaleiros>2||qtdBotaoEmergencia>1||qtdContatores>5||qtdDisjuntorMotor>1||qtdReleFaltaFase>1)
        CorrecaoManager.g_pecasAmais=true;
    // g_qtdPecasCorreta is set only when every minimum holds. Nothing here sets it false, so any
    // earlier true value stays.
    if(temSinaleiros&&temBotaoEmergencia&&temContatores&&temDisjuntorMotor&&temReleFaltaFase)
        CorrecaoManager.g_qtdPecasCorreta=true;
    // validando conexoes pecas
    for(i=0;i<ModuloBase.g_VetModulos.Count;i++)
    {
        // Connection pass: each module type has its own rule. qtdConexoes is shared by all
        // branches and is reset at the start of each module's branch.
        ModuloBase modulo=ModuloBase.g_VetModulos[i];
        if(modulo.Modulo==ModuloEnum.ALIMENTACAO)
        {
            qtdConexoes=0;
            // vetFios holds one list of wires per terminal, indexed by j, and k walks the wires on
            // that terminal while null entries are skipped. Every terminal test below is on j, the
            // terminal of this module, not of the far end.
            for(j=0;j<modulo.vetFios.Length;j++)
            {
                for(k=0;k<modulo.vetFios[j].Count;k++)
                {
                    Fio fio=modulo.vetFios[j][k];
                    if(fio!=null)
                    {
                        // A wire matches when either of its two ends has the named type. The
                        // branches are else-if, so one wire counts at most once, under the first
                        // type it matches. A wire on a terminal not listed for that type adds
                        // nothing.
                        if(fio.vetModulo[0].Modulo==ModuloEnum.DISJUNTOR_MOTOR||fio.vetModulo[1].Modulo==ModuloEnum.DISJUNTOR_MOTOR)
                        {
                            if(j>=0&&j<=5)
                            {
                                qtdConexoes++;
                            }
                        }
                        else if(fio.vetModulo[0].Modulo==ModuloEnum.RELE_FALTA_FASE||fio.vetModulo[1].Modulo==ModuloEnum.RELE_FALTA_FASE)
                        {
                            // Relay wires count on supply terminals 0 to 5 and on 10, 12, 14, 16
                            // and 18. Motor wires count on 8 and 9, and contactor and sinaleiros
                            // wires on 11, 13, 15, 17 and 19.
                            if( (j>=0&&j<=5)||j==10|| j==12|| j==14|| j==16|| j==18 )
                            {
                                qtdConexoes++;
                            }
                        }
                        else if(fio.vetModulo[0].Modulo==ModuloEnum.MOTOR_DAHLANDER||fio.vetModulo[1].Modulo==ModuloEnum.MOTOR_DAHLANDER)
                        {
                            if(j==8||j==9)
                            {
                                qtdConexoes++;
                            }
                        }
                        else if(fio.vetModulo[0].Modulo==ModuloEnum.CONTATOR||fio.vetModulo[1].Modulo==ModuloEnum.CONTATOR)
                        {
                            if( j==11|| j==13|| j==15|| j==17|| j==19 )
                            {
                                qtdConexoes++;
                            }
                        }
                        else if(fio.vetModulo[0].Modulo==ModuloEnum.SINALEIROS_BOTOES||fio.vetModulo[1].Modulo==ModuloEnum.SINALEIROS_BOTOES)
                        {
                            if( j==11|| j==13|| j==15|| j==17|| j==19 )
                            {
                                qtdConexoes++;
                            }
                        }
                    }
                }
            }
            // The supply passes with 6 to 16 counted wires. For example, six breaker wires on
            // terminals 0 to 5 give 6 and pass, while five give 5 and fail. The flag is only ever
            // set true, so with several supply modules one passing module is enough.
            if(qtdConexoes>=6&&qtdConexoes<=16)
                alimentacaoConectada=true;
        }
        else if(modulo.Modulo==ModuloEnum.DISJUNTOR_MOTOR)
        {
            qtdConexoes=0;
            for(j=0;j<modulo.vetFios.Length;j++)
            {
                for(k=0;k<modulo.vetFios[j].Count;k++)
                {
                    Fio fio=modulo.vetFios[j][k];
                    if(fio!=null)
                    {
                        // Supply and relay wires count on breaker terminals 4, 6 and 8, contactor
                        // wires on 5, 7 and 9, and an emergency-button wire on 1.
                        if(fio.vetModulo[0].Modulo==ModuloEnum.ALIMENTACAO||fio.vetModulo[1].Modulo==ModuloEnum.ALIMENTACAO)
                        {
                            if(  j==4|| j==6|| j==8 )
                            {
                                qtdConexoes++;
                            }
                        }
                        else if(fio.vetModulo[0].Modulo==ModuloEnum.RELE_FALTA_FASE||fio.vetModulo[1].Modulo==ModuloEnum.RELE_FALTA_FASE)
                        {
                            if(  j==4|| j==6|| j==8 )
                            {
                                qtdConexoes++;
                            }
                        }
                        else if(fio.vetModulo[0].Modulo==ModuloEnum.CONTATOR||fio.vetModulo[1].Modulo==ModuloEnum.CONTATOR)
                        {
                            if(  j==5|| j==7|| j==9 )
                            {
                                qtdConexoes++;
                            }
                        }
                        else if(fio.vetModulo[0].Modulo==ModuloEnum.RELE_FALTA_FASE||fio.vetModulo[1].Modulo==ModuloEnum.RELE_FALTA_FASE)
                        {
                            if(j==0)
                            {
                                qtdConexoes++;
                            }
                        }
                        else if(fio.vetModulo[0].Modulo==ModuloEnum.BOTAO_EMERGENCIA||fio.vetModulo[1].Modulo==ModuloEnum.BOTAO_EMERGENCIA)
                        {
                            if(j==1)
                            {
                                qtdConexoes++;
                            }
                        }
                    }
                }
            }
            // 6 to 11 counted wires pass. Three supply wires on 4, 6 and 8 plus three contactor
            // wires on 5, 7 and 9 give exactly 6.
            if(qtdConexoes>=6&&qtdConexoes<=11)
                disjuntorMotorConectado=true;
        }
        else if(modulo.Modulo==ModuloEnum.CONTATOR)
        {
            // With several contactors, each one is evaluated in turn, and contatorConectado
            // reflects the last one with a nonzero count before the pass ends.
            qtdConexoes=0;
            for(j=0;j<modulo.vetFios.Length;j++)
            {
                for(k=0;k<modulo.vetFios[j].Count;k++)
                {
                    Fio fio=modulo.vetFios[j][k];
                    if(fio!=null)
                    {
                        // A contactor-to-contactor wire matches only through its far end. The !=
                        // modulo test stops this module's own end from matching, which the type
                        // test alone would do for a wire attached to it.
                        if((fio.vetModulo[0]!=modulo&&fio.vetModulo[0].Modulo==ModuloEnum.CONTATOR)||(fio.vetModulo[1]!=modulo&&fio.vetModulo[1].Modulo==ModuloEnum.CONTATOR))
                        {
                            // Wires to other contactors count on terminals 4, 7 to 12 and 14.
                            if( j==4||j==7||j==8||j==9||j==10|| j==11|| j==12|| j==14 )
                            {
                                qtdConexoes++;
                            }
                        }
                        else if(fio.vetModulo[0].Modulo==ModuloEnum.SINALEIROS_BOTOES||fio.vetModulo[1].Modulo==ModuloEnum.SINALEIROS_BOTOES)
                        {
                            // Sinaleiros wires count on contactor terminals 4 to 9 and supply
                            // wires only on 9. Breaker wires count on 10, 12 and 14, and motor
                            // wires on 11, 13 and 15.
                            if( j==4||j==5||j==6|| j==7|| j==8|| j==9)
                            {
                                qtdConexoes++;
                            }
                        }
                        else if(fio.vetModulo[0].Modulo==ModuloEnum.ALIMENTACAO||fio.vetModulo[1].Modulo==ModuloEnum.ALIMENTACAO)
                        {
                            if(  j==9 )
                            {
                                qtdConexoes++;
                            }
                        }
                        else if(fio.vetModulo[0].Modulo==ModuloEnum.DISJUNTOR_MOTOR||fio.vetModulo[1].Modulo==ModuloEnum.DISJUNTOR_MOTOR)
                        {
                            if( j==10|| j==12|| j==14 )
                            {
                                qtdConexoes++;
                            }
                        }
                        else if(fio.vetModulo[0].Modulo==ModuloEnum.MOTOR_DAHLANDER||fio.vetModulo[1].Modulo==ModuloEnum.MOTOR_DAHLANDER)
                        {
                            if( j==11 || j==13 || j==15 )
                            {
                                qtdConexoes++;
                            }
                        }
                    }
                }
            }
            // Contactors with no qualifying wire are skipped, so spare contactors do not fail the
            // check. The first contactor out of range sets contatorConectado false and breaks the
            // whole connection loop, so modules after it in g_VetModulos are not checked and their
            // flags keep their current values.
            if(qtdConexoes!=0)
            {
                // Example: three breaker wires on 10, 12 and 14 plus three motor wires on 11, 13
                // and 15 give 6, which is inside 5 to 25 and passes.
                if(qtdConexoes>=5&&qtdConexoes<=25)
                    contatorConectado=true;
                else
                {
                    contatorConectado=false;
                    break;
                }
            }
        }
        else if(modulo.Modulo==ModuloEnum.RELE_FALTA_FASE)
        {
            // Supply wires count on relay terminals 0 to 3 and breaker wires on 0 to 2. 4 to 7
            // counted wires pass.
            qtdConexoes=0;
            for(j=0;j<modulo.vetFios.Length;j++)
            {
                for(k=0;k<modulo.vetFios[j].Count;k++)
                {
                    Fio fio=modulo.vetFios[j][k];
                    if(fio!=null)
                    {
                        if(fio.vetModulo[0].Modulo==ModuloEnum.ALIMENTACAO||fio.vetModulo[1].Modulo==ModuloEnum.ALIMENTACAO)
                        {
                            if( j==0 || j==1 || j==2 || j==3 )
                            {
                                qtdConexoes++;
                            }
                        }
                        else if(fio.vetModulo[0].Modulo==ModuloEnum.DISJUNTOR_MOTOR||fio.vetModulo[1].Modulo==ModuloEnum.DISJUNTOR_MOTOR)
                        {
                            if( j==0 || j==1 || j==2 )
                            {
                                qtdConexoes++;
                            }
                        }
                    }
                }
            }
            if(qtdConexoes>=4&&qtdConexoes<=7)
                releFaltaFaseConectado=true;
        }
        else if(modulo.Modulo==ModuloEnum.SINALEIROS_BOTOES)
        {
            qtdConexoes=0;
            for(j=0;j<modulo.vetFios.Length;j++)
            {
                for(k=0;k<modulo.vetFios[j].Count;k++)
                {
                    Fio fio=modulo.vetFios[j][k];
                    if(fio!=null)
                    {
                        // Unlike the other rules, a sinaleiros-to-sinaleiros wire needs both ends
                        // to be SINALEIROS_BOTOES. A test on one end only could be met by this
                        // module's own end.
                        if(fio.vetModulo[0].Modulo==ModuloEnum.SINALEIROS_BOTOES&&fio.vetModulo[1].Modulo==ModuloEnum.SINALEIROS_BOTOES)
                        {
                            if( j==1||j==3||j==4||j==5||j==6|| j==7|| j==8|| j==9|| j==10 )
                            {
                                qtdConexoes++;
                            }
                        }
                        else if(fio.vetModulo[0].Modulo==ModuloEnum.CONTATOR||fio.vetModulo[1].Modulo==ModuloEnum.CONTATOR)
                        {
                            // Any contactor wire on terminals 0 to 11 counts.
                            if( j==0||j==1||j==2|| j==3|| j==4|| j==5|| j==6|| j==7|| j==8|| j==9|| j==10|| j==11 )
                            {
                                qtdConexoes++;
                            }
                        }
                        else if(fio.vetModulo[0].Modulo==ModuloEnum.ALIMENTACAO||fio.vetModulo[1].Modulo==ModuloEnum.ALIMENTACAO)
                        {
                            if( j==1 || j==3 )
                            {
                                qtdConexoes++;
                            }
                        }
                        else if(fio.vetModulo[0].Modulo==ModuloEnum.BOTAO_EMERGENCIA||fio.vetModulo[1].Modulo==ModuloEnum.BOTAO_EMERGENCIA)
                        {
                            if(j==6)
                            {
                                qtdConexoes++;
                            }
                        }
                    }
                }
            }
            if(qtdConexoes!=0)
            {
                // 2 to 20 passes. A module with 1 counted wire, or more than 20, sets
                // sinaleirosConectados false and leaves the whole connection pass, as in the
                // contactor case, so later modules go unchecked. A module with 0 is skipped.
                if(qtdConexoes>=2&&qtdConexoes<=20)
                    sinaleirosConectados=true;
                else
                {
                    sinaleirosConectados=false;
                    break;
                }
            }
        }
        else if(modulo.Modulo==ModuloEnum.BOTAO_EMERGENCIA)
        {
            qtdConexoes=0;
            for(j=0;j<modulo.vetFios.Length;j++)
            {
                for(k=0;k<modulo.vetFios[j].Count;k++)
                {
                    Fio fio=modulo.vetFios[j][k];
                    if(fio!=null)
                    {
                        if(fio.vetModulo[0].Modulo==ModuloEnum.DISJUNTOR_MOTOR||fio.vetModulo[1].Modulo==ModuloEnum.DISJUNTOR_MOTOR)
                        {
                            if( j==2)
                            {
                                qtdConexoes++;
                            }
                        }
                        else if(fio.vetModulo[0].Modulo==ModuloEnum.SINALEIROS_BOTOES||fio.vetModulo[1].Modulo==ModuloEnum.SINALEIROS_BOTOES)
                        {
                            if( j==3)
                            {
                                qtdConexoes++;
                            }
                        }
                    }
                }
            }
            // Exactly 2 is required, typically one breaker wire on terminal 2 and one sinaleiros
            // wire on terminal 3. The count does not tell terminals apart, so two breaker wires on
            // terminal 2 also give 2.
            if(qtdConexoes==2)
                botaoEmergenciaConectado=true;
        }
        else if(modulo.Modulo==ModuloEnum.MOTOR_DAHLANDER)
        {
            qtdConexoes=0;
            for(j=0;j<modulo.vetFios.Length;j++)
            {
                for(k=0;k<modulo.vetFios[j].Count;k++)
                {
                    Fio fio=modulo.vetFios[j][k];
                    if(fio!=null)
                    {
                        if(fio.vetModulo[0].Modulo==ModuloEnum.CONTATOR||fio.vetModulo[1].Modulo==ModuloEnum.CONTATOR)
                        {
                            if( j==0 || j==1 || j==2 || j==3 || j==4 || j==5 )
                            {
                                qtdConexoes++;
                            }
                        }
                        else if(fio.vetModulo[0].Modulo==ModuloEnum.ALIMENTACAO||fio.vetModulo[1].Modulo==ModuloEnum.ALIMENTACAO)
                        {
                            if( j==6 )
                            {
                                qtdConexoes++;
                            }
                        }
                    }
                }
            }
            // Contactor wires on terminals 0 to 5 and supply wires on 6 are counted, and 7 to 10
            // pass. Six contactor wires plus one supply wire give 7.
            if(qtdConexoes>=7&&qtdConexoes<=10)
                motorConectado=true;
        }
    }
    // All seven flags must be true. A type with no module, or one left unchecked after a break,
    // keeps its flag false unless an earlier module set it.
    if(alimentacaoConectada&&disjuntorMotorConectado&&contatorConectado&&releFaltaFaseConectado&&motorConectado&&botaoEmergenciaConectado&&sinaleirosConectados)
        CorrecaoManager.g_todasPecasConectadasCorretas=true;
    // energizando
    for(i=0;i<ModuloBase.g_VetModulos.Count;i++)
    {
        // Modules are handled in list order. If the breaker or emergency button comes before the
        // supply in g_VetModulos, its Erro check runs before the supply has been switched on.
        ModuloBase modulo=ModuloBase.g_VetModulos[i];
        if(modulo.Modulo==ModuloEnum.ALIMENTACAO)
        {
            // Turns on the supply and the breaker and sets the emergency button to false, with a
            // Validar after each. disjuntorMotorEnergizado and botaoEmergenciaEnergizado record
            // whether the breaker and the emergency button became energized.
            modulo.taLigado=true;
            Win.g_res.levelMain.validaManager.Validar();
        }
        else if(modulo.Modulo==ModuloEnum.DISJUNTOR_MOTOR)
        {
            modulo.taLigado=true;
            Win.g_res.levelMain.validaManager.Validar();
            // A module counts as energized when Validar left no DESENERGIZADO entry in its Erro
            // list, and the same test is used for every module below.
            if(!modulo.Erro.Contains(ErroEnum.DESENERGIZADO))
                disjuntorMotorEnergizado=true;
        }
        else if(modulo.Modulo==ModuloEnum.BOTAO_EMERGENCIA)
        {
            modulo.taLigado=false;
            Win.g_res.levelMain.validaManager.Validar();
            if(!modulo.Erro.Contains(ErroEnum.DESENERGIZADO))
                botaoEmergenciaEnergizado=true;
        }
    }
    // ligando motor na velocidade alta e baixa
    motorAcionado=false;
    // First run: on each SINALEIROS_BOTOES module in list order, green is pressed and released
    // (set true, Validar, set false, Validar) and the motor is checked. If the motor is not
    // running, red gets the same press and check. The loop stops at the first press after which
    // the motor runs.
    for(i=0;i<ModuloBase.g_VetModulos.Count;i++)
    {
        ModuloBase modulo=ModuloBase.g_VetModulos[i];
        if(modulo.Modulo==ModuloEnum.SINALEIROS_BOTOES)
        {
            ((ModuloSinaleirosBotoes)modulo).botaoVerdePress=true;
            Win.g_res.levelMain.validaManager.Validar();
            ((ModuloSinaleirosBotoes)modulo).botaoVerdePress=false;
            Win.g_res.levelMain.validaManager.Validar();
            // Only the first MOTOR_DAHLANDER in the list is examined, because the inner loop
            // breaks there. With no motor module, motorAcionado stays false.
            for(j=0;j<ModuloBase.g_VetModulos.Count;j++)
            {
                ModuloBase fio=ModuloBase.g_VetModulos[j];
                if(fio.Modulo==ModuloEnum.MOTOR_DAHLANDER)
                {
                    if (!fio.Erro.Contains(ErroEnum.DESENERGIZADO))
                        motorAcionado = true;
                    break;
                }
            }
            // Breaking here keeps the state left by the press that started the motor for the
            // contactor tally below.
            if (motorAcionado)
                break;
            ((ModuloSinaleirosBotoes)modulo).botaoVermelhoPress=true;
            Win.g_res.levelMain.validaManager.Validar();
            ((ModuloSinaleirosBotoes)modulo).botaoVermelhoPress=false;
            Win.g_res.levelMain.validaManager.Validar();
            for(j=0;j<ModuloBase.g_VetModulos.Count;j++)
            {
                ModuloBase fio=ModuloBase.g_VetModulos[j];
                if(fio.Modulo==ModuloEnum.MOTOR_DAHLANDER)
                {
                    if (!fio.Erro.Contains(ErroEnum.DESENERGIZADO))
                        motorAcionado = true;
                    break;
                }
            }
            if (motorAcionado)
                break;
        }
    }
    // ligando contatores
    for(i=0;i<ModuloBase.g_VetModulos.Count;i++)
    {
        ModuloBase modulo=ModuloBase.g_VetModulos[i];
        if (modulo.Modulo == ModuloEnum.CONTATOR)
        {
            // The first energized contactor goes into contator1, and every later one overwrites
            // contator3. contatoresEnergizados is set when at least two are energized in the first
            // run.
            if (!modulo.Erro.Contains(ErroEnum.DESENERGIZADO))
            {
                if (contator1==null)
                    contator1=(ModuloContator)modulo;
                else
                    contator3 = (ModuloContator)modulo;
            }
        }
        else if (modulo.Modulo == ModuloEnum.RELE_FALTA_FASE)
        {
            // The relay passes if it is energized in either run. releFaltaFaseEnergizado is
            // cleared only later, by the relay test.
            if (!modulo.Erro.Contains(ErroEnum.DESENERGIZADO))
                releFaltaFaseEnergizado = true;
        }
    }
    if (contator1 != null && contator3 != null)
    {
        // Two energized contactors in the first run already meet the contactor requirement, and
        // nothing later in this code sets the flag back to false.
        contatoresEnergizados=true;
    }
    else if (contator1 != null)
    {
        // A single energized contactor moves to contator2, which leaves contator1 and contator3
        // free for the second run to fill. With none energized, contator2 and contator3 both end up
        // null.
        contator2 = contator1;
        contator1 = null;
    }
    else
    {
        contator2 = contator3;
        contator3 = null;
    }
    Win.g_res.levelMain.validaManager.Validar();
    // religando disjuntor e botao emergencia
    for (i = 0; i < ModuloBase.g_VetModulos.Count; i++)
    {
        // These checks only set flags to true, so the breaker or emergency button passes if it was
        // energized here or in the first energizing pass.
        ModuloBase modulo = ModuloBase.g_VetModulos[i];
        if (modulo.Modulo == ModuloEnum.DISJUNTOR_MOTOR)
        {
            if (!modulo.Erro.Contains(ErroEnum.DESENERGIZADO))
                disjuntorMotorEnergizado = true;
        }
        else if (modulo.Modulo == ModuloEnum.BOTAO_EMERGENCIA)
        {
            if (!modulo.Erro.Contains(ErroEnum.DESENERGIZADO))
                botaoEmergenciaEnergizado = true;
        }
    }
    Win.g_res.levelMain.validaManager.Validar();
    // penultima validacao motor dahlander
    for(i=0;i<ModuloBase.g_VetModulos.Count;i++)
    {
        ModuloBase modulo=ModuloBase.g_VetModulos[i];
        if (modulo.Modulo == ModuloEnum.MOTOR_DAHLANDER)
        {
            // motorEnergizado records that the motor ran during the first run.
            if (!modulo.Erro.Contains(ErroEnum.DESENERGIZADO))
                motorEnergizado = true;
            // The loop does not break, so with several motor modules the Polos4 of the last one is
            // kept as the first-run speed.
            velocidadeTrocada = ((ModuloMotorDahlander)modulo).Polos4;
        }
    }
    // ultima validacao motor dahlander
    for(i=0;i<ModuloBase.g_VetModulos.Count;i++)
    {
        ModuloBase modulo=ModuloBase.g_VetModulos[i];
        if(modulo.Modulo==ModuloEnum.ALIMENTACAO)
        {
            // Each supply module is switched off and back on, with Validar after each change, so
            // the second run starts after a power cycle and not from the state the first run left.
            modulo.taLigado=false;
            Win.g_res.levelMain.validaManager.Validar();
            modulo.taLigado=true;
            Win.g_res.levelMain.validaManager.Validar();
        }
    }
    motorAcionado=false;
    // The second run mirrors the first with the order reversed: sinaleiros modules are visited
    // from last to first, and red is pressed before green. For modules A then B in the list, B is
    // tried first.
    for(i=ModuloBase.g_VetModulos.Count-1;i>=0;i--)
    {
        ModuloBase modulo=ModuloBase.g_VetModulos[i];
        if(modulo.Modulo==ModuloEnum.SINALEIROS_BOTOES)
        {
            ((ModuloSinaleirosBotoes)modulo).botaoVermelhoPress=true;
            Win.g_res.levelMain.validaManager.Validar();
            ((ModuloSinaleirosBotoes)modulo).botaoVermelhoPress=false;
            Win.g_res.levelMain.validaManager.Validar();
            for(j=0;j<ModuloBase.g_VetModulos.Count;j++)
            {
                ModuloBase fio=ModuloBase.g_VetModulos[j];
                if(fio.Modulo==ModuloEnum.MOTOR_DAHLANDER)
                {
                    if (!fio.Erro.Contains(ErroEnum.DESENERGIZADO))
                        motorAcionado = true;
                    break;
                }
            }
            if (motorAcionado)
                break;
            ((ModuloSinaleirosBotoes)modulo).botaoVerdePress=true;
            Win.g_res.levelMain.validaManager.Validar();
            ((ModuloSinaleirosBotoes)modulo).botaoVerdePress=false;
            Win.g_res.levelMain.validaManager.Validar();
            for(j=0;j<ModuloBase.g_VetModulos.Count;j++)
            {
                ModuloBase fio=ModuloBase.g_VetModulos[j];
                if(fio.Modulo==ModuloEnum.MOTOR_DAHLANDER)
                {
                    if (!fio.Erro.Contains(ErroEnum.DESENERGIZADO))
                        motorAcionado = true;
                    break;
                }
            }
            if (motorAcionado)
                break;
        }
    }
    // ultima validacao contatores
    for(i=0;i<ModuloBase.g_VetModulos.Count;i++)
    {
        ModuloBase modulo=ModuloBase.g_VetModulos[i];
        if (modulo.Modulo == ModuloEnum.CONTATOR)
        {
            if (!modulo.Erro.Contains(ErroEnum.DESENERGIZADO))
            {
                // In the second run, energized contactors fill whichever of the three slots is
                // still empty, in the order contator2, contator1, contator3.
                if (contator2 == null)
                {
                    if(!(contator1==modulo&&contator3==modulo))
                        contator2 = (ModuloContator)modulo;
                }
                else if (contator1 == null)
                    contator1 = (ModuloContator)modulo;
                else if (contator3 == null)
                    contator3 = (ModuloContator)modulo;
            }
        }
        else if (modulo.Modulo == ModuloEnum.RELE_FALTA_FASE)
        {
            if (!modulo.Erro.Contains(ErroEnum.DESENERGIZADO))
                releFaltaFaseEnergizado = true;
        }
    }
    // All three slots must be filled, and one module can fill more than one. If only A was
    // energized in the first run it sits in contator2. If A and B are energized in the second run,
    // A goes into contator1 and B into contator3, which passes. With only A energized, contator3
    // stays null and the check fails.
    if (contator1 && contator2 && contator3)
    {
        contatoresEnergizados = true;
    }
    Win.g_res.levelMain.validaManager.Validar();
    // ulitma validacao disjuntor e botao emergencia
    for(i=0;i<ModuloBase.g_VetModulos.Count;i++)
    {
        // The breaker and emergency button are checked a third time, after the second run, again
        // only setting flags to true.
        ModuloBase modulo=ModuloBase.g_VetModulos[i];
        if (modulo.Modulo == ModuloEnum.DISJUNTOR_MOTOR)
        {
            if (!modulo.Erro.Contains(ErroEnum.DESENERGIZADO))
                disjuntorMotorEnergizado = true;
        }
        else if (modulo.Modulo == ModuloEnum.BOTAO_EMERGENCIA)
        {
            if (!modulo.Erro.Contains(ErroEnum.DESENERGIZADO))
                botaoEmergenciaEnergizado = true;
        }
    }
    Win.g_res.levelMain.validaManager.Validar();
    // ultima validacao motor dahlander
    for(i=0;i<ModuloBase.g_VetModulos.Count;i++)
    {
        ModuloBase modulo=ModuloBase.g_VetModulos[i];
        if (modulo.Modulo == ModuloEnum.MOTOR_DAHLANDER)
        {
            // motorEnergizadoSegundaPartida records that the motor ran during the second run.
            if (!modulo.Erro.Contains(ErroEnum.DESENERGIZADO))
                motorEnergizadoSegundaPartida = true;
            // velocidadeTrocada ends up true only if Polos4 differs from the value saved after the
            // first run. For example, true then false gives true, and true then true gives false.
            // This means the second run must reach the other speed.
            if (velocidadeTrocada)
                velocidadeTrocada = !((ModuloMotorDahlander)modulo).Polos4;
            else
                velocidadeTrocada = ((ModuloMotorDahlander)modulo).Polos4;
        }
    }
    // velocidadeTrocada is not part of this gate. It is checked only in the final revoke below, so
    // a run without a speed change still enters the protection tests and fails there.
    if (disjuntorMotorEnergizado && botaoEmergenciaEnergizado && contatoresEnergizados && releFaltaFaseEnergizado && motorEnergizado && motorEnergizadoSegundaPartida && motorAcionado)
    {
        CorrecaoManager.g_sistemaEnergizadoCorreto = true;
    }
    // The protection tests run only after a pass, and each one can clear a flag and revoke it in
    // the final check.
    if (CorrecaoManager.g_sistemaEnergizadoCorreto)
    {
        for(i=0;i<ModuloBase.g_VetModulos.Count;i++)
        {
            ModuloBase modulo=ModuloBase.g_VetModulos[i];
            if (modulo.Modulo == ModuloEnum.BOTAO_EMERGENCIA)
            {
                // With the emergency button set to true, the motor must be de-energized, otherwise
                // motorEnergizado is cleared.
                modulo.taLigado = true;
                Win.g_res.levelMain.validaManager.Validar();
            }
        }
        // Any motor module still running after the emergency button was set clears
        // motorEnergizado.
        for(i=0;i<ModuloBase.g_VetModulos.Count;i++)
        {
            ModuloBase modulo=ModuloBase.g_VetModulos[i];
            if (modulo.Modulo == ModuloEnum.MOTOR_DAHLANDER)
            {
                if (!modulo.Erro.Contains(ErroEnum.DESENERGIZADO))
                    motorEnergizado = false;
            }
        }
        for(i=0;i<ModuloBase.g_VetModulos.Count;i++)
        {
            ModuloBase modulo=ModuloBase.g_VetModulos[i];
            if (modulo.Modulo == ModuloEnum.BOTAO_EMERGENCIA)
            {
                // The emergency button returns to false before the restart test below.
                modulo.taLigado = false;
                Win.g_res.levelMain.validaManager.Validar();
            }
        }
        // Restart test: the same green-then-red sequence as the first run, stopping at the first
        // press after which the first motor module runs. motorAcionado then records whether the
        // motor restarted.
        motorAcionado = false;
        for (i = 0; i < ModuloBase.g_VetModulos.Count; i++)
        {
            ModuloBase modulo = ModuloBase.g_VetModulos[i];
            if (modulo.Modulo == ModuloEnum.SINALEIROS_BOTOES)
            {
                ((ModuloSinaleirosBotoes)modulo).botaoVerdePress = true;
                Win.g_res.levelMain.validaManager.Validar();
                ((ModuloSinaleirosBotoes)modulo).botaoVerdePress = false;
                Win.g_res.levelMain.validaManager.Validar();
                for (j = 0; j < ModuloBase.g_VetModulos.Count; j++)
                {
                    ModuloBase fio = ModuloBase.g_VetModulos[j];
                    if (fio.Modulo == ModuloEnum.MOTOR_DAHLANDER)
                    {
                        if (!fio.Erro.Contains(ErroEnum.DESENERGIZADO))
                            motorAcionado = true;
                        break;
                    }
                }
                if (motorAcionado)
                    break;
                ((ModuloSinaleirosBotoes)modulo).botaoVermelhoPress = true;
                Win.g_res.levelMain.validaManager.Validar();
                ((ModuloSinaleirosBotoes)modulo).botaoVermelhoPress = false;
                Win.g_res.levelMain.validaManager.Validar();
                for (j = 0; j < ModuloBase.g_VetModulos.Count; j++)
                {
                    ModuloBase fio = ModuloBase.g_VetModulos[j];
                    if (fio.Modulo == ModuloEnum.MOTOR_DAHLANDER)
                    {
                        if (!fio.Erro.Contains(ErroEnum.DESENERGIZADO))
                            motorAcionado = true;
                        break;
                    }
                }
                if (motorAcionado)
                    break;
            }
        }
        // If the motor restarted, this presses red then green. Here motorAcionado is set when the
        // motor is found de-energized, so the loop stops at the first press that stops it.
        if (motorAcionado)
        {
            // When the restart fails, this stop sequence is skipped, and the check below finds the
            // motor de-energized, so it does not clear motorEnergizado.
            motorAcionado = false;
            for (i = 0; i < ModuloBase.g_VetModulos.Count; i++)
            {
                ModuloBase modulo = ModuloBase.g_VetModulos[i];
                if (modulo.Modulo == ModuloEnum.SINALEIROS_BOTOES)
                {
                    ((ModuloSinaleirosBotoes)modulo).botaoVermelhoPress = true;
                    Win.g_res.levelMain.validaManager.Validar();
                    ((ModuloSinaleirosBotoes)modulo).botaoVermelhoPress = false;
                    Win.g_res.levelMain.validaManager.Validar();
                    for (j = 0; j < ModuloBase.g_VetModulos.Count; j++)
                    {
                        ModuloBase fio = ModuloBase.g_VetModulos[j];
                        if (fio.Modulo == ModuloEnum.MOTOR_DAHLANDER)
                        {
                            if (fio.Erro.Contains(ErroEnum.DESENERGIZADO))
                                motorAcionado = true;
                            break;
                        }
                    }
                    if (motorAcionado)
                        break;
                    ((ModuloSinaleirosBotoes)modulo).botaoVerdePress = true;
                    Win.g_res.levelMain.validaManager.Validar();
                    ((ModuloSinaleirosBotoes)modulo).botaoVerdePress = false;
                    Win.g_res.levelMain.validaManager.Validar();
                    for (j = 0; j < ModuloBase.g_VetModulos.Count; j++)
                    {
                        ModuloBase fio = ModuloBase.g_VetModulos[j];
                        if (fio.Modulo == ModuloEnum.MOTOR_DAHLANDER)
                        {
                            if (fio.Erro.Contains(ErroEnum.DESENERGIZADO))
                                motorAcionado = true;
                            break;
                        }
                    }
                    if (motorAcionado)
                        break;
                }
            }
        }
        // If the motor is still energized after that sequence, motorEnergizado is cleared.
        for (i = 0; i < ModuloBase.g_VetModulos.Count; i++)
        {
            ModuloBase modulo = ModuloBase.g_VetModulos[i];
            if (modulo.Modulo == ModuloEnum.MOTOR_DAHLANDER)
            {
                if (!modulo.Erro.Contains(ErroEnum.DESENERGIZADO))
                    motorEnergizado = false;
            }
        }
        // Presses and releases green on every sinaleiros module, with no motor check in between
        // and no early stop. This is the starting state for the breaker test.
        for(i=0;i<ModuloBase.g_VetModulos.Count;i++)
        {
            ModuloBase modulo=ModuloBase.g_VetModulos[i];
            if(modulo.Modulo==ModuloEnum.SINALEIROS_BOTOES)
            {
                ((ModuloSinaleirosBotoes)modulo).botaoVerdePress=true;
                Win.g_res.levelMain.validaManager.Validar();
                ((ModuloSinaleirosBotoes)modulo).botaoVerdePress=false;
                Win.g_res.levelMain.validaManager.Validar();
            }
        }
        // Starts the motor with green, then opens the breaker. The motor must stop, otherwise
        // disjuntorMotorEnergizado is cleared.
        for(i=0;i<ModuloBase.g_VetModulos.Count;i++)
        {
            ModuloBase modulo=ModuloBase.g_VetModulos[i];
            if(modulo.Modulo==ModuloEnum.DISJUNTOR_MOTOR)
            {
                modulo.taLigado = false;
                Win.g_res.levelMain.validaManager.Validar();
            }
        }
        for(i=0;i<ModuloBase.g_VetModulos.Count;i++)
        {
            ModuloBase modulo=ModuloBase.g_VetModulos[i];
            if(modulo.Modulo==ModuloEnum.MOTOR_DAHLANDER)
            {
                // Any motor module still running after the breaker was switched off clears
                // disjuntorMotorEnergizado, which the final revoke check reads.
                if (!modulo.Erro.Contains(ErroEnum.DESENERGIZADO))
                    disjuntorMotorEnergizado = false;
            }
        }
        for(i=0;i<ModuloBase.g_VetModulos.Count;i++)
        {
            ModuloBase modulo=ModuloBase.g_VetModulos[i];
            if(modulo.Modulo==ModuloEnum.DISJUNTOR_MOTOR)
            {
                // The breaker is switched back on before the relay test.
                modulo.taLigado = true;
                Win.g_res.levelMain.validaManager.Validar();
            }
        }
        // Green is pressed again on every sinaleiros module after the breaker returns, so the
        // relay test starts from the state these presses leave.
        for(i=0;i<ModuloBase.g_VetModulos.Count;i++)
        {
            ModuloBase modulo=ModuloBase.g_VetModulos[i];
            if(modulo.Modulo==ModuloEnum.SINALEIROS_BOTOES)
            {
                ((ModuloSinaleirosBotoes)modulo).botaoVerdePress=true;
                Win.g_res.levelMain.validaManager.Validar();
                ((ModuloSinaleirosBotoes)modulo).botaoVerdePress=false;
                Win.g_res.levelMain.validaManager.Validar();
            }
        }
        for(i=0;i<ModuloBase.g_VetModulos.Count;i++)
        {
            ModuloBase modulo=ModuloBase.g_VetModulos[i];
            if(modulo.Modulo==ModuloEnum.RELE_FALTA_FASE)
            {
                // Turns the phase-loss relay off. A motor that keeps running clears
                // releFaltaFaseEnergizado.
                modulo.taLigado = false;
                Win.g_res.levelMain.validaManager.Validar();
            }
        }
        for(i=0;i<ModuloBase.g_VetModulos.Count;i++)
        {
            ModuloBase modulo=ModuloBase.g_VetModulos[i];
            if(modulo.Modulo==ModuloEnum.MOTOR_DAHLANDER)
            {
                if (!modulo.Erro.Contains(ErroEnum.DESENERGIZADO))
                    releFaltaFaseEnergizado = false;
            }
        }
        for(i=0;i<ModuloBase.g_VetModulos.Count;i++)
        {
            ModuloBase modulo=ModuloBase.g_VetModulos[i];
            if(modulo.Modulo==ModuloEnum.RELE_FALTA_FASE)
            {
                // Sets the relay back on (taLigado true), as was done for the breaker.
                modulo.taLigado = true;
                Win.g_res.levelMain.validaManager.Validar();
            }
        }
        // Any flag cleared by the protection tests, or a false velocidadeTrocada, revokes the
        // pass. motorAcionado is not part of this check.
        if (!disjuntorMotorEnergizado || !botaoEmergenciaEnergizado || !contatoresEnergizados || !motorEnergizado || !motorEnergizadoSegundaPartida || !velocidadeTrocada || !releFaltaFaseEnergizado)
            CorrecaoManager.g_sistemaEnergizadoCorreto = false;
    }
    // The report receives motorEnergizado, which reflects the motor result after the emergency
    // tests.
    CorrecaoManager.EscreveRelatorio(motorEnergizado);
}}
