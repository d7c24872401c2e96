/*
 * Spins this object about its local Z axis at velocidad degrees per second.
 */
using UnityEngine;

public class RupiaGrupoRotate : MonoBehaviour
{
  	public int velocidad = 70;

  	void Update ()
  	{
    	transform.Rotate(0, 0, (velocidad * Time.deltaTime));
  	}
}
