/*
 * Checks the player: walking, jumping, sword strikes, damage and death, checkpoints, moving
 * platforms, doors and blob shadows. Each test first calls Nuevo for a fresh player, feeds input
 * through Engine.SetAxis or Engine.Press, advances time with Nivel.Correr or single Engine.Frame
 * steps, and asserts on the player Transform, globalVariables, the life bar and the loaded scene.
 * The player stands at y 0.115 on the floor throughout.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's state is static: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JugadorTests
{
	/// <summary>
	/// Set only by Nuevo; the shadow test builds its level with Nivel.Construir and leaves it
	/// unset.
	/// </summary>
	Transform jugador;

	void Nuevo() => jugador = Ayuda.Nuevo();

	[Fact]
	public void Caminar_hasta_una_rupia_suma_su_valor()
	{
		Nuevo();
		// Worth 5 and half a unit toward negative z, the way the player walks for a positive
		// Vertical axis, as the next test shows.
		Nivel.Rupia(new Vector3(0, 0.1f, -0.5f), 5);
		Engine.SetAxis("Vertical", 1);
		Nivel.Correr(1);
		Assert.Equal(5, globalVariables.rupias);
		Assert.NotNull(GameObject.Find("Chispa(Clone)"));
		Nivel.Correr(1);
		Assert.Null(GameObject.Find("Rupia"));
	}

	[Fact]
	public void Caminar_lleva_al_jugador_hacia_donde_mira_la_camara_sobre_el_suelo()
	{
		Nuevo();
		Transform camara = GameObject.Find("CameraContainer").transform;
		float camaraAntes = camara.position.z;
		// Two seconds at full axis must end between z -1 and -1.5, so the walking speed lies
		// between 0.5 and 0.75 units per second.
		Engine.SetAxis("Vertical", 1);
		Nivel.Correr(2);
		Assert.InRange(jugador.position.z, -1.5f, -1);
		Assert.Equal(0, jugador.position.x, 3);
		Assert.Equal(0.115f, jugador.position.y, 3);
		Assert.Equal(-1, jugador.forward.z, 3);
		Assert.True(camara.position.z < camaraAntes - 0.3f);
	}

	[Fact]
	public void Saltar_sube_al_jugador_y_la_gravedad_lo_devuelve_al_suelo()
	{
		Nuevo();
		Engine.Press("Fire1");
		Nivel.Correr(0.3f);
		Assert.True(jugador.position.y > 0.3f);
		Nivel.Correr(1.5f);
		Assert.Equal(0.115f, jugador.position.y, 3);
	}

	[Fact]
	public void La_espada_golpea_a_los_01_s_se_lanza_hacia_delante_y_el_golpe_dura_012_s()
	{
		Nuevo();
		Engine.Press("Fire2");
		Engine.Frame(Nivel.Frame);
		// The strike must not exist a frame plus 0.08 s after the press and must exist 0.02 s
		// later, a 0.1 s delay; 0.12 s after that it must be gone.
		Nivel.Correr(0.08f);
		Assert.Null(GameObject.Find("GolpeEspada(Clone)"));
		Nivel.Correr(0.02f);
		GameObject golpe = GameObject.Find("GolpeEspada(Clone)");
		Assert.Equal(Nivel.player.lanzadorGolpe.position.z, golpe.transform.position.z, 3);
		Assert.True(jugador.position.z > 0.04f);
		Nivel.Correr(0.12f);
		Assert.Null(GameObject.Find("GolpeEspada(Clone)"));
	}

	[Fact]
	public void Con_la_espada_maestra_el_golpe_avanza_muestra_sus_efectos_y_dura_028_s()
	{
		Nuevo();
		globalVariables.masterSwordEnabled = true;
		Engine.Press("Fire2");
		Engine.Frame(Nivel.Frame);
		// The strike must still exist at a frame plus 0.34 s and be gone by 0.40 s, which fits the
		// 0.1 s delay plus a 0.28 s strike.
		Nivel.Correr(0.14f);
		Transform golpe = GameObject.Find("GolpeEspada(Clone)").transform;
		Assert.True(golpe.position.z > Nivel.player.lanzadorGolpe.position.z + 0.05f);
		Assert.True(golpe.GetChild(0).gameObject.activeSelf && golpe.GetChild(1).gameObject.activeSelf);
		Nivel.Correr(0.2f);
		Assert.NotNull(GameObject.Find("GolpeEspada(Clone)"));
		Nivel.Correr(0.06f);
		Assert.Null(GameObject.Find("GolpeEspada(Clone)"));
	}

	[Fact]
	public void Un_enemigo_quita_un_punto_de_vida_y_da_3_s_de_inmunidad()
	{
		Nuevo();
		GameObject enemigo = Ayuda.Enemigo(jugador.position);
		// From 3 points one touch leaves 2; the bar checks pair 2 points with 0.5 and 1 point with
		// 0.25, a quarter per point.
		Nivel.Correr(0.04f);
		Assert.Equal(2, globalVariables.vida);
		Assert.Equal(0.5f, Nivel.barraVida.fillAmount);
		Nivel.Correr(1);
		// At 1.04 s the player is still inside the 3 s immunity, so this touch costs nothing; the
		// one at 3.04 s does.
		Ayuda.Tocar(enemigo);
		Assert.Equal(2, globalVariables.vida);
		Nivel.Correr(2);
		Ayuda.Tocar(enemigo);
		Engine.Frame(Nivel.Frame);
		Assert.Equal(1, globalVariables.vida);
		Assert.Equal(0.25f, Nivel.barraVida.fillAmount);
	}

	[Fact]
	public void Morir_funde_la_pantalla_a_los_2_5_s_y_recarga_el_nivel_a_los_4_5_s()
	{
		Nuevo();
		Fader fader = new GameObject("Fader").AddComponent<Fader>();
		Image panel = new GameObject("Panel").AddComponent<Image>();
		panel.color = new Color(0, 0, 0, 0);
		Ayuda.Poner(fader, "fadePanel", panel);
		Ayuda.Poner(fader, "startColor", new Color(0, 0, 0, 0));
		Ayuda.Poner(fader, "endColor", new Color(0, 0, 0, 1));
		globalVariables.vida = 1;
		Ayuda.Enemigo(jugador.position);
		Engine.Frame(Nivel.Frame);
		// Alpha must still be 0 at a frame plus 2.4 s, partway at 3.0 s and full at 4.4 s, and the
		// reload must come by 4.5 s with life back at 3.
		Nivel.Correr(2.4f);
		Assert.Equal(0, Nivel.barraVida.fillAmount);
		Assert.Equal(0, panel.color.a);
		Nivel.Correr(0.6f);
		Assert.InRange(panel.color.a, 0.3f, 0.7f);
		Nivel.Correr(1.4f);
		Assert.Equal(1, panel.color.a);
		Assert.Null(Engine.loadedScene);
		Nivel.Correr(0.1f);
		Assert.Equal("Nivel1", Engine.loadedScene);
		Assert.Equal(3, globalVariables.vida);
	}

	[Fact]
	public void Caer_a_un_Respawn_quita_un_punto_y_devuelve_al_ultimo_CheckPoint_tocado()
	{
		Nuevo();
		GameObject primero = Nivel.Objeto("CheckPoint", new Vector3(2, 0.115f, 0), Vector3.one * 0.2f);
		GameObject ultimo = Nivel.Objeto("CheckPoint", new Vector3(1, 0.115f, 0), Vector3.one * 0.2f);
		primero.AddComponent<CheckPoint>();
		ultimo.AddComponent<CheckPoint>();
		Nivel.Objeto("Caida", new Vector3(-2, 0.115f, 0), Vector3.one * 0.2f).tag = "Respawn";
		// The player touches the checkpoint at x 2, then the one at x 1, then the fall zone; it
		// must return to x 1, the last one touched, with one point lost.
		foreach (float x in new[] { 2f, 1f, -2f })
		{
			jugador.position = new Vector3(x, 0.115f, 0);
			Nivel.Correr(0.1f);
		}
		Assert.Equal(1, jugador.position.x, 3);
		Assert.Equal(2, globalVariables.vida);
	}

	[Fact]
	public void Caer_con_el_ultimo_punto_de_vida_mata_y_recarga_el_nivel()
	{
		Nuevo();
		new GameObject("Fader").AddComponent<Fader>();
		globalVariables.vida = 1;
		Nivel.Objeto("CheckPoint", jugador.position, Vector3.one * 0.2f).AddComponent<CheckPoint>();
		Engine.Frame(Nivel.Frame);
		Nivel.Objeto("Caida", jugador.position, Vector3.one * 0.2f).tag = "Respawn";
		Nivel.Correr(4.6f);
		Assert.Equal("Nivel1", Engine.loadedScene);
		Assert.Equal(3, globalVariables.vida);
	}

	[Fact]
	public void En_una_plataforma_el_jugador_se_mueve_con_ella_y_al_salir_se_suelta()
	{
		Nuevo();
		GameObject plataforma = Nivel.Objeto("Plataforma", new Vector3(1, 0.05f, 0), new Vector3(0.6f, 0.1f, 0.6f), false, 0);
		Nivel.Objeto("Zona", new Vector3(1, 0.25f, 0), new Vector3(0.6f, 0.3f, 0.6f), padre: plataforma.transform).AddComponent<MovimientoPlataforma>();
		ComportamientoPatron patron = plataforma.AddComponent<ComportamientoPatron>();
		patron.HitosPatronMovimiento = new[] { new GameObject("Hito").gameObject };
		patron.HitosPatronMovimiento[0].transform.position = new Vector3(3, 0.05f, 0);
		patron.VelocidadesPatronMovimiento = new[] { 0.5f };
		// 0.215 is 0.1 above the usual floor height of 0.115, and the check after the ride expects
		// the player to keep it.
		jugador.position = new Vector3(1, 0.215f, 0);
		Nivel.Correr(1);
		// The player's parent must be a child of the platform, and the player must keep the
		// platform's x while it moves toward x 3.
		Assert.Equal(plataforma.transform, jugador.parent.parent);
		Assert.Equal(plataforma.transform.position.x, jugador.position.x, 1);
		Assert.Equal(0.215f, jugador.position.y, 3);
		jugador.position = new Vector3(-1, 0.115f, 0);
		Nivel.Correr(0.5f);
		// Off the platform the player must lose its parent and stay at x -1 instead of being
		// carried along.
		Assert.Null(jugador.parent);
		Assert.Equal(-1, jugador.position.x, 1);
	}

	[Fact]
	public void Una_puerta_lleva_al_jugador_a_su_destino_y_la_camara_con_el()
	{
		Nuevo();
		PuertaTeletransporte puerta = Nivel.Objeto("Puerta", new Vector3(1, 0.115f, 0), Vector3.one * 0.2f).AddComponent<PuertaTeletransporte>();
		puerta.destino = new GameObject("Destino").transform;
		puerta.destino.position = new Vector3(5, 0.115f, 5);
		jugador.position = new Vector3(1, 0.115f, 0);
		// One frame on the door must move both the player and the camera container to the
		// destination's z of 5.
		Engine.Frame(Nivel.Frame);
		Assert.Equal(5, jugador.position.z, 3);
		Assert.Equal(5, GameObject.Find("CameraContainer").transform.position.z, 3);
	}

	[Fact]
	public void Sin_sombras_reales_las_sombras_de_mancha_se_ven_justo_sobre_el_suelo_y_con_ellas_no()
	{
		// Runs the whole setup once with real shadows off and once with them on, rebuilding the
		// level each time.
		foreach (ShadowQuality calidad in new[] { ShadowQuality.Disable, ShadowQuality.All })
		{
			Nivel.Construir();
			QualitySettings.shadows = calidad;
			Random.InitState(2);
			Component[] duenos = {
				Nivel.player, Ayuda.EnemigoConRuta(new Vector3(1, 0.05f, 0), 0.2f, new Vector3(1, 0, 1)), Ayuda.Gallina(new Vector3(-1, 0.05f, 0)),
				Nivel.Hada(new Vector3(0, 0.3f, 1), false), Nivel.Rupia(new Vector3(0.5f, 0.1f, 0), 1), Nivel.Corazon(new Vector3(-0.5f, 0.1f, 0), false),
				Ayuda.Manzana(new Vector3(0, 0.1f, -1), false), Ayuda.Llave(new Vector3(1, 0.1f, -1))
			};
			Nivel.Correr(3);
			foreach (Component dueno in duenos)
			{
				// Type.GetField without binding flags finds only public fields, so every owner
				// must expose sombra publicly, as a Transform or a GameObject.
				object campo = dueno.GetType().GetField("sombra").GetValue(dueno);
				Transform sombra = campo as Transform ?? ((GameObject)campo).transform;
				// The blob shadow's renderer must be on only when real shadows are off, and then
				// it must sit 0.004 to 0.016 above y 0, under its owner in x and z.
				Assert.Equal(calidad == ShadowQuality.Disable, sombra.GetComponent<Renderer>().enabled);
				if (calidad == ShadowQuality.Disable)
				{
					Assert.InRange(sombra.position.y, 0.004f, 0.016f);
					Assert.Equal(dueno.transform.position.x, sombra.position.x, 3);
					Assert.Equal(dueno.transform.position.z, sombra.position.z, 3);
				}
			}
		}
	}
}
