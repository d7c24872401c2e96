/*
 * Checks enemy, chicken, pattern-mover and goal behaviour by placing objects, advancing simulated
 * time with Nivel.Correr or a single Engine.Frame, and asserting on positions, Animator flags,
 * globalVariables and the loaded scene. xUnit builds a new instance of the class for every test,
 * so the field initialiser gives each test its own player from Ayuda.Nuevo. The player's position
 * and facing anchor where the hit checks place enemies.
 */
using UnityEngine;
using Xunit;

public class CriaturasTests
{
	readonly Transform jugador = Ayuda.Nuevo();

	[Fact]
	public void El_enemigo_sigue_su_ruta_ataca_cae_vuela_y_muere_al_tercer_golpe()
	{
		// After the 0.2 s and 0.8 s runs below, this enemy is expected at z 0.3 on its way to (2,
		// 0, 1), so with 0.3 as this argument it covers 0.3 units in that second.
		Enemigo ruta = Ayuda.EnemigoConRuta(new Vector3(2, 0.05f, 0), 0.3f, new Vector3(2, 0, 1), new Vector3(2, 0, -1));
		Enemigo atacante = Ayuda.EnemigoConRuta(new Vector3(0.28f, 0.05f, 0), 0, new Vector3(0.28f, 0, 0));
		Enemigo volador = Ayuda.EnemigoConRuta(new Vector3(-2, 0.2f, 0), 0, new Vector3(-2, 0, 0));
		volador.terrestre = false;
		// The step spans x 4.5 to 5.5 with its top at 0.3, so "Aterriza" starts 0.05 above it, and
		// after heading for x 7 it is later expected between y 0 and 0.1, back on the ground.
		Nivel.Objeto("Escalon", new Vector3(5, 0.15f, 0), new Vector3(1, 0.3f, 1), false, 0);
		Ayuda.EnemigoConRuta(new Vector3(5.3f, 0.35f, 0), 0.5f, new Vector3(7, 0, 0)).name = "Aterriza";
		Ayuda.EnemigoConRuta(new Vector3(9, 0.05f, 0), 0.5f, new Vector3(12, 0, 0)).name = "Revienta";
		Nivel.Correr(0.2f);
		Assert.True(atacante.GetComponent<Animator>().GetBool("AttackOn"));
		Assert.Equal(0.2f, atacante.transform.position.x, 2);
		Object.Destroy(atacante.gameObject);
		Nivel.Correr(0.8f);
		Assert.Equal(0.3f, ruta.transform.position.z, 2);
		Assert.Equal(0.02f, volador.transform.position.y, 3);

		Enemigo golpeado = Ayuda.EnemigoConRuta(jugador.position, 0, jugador.position);
		golpeado.distaciaAtaque = 0;
		golpeado.name = "Golpeado";
		// Each round puts the enemy 0.2 in front of the player, swings, and expects it pushed more
		// than 0.02 further in z; after the third hit 0.7 s pass, so the explosion must appear
		// between 0.7 and 0.85 s after it and the enemy be gone by 0.95 s.
		for (int golpes = 0; golpes < 3; golpes++)
		{
			Vector3 sitio = golpeado.transform.position = jugador.position + jugador.forward * 0.2f;
			Ayuda.Espadazo();
			Assert.True(golpeado.transform.position.z > sitio.z + 0.02f);
			Nivel.Correr(golpes < 2 ? 1 : 0.7f);
		}
		Assert.Null(GameObject.Find("Explosion(Clone)"));
		Nivel.Correr(0.15f);
		Assert.NotNull(GameObject.Find("Explosion(Clone)"));
		Assert.NotNull(GameObject.Find("Golpeado"));
		Nivel.Correr(0.1f);
		Assert.Null(GameObject.Find("Golpeado"));
		Assert.InRange(GameObject.Find("Aterriza").transform.position.y, 0, 0.1f);
		Nivel.Correr(2);
		Assert.Null(GameObject.Find("Revienta"));
	}

