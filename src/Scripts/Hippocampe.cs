/*
 * Plays the closing cinematic. launchCinematic hides the UI, sets the object above the centre,
 * plays its sound and starts three coroutines timed from that same call. At 11 s it starts
 * particles and turns; at 16 s it stops them, turns again and sets avance; at 21 s it loads the
 * main menu. Once avance is set, Update moves the object every frame.
 */
using UnityEngine;
using System.Collections;

public class Hippocampe : MonoBehaviour {

	public static Hippocampe hippo ;

	bool avance ;

	// Use this for initialization
	void Start () {
		hippo = this ;

		avance = false ;
	}

	public void launchCinematic()
	{
		GameObject.Find ("UI").SetActive (false);
		transform.position = new Vector3 (0, 2, 0);
		this.GetComponent<AudioSource> ().Play ();
		Debug.Log ("Cinematique");
		print ("Starting " + Time.time);
		// The coroutines run side by side, so each delay counts from this call, not from the
		// previous coroutine.
		StartCoroutine(WaitFirstAnim (11f));
		print ("Before Seconde animation " + Time.time);
		StartCoroutine(WaitSecondAnim (16f));
		StartCoroutine(WaitForEndAnim (21f));
	}

	IEnumerator WaitForEndAnim(float waitTime) {
		yield return new WaitForSeconds(waitTime);
		Application.LoadLevel("Main menu");
	}

	IEnumerator WaitFirstAnim(float waitTime) {
		yield return new WaitForSeconds(waitTime);
		this.GetComponent<ParticleSystem> ().Play ();
		transform.Rotate(new Vector3(0,180,0)); 
	}

	IEnumerator WaitSecondAnim(float waitTime) {
		yield return new WaitForSeconds(waitTime);
		Debug.Log ("Seconde animation");
		this.GetComponent<ParticleSystem> ().Stop ();
		transform.Rotate(new Vector3(0,45,0));
		avance = true ;
	}

	// Update is called once per frame
	void Update () {
		if (avance) {
			transform.Translate (-0.02f, 0, -0.05f);
			this.GetComponent<Animation> ().Play ();
				
				
		}
	}
}
