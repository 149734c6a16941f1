using System.Collections.Generic;

/// <summary>
/// Starting autotransformer, one winding per phase p (0, 1, 2): 100% on terminal p, taps 85% on 3+p,
/// 80% on 7+p and 65% on 10+p, its 0% end on 13+p; GND on 6 and the thermostat contact T1-T2 (16-17).
/// The taps carry their winding's phase while the 0% ends are joined in star.
/// </summary>
public class ModuloAutoTransformador : ModuloBase
{
    private static readonly int[] vetTaps = { 3, 7, 10 };

    protected override void Inicializa(int id, ModuloEnum modulo, bool preDefinida, List<float> parametrosEspecificos)
    {
        base.Inicializa(id, modulo, preDefinida, parametrosEspecificos);
        _erro.Add(ErroEnum.DESENERGIZADO);
        vetNomeBornes = new string[] { "100%", "100%", "100%", "85%", "85%", "85%", "GND", "80%", "80%", "80%",
            "65%", "65%", "65%", "0%", "0%", "0%", "T1", "T2" };
    }

    public override int PosInstalar()
    {
        return 5;
    }

    /// <summary>Each winding marks its 0% end, so joined ends show the star.</summary>
    public override void Replicar()
    {
        for (int p = 0; p < 3; p++)
        {
            _vetTensaoBornesSaida[13 + p].Add(new TensaoManager(TpTensaoEnum.MOTOR4 + p, -1));
            if (taLigado)
                foreach (int tap in vetTaps)
                    InstanciarTensao(p, tap + p);
        }
        InstanciarTensao(16, 17);
        AddModulosResistenciasTensaoManager(new int[] { 0, 1, 2, 13, 14, 15 });
        for (int i = 0; i < _vetTensaoBornesSaida.Length; i++)
            ReplicarTensao(i);
    }

    public override void Validar()
    {
        taLigado = true;
        for (int p = 0; p < 3; p++)
            for (TpTensaoEnum marca = TpTensaoEnum.MOTOR4; marca <= TpTensaoEnum.MOTOR6; marca++)
                taLigado &= TemTensao(13 + p, marca) || marca == TpTensaoEnum.MOTOR4 + p;
        ValidaEnergizado();
        base.Validar();
    }
}
