/*
 * Models an inductive sensor whose detection is toggled by a click on its target. Validar records
 * whether + sits on terminal 0 and − on 1 and keeps the unpowered error in step. Replicar then
 * puts +24 V on the output only when detecting and supplied, before passing every terminal's
 * voltages on.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Inductive sensor, supplied with + and − (terminals 0, 1): while it detects a target, switched by
/// a click in execution mode, its output (2) carries +.
/// </summary>
public class ModuloSensorIndutivo : ModuloBase
{
    protected bool _alimentado;
    private GameObject _alvo;

    protected override void Inicializa(int id, ModuloEnum modulo, bool preDefinida, List<float> parametrosEspecificos)
    {
        base.Inicializa(id, modulo, preDefinida, parametrosEspecificos);
        _erro.Add(ErroEnum.DESENERGIZADO);
        vetNomeBornes = new string[] { "+", "-", "OUT" };
        _alvo = transform.Find("alvo").gameObject;
    }

    public override void MouseOver3D()
    {
        AlternaAoClicar(_alvo, SomEnum.Botao);
    }

    public override void Replicar()
    {
        // The Exists check keeps a repeated Replicar from stacking a second + on the output.
        if (taLigado && _alimentado && !_vetTensaoBornesSaida[2].Exists(t => t.TpTensao == TpTensaoEnum.POSITIVO))
            _vetTensaoBornesSaida[2].Add(new TensaoManager(TpTensaoEnum.POSITIVO, 24));
        AddModulosResistenciasTensaoManager(new int[] { 0, 1 });
        for (int i = 0; i < _vetTensaoBornesSaida.Length; i++)
            ReplicarTensao(i);
    }

    public override void Validar()
    {
        _alimentado = TemTensao(0, TpTensaoEnum.POSITIVO) && TemTensao(1, TpTensaoEnum.NEGATIVO);
        // Remove does nothing when the entry is absent, and Add runs only when it is missing, so
        // at most one DESENERGIZADO is kept.
        if (_alimentado)
            _erro.Remove(ErroEnum.DESENERGIZADO);
        else if (!_erro.Contains(ErroEnum.DESENERGIZADO))
            _erro.Add(ErroEnum.DESENERGIZADO);
        base.Validar();
    }
}
