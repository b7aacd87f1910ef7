/*
 * Restores the creature to full hit points and protects it for 2.5 s. Ressurect saves armor and
 * ChanceToRessurect, sets them to 1 and 0, plays Walk_Parts_1, refills hit points and credits the
 * healing to the side found through PlayerBase. Done runs 2.5 s later, restores both saved values
 * and loops Stand_1. Nothing in this class calls Ressurect, and Start must have set creature
 * first.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class Ability_Reanimation : MonoBehaviour
{
	private void Start()
	{
		this.creature = base.GetComponent<Creature>();
	}

	private void OnDestroy()
	{
		base.CancelInvoke();
	}

	public void Ressurect()
	{
		this.savedChance = this.ChanceToRessurect;
		this.saveArmor = this.creature.armor;
		// Under the (1 - armor) scaling used in Ability_SuicideBomber, armor 1 blocks all damage.
		this.creature.armor = 1f;
		this.ChanceToRessurect = 0f;
		this.creature.animation.AnimationState.ClearTracks();
		this.creature.animation.AnimationState.SetAnimation(0, "Walk_Parts_1", false);
		base.Invoke("Done", 2.5f);
		GameObject effect = UnityEngine.Object.Instantiate<GameObject>(this.ressurrectAnimation);
		effect.transform.SetParent(base.gameObject.transform);
		effect.transform.localScale = Vector3.one * 0.35f;
		effect.transform.localPosition = new Vector3(0f, 10f, -100f);
		UnityEngine.Object.Destroy(effect, 1.5f);
		this.creature.currentHitPoints = this.creature.hitpoints;
		if (this.creature.GetComponentInParent<PlayerBase>() == null)
		{
			GameEngine.enemy_HealingDone += this.creature.hitpoints;
		}
		else
		{
			GameEngine.player_HealingDone += this.creature.hitpoints;
		}
	}

	public void Done()
	{
		this.creature.armor = this.saveArmor;
		// OnDestroy cancels this pending call if the object is removed first.
		this.ChanceToRessurect = this.savedChance;
		this.creature.animation.AnimationState.ClearTracks();
		this.creature.animation.AnimationState.SetAnimation(0, "Stand_1", true);
	}

	private Creature creature;

	public float ChanceToRessurect;

	private float savedChance;

	private float saveArmor;

	public GameObject ressurrectAnimation;
}
