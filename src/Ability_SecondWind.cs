using System;
using UnityEngine;
using Random = UnityEngine.Random;

/// <summary>
/// Declares only the magmaGiant flag and no behaviour.
/// </summary>
public class Ability_SecondWind : MonoBehaviour
{
	public bool magmaGiant;
}
