/*
 * Runs the battle lanes: it holds the player and enemy creature lists, points each creature at a
 * target or moves it along its lane, and counts games played. Update, every frame, picks targets
 * and starts attack or walk animations; Move, repeated every 0.05 s from OnEnable, prunes
 * destroyed entries, refreshes the unit counters and steps creatures that have no target. Both use
 * WithinAttackRange, which checks enemy creatures before enemy buildings. StopEverything cancels
 * the repeated calls.
 */
using UnityEngine;
using System.Collections.Generic;

public enum ButtonTypes { NotDefined, Previous, Next }

public enum Position { Middle, Bottom, Bottom02 }

public class UnitEngine : MonoBehaviour 
{
	/// <summary>
	/// Sets the shared instance and fresh lists before OnEnable or Update read them.
	/// </summary>
	void Awake()
	{
		instance = this;
		PlayerUnits = new List<Creature>();
		EnemyUnits = new List<Creature>();
	}

	public void StopEverything()
	{
		this.CancelInvoke();
	}

	public static UnitEngine instance;
	public GameObject stormStrikeAnim;
	public GameObject mechLightning;
	public GameObject spaceMech;
	public GameObject fireball;
	public GameObject immolation;
	public GameObject SecondWind;
	public GameObject damage;
	public GameObject death;
	public GameObject deathEnemy;
	public List<Creature> PlayerUnits;
	public List<Creature> EnemyUnits;
	public UnityEngine.UI.Text playerUnitsText;
	public UnityEngine.UI.Text enemyUnitsText;

	void OnEnable()
	{
		// Each enable counts one game; keys join the race indices with a comma, so player race 2
		// against computer race 3 gives GamesPlayed2,3.
		int games = PlayerPrefs.GetInt("GamesPlayed" + GameEngine.playerRaceIndex + ',' + ComputerPlayer.raceIndex);
		PlayerPrefs.SetInt("GamesPlayed" + GameEngine.playerRaceIndex + ',' + ComputerPlayer.raceIndex, games + 1);

		int mapGames = PlayerPrefs.GetInt("MapGamesPlayed" + MainMenu.mapIndex + ',' + GameEngine.playerRaceIndex);
		PlayerPrefs.SetInt("MapGamesPlayed" + MainMenu.mapIndex + ',' + GameEngine.playerRaceIndex, mapGames + 1);

		InvokeRepeating("Move", 0.0f, 0.05f);

		// Only race index 4 with the space mech unlock gets a mech every 30 s, the first after 1
		// s.
		if (SaveLoadHandler.instance.data.Mechs_SpaceMech() == true && GameEngine.playerRaceIndex == 4)
		{
			InvokeRepeating("PlayerSpaceMech", 1, 30);
		}
	}

	void PlayerSpaceMech()
	{
		if (PlayerUnits == null)
		{
			return;
		}

		if (PlayerUnits.Count == 0)
		{
			return;
		}

		// Scaling by 0.999 keeps the index below Count even when Random.value is 1; Count 4 and
		// value 1 give 3.
		int selectedUnit = (int)(PlayerUnits.Count * Random.value * 0.999f);
		
		if (PlayerUnits[selectedUnit] == null)
		{
			return;
		}

		// The mech spawns from the spawner above the chosen unit; a unit with none skips this
		// round.
		SpawnCreature sc = PlayerUnits[selectedUnit].gameObject.GetComponentInParent<SpawnCreature>();
		
		if (sc == null)
		{
			return;
		}
		
		sc.PlayerSpawnSpaceMech();
	}

	void Update()
	{ 
		for (int i = 0; i < PlayerUnits.Count; i++)
		{
			Creature otherUnit = WithinAttackRange(PlayerUnits[i], EnemyUnits, ConstructBuilding.EnemyBuildings);
			
			if (otherUnit == null)
			{
				PlayerUnits[i].WalkAnimation();
			}
			else
			{
				// The target is set even when dead, but attacking starts only for a positive
				// hitpoints value.
				PlayerUnits[i].target = otherUnit;
				if (otherUnit.hitpoints > 0)
				{
					PlayerUnits[i].AttackAnimation();
				}
			}
		}

		for (int i = 0; i < EnemyUnits.Count; i++)
		{
			Creature otherUnit = WithinAttackRange(EnemyUnits[i], PlayerUnits, ConstructBuilding.PlayerBuildings);
			
			if (otherUnit == null)
			{
				EnemyUnits[i].WalkAnimation();
			}
			else
			{
				EnemyUnits[i].target = otherUnit;
				if (otherUnit.hitpoints > 0)
				{
					EnemyUnits[i].AttackAnimation();
				}
			}
		}
	}

