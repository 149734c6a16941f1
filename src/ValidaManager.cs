/// <summary>One propagation pass over the bench.</summary>
public class ValidaManager
{
	public void Validar()
	{
	}
}
