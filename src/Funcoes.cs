/*
 * Helpers shared by the scene: lookups in the module list ModuloBase.g_VetModulos and the wire
 * list Fio.g_vetFio, a walk up the transform hierarchy, tooltip drawing, and saving and loading a
 * circuit. Salvar flattens every module, then every wire, into one string, with fields joined by
 * '|' and records joined by '_'. It stores that string with the report, counters and grade in the
 * current user's entry for WinCkt.g_idCkt. Carregar splits the string back, recreates each module
 * on its panel and each wire, and locks pieces. Several lookups read numbers from GameObject names
 * at fixed character offsets.
 */
using System.Collections;
using UnityEngine;
using System;
using System.Text.RegularExpressions;
using System.Collections.Generic;

public static class Funcoes
{
    public const int c_tamFonteTituloPecas = 18;
    public const int c_tamFonteTitDescPecas = 13;
    public static int c_tamFonteDescPecas = 13;
    public static int c_tamFonteApagada = 9;

	public static bool IsEmail(string mail)
	{
        // The TLD must be at least 2 letters long.
        Regex rgx = new Regex(@"^[a-zA-Z0-9-_\.]+\@[a-zA-Z0-9-_\.]+\.[a-zA-Z]{2,}$");
        return rgx.IsMatch(mail);
	}

    /// <summary>
    /// Linear search by Id: the first module with that Id wins, and null is returned when none
    /// matches.
    /// </summary>
    public static ModuloBase AchaPeca(int id)
    {
        int pos = AchaPecaPos(id);
        if (pos >= 0)
        {
            return ModuloBase.g_VetModulos[pos];
        }
        return null;
    }

    private static int AchaPecaPos(int id)
    {
        for (int i = 0; i < ModuloBase.g_VetModulos.Count; i++)
        {
            if (id == ModuloBase.g_VetModulos[i].Id)
            {
                return i;
            }
        }
        return -1;
    }

    public static GameObject Instancia(GameObject obj3D, Vector3 position, Quaternion rotation)
    {
        return MonoBehaviour.Instantiate(obj3D, position, rotation) as GameObject;
    }

    public static Fio AchaFio(GameObject pinoBanana)
    {
        // The wire id is the object name from its fourth character on. A non-numeric remainder
        // makes int.Parse throw, and an id with no wire returns null.
        int idFio = int.Parse(pinoBanana.name.Substring(3));
        for (int i = 0; i < Fio.g_vetFio.Count; i++)
        {
            if (Fio.g_vetFio[i].Id == idFio)
                return Fio.g_vetFio[i];
        }
        return null;
    }

    /// <summary>
    /// The object itself is checked before its parents; the recursion stops at the first ModuloBase
    /// found, or returns null at the root.
    /// </summary>
    public static ModuloBase AchaBasePai(GameObject baseObj)
    {
        if (baseObj.GetComponent<ModuloBase>())
            return baseObj.GetComponent<ModuloBase>();
        if (baseObj.transform.parent == null)
            return null;

        return AchaBasePai(baseObj.transform.parent.gameObject);
    }

    public static GameObject AchaBaseModuloConectado(GameObject baseFio)
    {
        // The wire id comes from the grandparent's name from the fourth character on, and the base
        // index from this object's name from the sixth character on; that index selects the entry
        // in the wire's VetBases.
        int idFio = int.Parse(baseFio.transform.parent.parent.name.Substring(3));
        int bNum = int.Parse(baseFio.name.Substring(5));
        for (int i = 0; i < Fio.g_vetFio.Count; i++)
        {
            if (Fio.g_vetFio[i].Id == idFio)
            {
                return Fio.g_vetFio[i].VetBases[bNum];
            }
        }

        return null;
    }

