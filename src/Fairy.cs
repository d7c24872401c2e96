/*
 * Flies a blinking fairy sprite around at random until the player touches it, then restores full
 * life and circles the player for 3 seconds before being destroyed; untouched, it disappears after
 * 20 seconds. The sprite faces the main camera, and when quality settings disable shadows a blob
 * shadow is placed on the surface below.
 */
using UnityEngine;

public class Fairy : MonoBehaviour
{
	public Transform fairy;
	public GameObject sombra;
	public AudioClip sonidoHada;

	Vector3 dir;
	Vector3 newDir;
	float changeTime;

	float speed = 0.26f;

	float lifeTime = 20f;
	float blinkTime;
	bool hidden;

	Transform player;

	bool realShadows;

	// Use this for initialization
	void Start()
	{
		dir = Vector3.zero;
		newDir = Vector3.zero;

		if(QualitySettings.shadows == ShadowQuality.Disable){
			sombra.GetComponent<Renderer>().enabled = true;
			realShadows = false;
		}else{
			sombra.GetComponent<Renderer>().enabled = false;
			realShadows = true;
		}
	}

	// Update is called once per frame
	void Update()
	{
		lifeTime -= Time.deltaTime;

		// dir eases 10 percent per frame toward newDir, smoothing each turn.
		dir = Vector3.Lerp(dir,newDir,0.1f);

		if(player == null){
			Move();
		}else{
			RoundingPlayer();
		}

		blinkTime -= Time.deltaTime;
		if(blinkTime<0){
			// Scaling the sprite to zero on alternate 0.12-second intervals makes it blink.
			blinkTime = 0.12f;
			hidden = !hidden;
		}

		fairy.LookAt(Camera.main.transform.position);
		if(hidden){
			fairy.localScale = new Vector3(0,0,0);
		}else{
			fairy.localScale = new Vector3(0.2f,0.26f,1);
		}

		if(!realShadows){
			// Mask 4 is layer 2; inverting ignores that layer in the raycasts.
			LayerMask layerMask = 4;
			layerMask = ~layerMask;

			RaycastHit hit;
			if(Physics.Raycast(transform.position,-Vector3.up,out hit,100,layerMask)){
				sombra.transform.position = hit.point + Vector3.up*0.007f;

				sombra.transform.LookAt(sombra.transform.position + hit.normal);
				sombra.transform.Rotate(180,0,0);
			}else{
				sombra.transform.position = new Vector3(0,-20000,0);
			}
		}
		if(lifeTime < 0){
			Destroy(gameObject);
		}
	}

	void Move(){
		transform.position += dir * speed * Time.deltaTime;
		changeTime -= Time.deltaTime;
		if(changeTime < 0){
			// A new heading comes every 0.25 to 1 second, with a narrower vertical range; an
			// obstacle within 0.25 units ahead replaces it with the surface normal, steering away.
			changeTime = Random.Range(0.25f,1f);
			newDir = new Vector3(Random.Range(-1f,1f),Random.Range(-0.7f,0.7f),Random.Range(-1f,1f));
			newDir.Normalize();
		}
		LayerMask layerMask = 4;
		layerMask = ~layerMask;

		RaycastHit hit;
		if(Physics.Raycast(transform.position,dir,out hit,0.25f,layerMask)){
			newDir = hit.normal;
		}
	}

	void RoundingPlayer(){
		// Height goes from 0.1 below the player at lifeTime 3 to 0.2 above at lifeTime 0, while
		// lifeTime*360 gives one full turn per second at radius 0.12.
		transform.position = player.position + Vector3.up*(2f-lifeTime)*0.1f;
		transform.rotation = new Quaternion();
		transform.Rotate(0,lifeTime*360,0);

		transform.position += transform.forward*0.12f;
	}

	void OnTriggerEnter(Collider other){
		if(other.gameObject.tag == "Player"){
			player = other.gameObject.transform;
			newDir = Vector3.zero;
			GetComponent<AudioSource>().PlayOneShot(sonidoHada);
			globalVariables.vida = globalVariables.vidaMaxima;
			GetComponent<Collider>().enabled = false;
			lifeTime = 3f;
		}
	}
}
