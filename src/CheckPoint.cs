using UnityEngine;

/// <summary>
/// Checkpoint trigger of a level: the last one the player touches is the active one, where a fall
/// into a "Respawn" trigger puts the player back.
/// </summary>
public class CheckPoint : MonoBehaviour
{
	static CheckPoint checkPointActivo;

	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.tag == "Player")
		{
			checkPointActivo = this;
		}
	}

	public static Vector3 GetActiveCheckPointPosition()
	{
		return checkPointActivo.transform.position;
	}
}
