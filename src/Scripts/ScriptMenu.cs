using UnityEngine;

public class ScriptMenu : MonoBehaviour {


	/// <summary>
	/// Hides the menu panel in place instead of loading a scene.
	/// </summary>
	public void newGame()
	{
		GameObject.Find("Main menu").SetActive(false);
	}

	public void quitGame()
	{
		Application.Quit();
	}

	public void alaide(){
		Application.LoadLevel ("Tuto");
	}




	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
