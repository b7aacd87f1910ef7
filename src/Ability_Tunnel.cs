/*
 * Periodically moves the attached creature next to an enemy within reach, leaving one lightning
 * effect at its old spot and another attached to itself, and marks it ready to attack. Start
 * schedules UseAbility every Cooldown seconds after a one-second delay, and OnDestroy cancels the
 * schedule; only creatures whose x scale is non-negative act.
 */
using UnityEngine;

public class Ability_Tunnel : MonoBehaviour {
    private Creature creature;
    public float Cooldown;
	public GameObject lightningAnim;
    private bool playerAbility;

	// Use this for initialization
	void Start () {
        creature = GetComponent<Creature>();

        InvokeRepeating("UseAbility", 1f, Cooldown);

        // A negative x scale (a mirrored creature) marks the enemy side, which never uses the
        // ability.
        if (transform.localScale.x < 0f)
        {
            playerAbility = false;
        }
        else
        {
            playerAbility = true;
        }
    }

    private void OnDestroy()
    {
        CancelInvoke();
    }

    public void UseAbility()
    {
        if (playerAbility)
        {
            // The loop continues after a jump and re-reads the position each pass, so with several
            // enemies in reach the creature can jump more than once per call, each time measured
            // from where it landed.
            for (int i = 0; i < UnitEngine.instance.EnemyUnits.Count; i++)
            {
                Vector3 enemyPos = UnitEngine.instance.EnemyUnits[i].transform.position;
                Vector3 pos = transform.position;

                // Reach is six times creature.range; e.g. a range of 1.5 gives 9 units.
                if (Vector3.Distance(enemyPos, pos) < 6f * creature.range)
                {
                    GameObject lightning = Instantiate(lightningAnim);
                    lightning.transform.position = pos;

                    GameObject secondlightning = Instantiate(lightningAnim);
                    secondlightning.transform.SetParent(gameObject.transform);
                    secondlightning.transform.localPosition = Vector3.zero;

                    transform.position = enemyPos;
                    // Lands creature.range units to the left of the enemy.
                    transform.position -= Vector3.right * creature.range;

                    creature.readyToAttack = true;

                }
            }

        }
    }

}
