/*
 * PlayMaker action that waits time seconds after its state is entered and then clones each named
 * prefab, parented by tag. It stores every clone in variable at the same index, so variable needs
 * an entry for each objs entry.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("GameObject")]
	public class PMInstanceDelay : FsmStateAction
	{
		[RequiredField]
		public FsmFloat time;
		public bool realTime;

		private float startTime;
		private float timer;

		[CompoundArray("instance", "Parent", "Obj")]
		public FsmString[] parents;
		public FsmString[] objs;
		
		[RequiredField]
		[UIHint(UIHint.Variable)]
		public FsmGameObject[] variable;

		public override void Reset()
		{
			time = 1f;
			realTime = false;

			parents = new FsmString[1];
			objs = new FsmString[1];
		}

		public override void OnEnter()
		{
			// A zero or negative time instantiates at once without waiting.
			if (time.Value <= 0) {
				instanceAct ();
				Finish();
				return;
			}
			
			startTime = FsmTime.RealtimeSinceStartup;
			timer = 0;
		}
		
		public override void OnUpdate()
		{
			// Real time is measured from RealtimeSinceStartup and ignores timeScale. Otherwise
			// scaled deltaTime is summed; e.g. time 2 at deltaTime 0.5 fires on the fourth update.
			if (realTime) {
				timer = FsmTime.RealtimeSinceStartup - startTime;
			} else {
				timer += Time.deltaTime;
			}
			
			if (timer >= time.Value) {
				Finish();
				instanceAct ();
			}
		}

		public void instanceAct ()
		{
			for (int i = 0; i < objs.Length; i++) {
				if (string.IsNullOrEmpty (parents[i].ToString())) {
					variable[i].Value = PrefabProvider.Instance.InstancePrefab (objs[i].ToString(), null, string.Empty);
				
				} else {
					variable[i].Value = PrefabProvider.Instance.InstancePrefab (objs[i].ToString(),null, parents[i].ToString());
				}
			}
		}
	}
}
