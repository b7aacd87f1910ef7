/*
 * Moves background layers horizontally in proportion to a scrollbar's value.
 */
using UnityEngine;
using UnityEngine.UI;

public class ParallaxController : MonoBehaviour {

	public GameObject middleComponent;
	public GameObject closeComponent;

	public Scrollbar scroll;

	public GameObject moltenCoreClose;
	public GameObject moltenCoreFar;

	public GameObject graveyardClose;
	public GameObject graveyardFar;

	/// <summary>
	/// Only x changes; y and z stay put. Example: scroll 0.5 puts the middle layer at x -1.875 and
	/// the close layer at x -6.25.
	/// </summary>
	public void Parallax()
	{
		middleComponent.transform.position = new Vector3(scroll.value * -3.75f, middleComponent.transform.position.y, middleComponent.transform.position.z);
		closeComponent.transform.position = new Vector3(scroll.value * -12.5f, closeComponent.transform.position.y, closeComponent.transform.position.z);

		// Molten core and graveyard layers use their own factors, -4.5 and -1.5.
		moltenCoreClose.transform.position = new Vector3(scroll.value * -4.5f, moltenCoreClose.transform.position.y, moltenCoreClose.transform.position.z);
		moltenCoreFar.transform.position = new Vector3(scroll.value * -1.5f, moltenCoreFar.transform.position.y, moltenCoreFar.transform.position.z);

		graveyardClose.transform.position = new Vector3(scroll.value * -4.5f, graveyardClose.transform.position.y, graveyardClose.transform.position.z);
	}
}
