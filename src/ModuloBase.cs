/*
 * Defines the behaviour that every bench component shares. GetInstance builds a GameObject from
 * the prefab at the module enum's index and attaches the subclass named at the same index in
 * vetNmClasses. Inicializa then sizes every per-terminal array from the children of the 'bases'
 * child. Voltage moves in two steps that subclasses drive from Replicar: InstanciarTensao copies
 * types from one terminal's input list to another terminal's output list inside the module.
 * ReplicarTensao then pushes those types across each wire into the connected module's input list
 * and calls that module's Replicar in turn. Validar and its helpers turn the collected input types
 * into error entries, while LimpaTensaoManager empties the voltage lists and every error except
 * QUEIMADO.
 */
using System.Collections.Generic;
using System; 
using ICSharpCode.SharpZipLib.Zip;
using UnityEngine;

public class ModuloBase:MonoBehaviour
{
    #region variaveis Modulo

    // Linka com a instancia unica global
    public static ModuloBase g_modulo;
    // variável estática que será responsável por recuperar todos os módulos existentes
    // em cena
    // declarada static e public, justamente para facilitar acesso
    public static List<ModuloBase> g_VetModulos;

    /// <summary>
    /// Validar fills this with each module whose error list holds QUEIMADO, at most once per
    /// module; RemoverTudo takes the module out again.
    /// </summary>
    public static List<ModuloBase> g_moduloQueimado = new List<ModuloBase>();

    /// <summary>
    /// Static, so one flag is shared by all modules; Dispara sets it to true when any module trips.
    /// </summary>
    public static bool g_caiuModuloProtecao = false;

    public GameObject obj3D;
    public bool preDefinida = false;

    /// <summary>
    /// True while this trigger overlaps a collider tagged 'Modulo' or 'Bancada'; OnTriggerStay sets
    /// it and OnTriggerExit clears it.
    /// </summary>
    public bool colidiuBloqueia;

    /// <summary>
    /// Subclasses' Replicar read this to choose which terminal pairs to join; clicks, Dispara or a
    /// subclass's Validar change it.
    /// </summary>
    public bool taLigado = false;
    public bool proteger = false;
    /// <summary>
    /// The contactor's Replicar sets this when its coil terminals carry two different types that
    /// the burn test in its Validar also checks.
    /// </summary>
    public bool vaiQueimar = false;
    public bool taEmCurto = false;

    // VetFios conectado ao modulo
    // Posição do vetor é o local físico no módulo
    public List<Fio>[] vetFios;

    public int qtdFiosConectados = 0;
    public int posQuadro = 0;

    /// <summary>
    /// Next automatic id; Inicializa takes it and increments it only when given a negative id, so
    /// explicit ids do not advance it.
    /// </summary>
    public static int PROX_ID = 0;
    private int _id;

    /// <summary>
    /// Starts as a list holding NADA; Validar and its helpers add and remove entries such as
    /// DESENERGIZADO and QUEIMADO.
    /// </summary>
    protected List<ErroEnum> _erro;

    // Torna Public apenas por facilitar consulta, nunca setado fora da classe, apenas private e protected
    protected ModuloEnum _modulo;
    /// <summary>
    /// Inicializa puts every terminal index from 0 to n−1 into both lists, so every terminal counts
    /// as both an input and an output.
    /// </summary>
    protected List<int> _vetIdBornesEntrada;
    protected List<int> _vetIdBornesSaida;
    // Identificação dos bornes do módulo

    public string[] vetNomeBornes;

    public bool pegouTensaoEntrada;

    /// <summary>
    /// One list per terminal, indexed like vetFios. Input holds types that arrived over wires, and
    /// output holds types this module passes on through a joined pair. InstanciarTensao writes
    /// output, and ReplicarTensao reads both lists.
    /// </summary>
    protected List<TensaoManager>[] _vetTensaoBornesEntrada;
    protected List<TensaoManager>[] _vetTensaoBornesSaida;

