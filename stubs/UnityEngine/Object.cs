// Stand-in for the Unity engine: Object, GameObject, Component, Behaviour, MonoBehaviour.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool _destroyed;
        internal bool _keep;
        string _name = string.Empty;

        public virtual string name { get { return _name; } set { _name = value ?? string.Empty; } }

        static bool Vivo(Object o) { return (object)o != null && !o._destroyed; }

        public static implicit operator bool(Object o) { return Vivo(o); }

        public static bool operator ==(Object a, Object b)
        {
            if ((object)a == null) return !Vivo(b);
            if ((object)b == null) return !Vivo(a);
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public override bool Equals(object o) { return o is Object ob ? this == ob : (o == null && !Vivo(this)); }
        public override int GetHashCode() { return base.GetHashCode(); }
        /// <summary>
        /// Only the name is returned; Unity's Object.ToString also appends the type name in
        /// parentheses.
        /// </summary>
        public override string ToString() { return name; }

        public static void Destroy(Object o)
        {
            if (Vivo(o)) Cena.destruir.Add(o);
        }

        public static void DontDestroyOnLoad(Object o)
        {
            GameObject g = o is Component c ? c.gameObject : o as GameObject;
            if (g) g.transform.root.gameObject._keep = true;
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Clonar(original, null);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            Object o = Clonar(original, null);
            Transform t = o is Component c ? c.transform : ((GameObject)o).transform;
            t.position = position;
            t.rotation = rotation;
            return (T)o;
        }

        static Object Clonar(Object original, Transform parent)
        {
            GameObject src = original is Component c ? c.gameObject : (GameObject)original;
            var mapa = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject copia = CopiaArvore(src, mapa);
            copia.name = src.name + "(Clone)";
            foreach (var par in mapa.ToList())
                if (par.Value is Component nc && !(nc is Transform)) Remapear(nc, mapa);
            copia.transform.localPosition = src.transform.position;
            copia.transform.localRotation = src.transform.rotation;
            foreach (var comp in copia.GetComponentsInChildren<MonoBehaviour>(true))
                comp.Acordar();
            return original is Component oc ? (Object)mapa[oc] : copia;
        }

        static GameObject CopiaArvore(GameObject src, Dictionary<object, object> mapa)
        {
            GameObject g = new GameObject(src.name);
            g.tag = src.tag;
            g.layer = src.layer;
            g._ativo = src._ativo;
            mapa[src] = g;
            mapa[src.transform] = g.transform;
            g.transform.localPosition = src.transform.localPosition;
            g.transform.localRotation = src.transform.localRotation;
            g.transform.localScale = src.transform.localScale;
            foreach (Component comp in src._componentes)
            {
                if (comp is Transform) continue;
                // A shallow copy: every instance field is copied, including fields Unity does not
                // serialize and would leave at their initial values. Collections stay shared with
                // the original unless Remapear swaps the reference, whereas Unity's Instantiate
                // gives the clone its own copies of serialized lists and arrays.
                Component nc = (Component)comp.MemberwiseClone();
                nc._destroyed = false;
                nc._go = g;
                nc._acordado = nc._iniciado = false;
                g._componentes.Add(nc);
                mapa[comp] = nc;
            }
            foreach (Transform filho in src.transform._filhos.ToList())
                CopiaArvore(filho.gameObject, mapa).transform.SetParent(g.transform, false);
            return g;
        }

        static void Remapear(Component c, Dictionary<object, object> mapa)
        {
            for (Type t = c.GetType(); t != null && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object v = f.GetValue(c);
                    if (v != null && mapa.TryGetValue(v, out object novo)) f.SetValue(c, novo);
                }
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> _componentes = new List<Component>();
        internal bool _ativo = true;
        readonly Transform _transform;

        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            _transform = new Transform();
            _transform._go = this;
            _componentes.Add(_transform);
            Cena.objetos.Add(this);
        }

        public Transform transform { get { return _transform; } }
        public GameObject gameObject { get { return this; } }
        public bool activeInHierarchy { get { return _ativo && (_transform.parent == null || _transform.parent.gameObject.activeInHierarchy); } }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            c._go = this;
            _componentes.Add(c);
            if (c is MonoBehaviour mb) mb.Acordar();
            return c;
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component GetComponent(Type type) { return _componentes.FirstOrDefault(c => !c._destroyed && type.IsInstanceOfType(c)); }
        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var r = new List<T>();
            Coleta(this, includeInactive, r);
            return r.ToArray();
        }

        static void Coleta<T>(GameObject g, bool inativos, List<T> r)
        {
            if (!inativos && !g._ativo) return;
            foreach (Component c in g._componentes) if (!c._destroyed && c is T t) r.Add(t);
            foreach (Transform f in g._transform._filhos) Coleta(f.gameObject, inativos, r);
        }


        /// <summary>The first active live object with that name, or with the path "a/b/c" ("/a/b" from a root).</summary>
        public static GameObject Find(string name)
        {
            bool raiz = name.StartsWith("/");
            string[] partes = name.TrimStart('/').Split('/');
            foreach (GameObject g in Cena.objetos)
            {
                if (g._destroyed || !g.activeInHierarchy || g.name != partes[0] || raiz && g._transform.parent != null) continue;
                if (partes.Length == 1) return g;
                Transform t = g._transform.Find(string.Join("/", partes.Skip(1)));
                if (t && t.gameObject.activeInHierarchy) return t.gameObject;
            }
            return null;
        }
    }

    public class Component : Object
    {
        internal GameObject _go;
        internal bool _acordado, _iniciado;

        public GameObject gameObject { get { return _go; } }
        public Transform transform { get { return _go.transform; } }
        public string tag { get { return _go.tag; } set { _go.tag = value; } }
        public override string name { get { return _go.name; } set { _go.name = value; } }

        public T GetComponent<T>() { return _go.GetComponent<T>(); }
        public Component GetComponent(Type type) { return _go.GetComponent(type); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return _go.GetComponentsInChildren<T>(includeInactive); }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        static readonly Dictionary<(Type, string), MethodInfo> _metodos = new Dictionary<(Type, string), MethodInfo>();

        internal void Acordar()
        {
            if (_acordado || !_go.activeInHierarchy) return;
            _acordado = true;
            Chamar("Awake");
        }

        /// <summary>Calls Awake, Start, Update, OnGUI... by name, as Unity does.</summary>
        internal void Chamar(string metodo)
        {
            var chave = (GetType(), metodo);
            if (!_metodos.TryGetValue(chave, out MethodInfo m))
            {
                for (Type t = GetType(); m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    m = t.GetMethod(metodo, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                _metodos[chave] = m;
            }
            // Like Unity, an exception in a script is logged and the frame goes on.
            try { m?.Invoke(this, null); }
            catch (TargetInvocationException e) { Debug.LogError(e.InnerException.ToString()); }
        }
    }
}
