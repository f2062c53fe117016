using UnityEngine;

public class ScriptTuto : MonoBehaviour {



	/// <summary>
	/// Each of the first two buttons hides its named object. The third leaves the tutorial.
	/// </summary>
	public void appui(){
		GameObject.Find ("Button1").SetActive (false);
	}

	public void appui2(){
		GameObject.Find ("Button2").SetActive (false);
	}

	public void appui3(){
		Application.LoadLevel ("Main menu");
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
