using System.Collections.Generic;

/// <summary>
/// Thermal overload relay: its poles 1-2, 3-4, 5-6 (terminals 4-5, 6-7, 8-9) always pass; its
/// contacts 95-96 (2-3) open and 97-98 (0-1) close when it trips, on a motor left on two phases or
/// on a short circuit. The protection notice's OK switches it back on.
/// </summary>
public class ModuloReleTermico : ModuloBase
{
    protected override void Inicializa(int id, ModuloEnum modulo, bool preDefinida, List<float> parametrosEspecificos)
    {
        base.Inicializa(id, modulo, preDefinida, parametrosEspecificos);
        _erro.Add(ErroEnum.DESENERGIZADO);
        vetNomeBornes = new string[] { "97", "98", "95", "96", "1", "2", "3", "4", "5", "6" };
        taLigado = true;
    }

    public override void Replicar()
    {
        InstanciarTensao(4, 5);
        InstanciarTensao(6, 7);
        InstanciarTensao(8, 9);
        if (taLigado)
            InstanciarTensao(2, 3);
        else
            InstanciarTensao(0, 1);
        for (int i = 0; i < _vetTensaoBornesSaida.Length; i++)
            ReplicarTensao(i);
    }

    public override void VerificaProtege()
    {
        if (taLigado && (taEmCurto || ModuloDisjuntorMotor.FaltaFase(this, 5, 7, 9)))
            Dispara();
    }

    public override void Validar()
    {
        ValidaEnergizado();
        base.Validar();
    }
}
