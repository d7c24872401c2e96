using UnityEngine;

/// <summary>
/// Rotating health pickup; Jump makes it bounce once after being spawned.
/// </summary>
public class Heart : MonoBehaviour {

	int velocidad = 180;
	public GameObject sombra;
	public AudioClip sonidoVida;

	float impulso;
	bool realShadows;
    // Use this for initialization
    void Start () {
        //PARA LA LLAMADA A LANZAR POR RAYCAST
        int layerMask = 1 << 2;
        layerMask = ~layerMask;
        RaycastHit hit;
        // Places the shadow once on whatever lies below, ignoring layer 2.
        if (Physics.Raycast(transform.position, -Vector3.up, out hit, 100.0f, layerMask))
        {
        
            sombra.transform.position = hit.point + Vector3.up * 0.007f;
                  
        }
        else
        {
            sombra.transform.position = new Vector3(0, -20000f, 0);
        }

        //comprobar si tenemos sombras reales
        if (QualitySettings.shadows == ShadowQuality.Disable )
        {
            sombra.GetComponent<Renderer>().enabled = true;
            realShadows = false;
        }
        else
        {
            sombra.GetComponent<Renderer>().enabled = false;
            realShadows = true;
        }
    }
	
	// Update is called once per frame
	void Update () {
		transform.Rotate (0, velocidad * Time.deltaTime, 0);

		//el impulso si hace que bote
		if (impulso > 0.01f) {
			impulso -= Time.deltaTime;
			
			//subida y bajada parabolica
			float h = 0.01f;
			// Maps impulso 0.8..0.01 to about 90..-88 degrees, so sin goes from +1 to -1: the
			// heart rises, stops at impulso 0.4, then falls back.
			float y = impulso - 0.4f;
			y *= 225;
			transform.position += new Vector3(0, Mathf.Sin(y * Mathf.Deg2Rad) * h, 0);
			// The fake shadow follows the bounce only when it is the one shown.
			if(realShadows == false)
			{
			//PARA LA LLAMADA A LANZAR POR RAYCAST
            int layerMask = 1 << 2;
            layerMask = ~layerMask;
            RaycastHit hit;
            if (Physics.Raycast(transform.position, -Vector3.up, out hit, 100.0f, layerMask))
            {
            
                sombra.transform.position = hit.point + Vector3.up * 0.007f;
                      
            }
            else
            {
                sombra.transform.position = new Vector3(0, -20000f, 0);
            }
			}


		}
	}

	public void Jump() {
		impulso = 0.8f;
	}

    //OnTriggerEnter
    void OnTriggerEnter(Collider other)
    {
        //si es el player

        if (other.gameObject.tag == "Player")
        {
			//desactivo el colider
			GetComponent<Collider>().enabled = false;
			GetComponent<Renderer>().enabled = false;
			sombra.GetComponent<Renderer>().enabled = false;

			GetComponent<AudioSource>().PlayOneShot(sonidoVida);
			
			// Health never exceeds vidaMaxima; the pickup is consumed even at full health.
			if(globalVariables.vida < globalVariables.vidaMaxima){
				globalVariables.vida++;
				
			}
			
			Destroy(gameObject, 1f);
        }
    }
}
