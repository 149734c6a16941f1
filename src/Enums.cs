/// <summary>
/// Declares the program's shared enumerations. Some are cast to int and used as array indexes:
/// CustomStyle indexes GUI.skin.customStyles and WinEnum indexes g_res.vetWin, as WinStatusUsuarios
/// shows. For those enums, each numeric value must keep matching the position of its entry in the
/// array. Enums without explicit values, such as TutPassos, take their numbers from declaration
/// order.
/// </summary>
public enum CorEnum
{
	PretoA60 = 0,
}

public enum CursorEnum
{
	Mao=0,
	Ligacao=1,
	Lamp1=2,
	Lamp2=3,
	Pino1=4,
	Pino2=5,
	Normal = 6
}

public enum CustomStyle
{
	/// <summary>
	/// Padrao is -1, which lies outside the range the other members cover, so casting it to int
	/// gives no valid customStyles index.
	/// </summary>
	Padrao = -1,
	
	/// <summary>
	/// Members from 0 to 31 are cast to int to pick a style from GUI.skin.customStyles. Inserting
	/// or renumbering a member shifts every later lookup.
	/// </summary>
	BoxClaroRoundBorda = 0,
	BoxClaroRoundSemBorda = 1,
	BoxMedioRectSemBorda = 2,
	BtClaroRectSemBorda = 3,
	BtTransp = 4,//Desenvolvimento
	BoxEscuroRectSemBorda = 5,
	Aba = 6,
	BtComOver = 7,
	
	/// <summary>
	/// WinStatusUsuarios uses these markers to show circuit grades. A null circuit gets SinalCz and
	/// a grade of -1 gets SinalSave. A grade above 70 gets SinalVd, above 50 gets SinalAm, and
	/// anything else gets SinalVm.
	/// </summary>
	SinalCz = 8,
	SinalVm = 9,
	SinalVd = 10,
	
	LabelHint = 11,
	
	BalaoAviso = 12,
	BalaoAlerta = 13,
	BalaoDica = 14,
	SinalAm = 15,
	SinalSave = 16,
	
	LabelDiretorios = 17,
	
	BoxMedioRoundSemBorda = 18,
	
	BoxMedio2RectSemBorda = 19,
	
	BtOlhoOn = 20,
	BtOlhoOff = 21,
	
	Transp70preto = 22,
	BtGenerico = 23,
	
	Highlight = 24,
	
	LabelPequeno = 25,

	btGrayClaroSmall = 26,
	FundoAzul = 27,
	Debug = 28,
	TextFieldDialogo = 29,
	IcoContainer = 30,
	btImageAmarelo = 31,
}

public enum ErroEnum
{
	NADA=0,
	QUEIMADO=1,
	DESCONECTADO=2,
	DESENERGIZADO=3,
	SUBDIMENS=4,
	SUPERDIMENS=5
}

public enum ItensInteracaoEnum
{
	NADA=0,
	MENU=1, //fecha a tela caso clique fora
	SUB_MENU=2, //sub menu no menu de item
	ITEM=3, //item no sub menu
	POS_MODULO=4, //seta para tirar modulo
	MODULO=5, //Modulo na mesa
	DEVOLVE_MODULO =6, //mesa onde o modulo veio
	FECHAR=7,//Fecha botoes
	BASE = 8,
	FIO =9,
	OVERGUI=10,
	BT_INSTALL = 11,
	BT_EXECUCAO = 12,
	BT_RESET_FIOS = 13,
	BT_PINO_BANANA = 14,
	BT_LAMPADA_TESTE = 15,
	
	BT_CAM = 16,
	
	BT_SETA_TURN_ESQ = 17,
	BT_SETA_TURN_DIR = 18,
	BT_SETA_ESQ = 19,
	BT_SETA_DIR = 20,
	BT_SETA_UP = 21,
	BT_SETA_DOWN = 22,
	
	MOSTRA_MSG = 23
}

public enum ModosEnum
{
	INSTALACAO = 0,
	EXECUCAO=1
}

public enum ModuloEnum
{
	/// <summary>
	/// NADA is -1, so the remaining members number from 0 upward without gaps.
	/// </summary>
	NADA=-1,
	FIO=0,
	ALIMENTACAO=1,
	MOTOR_MONOFASICO=2,
	MOTOR_TRIFASICO6=3,
	MOTOR_TRIFASICO12=4,
	MOTOR_DAHLANDER=5,
	AUTOTRANSFORMADOR =6,
	DISJUNTOR_TRIPOLAR=7,
	DISJUNTOR_MOTOR=8,
	DISJUNTOR_MONOPOLAR=9,
	RELE_TERMICO=10,
	CONTATOR=11,
	CONTATOR_TEMPORIZADOR=12,
	INVERSOR_FREQUENCIA=13,
	RELE_FALTA_FASE=14,
	TEMPORIZADOR_ESTRELA_TRIANGULO=15,
	TEMPORIZADOR_ONDELAY=16,
	BOTAO_EMERGENCIA=17,
	SINALEIROS_BOTOES=18,
	TEMPORIZADOR_OFFDELAY = 19,
	FIM_CURSO = 20,
	SENSOR_INDUTIVO=21
}

/// <summary>
/// Inside WinStatusUsuarios this enum is hidden by that class's own nested OpcoesEnum, which has
/// only Nada and Remover.
/// </summary>
public enum OpcoesEnum
{
	Nada = 0,
	Salvar = 1,
	Finalizar = 2,
	Sair = 3,
	Msg = 4,
	TutConcluiu = 5,
	Voltar = 6
}

