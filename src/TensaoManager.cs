using System.Collections.Generic;

/// <summary>A voltage on a terminal: its phase or polarity, its value and the loads it has met.</summary>
public class TensaoManager
{
	protected TpTensaoEnum _tpTensao;
	protected float _tensao;
	protected List<ModuloBase> _vetModulosResistencia;

	public TensaoManager(TpTensaoEnum tpTensao, float tensao)
	{
		_tpTensao = tpTensao;
		_tensao = tensao;
		_vetModulosResistencia = new List<ModuloBase>();
	}

	public TensaoManager(TensaoManager t, ModuloBase modulo)
		: this(t.TpTensao, t.Tensao)
	{
		_vetModulosResistencia.AddRange(t.VetModulosResistencia);
	}

	public TpTensaoEnum TpTensao
	{
		get { return _tpTensao; }
	}

	public float Tensao
	{
		get { return _tensao; }
	}

	public List<ModuloBase> VetModulosResistencia
	{
		get { return _vetModulosResistencia; }
	}

	public void AddVetModuloResistencia(ModuloBase modulo)
	{
		_vetModulosResistencia.Add(modulo);
	}
}
