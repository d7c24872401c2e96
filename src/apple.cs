/*
 * Dropped life pickup with a twenty-second lifespan. It tumbles under physics for its first 3
 * seconds, then freezes and becomes a trigger so the player can collect it for one life point,
 * capped at globalVariables.vidaMaxima. A blob shadow follows it when quality settings disable
 * real shadows.
 */
using UnityEngine;

public class apple : MonoBehaviour
{
	public GameObject sombra;
	public AudioClip sonidoVida;

	bool realShadows;
	bool activated;

	float lifeTime = 20f;

	// Use this for initialization
	void Start()
	{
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
		if(lifeTime < 0f){
			Destroy(gameObject);
		}

		// lifeTime starts at 20, so this switch happens once, 3 seconds after spawn.
		if(!activated && lifeTime < 17f){
			activated = true;

			GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
			GetComponent<Collider>().isTrigger = true;
		}

		if(!realShadows){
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

	}

	void OnTriggerEnter(Collider other){
		if(other.gameObject.tag == "Player"){
			GetComponent<Collider>().enabled = false;
			// Needs at least three children with renderers; hiding them and the collider while the
			// object lives one more second lets the pickup sound play.
			transform.GetChild(0).GetComponent<Renderer>().enabled = false;
			transform.GetChild(1).GetComponent<Renderer>().enabled = false;
			transform.GetChild(2).GetComponent<Renderer>().enabled = false;
			GetComponent<AudioSource>().PlayOneShot(sonidoVida);

			if(globalVariables.vida < globalVariables.vidaMaxima){
				globalVariables.vida++;
			}

			Destroy(gameObject,1f);
		}
	}
}
