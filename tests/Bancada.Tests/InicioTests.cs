/*
 * Checks the start-up state: demo protection, the login window with each label drawn, no logged
 * errors, and that salir ends the player.
 */
using Xunit;

public class InicioTests : Base
{
	[Fact]
	public void StartsAtTheLoginWindowInDemo()
	{
		Assert.Equal(StatusProtEnum.DEMO, Win.g_res.protecao.Status);
		Assert.Equal(WinEnum.Login, Win.g_res.WinVisible);
		foreach (string t in new[] { "LOGIN", "mail", "senha", "login", "Creación de login", "importar datos", "créditos", "salir" })
			Assert.True(Desenhou(t), t);
		SemErros();
		Rodar("click salir");
		Assert.True(jogador.Encerrou);
	}
}
