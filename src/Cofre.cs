/*
 * Chest that opens once globalVariables.llaveDeLaEscena is set and the player touches it. Opening
 * plays a sound, then for about two seconds Update tilts the lid pivot and emits particles before
 * spawning the item above the chest; without the key a refusal sound plays instead.
 */
using UnityEngine;

public class Cofre : MonoBehaviour
{
		public Transform pivot;
		public GameObject item;
		public ParticleSystem particles;
		float openTime;
		bool opened;

		public AudioClip noLlave;
		public AudioClip openChest;

		// Use this for initialization
		void Start()
		{
				opened = false;
		}

		// Update is called once per frame
		void Update()
		{
				// openTime starts at 10; the branch runs until it drops below 8, then zeroing it
				// ends the animation and spawns the item exactly once.
				if (openTime > 1) {
						openTime -= Time.deltaTime;
						pivot.Rotate (-Time.deltaTime * 60, 0, 0);
						particles.Emit (2);
						if (openTime < 8f) {
								openTime = 0f;
								Instantiate (item, transform.position + new Vector3 (0f, 0.18f, 0f), transform.rotation);
						}
				}

		}

		void OnTriggerEnter (Collider other)
		{
				if (other.gameObject.tag == "Player") {
						if (globalVariables.llaveDeLaEscena) {
								if (!opened) {
										GetComponent<AudioSource> ().PlayOneShot (openChest);
										openTime = 10f;
										opened = true;
								}
						} else {
								GetComponent<AudioSource> ().PlayOneShot (noLlave);
								// The collider stays off for 1.5 seconds until ActivarColli runs
								// through Invoke, whose string must match that method's name, so
								// the refusal sound cannot retrigger meanwhile.
								GetComponent<Collider> ().enabled = false;
								Invoke ("ActivarColli", 1.5f);
						}
				}
		}

		public void ActivarColli ()
		{
				GetComponent<Collider> ().enabled = true;
		}
}
