using System;
using UnityEngine;

/// <summary>
/// El ejemplo hace la parte de Unity: construye el nivel, y en sus frames el jugador camina con el stick
/// hasta una rupia y rompe un jarrón con la espada ("Fire2").
/// </summary>
public static class Program
{
	public static void Main()
	{
		globalVariables.vida = 3;
		globalVariables.rupias = 0;
		Nivel.Construir();
		Nivel.Rupia(new Vector3(0, 0.1f, -0.5f), 5);
		ComportamientoItemContenedor jarron = Nivel.Jarron(new Vector3(0, 0.06f, -1.1f));
		Transform jugador = Nivel.player.transform;
		Nivel.Correr(0.5f);

		// Adelante en el stick: el jugador va hacia donde mira la cámara.
		Engine.SetAxis("Vertical", 1);
		for (int i = 0; i < 200 && jugador.position.z > jarron.transform.position.z + 0.2f; i++) Engine.Frame(Nivel.Frame);
		Engine.SetAxis("Vertical", 0);
		Nivel.Correr(0.3f);
		Console.WriteLine("Jugador en " + jugador.position);
		Console.WriteLine("Rupias en el HUD: " + Nivel.estado.rupiasCountText.text);

		Engine.Press("Fire2");
		Nivel.Correr(1);
		Console.WriteLine("Vida: " + globalVariables.vida + " (barra de vida " + Nivel.barraVida.fillAmount + ")");
		foreach (string objeto in new[] { "Hada(Clone)", "Corazon(Clone)", "RupiaImpulso(Clone)" })
		{
			if (GameObject.Find(objeto) != null) Console.WriteLine("El jarrón soltó: " + objeto);
		}
	}
}
