using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Three-phase motor with six winding ends, 1-4, 2-5 and 3-6 (terminals 0-1, 2-3, 4-5), and GND on
/// 6. It runs with R, S and T on one set of ends and the other set joined in star, or the windings
/// joined in delta; a reversed phase order runs it the other way (FasesTrocadas).
/// </summary>
public class ModuloMotorTrifasico6 : ModuloBase
{
    #region Variaveis
    private GameObject _cilindro;
    private bool _tocandoSom;
    private bool _fasesTrocadas;

    /// <summary>For each set of ends fed, the other set and the winding mark each end carries in delta.</summary>
    private static readonly int[][] vetAlimentados = { new int[] { 0, 2, 4 }, new int[] { 1, 3, 5 } };
    private static readonly int[][] vetOpostos = { new int[] { 1, 3, 5 }, new int[] { 0, 2, 4 } };
    private static readonly TpTensaoEnum[][] vetTriangulo = {
        new TpTensaoEnum[] { TpTensaoEnum.MOTOR3, TpTensaoEnum.MOTOR1, TpTensaoEnum.MOTOR2 },
        new TpTensaoEnum[] { TpTensaoEnum.MOTOR2, TpTensaoEnum.MOTOR3, TpTensaoEnum.MOTOR1 } };
    #endregion

    public bool FasesTrocadas
    {
        get { return _fasesTrocadas; }
    }

    public override void Update()
    {
        base.Update();

        if (!_erro.Contains(ErroEnum.DESENERGIZADO))
        {
            _cilindro.transform.Rotate(Vector3.right, (!_fasesTrocadas ? -500 : 500) * Time.deltaTime);

            if (!_tocandoSom || !Camera.main.GetComponent<AudioSource>().isPlaying)
            {
                _tocandoSom = true;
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

    protected override void Inicializa(int id, ModuloEnum modulo, bool preDefinida, List<float> parametrosEspecificos)
    {
        base.Inicializa(id, modulo, preDefinida, parametrosEspecificos);
        _tocandoSom = false;
        _valCorrenteSuportada = 1.2f;
        _erro.Add(ErroEnum.DESENERGIZADO);
        vetNomeBornes = new string[7] { "1", "4", "2", "5", "3", "6", "GND" };
        AtualizaObj();
    }

    public override int PosInstalar()
    {
        return 5;
    }

    protected override void AtualizaObj()
    {
        foreach (Transform child in this.transform)
            if (child.name == "ModeloPecas")
                foreach (Transform subchild in child)
                    if (subchild.name == "motor_rotacao")
                        _cilindro = subchild.gameObject;
    }

    /// <summary>Each winding marks both its ends, so joined ends show which windings meet.</summary>
    public override void Replicar()
    {
        for (int i = 0; i < 6; i++)
            _vetTensaoBornesSaida[i].Add(new TensaoManager(TpTensaoEnum.MOTOR1 + i / 2, -1));
        AddModulosResistenciasTensaoManager(new int[] { 0, 1, 2, 3, 4, 5 });

        for (int i = 0; i < _vetTensaoBornesSaida.Length; i++)
            ReplicarTensao(i);
    }

    public override void Validar()
    {
        bool power = false;
        _fasesTrocadas = false;
        for (int a = 0; a < 2 && !power; a++)
        {
            int[] alim = vetAlimentados[a];
            int fase0 = Fase(alim[0]), fase1 = Fase(alim[1]), fase2 = Fase(alim[2]);
            if (fase0 < 0 || fase1 < 0 || fase2 < 0 || fase0 == fase1 || fase1 == fase2 || fase0 == fase2)
                continue;
            bool estrela = true, triangulo = true;
            for (int i = 0; i < 3; i++)
            {
                int oposto = vetOpostos[a][i];
                estrela &= TemTensao(oposto, TpTensaoEnum.MOTOR1) && TemTensao(oposto, TpTensaoEnum.MOTOR2) && TemTensao(oposto, TpTensaoEnum.MOTOR3);
                triangulo &= TemTensao(alim[i], vetTriangulo[a][i]);
            }
            if (estrela || triangulo)
            {
                power = true;
                // R, S, T in this order around the windings turns forward; any other order reverses.
                _fasesTrocadas = (fase1 - fase0 + 3) % 3 != 1;
            }
        }

        if (power)
            _erro.Remove(ErroEnum.DESENERGIZADO);
        else if (!_erro.Contains(ErroEnum.DESENERGIZADO))
            _erro.Add(ErroEnum.DESENERGIZADO);

        base.Validar();
    }

    /// <summary>The one phase (0 R, 1 S, 2 T) on the terminal, or -1 for none or more than one.</summary>
    private int Fase(int borne)
    {
        int fase = -1;
        foreach (TensaoManager t in _vetTensaoBornesEntrada[borne])
            if (t.TpTensao <= TpTensaoEnum.T && (int)t.TpTensao != fase)
            {
                if (fase >= 0) return -1;
                fase = (int)t.TpTensao;
            }
        return fase;
    }
}
