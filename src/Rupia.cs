using UnityEngine;

public class Rupia : MonoBehaviour
{
	//Sonido de cuando recoges el objeto
	public AudioClip sonidoTecla;
	
	//Sombra del objeto para las partes en 3D
	public GameObject sombra;
	
	//Chispa para el objeto, al recogerlo se instancia esto
	public GameObject spkRs;
	
	//Se selecciona que objeto es (1, 5 o 10 rupias)
  	public int ValorRupia = 1;
	
	//Rotacion del objeto
  	private int velocidad = 180;

  	/// <summary>
  	/// The shadow is placed once here, since this collectible never moves from its spot.
  	/// </summary>
  	void Start ()
  	{
  		//Se ajusta la sombra dependiendo de donde este el objeto y la calidad grafica de
  		//el dispositivo
		LayerMask mask = (1 <<2);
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
		}
		else
		{
			sombra.GetComponent<Renderer>().enabled = false;
		}

	}

	//Se va rotando el objeto constantemente
	void Update ()
  	{
    	transform.Rotate(0, 0, (velocidad * Time.deltaTime));
  	}
	

  	void OnTriggerEnter (Collider other)
  	{
		
		//Si el objetos es tocado dependiendo de que sea se le suman las rupias a la partida (1, 5 o 10 rupias)
    	if(other.gameObject.tag == "Player")
    	{
      		// Collider and renderer are turned off at once so the coin cannot be collected twice,
      		// while the object lives one more second so the pickup sound plays to the end.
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
