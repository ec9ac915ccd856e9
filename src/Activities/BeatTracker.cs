/*
 * Turns accumulated time and a tempo into beat indices, passing each new index to the given
 * listener, or the conductor when none is given.
 */
using UnityEngine;

namespace Activities
{
	public class BeatTracker {

		private float elapsedSec = 0f;
		private float bpm;

		int tick = -1;

		public BeatTracker(){
		}
		
		public void Update(float detadTime, IBeatListener dog){
			// Uses time before this delta, so beat 0 fires on the first call.
			int i = (int) (GetTempo() * elapsedSec / 60f);
			if (tick < i) {
				if(dog == null){
					Conductor.Instance.Beat(i);
				}else{
					// Listener receives the new beat index, same as the conductor.
					dog.OnBeat(i);
				}
				tick = i;
			}
			elapsedSec += detadTime;
		}
		
		public void Reset() {
			tick = -1;
			elapsedSec = 0f;
		}
		
		public float GetTempo () {
			return bpm;
		}

		public void SetTempo (float bpm) {
			this.bpm = bpm;
		}
	}
}
