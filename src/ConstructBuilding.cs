/*
 * Places buildings on map tiles for the player and the computer, and tracks them in two static
 * lists that are created on first use. Build looks up the player's cost, returns without doing
 * anything if the player can't afford it, replaces any building already under selectionLocation,
 * and takes the gold. ComputerBuild skips the gold check and only records the cost it is given.
 * Awake stores the instance for other scripts to use.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ConstructBuilding : MonoBehaviour 
{
	public List<GameObject> buildingPrefabs;
	public List<GameObject> buildEffects;
	public static ConstructBuilding instance;
	public Transform selectionLocation;
	public int buildingToBuildIndex;
	public int descriptionBuildingIndex;

	public GameObject buildingWindow;

	public GameObject selectionImage;

	public Text buildingDescription;

	public static List<SpawnCreature> PlayerBuildings;
	public static List<SpawnCreature> EnemyBuildings;

	void Awake()
	{
		instance = this;
	}

	public void Build()
	{
		//no building selected....so don't do anything
		if(buildingToBuildIndex == -1)
		{
			return;
		}
		// The cost index is descriptionBuildingIndex, while the prefab index is
		// buildingToBuildIndex. A playerRaceIndex of -1 reads the Brawl table instead of a race
		// table.
		int cost = 0;
		if(GameEngine.playerRaceIndex == -1)
		{
			cost = RaceData.Brawl_Buildings[descriptionBuildingIndex];
		}
		else
		{
			cost = RaceData.BuildingCost[GameEngine.playerRaceIndex][descriptionBuildingIndex];
		}
		if(GameEngine.playerRaceIndex == 1)
		{
			// Giants get a talent discount. For example, a cost of 100 with a discount of 0.2
			// gives (int)(100 * 0.8) = 80.
			cost = (int)(cost * (1f - SaveLoadHandler.instance.data.Giants_BuildingCost()));
		}

		//can't afford, don't do anything
		if(GameEngine.playerGold < cost)
		{
			return;
		}

		if(PlayerBuildings == null)
		{
			PlayerBuildings = new List<SpawnCreature>();
		}



		//replace what is here
		SpawnCreature oldBuilding = selectionLocation.GetComponentInChildren<SpawnCreature>();
		// The old building is looked up before this Instantiate, so GetComponentInChildren can't
		// return the new one.
		GameObject newBuilding = Instantiate(buildingPrefabs[buildingToBuildIndex],selectionLocation);

		// With race -1 the count test always passes, so the inner check keeps the effect lookup
		// away from index -1.
		if(buildEffects.Count > GameEngine.playerRaceIndex)
		{
			if(GameEngine.playerRaceIndex != -1)
			{
				GameObject effect = Instantiate(buildEffects[GameEngine.playerRaceIndex],selectionLocation);
				Destroy(effect, 4);
			}
		}

		buildingWindow.SetActive(false);

		if(oldBuilding != null)
		{
			PlayerBuildings.Remove(oldBuilding);
			// Creatures under the old building are moved to the new one before the old one is
			// destroyed, because Destroy would take its children with it.
			Creature[] creatures = oldBuilding.GetComponentsInChildren<Creature>();
			foreach(Creature c in creatures)
			{
				c.transform.SetParent(newBuilding.transform);
			}
			Destroy(oldBuilding.gameObject);
		}



		SpawnCreature sc = newBuilding.GetComponent<SpawnCreature>();
		sc.cost = cost;
		
		PlayerBuildings.Add(sc);

		GameEngine.playerGold -= cost;
	}

	/// <summary>
	/// Computer placement does no cost check. The caller's cost is only recorded on the spawner.
	/// </summary>
	public GameObject ComputerBuild(Transform tile, int buildingIndex, int cost)
	{
		GameObject newBuilding = Instantiate(buildingPrefabs[buildingIndex],tile);
		if(EnemyBuildings == null)
		{
			EnemyBuildings = new List<SpawnCreature>();
		}
		SpawnCreature sc = newBuilding.GetComponent<SpawnCreature>();
		sc.cost = cost;
		EnemyBuildings.Add(sc);

		return newBuilding;
	}
}