    /// <summary>
    /// Cached by Inicializa; UpdateChildren refreshes them after the child hierarchy changes.
    /// </summary>
    protected Collider[] _vetChildColliders;
    protected Renderer[] _vetChildRenderers;

    protected float _valCorrenteSuportada = 0;
    protected float _valCorrenteNominal = 0;
    protected float _valPotencia = 0;
    protected float _valTensaoTotal = 0;
    protected float _valResistencia = 0;

    /// <summary>
    /// Descriptions in the same order as vetNmClasses; each array has 22 entries, one per module
    /// kind.
    /// </summary>
    public static string[] vetDescrModulos = { "Cable", "Fuente de alimentación", "Motor de Inducción Monofásico 0,25cv 4 Polos 110/220V 60Hz",
        "Motor de Inducción Trifásico 1cv 4 Polos 220/380V 60Hz", "Motor Trifásico 1cv 4 Polos 220/380/440/760V 60Hz", "Motor Trifásico Dahlander 1,15/0,7cv 4/8 POLOS 220V 60Hz",
        "Autotransformador de Arranque",
        "Disjuntor Tripolar","Disjuntor Motor","Disjuntor Monopolar",
        "Relé Térmico","Contador Tripolar","Contador Tripolar Temporizador de Retardo", "Inversor Frecuencia", "Relé Falla de Fase", "Temporizador Estrella/Triângulo",
    "Temporizador de Retardo", "Boton de Emergancia", "Señalizadores y Botones", "Temporizador Off Delay", "Fin de Curso", "Sensor Inductivo" };

    /// <summary>
    /// GetInstance indexes this by the ModuloEnum value, so the order must match the enum and
    /// Win.g_res.vetModels, or the wrong component goes onto the prefab.
    /// </summary>
    private static string[] vetNmClasses =
    {
        "Fio","ModuloAlimentacao","ModuloMotorMonofasico","ModuloMotorTrifasico6","ModuloMotorTrifasico12","ModuloMotorDahlander",
        "ModuloAutoTransformador",
        "ModuloDisjuntorTripolar","ModuloDisjuntorMotor","ModuloDisjuntorMonopolar","ModuloReleTermico","ModuloContator","ModuloContatorTemporizador", "ModuloInversorFrequencia", "ModuloReleFaltaFase", "ModuloTemporizadorEstrelaTriangulo",
        "ModuloTemporizadorOnDelay", "ModuloBotaoEmergencia","ModuloSinaleirosBotoes","ModuloTemporizadorOffDelay","ModuloFimCurso","ModuloSensorIndutivo"
    };

    #endregion

    #region Propriedades

    public List<ErroEnum> Erro
    {
        get { return _erro; }
    }

    public ModuloEnum Modulo
    {
        get { return _modulo; }
    }

    public int Id
    {
        get { return _id; }
    }

    public List<int> VetIdBornesEntrada
    {
        get { return _vetIdBornesEntrada; }
    }

    public List<int> VetIdBornesSaida
    {
        get { return _vetIdBornesSaida; }
    }

    public List<TensaoManager>[] VetTensaoBornesEntrada
    {
        get { return _vetTensaoBornesEntrada; }
    }

    public List<TensaoManager>[] VetTensaoBornesSaida
    {
        get { return _vetTensaoBornesSaida; }
    }

    public Collider[] VetChildColliders
    {
        get { return _vetChildColliders; }
    }

    public Renderer[] VetChildRenderers
    {
        get { return _vetChildRenderers; }
    }

    public float ValCorrenteNominal
    {
        get { return _valCorrenteNominal; }
    }

    public float ValPotencia
    {
        get { return _valPotencia; }
    }

    public float ValTensaoTotal
    {
        get { return _valTensaoTotal; }
    }

    public float ValResistencia
    {
        get { return _valResistencia; }
    }

    #endregion

    #region Inicializa

    public virtual void Start()
    {
        // When the module is made through GetInstance, Unity runs Start after Inicializa has
        // already run, so _id is set and id 7 gives the name 'obj7'.
        this.name = "obj" + _id.ToString();
    }

