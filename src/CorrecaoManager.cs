/*
 * Grades the current circuit attempt and writes a Spanish report for it. Corrigir formats the time
 * elapsed since the level started and validates the scene. It then resets the flags, the grade (to
 * 100) and the modules through Inicializa, constructs the circuit object whose number matches
 * WinCkt.g_idCkt, and saves through Funcoes.Salvar. EscreveRelatorio subtracts points for each
 * false flag and builds g_relTxt from the flags, counters and burned-modules text. All state lives
 * in the static fields, which Salvar copies into the user's saved circuit record.
 */
using System;
using UnityEngine;

public static class CorrecaoManager
{
    /// <summary>
    /// Grade out of 100: Corrigir sets it to 100, and EscreveRelatorio subtracts from whatever
    /// value it holds and then floors it at 0.
    /// </summary>
    public static float g_nota = 0;
    public static string g_relTxt;
    public static string g_tempoExec;
    /// <summary>
    /// The four flags start false, Corrigir sets them back to false, and each one still false costs
    /// points in EscreveRelatorio.
    /// </summary>
    public static bool g_qtdPecasCorreta = false;
    public static bool g_pecasAmais = false;
    public static bool g_sistemaEnergizadoCorreto = false;
    public static bool g_todasPecasConectadasCorretas = false;
    /// <summary>
    /// An empty value is reported as "Ninguna", and EscreveRelatorio sets it back to empty when it
    /// is done.
    /// </summary>
    public static string g_modulosQueimadosTxt;
    public static int g_qtdCurtoCkt = 0;
    public static int g_qtdProtecaoCaiu = 0;

    public static void Corrigir()
    {
        // The split yields the whole hours (a day or more counts as hours too), the minutes and the
        // seconds with a fraction. Substring(0, 2) on the seconds part needs two digits, e.g.
        // "07.1234567" gives "07".
        TimeSpan decorrido = DateTime.Now - Win.g_res.levelMain.TempoIni;
        string[] tempo = (((int)decorrido.TotalHours).ToString("00") + ":" + decorrido.ToString(@"mm\:ss\.fffffff")).Split(new char[] { ':' });
        // Example: "01", "05" and "07.5000000" give "01 horas, 05 minutos y 07 segundos."; with
        // zero hours and minutes, only "07 segundos." remains.
        g_tempoExec = (int.Parse(tempo[0]) > 0 ? tempo[0] + " horas, " : string.Empty) + (int.Parse(tempo[1]) > 0 ? tempo[1] + " minutos y " : string.Empty) + tempo[2].Substring(0, 2) + " segundos.";
        Win.g_res.levelMain.validaManager.Validar();
        // Flags and grade are reset here so that nothing from an earlier grading carries into this
        // one.
        g_qtdPecasCorreta = g_pecasAmais = g_sistemaEnergizadoCorreto = g_todasPecasConectadasCorretas = false;
        g_nota = 100;
        Inicializa();

        // Each circuit number from 1 to 11 has its own class; any other number constructs nothing,
        // and the save below still runs.
        if (WinCkt.g_idCkt == 1)
            new Ckt1();
        else if (WinCkt.g_idCkt == 2)
            new Ckt2();
        else if (WinCkt.g_idCkt == 3)
            new Ckt3();
        else if (WinCkt.g_idCkt == 4)
            new Ckt4();
        else if (WinCkt.g_idCkt == 5)
            new Ckt5();
        else if (WinCkt.g_idCkt == 6)
            new Ckt6();
        else if (WinCkt.g_idCkt == 7)
            new Ckt7();
        else if (WinCkt.g_idCkt == 8)
            new Ckt8();
        else if (WinCkt.g_idCkt == 9)
            new Ckt9();
        else if (WinCkt.g_idCkt == 10)
            new Ckt10();
        else if (WinCkt.g_idCkt == 11)
            new Ckt11();

        // Passing true makes Salvar store g_nota as the grade instead of -1.
        Funcoes.Salvar(true);
    }

    /// <summary>
    /// Resets the on state of every module in the global list. Thermal relays are forced on and all
    /// others off, and a validation with the supply off clears what modules keep between
    /// validations (the phase-loss relay's phases, the timers' counted time).
    /// </summary>
    public static void Inicializa()
    {
        for (int i = 0; i < ModuloBase.g_VetModulos.Count; i++)
        {
            ModuloBase modulo = ModuloBase.g_VetModulos[i];
            if (modulo.Modulo != ModuloEnum.RELE_TERMICO)
                modulo.taLigado = false;
            else
                modulo.taLigado = true;
        }
        Win.g_res.levelMain.validaManager.Validar();
    }

