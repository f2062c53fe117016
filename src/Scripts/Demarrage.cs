using UnityEngine;

public class Demarrage : MonoBehaviour {

	private int tailleCoteNiveau = ScriptMenu2.tailleMap ;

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


	public int getNbreTour()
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

		if (ScriptMenu2.tailleMap == 10) {
			nbreDisciplePourGagner = 1000;
		} else if (ScriptMenu2.tailleMap == 15) {
			nbreDisciplePourGagner = 2100;
		} else {
			nbreDisciplePourGagner = 3800;
		}

		demar = this ;

		GestionNiveaux[] tab = {niveau1,niveau2,niveau3,niveau4};

		int nbre = niveau1.getNbreElements();
		int i = 0;
		foreach(GestionNiveaux niv in tab)
		{
			i+= niv.nbreCasesBad;
		}

		int[] abs1 = new int[i];
		int[] ord1 = new int[i];

		int niveauActu = 1;
		int nbreRestantCeNiveau = tab[1].nbreCasesBad ;

		for(int j = 0; j<i;j++)
		{
			if((nbreRestantCeNiveau)<=0)
			{
				niveauActu+=1;
				nbreRestantCeNiveau = tab[niveauActu].nbreCasesBad ;
			}
			nbreRestantCeNiveau--;
			int rayon = Random.Range(tab[niveauActu-1].rayon+1,tab[niveauActu].rayon+1);
			int altuiser = Random.Range(1,rayon*8+2);
			if(altuiser<2*rayon+2)
			{
				abs1[j] = altuiser-rayon-1;
				ord1[j] = rayon;
			}
			else if(altuiser<4*rayon+2)
			{
				abs1[j] = rayon;
				ord1[j] = altuiser-rayon*3-1;
			}
			else if(altuiser<6*rayon+2)
			{
				abs1[j] = altuiser-rayon*5-1;
				ord1[j] = -rayon;
			}
			else
			{
				abs1[j] = -rayon;
				ord1[j] = altuiser-rayon*7-2;
			}
		}

		i = 0;

		foreach(GestionNiveaux niv in tab)
		{
			i+= niv.nbreCasesGood;
		}

		int[] abs2 = new int[i];
		int[] ord2 = new int[i];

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
			int altuiser = Random.Range(1,rayon*8+2);
			if(altuiser<2*rayon+2)
			{
				abs2[j] = altuiser-rayon-1;
				ord2[j] = rayon;
			}
			else if(altuiser<4*rayon+2)
			{
				abs2[j] = rayon;
				ord2[j] = altuiser-rayon*3-1;
			}
			else if(altuiser<6*rayon+2)
			{
				abs2[j] = altuiser-rayon*5-1;
				ord2[j] = -rayon;
			}
			else
			{
				abs2[j] = -rayon;
				ord2[j] = altuiser-rayon*7-2;
			}
		}

		int typeCube=0;

		int k = 0;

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
					GameObject cube = (GameObject) Instantiate(clone, new Vector3(m,0,n), Quaternion.identity);

					for(k = 0;k<abs1.Length&&((abs2[k]!=m||ord2[k]!=n)&&(abs1[k]!=m||ord1[k]!=n))  ;k++ );

					if(k!=abs1.Length)
					{
						if(abs2[k]==m&&ord2[k]==n)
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
