using UnityEngine;

public class scriptMenuOptions : MonoBehaviour {


	public AudioClip sonidoPulsar;
	public AudioClip sonidoPanel;
	public GameObject PanelPause;
	public UnityEngine.UI.Image botonPausaExit;
	public UnityEngine.UI.Image botonPausaReanudar;
	public UnityEngine.UI.Image botonPausaOpciones;

	public string loadSceneName = "";
	public bool pauseEnabled = false;
	public bool soundEnabled = true;
	private bool loadSceneBool = false;
	
	// Use this for initialization
	void Start () {
		
		//Ocultar paneles
		PanelPause.SetActive (false);
		Time.timeScale = 1;
		pauseEnabled = false;
		GetComponent<AudioSource>().mute = !globalVariables.useMusic;
	}
	
	// Update is called once per frame
	void Update () {
		
		ComprobarPause();
		
	}
	
	public void ComprobarPause()
	{
		// The scene loads on the frame after CargarEscena rather than inside the button callback.
		if(loadSceneBool)
		{
			CargarEscenaCargar();
			loadSceneBool = false;
		}

		if (Input.GetKeyDown (KeyCode.Escape) || Input.GetButtonDown("Fire3") || Input.GetButtonDown("ButtonStar"))
		{
		if (pauseEnabled)
		{
			//Desactivar
			pauseEnabled = false;
			PanelPause.SetActive (false);
			Time.timeScale = 1;
			
			//Sonido
			GetComponent<AudioSource> ().PlayOneShot (sonidoPanel);
			
		}
		else if (!pauseEnabled)
		{
			//Activar
			pauseEnabled = true;
			PanelPause.SetActive (true);
			Time.timeScale = 0;

			//Ajustes de animación y el sonido
			GetComponent<AudioSource> ().PlayOneShot (sonidoPanel);
			}
		}

	}
	
	public void Volver()
	{
		//Ocultar paneles
		PanelPause.SetActive (false);
		
		//Quitar pausa
		Time.timeScale = 1;
		pauseEnabled = false;
		
		//Sonido
		GetComponent<AudioSource> ().PlayOneShot (sonidoPulsar);
	}
	
	public void Salir()
	{
		//Sonido
		GetComponent<AudioSource> ().PlayOneShot (sonidoPanel);
		
		//Salir
		Application.Quit ();
	}
	

	public void CargarEscena(string escena)
	{
		//Ocultar paneles
		PanelPause.SetActive (false);
		
		//Quitar pausa
		Time.timeScale = 1;
		
		//Sonido
		GetComponent<AudioSource> ().PlayOneShot (sonidoPulsar);
		
		
		//Cargar menu principal
		loadSceneBool = true;
		loadSceneName = escena;
	}
	
	void CargarEscenaCargar()
	{
		UnityEngine.SceneManagement.SceneManager.LoadScene (loadSceneName);
	}
	
	/// <summary>
	/// Toggles global volume; soundEnabled starts true, so the first call mutes.
	/// </summary>
	public void Silenciar()
	{
		if (soundEnabled)
		{
			//Desactivar
			soundEnabled =  false;
			AudioListener.volume = 0;
			
		}
		else if (!soundEnabled)
		{
			//Activar
			soundEnabled =  true;
			AudioListener.volume = 1;
			
		}
		
	}
	
	
}