	[Fact]
	public void Un_golpe_mientras_el_enemigo_se_resiente_del_anterior_no_cuenta()
	{
		Enemigo enemigo = Ayuda.EnemigoConRuta(Ayuda.Delante, 0, Ayuda.Delante);
		enemigo.distaciaAtaque = 0;
		Ayuda.Espadazo();
		Nivel.Correr(0.15f);
		enemigo.transform.position = jugador.position + jugador.forward * 0.2f;
		Ayuda.Espadazo();
		// Three hits kill, per the test above, so 2 left means the swing 0.15 s after the first
		// did not count.
		Assert.Equal(2, enemigo.toquesDeVida);
	}

	[Fact]
	public void La_gallina_pasea_descansa_y_come_se_aparta_de_lo_que_tiene_delante_y_avisa_con_el_jugador_cerca()
	{
		Vector3 centro = new Vector3(3, 0.05f, 3);
		Ayuda.Encierro(centro);
		// A fixed seed gives the same random choices on every run, so the chicken's wandering is
		// repeatable.
		Random.InitState(1);
		Gallina libre = Ayuda.Gallina(centro);
		Gallina cercana = Ayuda.Gallina(new Vector3(0.3f, 0.05f, 0));
		for (int segundo = 0; segundo < 20; segundo++)
		{
			Nivel.Correr(1);
			Vector3 d = libre.transform.position - centro;
			Assert.True(Mathf.Abs(d.x) < 0.4f && Mathf.Abs(d.z) < 0.4f);
		}
		Animator animator = libre.GetComponent<Animator>();
		// The stub Animator keeps every trigger once set, so these reads tell whether each state
		// happened at some point in the 20 s.
		Assert.True(animator.GetBool("idle") && animator.GetBool("walk") && animator.GetBool("feed") && !animator.GetBool("warning"));
		Assert.True(cercana.GetComponent<Animator>().GetBool("warning"));
	}

	[Fact]
	public void El_patron_va_de_hito_en_hito_a_sus_velocidades_para_1_s_activa_sus_patrones_y_vuelve_a_empezar()
	{
		GameObject[] hitos = { Nivel.Objeto("A", new Vector3(1, 5, 0)), Nivel.Objeto("B", new Vector3(1, 5, 1)) };
		// The pattern on B's own object starts disabled; the test expects the mover to enable it
		// only after reaching B.
		ComportamientoPatron enB = hitos[1].AddComponent<ComportamientoPatron>();
		enB.enabled = false;
		ComportamientoPatron patron = Nivel.Objeto("Movil", new Vector3(0, 5, 0)).AddComponent<ComportamientoPatron>();
		patron.HitosPatronMovimiento = hitos;
		patron.VelocidadesPatronMovimiento = new[] { 0.5f, 1 };
		Transform movil = patron.transform;
		// At 0.5 units per second toward A, x is 0.5 after 1 s; the next second ends near 0.8, and
		// x must then hold through the stop.
		Nivel.Correr(1);
		Assert.Equal(0.5f, movil.position.x, 2);
		Nivel.Correr(1);
		Assert.Equal(0.8f, movil.position.x, 1);
		float parado = movil.position.x;
		Nivel.Correr(0.4f);
		Assert.Equal(parado, movil.position.x);
		Assert.False(enB.enabled);
		Nivel.Correr(1.5f);
		Assert.True(enB.enabled);
		float enBz = movil.position.z;
		Nivel.Correr(1.5f);
		// After B the mover heads back toward A, whose z is 0, so its z falls.
		Assert.True(movil.position.z < enBz - 0.1f);
	}

	[Fact]
	public void La_meta_quita_la_llave_y_la_espada_maestra_y_a_1_s_carga_el_siguiente_nivel()
	{
		globalVariables.llaveDeLaEscena = globalVariables.masterSwordEnabled = true;
		GameObject meta = Nivel.Objeto("MetaCollider", jugador.position, Vector3.one * 0.2f);
		meta.AddComponent<AudioSource>();
		meta.AddComponent<ColliderMeta>().colisionador = meta.GetComponent<Collider>();
		meta.AddComponent<ButtonSettings>().nivelCargar = "Nivel2";
		Engine.Frame(Nivel.Frame);
		Assert.False(globalVariables.llaveDeLaEscena || globalVariables.masterSwordEnabled);
		// The next level must load between 0.96 and 1.02 s after the frame that cleared the flags.
		Nivel.Correr(0.96f);
		Assert.Null(Engine.loadedScene);
		Nivel.Correr(0.06f);
		Assert.Equal("Nivel2", Engine.loadedScene);
	}
}
