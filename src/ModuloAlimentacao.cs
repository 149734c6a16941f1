using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The power supply: three phases, neutral and ground in pairs (R 0-1, S 2-3, T 4-5, N 6-7, GND
/// 8-9) and five 24 V DC pairs (+ on 10, 12, 14, 16, 18, − on 11, 13, 15, 17, 19), live while its
/// disconnect switch is on. Its general breaker trips on a short circuit no protection clears.
/// </summary>
public class ModuloAlimentacao : ModuloBase
{
    public static bool g_caiuDisjuntorGeral;

    protected static readonly TpTensaoEnum[] vetTpBornes = {
        TpTensaoEnum.R, TpTensaoEnum.R, TpTensaoEnum.S, TpTensaoEnum.S, TpTensaoEnum.T, TpTensaoEnum.T,
        TpTensaoEnum.N, TpTensaoEnum.N, TpTensaoEnum.Z, TpTensaoEnum.Z,
        TpTensaoEnum.POSITIVO, TpTensaoEnum.NEGATIVO, TpTensaoEnum.POSITIVO, TpTensaoEnum.NEGATIVO, TpTensaoEnum.POSITIVO,
        TpTensaoEnum.NEGATIVO, TpTensaoEnum.POSITIVO, TpTensaoEnum.NEGATIVO, TpTensaoEnum.POSITIVO, TpTensaoEnum.NEGATIVO };

    private GameObject _chave;

    protected override void Inicializa(int id, ModuloEnum modulo, bool preDefinida, List<float> parametrosEspecificos)
    {
        base.Inicializa(id, modulo, preDefinida, parametrosEspecificos);
        vetNomeBornes = new string[] { "R", "R", "S", "S", "T", "T", "N", "N", "GND", "GND",
            "+", "-", "+", "-", "+", "-", "+", "-", "+", "-" };
        AtualizaObj();
    }

    protected override void AtualizaObj()
    {
        foreach (Transform tr in transform)
            if (tr.name == "chave")
                _chave = tr.gameObject;
    }

    public override int PosInstalar()
    {
        return 1;
    }

    /// <summary>Back in installation mode the padlock is on again, and the switch off.</summary>
    public override void Update()
    {
        base.Update();
        if (taLigado && LevelMain.g_modo == ModosEnum.INSTALACAO)
        {
            taLigado = false;
            Win.g_res.levelMain.validaManager.Validar();
        }
    }

    /// <summary>In execution mode a click on the disconnect switch turns the supply on or off.</summary>
    public override void MouseOver3D()
    {
        if (LevelMain.g_modo == ModosEnum.EXECUCAO && Input.GetMouseButtonDown(0) && LevelMain.g_mouseHitTransform == _chave.transform)
        {
            taLigado = !taLigado;
            Camera.main.GetComponent<AudioSource>().PlayOneShot(Win.g_res.vetSons[(int)SomEnum.Disjuntor]);
            if (LevelMain.tutPasso == TutPassos.CliqueChaveSeccionadora)
                LevelMain.SetTutPasso(LevelMain.tutPasso + 1);
            Win.g_res.levelMain.validaManager.Validar();
        }
    }

    public override void Replicar()
    {
        if (taLigado)
            for (int i = 0; i < vetTpBornes.Length; i++)
                if (!_vetTensaoBornesSaida[i].Exists(t => t.TpTensao == vetTpBornes[i]))
                    _vetTensaoBornesSaida[i].Add(new TensaoManager(vetTpBornes[i], Tensao(vetTpBornes[i])));

        for (int i = 0; i < _vetTensaoBornesSaida.Length; i++)
            ReplicarTensao(i);
    }

    /// <summary>Volts of each potential: 220 between phases' lines, 24 on +, 0 on N, GND and −.</summary>
    protected static float Tensao(TpTensaoEnum tp)
    {
        return tp <= TpTensaoEnum.T ? 220 : tp == TpTensaoEnum.POSITIVO ? 24 : 0;
    }

    public override void VerificaProtege()
    {
        if (taLigado && taEmCurto)
        {
            taLigado = false;
            g_caiuDisjuntorGeral = true;
        }
    }
}
