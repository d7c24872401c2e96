using UnityEngine;
using Xunit;

// The engine's state is static: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JugadorTests
{
	[Fact]
	public void Caminar_hasta_una_rupia_suma_su_valor()
	{
		globalVariables.rupias = 0;
		Nivel.Construir();
		Nivel.Rupia(new Vector3(0, 0.1f, -0.5f), 5);
		Engine.SetAxis("Vertical", 1);
		Nivel.Correr(1);
		Assert.Equal(5, globalVariables.rupias);
	}
}
