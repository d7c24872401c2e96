using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Un nivel pequeño, construido en código como lo guardaría una escena de Unity: el suelo, la cámara,
/// GameEstate con su HUD y el jugador "preHeroe" con las partes que lee Player; y los objetos que se
/// ponen en él. Lo usan el ejemplo y las pruebas.
/// </summary>
public static class Nivel
{
	public const float Frame = 0.02f;

	public static Player player;
	public static EstateRupias estado;
	public static Image barraVida;

	public static void Construir()
	{
		Engine.NewScene();
		Objeto("Suelo", new Vector3(0, -0.5f, 0), new Vector3(20, 1, 20), false, 0);

		GameObject contenedor = new GameObject("CameraContainer");
		GameObject camara = Objeto("Main Camera", Vector3.zero, padre: contenedor.transform);
		camara.tag = "MainCamera";
		camara.AddComponent<Camera>();
		contenedor.transform.eulerAngles = new Vector3(0, 180, 0);

		GameObject hud = new GameObject("GameEstate");
		estado = hud.AddComponent<EstateRupias>();
		estado.nivelDead = "Nivel1";
		estado.rupiasCountText = Objeto("RupiasTexto", Vector3.zero, padre: hud.transform).AddComponent<Text>();
		estado.fpsCountText = Objeto("FpsTexto", Vector3.zero, padre: hud.transform).AddComponent<Text>();
		barraVida = Objeto("BarraVida", Vector3.zero, padre: hud.transform).AddComponent<Image>();

		GameObject heroe = Objeto("preHeroe", new Vector3(0, 0.115f, 0), new Vector3(0.1f, 0.2f, 0.1f), false, 9);
		heroe.tag = "Player";
		heroe.AddComponent<Animator>();
		heroe.AddComponent<Rigidbody>();
		player = heroe.AddComponent<Player>();
		player.audioS = heroe.AddComponent<AudioSource>();
		player.healthBar = barraVida;
		player.geometria = Objeto("Geometria", heroe.transform.position, padre: heroe.transform).transform;
		player.sombra = Sombra(heroe).transform;
		player.lanzadorGolpe = Objeto("LanzadorGolpe", new Vector3(0, 0.115f, 0.1f), padre: heroe.transform).transform;
		player.polvoSuelo = Objeto("PolvoSuelo", heroe.transform.position, padre: heroe.transform).AddComponent<ParticleSystem>();

		// El golpe de la espada: un trigger "HazEspada" con los dos efectos de la espada maestra, apagados.
		GameObject golpe = Engine.Prefab("GolpeEspada");
		golpe.tag = "HazEspada";
		golpe.layer = 2;
		Caja(golpe, Vector3.one * 0.15f, true);
		Objeto("EfectoA", Vector3.zero, padre: golpe.transform).SetActive(false);
		Objeto("EfectoB", Vector3.zero, padre: golpe.transform).SetActive(false);
		player.colliderAtaque = golpe;
	}

	/// <summary>Corre los frames de tantos segundos.</summary>
	public static void Correr(float segundos)
	{
		for (float t = 0; t < segundos - Frame / 2; t += Frame) Engine.Frame(Frame);
	}

	/// <summary>Un objeto de la escena, con un collider de caja del tamaño dado (ninguno si es cero).</summary>
	public static GameObject Objeto(string nombre, Vector3 posicion, Vector3 tamaño = default, bool trigger = true, int capa = 2, Transform padre = null)
	{
		GameObject o = new GameObject(nombre) { layer = capa };
		o.transform.parent = padre;
		o.transform.position = posicion;
		if (tamaño.magnitude > 0) Caja(o, tamaño, trigger);
		return o;
	}

	/// <summary>Un collider de caja del tamaño dado.</summary>
	public static void Caja(GameObject o, Vector3 tamaño, bool trigger)
	{
		Collider c = o.AddComponent<Collider>();
		c.size = tamaño;
		c.isTrigger = trigger;
	}

	public static GameObject Sombra(GameObject padre)
	{
		GameObject sombra = Objeto("Sombra", padre.transform.position, padre: padre.transform);
		sombra.AddComponent<Renderer>();
		return sombra;
	}

	/// <summary>Un objeto que el jugador recoge (o su prefab): trigger en la capa 2, con modelo, sonido y sombra.</summary>
	public static T Recogible<T>(string nombre, Vector3 posicion, bool prefab = false) where T : MonoBehaviour, new()
	{
		GameObject o = prefab ? Engine.Prefab(nombre) : new GameObject(nombre);
		o.layer = 2;
		o.transform.position = posicion;
		Caja(o, Vector3.one * 0.1f, true);
		o.AddComponent<Renderer>();
		o.AddComponent<AudioSource>();
		Sombra(o);
		return o.AddComponent<T>();
	}

	public static Rupia Rupia(Vector3 posicion, int valor)
	{
		Rupia rupia = Recogible<Rupia>("Rupia", posicion);
		// El modelo está de pie: su eje Z, sobre el que gira, apunta arriba.
		rupia.transform.eulerAngles = new Vector3(-90, 0, 0);
		rupia.sombra = rupia.transform.GetChild(0).gameObject;
		rupia.spkRs = Engine.Prefab("Chispa");
		rupia.ValorRupia = valor;
		return rupia;
	}

	public static RupiaImpulso RupiaImpulso(Vector3 posicion, bool prefab)
	{
		RupiaImpulso rupia = Recogible<RupiaImpulso>("RupiaImpulso", posicion, prefab);
		rupia.sombra = rupia.transform.GetChild(0).gameObject;
		rupia.spkRs = Engine.Prefab("Chispa");
		return rupia;
	}

	public static Heart Corazon(Vector3 posicion, bool prefab)
	{
		Heart corazon = Recogible<Heart>("Corazon", posicion, prefab);
		corazon.sombra = corazon.transform.GetChild(0).gameObject;
		return corazon;
	}

	public static Fairy Hada(Vector3 posicion, bool prefab)
	{
		Fairy hada = Recogible<Fairy>("Hada", posicion, prefab);
		hada.sombra = hada.transform.GetChild(0).gameObject;
		hada.fairy = Objeto("Figura", posicion, padre: hada.transform).transform;
		return hada;
	}

	/// <summary>Un jarrón con lo que suelta: un hada, un corazón o una rupia, y su jarrón roto.</summary>
	public static ComportamientoItemContenedor Jarron(Vector3 posicion)
	{
		GameObject o = Objeto("Jarron", posicion, Vector3.one * 0.12f, false, 0);
		o.AddComponent<Renderer>();
		o.AddComponent<AudioSource>();
		ComportamientoItemContenedor jarron = o.AddComponent<ComportamientoItemContenedor>();
		jarron.hada = Hada(Vector3.zero, true).gameObject;
		jarron.corazon = Corazon(Vector3.zero, true).gameObject;
		jarron.rupia = RupiaImpulso(Vector3.zero, true).gameObject;
		jarron.PrefabJarronAnimado = Engine.Prefab("JarronRoto");
		jarron.PrefabJarronAnimado.SetActive(false);
		return jarron;
	}
}
