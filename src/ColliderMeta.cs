using UnityEngine;

public class ColliderMeta : MonoBehaviour
{
    public AudioClip sonido;
	public Collider colisionador;


	// Use this for initialization
	void Start () {
		// Disabled on the first player hit so the goal fires only once.
		colisionador.enabled=true;
		
	}
	
	// Update is called once per frame
	void Update () {
		 
	}
    void  OnTriggerEnter(Collider other)
    {
	
		if(other.gameObject.tag=="Player"){
			GetComponent<AudioSource>().PlayOneShot(sonido);
			colisionador.enabled=false;
			//cada vez que se llegua a meta llave y master sword false
			globalVariables.llaveDeLaEscena = false;
			globalVariables.masterSwordEnabled = false;
			//llamar a una funcion para cargar el siguiente nivel
			Invoke("UnlockAndLoadLevel",1);
		
		}
    }

    public void UnlockAndLoadLevel(){
         // Needs a ButtonSettings component on this same GameObject.
         GetComponent<ButtonSettings>().ButtonNextLevel();
   
    }
       


}
