/*
 * A single-pole breaker whose on state links terminals 0 and 1, and whose VerificaProtege trips it
 * through Dispara when it is on during a short.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>Single-pole breaker, 1-2 (terminals 0-1): switched by its lever, trips on a short circuit.</summary>
public class ModuloDisjuntorMonopolar : ModuloBase
{
    private GameObject _alavanca;

    protected override void Inicializa(int id, ModuloEnum modulo, bool preDefinida, List<float> parametrosEspecificos)
    {
        base.Inicializa(id, modulo, preDefinida, parametrosEspecificos);
        _erro.Add(ErroEnum.DESENERGIZADO);
        vetNomeBornes = new string[] { "1", "2" };
        _alavanca = transform.Find("alavanca").gameObject;
    }

    public override void MouseOver3D()
    {
        AlternaAoClicar(_alavanca, SomEnum.Disjuntor);
    }

    public override void Replicar()
    {
        // Off, nothing links 1 to 2, yet each terminal still has its list passed on by
        // ReplicarTensao.
        if (taLigado)
            InstanciarTensao(0, 1);
        for (int i = 0; i < _vetTensaoBornesSaida.Length; i++)
            ReplicarTensao(i);
    }

    public override void VerificaProtege()
    {
        // An open breaker never trips.
        if (taLigado && taEmCurto)
            Dispara();
    }

    public override void Validar()
    {
        ValidaEnergizado();
        base.Validar();
    }
}
