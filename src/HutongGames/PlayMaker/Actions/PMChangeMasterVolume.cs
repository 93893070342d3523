/*
 * PlayMaker action that sets the global AudioListener.volume to volume, on state entry or, when
 * actionInStateExit is set, on state exit. Reset defaults it to full volume.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("GameObject")]
	public class PMChangeMasterVolume : FsmStateAction {
		public bool actionInStateExit;
		public float volume;
		
		public override void Reset() {
			actionInStateExit = false;
			volume = 1f;
		}
		
		public override void OnEnter() {
			if (!actionInStateExit) {
				AudioListener.volume = volume;
			}
			Finish();
		}
		
		public override void OnExit() {
			if (actionInStateExit) {
				AudioListener.volume = volume;
			}
		}
	}
}
