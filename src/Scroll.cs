using UnityEngine;

public class Scroll : MonoBehaviour {

	public float velocidad;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// The offset grows with time, sliding the texture diagonally at equal speed on both axes.
		GetComponent<Renderer>().material.mainTextureOffset = new Vector2(Time.time*velocidad,Time.time*-velocidad);
	}
}
