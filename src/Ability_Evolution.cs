/*
 * Internal component with no members, so it adds no behaviour.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

internal class Ability_Evolution : MonoBehaviour
{
}
