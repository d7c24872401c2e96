using UnityEngine;

public class MovimientoPlataforma : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
    //SON Trigger
    void OnTriggerStay(Collider other)
    {
        //si es el player

        if (other.gameObject.tag == "Player")
        {
            // Parenting makes the player ride along with the platform; the parent is cleared on
            // exit.
            other.transform.parent = transform;
            
        }
    }
    //OnTriggerExit
    void OnTriggerExit(Collider other)
    {
	

        //si es el player

        if (other.gameObject.tag == "Player")
        
        {
            other.transform.parent = null;
        }
    }
	}
