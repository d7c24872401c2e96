/*
 * Moves its object through the HitosPatronMovimiento waypoints in order, looping back to the
 * first. Update reads the speed for the current index and IrHaciaHito steps toward that waypoint;
 * on arrival every MonoBehaviour on the waypoint whose type name contains "Patron" is enabled and
 * the index advances. When parada is set, each arrival holds movement for about a second through
 * stopTime.
 */
using UnityEngine;

public class ComportamientoPatron : MonoBehaviour {
	public GameObject[] HitosPatronMovimiento;
	public float[] VelocidadesPatronMovimiento;
	public bool parada = true;
	
	Transform thisTransform;
	Rigidbody thisRigidbody;
	
	float stopTime = 0;
	
	int HitoSiguiente = 0;
	
	// Use this for initialization
	void Start () {
		thisTransform = transform;
		thisRigidbody = GetComponentInParent<Rigidbody>();		
	}
	
	// Update is called once per frame
	void Update () {
		if(stopTime>0)
			stopTime -= Time.deltaTime;
		
		float Velocidad = 0;
		
		// A missing or too-short speed array leaves the speed at 0, so the object stays put at
		// that waypoint.
		try{
			Velocidad = VelocidadesPatronMovimiento[HitoSiguiente];
		}catch{
			Velocidad = 0;
		}

		try{
			// A waypoint that throws is skipped by the catch below; past the last one, start again.
			if(HitoSiguiente >= HitosPatronMovimiento.Length){
				HitoSiguiente = 0;
			}
			if(IrHaciaHito(HitosPatronMovimiento[HitoSiguiente].transform.position,Velocidad)){

				foreach(MonoBehaviour comp in HitosPatronMovimiento[HitoSiguiente].GetComponents<MonoBehaviour>()){
					if(comp.GetType().Name.Contains("Patron")){
						comp.enabled = true;
					}
				}

				if(HitoSiguiente != HitosPatronMovimiento.Length-1){
					HitoSiguiente += 1;
				}else{
					HitoSiguiente = 0;
				}
			}
		}catch{
			HitoSiguiente += 1;
		}
		
	}
	
	/// <summary>
	/// Arrival means within 0.2 units on every axis, a box test rather than a distance; otherwise
	/// the object moves in world space toward the point at Velocidad units per second, unless
	/// stopTime is still 0.1 or more.
	/// </summary>
	bool IrHaciaHito(Vector3 PosicionHito, float Velocidad){
		Vector3 DireccionHitoActual = PosicionHito - thisTransform.position;
		if(Mathf.Abs(DireccionHitoActual.x)>0.2f || Mathf.Abs(DireccionHitoActual.y)>0.2f || Mathf.Abs(DireccionHitoActual.z)>0.2f){				
			if(stopTime<0.1f){
				DireccionHitoActual.Normalize();
				DireccionHitoActual *= Velocidad;
				thisTransform.Translate(DireccionHitoActual * Time.deltaTime,Space.World);
			}

			return false;
		}else{

			if(parada){
				stopTime = 1f;
			}

			return true;
		}

	}
}
