/*
 * Drives the player character each frame. Update counts down actionTime, which blocks stick input
 * while above zero, then runs the handler for the current state (attack, hitted, die or move).
 * After that, Fisicas applies gravity and snaps the player to the ground, CameraFollow moves the
 * camera rig, and the health bar is refreshed. Move reads the gamepad relative to the camera and
 * starts jumps and attacks; an attack schedules InstanciarCollider to spawn a short-lived hit
 * collider. OnTriggerEnter lowers globalVariables.vida on enemy or respawn contact, sets the
 * hitted or die state with a timer, and on death starts EstateRupias' death sequence.
 */
using UnityEngine;
using UnityEngine.UI;

public class Player : MonoBehaviour
{
	//Combate
	public Transform geometria;
	public Transform sombra;
	public GameObject colliderAtaque;
	public Transform lanzadorGolpe;
	
	//Camara
	private Transform cam;
	public Transform camControl;
	
	/// <summary>
	/// Set by an enemy hit that leaves health, and cleared by deactivateImmune through Invoke three
	/// seconds later. While set, enemy contact only tints the ambient light red.
	/// </summary>
	private bool immune = false;
	public float camAngY = 180;

	public ParticleSystem polvoSuelo;
	private ParticleSystem.EmissionModule polvoSuelo_EmissionModule;
	
	/// <summary>
	/// Smoothed stick vector. Its magnitude scales walking speed, the animator speed parameter and
	/// the dust check.
	/// </summary>
	private Vector3 move = Vector3.zero;
	public float moveSpeed = 0.7f;
	public float moveSmooth = 0.75f;
	public float velocity = 0;
	/// <summary>
	/// Positive values mean falling, since Fisicas subtracts it from the height each frame. A jump
	/// sets it to -1.4.
	/// </summary>
	public float yVelocity = 0;
	private bool onGround = false;
	
	/// <summary>
	/// Seconds left in the current attack, hit or death. Update counts it down.
	/// </summary>
	public float actionTime = 0;
	private enum stateEnum {none, move, attack, hitted, die};
	private stateEnum state = stateEnum.move;
	
	/// <summary>
	/// Yaw offset in degrees for geometria. It steps one per frame up to 10 while attacking and
	/// back to 0 afterwards.
	/// </summary>
	private float attackAngle = 0;
	
	//Sonido
	public AudioSource audioS;
	public AudioClip sonidoAtaqueA;
	public AudioClip sonidoSalto;
	public AudioClip dañoPlayer;
	public AudioClip sonidoTeletrans;
	public AudioClip sonidoDead;
	
	//Camara
	
	private Color newColorImmune = new Color(1, 0, 0, 1);
	private float camAngX = 0;
	private float camDist = 0.05f;
	private float camHeight = 0.4f;
	private float camSmooth = 0.035f;
	
	private bool instantCamChange = false;
	private float tiempoDeSeguimiento = 4;
	private Vector3 playerFollower = Vector3.zero;
	private Quaternion cameraRotation;
	private float gravity = 3.3f;
	
	private bool canMove = true;

	Animator animator;
	public Image healthBar;
	
	void Start()
	{
		move = Vector3.zero;
		
		camControl = GameObject.Find("Main Camera").transform;
		cam = GameObject.Find("CameraContainer").transform;
		
		animator = GetComponent<Animator>();
		
		if(QualitySettings.shadows == ShadowQuality.Disable )
		{
			sombra.GetComponent<Renderer>().enabled = true;
		}
		else
		{
			sombra.GetComponent<Renderer>().enabled = false;
		}
		
		//Camara
		cameraRotation = new Quaternion();
		cameraRotation.eulerAngles = new Vector3(camAngX, camAngY, 0);

		polvoSuelo_EmissionModule = polvoSuelo.emission;
		
		healthBar.fillAmount = 1;
		
		immune = false;
	}
	
	void Update()
	{
		//Manejo de tiempos
		if(actionTime > 0)
		{
			canMove = false;
			actionTime -= Time.deltaTime;
			
			// Clamping to 0 when the timer runs out lets the later actionTime checks pass in the
			// move state.
			if( actionTime <= 0)
			{
				canMove = true;
				actionTime = 0;
			}
		}
		
		//Acciones por estado
		switch(state)
		{
		case stateEnum.attack:
			Atacar();
			break;
		case stateEnum.hitted:
			Herido();
			break;
		case stateEnum.die:
			Muerto();
			break;
		case stateEnum.move:
			// Move waits until less than 0.1 s of the timer is left; Atacar calls Move itself once
			// below 0.4 s.
			if(actionTime < 0.1f)
			{
				Move();
			}
			break;
		}

		//Fisicas
		Fisicas();
		
		//Camara
		CameraFollow();
		
		//control vida
		RestarVidaBarra();
		
		geometria.rotation = transform.rotation;
		if( state == stateEnum.attack)
		{
			if( attackAngle < 10)
			{
				attackAngle++;
			}
		}
		else
		{
			if( attackAngle > 0)
			{
				attackAngle--;
			}
		}
		// Tilts the model forward 5 degrees when standing and 15 at velocity 1, plus the attack
		// yaw.
		geometria.Rotate(5 + velocity*10, -attackAngle, 0);
	}
	
