/*
 * Builds the board when the scene starts. It picks a disciple goal from the chosen map size and
 * scatters Bad and Good zones on square rings around the centre. It then clones a random cube
 * model onto every cell except the centre, which goes to the Temple, and hides the models and the
 * panels used later. After that it turns left clicks on cubes into Zone.chargeInfo calls while
 * selection is allowed, and it gives GestionNiveaux the action count for each level.
 */
using UnityEngine;

public class Demarrage : MonoBehaviour {

	private int tailleCoteNiveau = ScriptMenu2.tailleMap ;

	/// <summary>
	/// The arguments are ring radius, Bad count, Good count and actions per turn. The radius of one
	/// entry is the inner edge of the band used for the next entry's zones.
	/// </summary>
	private GestionNiveaux niveau1 = new GestionNiveaux(1,0,0,4);
	private GestionNiveaux niveau2 = new GestionNiveaux(2,1,1,6);
	private GestionNiveaux niveau3 = new GestionNiveaux(3,2,2,8);
	private GestionNiveaux niveau4 = new GestionNiveaux(4,3,3,9);
	private GestionNiveaux niveau5 = new GestionNiveaux(7,2,2,10);

	public static Demarrage demar;

	public static int nbreDisciplePourGagner;

	bool authorizeSelect = true;

	public void noSelection()
	{
		authorizeSelect = false;
	}

	public void selection()
	{
		authorizeSelect = true;
	}


	public int getNbreActionsTour()
	{
		switch(GestionNiveaux.gestion.niveauActuel)
		{
		case(1):
			return niveau1.nbreActionsTour;
		case(2):
			return niveau2.nbreActionsTour;
		case(3):
			return niveau3.nbreActionsTour;
		case(4):
			return niveau4.nbreActionsTour;
		case(5):
			return niveau5.nbreActionsTour;
		}
		return 4;
	}

