using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Loads the next level, named in nivelCargar; used by the goal (ColliderMeta) and by VRButton action 4.
/// </summary>
public class ButtonSettings : MonoBehaviour
{
	public string nivelCargar;

	public void ButtonNextLevel()
	{
		SceneManager.LoadScene(nivelCargar);
	}
}
