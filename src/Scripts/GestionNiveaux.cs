/*
 * Keeps the running influence, adoration and disciple totals, the level and the action count,
 * shared through the static gestion set in Start. Each action calls the clamped setters and then
 * actionSuivante. After the level's last action, actionSuivante runs finDeTour, which grows or
 * shrinks disciples and adoration. Demarrage also builds plain instances of this type that only
 * hold per-level parameters.
 */
using UnityEngine;

public class GestionNiveaux : MonoBehaviour {

	public int niveauActuel = 1 ;
	public int tourTot = 0;
	public int tourActuel = 1;

	public int rayon;
	public int nbreCasesBad;
	public int nbreCasesGood;
	public int nbreActionsTour;
	public int discipleMax = 30 ;
	public int adorationMax = 100;
	public int influenceMax = 100;
	int influenceTotale;
	int adorationTotale;
	int discipleTotal;

	public static GestionNiveaux gestion;

	public GestionNiveaux() { }

	public GestionNiveaux(int rayon, int nbreCasesBad, int nbreCasesGood, int nbreActionsTour)
	{
		this.rayon = rayon ;
		this.nbreCasesBad = nbreCasesBad ;
		this.nbreCasesGood = nbreCasesGood ;
		this.nbreActionsTour = nbreActionsTour ;
	}

	public int getInfluenceTotale()
	{
		return influenceTotale ;
	}

	/// <summary>
	/// Adds a delta rather than setting a value. Clamping at 1 keeps the divisions by influence in
	/// finDeTour and in capture nonzero.
	/// </summary>
	public void setInfluenceTotale(int influ)
	{
		influenceTotale+= influ ;
		if (influenceTotale < 1) {
			influenceTotale = 1;
		}
		if (influenceTotale > influenceMax) {
			influenceTotale =influenceMax ;
		}
	}

	public int getAdorationTotale()
	{
		return adorationTotale ;
	}
	
	public void setAdorationTotale(int ado)
	{
		adorationTotale+= ado ;
		if (adorationTotale < 0) {
			adorationTotale = 0;
		}
		if (adorationTotale > adorationMax) {
			adorationTotale =adorationMax ;
		}
	}

	public int getDiscipleTotal()
	{
		return discipleTotal ;
	}

	/// <summary>
	/// Adds a delta clamped to discipleMax. It then shows the ritual button once the total meets
	/// the win goal, or loads GameOver when the total reaches zero or below.
	/// </summary>
	public void setDiscipleTotal(int disc)
	{
		discipleTotal+= disc ;
		if (discipleTotal > discipleMax) {
			discipleTotal = discipleMax;
		}
		if (discipleTotal >= Demarrage.nbreDisciplePourGagner) {
			GameObject.Find("UI").transform.FindChild("ButtonRitual").gameObject.SetActive(true);
		}
		else if (discipleTotal <= 0) {
			Application.LoadLevel("GameOver");
		}
	}

	public void actionSuivante()
	{
		tourActuel += 1;
		if (tourActuel>nbreActionsTour) {
			tourActuel=1;
			finDeTour();
		}
		ScriptUI.UI.majUI ();
	}

	/// <summary>
	/// The level must rise before the count is read, because Demarrage looks it up by the current
	/// level.
	/// </summary>
	public void niveauSuivant()
	{
		niveauActuel+=1;
		nbreActionsTour = Demarrage.demar.getNbreActionsTour();
	}
	
	public void finDeTour()
	{
		// Example: 100 adoration and 30 disciples give a ratio of 3.3, capped at 2. That makes 200
		// - 50 plus a roll of -50 to 50, which is clamped to +20 percent of disciples.
		int variation = (int) (Random.Range(-50,51) + Mathf.Min(((float)gestion.getAdorationTotale()/(float)gestion.getDiscipleTotal()),2f) * 100f - 50f) ;

		if(variation<-50)
			variation = -50;
		if (variation>20)
			variation = 20 ;

		setDiscipleTotal((int)(variation/100f*discipleTotal));

		// This is an integer ratio. 100 adoration over 100 influence gives 1, so the change is
		// -0.25 percent of 100, which truncates to 0.
		int ratioAdo = adorationTotale/influenceTotale;

		if(ratioAdo<6)
			setAdorationTotale((int) (Mathf.Max(-0.05f*(6-ratioAdo),-20f)*adorationTotale/100f));
		else if(ratioAdo>6)
			setAdorationTotale((int) (Mathf.Min(-0.05f*(ratioAdo-6),20f)*adorationTotale/100f));

		tourTot ++ ;
		Debug.Log("Fin de tour");
	}

	public int getNbreElements()
	{
		return 4;
	}

	// Use this for initialization
	void Start () {
		gestion = this ;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

}
