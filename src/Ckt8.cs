/// <summary>
/// Grades the whole circuit inside the constructor and writes the results into the static
/// CorrecaoManager flags. Every state change below is followed by Validar(), and each Erro check
/// relies on Validar having just recomputed which modules are energized.
/// </summary>
public class Ckt8{public Ckt8(){int i,j,k;int aux1=0,aux2=0,aux3=0,aux4=0,aux5=0;bool aux6=true,aux7=true,aux8=true,aux9=true,aux10=true;bool aux11=false,aux12=false,aux13=false,aux14=false,aux15=false;bool aux16=true,aux17=false;bool aux19=false;ModuloContator aux20=null,aux21=null,aux22=null;
    // validando quantidade de pe√ßas
    bool aux23=false,aux24=false,aux25=false,aux26=false,aux27=false,aux28=false,aux29=false;int aux30=0;
    // Counts each module type. The counts feed both the minimum check and the excess check.
    for(i=0;i<ModuloBase.g_VetModulos.Count;i++)
    {
        ModuloBase aux31=ModuloBase.g_VetModulos[i];
        if(aux31.Modulo==ModuloEnum.SINALEIROS_BOTOES)
            aux1++;
        else if(aux31.Modulo==ModuloEnum.BOTAO_EMERGENCIA)
            aux2++;
        else if(aux31.Modulo==ModuloEnum.CONTATOR)
            aux3++;
        else if(aux31.Modulo==ModuloEnum.DISJUNTOR_MOTOR)
            aux4++;
        else if(aux31.Modulo==ModuloEnum.RELE_FALTA_FASE)
            aux5++;
    }
    // Minimums are 2 button panels, 1 emergency button, 3 contactors, 1 motor breaker and 1
    // phase-loss relay.
    if(aux1<2)
        aux6=false;
    if(aux2==0)
        aux7=false;
    if(aux3<3)
        aux8=false;
    if(aux4==0)
        aux9=false;
    if(aux5==0)
        aux10=false;
    // Extras are flagged above 2, 1, 5, 1 and 1 respectively. This is independent of
    // g_qtdPecasCorreta, so 6 contactors flags extras while the count can still pass.
    if(aux1>2||aux2>1||aux3>5||aux4>1||aux5>1)
        CorrecaoManager.g_pecasAmais=true;
    if(aux6&&aux7&&aux8&&aux9&&aux10)
        CorrecaoManager.g_qtdPecasCorreta=true;
    // validando conexoes pecas
    for(i=0;i<ModuloBase.g_VetModulos.Count;i++)
    {
        ModuloBase aux31=ModuloBase.g_VetModulos[i];
        if(aux31.Modulo==ModuloEnum.ALIMENTACAO)
        {
            // Counts this module's qualifying wire ends. j is the terminal index on this module,
            // and k is the wire on that terminal. The per-type flags are only ever set true, so
            // one module of a type in range is enough to pass it.
            aux30=0;
            for(j=0;j<aux31.vetFios.Length;j++)
            {
                for(k=0;k<aux31.vetFios[j].Count;k++)
                {
                    Fio aux32=aux31.vetFios[j][k];
                    if(aux32!=null)
                    {
                        // vetModulo holds the wire's two end modules. Because of the else-if
                        // order, a wire that touches the breaker is counted only by the breaker
                        // rule, even if its other end matches a later rule.
                        if(aux32.vetModulo[0].Modulo==ModuloEnum.DISJUNTOR_MOTOR||aux32.vetModulo[1].Modulo==ModuloEnum.DISJUNTOR_MOTOR)
                        {
                            if(j>=0&&j<=5)
                            {
                                aux30++;
                            }
                        }
                        else if(aux32.vetModulo[0].Modulo==ModuloEnum.RELE_FALTA_FASE||aux32.vetModulo[1].Modulo==ModuloEnum.RELE_FALTA_FASE)
                        {
                            if( (j>=0&&j<=5)||j==10|| j==12|| j==14|| j==16|| j==18 )
                            {
                                aux30++;
                            }
                        }
                        else if(aux32.vetModulo[0].Modulo==ModuloEnum.MOTOR_DAHLANDER||aux32.vetModulo[1].Modulo==ModuloEnum.MOTOR_DAHLANDER)
                        {
                            if(j==8||j==9)
                            {
                                aux30++;
                            }
                        }
                        else if(aux32.vetModulo[0].Modulo==ModuloEnum.CONTATOR||aux32.vetModulo[1].Modulo==ModuloEnum.CONTATOR)
                        {
                            if( j==11|| j==13|| j==15|| j==17|| j==19 )
                            {
                                aux30++;
                            }
                        }
                        else if(aux32.vetModulo[0].Modulo==ModuloEnum.SINALEIROS_BOTOES||aux32.vetModulo[1].Modulo==ModuloEnum.SINALEIROS_BOTOES)
                        {
                            if( j==11|| j==13|| j==15|| j==17|| j==19 )
                            {
                                aux30++;
                            }
                        }
                    }
                }
            }
            // Passes with 6 to 16 qualifying wires, inclusive.
            if(aux30>=6&&aux30<=16)
                aux23=true;
        }
        else if(aux31.Modulo==ModuloEnum.DISJUNTOR_MOTOR)
        {
            aux30=0;
            for(j=0;j<aux31.vetFios.Length;j++)
            {
                for(k=0;k<aux31.vetFios[j].Count;k++)
                {
                    Fio aux32=aux31.vetFios[j][k];
                    if(aux32!=null)
                    {
                        if(aux32.vetModulo[0].Modulo==ModuloEnum.ALIMENTACAO||aux32.vetModulo[1].Modulo==ModuloEnum.ALIMENTACAO)
                        {
                            if(  j==4|| j==6|| j==8 )
                            {
                                aux30++;
                            }
                        }
                        else if(aux32.vetModulo[0].Modulo==ModuloEnum.RELE_FALTA_FASE||aux32.vetModulo[1].Modulo==ModuloEnum.RELE_FALTA_FASE)
                        {
                            if(  j==4|| j==6|| j==8 )
                            {
                                aux30++;
                            }
                        }
                        else if(aux32.vetModulo[0].Modulo==ModuloEnum.CONTATOR||aux32.vetModulo[1].Modulo==ModuloEnum.CONTATOR)
                        {
                            if(  j==5|| j==7|| j==9 )
                            {
                                aux30++;
                            }
                        }
                        else if(aux32.vetModulo[0].Modulo==ModuloEnum.RELE_FALTA_FASE||aux32.vetModulo[1].Modulo==ModuloEnum.RELE_FALTA_FASE)
                        {
                            if(j==0)
                            {
                                aux30++;
                            }
                        }
                        else if(aux32.vetModulo[0].Modulo==ModuloEnum.BOTAO_EMERGENCIA||aux32.vetModulo[1].Modulo==ModuloEnum.BOTAO_EMERGENCIA)
                        {
                            if(j==1)
                            {
                                aux30++;
                            }
                        }
                    }
                }
            }
            // Passes with 6 to 11 qualifying wires.
            if(aux30>=6&&aux30<=11)
                aux26=true;
        }
        else if(aux31.Modulo==ModuloEnum.CONTATOR)
        {
            aux30=0;
            for(j=0;j<aux31.vetFios.Length;j++)
            {
                for(k=0;k<aux31.vetFios[j].Count;k++)
                {
                    Fio aux32=aux31.vetFios[j][k];
                    if(aux32!=null)
                    {
                        // A wire counts here only when its contactor end is a different contactor.
                        // This keeps a contactor's own loops out of the contactor-to-contactor
                        // count.
                        if((aux32.vetModulo[0]!=aux31&&aux32.vetModulo[0].Modulo==ModuloEnum.CONTATOR)||(aux32.vetModulo[1]!=aux31&&aux32.vetModulo[1].Modulo==ModuloEnum.CONTATOR))
                        {
                            if( j==4||j==7||j==8||j==9||j==10|| j==11|| j==12|| j==14 )
                            {
                                aux30++;
                            }
                        }
                        else if(aux32.vetModulo[0].Modulo==ModuloEnum.SINALEIROS_BOTOES||aux32.vetModulo[1].Modulo==ModuloEnum.SINALEIROS_BOTOES)
                        {
                            if( j==4||j==5||j==6|| j==7|| j==8|| j==9)
                            {
                                aux30++;
                            }
                        }
                        else if(aux32.vetModulo[0].Modulo==ModuloEnum.ALIMENTACAO||aux32.vetModulo[1].Modulo==ModuloEnum.ALIMENTACAO)
                        {
                            if(  j==9 )
                            {
                                aux30++;
                            }
                        }
                        else if(aux32.vetModulo[0].Modulo==ModuloEnum.DISJUNTOR_MOTOR||aux32.vetModulo[1].Modulo==ModuloEnum.DISJUNTOR_MOTOR)
                        {
                            if( j==10|| j==12|| j==14 )
                            {
                                aux30++;
                            }
                        }
                        else if(aux32.vetModulo[0].Modulo==ModuloEnum.MOTOR_DAHLANDER||aux32.vetModulo[1].Modulo==ModuloEnum.MOTOR_DAHLANDER)
                        {
                            if( j==11 || j==13 || j==15 )
                            {
                                aux30++;
                            }
                        }
                    }
                }
            }
            // Contactors with no qualifying wire are skipped, so spare contactors do not fail the
            // check. The first contactor out of range sets aux29 false and breaks the whole
            // connection loop, so modules after it in g_VetModulos are not checked and their flags
            // keep their current values.
            if(aux30!=0)
            {
                if(aux30>=5&&aux30<=25)
                    aux29=true;
                else
                {
                    aux29=false;
                    break;
                }
            }
        }
        else if(aux31.Modulo==ModuloEnum.RELE_FALTA_FASE)
        {
            aux30=0;
            for(j=0;j<aux31.vetFios.Length;j++)
            {
                for(k=0;k<aux31.vetFios[j].Count;k++)
                {
                    Fio aux32=aux31.vetFios[j][k];
                    if(aux32!=null)
                    {
                        if(aux32.vetModulo[0].Modulo==ModuloEnum.ALIMENTACAO||aux32.vetModulo[1].Modulo==ModuloEnum.ALIMENTACAO)
                        {
                            if( j==0 || j==1 || j==2 || j==3 )
                            {
                                aux30++;
                            }
                        }
                        else if(aux32.vetModulo[0].Modulo==ModuloEnum.DISJUNTOR_MOTOR||aux32.vetModulo[1].Modulo==ModuloEnum.DISJUNTOR_MOTOR)
                        {
                            if( j==0 || j==1 || j==2 )
                            {
                                aux30++;
                            }
                        }
                    }
                }
            }
            // Passes with 4 to 7 qualifying wires.
            if(aux30>=4&&aux30<=7)
                aux28=true;
        }
        else if(aux31.Modulo==ModuloEnum.SINALEIROS_BOTOES)
        {
            aux30=0;
            for(j=0;j<aux31.vetFios.Length;j++)
            {
                for(k=0;k<aux31.vetFios[j].Count;k++)
                {
                    Fio aux32=aux31.vetFios[j][k];
                    if(aux32!=null)
                    {
                        // Unlike the other rules, both ends must be button panels, so this rule
                        // counts only panel-to-panel wires.
                        if(aux32.vetModulo[0].Modulo==ModuloEnum.SINALEIROS_BOTOES&&aux32.vetModulo[1].Modulo==ModuloEnum.SINALEIROS_BOTOES)
                        {
                            if( j==1||j==3||j==4||j==5||j==6|| j==7|| j==8|| j==9|| j==10 )
                            {
                                aux30++;
                            }
                        }
                        else if(aux32.vetModulo[0].Modulo==ModuloEnum.CONTATOR||aux32.vetModulo[1].Modulo==ModuloEnum.CONTATOR)
                        {
                            if( j==0||j==1||j==2|| j==3|| j==4|| j==5|| j==6|| j==7|| j==8|| j==9|| j==10|| j==11 )
                            {
                                aux30++;
                            }
                        }
                        else if(aux32.vetModulo[0].Modulo==ModuloEnum.ALIMENTACAO||aux32.vetModulo[1].Modulo==ModuloEnum.ALIMENTACAO)
                        {
                            if( j==1 || j==3 )
                            {
                                aux30++;
                            }
                        }
                        else if(aux32.vetModulo[0].Modulo==ModuloEnum.BOTAO_EMERGENCIA||aux32.vetModulo[1].Modulo==ModuloEnum.BOTAO_EMERGENCIA)
                        {
                            if(j==6)
                            {
                                aux30++;
                            }
                        }
                    }
                }
            }
            // Same skip-and-break handling as the contactors, with a range of 2 to 20.
            if(aux30!=0)
            {
                if(aux30>=2&&aux30<=20)
                    aux27=true;
                else
                {
                    aux27=false;
                    break;
                }
            }
        }
        else if(aux31.Modulo==ModuloEnum.BOTAO_EMERGENCIA)
        {
            aux30=0;
            for(j=0;j<aux31.vetFios.Length;j++)
            {
                for(k=0;k<aux31.vetFios[j].Count;k++)
                {
                    Fio aux32=aux31.vetFios[j][k];
                    if(aux32!=null)
                    {
                        if(aux32.vetModulo[0].Modulo==ModuloEnum.DISJUNTOR_MOTOR||aux32.vetModulo[1].Modulo==ModuloEnum.DISJUNTOR_MOTOR)
                        {
                            if( j==2)
                            {
                                aux30++;
                            }
                        }
                        else if(aux32.vetModulo[0].Modulo==ModuloEnum.SINALEIROS_BOTOES||aux32.vetModulo[1].Modulo==ModuloEnum.SINALEIROS_BOTOES)
                        {
                            if( j==3)
                            {
                                aux30++;
                            }
                        }
                    }
                }
            }
            // The emergency button needs exactly 2: one wire to the breaker on terminal 2 and one
            // to a panel on terminal 3.
            if(aux30==2)
                aux25=true;
        }
        else if(aux31.Modulo==ModuloEnum.MOTOR_DAHLANDER)
        {
            aux30=0;
            for(j=0;j<aux31.vetFios.Length;j++)
            {
                for(k=0;k<aux31.vetFios[j].Count;k++)
                {
                    Fio aux32=aux31.vetFios[j][k];
                    if(aux32!=null)
                    {
                        if(aux32.vetModulo[0].Modulo==ModuloEnum.CONTATOR||aux32.vetModulo[1].Modulo==ModuloEnum.CONTATOR)
                        {
                            if( j==0 || j==1 || j==2 || j==3 || j==4 || j==5 )
                            {
                                aux30++;
                            }
                        }
                        else if(aux32.vetModulo[0].Modulo==ModuloEnum.ALIMENTACAO||aux32.vetModulo[1].Modulo==ModuloEnum.ALIMENTACAO)
                        {
                            if( j==6 )
                            {
                                aux30++;
                            }
                        }
                    }
                }
            }
            // Passes with 7 to 10 qualifying wires.
            if(aux30>=7&&aux30<=10)
                aux24=true;
        }
    }
    // All seven module types must pass for the wiring to count as correct.
    if(aux23&&aux26&&aux29&&aux28&&aux24&&aux25&&aux27)
        CorrecaoManager.g_todasPecasConectadasCorretas=true;
    // energizando
    for(i=0;i<ModuloBase.g_VetModulos.Count;i++)
    {
        ModuloBase aux31=ModuloBase.g_VetModulos[i];
        if(aux31.Modulo==ModuloEnum.ALIMENTACAO)
        {
            // Turns on the supply and the breaker and sets the emergency button to false, with a
            // Validar after each. aux12 and aux11 record whether the breaker and the emergency
            // button became energized.
            aux31.taLigado=true;
            Win.g_res.levelMain.validaManager.Validar();
        }
        else if(aux31.Modulo==ModuloEnum.DISJUNTOR_MOTOR)
        {
            aux31.taLigado=true;
            Win.g_res.levelMain.validaManager.Validar();
            if(!aux31.Erro.Contains(ErroEnum.DESENERGIZADO))
                aux12=true;
        }
        else if(aux31.Modulo==ModuloEnum.BOTAO_EMERGENCIA)
        {
            aux31.taLigado=false;
            Win.g_res.levelMain.validaManager.Validar();
            if(!aux31.Erro.Contains(ErroEnum.DESENERGIZADO))
                aux11=true;
        }
    }
    // ligando motor na velocidade alta e baixa
    aux16=false;
    // Presses and releases green, then red if the motor is still de-energized. It stops at the
    // first panel that gets the motor running. Only the first motor module found is checked.
    for(i=0;i<ModuloBase.g_VetModulos.Count;i++)
    {
        ModuloBase aux31=ModuloBase.g_VetModulos[i];
        if(aux31.Modulo==ModuloEnum.SINALEIROS_BOTOES)
        {
            ((ModuloSinaleirosBotoes)aux31).botaoVerdePress=true;
            Win.g_res.levelMain.validaManager.Validar();
            ((ModuloSinaleirosBotoes)aux31).botaoVerdePress=false;
            Win.g_res.levelMain.validaManager.Validar();
            for(j=0;j<ModuloBase.g_VetModulos.Count;j++)
            {
                ModuloBase aux32=ModuloBase.g_VetModulos[j];
                if(aux32.Modulo==ModuloEnum.MOTOR_DAHLANDER)
                {
                    if (!aux32.Erro.Contains(ErroEnum.DESENERGIZADO))
                        aux16 = true;
                    break;
                }
            }
            if (aux16)
                break;
            ((ModuloSinaleirosBotoes)aux31).botaoVermelhoPress=true;
            Win.g_res.levelMain.validaManager.Validar();
            ((ModuloSinaleirosBotoes)aux31).botaoVermelhoPress=false;
            Win.g_res.levelMain.validaManager.Validar();
            for(j=0;j<ModuloBase.g_VetModulos.Count;j++)
            {
                ModuloBase aux32=ModuloBase.g_VetModulos[j];
                if(aux32.Modulo==ModuloEnum.MOTOR_DAHLANDER)
                {
                    if (!aux32.Erro.Contains(ErroEnum.DESENERGIZADO))
                        aux16 = true;
                    break;
                }
            }
            if (aux16)
                break;
        }
    }
    // ligando contatores
    for(i=0;i<ModuloBase.g_VetModulos.Count;i++)
    {
        ModuloBase aux31=ModuloBase.g_VetModulos[i];
        if (aux31.Modulo == ModuloEnum.CONTATOR)
        {
            // The first energized contactor goes into aux20, and every later one overwrites aux22.
            // aux13 is set when at least two are energized in the first run.
            if (!aux31.Erro.Contains(ErroEnum.DESENERGIZADO))
            {
                if (aux20==null)
                    aux20=(ModuloContator)aux31;
                else
                    aux22 = (ModuloContator)aux31;
            }
        }
        else if (aux31.Modulo == ModuloEnum.RELE_FALTA_FASE)
        {
            if (!aux31.Erro.Contains(ErroEnum.DESENERGIZADO))
                aux17 = true;
        }
    }
    // Two energized contactors in one run means the first speed engaged correctly.
    if (aux20 != null && aux22 != null)
    {
        aux13=true;
    }
    else if (aux20 != null)
    {
        // A single energized contactor moves to aux21, which leaves aux20 and aux22 free for the
        // second run to fill. With none energized, aux21 and aux22 both end up null.
        aux21 = aux20;
        aux20 = null;
    }
    else
    {
        aux21 = aux22;
        aux22 = null;
    }
    // Recomputes the circuit before the breaker and emergency button are checked again.
    Win.g_res.levelMain.validaManager.Validar();
    // religando disjuntor e botao emergencia
    for (i = 0; i < ModuloBase.g_VetModulos.Count; i++)
    {
        ModuloBase aux31 = ModuloBase.g_VetModulos[i];
        if (aux31.Modulo == ModuloEnum.DISJUNTOR_MOTOR)
        {
            if (!aux31.Erro.Contains(ErroEnum.DESENERGIZADO))
                aux12 = true;
        }
        else if (aux31.Modulo == ModuloEnum.BOTAO_EMERGENCIA)
        {
            if (!aux31.Erro.Contains(ErroEnum.DESENERGIZADO))
                aux11 = true;
        }
    }
    Win.g_res.levelMain.validaManager.Validar();
    // penultima validacao motor dahlander
    for(i=0;i<ModuloBase.g_VetModulos.Count;i++)
    {
        ModuloBase aux31=ModuloBase.g_VetModulos[i];
        if (aux31.Modulo == ModuloEnum.MOTOR_DAHLANDER)
        {
            // aux15 records that the motor ran during the first run.
            if (!aux31.Erro.Contains(ErroEnum.DESENERGIZADO))
                aux15 = true;
            // Stores the motor's Polos4 state after the first run so the last check can tell
            // whether the second run changed it.
            aux14 = (((ModuloMotorDahlander)aux31).Polos4);
        }
    }
    // ultima validacao motor dahlander
    for(i=0;i<ModuloBase.g_VetModulos.Count;i++)
    {
        ModuloBase aux31=ModuloBase.g_VetModulos[i];
        if(aux31.Modulo==ModuloEnum.ALIMENTACAO)
        {
            // Cycles the supply off and on so the second run starts from a fresh state.
            aux31.taLigado=false;
            Win.g_res.levelMain.validaManager.Validar();
            aux31.taLigado=true;
            Win.g_res.levelMain.validaManager.Validar();
        }
    }
    aux16=false;
    // The second run walks the modules in reverse and presses red before green, which is the
    // opposite order to the first run.
    for(i=ModuloBase.g_VetModulos.Count-1;i>=0;i--)
    {
        ModuloBase aux31=ModuloBase.g_VetModulos[i];
        if(aux31.Modulo==ModuloEnum.SINALEIROS_BOTOES)
        {
            ((ModuloSinaleirosBotoes)aux31).botaoVermelhoPress=true;
            Win.g_res.levelMain.validaManager.Validar();
            ((ModuloSinaleirosBotoes)aux31).botaoVermelhoPress=false;
            Win.g_res.levelMain.validaManager.Validar();
            for(j=0;j<ModuloBase.g_VetModulos.Count;j++)
            {
                ModuloBase aux32=ModuloBase.g_VetModulos[j];
                if(aux32.Modulo==ModuloEnum.MOTOR_DAHLANDER)
                {
                    if (!aux32.Erro.Contains(ErroEnum.DESENERGIZADO))
                        aux16 = true;
                    break;
                }
            }
            if (aux16)
                break;
            ((ModuloSinaleirosBotoes)aux31).botaoVerdePress=true;
            Win.g_res.levelMain.validaManager.Validar();
            ((ModuloSinaleirosBotoes)aux31).botaoVerdePress=false;
            Win.g_res.levelMain.validaManager.Validar();
            for(j=0;j<ModuloBase.g_VetModulos.Count;j++)
            {
                ModuloBase aux32=ModuloBase.g_VetModulos[j];
                if(aux32.Modulo==ModuloEnum.MOTOR_DAHLANDER)
                {
                    if (!aux32.Erro.Contains(ErroEnum.DESENERGIZADO))
                        aux16 = true;
                    break;
                }
            }
            if (aux16)
                break;
        }
    }
    // ultima validacao contatores
    for(i=0;i<ModuloBase.g_VetModulos.Count;i++)
    {
        ModuloBase aux31=ModuloBase.g_VetModulos[i];
        if (aux31.Modulo == ModuloEnum.CONTATOR)
        {
            if (!aux31.Erro.Contains(ErroEnum.DESENERGIZADO))
            {
                // In the second run, energized contactors fill whichever of the three slots is
                // still empty, in the order aux21, aux20, aux22.
                if (aux21 == null)
                {
                    if(!(aux20==(ModuloContator)aux31&&aux22==(ModuloContator)aux31))
                        aux21 = (ModuloContator)aux31;
                }
                else if (aux20 == null)
                    aux20 = (ModuloContator)aux31;
                else if (aux22 == null)
                    aux22 = (ModuloContator)aux31;
            }
        }
        else if (aux31.Modulo == ModuloEnum.RELE_FALTA_FASE)
        {
            if (!aux31.Erro.Contains(ErroEnum.DESENERGIZADO))
                aux17 = true;
        }
    }
    // The speed check passes only when all three contactor slots are filled across the two runs.
    if (aux20 && aux21 && aux22)
    {
        aux13 = true;
    }
    Win.g_res.levelMain.validaManager.Validar();
    // ulitma validacao disjuntor e botao emergencia
    for(i=0;i<ModuloBase.g_VetModulos.Count;i++)
    {
        ModuloBase aux31=ModuloBase.g_VetModulos[i];
        if (aux31.Modulo == ModuloEnum.DISJUNTOR_MOTOR)
        {
            if (!aux31.Erro.Contains(ErroEnum.DESENERGIZADO))
                aux12 = true;
        }
        else if (aux31.Modulo == ModuloEnum.BOTAO_EMERGENCIA)
        {
            if (!aux31.Erro.Contains(ErroEnum.DESENERGIZADO))
                aux11 = true;
        }
    }
    Win.g_res.levelMain.validaManager.Validar();
    // ultima validacao motor dahlander
    for(i=0;i<ModuloBase.g_VetModulos.Count;i++)
    {
        ModuloBase aux31=ModuloBase.g_VetModulos[i];
        if (aux31.Modulo == ModuloEnum.MOTOR_DAHLANDER)
        {
            // aux19 records that the motor ran during the second run.
            if (!aux31.Erro.Contains(ErroEnum.DESENERGIZADO))
                aux19 = true;
            // aux14 ends up true only if Polos4 differs from the value saved after the first run.
            // For example, true then false gives true, and true then true gives false. This means
            // the second run must reach the other speed.
            if (aux14)
                aux14 = (((ModuloMotorDahlander)aux31).Polos4) ? false : true;
            else
                aux14 = (((ModuloMotorDahlander)aux31).Polos4) ? true : false;
        }
    }
    // The energized result needs the breaker, the emergency button, the contactors, the relay, and
    // the motor running in both runs.
    if (aux12 && aux11 && aux13 && aux17 && aux15 && aux19 && aux16)
    {
        CorrecaoManager.g_sistemaEnergizadoCorreto = true;
    }
    // The protection tests run only after a pass, and each one can clear a flag and revoke it at
    // line 786.
    if (CorrecaoManager.g_sistemaEnergizadoCorreto)
    {
        for(i=0;i<ModuloBase.g_VetModulos.Count;i++)
        {
            ModuloBase aux31=ModuloBase.g_VetModulos[i];
            if (aux31.Modulo == ModuloEnum.BOTAO_EMERGENCIA)
            {
                // With the emergency button set to true, the motor must be de-energized, otherwise
                // aux15 is cleared.
                aux31.taLigado = true;
                Win.g_res.levelMain.validaManager.Validar();
            }
        }
        for(i=0;i<ModuloBase.g_VetModulos.Count;i++)
        {
            ModuloBase aux31=ModuloBase.g_VetModulos[i];
            if (aux31.Modulo == ModuloEnum.MOTOR_DAHLANDER)
            {
                if (!aux31.Erro.Contains(ErroEnum.DESENERGIZADO))
                    aux15 = false;
            }
        }
        for(i=0;i<ModuloBase.g_VetModulos.Count;i++)
        {
            ModuloBase aux31=ModuloBase.g_VetModulos[i];
            if (aux31.Modulo == ModuloEnum.BOTAO_EMERGENCIA)
            {
                // Sets the emergency button back to false and then restarts the motor with the
                // same green/red sequence.
                aux31.taLigado = false;
                Win.g_res.levelMain.validaManager.Validar();
            }
        }
        aux16 = false;
        for (i = 0; i < ModuloBase.g_VetModulos.Count; i++)
        {
            ModuloBase aux31 = ModuloBase.g_VetModulos[i];
            if (aux31.Modulo == ModuloEnum.SINALEIROS_BOTOES)
            {
                ((ModuloSinaleirosBotoes)aux31).botaoVerdePress = true;
                Win.g_res.levelMain.validaManager.Validar();
                ((ModuloSinaleirosBotoes)aux31).botaoVerdePress = false;
                Win.g_res.levelMain.validaManager.Validar();
                for (j = 0; j < ModuloBase.g_VetModulos.Count; j++)
                {
                    ModuloBase aux32 = ModuloBase.g_VetModulos[j];
                    if (aux32.Modulo == ModuloEnum.MOTOR_DAHLANDER)
                    {
                        if (!aux32.Erro.Contains(ErroEnum.DESENERGIZADO))
                            aux16 = true;
                        break;
                    }
                }
                if (aux16)
                    break;
                ((ModuloSinaleirosBotoes)aux31).botaoVermelhoPress = true;
                Win.g_res.levelMain.validaManager.Validar();
                ((ModuloSinaleirosBotoes)aux31).botaoVermelhoPress = false;
                Win.g_res.levelMain.validaManager.Validar();
                for (j = 0; j < ModuloBase.g_VetModulos.Count; j++)
                {
                    ModuloBase aux32 = ModuloBase.g_VetModulos[j];
                    if (aux32.Modulo == ModuloEnum.MOTOR_DAHLANDER)
                    {
                        if (!aux32.Erro.Contains(ErroEnum.DESENERGIZADO))
                            aux16 = true;
                        break;
                    }
                }
                if (aux16)
                    break;
            }
        }
        // If the motor restarted, this presses red then green. Here aux16 is set when the motor is
        // found de-energized, so the loop stops at the first press that stops it.
        if (aux16)
        {
            aux16 = false;
            for (i = 0; i < ModuloBase.g_VetModulos.Count; i++)
            {
                ModuloBase aux31 = ModuloBase.g_VetModulos[i];
                if (aux31.Modulo == ModuloEnum.SINALEIROS_BOTOES)
                {
                    ((ModuloSinaleirosBotoes)aux31).botaoVermelhoPress = true;
                    Win.g_res.levelMain.validaManager.Validar();
                    ((ModuloSinaleirosBotoes)aux31).botaoVermelhoPress = false;
                    Win.g_res.levelMain.validaManager.Validar();
                    for (j = 0; j < ModuloBase.g_VetModulos.Count; j++)
                    {
                        ModuloBase aux32 = ModuloBase.g_VetModulos[j];
                        if (aux32.Modulo == ModuloEnum.MOTOR_DAHLANDER)
                        {
                            if (aux32.Erro.Contains(ErroEnum.DESENERGIZADO))
                                aux16 = true;
                            break;
                        }
                    }
                    if (aux16)
                        break;
                    ((ModuloSinaleirosBotoes)aux31).botaoVerdePress = true;
                    Win.g_res.levelMain.validaManager.Validar();
                    ((ModuloSinaleirosBotoes)aux31).botaoVerdePress = false;
                    Win.g_res.levelMain.validaManager.Validar();
                    for (j = 0; j < ModuloBase.g_VetModulos.Count; j++)
                    {
                        ModuloBase aux32 = ModuloBase.g_VetModulos[j];
                        if (aux32.Modulo == ModuloEnum.MOTOR_DAHLANDER)
                        {
                            if (aux32.Erro.Contains(ErroEnum.DESENERGIZADO))
                                aux16 = true;
                            break;
                        }
                    }
                    if (aux16)
                        break;
                }
            }
        }
        // If the motor is still energized after that sequence, aux15 is cleared.
        for (i = 0; i < ModuloBase.g_VetModulos.Count; i++)
        {
            ModuloBase aux31 = ModuloBase.g_VetModulos[i];
            if (aux31.Modulo == ModuloEnum.MOTOR_DAHLANDER)
            {
                if (!aux31.Erro.Contains(ErroEnum.DESENERGIZADO))
                    aux15 = false;
            }
        }
        for(i=0;i<ModuloBase.g_VetModulos.Count;i++)
        {
            ModuloBase aux31=ModuloBase.g_VetModulos[i];
            if(aux31.Modulo==ModuloEnum.SINALEIROS_BOTOES)
            {
                ((ModuloSinaleirosBotoes)aux31).botaoVerdePress=true;
                Win.g_res.levelMain.validaManager.Validar();
                ((ModuloSinaleirosBotoes)aux31).botaoVerdePress=false;
                Win.g_res.levelMain.validaManager.Validar();
            }
        }
        // Starts the motor with green, then opens the breaker. The motor must stop, otherwise
        // aux12 is cleared.
        for(i=0;i<ModuloBase.g_VetModulos.Count;i++)
        {
            ModuloBase aux31=ModuloBase.g_VetModulos[i];
            if(aux31.Modulo==ModuloEnum.DISJUNTOR_MOTOR)
            {
                aux31.taLigado = false;
                Win.g_res.levelMain.validaManager.Validar();
            }
        }
        for(i=0;i<ModuloBase.g_VetModulos.Count;i++)
        {
            ModuloBase aux31=ModuloBase.g_VetModulos[i];
            if(aux31.Modulo==ModuloEnum.MOTOR_DAHLANDER)
            {
                if (!aux31.Erro.Contains(ErroEnum.DESENERGIZADO))
                    aux12 = false;
            }
        }
        for(i=0;i<ModuloBase.g_VetModulos.Count;i++)
        {
            ModuloBase aux31=ModuloBase.g_VetModulos[i];
            if(aux31.Modulo==ModuloEnum.DISJUNTOR_MOTOR)
            {
                // Closes the breaker again and restarts the motor with green before the relay
                // test.
                aux31.taLigado = true;
                Win.g_res.levelMain.validaManager.Validar();
            }
        }
        for(i=0;i<ModuloBase.g_VetModulos.Count;i++)
        {
            ModuloBase aux31=ModuloBase.g_VetModulos[i];
            if(aux31.Modulo==ModuloEnum.SINALEIROS_BOTOES)
            {
                ((ModuloSinaleirosBotoes)aux31).botaoVerdePress=true;
                Win.g_res.levelMain.validaManager.Validar();
                ((ModuloSinaleirosBotoes)aux31).botaoVerdePress=false;
                Win.g_res.levelMain.validaManager.Validar();
            }
        }
        for(i=0;i<ModuloBase.g_VetModulos.Count;i++)
        {
            ModuloBase aux31=ModuloBase.g_VetModulos[i];
            if(aux31.Modulo==ModuloEnum.RELE_FALTA_FASE)
            {
                // Turns the phase-loss relay off. A motor that keeps running clears aux17.
                aux31.taLigado = false;
                Win.g_res.levelMain.validaManager.Validar();
            }
        }
        for(i=0;i<ModuloBase.g_VetModulos.Count;i++)
        {
            ModuloBase aux31=ModuloBase.g_VetModulos[i];
            if(aux31.Modulo==ModuloEnum.MOTOR_DAHLANDER)
            {
                if (!aux31.Erro.Contains(ErroEnum.DESENERGIZADO))
                    aux17 = false;
            }
        }
        for(i=0;i<ModuloBase.g_VetModulos.Count;i++)
        {
            ModuloBase aux31=ModuloBase.g_VetModulos[i];
            if(aux31.Modulo==ModuloEnum.RELE_FALTA_FASE)
            {
                // Turns the relay back on so the circuit is left powered.
                aux31.taLigado = true;
                Win.g_res.levelMain.validaManager.Validar();
            }
        }
        // Re-evaluates the result with the flags the protection tests may have cleared.
        if (!aux12 || !aux11 || !aux13 || !aux15 || !aux19 || !aux14 || !aux17)
            CorrecaoManager.g_sistemaEnergizadoCorreto = false;
    }
    // The report receives aux15, which reflects the motor result after the emergency tests.
    CorrecaoManager.EscreveRelatorio(aux15);
}}
