using UnityEngine;

public class ArbustoInteraccion : MonoBehaviour
{
	//El GameObject de las hojas que se abren al recibir un golpe
  	public GameObject hojas;
	
	//El GameObject del tronco
	public GameObject tronco;
	
	//El sonido al moverse el arbusto
  	public AudioClip sonidoArbusto;
	
	//Dieferentes animaciones segun que ataque reciba
	public Animation ArbustoAni;
	
	//Objetos que caen al destruir el arbusto
	public GameObject corazon;
	public GameObject hada;
	public GameObject rupia;

	//Velocidad de rotacion
	private float rotHSpeed = 360;
	
  	void Update ()
  	{
		rotH = rotH + (Time.deltaTime * rotHSpeed);
		if(rotH >360 ) rotH -= 360;
		
		// Squash and stretch along the axes in opposition, by up to 2.4 percent, one cycle per
		// second.
		float ampli = 2*Mathf.Sin(rotH * Mathf.Deg2Rad) * 0.012f;
		
		transform.localScale = new Vector3(1f - ampli, 1f + ampli, 1f - ampli);
  	}

	private float rotH = 0;
  	void OnTriggerEnter (Collider other)
  	{
    	// Contact with the player or an enemy only shakes the bush; only the sword cuts it.
    	if( other.gameObject.tag == "Player" || other.gameObject.tag == "Enemy") //Si lo toca el player o un enemigo, solo suena
    	{
      		//Sonido
      		GetComponent<AudioSource>().PlayOneShot(sonidoArbusto);
		  
		  
		  	//Animaicion estatica, sonido y movimiento...
	      	ArbustoAni.Play("MeneoArbusto");

    	}
		
		if(other.gameObject.tag == "HazEspada") //si la espada le da...
    	{
      		//Sonido
      		GetComponent<AudioSource>().PlayOneShot(sonidoArbusto);
		  
		  
		  	//Animaicion estatica, sonido y movimiento...
	      	ArbustoAni.Play("MeneoArbusto");
		
			//Nuevas instanciaciones para la ejecución mas rando
			if(Random.Range(0, 100) > 70)
			{
				int quePoner = Random.Range(0, 9);
			
				if(quePoner == 0)
				{
				
					//Instanciar el hada
					Instantiate(hada, transform.position + new Vector3(0, 0.1f, 0), new Quaternion());
				
				}
				else if(quePoner < 4)
				{
				
					//Instanciar el corazon
					Instantiate(corazon, transform.position + new Vector3(0, 0.1f, 0), new Quaternion()).GetComponent<Heart>().Jump();
				
				}
				else
				{
					GameObject rupiaclon = Instantiate(rupia, transform.position + new Vector3(0, 0.05f, 0), new Quaternion());
					// The coin model is rotated to stand upright and pops up with Jump.
					rupiaclon.transform.Rotate(-90, 0, 0);
					rupiaclon.GetComponent<RupiaImpulso>().Jump();
				}
			}
			
			//Instanciar el tronco
			Instantiate( tronco, transform.position, transform.rotation );
			
			//Instanciar las hojas
			Instantiate( hojas, transform.position + new Vector3(0, 0.1f, 0), transform.rotation );
			
			
			//Quitar el modelo del arbusto
			transform.GetChild(0).GetComponent<Renderer>().enabled = false;
			
			//Quitar collider del arbusto
			transform.GetComponent<Collider>().enabled = false;
			
			//Destruir el arbusto
      		Destroy(this.gameObject, 1);

    	}

  	}
}
