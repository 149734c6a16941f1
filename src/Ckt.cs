using System;

/// <summary>A user's record of one task: the saved bench, the report and the mark.</summary>
public class Ckt
{
	public string ckt;
	public string relTxt;
	public string queimadosTxt;
	public int qtdProtecaoCaiu;
	public int qtdCurtoCkt;
	/// <summary>-1 marks a bench saved without grading.</summary>
	public float nota;
	public DateTime Data;

	public Ckt()
	{
		Limpa();
	}

	public void Limpa()
	{
		ckt = relTxt = queimadosTxt = string.Empty;
		qtdProtecaoCaiu = qtdCurtoCkt = 0;
		nota = -1;
		Data = DateTime.Now;
	}
}
