// The start: plays the Unity player's part for the workbench.
//   dotnet run --project example/Player -- [--data DIR] [SCRIPT]
// Commands, one a line from SCRIPT or standard input: show, click TEXT, type NAME TEXT, key KEY,
// point PATH [X], press [TEXT], release, rclick, wheel N [TEXT], frames N, quit.
using System;
using System.IO;

public static class Program
{
	public static int Main(string[] args)
	{
		string pasta = Directory.GetCurrentDirectory(), script = null;
		for (int i = 0; i < args.Length; i++)
		{
			if (args[i] == "--data" && i + 1 < args.Length) pasta = Path.GetFullPath(args[++i]);
			else script = args[i];
		}
		Jogador jogador = new Jogador(pasta);
		TextReader entrada = script == null ? Console.In : new StreamReader(script);
		string linha;
		while (!jogador.Encerrou && (linha = entrada.ReadLine()) != null)
		{
			Console.Write(jogador.Executar(linha));
			if (jogador.Encerrou) Console.WriteLine("quit");
		}
		return 0;
	}
}
