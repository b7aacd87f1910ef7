/*
 * Dims the Light on this object evenly to zero over life seconds, then removes the Light component
 * if killAfterLife is set. Start caches the light and its starting intensity, and Update needs
 * both.
 */
using UnityEngine;

namespace EpicToonFX
{
	public class ETFXLightFade : MonoBehaviour {
		[Header("Seconds to dim the light")]
		public float life=0.2f;
		public bool killAfterLife=true;
		private Light li;
		private float initIntensity;

		void Start () {
			if(gameObject.GetComponent<Light>())
			{
				li=gameObject.GetComponent<Light>();
				initIntensity=li.intensity;
			}
			else
				print ("No light object found on "+gameObject.name);
		}
		
		void Update () {
			if(gameObject.GetComponent<Light>())
			{
				li.intensity-=initIntensity * (Time.deltaTime/life);
				if(killAfterLife)
				{
					if(li.intensity<=0)
						Destroy(gameObject.GetComponent<Light>());
				}
			}
		}
	}
}
