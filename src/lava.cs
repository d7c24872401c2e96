/*
 * Animates a lava surface by scrolling three texture layers. Start tiles each texture in
 * proportion to the object's X and Z scale, and Update advances the offsets.
 */
using UnityEngine;

public class lava : MonoBehaviour {

	Renderer rend;
	float scale = 1.2f;
	// Use this for initialization

	float speedX = 0.024f;
	float speedY = 0.031f;
	float speedU = -0.012f;
	float speedV = 0.026f;

	float x,y,u,v;

	void Start () {
		rend = GetComponent<Renderer>();

		rend.material.SetTextureScale("_MainTex",new Vector2(transform.localScale.x * scale, transform.localScale.z * scale) );

		rend.material.SetTextureScale("_Tex1",new Vector2(transform.localScale.x * scale, transform.localScale.z * scale) );
		
		rend.material.SetTextureScale("_Tex2",new Vector2(transform.localScale.x * scale, transform.localScale.z * scale) );
	}
	
	// Update is called once per frame
	void Update () {

		// Doubles every speed, so speedX 0.024 moves 0.048 offset units per second.
		float speed = Time.deltaTime * 2f;

		x += speedX * speed;
		y += speedY * speed;
		u += speedU * speed;
		v += speedV * speed;

		rend.material.SetTextureOffset("_MainTex",new Vector2(x , y));
		
		rend.material.SetTextureOffset("_Tex1",new Vector2(u , v));
		
		rend.material.SetTextureOffset("_Tex2",new Vector2(v , x));
	}
}
