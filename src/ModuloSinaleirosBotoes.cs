using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Signal lamps and push buttons: red lamp X1 0, X2 1; green lamp X1 2, X2 3; red button 13-14 on
/// 4-5 (closed while pressed) and 11-12 on 6-7 (open while pressed); green button 13-14 on 8-9 and
/// 11-12 on 10-11. A lamp lights on the 24 V control voltage across its X1 and X2.
/// </summary>
public class ModuloSinaleirosBotoes : ModuloBase
{
    public bool botaoVerdePress, botaoVermelhoPress, sinaleiroVerdeOn;
    public bool sinaleiroVermelhoOn;

    private GameObject _botaoVerde, _botaoVermelho;

    protected override void Inicializa(int id, ModuloEnum modulo, bool preDefinida, List<float> parametrosEspecificos)
    {
        base.Inicializa(id, modulo, preDefinida, parametrosEspecificos);
        _erro.Add(ErroEnum.DESENERGIZADO);
        vetNomeBornes = new string[] { "X1", "X2", "X1", "X2", "13", "14", "11", "12", "13", "14", "11", "12" };
        AtualizaObj();
    }

    protected override void AtualizaObj()
    {
        foreach (Transform tr in transform)
        {
            if (tr.name == "botao_verde")
                _botaoVerde = tr.gameObject;
            else if (tr.name == "botao_vermelho")
                _botaoVermelho = tr.gameObject;
        }
    }

    /// <summary>In execution mode a button is pressed while the mouse button is held on it.</summary>
    public override void MouseOver3D()
    {
        if (LevelMain.g_modo != ModosEnum.EXECUCAO || !Input.GetMouseButtonDown(0))
            return;
        if (LevelMain.g_mouseHitTransform == _botaoVerde.transform)
        {
            botaoVerdePress = true;
            if (LevelMain.tutPasso == TutPassos.CliqueBotoeira || LevelMain.tutPasso == TutPassos.CliqueLampTesteBotoeira)
                LevelMain.SetTutPasso(LevelMain.tutPasso + 1);
        }
        else if (LevelMain.g_mouseHitTransform == _botaoVermelho.transform)
            botaoVermelhoPress = true;
        else
            return;
        Camera.main.GetComponent<AudioSource>().PlayOneShot(Win.g_res.vetSons[(int)SomEnum.Botao]);
        Win.g_res.levelMain.validaManager.Validar();
    }

    public override void Update()
    {
        base.Update();
        if ((botaoVerdePress || botaoVermelhoPress) && Input.GetMouseButtonUp(0))
        {
            botaoVerdePress = botaoVermelhoPress = false;
            Win.g_res.levelMain.validaManager.Validar();
        }
    }

    public override void Replicar()
    {
        if (botaoVermelhoPress)
            InstanciarTensao(4, 5);
        else
            InstanciarTensao(6, 7);
        if (botaoVerdePress)
            InstanciarTensao(8, 9);
        else
            InstanciarTensao(10, 11);

        AddModulosResistenciasTensaoManager(new int[] { 0, 1, 2, 3 });

        for (int i = 0; i < _vetTensaoBornesSaida.Length; i++)
            ReplicarTensao(i);
    }

    public override void Validar()
    {
        sinaleiroVermelhoOn = TemTensaoControle(0, 1);
        sinaleiroVerdeOn = TemTensaoControle(2, 3);
        ValidaEnergizado();
        base.Validar();
    }
}
