using UnityEngine;

public class llaveCofre : MonoBehaviour {

	int velocidad = 180;
	public AudioClip sonidoTecla;
	public GameObject sombra;

    public GameObject spkRs;

	// Use this for initialization
	void Start () {

        //PARA LA LLAMADA A LANZAR POR RAYCAST
        int layerMask = 1 << 2;
        // Ignores layer 2 when finding the ground below.
        layerMask = ~layerMask;
        RaycastHit hit;
        // The shadow is placed only once because the key spins in place and never moves.
        if (Physics.Raycast(transform.position, -Vector3.up, out hit, 100.0f, layerMask))
        {
            sombra.transform.position = hit.point + Vector3.up * 0.007f;
        }
        else
        {
            sombra.transform.position = new Vector3(0, -20000f, 0);
        }

        //comprobar si tenemos sombras reales
        if (QualitySettings.shadows == ShadowQuality.Disable) {
			sombra.GetComponent<Renderer>().enabled = true;
		} else {
			sombra.GetComponent<Renderer>().enabled = false;
		}
	}
	
	// Update is called once per frame
	void Update () {
		transform.Rotate (0, velocidad * Time.deltaTime, 0);
	}
    
		//OnTriggerEnter
	void OnTriggerEnter(Collider other){
		//si es el player

		if (other.gameObject.tag == "Player") {
			//variable en true de llave de esta escena :
			globalVariables.llaveDeLaEscena = true;

            //instanciar particulas
            Instantiate(spkRs, transform.position, transform.rotation);

			GetComponent<AudioSource>().PlayOneShot(sonidoTecla);
			// Hidden and disabled instead of destroyed at once so the sound can finish within the
			// 1 s delay.
			GetComponent<Renderer>().enabled = false;
			GetComponent<Collider>().enabled = false;
			sombra.GetComponent<Renderer>().enabled = false;

			Destroy(gameObject, 1f);
		}
	}
}
