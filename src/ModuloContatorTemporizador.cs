using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Contactor with an on-delay: the terminals of the contactor, whose contacts switch the selected
/// time after its coil is energized. A click on its dial sets the time, 5 to 30 s.
/// </summary>
public class ModuloContatorTemporizador : ModuloContator
{
    public float _tempoSelec = 5;
    protected float _tempo;
    protected bool _bobina;
    private GameObject _ajuste;

    protected override void Inicializa(int id, ModuloEnum modulo, bool preDefinida, List<float> parametrosEspecificos)
    {
        base.Inicializa(id, modulo, preDefinida, parametrosEspecificos);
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
        if (_bobina && !taLigado)
        {
            _tempo += Time.deltaTime;
            if (_tempo >= _tempoSelec)
                Win.g_res.levelMain.validaManager.Validar();
        }
    }

    public override void Validar()
    {
        base.Validar();
        _bobina = taLigado;
        if (!_bobina)
            _tempo = 0;
        taLigado = _bobina && _tempo >= _tempoSelec;
    }
}