    public virtual void Update()
    {

    }

    public virtual void MouseOver3D()
    {

    }

    /// <summary>
    /// The prefab and the class both come from the same index, (int)modulo. A wire gets a bare new
    /// GameObject, while any other module is cloned at pos with the prefab's own rotation. A prefab
    /// tagged neither 'Fio' nor 'Modulo' logs an error and returns null, and a negative id lets
    /// Inicializa assign the next PROX_ID.
    /// </summary>
    public static ModuloBase GetInstance(int id, ModuloEnum modulo, bool preDefinida,
        List<float> parametrosEspecificos = null, Vector3 pos = new Vector3())
    {
        GameObject objInstantiated;
        GameObject objPrefab = Win.g_res.vetModels[(int)modulo];

        if (objPrefab.tag == "Fio")
        {
            objInstantiated = new GameObject();
        }
        else if (objPrefab.tag == "Modulo")
        {
            objInstantiated = Instantiate(objPrefab, pos, objPrefab.transform.rotation);
        }
        else
        {
            Debug.LogError("Não foi setada tag 'Modulo' no prefab.");
            return null;
        }

        // Type.GetType with a bare class name searches only the calling assembly and the core
        // library, so these subclasses must be found there without a namespace.
        ModuloBase newModulo = objInstantiated.AddComponent(Type.GetType(vetNmClasses[(int)modulo])) as ModuloBase;
        newModulo.Inicializa(id, modulo, preDefinida, parametrosEspecificos);
        return newModulo;
    }

    /// <summary>
    /// Subclasses call this first and then set their terminal names and values, so every
    /// per-terminal array already has its size when they run.
    /// </summary>
    protected virtual void Inicializa(int id, ModuloEnum categoria, bool preDefinida, List<float> parametrosEspecificos)
    {
        if (id < 0)
        {
            // Post-increment: with PROX_ID at 4 this module gets 4 and the next automatic id is 5.
            _id = ModuloBase.PROX_ID++;
        }
        else
        {
            _id = id;
        }

        _modulo = categoria;
        this.preDefinida = preDefinida;

        // Contamos os bornes do módulo
        int qtdBornes = 0;
        // Each grandchild under a child named 'bases' counts as one terminal. Several 'bases'
        // children add up, and a module with none gets zero terminals and empty arrays.
        foreach (Transform t in transform) if (t.name == "bases")
                foreach (Transform gp in t) if (gp)
                    {
                        qtdBornes++;
                    }

        taLigado = false;
        pegouTensaoEntrada = false;
        qtdFiosConectados = 0;

        _vetIdBornesEntrada = new List<int>();
        _vetIdBornesSaida = new List<int>();

        _vetTensaoBornesEntrada = new List<TensaoManager>[qtdBornes];
        _vetTensaoBornesSaida = new List<TensaoManager>[qtdBornes];

        vetFios = new List<Fio>[qtdBornes];

        vetNomeBornes = new string[qtdBornes];
        
        // Every slot gets its own empty list, so later code can Add, Clear and read Count without
        // null checks.
        for (int i = 0; i < qtdBornes; i++)
        {
            _vetTensaoBornesEntrada[i] = new List<TensaoManager>();
            _vetTensaoBornesSaida[i] = new List<TensaoManager>();
            vetFios[i] = new List<Fio>();

            _vetIdBornesEntrada.Add(i);
            _vetIdBornesSaida.Add(i);

            vetNomeBornes[i] = string.Empty;
        }

        _vetChildColliders = this.gameObject.GetComponentsInChildren<Collider>();
        _vetChildRenderers = this.gameObject.GetComponentsInChildren<Renderer>();

        _erro = new List<ErroEnum>();
        // Erro starts with NADA, and later errors are added next to it; LimpaTensaoManager drops
        // it.
        _erro.Add(ErroEnum.NADA);
    }

    #endregion

