/*
 * Holds a copy of the clicked zone's stats and type for the information window. A Zone pushes its
 * values in through majInfos, and ScriptUI reads them back through the static infoCase, which is
 * set in Start.
 */
using UnityEngine;

public class CaseActuelle : MonoBehaviour {

	public static CaseActuelle infoCase ;

	public ZoneType Type;

	public Zone elementSelectionne;

	public int influence = 100;
	public int adoration = 100;
	public int disciples = 100;
	public int typeZone =1 ;

	// Use this for initialization
	void Start () {
		infoCase = this;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public enum ZoneType
	{
		Neutral,
		Bad,
		Good,
		Ally
	}

	/// <summary>
	/// Maps codes 1 to 4 onto the enum, whose values sit one lower. Any other code leaves Type
	/// unchanged but is still stored in typeZone.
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
			break;
		}
		typeZone = valeur;
	}

	public void majInfos(Zone objetActuel)
	{
		influence = objetActuel.influence;
		adoration = objetActuel.adoration;
		disciples = objetActuel.disciples;
		typeZone = objetActuel.zoneType;
		setZoneType (typeZone);
		elementSelectionne = objetActuel;
	}
}
