public class ModuloTemporizadorOnDelay : ModuloBase
{
	public bool forcaTrocarContatos;
	public float _tempoSelec;
}