    /// <summary>
    /// Comparison for List.Sort that orders modules by ascending Id.
    /// </summary>
    public static int CompareId(ModuloBase modulo1, ModuloBase modulo2)
    {
		return modulo1.Id.CompareTo (modulo2.Id);
    }

    public void UpdateChildren()
    {
        _vetChildColliders = this.gameObject.GetComponentsInChildren<Collider>();
        _vetChildRenderers = this.gameObject.GetComponentsInChildren<Renderer>();
    }

    public void Destroy()
    {
        // Unity destroys the GameObject at the end of the current frame, not at once.
        Destroy(this.gameObject);
    }

    /// <summary>
    /// Default for modules without extra parameters: returns null.
    /// </summary>
    public virtual List<float> GetParametrosEspecificos()
    {
        return null;
    }

    public virtual int PosInstalar()
    {
        return 0; // 0 horizontal, 1 vertical
    }

    protected virtual void AtualizaObj()
    {

    }

    #region Replicar

    /// <summary>
    /// Forwards voltage from one terminal over every wire attached to it. For each wire it picks
    /// the receiving module and terminal, then adds each type from this terminal's output and input
    /// lists that the receiving input list lacks. If anything was added, it runs the receiver's
    /// Replicar.
    /// </summary>
    protected void ReplicarTensao(int borneSaida)
    {

        TensaoManager t = null;

        // A terminal with no wires forwards nothing.
        for (int iFio = 0; iFio < vetFios[borneSaida].Count; iFio++)
        {
            Fio f = vetFios[borneSaida][iFio];

            for (int iMod = 0; iMod < f.vetModulo.Count; iMod++)
            {
                ModuloBase modRecebeTensao = null;
                int borneEntrada = -1;
                bool precisaReplicar = false;

                // True unless both ends are this module; a wire joining two terminals of this same
                // module takes the else branch.
                if (f.vetModulo[0] != this || f.vetModulo[1] != this)       // Se um dos modulos não for igual ao atual
                {
                    // Pega Modulo que será afetado e o Id do borne conectado
                    modRecebeTensao = f.vetModulo[f.vetModulo[0] != this ? 0 : 1];
                    // Takes the end that is not this module: for a wire [this, B] with VetIdBornes
                    // [2, 5], B receives on terminal 5.
                    borneEntrada = f.VetIdBornes[f.vetModulo[0] != this ? 0 : 1];
                }
                else
                {
                    modRecebeTensao = this;
                    // Same-module wire: with VetIdBornes [2, 6] and borneSaida 2, the voltage
                    // lands on terminal 6 of this module.
                    borneEntrada = f.VetIdBornes[f.VetIdBornes[0] != borneSaida ? 0 : 1];
                }

                // A null end logs an error, and that wire is skipped.
                if (modRecebeTensao != null && borneEntrada != -1)
                {
                    // Procura Tensão da saida para replicar na entrada
                    for (int iTpTensao = 0; iTpTensao < VetTensaoBornesSaida[borneSaida].Count; iTpTensao++)
                    {
                        // Duplicates are matched by TpTensao only, so a type already on the
                        // receiving terminal is skipped even if it came from another source.
                        t = VetTensaoBornesSaida[borneSaida][iTpTensao];

                        int iTpTensaoEntrada = 0;
                        for (; iTpTensaoEntrada < modRecebeTensao.VetTensaoBornesEntrada[borneEntrada].Count; iTpTensaoEntrada++)
                        {
                            // Verifica se já tem TpTensao pra não replicar igual
                            if (modRecebeTensao.VetTensaoBornesEntrada[borneEntrada][iTpTensaoEntrada].TpTensao == t.TpTensao)
                            {
                                break;
                            }
                        }

                        if (iTpTensaoEntrada == modRecebeTensao.VetTensaoBornesEntrada[borneEntrada].Count)       // Não tinha tensao, replica
                        {
                            precisaReplicar = true;
                            modRecebeTensao.VetTensaoBornesEntrada[borneEntrada].Add(new TensaoManager(t, this));  // Tira referência
                        }
                    }

                    // Procura Tensao da entrada para replicar na saida
                    for (int iTpTensao = 0; iTpTensao < VetTensaoBornesEntrada[borneSaida].Count; iTpTensao++)
                    {
                        // The input list of the same terminal is forwarded too, so a voltage that
                        // reached this terminal over one wire also goes out on the other wires
                        // attached to it.
                        t = VetTensaoBornesEntrada[borneSaida][iTpTensao];

                        int iTpTensaoEntrada = 0;
                        for (; iTpTensaoEntrada < modRecebeTensao.VetTensaoBornesEntrada[borneEntrada].Count; iTpTensaoEntrada++)
                        {
                            // Verifica se já tem TpTensao pra não replicar igual
                            if (modRecebeTensao.VetTensaoBornesEntrada[borneEntrada][iTpTensaoEntrada].TpTensao == t.TpTensao)
                            {
                                break;
                            }
                        }

                        if (iTpTensaoEntrada == modRecebeTensao.VetTensaoBornesEntrada[borneEntrada].Count)       // Não tinha tensao, replica
                        {
                            precisaReplicar = true;
                            modRecebeTensao.VetTensaoBornesEntrada[borneEntrada].Add(new TensaoManager(t, this));  // Tira referência
                        }
                    }

                    // Recursion: the receiver may push back into this module. It stops because a
                    // type is added only when absent, so each list grows only until it holds each
                    // type once; when R goes to B and B sends R back, R is found and no further
                    // call is made.
                    if (precisaReplicar) modRecebeTensao.Replicar();
                }
                else
                {
                    Debug.LogError("Modulo e/ou Id Inválido(s)");
                }
            }
        }
    }

