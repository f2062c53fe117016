/*
 * Drives the game panel. A clicked Zone fills CaseActuelle and calls afficheFenetre, which places
 * the Spot, shows the cell's stats and enables the buttons that fit the cell. Each action rolls
 * dice against the GestionNiveaux totals, redraws the window and spends one action through
 * actionSuivante, which refreshes the counters. amelioration only redraws the counters, and
 * fermeFenetre hides the window and reenables board clicks.
 */
using UnityEngine;
using UnityEngine.UI ;

public class ScriptUI : MonoBehaviour {

	public static ScriptUI UI ;


	public void fermeFenetre()
	{
		Demarrage.demar.selection ();

		// GameObject.Find sees only active objects, so these lines work only while the window is
		// open.
		GameObject.Find("Spot").SetActive(false);
		GameObject.Find("Information").SetActive(false);
	}

	/// <summary>
	/// Reactivates the children through transform.Find, because GameObject.Find cannot reach them
	/// once they are hidden. CaseActuelle must already be filled.
	/// </summary>
	public void afficheFenetre()
	{
		(transform.Find ("Spot")).gameObject.SetActive (true);
		GameObject.Find ("Spot").transform.position = CaseActuelle.infoCase.elementSelectionne.transform.position;
		(transform.Find ("Information")).gameObject.SetActive (true);

		GameObject.Find ("TextDiscip").GetComponent<Text> ().text = "Disciples : " +  CaseActuelle.infoCase.disciples.ToString();
		GameObject.Find ("TextAdo").GetComponent<Text> ().text = "Adoration : " +  CaseActuelle.infoCase.adoration.ToString();
		GameObject.Find ("TextInflu").GetComponent<Text> ().text = "Influence : " +  CaseActuelle.infoCase.influence.ToString();

		// Allied cells (code 4) allow emissary and ceremony. Other cells allow capture only when
		// an allied neighbour exists. For allied cells, Manifestation is left as it was.
		if (CaseActuelle.infoCase.typeZone != 4) {
			GameObject.Find("Emissaire").GetComponent<Button>().interactable = false ;
			GameObject.Find("Ceremonie").GetComponent<Button>().interactable = false ;
			GameObject.Find("Manifestation").GetComponent<Button>().interactable = false ;
			if(capturePossible())
			{
				GameObject.Find("Capturer").GetComponent<Button>().interactable = true ;
			}
			else
			{
				GameObject.Find("Capturer").GetComponent<Button>().interactable = false ;
				}
		} else {
			GameObject.Find("Emissaire").GetComponent<Button>().interactable = true ;
			GameObject.Find("Ceremonie").GetComponent<Button>().interactable = true ;
			GameObject.Find("Capturer").GetComponent<Button>().interactable = false ;
		}

		if (CaseActuelle.infoCase.elementSelectionne.gameObject.name != "Temple") {
			GameObject.Find("Ameliorer").GetComponent<Button>().interactable = false ;
		} else {
			GameObject.Find("Ameliorer").GetComponent<Button>().interactable = true ;
		}

		if (CaseActuelle.infoCase.typeZone == 4) {
			GameObject.Find ("Ally").GetComponent<Text> ().text = "Ally";
		} else {
			GameObject.Find ("Ally").GetComponent<Text> ().text = "Ennemy";
				}


	}

