public class ModuloAlimentacao : ModuloBase
{
	public static bool g_caiuDisjuntorGeral;
}
