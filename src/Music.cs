/*
 * Switches background music by turning one GameObject per track on or off through a static
 * instance set in Awake. SetMusic_MainTheme switches off every map track.
 */
using UnityEngine;

public class Music : MonoBehaviour {

	public static Music instance;

	public GameObject MainTheme;
	public GameObject AncientRuins;
	public GameObject BlackheartsPearl;
	public GameObject MechazoneCity;
	public GameObject CanyonsOfTime;
	public GameObject Sahara;
	public GameObject MoltenCore;
	public GameObject Atlantis;
	public GameObject Graveyard;
	public GameObject Goldenvale;
	
	void Awake()
	{
		instance = this;
	}

	public void SetMusic_MainTheme()
	{
		MainTheme.SetActive (true);
		Atlantis.SetActive (false);
		CanyonsOfTime.SetActive (false);
		MechazoneCity.SetActive (false);
		Graveyard.SetActive (false);
		Sahara.SetActive (false);
		MoltenCore.SetActive (false);
		BlackheartsPearl.SetActive (false);
		AncientRuins.SetActive (false);
		Goldenvale.SetActive (false);
	}

	/// <summary>
	/// Map setters turn off only the main theme, so another map's track stays on until
	/// SetMusic_MainTheme clears it.
	/// </summary>
	public void SetMusic_LostCityOfAtlantis()
	{
		MainTheme.SetActive (false);
		Atlantis.SetActive (true);
	}

	public void SetMusic_CanyonsOfTime()
	{
		MainTheme.SetActive (false);
		CanyonsOfTime.SetActive (true);
	}

	public void SetMusic_SaharaDesert()
	{
		MainTheme.SetActive (false);
		Sahara.SetActive (true);
	}

	public void SetMusic_AncientRuins()
	{
		MainTheme.SetActive (false);
		AncientRuins.SetActive (true);
	}

	public void SetMusic_Graveyard()
	{
		MainTheme.SetActive (false);
		Graveyard.SetActive (true);
	}

	public void SetMusic_BlackHeartsPearl()
	{
		MainTheme.SetActive (false);
		BlackheartsPearl.SetActive (true);
	}

	public void SetMusic_MoltenCore()
	{
		MainTheme.SetActive (false);
		MoltenCore.SetActive (true);
	}

	public void SetMusic_MechazoneCity()
	{
		MainTheme.SetActive (false);
		MechazoneCity.SetActive (true);
	}

	public void SetMusic_Goldenvale()
	{
		MainTheme.SetActive (false);
		Goldenvale.SetActive (true);
	}


}
