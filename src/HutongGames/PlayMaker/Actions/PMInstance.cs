/*
 * PlayMaker action that clones prefabs from PrefabProvider by name, either when its state is
 * entered or when it exits, as actionInStateExit selects. Entry i of objs names the prefab and
 * entry i of parents gives a tag for the parent. Each clone is stored in the matching variable
 * entry when one exists.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace HutongGames.PlayMaker.Actions {
	[ActionCategory("GameObject")]
	public class PMInstance : FsmStateAction {

		public bool actionInStateExit;

		/// <summary>
		/// parents and objs are edited as one compound array, so index i of each describes the same
		/// clone.
		/// </summary>
		[CompoundArray("instance", "Parent", "Obj")]
		public FsmString[] parents;
		public FsmString[] objs;
		
		[RequiredField]
		[UIHint(UIHint.Variable)]
		public FsmGameObject[] variable;
		
		public override void Reset() {
			parents = new FsmString[1];
			objs = new FsmString[1];
		}
		
		public override void OnEnter() {
			if (!actionInStateExit) {
				for (int i = 0; i < objs.Length ; i++) {
					if (string.IsNullOrEmpty (parents[i].ToString())) {
						// variable may be shorter than objs; clones past its end are still created
						// but not stored.
						if (i < variable.Length) {
							variable[i].Value = PrefabProvider.Instance.InstancePrefab (objs[i].ToString(), null, string.Empty);
						} else {
							PrefabProvider.Instance.InstancePrefab (objs[i].ToString(), null, string.Empty);
						}
					} else {
						if (i < variable.Length) {
							variable[i].Value = PrefabProvider.Instance.InstancePrefab (objs[i].ToString(),null
						, parents[i].ToString());
						} else {
							PrefabProvider.Instance.InstancePrefab (objs[i].ToString(),null
								, parents[i].ToString());
						}
					}
				}
			}
			// Finish runs in both modes; in exit mode, OnExit performs the instantiation when the
			// state is left.
			Finish();
		}
		
		public override void OnExit() {
			if (actionInStateExit) {
				for (int i = 0; i < objs.Length ; i++) {
					if (string.IsNullOrEmpty (parents[i].ToString())) {
						if (i < variable.Length) {
							variable[i].Value = PrefabProvider.Instance.InstancePrefab (objs[i].ToString(), null, string.Empty);
						} else {
							PrefabProvider.Instance.InstancePrefab (objs[i].ToString(), null, string.Empty);
						}
					} else {
						if (i < variable.Length) {
							variable[i].Value = PrefabProvider.Instance.InstancePrefab (objs[i].ToString(),null
							, parents[i].ToString());
						} else {
							PrefabProvider.Instance.InstancePrefab (objs[i].ToString(),null
								, parents[i].ToString());
						}
					}
				}
			}
		}
	}
}
