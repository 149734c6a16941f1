// Stand-in for the Unity engine: the loaded objects, the frame loop and scene loading, driven by the
// host program (example/Player or the tests) in place of the Unity player.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>The host's side of the stand-in: it runs frames and sets what the player does.</summary>
    public static class Cena
    {
        internal static readonly List<GameObject> objetos = new List<GameObject>();
        internal static readonly List<Object> destruir = new List<Object>();
        internal static string cenaPendente;
        internal static string cenaAtiva = string.Empty;

        /// <summary>Set by Application.Quit.</summary>
        public static bool Encerrou { get; internal set; }

        /// <summary>Messages of the engine (Debug.Log, Application.OpenURL) since the host last read them.</summary>
        public static readonly List<string> Mensagens = new List<string>();

        /// <summary>Drops every object, kept or not, and the host's input: a fresh start.</summary>
        public static void Reiniciar()
        {
            foreach (GameObject g in objetos.ToList()) Apagar(g);
            objetos.Clear();
            destruir.Clear();
            cenaPendente = null;
            cenaAtiva = string.Empty;
            Encerrou = false;
            Mensagens.Clear();
            Input.Limpar();
            GUI.Reiniciar();
        }

        public static void CarregarAgora(string nome)
        {
            cenaPendente = nome;
            FimDoQuadro();
        }

        /// <summary>One frame: Start of new scripts, Update, OnGUI, then Destroy and LoadScene take effect.</summary>
        public static void RodarQuadro()
        {
            GUI.IniciarQuadro();
            foreach (MonoBehaviour mb in Scripts())
                if (!mb._iniciado) { mb._iniciado = true; mb.Chamar("Start"); }
            foreach (MonoBehaviour mb in Scripts()) mb.Chamar("Update");
            foreach (MonoBehaviour mb in Scripts()) mb.Chamar("OnGUI");
            GUI.FimQuadro();
            FimDoQuadro();
            Input.ProximoQuadro();
        }

        static IEnumerable<MonoBehaviour> Scripts()
        {
            foreach (GameObject g in objetos.ToList())
                if (!g._destroyed && g.activeInHierarchy)
                    foreach (Component c in g._componentes.ToList())
                        if (c is MonoBehaviour mb && mb.enabled && !mb._destroyed && !g._destroyed)
                        {
                            mb.Acordar();
                            yield return mb;
                        }
        }

        static void FimDoQuadro()
        {
            foreach (Object o in destruir.ToList())
            {
                if (o is GameObject g) Apagar(g);
                else if (o is Component c) { c._destroyed = true; c.gameObject._componentes.Remove(c); }
            }
            destruir.Clear();
            if (cenaPendente != null)
            {
                string nome = cenaPendente;
                cenaPendente = null;
                foreach (GameObject g in objetos.ToList())
                    if (!g._destroyed && g.transform.parent == null && !g._keep) Apagar(g);
                cenaAtiva = nome;
                SceneManager.Avisar(new Scene(nome));
            }
        }

        static void Apagar(GameObject g)
        {
            foreach (Transform f in g.transform._filhos.ToList()) Apagar(f.gameObject);
            g._destroyed = true;
            foreach (Component c in g._componentes) c._destroyed = true;
            if (g.transform.parent != null) g.transform.parent._filhos.Remove(g.transform);
            objetos.Remove(g);
        }

        internal static void Mensagem(string texto)
        {
            Mensagens.Add(texto);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        readonly string _nome;
        public Scene(string nome) { _nome = nome; }
        public string name { get { return _nome; } }
    }

    public enum LoadSceneMode { Single = 0, Additive = 1 }

    public static class SceneManager
    {
        /// <summary>Raised after a scene load takes effect; the host builds that scene's objects on it.</summary>
        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static void LoadScene(string sceneName) { Cena.cenaPendente = sceneName; }
        public static Scene GetActiveScene() { return new Scene(Cena.cenaAtiva); }

        internal static void Avisar(Scene s) { sceneLoaded?.Invoke(s, LoadSceneMode.Single); }
    }
}
