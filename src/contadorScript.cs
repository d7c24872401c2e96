/*
 * Shows a three-step countdown on its renderer and, every three seconds, calls contadoratiempo on
 * the VRButton of the object named objetoEncontrar, then restarts.
 */
using UnityEngine;

public class contadorScript : MonoBehaviour
{

	public Texture[] contar3;
	public Renderer rend;
	public float time;
	public string objetoEncontrar;

	void Start ()
	{
		rend = GetComponent<Renderer> ();
		time = 0f;
	}
	void Update ()
	{
		time += Time.deltaTime;//aumenta el tiempo
		tiempo ();
		texturasconta ();
	}
	void tiempo ()
	{
		if (time >= 3f) {
			GameObject.Find (objetoEncontrar).GetComponent<VRButton> ().contadoratiempo ();
			reniciarContador ();
		}
	}
	void texturasconta ()
	{
		// Checks run in ascending order so the last met wins: frame 0 below 1 second, frame 1 up
		// to 2, frame 2 after.
		if (time >= 0f) {
			rend.material.mainTexture = contar3 [0];
		}
		if (time >= 1f) {
			rend.material.mainTexture = contar3 [1];
		}
		if (time >= 2f) {
			rend.material.mainTexture = contar3 [2];
		}
	}
	public void reniciarContador ()
	{
		time = 0f;
	}
}
