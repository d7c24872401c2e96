/*
 * Checks the pause menu, HUD, VR button, card and pad input, countdown, info and logo screens, the
 * Fader and the moving decoration. Most tests start from Engine.NewScene and build only the
 * objects they need. They step time with Engine.Frame(F) or Nivel.Correr and read what the stubs
 * record: Time.timeScale, AudioListener.volume, Engine.quitRequested, Engine.openedURL,
 * Engine.loadedScene and material values.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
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
		// After each press and frame, the panel and a time scale of 0 must match pauseEnabled,
		// which is on after the third press.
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
		Engine.Press(KeyCode.Escape);
		Engine.Frame(F);
		Assert.True(panel.activeSelf);
		Assert.Equal(0, Time.timeScale);
		// CargarEscena restores the time scale at once, but the scene is only expected to load on
		// the next frame.
		menu.CargarEscena("Menu");
		Assert.Equal(1, Time.timeScale);
		Assert.Null(Engine.loadedScene);
		Engine.Frame(F);
		Assert.Equal("Menu", Engine.loadedScene);
	}

	[Fact]
	public void El_HUD_muestra_las_rupias_y_los_frames_del_ultimo_segundo()
	{
		Ayuda.Nuevo();
		globalVariables.rupias = 7;
		// 70 frames of 1/32 s cover about 2.19 s, so the last full second holds 32 frames.
		for (int i = 0; i < 70; i++) Engine.Frame(1 / 32f);
		Assert.Equal("7", Nivel.estado.rupiasCountText.text);
		Assert.Equal("32", Nivel.estado.fpsCountText.text);
	}

	[Fact]
	public void El_boton_VR_cuenta_3_s_con_sus_imagenes_y_actua_al_final_o_con_el_boton_de_ataque()
	{
		Engine.NewScene();
		GameObject estado = new GameObject("GameEstate");
		estado.AddComponent<AudioSource>();
		GameObject panel = estado.AddComponent<scriptMenuOptions>().PanelPause = new GameObject("PanelPause");
		new GameObject("MetaCollider").AddComponent<ButtonSettings>().nivelCargar = "Nivel2";
		VRButton boton = new GameObject("Boton").AddComponent<VRButton>();
		boton.nivelCargar = "Menu";
		boton.accionesButton = 3;
		boton.contadorObject = Nivel.Objeto("Contador", Vector3.zero, padre: boton.transform);
		Renderer imagen = boton.contadorObject.AddComponent<Renderer>();
		contadorScript contador = boton.contadorObject.AddComponent<contadorScript>();
		contador.contar3 = new[] { new Texture(), new Texture(), new Texture() };
		contador.objetoEncontrar = "Boton";
		Engine.Frame(F);
		Assert.False(boton.contadorObject.activeSelf);
		boton.activarcontador();
		// The counter must show image 0 at 0.5 s, 1 at 1.5 s and 2 at 2.5 s, and with action 3 the
		// quit must come by 3.5 s, not before.
		Nivel.Correr(0.5f);
		for (int i = 0; i < 3; i++)
		{
			// The stub Renderer creates one Material on first read and keeps it, so this reads the
			// same material the counter writes to.
			Assert.Same(contador.contar3[i], imagen.material.mainTexture);
			Assert.False(Engine.quitRequested);
			Nivel.Correr(1);
		}
		Assert.True(Engine.quitRequested);
		boton.accionesButton = 2;
		Time.timeScale = 0;
		panel.SetActive(true);
		// With action 2 the attack button must unpause: the time scale goes back to 1 and the
		// panel is hidden.
		Engine.Press("GamepadButton_1");
		Engine.Frame(F);
		Assert.Equal(1, Time.timeScale);
		Assert.False(panel.activeSelf);
		Nivel.Correr(1);
		boton.invocarDesactivarContador();
		Nivel.Correr(0.1f);
		Assert.False(boton.contadorObject.activeSelf || boton.contado);
		Assert.InRange(contador.time, 0, 0.1f);
		// contadoratiempo must act within one frame: action 4 loads Nivel2 from the MetaCollider's
		// ButtonSettings, and action 1 loads the button's own Menu.
		foreach (var (accion, nivel) in new[] { (4, "Nivel2"), (1, "Menu") })
		{
			boton.accionesButton = accion;
			boton.contadoratiempo();
			Engine.Frame(F);
			Assert.Equal(nivel, Engine.loadedScene);
		}
	}

	[Fact]
	public void La_carta_llena_su_barra_en_waitTime_y_pulsa_su_boton_una_vez_y_al_desactivarla_la_vacia()
	{
		Engine.NewScene();
		GameObject carta = new GameObject("Carta");
		int pulsado = 0;
		carta.AddComponent<Button>().onClick.AddListener(() => pulsado++);
		ActivarAccionCard accion = carta.AddComponent<ActivarAccionCard>();
		accion.contadorVR = new GameObject("ContadorVR");
		accion.barraCarga = new GameObject("Barra").AddComponent<Image>();
		accion.waitTime = 2;
		Engine.Frame(F);
		Assert.False(accion.contadorVR.activeSelf);
		accion.ActivarContador();
		Nivel.Correr(1);
		Assert.True(accion.contadorVR.activeSelf);
		// One second into the 2 s waitTime the bar must be half full with no press yet; by 2.1 s
		// the button must have fired exactly once.
		Assert.Equal(0.5f, accion.barraCarga.fillAmount, 3);
		Assert.Equal(0, pulsado);
		Nivel.Correr(1.1f);
		Assert.Equal(1, pulsado);
		accion.DesactivarContador();
		Assert.False(accion.contadorVR.activeSelf);
		Assert.Equal(0, accion.barraCarga.fillAmount);
	}

	[Fact]
	public void El_pad_escribe_su_linea_con_la_M_y_con_Fire1()
	{
		StringWriter salida = new StringWriter();
		// The stub Debug.Log writes to Console, so redirecting Console captures what the pad
		// prints.
		Console.SetOut(salida);
		Engine.NewScene();
		new GameObject("Pad").AddComponent<ButtonPressedPad>();
		foreach (object boton in new object[] { KeyCode.M, "Fire1", "Fire2" })
		{
			Engine.Press(boton);
			Engine.Frame(F);
		}
		// M and Fire1 must each print one line and Fire2 none; empty entries are dropped before
		// comparing.
		Assert.Equal(new[] { "Left mouse click registered", "Botón N" }, salida.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries));
	}

	[Fact]
	public void La_cuenta_atras_carga_su_nivel_pasado_tiempoLimite()
	{
		Engine.NewScene();
		CountDown cuenta = new GameObject("CountDown").AddComponent<CountDown>();
		cuenta.tiempoLimite = 2;
		cuenta.nivelCargar = "Menu";
		Nivel.Correr(1.98f);
		Assert.Null(Engine.loadedScene);
		Nivel.Correr(0.04f);
		Assert.Equal("Menu", Engine.loadedScene);
	}

	[Fact]
	public void La_info_muestra_sus_pantallazos_y_al_limite_abre_la_tienda_o_carga_su_nivel_una_vez()
	{
		Engine.NewScene();
		Texture[] pantallazos = { new Texture(), new Texture() };
		scriptInfo[] infos = new scriptInfo[3];
		for (int acciones = 1; acciones < 3; acciones++)
		{
			GameObject o = new GameObject("Info");
			o.AddComponent<Renderer>();
			scriptInfo info = infos[acciones] = o.AddComponent<scriptInfo>();
			info.pantallazos = pantallazos;
			info.timedia1 = 1;
			info.timedia2 = 2;
			info.timelimit = 3;
			info.acciones = acciones;
			info.nivelCargar = "Menu";
			o.SetActive(acciones == 2);
		}
		// With timedia1 1, timedia2 2 and timelimit 3, the first screenshot must show at 1.5 s,
		// the second at 2.5 s, and the store link be opened by 3.2 s.
		Nivel.Correr(1.5f);
		Assert.Same(pantallazos[0], infos[2].rend.material.mainTexture);
		Nivel.Correr(1);
		Assert.Same(pantallazos[1], infos[2].rend.material.mainTexture);
		Nivel.Correr(0.7f);
		Assert.StartsWith("https://play.google.com/store/apps/details?id=", Engine.openedURL);
		Engine.openedURL = null;
		infos[1].gameObject.SetActive(true);
		// openedURL stays null, so the first object opened the link only once, while the newly
		// active one loads Menu.
		Nivel.Correr(3.2f);
		Assert.Null(Engine.openedURL);
		Assert.Equal("Menu", Engine.loadedScene);
	}

	[Fact]
	public void El_logo_se_ilumina_el_Fader_funde_al_entrar_y_al_limite_funde_y_carga_el_nivel()
	{
		Engine.NewScene();
		Image panel = new GameObject("Panel").AddComponent<Image>();
		GameObject o = new GameObject("Logo");
		Renderer logo = o.AddComponent<Renderer>();
		scriptLogo script = o.AddComponent<scriptLogo>();
		script.nivelCargar = "Menu";
		Fader fader = new GameObject("Fader").AddComponent<Fader>();
		Ayuda.Poner(fader, "startColor", new Color(0, 0, 0, 0));
		Ayuda.Poner(fader, "endColor", new Color(0, 0, 0, 1));
		Ayuda.Poner(fader, "startWithFadeIn", true);
		((UnityEvent)typeof(Fader).GetField("onFadeOutCompleted", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(fader)).AddListener(script.CargarEscenaTest);
		// With the private onFadeOutCompleted event hooked to the load by reflection, panel alpha
		// must be near 0.5 at 0.5 s and 0 at 2 s with the logo half lit, near 0.5 again at 4.5 s,
		// and the load must come by 5.1 s.
		Nivel.Correr(0.5f);
		Assert.Equal(0.5f, panel.color.a, 1);
		Nivel.Correr(1.5f);
		Assert.Equal(0, panel.color.a);
		Assert.Equal(0.5f, logo.material.GetColor("_Color").a, 1);
		Nivel.Correr(2.5f);
		Assert.Equal(0.5f, panel.color.a, 1);
		Assert.Null(Engine.loadedScene);
		Nivel.Correr(0.6f);
		Assert.Equal("Menu", Engine.loadedScene);
	}

	[Fact]
	public void El_decorado_se_mece_gira_desliza_sus_texturas_y_avanza()
	{
		Engine.NewScene();
		Transform flor = new GameObject("Flor").AddComponent<FlorMeneo>().transform;
		Transform grupo = new GameObject("Grupo").AddComponent<RupiaGrupoRotate>().transform;
		Renderer agua = new GameObject("Agua").AddComponent<Renderer>();
		agua.gameObject.AddComponent<Scroll>().velocidad = 0.1f;
		Renderer magma = new GameObject("Lava").AddComponent<Renderer>();
		magma.transform.localScale = new Vector3(2, 1, 3);
		magma.gameObject.AddComponent<lava>();
		Transform bala = new GameObject("Bala").AddComponent<MoveForward>().transform;
		bala.eulerAngles = new Vector3(0, 90, 0);
		Nivel.Correr(1);
		// Comparing forward vectors lets any twist about the flower's own forward axis pass; only
		// where it points is checked.
		Assert.Equal(0, Vector3.Distance(Quaternion.Euler(-92.5f, -4.33f, -4.33f) * Vector3.forward, flor.forward), 2);
		// The stub's eulerAngles lie in 0 to 360, so 70 means a turn of +70 degrees about z in 1
		// s; -70 would read 290.
		Assert.Equal(70, grupo.eulerAngles.z, 1);
		Assert.Equal(-0.1f, agua.material.mainTextureOffset.y, 3);
		Assert.Equal(3.6f, magma.material.GetTextureScale("_Tex2").y, 3);
		Assert.Equal(0.062f, magma.material.GetTextureOffset("_MainTex").y, 3);
		// A yaw of 90 turns forward from +z to +x, so after 1 s the bullet must be 2.2 along x.
		Assert.Equal(2.2f, bala.position.x, 3);
	}
}
