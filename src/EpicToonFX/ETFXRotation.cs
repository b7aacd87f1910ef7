/*
 * Spins the object each frame at rotateVector degrees per second, around its own axes or the world
 * axes as rotateSpace selects.
 */
using UnityEngine;

namespace EpicToonFX
{
	public class ETFXRotation : MonoBehaviour
    {
		public enum spaceEnum
        {
			Local,
			World
		};

		public spaceEnum rotateSpace;
		[Header("Rotate axises by degrees per second")]
		public Vector3 rotateVector=Vector3.zero;
		
		void Start () 
		{
			
		}
		
		void Update () 
		{
			if(rotateSpace == spaceEnum.Local)
			{
				transform.Rotate(rotateVector * Time.deltaTime);
			}
			if(rotateSpace == spaceEnum.World)
			{
				transform.Rotate(rotateVector * Time.deltaTime, Space.World);
			}
		}
	}
}
