/*
 * Drives a patrolling enemy that charges the player, is knocked back by sword hits and can fall
 * off ledges. Update runs a small state machine in which the current state picks IrHaciaPlayer,
 * Herido, Morir, CaerMorir or SeguirRuta, with actionTime as the countdown every state sets and
 * reads. After moving, a downward sphere cast places the blob shadow, eases flying enemies onto
 * the ground, or starts a fall for ground enemies with nothing close beneath; a second cast along
 * the frame's movement undoes moves into obstacles.
 */
using UnityEngine;

public class Enemigo : MonoBehaviour
{
	public GameObject enemyExplosion;
	public GameObject sparks;
	public GameObject fallingSmoke;
	public Transform sombra;
	public Transform[] HitosPatronMovimiento;
	public float[] VelocidadesPatronMovimiento;
	public bool invertirCaminoPatron;
	int hitoSiguiente = 0;

	public AudioClip sonidoMuerte;

	public bool terrestre = true;
	public int toquesDeVida = 3;
	public float distaciaAtaque = 0.3f;
	public float velocidadMovimientoAtaque = 0.4f;

	float actionTime;
	enum stateEnum
	{
		none,
		move,
		attack,
		hitted,
		die,
		falling
	}

	stateEnum state = stateEnum.move;
	Transform player;
	float playerDist = 100f;
	Vector3 vectorImpulso;
	float distanciaCaida;
	float hitoDist = 100f;
	Vector3 oldPos;
	Animator animator;

	// Use this for initialization
	void Start ()
	{
		player = GameObject.Find ("preHeroe").transform;
		vectorImpulso = Vector3.zero;
		animator = GetComponent<Animator> ();

		// The blob shadow is shown only when real shadows are disabled in quality settings.
		if (QualitySettings.shadows == ShadowQuality.Disable) {
			sombra.GetComponent<Renderer> ().enabled = true;
		} else {
			sombra.GetComponent<Renderer> ().enabled = false;
		}

		oldPos = transform.position;
	}

	// Update is called once per frame
	void Update ()
	{
		if (actionTime > 0) {
			actionTime -= Time.deltaTime;
		}

		oldPos = transform.position;


		// Distance to the player ignores height by using the enemy's own y.
		playerDist = Vector3.Distance (new Vector3 (player.position.x, transform.position.y, player.position.z), transform.position);

		// An attack starts only outside the hitted state and once the previous action's timer has
		// nearly run out.
		if (playerDist < distaciaAtaque && state != stateEnum.hitted && actionTime < 0.1f) {
			state = stateEnum.attack;
			actionTime = 1f;
			animator.SetTrigger ("AttackOn");
		}

		switch (state) {
			case stateEnum.attack:
				IrHaciaPlayer ();
				break;
			case stateEnum.hitted:
				Herido ();
				break;
			case stateEnum.die:
				Morir ();
				break;
			case stateEnum.falling:
				CaerMorir ();
				break;
			default:
				SeguirRuta ();
				break;
		}
		// 1024 | 4 sets the bits for layers 10 and 2; inverting excludes those layers from both
		// sphere casts.
		LayerMask layerMask = 1024 | 4;
		layerMask = ~layerMask;

		RaycastHit hit;
		if (Physics.SphereCast (transform.position + Vector3.up * 0.1f, 0.01f, -Vector3.up, out hit, 100, layerMask)) {
			if (hit.distance < 0.35f) {
				if (!terrestre) {
					// Moving halfway toward a point 0.02 above the ground each frame eases flying
					// enemies onto it.
					transform.position = (transform.position + (hit.point + Vector3.up * 0.02f))*0.5f;
				}
			} else {
				if (terrestre) {
					if (state == stateEnum.move || state == stateEnum.attack) {
						// The fall depth is the gap below minus 0.2; actionTime 4.4 leaves
						// CaerMorir idle for 0.4 seconds, the same delay as the smoke.
						distanciaCaida = hit.distance - 0.2f;
						state = stateEnum.falling;
						actionTime = 4.4f;
						Invoke ("InstanciarHumoCaida", 0.4f);
					}
				}
			}
			
			sombra.position = hit.point + Vector3.up * 0.007f;
			sombra.LookAt (sombra.position + hit.normal);
			sombra.Rotate (180, 0, 0);
		} else {
			sombra.position = new Vector3 (0, -20000, 0);
			if (terrestre) {
				if (state == stateEnum.move || state == stateEnum.attack) {
					distanciaCaida = 100;
					state = stateEnum.falling;
					actionTime = 4.4f;
					Invoke ("InstanciarHumoCaida", 0.4f);
				}
			}
		}
		// Sweeps from the previous position along this frame's displacement; any hit restores the
		// previous position.
		if (state != stateEnum.falling) {
			Vector3 movimiento = transform.position - oldPos;
			float distanciaMovimiento = movimiento.magnitude;
			movimiento.Normalize ();
			Vector3 origenMovimiento = oldPos + Vector3.up * 0.05f;
			if (terrestre) {
				if (Physics.SphereCast (origenMovimiento, 0.01f, movimiento, out hit, distanciaMovimiento, layerMask)) {
					transform.position = oldPos;
				}
			}
		}
	}

