/*
 * Fades this logo's material colour in from 0 to 1 between seconds 1 and 3. Once tiempoLimite
 * passes it calls Fader.instance.FadeOut every frame; CargarEscenaTest loads nivelCargar.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class scriptLogo : MonoBehaviour {

public string nivelCargar;
public float tiempoLimite = 4.0f;

bool canLoadScene = false;
bool canFadeOut = false;

private float tiempo = 0;

	void Update() {
		tiempo += Time.deltaTime;

		if (tiempo > tiempoLimite) {
			Fader.instance.FadeOut();
		}

		if (tiempo > 1 && tiempo < 3) {
			float value = (tiempo - 1)*0.5f;
			GetComponent<Renderer>().material.SetColor ("_Color", new Color(value, value, value, value));
		}  
	}
	public void CargarEscenaTest()
	{
			SceneManager.LoadScene(nivelCargar);
	}
}
