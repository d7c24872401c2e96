using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class EstateRupias : MonoBehaviour
{
	public string nivelDead;

	public RectTransform cabezaUI_Transform;


	//Se controlan las rupias mostradas en pantalla
	public RawImage rupiasUI;
	public Text rupiasCountText;

	//FPS
	public Text fpsCountText;

	public GameObject UIllaveDeLaEscena;

	private GameObject cameraVR;
	//Para controlar las pausas
	public GameObject UIpause;

	//variables Fps
	private int fpsCount = 0;
	private int fpsTotal = 0;
	private float fpsTime = 0;
	//Para cerrar las explicaciones de los botones
	private bool optionsMenuActive =  false;

	// Use this for initialization
	void Start() {

	}


	// Update is called once per frame
	void Update () {

		//FPS
		contarFPS();

		//Rupias
		CanvasGui();



	}
  
	//INVOKE DEAD
  public void invokeDead()
  {

	// Fade at 2.5 s and reload at 4.5 s, both inside the player's 4.6 s death lock.
	cameraVR =  GameObject.Find("OVRCameraRig");

	Invoke("lanzarFadeOutEstate", 2.5f );
    Invoke("actionDead", 4.5f );
	
	
  }

	void actionDead()
  {
   
    	
   		// The level restarts with one point below maximum health.
   		globalVariables.vida = globalVariables.vidaMaxima -1;
   		SceneManager.LoadScene(nivelDead);
   	
  }

	void lanzarFadeOutEstate() { Fader.instance.canFadeOut = true; }

	void contarFPS()
	{
		fpsCount++;
		fpsTime += Time.deltaTime;

		if (fpsTime > 1f)
		{
			// Keeps the leftover past one second so the count does not drift.
			fpsTime = fpsTime - 1f;
			fpsTotal = fpsCount;
			fpsCount = 0;
		}
	}

	void CanvasGui()
	{
		//Rupias
		rupiasCountText.text = "" + globalVariables.rupias;

		//FPS
		fpsCountText.text = "" + fpsTotal;
	}

}