	void IrHaciaPlayer ()
	{
		Vector3 posToPlayer = new Vector3 (player.position.x, transform.position.y, player.position.z);
		// The charge ends within 0.12 units of the player, or once actionTime drops below 0.2,
		// about 0.8 seconds after it began; resetting actionTime to 1 delays the next attack by
		// roughly 0.9 seconds.
		if (playerDist < 0.12f) {
			state = stateEnum.move;
			actionTime = 1f;
		} else {
			transform.LookAt (posToPlayer);
			transform.position += transform.forward * velocidadMovimientoAtaque * Time.deltaTime;
		}
		if (actionTime < 0.2f) {
			state = stateEnum.move;
			actionTime = 1f;
		}
	}

	void Herido ()
	{
		float velocidad = 1f;
		// vectorImpulso points toward the player, so subtracting it pushes the enemy away; scaling
		// by actionTime squared eases it out, 1 unit per second at first and 0.25 at actionTime
		// 0.5.
		transform.position -= vectorImpulso * velocidad * Time.deltaTime * (actionTime * actionTime);
		if (actionTime < 0.1f) {
			state = stateEnum.move;
		}
	}

	void Morir ()
	{
		float velocidad = 1f;
		// Same knock-back as Herido with no exit; OnTriggerEnter has already scheduled the
		// explosion and the destruction.
		transform.position -= vectorImpulso * velocidad * Time.deltaTime * (actionTime * actionTime);
	}

	void CaerMorir ()
	{
		// velocidad is a drop applied each frame that grows with time, 0.075 units at actionTime
		// 3.9. Landing while it exceeds 0.35, after more than about 0.47 seconds of falling,
		// explodes the enemy; a shorter fall returns it to its route.
		if (actionTime < 4f) {
			float velocidad = (4f - actionTime);
			velocidad *= 0.75f;
			distanciaCaida -= velocidad;
			if (distanciaCaida < 0) {
				if (velocidad > 0.35f) {
					Instantiate (enemyExplosion, transform.position, transform.rotation);
					Destroy (gameObject);
				} else {
					state = stateEnum.move;
					actionTime = 0;
				}
			}

			transform.position -= new Vector3 (0, velocidad, 0);
		}
	}

	void SeguirRuta ()
	{
		Vector3 posToHito = new Vector3 (HitosPatronMovimiento [hitoSiguiente].position.x, transform.position.y, HitosPatronMovimiento [hitoSiguiente].position.z);

		hitoDist = Vector3.Distance (posToHito, transform.position);

		// A 0.9 percent chance each frame reverses the direction of travel along the route.
		if (Random.Range (0f, 100f) > 99.1f) {
			invertirCaminoPatron = !invertirCaminoPatron;
		}

		// Within 0.12 units the index steps forward or back, wrapping at either end; the speed
		// used below belongs to the new index.
		if (hitoDist < 0.12f) {
			if (invertirCaminoPatron) {
				hitoSiguiente--;
				if(hitoSiguiente < 0){
					hitoSiguiente = HitosPatronMovimiento.Length-1;
				}
			} else {
				hitoSiguiente++;
				if(hitoSiguiente > HitosPatronMovimiento.Length-1){
					hitoSiguiente = 0;
				}
			}
		} 
		

		transform.LookAt (posToHito);
		transform.position += transform.forward * VelocidadesPatronMovimiento [hitoSiguiente] * Time.deltaTime;
	}

	void InstanciarHumoCaida(){
		Instantiate(fallingSmoke, transform.position + new Vector3(0f,0.1f,0f), transform.rotation);
	}

	void InstanciarExplosion(){
		Instantiate(enemyExplosion, transform.position + new Vector3(0f,0.1f,0f), transform.rotation);
	}

	void OnTriggerEnter (Collider other)
	{
		// Hits arriving during the knock-back are ignored, so each costs at most one life until it
		// ends.
		if (other.gameObject.tag == "HazEspada" && state != stateEnum.hitted) {
			toquesDeVida--;
			Instantiate (sparks, other.transform.position + other.transform.forward * 0.05f, transform.rotation);
			// The last hit disables the collider, plays the death sound, spawns the explosion at
			// 0.85 seconds and destroys the object at 1 second.
			if (toquesDeVida < 1) {
				state = stateEnum.die;
				actionTime = 1f;
				vectorImpulso = new Vector3 (player.position.x, transform.position.y, player.position.z) - transform.position;
				vectorImpulso.Normalize ();

				GetComponent<AudioSource>().PlayOneShot(sonidoMuerte);
				Invoke("InstanciarExplosion",0.85f);

				Destroy(gameObject,1f);


				animator.SetTrigger ("DeadOn");
				GetComponent<Collider> ().enabled = false;
			} else {
				state = stateEnum.hitted;
				actionTime = 1f;
				vectorImpulso = new Vector3 (player.position.x, transform.position.y, player.position.z) - transform.position;
				vectorImpulso.Normalize ();

				GetComponent<AudioSource>().PlayOneShot(sonidoMuerte);

				animator.SetTrigger ("HitOn");
			}

		}
	}
}
