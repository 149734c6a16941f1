// Stand-in for the Unity engine: Input, KeyCode, Time, Screen, Application, Debug, Cursor.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// The members here are numbered from 0 in this order, unlike Unity, whose KeyCode values
    /// follow character codes (Return is 13), so casts to int differ.
    /// </summary>
    public enum KeyCode
    {
        None, Return, Escape, Delete, Space, LeftShift, RightShift,
        UpArrow, DownArrow, LeftArrow, RightArrow, PageUp, PageDown,
        Keypad1, KeypadPlus, KeypadMinus, Alpha1,
        A, D, E, F, Q, S, W, F5, F6, F7
    }

    /// <summary>Returns what the host set for the current frame.</summary>
    public static class Input
    {
        static readonly HashSet<KeyCode> _seguras = new HashSet<KeyCode>(), _desceram = new HashSet<KeyCode>(), _subiram = new HashSet<KeyCode>();
        static readonly bool[] _botoes = new bool[3], _botoesDesceram = new bool[3], _botoesSubiram = new bool[3];
        static readonly Dictionary<string, float> _eixos = new Dictionary<string, float>();

        public static Vector3 mousePosition;

        public static bool GetKey(KeyCode key) { return _seguras.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return _desceram.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return _subiram.Contains(key); }
        public static bool GetMouseButton(int button) { return _botoes[button]; }
        public static bool GetMouseButtonDown(int button) { return _botoesDesceram[button]; }
        public static bool GetMouseButtonUp(int button) { return _botoesSubiram[button]; }
        /// <summary>
        /// An axis the host did not set reads 0 here, whereas Unity throws for an axis not set up
        /// in its input settings.
        /// </summary>
        public static float GetAxis(string axisName) { return _eixos.TryGetValue(axisName, out float v) ? v : 0f; }

        // The host's side.
        public static void Pressionar(KeyCode k) { _seguras.Add(k); _desceram.Add(k); }
        public static void Soltar(KeyCode k) { _seguras.Remove(k); _subiram.Add(k); }
        public static void PressionarMouse(int b) { _botoes[b] = true; _botoesDesceram[b] = true; }
        public static void SoltarMouse(int b) { _botoes[b] = false; _botoesSubiram[b] = true; }
        public static void DefinirEixo(string nome, float valor) { _eixos[nome] = valor; }

        internal static void ProximoQuadro()
        {
            _desceram.Clear();
            _subiram.Clear();
            Array.Clear(_botoesDesceram, 0, 3);
            Array.Clear(_botoesSubiram, 0, 3);
            _eixos.Clear();
        }

        internal static void Limpar()
        {
            ProximoQuadro();
            _seguras.Clear();
            Array.Clear(_botoes, 0, 3);
            mousePosition = Vector3.zero;
        }
    }

    public static class Time
    {
        /// <summary>A fixed step.</summary>
        public static float deltaTime { get { return 0.02f; } }
    }

    public static class Screen
    {
        public static int width = 1366;
        public static int height = 768;
    }

    public static class Application
    {
        public static string dataPath = System.IO.Directory.GetCurrentDirectory();
        public static bool isEditor { get { return false; } }
        public static void Quit() { Cena.Encerrou = true; }
        public static void OpenURL(string url) { Cena.Mensagem("OpenURL " + url); }
    }

    public static class Debug
    {
        public static void Log(object message) { Cena.Mensagem(Convert.ToString(message)); }
        public static void LogError(object message) { Cena.Mensagem("ERROR " + Convert.ToString(message)); }
    }

    public static class Cursor
    {
        public static bool visible = true;
    }
}
