public class ModuloTemporizadorEstrelaTriangulo : ModuloBase
{
	public bool forcaTrocarContatos;
	public float _tempoSelec;
}
