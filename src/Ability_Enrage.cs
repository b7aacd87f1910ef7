/*
 * Empty component; Start and Update do nothing.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class Ability_Enrage : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
	}
}
