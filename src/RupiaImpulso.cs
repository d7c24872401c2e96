/*
 * A collectible rupee that spins and can hop when Jump is called. On player contact it adds
 * ValorRupia to globalVariables.rupias, spawns spkRs, plays a sound, hides itself and is destroyed
 * a second later. Start drops the blob shadow onto the ground below and shows it only when quality
 * settings disable real shadows.
 */
using UnityEngine;

public class RupiaImpulso : MonoBehaviour
{

	public AudioClip sonidoTecla;
	public GameObject sombra;
	public GameObject spkRs;
  	public int ValorRupia = 1;
	
  	private int velocidad = 180;
	
	/// <summary>
	/// Seconds left in the hop. Jump sets 0.8, and Update runs the hop while it is above 0.01.
	/// </summary>
	private float impulso = 0;
	
	private bool realShadows = false;

  	// Use this for initialization
  	void Start ()
  	{
		LayerMask mask = (1 << 2);
		mask = ~mask;
		
		RaycastHit hitInfo;
		if(Physics.Raycast(transform.position, -Vector3.up, out hitInfo, 100, mask))
		{
			sombra.transform.position = hitInfo.point + Vector3.up * 0.007f;
		}
		else
		{
			sombra.transform.position = new Vector3(0, -20000, 0);
		}
		
		//Ajustar la sombra
		if(QualitySettings.shadows == ShadowQuality.Disable )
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

	//Se va rotando el objeto constantemente
	void Update ()
  	{
		
    	transform.Rotate(0, 0, (velocidad * Time.deltaTime));
		
		if( impulso > 0.01f)
		{
			impulso -= Time.deltaTime;
			
			float ampli = 0.01f;
			// The angle is (impulso - 0.4) * 225 degrees, running from 90 down to about -88. Each
			// frame rises by sin(angle) * 0.01, so the rupee climbs, then falls back by about the
			// same amount.
			float resultadoTiempoBajo = impulso - 0.4f;
			
			resultadoTiempoBajo *= 225;
			
			transform.position += new Vector3(0, Mathf.Sin(resultadoTiempoBajo * Mathf.Deg2Rad) * ampli, 0);
			
			// With real shadows the blob stays hidden, so it is only re-placed in the blob case.
			if(realShadows == false)
			{
				LayerMask mask = (1 << 2);
				mask = ~mask;
		
				RaycastHit hitInfo;
				if(Physics.Raycast(transform.position, -Vector3.up, out hitInfo, 100, mask))
				{
					sombra.transform.position = hitInfo.point + Vector3.up * 0.007f;
				}
				else
				{
					sombra.transform.position = new Vector3(0, -20000, 0);
				}
			}
		}
	
	}
	
	public void Jump()
	{
		impulso = 0.8f;
	}
	

  	void OnTriggerEnter (Collider other)
  	{
    	if(other.gameObject.tag == "Player")
    	{
      		globalVariables.rupias += ValorRupia;
      		
      		//instanciar estrella
      		Instantiate( spkRs, transform.position, transform.rotation );
      		
      		
      		//Sonido
      		GetComponent<AudioSource>().PlayOneShot(sonidoTecla);
	
      		//Desactivar Mesh del objeto
      		GetComponent<Renderer>().enabled = false;
      		//Desactivar Collider del objeto
	  		GetComponent<Collider>().enabled = false;
			
			sombra.GetComponent<Renderer>().enabled = false;
	  
      
      		//Quitar modelo y collider
      		Destroy(this.gameObject, 1);
   	 	}

  	}	
}
