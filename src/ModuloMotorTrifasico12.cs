using UnityEngine;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Twelve-wire three-phase motor module. Validar checks the 220V winding groups (1-6 and 7-12) for
/// correct or reversed phase order; one energised group gives speed 400 and both groups give 800.
/// </summary>
public class ModuloMotorTrifasico12 : ModuloBase
{
    #region Variaveis
    private GameObject _cilindro;
    private bool _tocandoSom;
    private float _velocidade;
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

        if (!_erro.Contains(ErroEnum.DESENERGIZADO))
        {
            // _velocidade is stored as a negative value, so normal phase order turns by
            // -_velocidade, that is +400 or +800 degrees per second, and swapped phases reverse
            // it.
            _cilindro.transform.Rotate(Vector3.right, (!_fasesTrocadas ? -_velocidade : _velocidade) * Time.deltaTime);

            if (!_tocandoSom)
            {
                _tocandoSom = true;
                Camera.main.GetComponent<AudioSource>().clip = Win.g_res.vetSons[(int)SomEnum.Motor];
                Camera.main.GetComponent<AudioSource>().Play();
            }
            else if (!Camera.main.GetComponent<AudioSource>().isPlaying)
            {
                Camera.main.GetComponent<AudioSource>().clip = Win.g_res.vetSons[(int)SomEnum.Motor];
                Camera.main.GetComponent<AudioSource>().Play();
            }
        }
        else if (_tocandoSom)
        {
            _tocandoSom = false;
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
        // This value is used only until the first successful validation, which overwrites it with
        // -400 or -800.
        _velocidade = -500;
        _tocandoSom = false;
        _valCorrenteSuportada = 1.2f;
        _erro.Add(ErroEnum.DESENERGIZADO);
        // Terminals are stored in pairs, 1/4, 2/5, 3/6, 7/10, 8/11, 9/12, so even indices hold the
        // lower number of each pair. The Validar indices depend on this order.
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
        // Each winding pair shares a marker. MOTOR1-3 mark windings 1-6 and MOTOR4-6 mark 7-12,
        // which lets Validar see how the groups are bridged.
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
        // Only the first six terminals join the resistance set, even though all twelve receive
        // markers.
        int[] vetBornesRef = new int[] { 0, 1, 2, 3, 4, 5 };
        AddModulosResistenciasTensaoManager(vetBornesRef);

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
        bool power = false;
        bool power_trifasico_12 = false;
        bool[] warning_110 = new bool[tam];
        bool[] warning_110S = new bool[tam];
        bool[] warning_110T = new bool[tam];
        bool[] warning_110M1 = new bool[tam];
        bool[] warning_110M2 = new bool[tam];
        bool[] warning_110M3 = new bool[tam];
        bool[] warning_110M4 = new bool[tam];
        bool[] warning_110M5 = new bool[tam];
        bool[] warning_110M6 = new bool[tam];

        if (VetIdBornesEntrada.Count > 0)
        {
            // Speed is not reset here. It keeps its last value until a pattern matches, and it
            // only has an effect while energised.
            _fasesTrocadas = false;

            for (k = 0; k < _vetTensaoBornesEntrada.Length; k++)
            {
                warning_110[k] = warning_110S[k] = warning_110T[k] = warning_110M1[k] = warning_110M2[k] = warning_110M3[k] = warning_110M4[k] = warning_110M5[k] = warning_110M6[k] = false;
                for (i = 0; i < _vetTensaoBornesEntrada[k].Count; i++)
                {
                    if (_vetTensaoBornesEntrada[k][i].TpTensao == TpTensaoEnum.R)
                        warning_110[k] = true;

                    if (_vetTensaoBornesEntrada[k][i].TpTensao == TpTensaoEnum.S)
                        warning_110S[k] = true;

                    if (_vetTensaoBornesEntrada[k][i].TpTensao == TpTensaoEnum.T)
                        warning_110T[k] = true;

                    if (_vetTensaoBornesEntrada[k][i].TpTensao == TpTensaoEnum.MOTOR1)
                        warning_110M1[k] = true;

                    if (_vetTensaoBornesEntrada[k][i].TpTensao == TpTensaoEnum.MOTOR2)
                        warning_110M2[k] = true;

                    if (_vetTensaoBornesEntrada[k][i].TpTensao == TpTensaoEnum.MOTOR3)
                        warning_110M3[k] = true;

                    if (_vetTensaoBornesEntrada[k][i].TpTensao == TpTensaoEnum.MOTOR4)
                        warning_110M4[k] = true;

                    if (_vetTensaoBornesEntrada[k][i].TpTensao == TpTensaoEnum.MOTOR5)
                        warning_110M5[k] = true;

                    if (_vetTensaoBornesEntrada[k][i].TpTensao == TpTensaoEnum.MOTOR6)
                        warning_110M6[k] = true;
                }
            }

            //verifica se é 220V
            //fases nos bornes 1, 2 e 3
            if (((warning_110[0] && !warning_110S[0] && !warning_110T[0] && warning_110S[2] && !warning_110[2] && !warning_110T[2] && warning_110T[4] && !warning_110[4] && !warning_110S[4]) ||
                 (warning_110S[0] && !warning_110[0] && !warning_110T[0] && warning_110T[2] && !warning_110[2] && !warning_110S[2] && warning_110[4] && !warning_110S[4] && !warning_110T[4]) ||
                 (warning_110T[0] && !warning_110[0] && !warning_110S[0] && warning_110[2] && !warning_110S[2] && !warning_110T[2] && warning_110S[4] && !warning_110[4] && !warning_110T[4])) &&
                //verifica 6 fios tri 220V
                ((warning_110M1[1] && warning_110M2[1] && warning_110M3[1] &&
                  warning_110M1[3] && warning_110M2[3] && warning_110M3[3] &&
                  warning_110M1[5] && warning_110M2[5] && warning_110M3[5]) ||
                //verifica 12 fios tri 220V
                 ((warning_110M4[1] || warning_110M5[1] || warning_110M6[1]) &&
                  (warning_110M4[3] || warning_110M5[3] || warning_110M6[3]) &&
                  (warning_110M4[5] || warning_110M5[5] || warning_110M6[5]) &&
                  (warning_110M1[6] || warning_110M2[6] || warning_110M3[6]) &&
                  (warning_110M1[8] || warning_110M2[8] || warning_110M3[8]) &&
                  (warning_110M1[10] || warning_110M2[10] || warning_110M3[10]))) ||
                //fases nos bornes 4, 5 e 6
                ((warning_110[1] && !warning_110S[1] && !warning_110T[1] && warning_110S[3] && !warning_110[3] && !warning_110T[3] && warning_110T[5] && !warning_110[5] && !warning_110S[5]) ||
                 (warning_110S[1] && !warning_110[1] && !warning_110T[1] && warning_110T[3] && !warning_110[3] && !warning_110S[3] && warning_110[5] && !warning_110S[5] && !warning_110T[5]) ||
                 (warning_110T[1] && !warning_110[1] && !warning_110S[1] && warning_110[3] && !warning_110S[3] && !warning_110T[3] && warning_110S[5] && !warning_110[5] && !warning_110T[5])) &&
                //verifica 6 fios tri 220V
                ((warning_110M1[0] && warning_110M2[0] && warning_110M3[0] &&
                  warning_110M1[2] && warning_110M2[2] && warning_110M3[2] &&
                  warning_110M1[4] && warning_110M2[4] && warning_110M3[4]) ||
                //verifica 12 fios tri 220V
                 ((warning_110M4[0] || warning_110M5[0] || warning_110M6[0]) &&
                  (warning_110M4[2] || warning_110M5[2] || warning_110M6[2]) &&
                  (warning_110M4[4] || warning_110M5[4] || warning_110M6[4]) &&
                  (warning_110M1[6] || warning_110M2[6] || warning_110M3[6]) &&
                  (warning_110M1[8] || warning_110M2[8] || warning_110M3[8]) &&
                  (warning_110M1[10] || warning_110M2[10] || warning_110M3[10]))))
            {
                power = true;
                _velocidade = -400;
            }

            //verifica se é 220V
            //fases nos bornes 7, 8 e 9
            if (((warning_110[6] && !warning_110S[6] && !warning_110T[6] && warning_110S[8] && !warning_110[8] && !warning_110T[8] && warning_110T[10] && !warning_110[10] && !warning_110S[10]) ||
                 (warning_110S[6] && !warning_110[6] && !warning_110T[6] && warning_110T[8] && !warning_110[8] && !warning_110S[8] && warning_110[10] && !warning_110S[10] && !warning_110T[10]) ||
                 (warning_110T[6] && !warning_110[6] && !warning_110S[6] && warning_110[8] && !warning_110S[8] && !warning_110T[8] && warning_110S[10] && !warning_110[10] && !warning_110T[10])) &&
                //verifica 6 fios tri 220V
                ((warning_110M4[7] && warning_110M5[7] && warning_110M6[7] &&
                  warning_110M4[9] && warning_110M5[9] && warning_110M6[9] &&
                  warning_110M4[11] && warning_110M5[11] && warning_110M6[11]) ||
                //verifica 12 fios tri 220V
                 ((warning_110M4[1] || warning_110M5[1] || warning_110M6[1]) &&
                  (warning_110M4[3] || warning_110M5[3] || warning_110M6[3]) &&
                  (warning_110M4[5] || warning_110M5[5] || warning_110M6[5]) &&
                  (warning_110M1[6] || warning_110M2[6] || warning_110M3[6]) &&
                  (warning_110M1[8] || warning_110M2[8] || warning_110M3[8]) &&
                  (warning_110M1[10] || warning_110M2[10] || warning_110M3[10]))) ||
                //fases nos bornes 10, 11 e 12
                ((warning_110[7] && !warning_110S[7] && !warning_110T[7] && warning_110S[9] && !warning_110[9] && !warning_110T[9] && warning_110T[11] && !warning_110[11] && !warning_110S[11]) ||
                 (warning_110S[7] && !warning_110[7] && !warning_110T[7] && warning_110T[9] && !warning_110[9] && !warning_110S[9] && warning_110[11] && !warning_110S[11] && !warning_110T[11]) ||
                 (warning_110T[7] && !warning_110[7] && !warning_110S[7] && warning_110[9] && !warning_110S[9] && !warning_110T[9] && warning_110S[11] && !warning_110[11] && !warning_110T[11])) &&
                //verifica 6 fios tri 220V
                ((warning_110M4[6] && warning_110M5[6] && warning_110M6[6] &&
                  warning_110M4[8] && warning_110M5[8] && warning_110M6[8] &&
                  warning_110M4[10] && warning_110M5[10] && warning_110M6[10]) ||
                //verifica 12 fios tri 220V
                 ((warning_110M4[1] || warning_110M5[1] || warning_110M6[1]) &&
                  (warning_110M4[3] || warning_110M5[3] || warning_110M6[3]) &&
                  (warning_110M4[5] || warning_110M5[5] || warning_110M6[5]) &&
                  (warning_110M1[6] || warning_110M2[6] || warning_110M3[6]) &&
                  (warning_110M1[8] || warning_110M2[8] || warning_110M3[8]) &&
                  (warning_110M1[10] || warning_110M2[10] || warning_110M3[10]))))
            {
                if (power)
                {
                    power_trifasico_12 = true;
                    _velocidade = -800;
                }
                else
                {
                    power = true;
                    _velocidade = -400;
                }
            }

            // Reversed phase order is looked at only when neither group matched in normal order,
            // so a mix of normal and reversed groups runs as the normal match alone.
            if (!power && !power_trifasico_12)
            {
                //verifica se é 220V com fases trocadas
                //fases nos bornes 1, 2 e 3
                if (((warning_110[0] && !warning_110S[0] && !warning_110T[0] && warning_110T[2] && !warning_110[2] && !warning_110S[2] && warning_110S[4] && !warning_110[4] && !warning_110T[4]) ||
                     (warning_110T[0] && !warning_110[0] && !warning_110S[0] && warning_110S[2] && !warning_110[2] && !warning_110T[2] && warning_110[4] && !warning_110S[4] && !warning_110T[4]) ||
                     (warning_110S[0] && !warning_110[0] && !warning_110T[0] && warning_110[2] && !warning_110S[2] && !warning_110T[2] && warning_110T[4] && !warning_110[4] && !warning_110S[4])) &&
                    //verifica 6 fios tri 220V
                    ((warning_110M1[1] && warning_110M2[1] && warning_110M3[1] &&
                      warning_110M1[3] && warning_110M2[3] && warning_110M3[3] &&
                      warning_110M1[5] && warning_110M2[5] && warning_110M3[5]) ||
                    //verifica 12 fios tri 220V
                     ((warning_110M4[1] || warning_110M5[1] || warning_110M6[1]) &&
                      (warning_110M4[3] || warning_110M5[3] || warning_110M6[3]) &&
                      (warning_110M4[5] || warning_110M5[5] || warning_110M6[5]) &&
                      (warning_110M1[6] || warning_110M2[6] || warning_110M3[6]) &&
                      (warning_110M1[8] || warning_110M2[8] || warning_110M3[8]) &&
                      (warning_110M1[10] || warning_110M2[10] || warning_110M3[10]))) ||
                    //fases nos bornes 4, 5 e 6
                    ((warning_110[1] && !warning_110S[1] && !warning_110T[1] && warning_110T[3] && !warning_110[3] && !warning_110S[3] && warning_110S[5] && !warning_110[5] && !warning_110T[5]) ||
                     (warning_110T[1] && !warning_110[1] && !warning_110S[1] && warning_110S[3] && !warning_110[3] && !warning_110T[3] && warning_110[5] && !warning_110S[5] && !warning_110T[5]) ||
                     (warning_110S[1] && !warning_110[1] && !warning_110T[1] && warning_110[3] && !warning_110S[3] && !warning_110T[3] && warning_110T[5] && !warning_110[5] && !warning_110S[5])) &&
                    //verifica 6 fios tri 220V
                    ((warning_110M1[0] && warning_110M2[0] && warning_110M3[0] &&
                      warning_110M1[2] && warning_110M2[2] && warning_110M3[2] &&
                      warning_110M1[4] && warning_110M2[4] && warning_110M3[4]) ||
                    //verifica 12 fios tri 220V
                     ((warning_110M4[0] || warning_110M5[0] || warning_110M6[0]) &&
                      (warning_110M4[2] || warning_110M5[2] || warning_110M6[2]) &&
                      (warning_110M4[4] || warning_110M5[4] || warning_110M6[4]) &&
                      (warning_110M1[6] || warning_110M2[6] || warning_110M3[6]) &&
                      (warning_110M1[8] || warning_110M2[8] || warning_110M3[8]) &&
                      (warning_110M1[10] || warning_110M2[10] || warning_110M3[10]))))
                {
                    power = true;
                    _velocidade = -400;
                    _fasesTrocadas = true;
                }

                //fases nos bornes 7, 8 e 9
                if (((warning_110[6] && !warning_110S[6] && !warning_110T[6] && warning_110T[8] && !warning_110[8] && !warning_110S[8] && warning_110S[10] && !warning_110[10] && !warning_110T[10]) ||
                     (warning_110T[6] && !warning_110[6] && !warning_110S[6] && warning_110S[8] && !warning_110[8] && !warning_110T[8] && warning_110[10] && !warning_110S[10] && !warning_110T[10]) ||
                     (warning_110S[6] && !warning_110[6] && !warning_110T[6] && warning_110[8] && !warning_110S[8] && !warning_110T[8] && warning_110T[10] && !warning_110[10] && !warning_110S[10])) &&
                    //verifica 6 fios tri 220V
                    ((warning_110M4[7] && warning_110M5[7] && warning_110M6[7] &&
                      warning_110M4[9] && warning_110M5[9] && warning_110M6[9] &&
                      warning_110M4[11] && warning_110M5[11] && warning_110M6[11]) ||
                    //verifica 12 fios tri 220V
                     ((warning_110M4[1] || warning_110M5[1] || warning_110M6[1]) &&
                      (warning_110M4[3] || warning_110M5[3] || warning_110M6[3]) &&
                      (warning_110M4[5] || warning_110M5[5] || warning_110M6[5]) &&
                      (warning_110M1[6] || warning_110M2[6] || warning_110M3[6]) &&
                      (warning_110M1[8] || warning_110M2[8] || warning_110M3[8]) &&
                      (warning_110M1[10] || warning_110M2[10] || warning_110M3[10]))) ||
                    //fases nos bornes 10, 11 e 12
                    ((warning_110[7] && !warning_110S[7] && !warning_110T[7] && warning_110T[9] && !warning_110[9] && !warning_110S[9] && warning_110S[11] && !warning_110[11] && !warning_110T[11]) ||
                     (warning_110T[7] && !warning_110[7] && !warning_110S[7] && warning_110S[9] && !warning_110[9] && !warning_110T[9] && warning_110[11] && !warning_110S[11] && !warning_110T[11]) ||
                     (warning_110S[7] && !warning_110[7] && !warning_110T[7] && warning_110[9] && !warning_110S[9] && !warning_110T[9] && warning_110T[11] && !warning_110[11] && !warning_110S[11])) &&
                    //verifica 6 fios tri 220V
                    ((warning_110M4[6] && warning_110M5[6] && warning_110M6[6] &&
                      warning_110M4[8] && warning_110M5[8] && warning_110M6[8] &&
                      warning_110M4[10] && warning_110M5[10] && warning_110M6[10]) ||
                    //verifica 12 fios tri 220V
                     ((warning_110M4[1] || warning_110M5[1] || warning_110M6[1]) &&
                      (warning_110M4[3] || warning_110M5[3] || warning_110M6[3]) &&
                      (warning_110M4[5] || warning_110M5[5] || warning_110M6[5]) &&
                      (warning_110M1[6] || warning_110M2[6] || warning_110M3[6]) &&
                      (warning_110M1[8] || warning_110M2[8] || warning_110M3[8]) &&
                      (warning_110M1[10] || warning_110M2[10] || warning_110M3[10]))))
                {
                    // The direction flag is set before the power check, so one reversed group on
                    // its own also reverses the rotor.
                    _fasesTrocadas = true;
                    if (power)
                    {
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

            // power_trifasico_12 is set only when power is already true, so in practice power
            // alone decides the result.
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

        base.Validar();
    }


    #endregion


}
