/*
 * Shows contadorVR and fills barraCarga over waitTime seconds, then clicks this object's Button
 * once; ActivarContador restarts the fill and DesactivarContador cancels and hides it.
 */
using UnityEngine;
using UnityEngine.UI;


public class ActivarAccionCard : MonoBehaviour {

	public float waitTime = 3.0f; 
	Button botonEscena;
	public GameObject contadorVR;
	public Image barraCarga;
	
	bool activarcarga;
	// Use this for initialization
	void Awake () {
		 botonEscena = GetComponent<Button>();
	}
	void Start () {
	
		contadorVR.SetActive(false);
		activarcarga = false;
		barraCarga.fillAmount = 0;
	}
	
	
	void Update () {
		
		if (activarcarga == true) {
			barraCarga.fillAmount += (1.0f / waitTime) * Time.deltaTime;
			// Works because fillAmount is clamped at 1; clearing the flag stops repeated clicks.
			if (barraCarga.fillAmount == 1) {
				botonEscena.onClick.Invoke ();
				activarcarga = false;
			}
		}
	}
	
	public void ActivarContador(){
		contadorVR.SetActive(true);
		barraCarga.fillAmount = 0;
		activarcarga = true;
	}
	
	public void DesactivarContador(){
		contadorVR.SetActive(false);
		barraCarga.fillAmount = 0;
		activarcarga = false;
	}
}
