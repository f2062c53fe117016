using UnityEngine;

public class ScriptOver : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Returns from the game over scene to the main menu.
	/// </summary>
	public void retourMenu(){
		Application.LoadLevel("Main menu");
	}
}
