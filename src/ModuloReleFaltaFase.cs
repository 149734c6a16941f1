using System.Collections.Generic;

/// <summary>
/// Phase-loss relay: it watches L1, L2, L3 (terminals 0, 1, 2); with all three phases 11-14 (3-5)
/// is closed, otherwise 11-12 (3-4).
/// </summary>
public class ModuloReleFaltaFase : ModuloBase
{
    protected bool _tresFases;

    protected override void Inicializa(int id, ModuloEnum modulo, bool preDefinida, List<float> parametrosEspecificos)
    {
        base.Inicializa(id, modulo, preDefinida, parametrosEspecificos);
        _erro.Add(ErroEnum.DESENERGIZADO);
        vetNomeBornes = new string[] { "L1", "L2", "L3", "11", "12", "14" };
    }

    public override void Replicar()
    {
        InstanciarTensao(3, taLigado ? 5 : 4);
        for (int i = 0; i < _vetTensaoBornesSaida.Length; i++)
            ReplicarTensao(i);
    }

    /// <summary>
    /// The contact switches when the phases come or go (Replicar uses the state of the last
    /// Validar); in between it keeps the state it was set to.
    /// </summary>
    public override void Validar()
    {
        List<TpTensaoEnum> fases = new List<TpTensaoEnum>();
        for (int b = 0; b < 3; b++)
            foreach (TensaoManager t in _vetTensaoBornesEntrada[b])
                if (t.TpTensao <= TpTensaoEnum.T && !fases.Contains(t.TpTensao))
                    fases.Add(t.TpTensao);
        if ((fases.Count == 3) != _tresFases)
            taLigado = _tresFases = fases.Count == 3;
        ValidaEnergizado();
        base.Validar();
    }
}
