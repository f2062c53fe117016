using UnityEngine;

/// <summary>
/// tailleMap is static so the chosen size survives the scene load. Demarrage reads it as the map
/// side length.
/// </summary>
public class ScriptMenu2 : MonoBehaviour {



	public void petit(){
		tailleMap = 10;
		Application.LoadLevel ("Scene_Garnemex");
	}

	public void moyen(){
		tailleMap = 15;
		Application.LoadLevel ("Scene_Garnemex");
	}	

	public void grand(){
		tailleMap = 20;
		Application.LoadLevel ("Scene_Garnemex");
	}

	public static int tailleMap = 15;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
