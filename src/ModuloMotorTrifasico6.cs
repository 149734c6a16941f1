public class ModuloMotorTrifasico6 : ModuloBase
{
	protected bool _fasesTrocadas;

	public bool FasesTrocadas
	{
		get { return _fasesTrocadas; }
	}
}
