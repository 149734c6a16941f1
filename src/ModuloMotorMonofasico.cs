/*
 * Simulates a single-phase motor module whose rotor spins at a fixed rate whenever it is
 * energized. Validar collects the phase, neutral and MOTOR types present on each input terminal.
 * It tests them against a 220V pattern first and then against two 110V patterns, and adds or
 * removes DESENERGIZADO to match. Update reads only that error to decide whether to turn the rotor
 * and play the motor sound. Inicializa starts the module de-energized and finds the rotor, which
 * Update needs before the first energized frame.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class ModuloMotorMonofasico : ModuloBase
{
    #region Variaveis

    /// <summary>
    /// Rotor grandchild found by AtualizaObj; it is null if the model lacks it, and Update
    /// dereferences it once energized.
    /// </summary>
    private GameObject _cilindro;
    /// <summary>
    /// Lets Update start the sound once on the first energized frame and stop it once when power is
    /// lost.
    /// </summary>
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
            // Fixed -500 degrees per second with no direction flag: a 0.02 s frame gives -10
            // degrees.
            _cilindro.transform.Rotate(Vector3.right, -500 * Time.deltaTime);

            if (!_tocandoSom)
            {
                _tocandoSom = true;
                Camera.main.GetComponent<AudioSource>().clip = Win.g_res.vetSons[(int)SomEnum.Motor];
                Camera.main.GetComponent<AudioSource>().Play();
            }
            else if (!Camera.main.GetComponent<AudioSource>().isPlaying)
            {
                // Restarts the clip whenever the camera's source has finished, so the sound
                // repeats for as long as power lasts.
                Camera.main.GetComponent<AudioSource>().clip = Win.g_res.vetSons[(int)SomEnum.Motor];
                Camera.main.GetComponent<AudioSource>().Play();
            }
        }
        else if (_tocandoSom)
        {
            _tocandoSom = false;
            // Stops the shared main-camera source, whichever clip it holds.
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
        // Starts de-energized so the rotor stays still until Validar finds a supply pattern.
        _erro.Add(ErroEnum.DESENERGIZADO);
        // Labels follow index order, so index k is terminal k+1 and index 6 is GND.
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
        // Each MOTOR type is sent out on a pair of terminals: MOTOR1 on 1 and 2, MOTOR2 on 3 and
        // 4, MOTOR3 on 5 and 6.
        _vetTensaoBornesSaida[2].Add(new TensaoManager(TpTensaoEnum.MOTOR2, -1));
        _vetTensaoBornesSaida[4].Add(new TensaoManager(TpTensaoEnum.MOTOR3, -1));
        _vetTensaoBornesSaida[1].Add(new TensaoManager(TpTensaoEnum.MOTOR1, -1));
        _vetTensaoBornesSaida[3].Add(new TensaoManager(TpTensaoEnum.MOTOR2, -1));
        _vetTensaoBornesSaida[5].Add(new TensaoManager(TpTensaoEnum.MOTOR3, -1));
        // Only the six winding terminals are listed here; GND at index 6 is left out.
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
        // Power is the only result here: no speed or direction is derived, unlike in the
        // three-phase modules.
        bool power = false;
        bool[] temR = new bool[tam];
        bool[] temS = new bool[tam];
        bool[] temT = new bool[tam];
        bool[] temN = new bool[tam];
        bool[] temM1 = new bool[tam];
        bool[] temM2 = new bool[tam];
        bool[] temM3 = new bool[tam];

        // Without input ids the error list is left as it was and only base.Validar runs.
        if (VetIdBornesEntrada.Count > 0)
        {
            for (k = 0; k < _vetTensaoBornesEntrada.Length; k++)
            {
                // temN is not reset here, but every array is newly allocated in each call
                // and begins as false.
                temR[k] = temS[k] = temT[k] = false;
                for (i = 0; i < _vetTensaoBornesEntrada[k].Count; i++)
                {
                    if (_vetTensaoBornesEntrada[k][i].TpTensao == TpTensaoEnum.R)
                        temR[k] = true;

                    if (_vetTensaoBornesEntrada[k][i].TpTensao == TpTensaoEnum.S)
                        temS[k] = true;

                    if (_vetTensaoBornesEntrada[k][i].TpTensao == TpTensaoEnum.T)
                        temT[k] = true;

                    if (_vetTensaoBornesEntrada[k][i].TpTensao == TpTensaoEnum.N)
                        temN[k] = true;

                    if (_vetTensaoBornesEntrada[k][i].TpTensao == TpTensaoEnum.MOTOR1)
                        temM1[k] = true;

                    if (_vetTensaoBornesEntrada[k][i].TpTensao == TpTensaoEnum.MOTOR2)
                        temM2[k] = true;

                    if (_vetTensaoBornesEntrada[k][i].TpTensao == TpTensaoEnum.MOTOR3)
                        temM3[k] = true;
                }
            }

            //verifica se é 220V
            if (((temR[0] && temR[2] && temR[4]) || (temS[0] && temS[2] && temS[4]) || (temT[0] && temT[2] && temT[4])) &&
                (!temN[0] && !temN[2] && !temN[4] && temN[1] && temN[3] && temN[5]) ||
                ((temR[1] && temR[3] && temR[5]) || (temS[1] && temS[3] && temS[5]) || (temT[1] && temT[3] && temT[5])) &&
                (!temN[1] && !temN[3] && !temN[5] && temN[0] && temN[2] && temN[4]))
            {
                // Because && binds tighter than ||, the test has two alternatives. In one, a
                // single phase letter is on terminals 1, 3 and 5 and neutral is only on 2, 4 and
                // 6. The other is the mirror, with the phase on 2, 4 and 6 and neutral only on 1,
                // 3 and 5. Which letter is used does not matter.
                power = true;
            }
            else
                //verifica se é 110V
                if ((temR[0] && temR[4]) || (temS[0] && temS[4]) || (temT[0] && temT[4]))
            {
                if ((temN[1] && temN[2] && temN[3] && temN[5]) ||
                    (temN[3] || temN[2] || (temN[1] || temN[2] || temN[3] || temN[5]) &&
                (temM1[1] && temM1[2] && temM1[3] && temM1[5]) && (temM2[1] && temM2[2] && temM2[3] && temM2[5]) && (temM3[1] && temM3[2] && temM3[3] && temM3[5])))
                {
                    // The 110V branches run only when the 220V test fails; this one needs the same
                    // phase on terminals 1 and 5 (indices 0 and 4) before its neutral check.
                    power = true;
                }
            }
            else
                //verifica se é 110V
                if ((temR[1] && temR[5]) || (temS[1] && temS[5]) || (temT[1] && temT[5]))
            {
                if ((temN[0] && temN[2] && temN[3] && temN[4]) ||
                    (temN[3] || temN[2] || (temN[0] || temN[2] || temN[3] || temN[4]) &&
                (temM1[0] && temM1[2] && temM1[3] && temM1[4]) && (temM2[0] && temM2[2] && temM2[3] && temM2[4]) && (temM3[0] && temM3[2] && temM3[3] && temM3[4])))
                {
                    // Checked only if neither earlier test matched, and needs the same phase on
                    // terminals 2 and 6 (indices 1 and 5).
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
                // The Contains guards keep a single DESENERGIZADO entry however many times Validar
                // runs.
                if (!_erro.Contains(ErroEnum.DESENERGIZADO))
                {
                    _erro.Add(ErroEnum.DESENERGIZADO);
                }
            }
        }

        // Called even when no input ids were listed, after this module's own error update.
        base.Validar();
    }


    #endregion


}
