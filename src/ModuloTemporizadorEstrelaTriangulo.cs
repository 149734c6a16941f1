/// <summary>
/// Star/delta timer: coil A1-A2 (terminals 0-1) on 24 V; while energized 15-16 (2-3, star) is closed
/// until the selected time has run, then 15-18 (2-4, delta). forcaTrocarContatos switches at once.
/// A click on its dial sets the time, 5 to 30 s.
/// </summary>
public class ModuloTemporizadorEstrelaTriangulo : ModuloTemporizadorOnDelay
{
    public override void Replicar()
    {
        if (_energizado)
            InstanciarTensao(2, taLigado ? 4 : 3);
        AddModulosResistenciasTensaoManager(new int[] { 0, 1 });
        for (int i = 0; i < _vetTensaoBornesSaida.Length; i++)
            ReplicarTensao(i);
    }
}
