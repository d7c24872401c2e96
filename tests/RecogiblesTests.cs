/*
 * Tests for pickups and breakable props. Each test builds its objects through the Nivel, Ayuda and
 * Engine helpers and advances time with Nivel.Correr or single Engine.Frame steps. It then checks
 * globalVariables, transforms, or whether named objects still exist. Objects placed at
 * jugador.position count as touched by the player.
 */
using UnityEngine;
using Xunit;

public class RecogiblesTests
{
	/// <summary>
	/// Stepping Engine.Frame by F moves one frame, which gives a pickup the chance to detect the
	/// player.
	/// </summary>
	const float F = Nivel.Frame;
	/// <summary>
	/// xUnit builds a new instance for every test, so each test gets its own player Transform.
	/// </summary>
	readonly Transform jugador = Ayuda.Nuevo();

	[Fact]
	public void RupiaImpulso_sube_y_baja_al_saltar_y_al_tocarla_suma_su_valor()
	{
		RupiaImpulso rupia = Nivel.RupiaImpulso(new Vector3(1, 0.1f, 0), false);
		rupia.ValorRupia = 5;
		rupia.Jump();
		// After 0.4 s the rupee must be above 0.2. After a further 0.5 s it must be back to its
		// starting 0.1 to one decimal.
		Nivel.Correr(0.4f);
		Assert.True(rupia.transform.position.y > 0.2f);
		Nivel.Correr(0.5f);
		Assert.Equal(0.1f, rupia.transform.position.y, 1);
		rupia.transform.position = jugador.position;
		Engine.Frame(F);
		Assert.Equal(5, globalVariables.rupias);
	}

	[Fact]
	public void Un_corazon_bota_al_saltar_da_un_punto_sin_pasar_del_maximo_y_se_gasta_igual()
	{
		// Both hearts share one spot, but only the first jumps. The second is there to check the
		// cap and the despawn.
		Heart[] corazones = { Nivel.Corazon(new Vector3(1, 0.1f, 0), false), Nivel.Corazon(new Vector3(1, 0.1f, 0), false) };
		corazones[0].Jump();
		Nivel.Correr(0.4f);
		Assert.True(corazones[0].transform.position.y > 0.2f);
		foreach (Heart corazon in corazones)
		{
			corazon.transform.position = jugador.position;
			Engine.Frame(F);
			// Life starts at 3, as the apple test shows. The first heart raises it to 4, and the
			// second must leave it at 4 while still being used up.
			Assert.Equal(4, globalVariables.vida);
		}
		Nivel.Correr(1);
		Assert.Null(GameObject.Find("Corazon"));
	}

	[Fact]
	public void La_manzana_se_para_a_los_3_s_entonces_da_un_punto_y_sin_recoger_dura_20_s()
	{
		apple recogida = Ayuda.Manzana(jugador.position, false);
		Ayuda.Manzana(new Vector3(1, 0.1f, 0), false);
		// At 2.9 s nothing has happened yet. After another 0.2 s, 3.1 s in total, the apple at the
		// player has stopped and given one point.
		Nivel.Correr(2.9f);
		Assert.Equal(3, globalVariables.vida);
		Nivel.Correr(0.2f);
		Assert.Equal(4, globalVariables.vida);
		Assert.Equal(RigidbodyConstraints.FreezeAll, recogida.GetComponent<Rigidbody>().constraints);
		// This brings the total to 19.9 s, so the apple left untouched must still exist. At 20.1 s
		// it must be gone.
		Nivel.Correr(16.8f);
		Assert.NotNull(GameObject.Find("Manzana"));
		Nivel.Correr(0.2f);
		Assert.Null(GameObject.Find("Manzana"));
	}

	[Fact]
	public void El_hada_se_aparta_de_lo_que_tiene_delante_cura_del_todo_y_gira_3_s_alrededor_del_jugador()
	{
		Vector3 centro = new Vector3(3, 0.3f, 3);
		Ayuda.Encierro(centro);
		// The fixed seed makes the free fairy's movement repeatable inside the enclosure.
		Random.InitState(1);
		Fairy libre = Nivel.Hada(centro, false);
		// Life starts at 1, so a full heal to 4 can be seen.
		globalVariables.vida = 1;
		Nivel.Hada(jugador.position, false).name = "Tomada";
		for (int segundo = 1; segundo < 20; segundo++)
		{
			Nivel.Correr(1);
			Vector3 d = libre.transform.position - centro;
			Assert.True(Mathf.Abs(d.x) < 0.4f && Mathf.Abs(d.z) < 0.4f && d.y < 0.4f);
			Transform tomada = GameObject.Find("Tomada")?.transform;
			Assert.Equal(segundo <= 3, tomada != null);
			// Setting the player's height to the fairy's height measures only the horizontal orbit
			// radius, which must be 0.12.
			if (tomada != null) Assert.Equal(0.12f, Vector3.Distance(tomada.position, jugador.position + Vector3.up * (tomada.position.y - jugador.position.y)), 3);
		}
		Assert.Equal(4, globalVariables.vida);
		// After the 19 loop seconds, another 1.1 s must remove the free fairy too.
		Nivel.Correr(1.1f);
		Assert.Null(GameObject.Find("Hada"));
	}