    /// <summary>
    /// The deductions are 50, 30 and 50, so all three flags false give 100 - 130, floored to 0,
    /// while only wrong pieces gives 50. Because it subtracts from the current value, a second call
    /// without Corrigir in between would deduct twice.
    /// </summary>
    public static void EscreveRelatorio(bool motorEnergizado)
    {
        if (!g_qtdPecasCorreta)
            g_nota -= 50;
        if (!g_todasPecasConectadasCorretas)
            g_nota -= 30;
        if (!g_sistemaEnergizadoCorreto)
            g_nota -= 50;
        if(g_nota < 0)
            g_nota = 0;
        Win.g_res.levelMain.VerificaProtecaoParaRelatorio();

        // The task number is padded to two digits ("d2", so 3 gives "03"), and its title is looked
        // up in WinCkt.vetLbCkt by the same number.
        g_relTxt = "\nTAREA: Circuito " + WinCkt.g_idCkt.ToString("d2") + " - " + WinCkt.vetLbCkt[WinCkt.g_idCkt] + "\n\n\n1) INFORMACIÓN INICIAL\n\n";
        // Counts read "ninguna vez" for zero, "1 vez" for one and "N veces" above that; the
        // counter lines below use the same pattern.
        g_relTxt += "   - Quitar el candado:\n" + (Win.g_res.levelMain.QtdAlternouModos == 0 ? " ninguna vez" : Win.g_res.levelMain.QtdAlternouModos + (Win.g_res.levelMain.QtdAlternouModos == 1 ? " vez" : " veces")) + ".\n";
        g_relTxt += "   - Tiempo de ejecución: " + g_tempoExec + "\n";

        // The "Ninguna" substitution matters below, where the final verdict compares against that
        // exact word.
        if(g_modulosQueimadosTxt == string.Empty)
            g_modulosQueimadosTxt = "Ninguna";
        g_relTxt += "   - Módulos quemados: " + g_modulosQueimadosTxt + "\n";
        g_relTxt += "   - Desarmar módulo (s) de protección: " + (g_qtdProtecaoCaiu == 0 ? "ninguna vez" : (g_qtdProtecaoCaiu + (g_qtdProtecaoCaiu == 1 ? " vez" : " veces"))) + "\n";
        // The trip counter is cleared once its line is written, so the next attempt starts from zero.
        g_qtdProtecaoCaiu = 0;
        g_relTxt += "   - Cortocircuitos ocurridos " + (g_qtdCurtoCkt == 0 ? "ninguna vez" : (g_qtdCurtoCkt + (g_qtdCurtoCkt == 1 ? " vez" : " veces"))) + "\n";

        g_relTxt += "\n\n2) CRITERIOS DE EVALUACIÓN\n";
        g_relTxt += "\n   - Selección de componentes ";
        g_relTxt += g_qtdPecasCorreta ? "Los módulos utilizados fueron los especificados en el esquema eléctrico de la tarea." : "Faltaban módulos y/o se utilizaron módulos diferentes o superiores a los especificados en el esquema eléctrico de la tarea.";
        g_relTxt += "\n\n   - Comprobación de conexiones eléctricas: ";
        // The connections sentence is positive only when both the connection flag and the
        // energized flag are true.
        g_relTxt += (g_todasPecasConectadasCorretas && g_sistemaEnergizadoCorreto) ? "Todas las conexiones eléctricas realizadas están de acuerdo con el diagrama eléctrico de la tarea." : "Hay conexiones eléctricas incompletas y / o diferentes a las especificadas en el esquema eléctrico de la tarea.";
        g_relTxt += "\n\n   - Comprobación del funcionamiento del circuito: ";
        if (!motorEnergizado)
            g_relTxt += "El motor no arrancó porque no había conexiones y/o módulos.";
        else
            g_relTxt += !g_sistemaEnergizadoCorreto ? "El motor funcionó, pero no cumple con las especificaciones del diagrama de tareas." : "El motor funcionó de acuerdo con el diagrama eléctrico que se muestra. en la tarea.";

        g_relTxt += "\n\n\n3) EVALUACIÓN DEL DESEMPEÑO\n";
        // A grade of exactly 100 is reached only when all three flags are true, since any false
        // flag deducts points. That case gives "Apto", with a second wording if short circuits or
        // burned modules occurred. Otherwise an energized motor gives "En desarrollo" with a
        // damage suffix, and a motor that did not run gives the incomplete-installation verdict.
        g_relTxt += "\n   - " + (g_nota == 100 ?  (g_qtdCurtoCkt == 0 && g_modulosQueimadosTxt == "Ninguna") ? 
                                 "Apto: El Alumno completó correctamente la instalación de los módulos con el motor en marcha, cumpliendo con la especificación del circuito eléctrico de la tarea." :
                                 "Apto: El Estudiante completó correctamente la instalación de los módulos con el motor en marcha, sin embargo los módulos se quemaron y / o ocurrieron cortocircuitos." :
            motorEnergizado ? "En desarrollo: El alumno completó la instalación de los módulos con el motor en marcha, pero no cumplió con la especificación del circuito eléctrico de la tarea." + (g_qtdCurtoCkt == 0 && g_modulosQueimadosTxt == "Ninguna" ? "." : " y los módulos se quemaron y / o se produjeron cortocircuitos.") : "En desarrollo: El alumno no completó correctamente la instalación de los módulos.");

        // These are cleared after the report, so Salvar stores an empty burned-modules text and no
        // short circuits.
        g_qtdCurtoCkt = 0;
        g_modulosQueimadosTxt = string.Empty;
    }
}
