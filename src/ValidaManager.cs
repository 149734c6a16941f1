using System.Collections.Generic;
using System.Linq;

/// <summary>
/// One propagation pass over the bench: every module's voltages are cleared, the supply feeds its
/// terminals, each module passes them on over wires and closed contacts (Replicar), protections
/// trip on a short circuit, each module checks itself (Validar), then the test lamp.
/// </summary>
public class ValidaManager
{
	/// <summary>Potentials that must never meet on one terminal without a load between them.</summary>
	protected static readonly TpTensaoEnum[] vetPotenciais = { TpTensaoEnum.R, TpTensaoEnum.S, TpTensaoEnum.T, TpTensaoEnum.N, TpTensaoEnum.Z, TpTensaoEnum.POSITIVO, TpTensaoEnum.NEGATIVO };

	public void Validar()
	{
		Propagar();
		// The protections on the shorted circuit trip first; a short they leave trips the supply's
		// general breaker.
		if (Proteger(false))
			Propagar();
		if (Proteger(true))
			Propagar();
		foreach (ModuloBase m in ModuloBase.g_VetModulos)
			m.Validar();
		Win.g_res.levelMain.lampadaTeste.Validar();
	}

	protected void Propagar()
	{
		foreach (ModuloBase m in ModuloBase.g_VetModulos)
			m.LimpaTensaoManager();
		foreach (ModuloBase m in ModuloBase.g_VetModulos)
			if (m.Modulo == ModuloEnum.ALIMENTACAO)
				m.Replicar();
		foreach (ModuloBase m in ModuloBase.g_VetModulos)
			if (m.Modulo != ModuloEnum.ALIMENTACAO)
				m.Replicar();
		foreach (ModuloBase m in ModuloBase.g_VetModulos)
			m.taEmCurto = EmCurto(m);
	}

	/// <summary>True when two different potentials stand on one of the module's terminals.</summary>
	protected static bool EmCurto(ModuloBase m)
	{
		for (int i = 0; i < m.VetTensaoBornesEntrada.Length; i++)
		{
			List<TpTensaoEnum> tipos = new List<TpTensaoEnum>();
			foreach (TensaoManager t in m.VetTensaoBornesEntrada[i].Concat(m.VetTensaoBornesSaida[i]))
				if (System.Array.IndexOf(vetPotenciais, t.TpTensao) >= 0 && !tipos.Contains(t.TpTensao))
					tipos.Add(t.TpTensao);
			if (tipos.Count > 1)
				return true;
		}
		return false;
	}

	/// <summary>Lets the supply, or every other module, protect itself; true when one switched off.</summary>
	protected static bool Proteger(bool alimentacao)
	{
		bool caiu = false;
		foreach (ModuloBase m in ModuloBase.g_VetModulos)
			if ((m.Modulo == ModuloEnum.ALIMENTACAO) == alimentacao)
			{
				bool ligado = m.taLigado;
				m.VerificaProtege();
				caiu |= ligado != m.taLigado;
			}
		return caiu;
	}
}
