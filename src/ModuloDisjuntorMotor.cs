using UnityEngine;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Motor breaker: poles 1-2, 3-4, 5-6 on terminals 4-5, 6-7, 8-9 and the auxiliary contacts 13-14
/// (0-1, closed while on) and 21-22 (2-3, closed while off). Switched by its lever; trips on a short
/// circuit and when a running motor is left on two phases.
/// </summary>
public class ModuloDisjuntorMotor : ModuloBase
{
    private GameObject _alavanca;

    protected override void Inicializa(int id, ModuloEnum modulo, bool preDefinida, List<float> parametrosEspecificos)
    {
        base.Inicializa(id, modulo, preDefinida, parametrosEspecificos);
        _erro.Add(ErroEnum.DESENERGIZADO);
        vetNomeBornes = new string[] { "13", "14", "21", "22", "1", "2", "3", "4", "5", "6" };
        _alavanca = transform.Find("alavanca").gameObject;
    }

    public override void MouseOver3D()
    {
        AlternaAoClicar(_alavanca, SomEnum.Disjuntor);
    }

    public override void Replicar()
    {
        if (taLigado)
        {
            InstanciarTensao(0, 1);
            InstanciarTensao(4, 5);
            InstanciarTensao(6, 7);
            InstanciarTensao(8, 9);
        }
        else
            InstanciarTensao(2, 3);
        for (int i = 0; i < _vetTensaoBornesSaida.Length; i++)
            ReplicarTensao(i);
    }

    public override void VerificaProtege()
    {
        if (taLigado && (taEmCurto || FaltaFase(this, 4, 6, 8)))
            Dispara();
    }

    /// <summary>
    /// Two of R, S and T, not three, on the given poles, with a motor's windings on the load side
    /// (terminals 5, 7, 9).
    /// </summary>
    public static bool FaltaFase(ModuloBase modulo, params int[] bornes)
    {
        List<TpTensaoEnum> fases = new List<TpTensaoEnum>();
        foreach (int b in bornes)
            foreach (TensaoManager t in modulo.VetTensaoBornesEntrada[b].Concat(modulo.VetTensaoBornesSaida[b]))
                if (t.TpTensao <= TpTensaoEnum.T && !fases.Contains(t.TpTensao))
                    fases.Add(t.TpTensao);
        return fases.Count == 2 && new[] { 5, 7, 9 }.Any(b => modulo.VetTensaoBornesEntrada[b].Exists(t => t.TpTensao >= TpTensaoEnum.MOTOR1 && t.TpTensao <= TpTensaoEnum.MOTOR6));
    }

    public override void Validar()
    {
        ValidaEnergizado();
        base.Validar();
    }
}
