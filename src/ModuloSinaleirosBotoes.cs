public class ModuloSinaleirosBotoes : ModuloBase
{
	public bool botaoVerdePress, botaoVermelhoPress, sinaleiroVerdeOn;
}
