/*
 * Counts time and swaps the renderer's texture to the first image after timedia1 seconds and the
 * second after timedia2. Each time timelimit is reached, it schedules tiempo 0.1 s later and
 * restarts the clock. tiempo acts once: acciones 1 loads nivelCargar and 2 opens an external web
 * page, and accionRealizada blocks repeats.
 */
using UnityEngine;

public class scriptInfo : MonoBehaviour {

	public Texture[] pantallazos;
	public Renderer rend;
	public float time;
	public int timelimit;
	public int timedia1, timedia2, acciones;
	private bool accionRealizada;
	public string nivelCargar;
	// Use this for initialization
	void Start () {
		time = 0;
		rend = GetComponent<Renderer>();
		accionRealizada = true;
	}
	
	// Update is called once per frame
	void Update () {
		time += Time.deltaTime;
		texturasmostrar();
		if (time >= timelimit)
		{
			Invoke("tiempo", 0.1f);
			time = 0;
		}
	}
	void tiempo()
	{
		if (accionRealizada)
		{
			if (acciones == 1)
			{
				UnityEngine.SceneManagement.SceneManager.LoadScene(nivelCargar);
				accionRealizada = false;
			}
			if (acciones == 2)
			{
				Application.OpenURL("https://play.google.com/store/apps/details?id=com.SymeFen.TheLostRupeesCardboard");
				accionRealizada = false;
			}
		}
	}
	void texturasmostrar()
	{
		if (time >= timedia1)
		{
			rend.material.mainTexture = pantallazos[0];
		}
		// Checked second, so the second image wins once both times have passed.
		if (time >= timedia2)
		{
			rend.material.mainTexture = pantallazos[1];
		}
		
	}
}
