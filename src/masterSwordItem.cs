using UnityEngine;

public class masterSwordItem : MonoBehaviour {
    public AudioClip sonidoTecla;
  
    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		//girar espada
		transform.eulerAngles = new Vector3(0,transform.eulerAngles.y + Time.deltaTime * 120,90);
		
	}
	
	//OnTriggerEnter
	void OnTriggerEnter(Collider other){
		//si es el player

		if (other.gameObject.tag == "Player") {
			globalVariables.masterSwordEnabled = true;
			GetComponent<AudioSource>().PlayOneShot(sonidoTecla);

			GetComponent<Renderer>().enabled = false;
			// Disabling the collider stops a second pickup during the 1 s before destruction.
			GetComponent<Collider>().enabled = false;

			Destroy(gameObject, 1f);
		}
	}
}
