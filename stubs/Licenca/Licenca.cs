// Stand-in for the licence check, outside code that can't be had here: it always refuses.
public static class Licenca
{
	public static bool Verificar()
	{
		return false;
	}
}