    public static void DesenhaHint()
    {
        if (LevelMain.g_hint != string.Empty && !Win.g_mouseOverGui)
        {
            Vector2 tamCursor = new Vector2(Win.g_res.vetCursores[(int)LevelMain.g_Cursor].width, Win.g_res.vetCursores[(int)LevelMain.g_Cursor].height);

            // The hint starts one cursor width to the right of the pointer and 3 pixels below
            // Win.g_mouseY.
            Vector2 posHint = new Vector2(Input.mousePosition.x + tamCursor.x, Win.g_mouseY + 3);
            Vector2 tamHint = GUI.skin.customStyles[(int)CustomStyle.LabelHint].CalcSize(new GUIContent(LevelMain.g_hint));
            // Past the right edge, keeping 7 pixels, the hint is pulled left and moved down by the
            // cursor height. Example: on a screen 800 wide with pointer x 700, cursor 32 and hint
            // 100, 700 + 32 + 100 + 7 = 839 > 800, so x becomes 693. The bottom edge is then
            // clamped with a 5-pixel margin.
            if (posHint.x + tamHint.x + 7 > Screen.width)
            {
                posHint.x = Screen.width - tamHint.x - 7;
                posHint.y += tamCursor.y;
            }
            if (posHint.y + tamHint.y + 5 > Screen.height)
            {
                posHint.y = Screen.height - tamHint.y - 5;
            }
            GUI.Label(new Rect(posHint.x, posHint.y, tamHint.x, tamHint.y), LevelMain.g_hint, GUI.skin.customStyles[(int)CustomStyle.LabelHint]);
        }
    }

    public static void Salvar(bool comCorrecao)
    {
        int i = 0;
        int j = 0;
        string arq = string.Empty;

        for (i = 0; i < ModuloBase.g_VetModulos.Count; i++)
        {
            ModuloBase obj = ModuloBase.g_VetModulos[i];
            // The panel number is whatever follows "modulos_" (8 characters) in the parent name,
            // so "pos_modulos_5" gives 5, the same name Carregar finds with GameObject.Find.
            obj.posQuadro = int.Parse(obj.transform.parent.name.Substring(obj.transform.parent.name.IndexOf("modulos_")+8));
            if (arq.Length > 0)
                arq += "_";
            // A module record is id|kind|panel|local x followed by any specific parameters, for
            // example "4|2|5|1.5|230".
            arq += obj.Id + "|" + (int)obj.Modulo + "|" + obj.posQuadro + "|" + obj.transform.localPosition.x;
            if (obj.GetParametrosEspecificos() != null)
            {
                for (j = 0; j < obj.GetParametrosEspecificos().Count; j++)
                {
                    arq += "|" + obj.GetParametrosEspecificos()[j];
                }
            }
        }

        for (i = 0; i < Fio.g_vetFio.Count; i++)
        {
            Fio obj = Fio.g_vetFio[i];
            if (arq.Length > 0)
                arq += "_";
            // Wire records carry only id and kind before their parameters, which is why Carregar
            // reads every field from index 2 on as a parameter for wires.
            arq += obj.Id + "|" + (int)obj.Modulo;
            if (obj.GetParametrosEspecificos() != null)
            {
                for (j = 0; j < obj.GetParametrosEspecificos().Count; j++)
                {
                    arq += "|" + obj.GetParametrosEspecificos()[j];
                }
            }
        }

        // An existing record for this circuit is cleared with Limpa and reused; otherwise a new
        // Ckt is created in that slot.
        Ckt c = ((WinStatusUsuario)Win.g_res.vetWin[(int)WinEnum.StatusUsuario]).user.vetCkts[WinCkt.g_idCkt]; 
        if (c != null)
            c.Limpa();
        else
        {
            c = new Ckt();
            ((WinStatusUsuario)Win.g_res.vetWin[(int)WinEnum.StatusUsuario]).user.vetCkts[WinCkt.g_idCkt] = c;
        }
        c.ckt = arq;
        c.relTxt = CorrecaoManager.g_relTxt;
        c.queimadosTxt = CorrecaoManager.g_modulosQueimadosTxt;
        c.qtdProtecaoCaiu = CorrecaoManager.g_qtdProtecaoCaiu;
        c.qtdCurtoCkt = CorrecaoManager.g_qtdCurtoCkt;
        // -1 marks a save made without grading.
        c.nota = comCorrecao ? CorrecaoManager.g_nota : -1;
        ((WinLogin)Win.g_res.vetWin[(int)WinEnum.Login]).user.SaveArq(string.Empty);
    }

