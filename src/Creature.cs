/*
 * Runs one combat unit, projectile or unanimated object. The glow Image colour marks its side
 * throughout: cyan for the player, red for the enemy. Start sets the lane, adjusts stats and tint,
 * then starts the repeating Cooldown, DamageOverTime and Regeneration timers. Cooldown re-arms
 * readyToAttack; AttackAnimation uses it up and schedules DamageTarget, which resolves the hit,
 * procs and kills. Update checks for death every other frame, tries reanimation or second wind
 * first, then plays DeathAnimation and shrinks the object. Gold, kills, damage and healing are
 * credited to the static GameEngine/ComputerPlayer counters by the glow colour.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;
public class Creature : MonoBehaviour {
	public bool projectile;
	public GameObject CriticalStrike;


	public float speed;
	public int hitpoints;
	public int currentHitPoints;
	public int damage;
	public float attackCooldown;
	public float range;
	public float armor;
	public bool spaceLanding = false;
	public float dodge;
	
	public int regeneration;
	public float crit;
	public float bash;
	public float armorPen;
	public float spikes;
	public float spikesOverTime;
	public float venom;
	public float immolation;
	public float moltenStrikes;
	public float burningWill;
	public float magmaDOTboost;
	public float fireballSummonChance;
	public float lifesteal;
	public bool magmaType = false;
	public bool marshType = false;
	public bool giantType = false;
	public bool undeadType = false;
	public bool mechType = false;
	[HideInInspector]
	public int evolution;
	[HideInInspector]
	public int damageOverTime;
	[HideInInspector]
	public float criticalLifeSteal;

	[HideInInspector]
	public float nightfury;
	[HideInInspector]
	public float shadowbane;
	[HideInInspector]
	public float haunt;
	[HideInInspector]
	public float mechEnergyBurst;
	[HideInInspector]
	public bool counterstrike;
	[HideInInspector]
	public float shockwave;
	[HideInInspector]
	public float spareParts;
	[HideInInspector]
	public float demonForm;
	public Ability_DemonForm Demon;
	/// <summary>
	/// This is the type-advantage multiplier used in DamageTarget. It forms a cycle: marsh beats
	/// magma, magma beats mech, mech beats undead, undead beats giant, giant beats marsh. For
	/// example, a hit of 50 becomes (int)(50 * 1.2) = 60.
	/// </summary>
	float COUNTER = 1.2f;

	public List<string> Attack;

	public string birthAnim;
	bool birthPlayed = false;

	bool deadAnim;

	public float animationSpeed;
	public SkeletonAnimation animation;

	public bool readyToAttack = true;
	public Creature target;

	public int sortingOrder;

	private Image glow;

	bool shrink;

	bool secondWindTriggered;
	bool enrageTriggered;

	float saveArmor;
	float savedTimeScale;

	float savedCooldown;
	float savedSpeed;

	public int lane;

	float timer;

	public void CriticallyHit()
	{
		CriticalStrike.SetActive(false);
		CriticalStrike.SetActive(true);
	}


	private void Update()
	{
		// Only even frames are processed, so all the per-frame work here, including the healing
		// below, runs at half the frame rate.
		if(Time.frameCount % 2 != 0)
		{
			return;
		}
		if(GameEngine.playerRaceIndex != -1)
		{
			if(InitiateGame.Difficulty == 0)
			{
				// On difficulty 0 with no chosen opponent, cyan (player) units gain 1 HP per
				// processed frame, with no cap at hitpoints.
				if(MainMenu.instance.ChosenOpponent == null && glow.color == new Color(0.25f,1f,1f))
				{
					currentHitPoints += 1;
				}
			}
		}
		if(currentHitPoints <= 0 && !deadAnim)
		{
			Ability_Reanimation reanimate = GetComponent<Ability_Reanimation>();
            if(reanimate != null && !deadAnim)
			{
				// A successful reanimation puts back the pre-jitter speed and cooldown and the
				// animation speed saved in Start, and skips death.
				if(UnityEngine.Random.value < reanimate.ChanceToRessurect)
				{
					animation.AnimationState.TimeScale = savedTimeScale;
					speed = savedSpeed;
					attackCooldown = savedCooldown;
					reanimate.Ressurect();
					return;
				}
			}

			Ability_SecondWind secondWind = GetComponent<Ability_SecondWind>();
			if(secondWind != null && !deadAnim && !secondWindTriggered)
			{
				//activate second wind..
				if(UnityEngine.Random.value < 0.33f && currentHitPoints > -20000)
				{
					GameObject sw = Instantiate(UnitEngine.instance.SecondWind);
					sw.transform.SetParent(this.gameObject.transform);
					sw.transform.localScale = Vector3.one * 2.5f;
					sw.transform.localPosition = new Vector3(0, 0, -100);
					Destroy(sw, 1.5f);

					secondWindTriggered = true;

					// The magma-giant variant also widens range and speed by 7.5% and triggers its
					// suicide bomber damage.
					if(secondWind.magmaGiant)
					{
						range *= 1.075f;
						speed *= 1.075f;
						Ability_SuicideBomber bomber = this.GetComponent<Ability_SuicideBomber>();
						bomber.Damage();
					}

					currentHitPoints = (int)(hitpoints * 1.15f);

					if(glow != null)
					{
						if(glow.color == Color.red)
						{
							GameEngine.enemy_HealingDone += currentHitPoints;
						}
						else
						{
							GameEngine.player_HealingDone += currentHitPoints;
						}
					}

					

					saveArmor = armor;
					// Armor 1 zeroes the armored part of the damage formula, so only
					// armor-penetrating damage lands until SecondWindReturnArmor runs, 0.5 s after
					// DoneEnrage.
					armor = 1f;

					animation.AnimationState.TimeScale = 0.9f;
					speed = savedSpeed;
					attackCooldown = savedCooldown;

					animation.AnimationState.ClearTracks();
					animation.AnimationState.SetAnimation(0,"Rage_1",false);
					this.Invoke("DoneEnrage", 1);
					return;
				}
			}
			


			//if second wind didn't kick in....do your normal thing
			DeathAnimation();
			// A heavily overkilled unit (-15000 or lower) is removed at once; otherwise 1.5 s are
			// left for the dead animation.
			if(currentHitPoints > -15000)
			{
				Destroy(this.gameObject, 1.5f);
			}
			else
			{
				Destroy(this.gameObject);
			}
		}
		if(shrink)
			return;

		if(projectile)
			return;

		// Shrinking starts once per unit: after 0.1 s without an animation, or after 0.85 s so the
		// death animation can play first.
		if(currentHitPoints <= 0)
		{
			shrink = true;

			if(animation == null)
			{
				InvokeRepeating("ShrinkAnimation", 0.1f, 0.02f);
			}
			else
			{
				InvokeRepeating("ShrinkAnimation", 0.85f, 0.02f);
			}
			
		}
	}

	public void DoneEnrage()
	{
		animation.AnimationState.ClearTracks();
		animation.AnimationState.SetAnimation(0,"Stand_1",true);
		readyToAttack = true;
		StartCoroutine("ChangeAnimSecondWind");
		Invoke("SecondWindReturnArmor", 0.5f);
	}

	public void SecondWindReturnArmor()
	{
		armor = saveArmor;
	}

	public IEnumerator ChangeAnimSecondWind()
	{
		yield return new WaitForEndOfFrame();
		// The scale is rebuilt from the x scale only, so the result is uniform. Each call grows
		// the unit by another 37.5%.
		animation.gameObject.transform.localScale = Vector3.one * (animation.gameObject.transform.localScale.x * 1.375f);

		yield return null;
	}

	private void ShrinkAnimation()
	{
		// Each tick multiplies the scale by 0.9, then subtracts 0.003: a scale of 1 becomes 0.9,
		// then 0.897.
		this.gameObject.transform.localScale *= 0.9f;
		this.gameObject.transform.localScale -= Vector3.one * 0.003f;
	}



	void Start()
	{
		
		// The parent BuildingLocation's GameObject name must parse as an integer, or int.Parse
		// throws. Names 0–3 map to lane 0, 4–7 to lane 1 and 8–11 to lane 2; 12 and above keep
		// their parsed number.
		lane = int.Parse(GetComponentInParent<BuildingLocation>().gameObject.name);
		if(lane < 4)
		{
			lane = 0;
		}
		else if(lane < 8)
		{
			lane = 1;
		}
		else if(lane < 12)
		{
			lane = 2;
		}

		
		
		if(spaceLanding)
		{
			// A landing unit is immune to armored damage during the 0.9 s landing animation, then
			// SetArmor fixes its armor at 0.5 whatever the prefab value was.
			armor = 1;
			
			animation.AnimationState.ClearTracks();
			animation.AnimationState.SetAnimation(0,"Walk_Incoming_1",false);
			Invoke("AnimationStand", 0.9f);
			Invoke("SetArmor", 0.9f);
		}

		// The base values are saved before the random jitter, so revival restores them unjittered.
		// Speed shifts by up to ±0.25 and range by up to ±0.167.
		savedCooldown = attackCooldown;
		savedSpeed = speed;
		savedTimeScale = animationSpeed;
		speed += (UnityEngine.Random.value - 0.5f) / 2f;
		range += (UnityEngine.Random.value - 0.5f) / 3f;
		InvokeRepeating("DamageOverTime", 1, 1);
		// The 0.05 s repeat rate must match the 0.05 increment inside Cooldown, so the timer
		// tracks real seconds.
		InvokeRepeating("Cooldown", 0, 0.05f);

		InvokeRepeating("Regeneration", 1, 3);
		if(animation != null && animation.AnimationState != null)
		{
			animation.AnimationState.TimeScale = animationSpeed;
		}

		// The first Image among the children acts as the side marker. Units that return below keep
		// that Image's prefab colour.
		glow = GetComponentInChildren<Image>();
		if(animation == null)
		{
			return;
		}

		if(projectile)
			return;

		// Having a PlayerBase ancestor is what makes a unit the player's.
		if(GetComponentInParent<PlayerBase>() != null)
		{

			//player unit
			if(GameEngine.playerRaceIndex != -1)
			{
				currentHitPoints = (int)(currentHitPoints * MapStrengthWeakness.playerMapLifeChange);
				hitpoints = (int)(hitpoints * MapStrengthWeakness.playerMapLifeChange);
			}

			glow.color = new Color(0.25f,1f,1f);
			GameEngine.player_CreaturesSummoned++;

			if(SaveLoadHandler.instance.data.Marsh_Harmony() && GameEngine.playerRaceIndex == 0)
			{
				for(int i = 0; i < UnitEngine.instance.PlayerUnits.Count; i++)
				{
					if(UnitEngine.instance.PlayerUnits[i].projectile)
					{
						continue;
					}
					if(UnitEngine.instance.PlayerUnits[i].currentHitPoints <= 0)
					{
						continue;
					}
					if(UnitEngine.instance.PlayerUnits[i] == null)
					{
						continue;
					}
					if(UnitEngine.instance.PlayerUnits[i].currentHitPoints < UnitEngine.instance.PlayerUnits[i].hitpoints)
					{

						// Marsh Harmony heals each living, damaged, non-projectile ally by a
						// twentieth of the newcomer's max HP (300 gives 15). The heal isn't capped
						// at the ally's max.
						UnitEngine.instance.PlayerUnits[i].currentHitPoints += (int)(this.hitpoints/20f);
						GameEngine.player_HealingDone += (int)(this.hitpoints/20f);
					}
				}
			}

			if(SaveLoadHandler.instance.data.Giants_StormRage())
			{
				Ability_StormStrike storm = GetComponent<Ability_StormStrike>();
				if(storm != null)
				{
					storm.teleportRange *= 1.5f;
				}
			}
		}

		else
		{

			//enemy unit

			if(GameEngine.playerRaceIndex != -1)
			{
				currentHitPoints = (int)(currentHitPoints * MapStrengthWeakness.enemyMapLifeChange);
				hitpoints = (int)(hitpoints * MapStrengthWeakness.enemyMapLifeChange);
			}

			GameEngine.enemy_CreaturesSummoned++;

			glow.color = Color.red;

			// Enemy talents apply only when a chosen opponent with talent data exists.
			if(MainMenu.instance.ChosenOpponent == null)
			{
				return;
			}
			if(MainMenu.instance.ChosenOpponent.talents == null)
			{
				return;
			}

			Data computerData = MainMenu.instance.ChosenOpponent.talents;

			if(computerData.Marsh_Harmony() && ComputerPlayer.raceIndex == 0)
			{
				for(int i = 0; i < UnitEngine.instance.EnemyUnits.Count; i++)
				{
					if(UnitEngine.instance.EnemyUnits[i].projectile)
					{
						continue;
					}
					if(UnitEngine.instance.EnemyUnits[i].currentHitPoints <= 0)
					{
						continue;
					}
					if(UnitEngine.instance.EnemyUnits[i] == null)
					{
						continue;
					}
					if(UnitEngine.instance.EnemyUnits[i].currentHitPoints < UnitEngine.instance.EnemyUnits[i].hitpoints)
					{
						
						UnitEngine.instance.EnemyUnits[i].currentHitPoints += (int)(this.hitpoints/20f);
						GameEngine.enemy_HealingDone += (int)(this.hitpoints/20f);
					}
				}
			}

			if(computerData.Giants_StormRage())
			{
				Ability_StormStrike storm = GetComponent<Ability_StormStrike>();
				if(storm != null)
				{
					storm.teleportRange *= 1.5f;
				}
			}
		}
	}

	void SetArmor()
	{
		armor = 0.5f;
	}

	public void AnimationStand()
	{
		animation.AnimationState.ClearTracks();
		animation.AnimationState.SetAnimation(0,"Stand_1",true);
	}

	void DamageOverTime()
	{
		if(projectile)
			return;

		// The poison stack deals its full value each second and then halves, stopping once it
		// reaches 1. For example, 20 deals 20, 10, 5 and 2, then stops at 1.
		if(damageOverTime > 1 && currentHitPoints > 0)
		{
			currentHitPoints -= damageOverTime;
			if(glow != null)
			{
				// Damage is credited to the side opposite the victim's glow.
				if(glow.color == Color.red)
				{
					GameEngine.player_DamageDealt += damageOverTime;
				}
				else
				{
					GameEngine.enemy_DamageDealt += damageOverTime;
				}
			}
			damageOverTime = damageOverTime / 2;
		}
	}

	void Regeneration()
	{
		if(projectile)
			return;

		if(currentHitPoints < hitpoints && currentHitPoints > 0)
		{
			// Every 3 s a damaged living unit gains 3 × regeneration, so 2 gives +6. The last tick
			// can overshoot max HP.
			currentHitPoints += 3 * regeneration;
			if(glow != null)
			{
				if(glow.color == Color.red)
				{
					GameEngine.enemy_HealingDone += (3 * regeneration);
				}
				else
				{
					GameEngine.player_HealingDone += (3 * regeneration);
				}
			}
		}
	}

	void OnDestroy()
	{
		// An unanimated object outside any PlayerBase asks ComputerPlayer to recount its buildings
		// when destroyed.
		if(animation == null && GetComponentInParent<PlayerBase>() == null)
		{
			ComputerPlayer.RecalculateBuildings();
		}

		// CancelInvoke stops all the repeating timers started in Start before the children are
		// destroyed.
		CancelInvoke();
		foreach(Transform child in transform)
		{
			Destroy(child.gameObject);
		}
	}

	void Cooldown()
	{
		if(currentHitPoints <= 0)
		{
			return;
		}
		// With attackCooldown 1.0 the unit becomes ready after 20 ticks. The timer is frozen while
		// HP is 0 or lower.
		timer += 0.05f;
		if(timer >= attackCooldown)
		{
			readyToAttack = true;
			timer = 0;
		}
	}



	public void WalkAnimation()
	{

		if(animation == null || animation.AnimationState == null)
		{
			return;
		}
		if(currentHitPoints <= 0)
		{
			return;
		}
		// Rage, landing and parts animations are not interrupted. Walk_1 is set only if it isn't
		// already playing, so it doesn't restart every call.
		if(animation.AnimationName == "Rage_1")
		{
			return;
		}
		if(animation.AnimationName == "Walk_Incoming_1")
		{
			return;
		}
		if(animation.AnimationName == "Walk_Parts_1")
		{
			return;
		}
		if(animation.AnimationName != "Walk_1")
		{
			animation.AnimationState.SetAnimation(0, "Walk_1",true);
		}
	}

	public void AttackAnimation()
	{
		if(animation == null)
		{
			return;
		}
		if(currentHitPoints <= 0)
		{
			return;
		}
		if(animation.AnimationName == "Rage_1")
		{
			return;
		}
		if(animation.AnimationName == "Walk_Parts_1")
		{
			return;
		}
		if(animation.AnimationName == "Walk_Incoming_1")
		{
			return;
		}
		// Without a living target the unit idles and keeps its readiness.
		if(target == null || target.currentHitPoints <= 0)
		{
			animation.AnimationState.SetAnimation(0,"Stand_1",true);
			return;
		}

		if(!readyToAttack)
			return;

		// Readiness is used up here and is restored only by Cooldown.
		readyToAttack = false;

		if(animation.AnimationState != null)
		{
			animation.AnimationState.SetAnimation(0, Attack[UnityEngine.Random.Range(0, Attack.Count)],false);
		}


		// A projectile hits at once and then runs DeathAnimation, which destroys and shrinks it. A
		// melee hit lands 0.1 s before the cooldown ends: 1.2 s gives 1.1 s.
		if(projectile)
		{
			Invoke("DamageTarget", 0);
		}
		else
		{
			Invoke("DamageTarget", attackCooldown - 0.1f);
		}


		if(projectile)
		{
			DeathAnimation();
		}
	}

	void DamageTarget()
	{
		if(target == null)
		{
			return;
		}
		if(target.animation == null)
		{
			// An unanimated target is also destroyed 0.5 s after its HP runs out.
			target.currentHitPoints -= (int)(damage * (1-target.armor));
			if(target.currentHitPoints <= 0)
			{
				Destroy(target.gameObject , 0.5f);
			}
		}

		if(target.currentHitPoints <= 0)
		{
			return;
		}

		if(currentHitPoints <= 0)
		{
			return;
		}


		// Lifesteal is applied before the dodge roll, so the attacker heals even when the hit is
		// dodged.
		currentHitPoints += (int)(damage * lifesteal);

		if(glow != null)
		{
			if(glow.color == Color.red)
			{
				GameEngine.enemy_HealingDone += (int)(damage * lifesteal);
			}
			else
			{
				GameEngine.player_HealingDone += (int)(damage * lifesteal);
			}
		}

		// The target's demonForm chance, rolled while it is below 33% HP and has a Demon object,
		// transforms it once, since demonForm is zeroed. It fully heals and gains 0.15 armor,
		// ×1.33 damage, ×1.25 speed and ×1.33 range. A scale of 1 becomes (1 + 1) × 1.25 = 2.5.
		if(UnityEngine.Random.value < target.demonForm)
		{
			//gets to 33% and goes into demon mode
			if(((float)target.currentHitPoints/target.hitpoints) < 0.33f)
			{
				if(target.Demon != null)
				{
					target.demonForm = 0;
					target.Demon.gameObject.SetActive(true);

					

					target.currentHitPoints = target.hitpoints;


					if(target.glow != null)
					{
						if(target.glow.color == Color.red)
						{
							GameEngine.enemy_HealingDone += target.hitpoints;
						}
						else
						{
							GameEngine.player_HealingDone += target.hitpoints;
						}
					}
					target.armor += 0.15f;
					target.damage = (int)(target.damage * 1.33f);
					target.animation.gameObject.transform.localScale += new UnityEngine.Vector3(1,1,1);
					target.animation.gameObject.transform.localScale *= 1.25f;
					target.speed *= 1.25f;
					target.range *= 1.33f;

					target.animation.AnimationState.ClearTracks();
					target.animation.AnimationState.SetAnimation(0,"Walk_Incoming_1",false);
					// The stand delay shrinks as the animation gets faster: animationSpeed 2 gives
					// 0.2 s.
					target.Invoke("AnimationStand", 0.4f / target.animationSpeed);
				}
			}
		}

		Ability_Enrage enrage = GetComponent<Ability_Enrage>();
		if(enrage != null)
		{
			if(!enrageTriggered)
			{
				// Enrage fires once, the first time the attacker hits while at or below a third of
				// its max HP.
				if(currentHitPoints <= hitpoints / 3f)
				{
					enrageTriggered = true;
					armor += 0.1f;
					crit += 0.25f;
				}
			}
		}

		// Each hit the target receives grows its own damage by its evolution value, and its venom
		// by a quarter of that value.
		if(target.evolution > 0)
		{
			target.damage += target.evolution;
			if(target.venom > 0)
			{
				target.venom += target.evolution/4f;
			}
		}
		if(target.armor < 0)
		{
			target.armor = 0;
		}
		if(UnityEngine.Random.value > target.dodge)
		{
			// Armor penetration bypasses armor for its share of the damage. For example, damage
			// 100, armor 0.4 and armorPen 0.25 give 0.75 × 100 × 0.6 + 25 = 70.
			int dam = (int)((1f-armorPen) * damage * (1f-target.armor) + armorPen * damage);

			if(target.magmaType && marshType)
			{
				dam = (int)(dam * COUNTER);
			}
			if(target.mechType && magmaType)
			{
				dam = (int)(dam * COUNTER);
			}
			if(target.undeadType && mechType)
			{
				dam = (int)(dam * COUNTER);
			}
			if(target.giantType && undeadType)
			{
				dam = (int)(dam * COUNTER);
			}
			if(target.marshType && giantType)
			{
				dam = (int)(dam * COUNTER);
			}
			// An unanimated target already took its damage above.
			if(target.animation != null)
			{
				target.currentHitPoints -= dam;
			}

			if(glow != null)
			{
				if(glow.color == Color.red)
				{
					GameEngine.enemy_DamageDealt += dam;
				}
				else
				{
					GameEngine.player_DamageDealt += dam;
				}
			}

			// Molten strikes strip target armor on every landed hit, down to a floor of 0.
			target.armor -= moltenStrikes;
			if(target.armor < 0)
			{
				target.armor = 0;
			}

			// dam is already fixed, so nightfury compounds damage from the next hit on: 100 with
			// 0.1 becomes 110, then 121. Shadowbane raises crit on every landed hit.
			damage += (int)(damage * nightfury);
			crit += shadowbane;

			if(UnityEngine.Random.value < crit)
			{
				// A crit subtracts dam a second time, so a crit deals double damage.
				target.currentHitPoints -= dam;
				if(glow != null)
				{
					if(glow.color == Color.red)
					{
						GameEngine.enemy_DamageDealt += dam;
					}
					else
					{
						GameEngine.player_DamageDealt += dam;
					}
				}

				if(target.counterstrike)
				{
					target.crit += 0.02f;
				}

				if(currentHitPoints < hitpoints && mechType)
				{
					// Critical lifesteal recomputes the hit using the already-grown damage and the
					// armor left after molten strikes. It applies only to mech attackers below max
					// HP; with 0.5 and a value of 70 it heals 35.
					int healing = (int)(criticalLifeSteal * (int)((1f-armorPen) * damage * (1f-target.armor) + armorPen * damage));
					currentHitPoints += healing;

					if(glow != null)
					{
						if(glow.color == Color.red)
						{
							GameEngine.enemy_HealingDone += healing;
						}
						else
						{
							GameEngine.player_HealingDone += healing;
						}
					}
				}
			}

			if(burningWill > 0 && magmaType)
			{
				// Missing HP is divided by 10 as an integer before scaling. For example, 500 max
				// and 260 current with burningWill 0.5 gives 24 × 0.5 = 12.
				int transferHitpoints = (int)((hitpoints - currentHitPoints)/10 * burningWill);

				target.currentHitPoints -= transferHitpoints;

				if(glow != null)
				{
					if(glow.color == Color.red)
					{
						GameEngine.enemy_DamageDealt += transferHitpoints;
					}
					else
					{
						GameEngine.player_DamageDealt += transferHitpoints;
					}
				}
			}

			target.damageOverTime += (int)venom;
		}

		// Bash is rolled even on a dodged hit. It adds 0.25s to the target's cooldown, capped at
		// 2s; a cooldown already above 2s is left as it was.
		if(UnityEngine.Random.value < bash)
		{
			target.attackCooldown += 0.25f;
			if(target.attackCooldown > 2)
			{
				target.attackCooldown = Mathf.Max(2, target.attackCooldown - 0.25f);
			}
		}

		// The target's spikes reflect a fraction of base damage to the attacker, credited to the
		// target's side. spikesOverTime adds to the attacker's own poison stack.
		currentHitPoints -= (int)(damage * target.spikes);
		if(glow != null)
		{
			if(glow.color == Color.red)
			{
				GameEngine.player_DamageDealt += (int)(damage * target.spikes);
			}
			else
			{
				GameEngine.enemy_DamageDealt += (int)(damage * target.spikes);
			}
		}

		damageOverTime += (int)(damage * target.spikesOverTime);

		// While this animation is playing, every hit adds a flat 375 damage.
		if(animation.AnimationName == "Arm_Super_Lighting_1")
		{
			target.currentHitPoints -= 375;
			if(glow != null)
			{
				if(glow.color == Color.red)
				{
					GameEngine.enemy_DamageDealt += 375;
				}
				else
				{
					GameEngine.player_DamageDealt += 375;
				}
			}
		}

		if(target.currentHitPoints <= 0)
		{

			// Killing a haunted undead poisons the killer with 125% of the victim's damage. Magma
			// killers multiply their venom by (1 + magmaDOTboost).
			if(target.haunt > 0 && target.undeadType)
			{
				damageOverTime += (int)(target.damage * 1.25f);
			}
			if(magmaType)
			{
				venom *= (1+magmaDOTboost);
			}
			Ability_Reanimation reanimate = target.GetComponent<Ability_Reanimation>();
			if(reanimate != null)
			{
				if(UnityEngine.Random.value < reanimate.ChanceToRessurect)
				{
					reanimate.Ressurect();
					return;
				}
			}

			Ability_SecondWind secondwind = target.GetComponent<Ability_SecondWind>();
            // A target whose second wind hasn't fired yet is left alive here for its own Update to
            // resolve.
            if (secondwind != null && !target.secondWindTriggered)
            {
                return;
            }

			target.DeathAnimation();
			// The dead unit is removed from both lists, because DamageTarget doesn't know which
			// side it was on.
			UnitEngine.instance.EnemyUnits.Remove(target);
			UnitEngine.instance.PlayerUnits.Remove(target);
			Destroy(target.gameObject, 1.75f);
		}

		
	}

	public void DeathAnimation()
	{
		if(animation == null)
		{
			return;
		}
		

		if(deadAnim)
			return;

		// Setting this flag first makes the death effects below run only once per unit.
		deadAnim = true;



		if(UnityEngine.Random.value < mechEnergyBurst && mechType && !projectile)
		{
			// A mech energy burst spawns a lightning unit beside the dead one and puts it on the
			// same side's list.
			GameObject newCreature = Instantiate(UnitEngine.instance.mechLightning,gameObject.transform.parent);
			Creature unit = newCreature.GetComponent<Creature>();
			if(glow != null)
			{
				if(glow.color == Color.red)
				{
					UnitEngine.instance.EnemyUnits.Add(unit);
				}
				else
				{
					UnitEngine.instance.PlayerUnits.Add(unit);
				}
			}
		}



		if(spareParts > 0 && !projectile && mechType)
		{
			// Spare parts give 1 gold to whichever side is playing race 4.
			if(glow.color == Color.red && ComputerPlayer.raceIndex == 4)
			{
				ComputerPlayer.gold += 1;
			}
			else if(GameEngine.playerRaceIndex == 4)
			{
				GameEngine.playerGold += 1;
			}

		}
			

		if(glow != null && !projectile)
		{
			GameObject death = null;
			// A dead player unit counts as an enemy kill and gives the computer 4 gold; a dead
			// enemy unit gives the player 3 gold. A mech's shockwave lowers the armor of living
			// opposing units within 2 units of the body.
			if(glow.color != Color.red)
			{
				GameEngine.enemy_CreaturesKilled++;
				if(currentHitPoints > -5000)
				{
					death = Instantiate(UnitEngine.instance.death);
				}
				ComputerPlayer.gold += 4;

				if(shockwave > 0 && mechType)
				{
					for(int i = 0; i < UnitEngine.instance.EnemyUnits.Count; i++)
					{
						if(UnitEngine.instance.EnemyUnits[i] == null)
						{
							continue;
						}
						if(UnitEngine.instance.EnemyUnits[i].projectile)
						{
							continue;
						}
						if(UnitEngine.instance.EnemyUnits[i].currentHitPoints <= 0)
						{
							continue;
						}
						Vector3 pos = UnitEngine.instance.EnemyUnits[i].transform.position;
						Vector3 deadPos = this.transform.position;
						if(Vector3.Distance(pos, deadPos) < 2)
						{
							UnitEngine.instance.EnemyUnits[i].armor -= shockwave;
						}
					}
				}
			}
			else
			{
				if(currentHitPoints > -5000)
				{
					death = Instantiate(UnitEngine.instance.deathEnemy);
				}
				GameEngine.playerGold += 3;
				GameEngine.player_CreaturesKilled++;

				if(shockwave > 0 && mechType)
				{
					for(int i = 0; i < UnitEngine.instance.PlayerUnits.Count; i++)
					{
						if(UnitEngine.instance.PlayerUnits[i] == null)
						{
							continue;
						}
						if(UnitEngine.instance.PlayerUnits[i].projectile)
						{
							continue;
						}
						if(UnitEngine.instance.PlayerUnits[i].currentHitPoints <= 0)
						{
							continue;
						}
						Vector3 pos = UnitEngine.instance.PlayerUnits[i].transform.position;
						Vector3 deadPos = this.transform.position;
						if(Vector3.Distance(pos, deadPos) < 2)
						{
							UnitEngine.instance.PlayerUnits[i].armor -= shockwave;
						}
					}
				}
			}

			// This uses the same -5000 condition that created death above, so death is never null
			// here.
			if(currentHitPoints > -5000)
			{
				death.transform.SetParent(this.transform);
				death.transform.localScale = Vector3.one;
				death.transform.localPosition = Vector3.back * 100;
				Destroy(death, 2);
			}
		}

		if(projectile)
		{
			Destroy(gameObject, 1);
			InvokeRepeating("ShrinkAnimation", 0f, 0.02f);
		}

		if(animation.AnimationState != null)
		{
		animation.AnimationState.ClearTracks();
		}
		if(animation.AnimationState != null)
		{
			// (int)(1 + value * 2) picks Dead_1 for values below 0.5 and Dead_2 for values from
			// 0.5 to below 1.
			animation.AnimationState.SetAnimation(0, "Dead_" + (int)(1 + UnityEngine.Random.value * 2f), false);
		}

		if(glow != null)
		{
			// Once the glow is destroyed, later glow null checks fail and this unit's stats are no
			// longer credited to either side.
			Destroy(glow.gameObject);
		}
	}
}
