/*
 * Models an emergency button with four terminals named 13, 14, 21 and 22, which toggles when its
 * 'botao' child is clicked. Pressed (taLigado true), Replicar joins terminals 0 and 1; released,
 * it joins 2 and 3. Every terminal's voltages are then forwarded over the wires, and Validar
 * clears DESENERGIZADO when any of the four terminals has input.
 */
using UnityEngine;
using System.Collections.Generic;

public class ModuloBotaoEmergencia : ModuloBase
{

    private GameObject _botao;

    public ModuloBotaoEmergencia() : base() { }

    public override void Start()
    {
        base.Start();
    }

    public override void Update()
    {
        base.Update();
    }

    /// <summary>
    /// Reacts to a left click on the 'botao' child in any mode. Each click flips taLigado, moves
    /// the button to its pressed or released local position, plays the matching sound and runs the
    /// validation manager.
    /// </summary>
    public override void MouseOver3D()
    {
        if (Input.GetMouseButtonDown(0))
        {
            if (LevelMain.g_mouseHitTransform == _botao.transform)
            {
                if (!taLigado)
                {
                    Camera.main.GetComponent<AudioSource>().PlayOneShot(Win.g_res.vetSons[(int)SomEnum.PressEmergencia]);
                    taLigado = true;
                    _botao.transform.localPosition = new Vector3(0, 0.22f, 0.3475f);
                    Win.g_res.levelMain.validaManager.Validar();
                }
                else
                {
                    Camera.main.GetComponent<AudioSource>().PlayOneShot(Win.g_res.vetSons[(int)SomEnum.SoltaEmergencia]);
                    taLigado = false;
                    _botao.transform.localPosition = new Vector3(0, 0.2f, 0.46f);
                    Win.g_res.levelMain.validaManager.Validar();
                }
            }
        }
    }

    protected override void Inicializa(int id, ModuloEnum modulo, bool preDefinida, List<float> parametrosEspecificos)
    {
        base.Inicializa(id, modulo, preDefinida, parametrosEspecificos);

        // Setamos os nomes dos bornes e o que vai representar cada um deles

        vetNomeBornes = new string[] { "13", "14", "21", "22" };

        AtualizaObj();
    } // Set Variaveis

    /// <summary>
    /// Finds the button by child name; with no child named 'botao', _botao stays null.
    /// </summary>
    protected override void AtualizaObj()
    {
        foreach (Transform tr in transform)
        {
            if (tr.name == "botao")
                _botao = tr.gameObject;
        }
    }

    public override void Replicar()
    {
        if (taLigado)
        {
            InstanciarTensao(0, 1);
        }
        else
        {
            InstanciarTensao(2, 3);
        }

        // All terminals are forwarded, not just the joined pair, so voltage arriving on any
        // terminal still reaches the other wires on it.
        for (int i = 0; i < _vetTensaoBornesSaida.Length; i++)
        {
            ReplicarTensao(i);
        }
    }

    public override void Validar()
    {
        // Validar Tensao de Entrada
        if (VetIdBornesEntrada.Count > 0)
        {
            // Indexes terminals 0 to 3, so the prefab needs at least four 'bases' children; input
            // on any one of them counts as energized.
            if (VetTensaoBornesEntrada[0].Count > 0 || VetTensaoBornesEntrada[1].Count > 0 ||
                VetTensaoBornesEntrada[2].Count > 0 || VetTensaoBornesEntrada[3].Count > 0)
            {
                if (_erro.Contains(ErroEnum.DESENERGIZADO)) _erro.Remove(ErroEnum.DESENERGIZADO);
            }
            else
            {
                if (!_erro.Contains(ErroEnum.DESENERGIZADO)) _erro.Add(ErroEnum.DESENERGIZADO);
            }
        }

        base.Validar();
    }
}
