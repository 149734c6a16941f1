/*
 * Simulates a twelve-terminal three-phase motor whose windings form two halves, terminals 1-6 and
 * 7-12. Validar records which phases and MOTOR signals reach each input terminal and tests each
 * half for three exclusive phases in normal cyclic order, plus MOTOR links on the other terminals.
 * Only if neither half matches does it retry with reversed order. A match clears DESENERGIZADO and
 * sets the speed to 400 degrees per second, or 800 when both halves match, and a reversed match
 * also sets _fasesTrocadas. Update turns the rotor from these fields and drives the sound.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class ModuloMotorTrifasico12 : ModuloBase
{
    #region Variaveis
    /// <summary>
    /// Rotor found by AtualizaObj under ModeloPecas; Update dereferences it once energized.
    /// </summary>
    private GameObject _cilindro;
    private bool _tocandoSom;
    /// <summary>
    /// Stored negative (-400 or -800 after a match); Update negates it for normal phase order, so
    /// normal rotation is a positive angle here.
    /// </summary>
    private float _velocidade;
    /// <summary>
    /// Set only by the reversed-order tests in Validar and cleared at the start of each Validar
    /// pass that has input ids.
    /// </summary>
    private bool _fasesTrocadas;

    #endregion

    #region  Metodos

    #region Main

    public override void Start()
    {
        base.Start();
    }

    public override void Update()
    {
        base.Update();

        // Rotation and sound depend only on the error list; _velocidade and _fasesTrocadas are
        // read as Validar last left them.
        if (!_erro.Contains(ErroEnum.DESENERGIZADO))
        {
            // With _velocidade at -800 and normal order the rotor turns +800 degrees per second,
            // about 13.3 degrees in a 1/60 s frame; reversed order gives -800.
            _cilindro.transform.Rotate(Vector3.right, (!_fasesTrocadas ? -_velocidade : _velocidade) * Time.deltaTime);

            if (!_tocandoSom)
            {
                _tocandoSom = true;
                Camera.main.GetComponent<AudioSource>().clip = Win.g_res.vetSons[(int)SomEnum.Motor];
                Camera.main.GetComponent<AudioSource>().Play();
            }
            else if (!Camera.main.GetComponent<AudioSource>().isPlaying)
            {
                // Replays the clip whenever the main camera's source has stopped.
                Camera.main.GetComponent<AudioSource>().clip = Win.g_res.vetSons[(int)SomEnum.Motor];
                Camera.main.GetComponent<AudioSource>().Play();
            }
        }
        else if (_tocandoSom)
        {
            _tocandoSom = false;
            // Stops the main camera's source once, when power is lost.
            Camera.main.GetComponent<AudioSource>().Stop();
        }
    }

    #endregion

    /// <summary>
    /// Inicializa as informações do modulo.         
    /// </summary>
    protected override void Inicializa(int id, ModuloEnum modulo, bool preDefinida, List<float> parametrosEspecificos)
    {
        base.Inicializa(id, modulo, preDefinida, parametrosEspecificos);
        // Every match in Validar overwrites this before it clears DESENERGIZADO.
        _velocidade = -500;
        _tocandoSom = false;
        _valCorrenteSuportada = 1.2f;
        // Starting de-energized keeps the rotor still until Validar matches a pattern.
        _erro.Add(ErroEnum.DESENERGIZADO);
        // Labels in index order: indices 0, 2, 4 are terminals 1, 2, 3; 1, 3, 5 are 4, 5, 6; 6, 8,
        // 10 are 7, 8, 9; 7, 9, 11 are 10, 11, 12; index 12 is GND.
        vetNomeBornes = new string[13] { "1", "4", "2", "5", "3", "6", "7", "10", "8", "11", "9", "12", "GND" };

        AtualizaObj();
    }

    /// <summary>
    /// Funcao para verificar se pode instalar o modulo no local dado
    /// </summary>
    /// <returns>Se pode instalar no local dado.</returns>
    public override int PosInstalar()
    {
        return 5;
    }

    /// <summary>
    /// Atualiza a ref do objeto.
    /// </summary>
    protected override void AtualizaObj()
    {
        // Checks the direct children for ModeloPecas and its direct children for motor_rotacao;
        // the break exits only the inner loop.
        foreach (Transform child in this.transform)
        {
            if (child.name == "ModeloPecas")
            {
                foreach (Transform subchild in child)
                {
                    if (subchild.name == "motor_rotacao")
                    {
                        _cilindro = subchild.gameObject;
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Faz a Replicaçao da Tensao de todos bornes do modulo.
    /// </summary>
    public override void Replicar()
    {
        //bornes de saida
        _vetTensaoBornesSaida[0].Add(new TensaoManager(TpTensaoEnum.MOTOR1, -1));
        // Each MOTOR type goes out on a terminal pair: MOTOR1 on 1 and 4, MOTOR2 on 2 and 5,
        // MOTOR3 on 3 and 6, MOTOR4 on 7 and 10, MOTOR5 on 8 and 11, MOTOR6 on 9 and 12. The link
        // checks in Validar look for these types on the inputs.
        _vetTensaoBornesSaida[2].Add(new TensaoManager(TpTensaoEnum.MOTOR2, -1));
        _vetTensaoBornesSaida[4].Add(new TensaoManager(TpTensaoEnum.MOTOR3, -1));
        _vetTensaoBornesSaida[1].Add(new TensaoManager(TpTensaoEnum.MOTOR1, -1));
        _vetTensaoBornesSaida[3].Add(new TensaoManager(TpTensaoEnum.MOTOR2, -1));
        _vetTensaoBornesSaida[5].Add(new TensaoManager(TpTensaoEnum.MOTOR3, -1));
        _vetTensaoBornesSaida[6].Add(new TensaoManager(TpTensaoEnum.MOTOR4, -1));
        _vetTensaoBornesSaida[8].Add(new TensaoManager(TpTensaoEnum.MOTOR5, -1));
        _vetTensaoBornesSaida[10].Add(new TensaoManager(TpTensaoEnum.MOTOR6, -1));
        _vetTensaoBornesSaida[7].Add(new TensaoManager(TpTensaoEnum.MOTOR4, -1));
        _vetTensaoBornesSaida[9].Add(new TensaoManager(TpTensaoEnum.MOTOR5, -1));
        _vetTensaoBornesSaida[11].Add(new TensaoManager(TpTensaoEnum.MOTOR6, -1));
        // Only indices 0 to 5, the first winding half, are passed here.
        int[] vetBornesRef = new int[] { 0, 1, 2, 3, 4, 5 };
        AddModulosResistenciasTensaoManager(vetBornesRef);

        // Replication runs over every output index, GND included, after the MOTOR signals have
        // been added.
        for (int i = 0; i < _vetTensaoBornesSaida.Length; i++)
        {
            ReplicarTensao(i);
        }
    }

    /// <summary>
    /// Verifica se o modulo foi instalado corretamente 
    /// </summary>
    public override void Validar()
    { 
        int i, k;
        int tam = _vetTensaoBornesEntrada.Length;
        // Set by the first match in this pass; a later match on the other half then sets
        // power_trifasico_12 instead.
        bool power = false;
        // Set only when both halves match in the same pass, and it selects the 800 speed.
        bool power_trifasico_12 = false;
        bool[] temR = new bool[tam];
        bool[] temS = new bool[tam];
        bool[] temT = new bool[tam];
        bool[] temM1 = new bool[tam];
        bool[] temM2 = new bool[tam];
        bool[] temM3 = new bool[tam];
        bool[] temM4 = new bool[tam];
        bool[] temM5 = new bool[tam];
        bool[] temM6 = new bool[tam];

        // With no input ids, _fasesTrocadas, _velocidade and the error list keep their earlier
        // values.
        if (VetIdBornesEntrada.Count > 0)
        {
            _fasesTrocadas = false;

            for (k = 0; k < _vetTensaoBornesEntrada.Length; k++)
            {
                // Every array is reset for this index before scanning, so each flag reflects only
                // the current inputs.
                temR[k] = temS[k] = temT[k] = temM1[k] = temM2[k] = temM3[k] = temM4[k] = temM5[k] = temM6[k] = false;
                // A terminal may carry several types at once; each type found sets its own flag,
                // and no flag is cleared during the scan.
                for (i = 0; i < _vetTensaoBornesEntrada[k].Count; i++)
                {
                    if (_vetTensaoBornesEntrada[k][i].TpTensao == TpTensaoEnum.R)
                        temR[k] = true;

                    if (_vetTensaoBornesEntrada[k][i].TpTensao == TpTensaoEnum.S)
                        temS[k] = true;

                    if (_vetTensaoBornesEntrada[k][i].TpTensao == TpTensaoEnum.T)
                        temT[k] = true;

                    if (_vetTensaoBornesEntrada[k][i].TpTensao == TpTensaoEnum.MOTOR1)
                        temM1[k] = true;

                    if (_vetTensaoBornesEntrada[k][i].TpTensao == TpTensaoEnum.MOTOR2)
                        temM2[k] = true;

                    if (_vetTensaoBornesEntrada[k][i].TpTensao == TpTensaoEnum.MOTOR3)
                        temM3[k] = true;

                    if (_vetTensaoBornesEntrada[k][i].TpTensao == TpTensaoEnum.MOTOR4)
                        temM4[k] = true;

                    if (_vetTensaoBornesEntrada[k][i].TpTensao == TpTensaoEnum.MOTOR5)
                        temM5[k] = true;

                    if (_vetTensaoBornesEntrada[k][i].TpTensao == TpTensaoEnum.MOTOR6)
                        temM6[k] = true;
                }
            }

            //verifica se é 220V
            //fases nos bornes 1, 2 e 3
            if (((temR[0] && !temS[0] && !temT[0] && temS[2] && !temR[2] && !temT[2] && temT[4] && !temR[4] && !temS[4]) ||
                 (temS[0] && !temR[0] && !temT[0] && temT[2] && !temR[2] && !temS[2] && temR[4] && !temS[4] && !temT[4]) ||
                 (temT[0] && !temR[0] && !temS[0] && temR[2] && !temS[2] && !temT[2] && temS[4] && !temR[4] && !temT[4])) &&
                //verifica 6 fios tri 220V
                ((temM1[1] && temM2[1] && temM3[1] &&
                  temM1[3] && temM2[3] && temM3[3] &&
                  temM1[5] && temM2[5] && temM3[5]) ||
                //verifica 12 fios tri 220V
                 ((temM4[1] || temM5[1] || temM6[1]) &&
                  (temM4[3] || temM5[3] || temM6[3]) &&
                  (temM4[5] || temM5[5] || temM6[5]) &&
                  (temM1[6] || temM2[6] || temM3[6]) &&
                  (temM1[8] || temM2[8] || temM3[8]) &&
                  (temM1[10] || temM2[10] || temM3[10]))) ||
                //fases nos bornes 4, 5 e 6
                ((temR[1] && !temS[1] && !temT[1] && temS[3] && !temR[3] && !temT[3] && temT[5] && !temR[5] && !temS[5]) ||
                 (temS[1] && !temR[1] && !temT[1] && temT[3] && !temR[3] && !temS[3] && temR[5] && !temS[5] && !temT[5]) ||
                 (temT[1] && !temR[1] && !temS[1] && temR[3] && !temS[3] && !temT[3] && temS[5] && !temR[5] && !temT[5])) &&
                //verifica 6 fios tri 220V
                ((temM1[0] && temM2[0] && temM3[0] &&
                  temM1[2] && temM2[2] && temM3[2] &&
                  temM1[4] && temM2[4] && temM3[4]) ||
                //verifica 12 fios tri 220V
                 ((temM4[0] || temM5[0] || temM6[0]) &&
                  (temM4[2] || temM5[2] || temM6[2]) &&
                  (temM4[4] || temM5[4] || temM6[4]) &&
                  (temM1[6] || temM2[6] || temM3[6]) &&
                  (temM1[8] || temM2[8] || temM3[8]) &&
                  (temM1[10] || temM2[10] || temM3[10]))))
            {
                // First half matched. Terminals 1, 2 and 3 carry one exclusive phase each in
                // R-S-T, S-T-R or T-R-S order. Then either terminals 4, 5 and 6 each show MOTOR1-3
                // (six-wire), or they show MOTOR4-6 while terminals 7, 8 and 9 show MOTOR1-3
                // (twelve-wire). The mirror arrangement also counts, with the phases on 4, 5 and
                // 6.
                power = true;
                // Example: R, S, T on terminals 1, 2, 3 and MOTOR1-3 on each of 4, 5, 6 give -400
                // here, so Update turns the rotor 400 degrees per second.
                _velocidade = -400;
            }

            //verifica se é 220V
            //fases nos bornes 7, 8 e 9
            if (((temR[6] && !temS[6] && !temT[6] && temS[8] && !temR[8] && !temT[8] && temT[10] && !temR[10] && !temS[10]) ||
                 (temS[6] && !temR[6] && !temT[6] && temT[8] && !temR[8] && !temS[8] && temR[10] && !temS[10] && !temT[10]) ||
                 (temT[6] && !temR[6] && !temS[6] && temR[8] && !temS[8] && !temT[8] && temS[10] && !temR[10] && !temT[10])) &&
                //verifica 6 fios tri 220V
                ((temM4[7] && temM5[7] && temM6[7] &&
                  temM4[9] && temM5[9] && temM6[9] &&
                  temM4[11] && temM5[11] && temM6[11]) ||
                //verifica 12 fios tri 220V
                 ((temM4[1] || temM5[1] || temM6[1]) &&
                  (temM4[3] || temM5[3] || temM6[3]) &&
                  (temM4[5] || temM5[5] || temM6[5]) &&
                  (temM1[6] || temM2[6] || temM3[6]) &&
                  (temM1[8] || temM2[8] || temM3[8]) &&
                  (temM1[10] || temM2[10] || temM3[10]))) ||
                //fases nos bornes 10, 11 e 12
                ((temR[7] && !temS[7] && !temT[7] && temS[9] && !temR[9] && !temT[9] && temT[11] && !temR[11] && !temS[11]) ||
                 (temS[7] && !temR[7] && !temT[7] && temT[9] && !temR[9] && !temS[9] && temR[11] && !temS[11] && !temT[11]) ||
                 (temT[7] && !temR[7] && !temS[7] && temR[9] && !temS[9] && !temT[9] && temS[11] && !temR[11] && !temT[11])) &&
                //verifica 6 fios tri 220V
                ((temM4[6] && temM5[6] && temM6[6] &&
                  temM4[8] && temM5[8] && temM6[8] &&
                  temM4[10] && temM5[10] && temM6[10]) ||
                //verifica 12 fios tri 220V
                 ((temM4[1] || temM5[1] || temM6[1]) &&
                  (temM4[3] || temM5[3] || temM6[3]) &&
                  (temM4[5] || temM5[5] || temM6[5]) &&
                  (temM1[6] || temM2[6] || temM3[6]) &&
                  (temM1[8] || temM2[8] || temM3[8]) &&
                  (temM1[10] || temM2[10] || temM3[10]))))
            {
                // The second half is tested the same way, with phases on 7, 8 and 9 or on 10, 11
                // and 12. If the first half already matched, both halves are fed and the speed
                // doubles.
                if (power)
                {
                    power_trifasico_12 = true;
                    _velocidade = -800;
                }
                else
                {
                    power = true;
                    // Second half alone: same 400 degrees per second as the first half alone.
                    _velocidade = -400;
                }
            }

            // Reversed order is tried only when no normal-order match was found, so a normal match
            // on either half rules out any reversed result in this pass.
            if (!power && !power_trifasico_12)
            {
                //verifica se é 220V com fases trocadas
                //fases nos bornes 1, 2 e 3
                if (((temR[0] && !temS[0] && !temT[0] && temT[2] && !temR[2] && !temS[2] && temS[4] && !temR[4] && !temT[4]) ||
                     (temT[0] && !temR[0] && !temS[0] && temS[2] && !temR[2] && !temT[2] && temR[4] && !temS[4] && !temT[4]) ||
                     (temS[0] && !temR[0] && !temT[0] && temR[2] && !temS[2] && !temT[2] && temT[4] && !temR[4] && !temS[4])) &&
                    //verifica 6 fios tri 220V
                    ((temM1[1] && temM2[1] && temM3[1] &&
                      temM1[3] && temM2[3] && temM3[3] &&
                      temM1[5] && temM2[5] && temM3[5]) ||
                    //verifica 12 fios tri 220V
                     ((temM4[1] || temM5[1] || temM6[1]) &&
                      (temM4[3] || temM5[3] || temM6[3]) &&
                      (temM4[5] || temM5[5] || temM6[5]) &&
                      (temM1[6] || temM2[6] || temM3[6]) &&
                      (temM1[8] || temM2[8] || temM3[8]) &&
                      (temM1[10] || temM2[10] || temM3[10]))) ||
                    //fases nos bornes 4, 5 e 6
                    ((temR[1] && !temS[1] && !temT[1] && temT[3] && !temR[3] && !temS[3] && temS[5] && !temR[5] && !temT[5]) ||
                     (temT[1] && !temR[1] && !temS[1] && temS[3] && !temR[3] && !temT[3] && temR[5] && !temS[5] && !temT[5]) ||
                     (temS[1] && !temR[1] && !temT[1] && temR[3] && !temS[3] && !temT[3] && temT[5] && !temR[5] && !temS[5])) &&
                    //verifica 6 fios tri 220V
                    ((temM1[0] && temM2[0] && temM3[0] &&
                      temM1[2] && temM2[2] && temM3[2] &&
                      temM1[4] && temM2[4] && temM3[4]) ||
                    //verifica 12 fios tri 220V
                     ((temM4[0] || temM5[0] || temM6[0]) &&
                      (temM4[2] || temM5[2] || temM6[2]) &&
                      (temM4[4] || temM5[4] || temM6[4]) &&
                      (temM1[6] || temM2[6] || temM3[6]) &&
                      (temM1[8] || temM2[8] || temM3[8]) &&
                      (temM1[10] || temM2[10] || temM3[10]))))
                {
                    // Same terminal tests as the first half, but with phases in R-T-S, T-S-R or
                    // S-R-T order; _fasesTrocadas then flips the direction in Update.
                    power = true;
                    _velocidade = -400;
                    _fasesTrocadas = true;
                }

                //fases nos bornes 7, 8 e 9
                if (((temR[6] && !temS[6] && !temT[6] && temT[8] && !temR[8] && !temS[8] && temS[10] && !temR[10] && !temT[10]) ||
                     (temT[6] && !temR[6] && !temS[6] && temS[8] && !temR[8] && !temT[8] && temR[10] && !temS[10] && !temT[10]) ||
                     (temS[6] && !temR[6] && !temT[6] && temR[8] && !temS[8] && !temT[8] && temT[10] && !temR[10] && !temS[10])) &&
                    //verifica 6 fios tri 220V
                    ((temM4[7] && temM5[7] && temM6[7] &&
                      temM4[9] && temM5[9] && temM6[9] &&
                      temM4[11] && temM5[11] && temM6[11]) ||
                    //verifica 12 fios tri 220V
                     ((temM4[1] || temM5[1] || temM6[1]) &&
                      (temM4[3] || temM5[3] || temM6[3]) &&
                      (temM4[5] || temM5[5] || temM6[5]) &&
                      (temM1[6] || temM2[6] || temM3[6]) &&
                      (temM1[8] || temM2[8] || temM3[8]) &&
                      (temM1[10] || temM2[10] || temM3[10]))) ||
                    //fases nos bornes 10, 11 e 12
                    ((temR[7] && !temS[7] && !temT[7] && temT[9] && !temR[9] && !temS[9] && temS[11] && !temR[11] && !temT[11]) ||
                     (temT[7] && !temR[7] && !temS[7] && temS[9] && !temR[9] && !temT[9] && temR[11] && !temS[11] && !temT[11]) ||
                     (temS[7] && !temR[7] && !temT[7] && temR[9] && !temS[9] && !temT[9] && temT[11] && !temR[11] && !temS[11])) &&
                    //verifica 6 fios tri 220V
                    ((temM4[6] && temM5[6] && temM6[6] &&
                      temM4[8] && temM5[8] && temM6[8] &&
                      temM4[10] && temM5[10] && temM6[10]) ||
                    //verifica 12 fios tri 220V
                     ((temM4[1] || temM5[1] || temM6[1]) &&
                      (temM4[3] || temM5[3] || temM6[3]) &&
                      (temM4[5] || temM5[5] || temM6[5]) &&
                      (temM1[6] || temM2[6] || temM3[6]) &&
                      (temM1[8] || temM2[8] || temM3[8]) &&
                      (temM1[10] || temM2[10] || temM3[10]))))
                {
                    // Set before the power check, so a reversed second-half match marks reversed
                    // order whether or not the first half also matched.
                    _fasesTrocadas = true;
                    if (power)
                    {
                        // Both halves matched in reversed order: 800 degrees per second, turning
                        // the other way.
                        power_trifasico_12 = true;
                        _velocidade = -800;
                    }
                    else
                    {
                        power = true;
                        _velocidade = -400;
                    }
                }
            }

            // power_trifasico_12 is only ever set together with power, so this acts on power; a
            // match clears DESENERGIZADO and no match adds it once.
            if (power || power_trifasico_12)
            {
                if (_erro.Contains(ErroEnum.DESENERGIZADO))
                {
                    _erro.Remove(ErroEnum.DESENERGIZADO);
                }
            }
            else
            {
                if (!_erro.Contains(ErroEnum.DESENERGIZADO))
                {
                    _erro.Add(ErroEnum.DESENERGIZADO);
                }
            }
        }

        // Runs last, whether or not input ids were present.
        base.Validar();
    }


    #endregion


}