	void Move()
	{
		//Control del input
		float horizontal = 0;
		float vertical = 0;
		
		// With input blocked or the gamepad off, direction stays zero, so move decays toward rest.
		if(canMove && globalVariables.useGamePad)
		{
			horizontal = Input.GetAxis("Horizontal");
			vertical = Input.GetAxis("Vertical");
		}
 
		Vector3 direction = new Vector3(horizontal, 0, vertical);
		 
		if(globalVariables.useGamePad)
		{
			//Al pulsar el boton A (Salto)
			if(Input.GetButtonDown("Fire1") && onGround)
			{
				yVelocity = -1.4f;
				audioS.PlayOneShot(sonidoSalto);
				animator.SetTrigger("JumpUp");
			}
			
			//Al pulsar el boton B (Ataque)
			if(Input.GetButtonDown("Fire2") && actionTime < 0.45f)
			{
				state = stateEnum.attack;
				actionTime = 0.7f;
			
				//Sonido
				audioS.PlayOneShot(sonidoAtaqueA);
				
				// The hit collider appears 0.1 s into the swing.
				Invoke("InstanciarCollider", 0.1f);
				
				animator.SetTrigger("AttackOn");
				
				// Slightly negative, so the player hangs almost still in the air; Atacar keeps
				// resetting it for the first 0.1 s.
				yVelocity = -0.02f;
			}
		}
		
		// With moveSmooth 0.75, a full press from rest gives 0.75, then 0.9375 on the next frame.
		move = Vector3.Lerp(move, direction, moveSmooth);
		
		if(move.magnitude > 0.1f)
		{
			if(velocity < 1)
			{
				// From rest, the first moving frame adds 0.4, then 0.2 per frame: 0.4, 0.6, 0.8,
				// 1.0.
				if(velocity < 0.1f)
				{
					velocity += 0.2f;
				}
				velocity +=0.2f;
			}
			Vector3 direccion = move;
			
			// Capping the length at 1 stops diagonals from being faster, while partial tilts keep
			// their smaller length.
			if(direccion.magnitude > 1)
			{
				direccion.Normalize();
			}
			
			Vector3 direccionReal = Vector3.zero;
			
			// Stick axes are taken relative to the camera, so pushing up walks away from it.
			direccionReal += camControl.forward * direccion.z;
			direccionReal += camControl.right * direccion.x;
			
			transform.LookAt(transform.position + direccionReal);
			
			// Keeping only the yaw stops a pitched camera from tilting the body.
			transform.eulerAngles = new Vector3(0, transform.eulerAngles.y, 0);
			
			// At velocity 1 and full stick this is moveSpeed, 0.7 units per second.
			transform.position += transform.forward * moveSpeed * Time.deltaTime * velocity * move.magnitude;
		}
		else
		{
			if(velocity > 0)
			{
				velocity -= 0.2f;
			}
		}
		
		ComprobarVelocidad();

		// Resets the ambient light every move frame, which ends the red tints set by Herido,
		// Muerto and immune contacts.
		RenderSettings.ambientLight = new Color(0.3f, 0.3f, 0.3f);
	}
	
	public void ComprobarVelocidad()
	{
		animator.SetFloat("VelocSuelo", velocity*move.magnitude);
	}

	void Atacar()
	{
		// During the first 0.1 s of the 0.7 s attack, the player lunges forward at moveSpeed.
		if( actionTime > 0.6f && actionTime < 0.7f)
		{
			transform.position += transform.forward * moveSpeed * Time.deltaTime;
		}
		if( actionTime > 0.6)
		{
			yVelocity = -0.02f;
		}
		// Below 0.2 s the attack ends and the walk ramp restarts from zero.
		if( actionTime < 0.2f)
		{
			state = stateEnum.move;
			velocity = 0;
		}
		
		// From 0.4 s down, the player can steer and start another attack.
		if( actionTime < 0.4f)
		{
			Move();
		}
	}
	
	void Herido()
	{
		// A hit sets 0.8 s, so hitted lasts 0.4 s. Meanwhile the red channel falls from 1.0 toward
		// 0.6.
		if(actionTime < 0.4f)
		{
			state = stateEnum.move;
		}
		
		RenderSettings.ambientLight = new Color(actionTime + 0.2f, 0.2f, 0.2f);
	}
	
