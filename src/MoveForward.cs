using UnityEngine;

public class MoveForward : MonoBehaviour {

    

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // Moves 2.2 units per second along its own forward axis, independent of frame rate.
        transform.position += transform.forward * 2.2f * Time.deltaTime;
	}
}
