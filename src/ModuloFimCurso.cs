/*
 * Models a limit switch whose roller is toggled by a click: Replicar joins one contact pair or the
 * other by that state and passes voltages on, and Validar runs the energized check before the base
 * validation.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>Limit switch: 13-14 (terminals 0-1) closes and 21-22 (2-3) opens while its roller is pressed, by a click in execution mode.</summary>
public class ModuloFimCurso : ModuloBase
{
    private GameObject _rolete;

    protected override void Inicializa(int id, ModuloEnum modulo, bool preDefinida, List<float> parametrosEspecificos)
    {
        base.Inicializa(id, modulo, preDefinida, parametrosEspecificos);
        _erro.Add(ErroEnum.DESENERGIZADO);
        vetNomeBornes = new string[] { "13", "14", "21", "22" };
        _rolete = transform.Find("rolete").gameObject;
    }

    public override void MouseOver3D()
    {
        AlternaAoClicar(_rolete, SomEnum.Botao);
    }

    public override void Replicar()
    {
        // taLigado picks the joined pair: terminals 0-1 (13-14) when on, otherwise 2-3 (21-22);
        // exactly one is ever joined.
        if (taLigado)
            InstanciarTensao(0, 1);
        else
            InstanciarTensao(2, 3);
        for (int i = 0; i < _vetTensaoBornesSaida.Length; i++)
            ReplicarTensao(i);
    }

    public override void Validar()
    {
        ValidaEnergizado();
        base.Validar();
    }
}
