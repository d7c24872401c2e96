/*
 * Animates a tree crown with a continuous circular sway and a small pulsing stretch, and reacts to
 * sword hits. A collider tagged HazEspada entering the trigger spawns leaves and sparks, sometimes
 * drops an apple, and sets hitTime to 2 seconds, which Update runs down to zero and uses to widen
 * and quicken the motion.
 */
using UnityEngine;

public class ArbolMeneo : MonoBehaviour {

	public GameObject hojas;
	public GameObject sparcks;
	public GameObject apple;
	public Transform copaArbol;

	float rot = 0f;
	float rotSpeed = 150f;
	float rotH = 0f;
	float rotHSpeed = 360f;
	float hitTime = 0f;

	// Update is called once per frame
	void Update () {
		if(hitTime > 0){
			hitTime -= Time.deltaTime;
			if(hitTime < 0){
				hitTime = 0;
			}
		}
				
		rot += Time.deltaTime * rotSpeed;
		if(rot > 360f){
			rot -= 360f;
		}

		rotH += Time.deltaTime * rotHSpeed * (1+hitTime);
		if(rotH > 360){
			rotH -= 360f;
		}

		// At rest hitFactor is 1.4, a stretch amplitude of 0.0042; right after a hit it is 6.4, or
		// 0.0192, shrinking linearly as hitTime runs down.
		float hitFactor = hitTime*2.5f + 1.4f;

		float scaleZ = hitFactor*Mathf.Sin(rotH*Mathf.Deg2Rad)*0.003f;
	
		float angleX = Mathf.Sin(rot*Mathf.Deg2Rad);
		float angleZ = Mathf.Cos(rot*Mathf.Deg2Rad);

		hitFactor *= 0.65f;

		// Resetting to the trunk's rotation each frame makes the two Rotate calls an absolute tilt
		// rather than an accumulating one; the amplitude is 0.91 degrees at rest and 4.16 right
		// after a hit.
		copaArbol.rotation = transform.rotation;
		copaArbol.Rotate(angleX*hitFactor,0f,0f);		
		copaArbol.Rotate(0f,angleZ*hitFactor,0f);	
		
		copaArbol.localScale = new Vector3(1f,1f,1f + scaleZ);
	}

	void OnTriggerEnter(Collider other){
		if(other.gameObject.tag == "HazEspada"){
			Instantiate(hojas, transform.position + new Vector3(0f,0.5f,0f),transform.rotation);
			Instantiate(sparcks, other.transform.position + other.transform.forward*0.02f,transform.rotation);
			hitTime = 2f;

			//Instantiate apple
			if(Random.Range(0,100) > 80){
				Vector3 newPos = new Vector3(Random.Range(-10f,10f),0f,Random.Range(-10f,10f));
				newPos.Normalize();
				newPos *= 0.2f;

				newPos += transform.position;
				newPos += new Vector3(0f,0.5f,0f);
				GameObject newApple = Instantiate(apple,newPos,new Quaternion());
				newApple.GetComponent<Rigidbody>().AddTorque(Random.Range(-10,10),Random.Range(-10,10),Random.Range(-10,10));
			}
		}
	}
}