    /// <summary>
    /// Models a joined pair of terminals. Each type on borne1's input goes onto borne2's output
    /// unless already there, and with bidir the reverse as well. With input[0] = [R] and input[1] =
    /// [S], InstanciarTensao(0, 1) leaves output[1] = [R] and output[0] = [S] for ReplicarTensao to
    /// carry over the wires.
    /// </summary>
    protected void InstanciarTensao(int borne1, int borne2, bool bidir = true)
    {
        int iTpTensao = 0;
        int iTpTensaoSaida = 0;

        // Verifica Bornes de Entrada do borne1 para propagar no borne 2
        for (iTpTensao = 0; iTpTensao < _vetTensaoBornesEntrada[borne1].Count; iTpTensao++)
        {
            TensaoManager t = _vetTensaoBornesEntrada[borne1][iTpTensao];

            for (iTpTensaoSaida = 0; iTpTensaoSaida < _vetTensaoBornesSaida[borne2].Count; iTpTensaoSaida++)
            {
                if (_vetTensaoBornesSaida[borne2][iTpTensaoSaida].TpTensao == t.TpTensao)
                {
                    break;
                }
            }

            if (iTpTensaoSaida == (_vetTensaoBornesSaida[borne2]).Count)
            {
                (_vetTensaoBornesSaida[borne2]).Add(new TensaoManager(t, this));
            }
        }

        // Verifica bornes de Entrada do borne 2 para propagar no borne 1, pra corrigir quando começa ligar pelo borne 2
        if (bidir)
        {
            for (iTpTensao = 0; iTpTensao < _vetTensaoBornesEntrada[borne2].Count; iTpTensao++)
            {
                TensaoManager t = _vetTensaoBornesEntrada[borne2][iTpTensao];

                for (iTpTensaoSaida = 0; iTpTensaoSaida < _vetTensaoBornesSaida[borne1].Count; iTpTensaoSaida++)
                {
                    if (_vetTensaoBornesSaida[borne1][iTpTensaoSaida].TpTensao == t.TpTensao)
                    {
                        break;
                    }
                }

                if (iTpTensaoSaida == (_vetTensaoBornesSaida[borne1]).Count)
                {
                    (_vetTensaoBornesSaida[borne1]).Add(new TensaoManager(t, this));
                }
            }
        }
    }