	// Use this for initialization
	void Start () {

		// Goal example: a size of 10 needs 1000 disciples, 15 needs 2100, and any other size needs
		// 3800.
		if (ScriptMenu2.tailleMap == 10) {
			nbreDisciplePourGagner = 1000;
		} else if (ScriptMenu2.tailleMap == 15) {
			nbreDisciplePourGagner = 2100;
		} else {
			nbreDisciplePourGagner = 3800;
		}

		demar = this ;

		// Only the first four levels take part in placement, giving 0+1+2+3 = 6 Bad and 6 Good
		// zones.
		GestionNiveaux[] tab = {niveau1,niveau2,niveau3,niveau4};

		int i = 0;
		foreach(GestionNiveaux niv in tab)
		{
			i+= niv.nbreCasesBad;
		}

		int[] absBad = new int[i];
		int[] ordBad = new int[i];

		int niveauActu = 1;
		// Counting starts at tab[1] because level one places none. The level advances once its
		// quota is spent.
		int nbreRestantCeNiveau = tab[1].nbreCasesBad ;

		for(int j = 0; j<i;j++)
		{
			if((nbreRestantCeNiveau)<=0)
			{
				niveauActu+=1;
				nbreRestantCeNiveau = tab[niveauActu].nbreCasesBad ;
			}
			nbreRestantCeNiveau--;
			// The radius lies in the band just past the previous level's ring, and the upper bound
			// is exclusive. Level two draws 2, level three draws 3 and level four draws 4.
			int rayon = Random.Range(tab[niveauActu-1].rayon+1,tab[niveauActu].rayon+1);
			// Picks a step from 1 to 8r+1 along the ring whose larger coordinate magnitude is r,
			// then maps the step to one side. With r = 2, step 4 gives (1, 2), step 7 gives (2,
			// 0), step 11 gives (0, -2) and step 15 gives (-2, -1).
			int positionAnneau = Random.Range(1,rayon*8+2);
			if(positionAnneau<2*rayon+2)
			{
				absBad[j] = positionAnneau-rayon-1;
				ordBad[j] = rayon;
			}
			else if(positionAnneau<4*rayon+2)
			{
				absBad[j] = rayon;
				ordBad[j] = positionAnneau-rayon*3-1;
			}
			else if(positionAnneau<6*rayon+2)
			{
				absBad[j] = positionAnneau-rayon*5-1;
				ordBad[j] = -rayon;
			}
			else
			{
				absBad[j] = -rayon;
				ordBad[j] = positionAnneau-rayon*7-2;
			}
		}

		i = 0;

		foreach(GestionNiveaux niv in tab)
		{
			i+= niv.nbreCasesGood;
		}

		int[] absGood = new int[i];
		int[] ordGood = new int[i];

		niveauActu = 1;
		nbreRestantCeNiveau = tab[1].nbreCasesGood ;
		
		for(int j = 0; j<i;j++)
		{
			if((nbreRestantCeNiveau)<=0)
			{
				niveauActu+=1;
				nbreRestantCeNiveau = tab[niveauActu].nbreCasesGood ;
			}
			nbreRestantCeNiveau--;
			int rayon = Random.Range(tab[niveauActu-1].rayon+1,tab[niveauActu].rayon+1);
			int positionAnneau = Random.Range(1,rayon*8+2);
			if(positionAnneau<2*rayon+2)
			{
				absGood[j] = positionAnneau-rayon-1;
				ordGood[j] = rayon;
			}
			else if(positionAnneau<4*rayon+2)
			{
				absGood[j] = rayon;
				ordGood[j] = positionAnneau-rayon*3-1;
			}
			else if(positionAnneau<6*rayon+2)
			{
				absGood[j] = positionAnneau-rayon*5-1;
				ordGood[j] = -rayon;
			}
			else
			{
				absGood[j] = -rayon;
				ordGood[j] = positionAnneau-rayon*7-2;
			}
		}

		int typeCube=0;

		int k = 0;

		// Cells run from -size/2 to size/2 on both axes. Size 15 gives -7 to 7 (225 cells), and
		// size 10 gives -5 to 5 (121 cells).
		for(int m =-tailleCoteNiveau/2; m<tailleCoteNiveau/2+1 ;m++)
		{
			for(int n =-tailleCoteNiveau/2; n<tailleCoteNiveau/2+1 ;n++)
			{
				if(m!=0||n!=0)
				{
					typeCube = Random.Range(1,7);
					GameObject clone;
					switch(typeCube)
					{
					case 1 :
						clone = GameObject.Find("cubedebase");
						break;
					case 2:
						clone = GameObject.Find("cubedebase2");
						break;
					case 3 :
						clone = GameObject.Find("cubedebase3");
						break;
					case 4:
						clone = GameObject.Find("cubedebase4");
						break;
					case 5 :
						clone = GameObject.Find("cubedebase5");
						break;
					case 6 :
						clone = GameObject.Find("cubedebase6");
						break;
					default:
						clone = GameObject.Find("cubedebase");
						break;
					}
					// The models are found by name, so they must still be active here. They are
					// hidden only after the loop.
					GameObject cube = (GameObject) Instantiate(clone, new Vector3(m,0,n), Quaternion.identity);

					// This loop has an empty body and scans for the first index whose Good or Bad
					// position equals this cell. It indexes the Good arrays with the Bad length,
					// so both lists must keep the same length.
					for(k = 0;k<absBad.Length&&((absGood[k]!=m||ordGood[k]!=n)&&(absBad[k]!=m||ordBad[k]!=n))  ;k++ );

					if(k!=absBad.Length)
					{
						// If the matched index is a Good position, the cell becomes Good;
						// otherwise the hit came from the Bad list.
						if(absGood[k]==m&&ordGood[k]==n)
						{
							cube.GetComponent<Zone>().setZoneType(3);
						}
						else
						{
							cube.GetComponent<Zone>().setZoneType(2);
						}
					}
						else
					{
						cube.GetComponent<Zone>().setZoneType(1);
					}

					cube.name = "Cube";
				}
				else
				{
					GameObject temple = GameObject.Find("Temple");
						Zone zonetemple = temple.GetComponent<Zone>();
						zonetemple.setZoneType(4);
				}

			}
		}

		// ScriptUI later reactivates Information and Spot through transform.Find, which still
		// reaches inactive children.
		GameObject.Find("cubedebase").SetActive(false);
		GameObject.Find("cubedebase2").SetActive(false);
		GameObject.Find("cubedebase3").SetActive(false);
		GameObject.Find("cubedebase4").SetActive(false);
		GameObject.Find("cubedebase5").SetActive(false);
		GameObject.Find("cubedebase6").SetActive(false);
		GameObject.Find("Information").SetActive(false);
		(GameObject.Find("Temple").transform.FindChild("Etage 2")).gameObject.SetActive(false);
		(GameObject.Find("Temple").transform.FindChild("Etage 3")).gameObject.SetActive(false);
		(GameObject.Find("Temple").transform.FindChild("Etage 4")).gameObject.SetActive(false);
		(GameObject.Find("Temple").transform.FindChild("Etage 5")).gameObject.SetActive(false);
		GameObject.Find("ButtonRitual").SetActive(false);
		GameObject.Find("Spot").SetActive(false);

		GestionNiveaux.gestion.niveauActuel = 1;
		GestionNiveaux.gestion.nbreActionsTour = niveau1.nbreActionsTour;
	}
	
	// Update is called once per frame
	void Update () {
		// Clicks are ignored after noSelection until ScriptUI.fermeFenetre calls selection again.
		if(authorizeSelect)
		if (Input.GetMouseButtonDown (0)) {
						RaycastHit toucher;
						Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
						if (Physics.Raycast(ray, out toucher)&&toucher.transform.gameObject.name!="Terrain") {
				toucher.transform.GetComponent<Zone>().chargeInfo();
				}
		}
	}
}
