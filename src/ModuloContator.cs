/*
 * Models a contactor whose coil terminals, A1 at index 8 and A2 at index 9, decide its state.
 * Validar checks the voltage types on the coil, marks it burned or energized, and sets taLigado
 * from the result. When taLigado is true, Replicar joins the pairs 53–54, 13–14, 1–2, 3–4 and 5–6;
 * when false, it joins 61–62 and 21–22. In both cases it forwards every terminal over the wires.
 */
using UnityEngine;
using System.Collections.Generic;

public class ModuloContator : ModuloBase
{
    public ModuloContator() : base() { }

    public override void Start()
    {
        base.Start();
    }

    public override void Update()
    {
        base.Update();
    }

    public override void MouseOver3D()
    {
    }

    protected override void Inicializa(int id, ModuloEnum modulo, bool preDefinida, List<float> parametrosEspecificos)
    {
        base.Inicializa(id, modulo, preDefinida, parametrosEspecificos);
        // Starts with both NADA and DESENERGIZADO, so it counts as off until Validar finds a coil
        // voltage that turns it on.
        _erro.Add(ErroEnum.DESENERGIZADO);

        // Setamos os nomes dos bornes e o que vai representar cada um deles

        vetNomeBornes = new string[] {"53","54","61","62","13","14","21","22",
            "A1(+)","A2(-)","1","2","3","4","5","6"};

        _valCorrenteSuportada = 9; //O contator suporta até 9 A
    } // Set Variaveis

    public override void Replicar()
    {
        if (taLigado)
        {
            // Bloco Potência
            InstanciarTensao(0, 1);
            InstanciarTensao(4, 5);
            InstanciarTensao(10, 11);
            InstanciarTensao(12, 13);
            InstanciarTensao(14, 15);
        }
        else
        {
            // Bloco Controle
            InstanciarTensao(2, 3);
            InstanciarTensao(6, 7);
        }

        // The coil's voltages get this module in their VetModulosResistencia.
        int[] ids = { 8, 9 };

        AddModulosResistenciasTensaoManager(ids);

        // Verifica Tensão em A1 e A2 para definir se o contator vai queimar

        vaiQueimar = false;
        // Uses the same type test as Validar: any A1/A2 pair of two different types, each with an
        // integer value of at most 3, sets vaiQueimar. The break leaves only the inner loop.
        for (int i = 0; i < _vetTensaoBornesEntrada[8].Count; i++)
        {
            for (int j = 0; j < _vetTensaoBornesEntrada[9].Count; j++)
            {
                if (_vetTensaoBornesEntrada[8][i] != null && _vetTensaoBornesEntrada[9][j] != null &&
                    (int)_vetTensaoBornesEntrada[8][i].TpTensao <= 3 && (int)_vetTensaoBornesEntrada[9][j].TpTensao <= 3 &&
                    _vetTensaoBornesEntrada[8][i].TpTensao != _vetTensaoBornesEntrada[9][j].TpTensao &&
                    (int)_vetTensaoBornesEntrada[8][i].TpTensao < 7 && (int)_vetTensaoBornesEntrada[9][j].TpTensao < 7)
                {
                    // Caso no A1 tenha Tensão e A2 tenha outra diferente de tensão de controle (12/24) queimar
                    vaiQueimar = true;
                    break;
                }
            }
        }

        for (int i = 0; i < _vetTensaoBornesSaida.Length; i++)
        {
            ReplicarTensao(i);
        }
    }

    public override void Validar()
    {
        // Queimar se tiver tensao no A1 e A2
        int i = 0, j = 0;
        // Set when some A1/A2 pair both carry POSITIVO or NEGATIVO and their Tensao values differ;
        // this is the only way the coil turns on.
        bool bligaPorDC = false;
        if (VetIdBornesEntrada.Count > 0)
        {
            if (_vetTensaoBornesEntrada[8].Count > 0 && _vetTensaoBornesEntrada[9].Count > 0)
            {
                for (i = 0; i < _vetTensaoBornesEntrada[8].Count; i++)
                {
                    for (j = 0; j < _vetTensaoBornesEntrada[9].Count; j++)
                    {
                        // A pair of two different types, each with an integer value of at most 3,
                        // burns the coil. QUEIMADO is added and survives LimpaTensaoManager.
                        if ((int)_vetTensaoBornesEntrada[8][i].TpTensao <= 3 && (int)_vetTensaoBornesEntrada[9][j].TpTensao <= 3 &&
                            _vetTensaoBornesEntrada[8][i].TpTensao != _vetTensaoBornesEntrada[9][j].TpTensao &&
                            (int)_vetTensaoBornesEntrada[8][i].TpTensao < 7 && (int)_vetTensaoBornesEntrada[9][j].TpTensao < 7)
                        {
                            // Caso no A1 tenha Tensão e A2 tenha outra diferente de tensão de controle (12/24) queimar

                            if (!_erro.Contains(ErroEnum.QUEIMADO)) _erro.Add(ErroEnum.QUEIMADO);
                            if (!_erro.Contains(ErroEnum.DESENERGIZADO)) _erro.Add(ErroEnum.DESENERGIZADO);
                            break;
                        }
                        else
                        {
                            // DC aceita os dois tipos de tensao no A1;
                            if (_vetTensaoBornesEntrada[8][i].TpTensao == TpTensaoEnum.NEGATIVO
                                    || _vetTensaoBornesEntrada[8][i].TpTensao == TpTensaoEnum.POSITIVO)
                            {
                                if (_vetTensaoBornesEntrada[9][j].TpTensao == TpTensaoEnum.NEGATIVO
                                    || _vetTensaoBornesEntrada[9][j].TpTensao == TpTensaoEnum.POSITIVO)
                                {
                                    if (_vetTensaoBornesEntrada[8][i].Tensao != _vetTensaoBornesEntrada[9][j].Tensao)
                                    {
                                        bligaPorDC = true;
                                    }
                                }
                            }
                        }
                    }
                }

                // On only with such a DC pair and no QUEIMADO, e.g. POSITIVO on A1 and NEGATIVO on
                // A2 with different Tensao values. While QUEIMADO is in the list, the contactor
                // stays off even with a correct coil voltage.
                if (bligaPorDC && !_erro.Contains(ErroEnum.QUEIMADO))
                {
                    if (_erro.Contains(ErroEnum.DESENERGIZADO)) _erro.Remove(ErroEnum.DESENERGIZADO);
                }
                else
                {
                    if (!_erro.Contains(ErroEnum.DESENERGIZADO)) _erro.Add(ErroEnum.DESENERGIZADO);
                }
            }
            else
            {
                // Caso não tenha tensao nos dois bornes de controle
                if (!_erro.Contains(ErroEnum.DESENERGIZADO)) _erro.Add(ErroEnum.DESENERGIZADO);
            }
        }

        // Replicar reads taLigado to choose which pairs to join, so the contacts follow whatever
        // the last Validar left here.
        taLigado = !_erro.Contains(ErroEnum.DESENERGIZADO);

        base.Validar();
    }
}
