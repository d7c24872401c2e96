using System.Reflection;
using UnityEngine;

/// <summary>Lo que las pruebas añaden al nivel del ejemplo (example/Nivel.cs).</summary>
static class Ayuda
{
	/// <summary>Delante del jugador recién puesto, donde cae el golpe de su espada.</summary>
	public static readonly Vector3 Delante = new Vector3(0, 0.1f, 0.2f);

	/// <summary>El nivel nuevo, con el jugador ya en el suelo; devuelve el jugador.</summary>
	public static Transform Nuevo()
	{
		globalVariables.vida = 3;
		globalVariables.rupias = 0;
		globalVariables.masterSwordEnabled = false;
		globalVariables.llaveDeLaEscena = false;
		Nivel.Construir();
		Nivel.Correr(0.5f);
		return Nivel.player.transform;
	}

	/// <summary>Paredes alrededor del centro, a 0.4 de él, y un techo.</summary>
	public static void Encierro(Vector3 centro)
	{
		foreach (Vector3 lado in new[] { Vector3.right, -Vector3.right, Vector3.forward, -Vector3.forward, Vector3.up })
		{
			Nivel.Objeto("Pared", centro + lado * 1.4f, Vector3.one * 2, false, 0);
		}
	}

	public static void Espadazo()
	{
		Engine.Press("Fire2");
		Nivel.Correr(0.2f);
	}

	/// <summary>Un campo privado [SerializeField], como lo pone el inspector de Unity.</summary>
	public static void Poner(object componente, string campo, object valor)
	{
		componente.GetType().GetField(campo, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(componente, valor);
	}

	/// <summary>Un objeto que toca al jugador desde el frame siguiente: sale de la escena y vuelve.</summary>
	public static void Tocar(GameObject objeto)
	{
		objeto.SetActive(false);
		Engine.Frame(Nivel.Frame);
		objeto.SetActive(true);
		Engine.Frame(Nivel.Frame);
	}

	public static GameObject Enemigo(Vector3 posicion)
	{
		GameObject enemigo = Nivel.Objeto("Enemigo", posicion, Vector3.one * 0.1f, true, 10);
		enemigo.tag = "Enemy";
		return enemigo;
	}

	/// <summary>Un Enemigo que recorre sus hitos a la velocidad dada.</summary>
	public static Enemigo EnemigoConRuta(Vector3 posicion, float velocidad, params Vector3[] hitos)
	{
		GameObject o = Enemigo(posicion);
		o.AddComponent<Animator>();
		o.AddComponent<AudioSource>();
		Enemigo enemigo = o.AddComponent<Enemigo>();
		enemigo.sombra = Nivel.Sombra(o).transform;
		enemigo.HitosPatronMovimiento = System.Array.ConvertAll(hitos, h => Nivel.Objeto("Hito", h).transform);
		enemigo.VelocidadesPatronMovimiento = System.Array.ConvertAll(hitos, h => velocidad);
		enemigo.enemyExplosion = Engine.Prefab("Explosion");
		enemigo.sparks = Engine.Prefab("Chispas");
		enemigo.fallingSmoke = Engine.Prefab("Humo");
		return enemigo;
	}

	public static Gallina Gallina(Vector3 posicion)
	{
		GameObject o = Nivel.Objeto("Gallina", posicion);
		o.AddComponent<Animator>();
		Gallina gallina = o.AddComponent<Gallina>();
		gallina.sombra = Nivel.Sombra(o);
		return gallina;
	}

	/// <summary>Una manzana: cae como cuerpo rígido; su modelo tiene tres partes.</summary>
	public static apple Manzana(Vector3 posicion, bool prefab)
	{
		apple manzana = Nivel.Recogible<apple>("Manzana", posicion, prefab);
		manzana.GetComponent<Collider>().isTrigger = false;
		manzana.gameObject.AddComponent<Rigidbody>();
		manzana.sombra = manzana.transform.GetChild(0).gameObject;
		for (int i = 0; i < 3; i++) Nivel.Objeto("Parte", posicion, padre: manzana.transform).AddComponent<Renderer>();
		return manzana;
	}

	public static llaveCofre Llave(Vector3 posicion)
	{
		llaveCofre llave = Nivel.Recogible<llaveCofre>("Llave", posicion);
		llave.sombra = llave.transform.GetChild(0).gameObject;
		llave.spkRs = Engine.Prefab("Chispa");
		return llave;
	}
}
