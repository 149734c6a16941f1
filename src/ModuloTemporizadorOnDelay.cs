using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// On-delay timer: coil A1-A2 (terminals 0-1) on 24 V; 15-16 (2-3) is closed until the selected time
/// has run with the coil energized, then 15-18 (2-4). forcaTrocarContatos switches at once. A click
/// on its dial sets the time, 5 to 30 s.
/// </summary>
public class ModuloTemporizadorOnDelay : ModuloBase
{
    public bool forcaTrocarContatos;
    public float _tempoSelec = 5;
    protected float _tempo;
    protected bool _energizado;
    private GameObject _ajuste;

    protected override void Inicializa(int id, ModuloEnum modulo, bool preDefinida, List<float> parametrosEspecificos)
    {
        base.Inicializa(id, modulo, preDefinida, parametrosEspecificos);
        _erro.Add(ErroEnum.DESENERGIZADO);
        vetNomeBornes = new string[] { "A1", "A2", "15", "16", "18" };
        if (parametrosEspecificos != null && parametrosEspecificos.Count > 0)
            _tempoSelec = parametrosEspecificos[0];
        _ajuste = transform.Find("ajuste").gameObject;
    }

    public override List<float> GetParametrosEspecificos()
    {
        return new List<float> { _tempoSelec };
    }

    public override void MouseOver3D()
    {
        _tempoSelec = AjustaTempo(_ajuste, _tempoSelec);
    }

    public override void Update()
    {
        base.Update();
        if (Contando)
        {
            _tempo += Time.deltaTime;
            if (_tempo >= _tempoSelec)
                Win.g_res.levelMain.validaManager.Validar();
        }
    }

    /// <summary>The time runs while the coil is energized and the contacts have not switched yet.</summary>
    protected virtual bool Contando
    {
        get { return _energizado && !taLigado; }
    }

    public override void Replicar()
    {
        InstanciarTensao(2, taLigado ? 4 : 3);
        AddModulosResistenciasTensaoManager(new int[] { 0, 1 });
        for (int i = 0; i < _vetTensaoBornesSaida.Length; i++)
            ReplicarTensao(i);
    }

    public override void Validar()
    {
        _energizado = TemTensaoControle(0, 1);
        Temporiza();
        if (_energizado)
            _erro.Remove(ErroEnum.DESENERGIZADO);
        else if (!_erro.Contains(ErroEnum.DESENERGIZADO))
            _erro.Add(ErroEnum.DESENERGIZADO);
        base.Validar();
    }

    /// <summary>Once switched, the contacts stay so while the coil is energized.</summary>
    protected virtual void Temporiza()
    {
        if (!_energizado)
        {
            _tempo = 0;
            taLigado = false;
        }
        else if (forcaTrocarContatos || _tempo >= _tempoSelec)
            taLigado = true;
    }
}