    /// <summary>
    /// Detaches every wire on every terminal from this module's list and from the global
    /// Fio.g_vetFio, calling RemoveFio on each. It then removes the module from both static lists
    /// and destroys its GameObject.
    /// </summary>
    public void RemoverTudo()
    {
        for (int i = 0; i < vetFios.Length; i++)
        {
            // Removing inside the indexed loop shifts later wires down, so one pass skips some
            // (with two wires only the first goes); the while repeats passes until the list is
            // empty.
            while (vetFios[i].Count > 0)
            {
                for (int j = 0; j < vetFios[i].Count; j++)
                {
                    Fio f = vetFios[i][j];
                    vetFios[i].Remove(f);
                    Fio.g_vetFio.Remove(f);
                    f.RemoveFio();
                }
            }
        }

        ModuloBase.g_VetModulos.Remove(this);
        ModuloBase.g_moduloQueimado.Remove(this);

        Destroy();
    }

    public virtual void VerificaProtege()
    {

    }

    /// <summary>A protection opens its contacts and the bench shows the protection notice.</summary>
    protected void Dispara()
    {
        taLigado = false;
        g_caiuModuloProtecao = true;
    }

    /// <summary>A click on that part in execution mode switches the module over and revalidates.</summary>
    protected void AlternaAoClicar(GameObject parte, SomEnum som)
    {
        // All three must hold in the same frame: execution mode, a left-button press in this
        // frame, and a ray hit on exactly the part's transform.
        if (LevelMain.g_modo == ModosEnum.EXECUCAO && Input.GetMouseButtonDown(0) && LevelMain.g_mouseHitTransform == parte.transform)
        {
            taLigado = !taLigado;
            Camera.main.GetComponent<AudioSource>().PlayOneShot(Win.g_res.vetSons[(int)som]);
            Win.g_res.levelMain.validaManager.Validar();
        }
    }

    #endregion

    #region Validar

