using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Propagation over the bench. A pass clears every module's voltages, the supply feeds its
/// terminals, each module passes them on over wires and closed contacts (Replicar), protections
/// trip on a short circuit and each module checks itself (Validar); then the test lamp.
/// </summary>
public class ValidaManager
{
	/// <summary>Potentials that must never meet on one terminal without a load between them.</summary>
	protected static readonly TpTensaoEnum[] vetPotenciais = { TpTensaoEnum.R, TpTensaoEnum.S, TpTensaoEnum.T, TpTensaoEnum.N, TpTensaoEnum.Z, TpTensaoEnum.POSITIVO, TpTensaoEnum.NEGATIVO };

	/// <summary>Passes at most, for contacts that keep switching each other.</summary>
	protected const int c_maxPassos = 10;

	/// <summary>Repeats the pass while a module's contacts, errors or output state changed in it, so the bench settles.</summary>
	public void Validar()
	{
		for (int passo = 0; passo < c_maxPassos; passo++)
		{
			List<string> estados = ModuloBase.g_VetModulos.ConvertAll(Estado);
			Propagar();
			// The protections on the shorted circuit trip first; a short they leave trips the
			// supply's general breaker.
			if (Proteger(false))
				Propagar();
			if (Proteger(true))
				Propagar();
			foreach (ModuloBase m in ModuloBase.g_VetModulos)
				m.Validar();
			if (estados.SequenceEqual(ModuloBase.g_VetModulos.ConvertAll(Estado)))
				break;
		}
		Win.g_res.levelMain.lampadaTeste.Validar();
	}

	protected static string Estado(ModuloBase m)
	{
		return m.taLigado + string.Join(",", m.Erro) + m.EstadoSaidas;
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

	/// <summary>
	/// Lets the supply, or every other module, protect itself; true when one switched off. A short
	/// that a protection's trip leaves where it was did not flow through it: it is switched back on.
	/// </summary>
	protected bool Proteger(bool alimentacao)
	{
		bool caiu = false;
		foreach (ModuloBase m in ModuloBase.g_VetModulos)
			if ((m.Modulo == ModuloEnum.ALIMENTACAO) == alimentacao)
			{
				bool ligado = m.taLigado, caiuProtecao = ModuloBase.g_caiuModuloProtecao;
				m.VerificaProtege();
				if (ligado && !m.taLigado && m.taEmCurto)
				{
					Propagar();
					if (m.taEmCurto)
					{
						m.taLigado = true;
						ModuloBase.g_caiuModuloProtecao = caiuProtecao;
						Propagar();
					}
				}
				caiu |= ligado != m.taLigado;
			}
		return caiu;
	}
}
