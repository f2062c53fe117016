/*
 * Represents one board cell or the Temple. Demarrage sets each cell's type code after cloning it.
 * Start then rolls the cell's stats and textures its Trottoir child by type, while the Temple
 * seeds the maxima and totals of GestionNiveaux instead. A click sends the zone through chargeInfo
 * to CaseActuelle and the window.
 */
using UnityEngine;

public class Zone : MonoBehaviour {

	public static Zone caseZone ;

	public ZoneType Type;
	public int influence;
	public int adoration;
	public int disciples;

	public int zoneType =1 ;

	public Texture Neutral;
	public Texture Bad;
	public Texture Good;
	public Texture Ally;

	public enum ZoneType
	{
		Neutral,
		Bad,
		Good,
		Ally

	}

	/// <summary>
	/// Only Ally swaps the texture here, which handles captures during play. The other types get
	/// their texture in Start, which runs after Demarrage has set the type.
	/// </summary>
	public void setZoneType(int valeur)
	{
		
		switch(valeur)
		{
			case 1:
			Type = ZoneType.Neutral;	
			break;
			case 2:
			Type = ZoneType.Bad;	
			break;
			case 3:
			Type = ZoneType.Good;
			break;
			case 4:
			Type = ZoneType.Ally;
				if(name!="Temple"){
					transform.Find("Trottoir").GetComponent<Renderer>().material.mainTexture = Ally;
				}
			break;
		}

		zoneType = valeur;

	}

	public void chargeInfo()
	{


		CaseActuelle.infoCase.majInfos (this);
		ScriptUI.UI.afficheFenetre();


	}



	// Use this for initialization
	void Start () {
		// Each non-Temple cell gets adoration, disciples and influence of 5 to 15.
		if (gameObject.name != "Temple") {
				adoration = 10 + Random.Range (-5, 6);
				disciples = 10 + Random.Range (-5, 6);
				influence = 10 + Random.Range(-5, 6);
				if (Type == ZoneType.Bad) {
						transform.Find ("Trottoir").GetComponent<Renderer> ().material.mainTexture = Bad;
				} else if (Type == ZoneType.Good) {
						transform.Find ("Trottoir").GetComponent<Renderer> ().material.mainTexture = Good;
				} else if (Type == ZoneType.Neutral) {
						transform.Find ("Trottoir").GetComponent<Renderer> ().material.mainTexture = Neutral;
				} else if (Type == ZoneType.Ally) {
						transform.Find ("Trottoir").GetComponent<Renderer> ().material.mainTexture = Ally;
				} else {
						Debug.Log ("Erreur");
				}
		} else {
			influence = 100 ;
			disciples = 30;
			adoration = 100;
			// Each maximum is set before its total is added, because the setters clamp to the
			// maximum.
			GestionNiveaux.gestion.influenceMax = influence ;
			GestionNiveaux.gestion.setInfluenceTotale(influence);
			GestionNiveaux.gestion.adorationMax = adoration;
			GestionNiveaux.gestion.setAdorationTotale(adoration);
			GestionNiveaux.gestion.discipleMax = disciples;
			GestionNiveaux.gestion.setDiscipleTotal (disciples);
				}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
