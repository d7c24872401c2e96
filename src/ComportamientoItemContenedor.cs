using UnityEngine;

public class ComportamientoItemContenedor : MonoBehaviour {
	//importamos los prefabs
	public GameObject corazon, hada, rupia, PrefabJarronAnimado;
	public AudioClip sonidoCrack;
	
	//OnTriggerEnter
	void OnTriggerEnter(Collider other) {
		//Si lo golpea nuestra espada (=="otro es HazEspada")
		if (other.gameObject.tag == "HazEspada") {
			// Aparecen los items
			GetComponent<Renderer>().enabled = false;
            // Disabled first so a second sword hit cannot drop more items.
            GetComponent<Collider>().enabled = false;
			// Values 0..11: 0 gives a fairy (1/12), 1-3 a heart (3/12), 4-11 a rupee (8/12).
			int random = Random.Range(0,12);
			if (random == 0) {
				Instantiate(hada,transform.position + new Vector3(0,0.1f,0),new Quaternion());
			}else if(random < 4){
				Instantiate(corazon,transform.position + new Vector3(0,0.1f,0),new Quaternion()).GetComponent<Heart>().Jump();
			}else{
				GameObject rupiaclon = Instantiate(rupia,transform.position,new Quaternion());
				//Ajuste de rotación inicial de la rupia
				rupiaclon.transform.Rotate(-90,0,0);
				//ajsute de la animacion de la rupia
				rupiaclon.GetComponent<RupiaImpulso>().Jump();
            }


			//Prefab de jarron con animacion
			
			GameObject jarronclon = Instantiate (PrefabJarronAnimado);
				
			jarronclon.transform.position = transform.position;
			jarronclon.transform.Rotate(0,Random.Range(0,360),0);
			// Activated in case the animated jar prefab is stored inactive.
			jarronclon.SetActive(true);
				

			// Sonido
			GetComponent<AudioSource>().PlayOneShot(sonidoCrack);
			
		
				// The jar lives 3 s so the crack sound outlasts the 2 s animated clone.
				Destroy(gameObject, 3f);
				
			//destruye el prefabJarron
			Destroy(jarronclon, 2);
			
		}
	}
}
