// Stand-in for the Unity engine: the immediate-mode GUI. Every control drawn in a frame is recorded;
// buttons and toggles answer the host's click, text fields the host's typing, by control name.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
    public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }
    public enum EventType { KeyDown = 4, KeyUp = 5, Repaint = 7 }

    public class GUIContent
    {
        public string text = string.Empty;
        public Texture image;
        public GUIContent(string text) { this.text = text; }
        public GUIContent(Texture image) { this.image = image; }
        public GUIContent(string text, Texture image) { this.text = text; this.image = image; }
    }

    public class GUIStyle
    {
        public string name = string.Empty;
        public TextAnchor alignment;
        public int fontSize;
        public FontStyle fontStyle;

        float Largura { get { return (fontSize > 0 ? fontSize : 14) * 0.5f; } }
        float Altura { get { return (fontSize > 0 ? fontSize : 14) * 1.3f; } }

        /// <summary>Fixed character and line sizes.</summary>
        public Vector2 CalcSize(GUIContent content)
        {
            string[] linhas = (content.text ?? string.Empty).Split('\n');
            float w = linhas.Max(l => l.Length) * Largura;
            if (content.image) w += content.image.width;
            return new Vector2(w, linhas.Length * Altura);
        }

        public float CalcHeight(GUIContent content, float width)
        {
            // Text is wrapped at a fixed count of characters per line, the width over the
            // character width, so a 70-wide rect at the default size holds 10 a line; Unity
            // measures the font instead.
            int porLinha = Math.Max(1, (int)(width / Largura));
            int linhas = (content.text ?? string.Empty).Split('\n').Sum(l => Math.Max(1, (l.Length + porLinha - 1) / porLinha));
            return linhas * Altura;
        }
    }

    public class GUISkin : Object
    {
        public GUIStyle label = new GUIStyle(), box = new GUIStyle();
        public GUIStyle[] customStyles = new GUIStyle[0];
    }

    public class Event
    {
        /// <summary>
        /// OnGUI runs once a frame here with this Repaint type, or KeyDown when the host pressed a
        /// key, unlike Unity, which also calls OnGUI for Layout and for each input event.
        /// </summary>
        public EventType type = EventType.Repaint;
        public KeyCode keyCode;

        static Event _atual = new Event();
        public static Event current { get { return _atual; } }

        /// <summary>
        /// Modifier prefixes such as # for shift are not read here, as Unity reads them; a string
        /// that no KeyCode member matches, ignoring case, gives KeyCode.None.
        /// </summary>
        public static Event KeyboardEvent(string key)
        {
            KeyCode k;
            if (!Enum.TryParse(key, true, out k)) k = KeyCode.None;
            return new Event { type = EventType.KeyDown, keyCode = k };
        }

        public override bool Equals(object obj)
        {
            Event e = obj as Event;
            return e != null && e.type == type && (type != EventType.KeyDown && type != EventType.KeyUp || e.keyCode == keyCode);
        }

        public override int GetHashCode() { return (int)type ^ (int)keyCode << 8; }

        /// <summary>The host presses a key in the next frame's GUI (e.g. "return").</summary>
        public static void Teclar(string key) { GUI._tecla = KeyboardEvent(key); }
        internal static void Definir(Event e) { _atual = e ?? new Event(); }
    }

    /// <summary>One control drawn in a frame.</summary>
    public class Controle
    {
        public string Tipo, Texto, Imagem, Nome, Estilo;
        public Rect Rect;
        public override string ToString()
        {
            string s = Tipo + " \"" + Texto + "\"";
            if (!string.IsNullOrEmpty(Imagem)) s += " [" + Imagem + "]";
            if (!string.IsNullOrEmpty(Nome)) s += " name=" + Nome;
            if (!string.IsNullOrEmpty(Estilo)) s += " {" + Estilo + "}";
            return s + " " + Rect;
        }
    }

    public static class GUI
    {
        public static GUISkin skin = new GUISkin();
        public static Color color = Color.white;

        static List<Controle> _quadro = new List<Controle>();
        static readonly Stack<(Rect area, Vector2 desloc)> _areas = new Stack<(Rect, Vector2)>();
        static readonly Dictionary<string, string> _digitado = new Dictionary<string, string>();
        static string _proximoNome = string.Empty, _foco = string.Empty;
        static Vector2? _clique;
        internal static Event _tecla;

        /// <summary>What the last whole frame drew, in drawing order.</summary>
        public static IReadOnlyList<Controle> Desenhados { get; private set; } = new List<Controle>();

        /// <summary>The host clicks a point (GUI coordinates) in the next frame.</summary>
        public static void Clicar(Vector2 ponto) { _clique = ponto; }

        /// <summary>The host types text into the field with that control name in the next frame.</summary>
        public static void Digitar(string nome, string texto) { _digitado[nome] = texto; _foco = nome; }

        internal static void Reiniciar()
        {
            _quadro = new List<Controle>();
            Desenhados = _quadro;
            _digitado.Clear();
            _foco = _proximoNome = string.Empty;
            _clique = null;
            _tecla = null;
            skin = new GUISkin();
        }

        internal static void IniciarQuadro()
        {
            _quadro = new List<Controle>();
            _areas.Clear();
            Event.Definir(_tecla);
            _tecla = null;
        }

        internal static void FimQuadro()
        {
            Desenhados = _quadro;
            _clique = null;
            Event.Definir(null);
            _digitado.Clear();
        }

        static Controle Registrar(string tipo, Rect r, string texto, Texture img = null, GUIStyle estilo = null)
        {
            Vector2 d = _areas.Count > 0 ? _areas.Peek().desloc : Vector2.zero;
            var c = new Controle { Tipo = tipo, Rect = new Rect(r.x + d.x, r.y + d.y, r.width, r.height), Texto = texto ?? string.Empty, Imagem = img ? img.name : null, Nome = _proximoNome, Estilo = estilo?.name };
            _proximoNome = string.Empty;
            _quadro.Add(c);
            return c;
        }

        static bool Clicado(Controle c)
        {
            if (_clique == null || !c.Rect.Contains(_clique.Value)) return false;
            if (_areas.Count > 0 && !_areas.Peek().area.Contains(_clique.Value)) return false;
            _cliqueUsado = _clique.Value;
            _clique = null;
            return true;
        }

        public static void Label(Rect position, string text) { Registrar("Label", position, text); }
        public static void Label(Rect position, string text, GUIStyle style) { Registrar("Label", position, text, null, style); }
        public static void Label(Rect position, GUIContent content) { Registrar("Label", position, content.text, content.image); }
        public static void Label(Rect position, GUIContent content, GUIStyle style) { Registrar("Label", position, content.text, content.image, style); }
        public static void Label(Rect position, Texture image) { Registrar("Label", position, null, image); }

        public static void Box(Rect position, string text) { Registrar("Box", position, text); }
        public static void Box(Rect position, string text, GUIStyle style) { Registrar("Box", position, text, null, style); }
        public static void Box(Rect position, GUIContent content, GUIStyle style) { Registrar("Box", position, content.text, content.image, style); }

        public static void DrawTexture(Rect position, Texture image) { Registrar("Texture", position, null, image); }

        public static bool Button(Rect position, string text) { return Clicado(Registrar("Button", position, text)); }
        public static bool Button(Rect position, string text, GUIStyle style) { return Clicado(Registrar("Button", position, text, null, style)); }
        public static bool Button(Rect position, Texture image) { return Clicado(Registrar("Button", position, null, image)); }
        public static bool Button(Rect position, Texture image, GUIStyle style) { return Clicado(Registrar("Button", position, null, image, style)); }
        public static bool Button(Rect position, GUIContent content) { return Clicado(Registrar("Button", position, content.text, content.image)); }
        public static bool Button(Rect position, GUIContent content, GUIStyle style) { return Clicado(Registrar("Button", position, content.text, content.image, style)); }

        public static bool Toggle(Rect position, bool value, string text) { return Clicado(Registrar(value ? "Toggle+" : "Toggle-", position, text)) ? !value : value; }
        public static bool Toggle(Rect position, bool value, string text, GUIStyle style) { return Clicado(Registrar(value ? "Toggle+" : "Toggle-", position, text, null, style)) ? !value : value; }
        public static bool Toggle(Rect position, bool value, GUIContent content, GUIStyle style) { return Clicado(Registrar(value ? "Toggle+" : "Toggle-", position, content.text, content.image, style)) ? !value : value; }

        public static string TextField(Rect position, string text, int maxLength) { return Campo("TextField", position, text, maxLength); }
        /// <summary>
        /// The style is dropped here, so the recorded control has no style name, unlike Unity,
        /// which draws the field with it.
        /// </summary>
        public static string TextField(Rect position, string text, int maxLength, GUIStyle style) { return TextField(position, text, maxLength); }
        public static string TextField(Rect position, string text, GUIStyle style) { return Campo("TextField", position, text, int.MaxValue); }
        public static string PasswordField(Rect position, string password, char maskChar, int maxLength)
        {
            string r = Campo("PasswordField", position, password, maxLength);
            _quadro[_quadro.Count - 1].Texto = new string(maskChar, r.Length);
            return r;
        }

        static string Campo(string tipo, Rect position, string text, int max)
        {
            Controle c = Registrar(tipo, position, text);
            if (Clicado(c) && c.Nome != string.Empty) _foco = c.Nome;
            // Only a named field receives the host's typing here, whereas in Unity a focused field
            // takes keystrokes whatever its name.
            if (c.Nome != string.Empty && _digitado.TryGetValue(c.Nome, out string novo))
            {
                _digitado.Remove(c.Nome);
                text = novo.Length > max ? novo.Substring(0, max) : novo;
                c.Texto = text;
            }
            return text;
        }

        public static void SetNextControlName(string name) { _proximoNome = name ?? string.Empty; }
        public static void FocusControl(string name) { _foco = name ?? string.Empty; }
        public static string GetNameOfFocusedControl() { return _foco; }

        public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect)
        {
            float max = Math.Max(0, viewRect.height - position.height);
            if (max > 0)
            {
                Controle barra = Registrar("Scrollbar", new Rect(position.x + position.width - 15, position.y, 15, position.height), "scroll");
                if (_clique.HasValue && barra.Rect.Contains(_clique.Value))
                    scrollPosition.y = (_clique.Value.y - barra.Rect.y) / barra.Rect.height * viewRect.height - position.height / 2;
                Vector3 m = Input.mousePosition;
                if (position.Contains(new Vector2(m.x, Screen.height - m.y)))
                    scrollPosition.y += Input.GetAxis("Mouse ScrollWheel") * -100f;
                scrollPosition.y = Mathf.Clamp(scrollPosition.y, 0, max);
            }
            else scrollPosition = Vector2.zero;
            Vector2 d = _areas.Count > 0 ? _areas.Peek().desloc : Vector2.zero;
            Rect area = new Rect(position.x + d.x, position.y + d.y, position.width, position.height);
            _areas.Push((area, new Vector2(area.x - viewRect.x - scrollPosition.x, area.y - viewRect.y - scrollPosition.y)));
            return scrollPosition;
        }

        public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect, bool alwaysShowHorizontal, bool alwaysShowVertical)
        {
            // alwaysShowHorizontal and alwaysShowVertical are ignored here, while Unity shows
            // those scrollbars when they are true.
            return BeginScrollView(position, scrollPosition, viewRect);
        }

        public static void EndScrollView() { if (_areas.Count > 0) _areas.Pop(); }

        public static float VerticalScrollbar(Rect position, float value, float size, float topValue, float bottomValue)
        {
            Controle c = Registrar("Scrollbar", position, "scroll");
            if (Clicado(c))
                value = topValue + (_cliqueUsado.y - c.Rect.y) / c.Rect.height * (bottomValue - topValue);
            return Mathf.Clamp(value, Math.Min(topValue, bottomValue - size), Math.Max(topValue, bottomValue - size));
        }

        public static float VerticalScrollbar(Rect position, float value, float size, float topValue, float bottomValue, GUIStyle style)
        {
            // The style is ignored here, unlike Unity.
            return VerticalScrollbar(position, value, size, topValue, bottomValue);
        }

        static Vector2 _cliqueUsado;
    }
}