    public static void Carregar()
    {
        int i = 0;
        int j = 0;

        int id = 0;
        int tipo = 0;
        int pos = 0;
        float x = 0;
        List<float> vetFloat = new List<float>();
        ModuloBase mod = null;
        Fio fio = null;
        GameObject qdr;
        string arq = ((WinStatusUsuario)Win.g_res.vetWin[(int)WinEnum.StatusUsuario]).user.vetCkts[WinCkt.g_idCkt].ckt;

        //Converte a atring para um ArrayList de ArrayList
        string[] vetModFio = arq.Split(new char[] { '_' });
        ArrayList arrMF = new ArrayList();
        for (j=0; j<vetModFio.Length; j++)
        {
            ArrayList arrParam = new ArrayList();
            string[] vetParam = vetModFio[j].Split(new char[] { '|' });
            for (i = 0; i < vetParam.Length; i++)
            { 
                arrParam.Add(vetParam[i]);
            }
            arrMF.Add(arrParam);
        }

        for (i = 0; i < arrMF.Count; i++)
        {
            ArrayList vetParam = arrMF[i] as ArrayList;
            vetFloat.Clear();
            for (j = 0; j < vetParam.Count; j++)
            {
                if (j == 0)
                {
                    id = int.Parse((string)vetParam[j]);
                    // PROX_ID is raised past every loaded id so later modules get new ones;
                    // loading ids 3 and 7 leaves it at least 8.
                    if (ModuloBase.PROX_ID <= id)
                        ModuloBase.PROX_ID = id + 1;
                }
                else if (j == 1)
                    tipo = int.Parse((string)vetParam[j]);

                // For non-wire records, field 2 is the panel, field 3 is x and fields from 4 on
                // are parameters; for wires, every field from 2 on is a parameter.
                if (tipo != (int)ModuloEnum.FIO)
                {
                    if (j == 2)
                        pos = int.Parse((string)vetParam[j]);
                    else if (j == 3)
                        x = float.Parse((string)vetParam[j]);
                    else if (j >= 4)
                    {
                        vetFloat.Add(float.Parse((string)vetParam[j]));
                    }
                }
                else if (j >= 2)
                {
                    vetFloat.Add(float.Parse((string)vetParam[j]));
                }
            }
            if (tipo != (int)ModuloEnum.FIO)
            {
                qdr = GameObject.Find("pos_modulos_" + pos);
                // Panel 5 sits 0.225 further along z than the other panels; y and z come from the
                // panel object and x from the saved value.
                if (pos == 5)
                    mod = ModuloBase.GetInstance(id, (ModuloEnum)tipo, false, vetFloat, new Vector3(x, qdr.transform.position.y, qdr.transform.position.z + InteracaoCenario.c_offsetZ + 0.225f));
                else
                    mod = ModuloBase.GetInstance(id, (ModuloEnum)tipo, false, vetFloat, new Vector3(x, qdr.transform.position.y, qdr.transform.position.z + InteracaoCenario.c_offsetZ));
                // Parenting to the panel keeps the "modulos_" name that Salvar reads the panel
                // number from.
                mod.transform.parent = qdr.transform; 
                // The kinds LevelMain.StartInstances places as predefined, the power supply, the
                // motors and the autotransformer, are always locked after loading.
                if (mod.Modulo == ModuloEnum.ALIMENTACAO || mod.Modulo == ModuloEnum.MOTOR_MONOFASICO || mod.Modulo == ModuloEnum.MOTOR_TRIFASICO6 ||
                    mod.Modulo == ModuloEnum.MOTOR_TRIFASICO12 || mod.Modulo == ModuloEnum.MOTOR_DAHLANDER || mod.Modulo == ModuloEnum.AUTOTRANSFORMADOR)
                {
                    mod.preDefinida = true;
                }
                ModuloBase.g_VetModulos.Add(mod);
            }
            else
            {
                fio = ModuloBase.GetInstance(id, (ModuloEnum)tipo, false, vetFloat, Vector3.zero) as Fio;
                Fio.g_vetFio.Add(fio);
            }
        }

        // When only viewing a circuit, every module and wire is locked; otherwise circuit 1 also
        // locks its single-phase motors.
        if (WinStatusUsuario.g_verCkt)
        {
            for (i = 0; i < ModuloBase.g_VetModulos.Count; i++)
            {
                ModuloBase.g_VetModulos[i].preDefinida = true;
            }
            for (i = 0; i < Fio.g_vetFio.Count; i++)
            {
                Fio.g_vetFio[i].preDefinida = true;
            }
        }
        else if (WinCkt.g_idCkt == 1)
        {
            for (i = 0; i < ModuloBase.g_VetModulos.Count; i++)
            {
                ModuloBase moduloBase = ModuloBase.g_VetModulos[i];
                if (moduloBase.Modulo == ModuloEnum.MOTOR_MONOFASICO)
                {
                    moduloBase.preDefinida = true;
                }
            }
        }
    }
}