	/// <summary>
	/// Casts downward from the cell's position shifted one unit right, left, forward and back. It
	/// returns true if any collider hit has a Zone with code 4.
	/// </summary>
	public bool capturePossible()
	{
		bool allieVoisin=false ;
		RaycastHit toucher;

		Vector3 pos = CaseActuelle.infoCase.elementSelectionne.gameObject.transform.position;

		Physics.Raycast (pos+Vector3.right,Vector3.down,out toucher);
		if ((toucher.transform.gameObject.GetComponent<Zone>())!= null) {
						allieVoisin = allieVoisin || toucher.transform.gameObject.GetComponent<Zone> ().zoneType==4;
				}

		pos = CaseActuelle.infoCase.elementSelectionne.gameObject.transform.position;
		Physics.Raycast (pos+Vector3.left,Vector3.down,out toucher);
		if ((toucher.transform.gameObject.GetComponent<Zone>())!= null) {
			allieVoisin = allieVoisin || toucher.transform.gameObject.GetComponent<Zone> ().zoneType==4;
		}

		pos = CaseActuelle.infoCase.elementSelectionne.gameObject.transform.position;
		Physics.Raycast (pos+Vector3.forward,Vector3.down,out toucher);
		if ((toucher.transform.gameObject.GetComponent<Zone>())!= null) {
			allieVoisin = allieVoisin || toucher.transform.gameObject.GetComponent<Zone> ().zoneType==4;
		}

		pos = CaseActuelle.infoCase.elementSelectionne.gameObject.transform.position;
		Physics.Raycast (pos+Vector3.back,Vector3.down,out toucher);
		if ((toucher.transform.gameObject.GetComponent<Zone>())!= null) {
			allieVoisin = allieVoisin || toucher.transform.gameObject.GetComponent<Zone> ().zoneType==4;
		}

		return allieVoisin ;

	}

	public void envoiEmissaire()
	{


		// Example: 30 adoration and 30 disciples give a ratio of 1, so res runs from 50 to 80 and
		// succeeds above 60. With 100 adoration the ratio caps at 2.5, so res is at least 125. At
		// level 1, success adds 12 influence and failure removes 11.
		int res = (int) ( (50+Random.Range(0,31))*Mathf.Min ((float) GestionNiveaux.gestion.getAdorationTotale() / (float)GestionNiveaux.gestion.getDiscipleTotal(),2.5f));

		if (res > 60) {
				
			int gain = 10 + 2 * GestionNiveaux.gestion.niveauActuel;
			GestionNiveaux.gestion.setInfluenceTotale (gain);
				} else {
			Debug.Log ("raté");
			int gain = -10 - GestionNiveaux.gestion.niveauActuel;
			GestionNiveaux.gestion.setInfluenceTotale (gain);
				}

		// Redraws the window before spending the action, and actionSuivante then refreshes the
		// counters.
		afficheFenetre ();
		GestionNiveaux.gestion.actionSuivante ();

	}

	public void ceremonie()
	{
		// Rolls 1 to 10, so the ceremony succeeds 7 times in 10. At level 1 success adds 30
		// adoration, and failure costs 10 disciples per level.
		int res = Random.Range (1, 11);

		if (res < 8) {
			
			int gain = 20 + 10 * GestionNiveaux.gestion.niveauActuel;
			GestionNiveaux.gestion.setAdorationTotale(gain) ;
		} else {
			int gain = -10 * GestionNiveaux.gestion.niveauActuel;
			GestionNiveaux.gestion.setDiscipleTotal(gain);
			Debug.Log ("raté");
		}
		afficheFenetre ();
		GestionNiveaux.gestion.actionSuivante ();
	}

	/// <summary>
	/// Needs more than 100, 200, 400 or 700 disciples for levels 1 to 4. It then raises the level,
	/// cuts adoration by 5, 10, 15 or 20 percent and shows the next temple floor. No action is
	/// spent.
	/// </summary>
	public void amelioration()
	{
		switch(GestionNiveaux.gestion.niveauActuel)
		{
		case 1 :
		    if (GestionNiveaux.gestion.getDiscipleTotal()>100){
				GestionNiveaux.gestion.niveauSuivant();
				GestionNiveaux.gestion.setAdorationTotale((int) (-0.05f*GestionNiveaux.gestion.getAdorationTotale()));
					(GameObject.Find("Temple").transform.FindChild("Etage 2")).gameObject.SetActive(true);
				}
		break ;
	
		case 2 :
			if (GestionNiveaux.gestion.getDiscipleTotal()>200){
				GestionNiveaux.gestion.niveauSuivant();
				GestionNiveaux.gestion.setAdorationTotale((int) (-0.1f*GestionNiveaux.gestion.getAdorationTotale()));
				(GameObject.Find("Temple").transform.FindChild("Etage 3")).gameObject.SetActive(true);
			}
			break ;
		
		case 3 :
			if (GestionNiveaux.gestion.getDiscipleTotal()>400){
				GestionNiveaux.gestion.niveauSuivant();
				GestionNiveaux.gestion.setAdorationTotale((int) (-0.15f*GestionNiveaux.gestion.getAdorationTotale()));
				(GameObject.Find("Temple").transform.FindChild("Etage 4")).gameObject.SetActive(true);
			}
			break ;

		case 4 :
			if (GestionNiveaux.gestion.getDiscipleTotal()>700){
				GestionNiveaux.gestion.niveauSuivant();
				GestionNiveaux.gestion.setAdorationTotale((int) (-0.2f*GestionNiveaux.gestion.getAdorationTotale()));
				(GameObject.Find("Temple").transform.FindChild("Etage 5")).gameObject.SetActive(true);
			}
			break ;
		}
		majUI();
	}

