/*
 * Crossfades two heartbeat sources using the SFX volume read at start. While extreamSituation is
 * set, regular beats fade out and panic beats ease toward volume/8. waitTimer seconds after it
 * clears, regular beats ease toward volume/10 and panic beats fade. For example, a volume of 0.8
 * gives targets of 0.1 and 0.08.
 */
using UnityEngine;


public class AmbientSound : MonoBehaviour
{

		public AudioSource regularHeartBeat; 
		public AudioSource panicHeartBeat; 
		public float musicFadeSpeed;


		private float VFXvolume;
		public bool extreamSituation;
		private float timer;
		public float waitTimer = 5;
		void Start ()
		{
				VFXvolume = StoreSFXValue.GetValue ();
		}

		void Update ()
		{
				MusicFading ();
		}

		void MusicFading ()
		{
				if (extreamSituation) {
			timer = Time.time + waitTimer;
						regularHeartBeat.volume = Mathf.Lerp (regularHeartBeat.volume, 0, musicFadeSpeed * Time.deltaTime);
						panicHeartBeat.volume = Mathf.Lerp (panicHeartBeat.volume, VFXvolume / 8, musicFadeSpeed * Time.deltaTime);
				} else if (timer < Time.time) {
						regularHeartBeat.volume = Mathf.Lerp (regularHeartBeat.volume, VFXvolume/10, musicFadeSpeed * Time.deltaTime);
						panicHeartBeat.volume = Mathf.Lerp (panicHeartBeat.volume, 0 , musicFadeSpeed * Time.deltaTime);
				} 
		}
}
