using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// Fades a full-screen UI Image between two colours over duration seconds. Start begins a fade-in
/// when startWithFadeIn is set; setting the public canFadeOut starts a fade-out, and
/// onFadeOutCompleted fires when it ends. Each fade pushes its own parameter from 0 past 1 and then
/// resets it, so fades can repeat.
/// </summary>
public class Fader : MonoBehaviour
{
		public static Fader instance;
		[SerializeField]
		float duration = 1f;
		[SerializeField]
		Image fadePanel;
		[SerializeField]
		Color startColor;
		[SerializeField]
		Color endColor;
		[SerializeField]
		bool startWithFadeIn;
		[SerializeField]
		UnityEvent onFadeOutCompleted;
		float tIn;
		float tOut;
		bool canFadeIn;
		public bool canFadeOut;

		private void Awake ()
		{
				// The static instance is the last Fader to wake; fadePanel falls back to the first
				// Image found.
				instance = this;

				if (fadePanel == null) {
						fadePanel = FindObjectOfType<Image> ();
				}
		}

		private void Start ()
		{
				if (startWithFadeIn) {

						canFadeIn = true;
				}
		}

		private void Update ()
		{
				if (canFadeIn) {
						FadeIn ();
				}

				if (canFadeOut) {
						FadeOut ();
				}
		}

		public void FadeIn ()
		{
				fadePanel.color = Color.Lerp (endColor, startColor, tIn);
				// At duration 1 and 60 frames per second tIn passes 1 after about 60 frames, and
				// the frame after resets it, leaving the panel on startColor.
				if (tIn < 1) {

						tIn += Time.deltaTime / duration;
				} else if (tIn > 1) {

						tIn = 0;
						canFadeIn = false;
				}
		}
	
		public void FadeOut ()
		{
				fadePanel.color = Color.Lerp (startColor, endColor, tOut);
				if (tOut < 1) {

						tOut += Time.deltaTime / duration;
				} else if (tOut > 1) {

						tOut = 0;
						canFadeOut = false;
						onFadeOutCompleted.Invoke ();
				}
		}
}
