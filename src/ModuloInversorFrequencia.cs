using System.Collections.Generic;

/// <summary>
/// Frequency inverter: supplied on L and N (terminals 1, 0), PE on 2; it gives +24 V on 10 and 20
/// for its digital inputs. DI1 (4) starts it forward and DI3 (6) in reverse; DI2 (5) must stay closed
/// to keep it running (three wires). Running, it feeds the motor three phases on U, V, W (23, 24, 25).
/// </summary>
public class ModuloInversorFrequencia : ModuloBase
{
    protected bool _alimentado;
    protected bool _reverso;

    protected override void Inicializa(int id, ModuloEnum modulo, bool preDefinida, List<float> parametrosEspecificos)
    {
        base.Inicializa(id, modulo, preDefinida, parametrosEspecificos);
        _erro.Add(ErroEnum.DESENERGIZADO);
        vetNomeBornes = new string[] { "N", "L", "PE", "-", "DI1", "DI2", "DI3", "DI4", "GND", "AI1", "+24V", "GND",
            "AO1", "GND", "RL1", "RL1", "RL2", "RL2", "-", "-", "+24V", "-", "-", "U", "V", "W" };
    }

    public override void Replicar()
    {
        if (_alimentado)
        {
            Gera(10, TpTensaoEnum.POSITIVO, 24);
            Gera(20, TpTensaoEnum.POSITIVO, 24);
        }
        if (taLigado)
        {
            Gera(23, TpTensaoEnum.R, 220);
            Gera(24, _reverso ? TpTensaoEnum.T : TpTensaoEnum.S, 220);
            Gera(25, _reverso ? TpTensaoEnum.S : TpTensaoEnum.T, 220);
        }
        AddModulosResistenciasTensaoManager(new int[] { 0, 1 });
        for (int i = 0; i < _vetTensaoBornesSaida.Length; i++)
            ReplicarTensao(i);
    }

    protected void Gera(int borne, TpTensaoEnum tp, float tensao)
    {
        if (!_vetTensaoBornesSaida[borne].Exists(t => t.TpTensao == tp))
            _vetTensaoBornesSaida[borne].Add(new TensaoManager(tp, tensao));
    }

    public override string EstadoSaidas
    {
        get { return _alimentado + "," + _reverso; }
    }

    /// <summary>Supplied with a phase on L and another potential, a phase or N, on N.</summary>
    public override void Validar()
    {
        _alimentado = _vetTensaoBornesEntrada[1].Exists(l => l.TpTensao <= TpTensaoEnum.T &&
            _vetTensaoBornesEntrada[0].Exists(n => n.TpTensao <= TpTensaoEnum.N && n.TpTensao != l.TpTensao));
        if (!_alimentado || !TemTensao(5, TpTensaoEnum.POSITIVO))
            taLigado = false;
        else if (TemTensao(4, TpTensaoEnum.POSITIVO) || TemTensao(6, TpTensaoEnum.POSITIVO))
        {
            taLigado = true;
            _reverso = !TemTensao(4, TpTensaoEnum.POSITIVO);
        }
        if (_alimentado)
            _erro.Remove(ErroEnum.DESENERGIZADO);
        else if (!_erro.Contains(ErroEnum.DESENERGIZADO))
            _erro.Add(ErroEnum.DESENERGIZADO);
        base.Validar();
    }
}
