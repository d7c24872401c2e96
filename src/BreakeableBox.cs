/*
 * Replaces the box with its broken-pieces prefab, 0.1 units higher, when a HazEspada-tagged
 * collider enters its trigger.
 */
using UnityEngine;

public class BreakeableBox : MonoBehaviour {

	public GameObject boxPieces;

	void OnTriggerEnter(Collider other){
		if(other.gameObject.tag == "HazEspada"){
			Instantiate(boxPieces,transform.position + new Vector3(0f,0.1f,0f), new Quaternion());
			Destroy(gameObject);
		}
	}
}
