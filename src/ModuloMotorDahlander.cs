/*
 * Simulates a two-speed three-phase motor module. Validar reads the voltage types present on each
 * input terminal and decides whether the wiring matches a 4-pole or an 8-pole pattern, and whether
 * the phase order is reversed. It then adds or removes DESENERGIZADO to match. Every frame, Update
 * reads those flags to spin the rotor model at 500 or 1000 degrees per second in either direction
 * and to keep the motor sound playing. Inicializa must run first, since it finds the rotor object
 * and starts the module de-energized.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class ModuloMotorDahlander : ModuloBase
{
    #region Variaveis

    /// <summary>
    /// Rotor grandchild found by AtualizaObj; it stays null if the model lacks
    /// ModeloPecas/motor_rotacao, and Update dereferences it as soon as the module is energized.
    /// </summary>
    private GameObject _cilindro;
    /// <summary>
    /// Set on the first energized frame so the clip is assigned and started once, then only
    /// restarted when the camera's AudioSource has stopped.
    /// </summary>
    private bool _tocandoSom;
    /// <summary>
    /// Set by Validar when terminals 1, 2 and 3 carry one phase each; it is independent of _polos8,
    /// and when both are true Update uses the 8-pole speed.
    /// </summary>
    private bool _polos4;
    /// <summary>
    /// Needs terminals 1, 2 and 3 to show all three MOTOR signals plus one phase each on terminals
    /// 4, 5 and 6.
    /// </summary>
    private bool _polos8;
    /// <summary>
    /// True when the matched pattern used reversed phase order; it flips the rotation sign in
    /// Update.
    /// </summary>
    private bool _fasesTrocadas;

    #endregion

    #region Propriedades

    public bool Polos4
    {
        get { return _polos4; }
    }

    public bool Polos8
    {
        get { return _polos8; }
    }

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

        // Rotation and sound run only while Validar has cleared DESENERGIZADO.
        if (!_erro.Contains(ErroEnum.DESENERGIZADO))
        {
            if (_polos8)
            {
                // Degrees per second scaled by frame time: with a 0.02 s frame and normal phase
                // order the rotor turns -1000 * 0.02 = -20 degrees.
                _cilindro.transform.Rotate(Vector3.right, (!_fasesTrocadas ? -1 : 1) * 1000 * Time.deltaTime);
            }
            else if (_polos4)
            {
                _cilindro.transform.Rotate(Vector3.right, (!_fasesTrocadas ? -1 : 1) * 500 * Time.deltaTime);
            }

            if (!_tocandoSom)
            {
                _tocandoSom = true;
                Camera.main.GetComponent<AudioSource>().clip = Win.g_res.vetSons[(int)SomEnum.Motor];
                // Play is repeated whenever the source has stopped, which keeps the sound going
                // without depending on the source's loop setting.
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
            // Stop acts on the main camera's source, so it ends whatever clip that source holds at
            // the moment.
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
        // Starting with DESENERGIZADO keeps the rotor still until a Validar call finds a valid
        // connection.
        _erro.Add(ErroEnum.DESENERGIZADO);
        // Maps indices to terminal labels: index 2 is "1", 5 is "2", 1 is "3", 4 is "4", 3 is "5",
        // 0 is "6" and 6 is GND; Replicar and Validar work on these indices.
        vetNomeBornes = new string[7] { "6", "3", "1", "5", "4", "2", "GND" };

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
        // Searches only the direct children for ModeloPecas and then its direct children for
        // motor_rotacao; the break leaves only the inner loop.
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
        _vetTensaoBornesSaida[2].Add(new TensaoManager(TpTensaoEnum.MOTOR1, -1));
        // MOTOR1 goes out on index 2 (terminal 1), MOTOR2 on index 5 (terminal 2) and MOTOR3 on
        // index 1 (terminal 3), all added before the ReplicarTensao loop runs.
        _vetTensaoBornesSaida[5].Add(new TensaoManager(TpTensaoEnum.MOTOR2, -1));
        _vetTensaoBornesSaida[1].Add(new TensaoManager(TpTensaoEnum.MOTOR3, -1));
        int[] vetBornesRef = new int[] { 0, 1, 2, 3, 4, 5, 6 };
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
        bool[] temR = new bool[tam];
        bool[] temS = new bool[tam];
        bool[] temT = new bool[tam];
        bool[] temM1 = new bool[tam];
        bool[] temM2 = new bool[tam];
        bool[] temM3 = new bool[tam];

        // With no input terminal ids, the flags and the error list keep their previous values and
        // only base.Validar runs.
        if (VetIdBornesEntrada.Count > 0)
        {
            _polos4 = _polos8 = _fasesTrocadas = false;

            // Records, for each input terminal index, which of R, S, T and MOTOR1-3 appear among
            // its voltages; the arrays are fresh each call, so unset entries are false.
            for (k = 0; k < _vetTensaoBornesEntrada.Length; k++)
            {
                temR[k] = temS[k] = temT[k] = false;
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
                }
            }

            //POLOS 4        
            if (((temR[2] && !temT[2] && !temS[2] && temS[5] && !temR[5] && !temT[5] && temT[1] && !temS[1] && !temR[1])) ||
                ((temS[2] && !temT[2] && !temR[2] && temT[5] && !temR[5] && !temS[5] && temR[1] && !temS[1] && !temT[1])) ||
                ((temT[2] && !temS[2] && !temR[2] && temR[5] && !temT[5] && !temS[5] && temS[1] && !temR[1] && !temT[1])))
            {
                //verifica se é 220V
                _polos4 = true;
            }
            //POLOS 4 FASES TROCADAS          
            else if (((temR[2] && !temT[2] && !temS[2] && temT[5] && !temS[5] && !temR[5] && temS[1] && !temT[1] && !temR[1])) ||
                ((temT[2] && !temR[2] && !temS[2] && temS[5] && !temR[5] && !temT[5] && temR[1] && !temT[1] && !temS[1])) ||
                ((temS[2] && !temR[2] && !temT[2] && temR[5] && !temS[5] && !temT[5] && temT[1] && !temR[1] && !temS[1])))
            {
                // Reached when terminals 1, 2 and 3 (indices 2, 5, 1) each carry exactly one phase
                // in the order R-T-S, T-S-R or S-R-T; the branch before accepts R-S-T, S-T-R or
                // T-R-S as the normal 4-pole order.
                _polos4 = true;
                _fasesTrocadas = true;
            }

            //POLOS 8
            if ((temM1[1] && temM2[1] && temM3[1]) &&
                (temM1[2] && temM2[2] && temM3[2]) &&
                (temM1[5] && temM2[5] && temM3[5]))
            {
                // Only after terminals 3, 1 and 2 each show all three MOTOR signals does this test
                // terminals 4, 5 and 6 (indices 4, 3, 0) for one exclusive phase each, in the same
                // cyclic orders as the 4-pole test.
                if ((temR[4] && !temT[4] && !temS[4] && temS[3] && !temR[3] && !temT[3] && temT[0] && !temS[0] && !temR[0]) ||
                    ((temS[4] && !temT[4] && !temR[4] && temT[3] && !temR[3] && !temS[3] && temR[0] && !temS[0] && !temT[0])) ||
                    ((temT[4] && !temS[4] && !temR[4] && temR[3] && !temT[3] && !temS[3] && temS[0] && !temR[0] && !temT[0])))
                {
                    //verifica se é 220V
                    _polos8 = true;
                }
                //POLOS 8 FASES TROCADAS          
                else if ((temR[4] && !temT[4] && !temS[4] && temT[3] && !temS[3] && !temR[3] && temS[0] && !temT[0] && !temR[0]) ||
                    ((temT[4] && !temR[4] && !temS[4] && temS[3] && !temR[3] && !temT[3] && temR[0] && !temT[0] && !temS[0])) ||
                    ((temS[4] && !temR[4] && !temT[4] && temR[3] && !temS[3] && !temT[3] && temT[0] && !temR[0] && !temS[0])))
                {
                    // The reversed 8-pole match writes the same _fasesTrocadas flag as the 4-pole
                    // result.
                    _polos8 = true;
                    _fasesTrocadas = true;
                }
            }


            // Any matched pattern clears DESENERGIZADO and no match adds it; the Contains checks
            // keep a single entry in the list.
            if (_polos4 || _polos8)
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

        // Runs whether or not input ids were present, after this module has set its own error
        // state.
        base.Validar();
    }


    #endregion


}
