using UnityEngine;

public class CountDown : MonoBehaviour
{
		public float tiempoLimite = 5f;
		private float tiempo;
		public string nivelCargar;
		void Update()
		{
			// Seconds since this object started; never reset here.
			tiempo += Time.deltaTime;//va cargando el tiempo
				// After tiempoLimite seconds the scene named nivelCargar is loaded.
				if (tiempo > tiempoLimite)
				{
					UnityEngine.SceneManagement.SceneManager.LoadScene(nivelCargar);//el tiempo limite se setea como cada que segundo carga el nivel
				}
		}
}