	[Fact]
	public void La_llave_da_la_llave_de_la_escena()
	{
		Ayuda.Llave(jugador.position);
		Engine.Frame(F);
		Assert.True(globalVariables.llaveDeLaEscena);
		Assert.NotNull(GameObject.Find("Chispa(Clone)"));
		Nivel.Correr(1);
		Assert.Null(GameObject.Find("Llave"));
	}

	[Fact]
	public void La_espada_maestra_gira_y_al_tocarla_da_la_espada_maestra()
	{
		masterSwordItem espada = Nivel.Recogible<masterSwordItem>("EspadaMaestra", new Vector3(1, 0.1f, 0));
		Nivel.Correr(0.5f);
		// Half a second must leave the sword at 60° yaw with a 90° roll.
		Assert.Equal(60, espada.transform.eulerAngles.y, 1);
		Assert.Equal(90, espada.transform.eulerAngles.z, 1);
		espada.transform.position = jugador.position;
		Engine.Frame(F);
		Assert.True(globalVariables.masterSwordEnabled);
	}

	[Fact]
	public void El_cofre_sin_llave_dice_que_no_1_5_s_y_con_llave_abre_la_tapa_y_da_su_objeto_una_vez()
	{
		GameObject o = Nivel.Objeto("Cofre", jugador.position, Vector3.one * 0.2f);
		o.AddComponent<AudioSource>();
		Cofre cofre = o.AddComponent<Cofre>();
		cofre.pivot = Nivel.Objeto("Tapa", jugador.position, padre: o.transform).transform;
		cofre.particles = o.AddComponent<ParticleSystem>();
		cofre.item = Engine.Prefab("Tesoro");
		Collider colisionador = o.GetComponent<Collider>();
		Engine.Frame(F);
		// The chest's collider is off at 1.46 s and back on after 0.04 s more. That fixes the
		// refusal at about 1.5 s.
		Nivel.Correr(1.46f);
		Assert.False(colisionador.enabled);
		Nivel.Correr(0.04f);
		Assert.True(colisionador.enabled);
		globalVariables.llaveDeLaEscena = true;
		// With the key, 1.9 s later the lid has swung past 200° on x but the treasure is not out
		// yet. It appears 0.2 s later, 0.18 above the chest.
		Nivel.Correr(1.9f);
		Assert.Null(GameObject.Find("Tesoro(Clone)"));
		Assert.True(cofre.pivot.eulerAngles.x > 200);
		Nivel.Correr(0.2f);
		Assert.Equal(o.transform.position.y + 0.18f, GameObject.Find("Tesoro(Clone)").transform.position.y, 3);
		Quaternion tapa = cofre.pivot.rotation;
		// The lid must not move again during the next second, which shows the opening runs only
		// once.
		Nivel.Correr(1);
		Assert.Equal(tapa, cofre.pivot.rotation);
	}

	[Fact]
	public void La_caja_golpeada_se_vuelve_sus_piezas()
	{
		GameObject caja = Nivel.Objeto("Caja", Ayuda.Delante, Vector3.one * 0.1f, false, 0);
		caja.AddComponent<BreakeableBox>().boxPieces = Engine.Prefab("Piezas");
		Ayuda.Espadazo();
		Assert.Null(GameObject.Find("Caja"));
		// The pieces are spawned 0.1 above the box's position.
		Assert.Equal(Ayuda.Delante.y + 0.1f, GameObject.Find("Piezas(Clone)").transform.position.y, 3);
	}