public enum SomEnum
{
	InsereModulo = 0,
	RemoveModulo = 1,
	Disjuntor = 2,
	Botao = 3,
	PressEmergencia = 4,
	SoltaEmergencia=5,
	PlugPinoBanana = 6,
	Motor = 7,
}

public enum StatusProtEnum
{
	OK = 0,
	FALHOU = 1,
	DEMO = 2
}

/// <summary>
/// Values run in order from 0 to 58 with no gaps.
/// </summary>
public enum TexEnum
{
	Pasta = 0,
	Arq = 1,
	Import = 2,
	DevolvePeca = 3,
	Logo = 4,
	CamOff = 5,
	CamOn = 6,
	ExecOff = 7,
	ExecOn = 8,
	InstallOff = 9,
	InstallOn = 10,
	ResetDisp = 11,
	ResetOff = 12,
	ResetOn = 13,
	LampDisp = 14,
	LampLigOn = 15,
	LampOff = 16,
	LampOn = 17,
	PinoDisp = 18,
	PinoOff = 19,
	PinoOn = 20,
	SetaDirOff = 21,
	SetaDirOn = 22,
	SetaDownOff = 23,
	SetaDownOn = 24,
	SetaEsqOff = 25,
	SetaEsqOn = 26,
	SetaTurnDirOff = 27,
	SetaTurnDirOn = 28,
	SetaTurnEsqOff = 29,
	SetaTurnEsqOn = 30,
	SetaUpOff = 31,
	SetaUpOn = 32,
	StatusDisp = 33,
	StatusOff = 34,
	StatusOn = 35,
	AbaDirOff = 36,
	AbaDirOn = 37,
	AbaEsqOff = 38,
	AbaEsqOn = 39,
	BaseCamera = 40,
	MsgAlerta = 41,
	MsgAviso = 42,
	MsgDica = 43,
	BtCircuitoOff = 44,
	BtCircuitoOn = 45,
	BtComponentesOff = 46,
	BtComponentesOn = 47,
	BtEditarOff = 48,
	BtEditarOn = 49,
	BtOpcoesOff = 50,
	BtOpcoesOn = 51,
	VisuOff = 52,
	VisuOn = 53,
	AbaEsqVis = 54,
	AbaDirVis =55,
	BtRelatorioOff = 56,
	BtRelatorioOn = 57,
	Creditos = 58
}

public enum TipoMsgEnum
{
	Alerta = 0,
	Dica = 1,
	Aviso = 2
}

//ALGORITMO CRIPTOGRAFIA
public enum TpCriptEnum
{
	Nao = 0,
	Sim = 1,
	Desenvolvimento = 2//Emula o sim sem a necessidade do algoritmo de criptografia
}

public enum TpTensaoEnum
{
	R=0,
	S=1,
	T=2,
	N=3,
	Z=4,
	NEGATIVO=5,
	POSITIVO=6,
	MOTOR1 = 7,
	MOTOR2 = 8,
	MOTOR3 = 9,
	MOTOR4 = 10,
	MOTOR5 = 11,
	MOTOR6 = 12,
	TEMP=13
}

/// <summary>
/// No values are given, so members are numbered from 0 in declaration order, running from Nada as 0
/// to ConfirmeFinalizar as 36. Reordering them changes every number after the change.
/// </summary>
public enum TutPassos
{
	Nada,
	CliqueCircuito,
	ObsCircuito,
	CliqueComponentes,
	ArrasteSinaleiro,
	FechaComponentes,
	ScrollMouse,
	CameraPadrao,
	EnquadrarComponentes,
	CliquePinoBananaLiga,
	CliqueBorneR,
	CliqueSinaleiroVmX1,
	CliqueSinaleiroVmX2,
	CliqueBotoeiraVm13,
	CliquePinoBananaDesliga,
	SelecionaPino,
	DelPino,
	CliqueResetPinos,
	ConfirmeResetPinos,
	CliquePinoBananaLigaCerto,
	CliqueBornePositivo,
	CliqueBotoeira13,
	CliqueBotoeira14,
	CliqueSinaleiroX1,
	CliqueSinaleiroX2,
	CliqueBorneNegativo,
	CliqueExecucao,
	RemoverCadeado,
	CliqueChaveSeccionadora,
	CliqueBotoeira,
	CliqueLampTeste,
	CliqueLampTesteX1,
	CliqueLampTesteX2,
	CliqueLampTesteBotoeira,
	CliqueOpcoes,
	CliqueFinalizar,
	ConfirmeFinalizar
}

/// <summary>
/// Apart from Nada, each value indexes g_res.vetWin. WinStatusUsuarios casts the Importar slot to
/// WinImportarExportar and the StatusUsuario slot to WinStatusUsuario, so those slots must hold
/// those types.
/// </summary>
public enum WinEnum
{
	Nada = -1, //GERAL
	Login = 0, 
	Importar = 1,
	Exportar = 2,
	CriarLogin = 3,
	EditarLogin = 4,
	Ckt = 5,
	Componentes = 6,
	Opcoes = 7,
	
	//Usado pelo prof
	StatusUsuarios = 8,
	StatusUsuario = 9,
	
	//GERAL
	Creditos = 10
}