	void Muerto()
	{
		
		velocity = 0;
		
		// Death sets 4.6 s, so the player stays in die for about 4.4 s before returning to move.
		if(actionTime < 0.2f)
		{
			state = stateEnum.move;
			
		}

		RenderSettings.ambientLight = new Color(actionTime + 0.2f, 0.2f, 0.2f);
	}
	
	void Fisicas()
	{
		yVelocity += gravity * Time.deltaTime;
		
		float playerHeight = 0.115f;

		
		// Both rays ignore layers 2 and 9.
		LayerMask mask = (1 << 9) + (1 << 2);
		mask = ~mask;
		
		RaycastHit hitInfo;
		// The ray reaches 0.01 past the feet plus this frame's fall. Rising shortens it: at 60 fps
		// a -1.4 jump gives 0.125 - 0.023 = 0.102, which is below 0.115, so the jump is not
		// snapped back down.
		if(Physics.Raycast(transform.position, -Vector3.up,  out hitInfo, playerHeight + 0.01f + (yVelocity* Time.deltaTime ), mask))
		{
			transform.position = hitInfo.point + Vector3.up * playerHeight;
			yVelocity = 0;
			onGround = true;
		}
		else
		{	
			onGround = false;
		}
		
		// When grounded, yVelocity was just zeroed, so only airborne frames move here.
		transform.position -= Vector3.up * yVelocity * Time.deltaTime;
		
		if(Physics.Raycast(transform.position, -Vector3.up, out hitInfo, 100, mask))
		{
			// The shadow sits 0.005 above the hit point, faced along the surface normal and
			// flipped. With no ground within 100 units it is parked far below.
			sombra.position = hitInfo.point  + Vector3.up * 0.005f;
			sombra.LookAt(sombra.position + hitInfo.normal);
			sombra.Rotate(180, 0, 0);
		}
		else
		{
			sombra.position = new Vector3(0, -20000, 0);
		}
		// JumpDown fires once the fall speed passes 0.06 in the move state.
		if(state == stateEnum.move && yVelocity > 0.06f && !animator.GetBool("JumpDown"))
		{
			animator.SetTrigger("JumpDown");
		}

		// Dust shows only while grounded and above 90% of full speed.
		if(onGround && velocity*move.magnitude > 0.9f)
		{
			polvoSuelo_EmissionModule.enabled = true;
		}
		else
		{
			polvoSuelo_EmissionModule.enabled = false;
		}
	}

	//Funcion para Reposicionar la camara en los teletransports
	public void repositionCameraOnTeleport()
	{
		// Snaps the follow point and the camera to the player, and makes the next CameraFollow
		// skip smoothing. PuertaTeletransporte calls this after moving the player.
		playerFollower = transform.position;
		cam.position = transform.position;
		instantCamChange = true;
	}


	void CameraFollow()
	{
		Vector3 lastPos = cam.position;
		Quaternion lastCamRot = cam.rotation;
		
		// Measured before any lerp this frame.
		float playerDist = Vector3.Distance(playerFollower, transform.position);
		
		if(globalVariables.camFixToPlayer)
		{
			// camFixToPlayer keeps the follow timer at 1 or more and adds an 18% step each frame.
			if(tiempoDeSeguimiento < 1)
			{
				tiempoDeSeguimiento = 1;
			}
			playerFollower = Vector3.Lerp(playerFollower, transform.position, 0.18f);
		}
		
		// Following runs while the player is beyond 0.4 units or the timer is running, and the
		// timer starts at 4 s. Beyond 0.35 the 1 s timer restarts, so the camera settles once the
		// player stays within 0.35 and stays put until the gap passes 0.4.
		if(playerDist > .4f || tiempoDeSeguimiento > 0)
		{
			playerFollower = Vector3.Lerp(playerFollower, transform.position, camSmooth);
			if(playerDist > 0.35f)
			{
				tiempoDeSeguimiento = 1;
			}
		}
		
		if(tiempoDeSeguimiento > 0)
		{
			tiempoDeSeguimiento -= Time.deltaTime;
		}
		
		// Places the camera 0.4 up from the follow point and 0.8 back along its own flattened
		// forward.
		cam.position = playerFollower + Vector3.up*camHeight - new Vector3(cam.forward.x, 0, cam.forward.z)*camHeight * 2;
		
		if(globalVariables.camLookAtPlayer)
		{
			// Looks at the player at the follow point's height, then backs off camDist along the
			// view. The result becomes the target rotation.
			cam.LookAt(new Vector3(transform.position.x, playerFollower.y, transform.position.z ));
			cam.position = cam.position + (cam.forward * -camDist);
			cameraRotation = cam.rotation;
		}
		else
		{
			// Otherwise the target rotation is the fixed camAngX, camAngY.
			cameraRotation.eulerAngles = new Vector3(camAngX, camAngY, 0);
			cam.position = cam.position + (cam.forward * -camDist);
		}
		
		// Raises the camera by 5% of its distance to the player.
		cam.position = cam.position + Vector3.up * (Vector3.Distance(cam.position, transform.position) * 0.05f);
	
		if(!instantCamChange)
		{
			// Blends 3.5% from last frame's pose toward the new one. This is skipped once after a
			// teleport.
			cam.position = Vector3.Lerp(lastPos, cam.position, camSmooth);
			cam.rotation = Quaternion.Lerp(lastCamRot, cameraRotation, camSmooth);
		}
		else
		{
			instantCamChange = false;
		}
	}
	