	[Fact]
	public void El_jarron_suelta_un_hada_un_corazon_o_una_rupia_segun_el_azar_y_se_rompe()
	{
		// Each seed picks one drop: 14 gives a fairy, 1 a heart and 0 a rupee.
		foreach (var (semilla, objeto) in new[] { (14, "Hada"), (1, "Corazon"), (0, "RupiaImpulso") })
		{
			Ayuda.Nuevo();
			Nivel.Jarron(Ayuda.Delante);
			Random.InitState(semilla);
			Ayuda.Espadazo();
			Assert.NotNull(GameObject.Find(objeto + "(Clone)"));
		}
		// The broken pot is still active at 1.8 s and gone at 2.0 s. A pot named Jarron lasts
		// until after 3.0 s.
		Nivel.Correr(1.8f);
		Assert.True(GameObject.Find("JarronRoto(Clone)").activeSelf);
		Nivel.Correr(0.2f);
		Assert.Null(GameObject.Find("JarronRoto(Clone)"));
		Assert.NotNull(GameObject.Find("Jarron"));
		Nivel.Correr(1);
		Assert.Null(GameObject.Find("Jarron"));
	}

	[Fact]
	public void El_arbusto_tocado_solo_se_menea_y_la_espada_lo_corta_en_tronco_hojas_y_a_veces_un_objeto()
	{
		ArbustoInteraccion tocado = Arbusto("Tocado", jugador.position);
		Arbusto("Cortado", Ayuda.Delante);
		Random.InitState(2);
		Ayuda.Espadazo();
		// The bush at the player only plays the shake animation and changes its y scale.
		Assert.True(tocado.ArbustoAni.IsPlaying("MeneoArbusto"));
		Assert.NotEqual(1, tocado.transform.localScale.y);
		foreach (string objeto in new[] { "Tronco(Clone)", "Hojas(Clone)", "Corazon(Clone)" }) Assert.NotNull(GameObject.Find(objeto));
		Nivel.Correr(1);
		Assert.Null(GameObject.Find("Cortado"));
		Assert.NotNull(GameObject.Find("Tocado"));
	}

	static ArbustoInteraccion Arbusto(string nombre, Vector3 posicion)
	{
		GameObject o = Nivel.Objeto(nombre, posicion, Vector3.one * 0.1f);
		o.AddComponent<AudioSource>();
		Nivel.Objeto("Modelo", posicion, padre: o.transform).AddComponent<Renderer>();
		ArbustoInteraccion arbusto = o.AddComponent<ArbustoInteraccion>();
		arbusto.ArbustoAni = o.AddComponent<Animation>();
		arbusto.tronco = Engine.Prefab("Tronco");
		arbusto.hojas = Engine.Prefab("Hojas");
		arbusto.corazon = Nivel.Corazon(posicion, true).gameObject;
		arbusto.hada = Nivel.Hada(posicion, true).gameObject;
		arbusto.rupia = Nivel.RupiaImpulso(posicion, true).gameObject;
		return arbusto;
	}

	[Fact]
	public void El_arbol_se_mece_y_la_espada_lo_sacude_mas_y_suelta_hojas_chispas_y_a_veces_una_manzana()
	{
		GameObject o = Nivel.Objeto("Arbol", Ayuda.Delante, Vector3.one * 0.1f, false, 0);
		ArbolMeneo arbol = o.AddComponent<ArbolMeneo>();
		arbol.copaArbol = Nivel.Objeto("Copa", Ayuda.Delante + Vector3.up, padre: o.transform).transform;
		arbol.hojas = Engine.Prefab("Hojas");
		arbol.sparcks = Engine.Prefab("Chispas");
		arbol.apple = Ayuda.Manzana(Vector3.zero, true).gameObject;
		// The sway is measured before the hit, so the hit can be compared with it.
		float quieto = Meneo(arbol.copaArbol);
		Random.InitState(4);
		Ayuda.Espadazo();
		Assert.True(quieto > 0 && Meneo(arbol.copaArbol) > 2 * quieto);
		Assert.NotNull(GameObject.Find("Hojas(Clone)"));
		Assert.NotNull(GameObject.Find("Chispas(Clone)"));
		// The dropped apple must appear 0.5 above the tree and 0.2 from it horizontally.
		Vector3 manzana = GameObject.Find("Manzana(Clone)").transform.position - o.transform.position;
		Assert.Equal(0.5f, manzana.y, 3);
		Assert.Equal(0.2f, new Vector3(manzana.x, 0, manzana.z).magnitude, 3);
	}

	// Lo más que se estira la copa en un segundo.
	static float Meneo(Transform copa)
	{
		float maximo = 0;
		for (int i = 0; i < 50; i++)
		{
			Engine.Frame(F);
			// The sway is the largest absolute distance of the crown's z scale from 1 over 50
			// steps of F.
			maximo = System.Math.Max(maximo, Mathf.Abs(copa.localScale.z - 1));
		}
		return maximo;
	}
}
