/*
 * Moves the player to destino when it enters this trigger, then has Player snap its camera instead
 * of smoothing it.
 */
using UnityEngine;

public class PuertaTeletransporte : MonoBehaviour
{

	public Transform destino;
  	// Use this for initialization
  	void Start () {
  		
  	}
  	
  	void OnTriggerEnter (Collider other)
  	{
    	if(other.gameObject.tag == "Player")
    	{
      		other.transform.position =  destino.position;
      		other.gameObject.GetComponent<Player>().repositionCameraOnTeleport();
    	}
	
  	}
}
