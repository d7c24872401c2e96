/*
 * Polls input every frame and only writes console messages: one when the M key is pressed and
 * another on the frame the Fire1 input goes down.
 */
using UnityEngine.Serialization;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;



public class ButtonPressedPad : MonoBehaviour {

	public Button _button1;
	public Button _button2;
	public Button _button3;
	public Button _button4;
	
	void Awake()
	{
		
		
	}
	void Start () {
		
	}
	
	// Update is called once per frame

	void Update () {
		ActiveWithGamepad();
		ActiveSelect();
		
		
	}
	
	public void ActiveWithGamepad(){
		if (Input.GetKeyDown(KeyCode.M))
	        Debug.Log("Left mouse click registered");
		
		
		
	}
	
	public void ActiveSelect(){
		   if  (Input.GetButtonDown("Fire1"))
        {
            Debug.Log("Botón N");
        }
		
	
	}
	
	



	}