    void Move()
	{
		// Unity's null comparison drops destroyed creatures, so the counters show only live
		// objects.
		PlayerUnits.RemoveAll(x => x == null);
		EnemyUnits.RemoveAll(x => x == null);

		playerUnitsText.text = PlayerUnits.Count.ToString();
		enemyUnitsText.text = EnemyUnits.Count.ToString();
		
		for (int i = 0; i < PlayerUnits.Count; i++)
		{
			if (PlayerUnits[i] == null)
			{
				continue;
			}
			
			if (PlayerUnits[i].currentHitPoints <= 0)
			{
				continue;
			}
			
			Creature otherUnit = WithinAttackRange(PlayerUnits[i], EnemyUnits, ConstructBuilding.EnemyBuildings);
			
			if (otherUnit == null)
			{
				PlayerUnits[i].WalkAnimation();
				// Players move right and enemies left; the objective value speeds one side and
				// slows the other, clamped to 0.1–10 per tick. Speed 0.5 with current 0.2 gives
				// 0.7 for players and 0.3 for enemies.
				PlayerUnits[i].gameObject.transform.localPosition += Vector3.right * Mathf.Clamp(PlayerUnits[i].speed + LostCityOfAtlantisObjective.current, 0.1f, 10.0f);
			}
		}
		
		for (int i = 0; i < EnemyUnits.Count; i++)
		{
			if (EnemyUnits[i] == null)
			{
				continue;
			}
			
			if (EnemyUnits[i].currentHitPoints <= 0)
			{
				continue;
			}
			
			Creature otherUnit = WithinAttackRange(EnemyUnits[i], PlayerUnits, ConstructBuilding.PlayerBuildings);
			
			if (otherUnit == null)
			{
				EnemyUnits[i].WalkAnimation();
				EnemyUnits[i].gameObject.transform.localPosition -= Vector3.right *  Mathf.Clamp(EnemyUnits[i].speed - LostCityOfAtlantisObjective.current, 0.1f, 10.0f);
			}
		}
	}
	
	/// <summary>
	/// Returns the first match in list order, not the nearest: a living non-projectile enemy within
	/// 1 unit vertically, ahead of the facing given by the sign of localScale.x (projectiles skip
	/// this check) and horizontally closer than range; failing that, a building's structure passing
	/// the same tests. At x 2 facing right with range 1.5, an enemy at x 3 matches and one at x 1
	/// does not.
	/// </summary>
	Creature WithinAttackRange(Creature creature, List<Creature> enemies, List<SpawnCreature> buildings)
	{
		if (creature == null)
		{
			return null;
		}
		
		float tempY = creature.transform.position.y;
		float tempX = creature.transform.position.x;

		for (int i = 0; i < enemies.Count; i++)
		{
			if (enemies[i].projectile == true)
			{
				continue;
			}

			if (enemies[i] == null)
			{
				continue;
			}

			if (creature == null)
			{
				Destroy(creature);
				return null;
			}

			if (Mathf.Abs(tempY - enemies[i].transform.position.y ) < 1)
			{
				bool right = creature.transform.localScale.x > 0;

				if (creature.projectile == false)
				{	
					if (right == true)
					{
						if (tempX > enemies[i].transform.position.x)
						{
							continue;
						}
					}
					else if (right == false)
					{
						if (tempX < enemies[i].transform.position.x)
						{
							continue;
						}
					}
				}
				
				if (Mathf.Abs(tempX - enemies[i].transform.position.x) < creature.range )
				{
					if (enemies[i].currentHitPoints <= 0)
					{
						continue;
					}
					
					return enemies[i];
				}
			}
		}

		if (buildings == null)
		{
			return null;
		}

		for (int i = 0; i < buildings.Count; i++)
		{
			if (buildings[i] == null)
			{
				continue;
			}
			
			if (Mathf.Abs(tempY - buildings[i].transform.position.y ) < 1)
			{
				bool right = creature.transform.localScale.x > 0;
				
				if (creature.projectile == false)
				{	
					if (right == true)
					{
						if (tempX > buildings[i].transform.position.x)
						{
							continue;
						}
					}
					else if (right == false)
					{
						if (tempX < buildings[i].transform.position.x)
						{
							continue;
						}
					}
				}
				
				if (Mathf.Abs(tempX - buildings[i].transform.position.x) < creature.range )
				{
					// Buildings with no structure or a dead one are passed over so the search
					// continues.
					if (buildings[i].structure == null)
					{
						continue;
					}

					if (buildings[i].structure.currentHitPoints <= 0)
					{
						continue;
					}
					
					return buildings[i].structure;
				}
			}
		}
		
		return null;
	}
}
