/// <summary>
/// Off-delay timer: coil A1-A2 (terminals 0-1) on 24 V; 15-18 (2-4) closes as the coil is energized
/// and opens the selected time after it is not, when 15-16 (2-3) closes again. A click on its dial
/// sets the time, 5 to 30 s.
/// </summary>
public class ModuloTemporizadorOffDelay : ModuloTemporizadorOnDelay
{
    protected override bool Contando
    {
        get { return !_energizado && taLigado; }
    }

    protected override void Temporiza()
    {
        if (_energizado)
        {
            _tempo = 0;
            taLigado = true;
        }
        else
            taLigado = taLigado && _tempo < _tempoSelec;
    }
}