	public void capturer()
	{
		// The multiplier by zone code is Neutral 2, Bad 3, Good 1, and 1 for anything else.
		int mul ;
		switch(CaseActuelle.infoCase.typeZone)
		{
		case 1:
			mul = 2 ;
			break;
		case 2:
			mul = 3;
			break;
		case 3:
			mul = 1 ;
			break;
		default:
			mul = 1 ;
			break;
		}
		// Difficulty grows with distance from the centre, as 50 times the larger of |x| and |z|.
		// Example: a Neutral cell at (2, 1) with a roll of 50 gives (50 + 100) * 2 = 300.
		int res = (int)(Random.Range(1,101)+Mathf.Max(Mathf.Abs(CaseActuelle.infoCase.elementSelectionne.gameObject.transform.position.x),Mathf.Abs(CaseActuelle.infoCase.elementSelectionne.gameObject.transform.position.z))*50)*mul;

		int dice = Random.Range(1,101);

		// The failure share is res over influence as a percent, capped at 90. With res 300 and 100
		// influence the cap applies, so only rolls 91 to 100 capture.
		if (dice > Mathf.Min((float) res/(float) GestionNiveaux.gestion.getInfluenceTotale()*100,90)) {
				// Both the Zone and its copy in CaseActuelle become Ally, so the window redrawn
				// below shows the capture.
				CaseActuelle.infoCase.elementSelectionne.setZoneType(4);
				CaseActuelle.infoCase.setZoneType(4);
				// A capture raises each maximum by the cell's own stats but leaves the totals as
				// they are, and costs a tenth of res in influence. A failure costs a quarter of
				// res.
				GestionNiveaux.gestion.influenceMax += CaseActuelle.infoCase.elementSelectionne.influence;
				GestionNiveaux.gestion.discipleMax += CaseActuelle.infoCase.elementSelectionne.disciples;
				GestionNiveaux.gestion.adorationMax += CaseActuelle.infoCase.elementSelectionne.adoration;
				GestionNiveaux.gestion.setInfluenceTotale((int)(-0.1*res));
			}
			else
			{
			GestionNiveaux.gestion.setInfluenceTotale((int)(-0.25*res));
				Debug.Log("Raté");
			}
		afficheFenetre ();
		GestionNiveaux.gestion.actionSuivante ();
		}

	public void majUI(){
		GameObject.Find("Disciple").GetComponent<Text>().text = GestionNiveaux.gestion.getDiscipleTotal().ToString()  + "/" + GestionNiveaux.gestion.discipleMax.ToString() ;
		GameObject.Find("Adoration").GetComponent<Text>().text = GestionNiveaux.gestion.getAdorationTotale().ToString() + "/" + GestionNiveaux.gestion.adorationMax.ToString();
		GameObject.Find("Influence").GetComponent<Text>().text = GestionNiveaux.gestion.getInfluenceTotale().ToString() + "/" + GestionNiveaux.gestion.influenceMax.ToString();
		GameObject.Find("Level").GetComponent<Text>().text = GestionNiveaux.gestion.niveauActuel.ToString();
		GameObject.Find("TurnInfo").GetComponent<Text>().text = GestionNiveaux.gestion.tourActuel.ToString()+"/" +GestionNiveaux.gestion.nbreActionsTour.ToString();
		GameObject.Find("Turn").GetComponent<Text>().text = "Turn "+GestionNiveaux.gestion.tourTot.ToString();
	}
	
	// Use this for initialization
	void Start () {
		// GestionNiveaux.gestion must already be set, because majUI reads it.
		UI = this ;
		majUI ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
