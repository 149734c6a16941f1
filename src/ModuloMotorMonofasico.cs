using UnityEngine;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Single-phase motor module. It runs in one fixed direction at 500 degrees per second whenever
/// Validar finds one of the accepted supply patterns.
/// </summary>
public class ModuloMotorMonofasico : ModuloBase
{
    #region Variaveis

    private GameObject _cilindro;
    private bool _tocandoSom;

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
            // The direction is never reversed here, because this module does not track phase
            // order.
            _cilindro.transform.Rotate(Vector3.right, -500 * Time.deltaTime);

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

        _tocandoSom = false;
        _valCorrenteSuportada = 1.2f;
        // The module starts de-energised until Validar accepts a supply.
        _erro.Add(ErroEnum.DESENERGIZADO);
        vetNomeBornes = new string[7] { "1", "2", "3", "4", "5", "6", "GND" };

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
        // Terminals are paired by winding marker, 1 with 2, 3 with 4 and 5 with 6 (indices 0/1,
        // 2/3, 4/5), so each pair is shown as bridged in the circuit.
        _vetTensaoBornesSaida[2].Add(new TensaoManager(TpTensaoEnum.MOTOR2, -1));
        _vetTensaoBornesSaida[4].Add(new TensaoManager(TpTensaoEnum.MOTOR3, -1));
        _vetTensaoBornesSaida[1].Add(new TensaoManager(TpTensaoEnum.MOTOR1, -1));
        _vetTensaoBornesSaida[3].Add(new TensaoManager(TpTensaoEnum.MOTOR2, -1));
        _vetTensaoBornesSaida[5].Add(new TensaoManager(TpTensaoEnum.MOTOR3, -1));
        // Ground (index 6) is left out of the resistance set, but it is still replicated by the
        // loop below.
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
        bool[] warning_110 = new bool[tam];
        bool[] warning_110S = new bool[tam];
        bool[] warning_110T = new bool[tam];
        bool[] warning_110N = new bool[tam];
        bool[] warning_110M1 = new bool[tam];
        bool[] warning_110M2 = new bool[tam];
        bool[] warning_110M3 = new bool[tam];

        if (VetIdBornesEntrada.Count > 0)
        {
            for (k = 0; k < _vetTensaoBornesEntrada.Length; k++)
            {
                // warning_110N is not reset here, but every array is newly allocated in each call
                // and begins as false.
                warning_110[k] = warning_110S[k] = warning_110T[k] = false;
                for (i = 0; i < _vetTensaoBornesEntrada[k].Count; i++)
                {
                    if (_vetTensaoBornesEntrada[k][i].TpTensao == TpTensaoEnum.R)
                        warning_110[k] = true;

                    if (_vetTensaoBornesEntrada[k][i].TpTensao == TpTensaoEnum.S)
                        warning_110S[k] = true;

                    if (_vetTensaoBornesEntrada[k][i].TpTensao == TpTensaoEnum.T)
                        warning_110T[k] = true;

                    if (_vetTensaoBornesEntrada[k][i].TpTensao == TpTensaoEnum.N)
                        warning_110N[k] = true;

                    if (_vetTensaoBornesEntrada[k][i].TpTensao == TpTensaoEnum.MOTOR1)
                        warning_110M1[k] = true;

                    if (_vetTensaoBornesEntrada[k][i].TpTensao == TpTensaoEnum.MOTOR2)
                        warning_110M2[k] = true;

                    if (_vetTensaoBornesEntrada[k][i].TpTensao == TpTensaoEnum.MOTOR3)
                        warning_110M3[k] = true;
                }
            }

            //verifica se é 220V
            if (((warning_110[0] && warning_110[2] && warning_110[4]) || (warning_110S[0] && warning_110S[2] && warning_110S[4]) || (warning_110T[0] && warning_110T[2] && warning_110T[4])) &&
                (!warning_110N[0] && !warning_110N[2] && !warning_110N[4] && warning_110N[1] && warning_110N[3] && warning_110N[5]) ||
                ((warning_110[1] && warning_110[3] && warning_110[5]) || (warning_110S[1] && warning_110S[3] && warning_110S[5]) || (warning_110T[1] && warning_110T[3] && warning_110T[5])) &&
                (!warning_110N[1] && !warning_110N[3] && !warning_110N[5] && warning_110N[0] && warning_110N[2] && warning_110N[4]))
            {
                power = true;
            }
            else
                //verifica se é 110V
                if ((warning_110[0] && warning_110[4]) || (warning_110S[0] && warning_110S[4]) || (warning_110T[0] && warning_110T[4]))
            {
                if ((warning_110N[1] && warning_110N[2] && warning_110N[3] && warning_110N[5]) ||
                    (warning_110N[3] || warning_110N[2] || (warning_110N[1] || warning_110N[2] || warning_110N[3] || warning_110N[5]) &&
                (warning_110M1[1] && warning_110M1[2] && warning_110M1[3] && warning_110M1[5]) && (warning_110M2[1] && warning_110M2[2] && warning_110M2[3] && warning_110M2[5]) && (warning_110M3[1] && warning_110M3[2] && warning_110M3[3] && warning_110M3[5])))
                {
                    power = true;
                }
            }
            else
                //verifica se é 110V
                if ((warning_110[1] && warning_110[5]) || (warning_110S[1] && warning_110S[5]) || (warning_110T[1] && warning_110T[5]))
            {
                if ((warning_110N[0] && warning_110N[2] && warning_110N[3] && warning_110N[4]) ||
                    (warning_110N[3] || warning_110N[2] || (warning_110N[0] || warning_110N[2] || warning_110N[3] || warning_110N[4]) &&
                (warning_110M1[0] && warning_110M1[2] && warning_110M1[3] && warning_110M1[4]) && (warning_110M2[0] && warning_110M2[2] && warning_110M2[3] && warning_110M2[4]) && (warning_110M3[0] && warning_110M3[2] && warning_110M3[3] && warning_110M3[4])))
                {
                    power = true;
                }
            }


            // VetIdBornesEntrada lists every terminal, so this block always runs: with no supply
            // pattern the motor is DESENERGIZADO.
            if (power)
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
