using UnityEngine;

public class test : MonoBehaviour {

	int timer = 0;
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		timer++;
		// Fires once, on the tenth frame; timer keeps counting afterwards.
		if (timer == 10){
			Hippocampe.hippo.launchCinematic ();
		}
	}
}