    // Função que retorna fases existentes nesse borne para conexão atraves de Fios ou Módulos
    // Obs: Só retorna fases de entrada dos dois bornes informados
    protected List<TpTensaoEnum> VerificaFasesNoBorne(int borne1, int borne2)
    {
        // Collects only R, S, T, N, POSITIVO and NEGATIVO, each once, in the order first met in
        // borne1 and then borne2; borne1 [S, R, S] with borne2 [N, R] gives [S, R, N].
        List<TpTensaoEnum> aux = new List<TpTensaoEnum>();

        for (int iTpTensao = 0; iTpTensao < _vetTensaoBornesEntrada[borne1].Count; iTpTensao++)
        {
            if (!aux.Contains(TpTensaoEnum.R) && _vetTensaoBornesEntrada[borne1][iTpTensao].TpTensao == TpTensaoEnum.R)
            {
                aux.Add(TpTensaoEnum.R);
            }

            if (!aux.Contains(TpTensaoEnum.S) && _vetTensaoBornesEntrada[borne1][iTpTensao].TpTensao == TpTensaoEnum.S)
            {
                aux.Add(TpTensaoEnum.S);
            }

            if (!aux.Contains(TpTensaoEnum.T) && _vetTensaoBornesEntrada[borne1][iTpTensao].TpTensao == TpTensaoEnum.T)
            {
                aux.Add(TpTensaoEnum.T);
            }

            if (!aux.Contains(TpTensaoEnum.N) && _vetTensaoBornesEntrada[borne1][iTpTensao].TpTensao == TpTensaoEnum.N)
            {
                aux.Add(TpTensaoEnum.N);
            }

            if (!aux.Contains(TpTensaoEnum.POSITIVO) && _vetTensaoBornesEntrada[borne1][iTpTensao].TpTensao == TpTensaoEnum.POSITIVO)
            {
                aux.Add(TpTensaoEnum.POSITIVO);
            }

            if (!aux.Contains(TpTensaoEnum.NEGATIVO) && _vetTensaoBornesEntrada[borne1][iTpTensao].TpTensao == TpTensaoEnum.NEGATIVO)
            {
                aux.Add(TpTensaoEnum.NEGATIVO);
            }
        }

        for (int iTpTensao = 0; iTpTensao < _vetTensaoBornesEntrada[borne2].Count; iTpTensao++)
        {
            if (!aux.Contains(TpTensaoEnum.R) && _vetTensaoBornesEntrada[borne2][iTpTensao].TpTensao == TpTensaoEnum.R)
            {
                aux.Add(TpTensaoEnum.R);
            }

            if (!aux.Contains(TpTensaoEnum.S) && _vetTensaoBornesEntrada[borne2][iTpTensao].TpTensao == TpTensaoEnum.S)
            {
                aux.Add(TpTensaoEnum.S);
            }

            if (!aux.Contains(TpTensaoEnum.T) && _vetTensaoBornesEntrada[borne2][iTpTensao].TpTensao == TpTensaoEnum.T)
            {
                aux.Add(TpTensaoEnum.T);
            }

            if (!aux.Contains(TpTensaoEnum.N) && _vetTensaoBornesEntrada[borne2][iTpTensao].TpTensao == TpTensaoEnum.N)
            {
                aux.Add(TpTensaoEnum.N);
            }

            if (!aux.Contains(TpTensaoEnum.POSITIVO) && _vetTensaoBornesEntrada[borne2][iTpTensao].TpTensao == TpTensaoEnum.POSITIVO)
            {
                aux.Add(TpTensaoEnum.POSITIVO);
            }

            if (!aux.Contains(TpTensaoEnum.NEGATIVO) && _vetTensaoBornesEntrada[borne2][iTpTensao].TpTensao == TpTensaoEnum.NEGATIVO)
            {
                aux.Add(TpTensaoEnum.NEGATIVO);
            }
        }

        return aux;
    }

