/*
 * Moves a camera rig each frame: the scroll wheel moves this object along its own forward axis,
 * and the keyboard axes and screen-edge pointer positions move its parent. The parent's x and z
 * are then clamped to a fixed box, and home recentres it.
 */
using UnityEngine;

public class Zoom : MonoBehaviour {

	public float zoomSpeed = 10;
	public float deplSpeed = 0.2f; //fait office de vitesse de translation (oui)
	/// <summary>
	/// Edge margin in pixels: on a 1000-pixel-wide screen it is 40, so the pointer pans left below
	/// x 40.
	/// </summary>
	private float deplacementGauche = 0.04f * Screen.width; // 4% de la taille de l'écran
	/// <summary>
	/// On that screen the right threshold is 960.
	/// </summary>
	private float deplacementDroite = (Screen.width) - 0.04f * Screen.width;
	private float deplacementHaut = (Screen.height) - 0.04F * Screen.height;

	public void home(){
		// Keeps the current height and puts x and z back at the origin.
		transform.parent.position = new Vector3(0,transform.parent.position.y,0);
	}// Update is called once per frame
	void Update () {
		transform.Translate (0, 0, Input.GetAxis ("Mouse ScrollWheel") * zoomSpeed);
		transform.parent.Translate (Input.GetAxis ("Horizontal") * deplSpeed, 0, Input.GetAxis ("Vertical") * deplSpeed);
		// The else-if allows at most one horizontal edge pan per frame.
		if (Input.mousePosition.x < deplacementGauche) {
			transform.parent.Translate (-deplSpeed, 0, 0);
		} else
		if (Input.mousePosition.x > deplacementDroite) {
			transform.parent.Translate (deplSpeed, 0, 0);
		}
		if (Input.mousePosition.y < deplacementGauche) {
			transform.parent.Translate (0, 0, -deplSpeed);
		} else
		if (Input.mousePosition.y > deplacementHaut) {
			transform.parent.Translate (0, 0, deplSpeed);
		}
		// Clamping runs after all movement, keeping x within -10..10 and z within -8..12; for
		// example, x 10.3 becomes 10.
		if (transform.parent.position.x > 10) {
			transform.parent.position = new Vector3 (10, transform.parent.position.y, transform.parent.position.z);
		}
		if (transform.parent.position.x < -10) {
			transform.parent.position = new Vector3 (-10, transform.parent.position.y, transform.parent.position.z);
		}

		if (transform.parent.position.z > 12) {
			transform.parent.position = new Vector3 (transform.parent.position.x, transform.parent.position.y, 12);
		}
		if (transform.parent.position.z < -8) {
			transform.parent.position = new Vector3 (transform.parent.position.x, transform.parent.position.y, -8);
		}


	}
}
