using UnityEngine;

public class FlorMeneo : MonoBehaviour
{

	float rot = 0f;
	float rotSpeed = 150f;

	// Use this for initialization
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{
		rot += Time.deltaTime * rotSpeed;
		if (rot > 360f) {
			rot -= 360f;
		}

		// Sways up to 5 degrees, one cycle every 2.4 seconds (360/150), around a -90 degree X
		// tilt.
		float angleX = Mathf.Sin (rot * Mathf.Deg2Rad)*5f;
		float angleZ = Mathf.Cos (rot * Mathf.Deg2Rad)*5f;
		transform.eulerAngles = new Vector3 (-90-angleX, angleZ, angleZ);
	}
}
