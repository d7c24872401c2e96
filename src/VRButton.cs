/*
 * Acts as a gamepad-driven menu button. activarcontador shows contadorObject and arms contado, and
 * while armed the chosen attack button runs contadoratiempo, which performs the action picked by
 * accionesButton.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


[RequireComponent(typeof(AudioSource))]
public class VRButton : MonoBehaviour {
	
	public AudioClip sonidoPulsar;
	public GameObject contadorObject;
	public bool contado;

	public string nivelCargar;
		
	public int accionesButton;
	// 1-nivelCargar
	//2-volver
	//3-SalirAlEscritorio
	//4-siguiente nivel
	
	// Use this for initialization
	void Start () {
		contadorObject.SetActive(false);
		contado = false;
	}
	
	// Update is called once per frame
	void Update () {
		// The input name is built from the selected index, so index 1 gives GamepadButton_1.
		if (contado && Input.GetButtonDown("GamepadButton_" + globalVariables.button_attack_Selected)){
				contadoratiempo();
		}
	}
	
	public void activarcontador(){
		
		
		
		contadorObject.SetActive(true);
		contado = true;
		
	
	}
	
	public void invocarDesactivarContador(){
		// The counter resets at 0.05 s while contado is still true, and is disarmed at 0.1 s.
		// Swapping the delays would make actualizarcontador skip the reset.
		Invoke("desactivarcontador",0.1f );
		Invoke("actualizarcontador",0.05f );
		
		
	}
	
	
	void desactivarcontador(){
		
		contadorObject.SetActive(false);
		contado = false;
		
		
	}
	
	void actualizarcontador(){
		
		if(contado){
		contadorObject.GetComponent<contadorScript>().reniciarContador();
		
		}
		
	}
	public void contadoratiempo(){
		contado = true;
		
		if (accionesButton == 1){
		SceneManager.LoadScene(nivelCargar);
		
		}
		
		if (accionesButton == 2){
		GameObject.Find("GameEstate").GetComponent<scriptMenuOptions>().Volver();
		
		}
		if (accionesButton == 3){
		Application.Quit ();
		
		}
		if (accionesButton == 4){
		GameObject.Find ("MetaCollider").GetComponent<ButtonSettings>().ButtonNextLevel();
			
		}
		
		
		
	}
	
	
	
}