    /// <summary>
    /// Every non-null TensaoManager on the listed terminals, in both output and input lists, gets
    /// this module added to VetModulosResistencia once; entries already naming this module are
    /// skipped.
    /// </summary>
    protected void AddModulosResistenciasTensaoManager(int[] ids)
    {
        // Pegar todas as tensoes de bornes de saida e colocar a resistência, assim o outro modulo também saberá se esta em curto
        for (int i = 0; i < ids.Length; i++)
        {
            int j = 0;
            for (; j < _vetTensaoBornesSaida[ids[i]].Count; j++)
            {
                if (_vetTensaoBornesSaida[ids[i]][j] != null)
                {
                    int k = 0;
                    for (; k < _vetTensaoBornesSaida[ids[i]][j].VetModulosResistencia.Count; k++)
                    {
                        if (_vetTensaoBornesSaida[ids[i]][j].VetModulosResistencia[k] == this)
                        {
                            break;
                        }
                    }

                    if (k == _vetTensaoBornesSaida[ids[i]][j].VetModulosResistencia.Count)
                    {
                        _vetTensaoBornesSaida[ids[i]][j].AddVetModuloResistencia(this);
                    }
                }
            }

            j = 0;
            for (; j < _vetTensaoBornesEntrada[ids[i]].Count; j++)
            {
                if (_vetTensaoBornesEntrada[ids[i]][j] != null)
                {
                    int k = 0;
                    for (; k < _vetTensaoBornesEntrada[ids[i]][j].VetModulosResistencia.Count; k++)
                    {
                        if (_vetTensaoBornesEntrada[ids[i]][j].VetModulosResistencia[k] == this)
                        {
                            break;
                        }
                    }

                    if (k == _vetTensaoBornesEntrada[ids[i]][j].VetModulosResistencia.Count)
                    {
                        _vetTensaoBornesEntrada[ids[i]][j].AddVetModuloResistencia(this);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Empties every terminal's input and output lists, then rebuilds the error list with only
    /// QUEIMADO. A burned module stays burned, while NADA and every other entry are dropped, so the
    /// list can end up empty.
    /// </summary>
    public void LimpaTensaoManager()
    {
        int i = 0;
        for (i = 0; i < _vetTensaoBornesEntrada.Length; i++)
        {
            _vetTensaoBornesEntrada[i].Clear();
        }

        for (i = 0; i < _vetTensaoBornesSaida.Length; i++)
        {
            _vetTensaoBornesSaida[i].Clear();
        }

        // Read before Clear, which would otherwise lose it.
        bool queimado = _erro.Contains(ErroEnum.QUEIMADO);

        _erro.Clear();

        if (queimado) _erro.Add(ErroEnum.QUEIMADO);
    }

    /// <summary>A click on a timer's dial steps its time by 5 s, from 5 to 30 s and round again.</summary>
    protected static float AjustaTempo(GameObject ajuste, float tempo)
    {
        if (Input.GetMouseButtonDown(0) && LevelMain.g_mouseHitTransform == ajuste.transform)
            return tempo >= 30 ? 5 : tempo + 5;
        return tempo;
    }

    /// <summary>True when a voltage of that type reaches the terminal.</summary>
    protected bool TemTensao(int borne, TpTensaoEnum tp)
    {
        // Only the input list is searched; types a joined pair put on the output do not count.
        return _vetTensaoBornesEntrada[borne].Exists(t => t.TpTensao == tp);
    }

    /// <summary>+ on one terminal and − on the other: the 24 V control voltage across them.</summary>
    protected bool TemTensaoControle(int borne1, int borne2)
    {
        // Either order counts: POSITIVO on borne1 and NEGATIVO on borne2, or the reverse.
        return TemTensao(borne1, TpTensaoEnum.POSITIVO) && TemTensao(borne2, TpTensaoEnum.NEGATIVO) ||
            TemTensao(borne1, TpTensaoEnum.NEGATIVO) && TemTensao(borne2, TpTensaoEnum.POSITIVO);
    }

    /// <summary>DESENERGIZADO unless one of the supply's potentials reaches one of the module's terminals.</summary>
    protected void ValidaEnergizado()
    {
        bool energizado = false;
        for (int i = 0; i < _vetTensaoBornesEntrada.Length; i++)
            energizado |= _vetTensaoBornesEntrada[i].Exists(t => t.TpTensao <= TpTensaoEnum.POSITIVO);
        // Remove does nothing when the entry is absent, and the Contains check keeps DESENERGIZADO
        // from being added twice.
        if (energizado)
            _erro.Remove(ErroEnum.DESENERGIZADO);
        else if (!_erro.Contains(ErroEnum.DESENERGIZADO))
            _erro.Add(ErroEnum.DESENERGIZADO);
    }

    /// <summary>What decides the module's outputs besides its contacts and errors; the settling compares it too.</summary>
    public virtual string EstadoSaidas
    {
        get { return string.Empty; }
    }

    public virtual void Validar()
    {
        // Subclasses call this after setting their own errors, so the QUEIMADO check sees them.
        if (Erro.Contains(ErroEnum.QUEIMADO))
        {
            if (!ModuloBase.g_moduloQueimado.Contains(this))
                ModuloBase.g_moduloQueimado.Add(this);
        }
    }

    #endregion

    /// <summary>
    /// The base does nothing, so a module without an override neither joins terminals nor forwards
    /// voltage.
    /// </summary>
    public virtual void Replicar()
    {

    }

    public virtual void OnTriggerStay(Collider other)
    {
        // Only 'Modulo' and 'Bancada' tags matter; wires and other colliders leave the flag
        // unchanged.
        if (other.tag == "Modulo" || other.tag == "Bancada")
        {
            colidiuBloqueia = true;
        }
    }

    public virtual void OnTriggerExit(Collider other)
    {
        if (other.tag == "Modulo" || other.tag == "Bancada")
        {
            colidiuBloqueia = false;
        }
    }

}