	void InstanciarCollider()
	{
		GameObject theCollider = Instantiate(colliderAtaque,lanzadorGolpe.position, lanzadorGolpe.rotation);
		
		if(globalVariables.masterSwordEnabled == true)
		{
			// With masterSwordEnabled, the collider gets MoveForward, its first two children are
			// shown, and it lives 0.28 s instead of 0.12 s.
			theCollider.AddComponent<MoveForward>();
			
			theCollider.transform.GetChild(0).gameObject.SetActive(true);
			theCollider.transform.GetChild(1).gameObject.SetActive(true);
			Destroy(theCollider, 0.28f);
		}
		else
		{
			Destroy(theCollider, 0.12f);
		}
	}

	void OnTriggerEnter(Collider other)
	{	
		// Ignored while already hitted or once health is 0.
		if(other.gameObject.tag == "Enemy" && state != stateEnum.hitted && globalVariables.vida > 0)
		{
			if(immune == false)
			{
				globalVariables.vida -= 1;
				if(globalVariables.vida > 0 )
				{
					animator.SetTrigger("HitOn");
					audioS.PlayOneShot(dañoPlayer);
				
					// The player spends 0.8 s in hitted, with three seconds of immunity.
					state = stateEnum.hitted;
					immune = true;
					Invoke("deactivateImmune", 3.0f);
					actionTime = 0.8f;
				}
				// Morir
				else
				{
					animator.SetTrigger("DeadOn");
					audioS.PlayOneShot(sonidoDead);
						
					// On death the player spends 4.6 s in die, while GameEstate's EstateRupias
					// runs its fade and scene load.
					state = stateEnum.die;
					actionTime = 4.6f;
				
					GameObject.Find("GameEstate").GetComponent<EstateRupias>().invokeDead();
				}
			}
			else
			{
				RenderSettings.ambientLight = newColorImmune;
			}
		}
		
		if(other.gameObject.tag == "Respawn" && globalVariables.vida > 0)
		{
				// A fall while alive costs one health point and returns the player to the active
				// checkpoint, even on the last point.
				globalVariables.vida -= 1;
				
				//Se mueve el jugador...
				GetComponent<Rigidbody>().transform.position = CheckPoint.GetActiveCheckPointPosition();
				
				// A player who survives the fall gets the teleport sound and 0.8 s in hitted,
				// without immunity.
				if(globalVariables.vida > 0 )
				{
					animator.SetTrigger("HitOn");
					audioS.PlayOneShot(sonidoTeletrans);
					
					state = stateEnum.hitted;
					actionTime = 0.8f;
				}
				// Morir
				else
				{
					animator.SetTrigger("DeadOn");
					audioS.PlayOneShot(sonidoDead);
						
					state = stateEnum.die;
					actionTime = 4.6f;
				
					GameObject.Find("GameEstate").GetComponent<EstateRupias>().invokeDead();
				}
		}
	}
	
	/// <summary>
	/// Target of the Invoke in OnTriggerEnter.
	/// </summary>
	public void deactivateImmune()
	{
		immune = false;
	}
	
	public void RestarVidaBarra()
	{
		// Maps health 4 to 0 onto quarters of the bar; any other value leaves the fill unchanged.
		// Runs every frame from Update.
		if(globalVariables.vida == 4)
		{
			healthBar.fillAmount = 1;
		}
		if(globalVariables.vida == 3)
		{
			healthBar.fillAmount = 0.75f;
		}
		if(globalVariables.vida == 2)
		{
			healthBar.fillAmount = 0.5f;
		}
		if(globalVariables.vida == 1)
		{
			healthBar.fillAmount = 0.25f;
		}
		if(globalVariables.vida == 0)
		{
			healthBar.fillAmount = 0;
		}
	}
	
}
