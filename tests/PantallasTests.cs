using UnityEngine;
using Xunit;

public class PantallasTests
{
	const float F = Nivel.Frame;

	[Fact]
	public void La_pausa_para_el_tiempo_Volver_y_CargarEscena_lo_reanudan_Salir_sale_y_Silenciar_alterna()
	{
		Engine.NewScene();
		GameObject estado = new GameObject("GameEstate");
		estado.AddComponent<AudioSource>();
		scriptMenuOptions menu = estado.AddComponent<scriptMenuOptions>();
		GameObject panel = menu.PanelPause = new GameObject("PanelPause");
		Engine.Frame(F);
		Assert.False(panel.activeSelf);
		foreach (object boton in new object[] { KeyCode.Escape, "Fire3", "ButtonStar" })
		{
			Engine.Press(boton);
			Engine.Frame(F);
			Assert.Equal(menu.pauseEnabled, panel.activeSelf);
			Assert.Equal(menu.pauseEnabled ? 0 : 1, Time.timeScale);
		}
		Assert.True(menu.pauseEnabled);
		menu.Volver();
		Assert.False(panel.activeSelf);
		Assert.Equal(1, Time.timeScale);
		menu.Silenciar();
		Assert.Equal(0, AudioListener.volume);
		menu.Silenciar();
		Assert.Equal(1, AudioListener.volume);
		menu.Salir();
		Assert.True(Engine.quitRequested);
		for (int i = 0; i < 2; i++)
		{
			Engine.Press(KeyCode.Escape);
			Engine.Frame(F);
		}
		Assert.Equal(0, Time.timeScale);
		menu.CargarEscena("Menu");
		Assert.Equal(1, Time.timeScale);
		Assert.Null(Engine.loadedScene);
		Engine.Frame(F);
		Assert.Equal("Menu", Engine.loadedScene);
	}
}
