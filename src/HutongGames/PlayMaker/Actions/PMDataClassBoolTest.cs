/*
 * A PlayMaker action that calls a named public method on the DataClass instance through reflection
 * and fires trueEvent or falseEvent from the bool it returns. DoCache finds the target object, the
 * method and its parameter info. DoMethodCall reuses that cache until DataClass.Instance no longer
 * matches the cached object. OnEnter sizes the argument buffer that DoMethodCall fills, and with
 * everyFrame set, OnUpdate repeats the call each frame. ErrorCheck runs the same lookup in the
 * editor and checks the parameter count, the parameter types and that the return type is bool.
 */
using UnityEngine;

/*
    任意呼叫屬於DataClass方法(Invoke Method)，並且回傳之type不能是void。若無回傳值，則會報錯。
*/

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory(ActionCategory.ScriptControl)]
	public class PMDataClassBoolTest : FsmStateAction
	{
		FsmObject behaviour;

		[Tooltip("Name of the method to call on the component")]
		public FsmString methodName;

		[Tooltip("Method paramters. NOTE: these must match the method's signature!")]
		public FsmVar[] parameters;

		/// <summary>
		/// Sent when the invoked method returns true.
		/// </summary>
		public FsmEvent trueEvent;
		public FsmEvent falseEvent;

		[Tooltip("Repeat every frame.")]
		public bool everyFrame;
		
		// Cache for reflection
		private Object cachedBehaviour;
		private System.Type cachedType;

		private System.Reflection.MethodInfo cachedMethodInfo;
		private System.Reflection.ParameterInfo[] cachedParameterInfo;

		/// <summary>
		/// Reused argument buffer with one slot per entry in parameters, filled in order before
		/// each invoke.
		/// </summary>
		private object[] parametersArray;

		private string errorString;

		
		public override void OnEnter ()
	    {
			// Init array of parameters to avoid allocations every frame
			parametersArray = new object[parameters.Length];
			
			DoMethodCall();

			if (!everyFrame)
			{
				Finish();
			}
		}
		
		public override void OnUpdate ()
		{
			DoMethodCall();
		}
		
		private void DoMethodCall()
		{
			// Resolves the method again whenever the cached object differs from the current
			// DataClass.Instance, as on the first call when an instance exists and the cache is
			// still null.
			if (cachedBehaviour != DataClass.Instance) {
				errorString = string.Empty;
				if (!DoCache ()) {
					Debug.LogError (errorString);
					Finish ();
					return;
				} 
			} 

			
			object returnValue = null;

			// A method with no parameters is invoked with a null argument array, so
			// parametersArray is not touched.
			if (cachedParameterInfo.Length == 0) {
				returnValue = cachedMethodInfo.Invoke (cachedBehaviour, null);
			} else {
				// update parameter values from FSM 
				for (int i = 0; i < parameters.Length; i++) {
					var fsmVar = parameters [i];
					// UpdateValue pulls the current value of the bound FSM variable before
					// GetValue reads it, so each call sees fresh values.
					fsmVar.UpdateValue ();
					parametersArray [i] = fsmVar.GetValue ();
				}
			
				// invoke the method
				returnValue = cachedMethodInfo.Invoke (cachedBehaviour, parametersArray);
			}
			
			// The result is unboxed straight to bool; a non-bool return type is reported by
			// ErrorCheck, not here.
			if((bool)returnValue == true)
				Fsm.Event(trueEvent);
			else
				Fsm.Event(falseEvent);
		}

		private bool DoCache() {
			// Searches the scene for a DataClass when the singleton is not set.
			if(DataClass.Instance == null)
				cachedBehaviour = Object.FindObjectOfType<DataClass>();
			else
				cachedBehaviour = DataClass.Instance;
			
			if (cachedBehaviour == null) {
				errorString += "Behaviour is invalid!\n";
				Finish ();
				return false;
			}

			cachedType = cachedBehaviour.GetType();
			
			// Type.GetMethod(string) finds only public methods and throws AmbiguousMatchException
			// if the name is overloaded.
			cachedMethodInfo = cachedType.GetMethod(methodName.Value);
			if (cachedMethodInfo == null) {
				errorString += "Method Name is invalid: " + methodName.Value + "\n";
				Finish ();
				return false;
			}

			cachedParameterInfo = cachedMethodInfo.GetParameters();

			return true;
		}
		
		public override string ErrorCheck()
		{
			// Cleared first because DoCache only appends to errorString.
			errorString = string.Empty;

			//必須先判別此方法使否為DataClass，若不是則DoCache會activate finish。
			DoCache ();

			if (!string.IsNullOrEmpty(errorString))
			{
				return errorString;
			}



			if (parameters.Length != cachedParameterInfo.Length)
			{
				return "Parameter count does not match method." +
					"\nMethod has " + cachedParameterInfo.Length + " parameters." +
						"\nYou specified " + parameters.Length + " paramaters.";
			}
			
			for(var i = 0; i < parameters.Length; i++)
			{
				var fsmVar = parameters[i];
				var fsmType = fsmVar.RealType;
				var paramType = cachedParameterInfo[i].ParameterType;
				
				// The types must be the same Type object, so a derived or convertible FsmVar type
				// is rejected.
				if (!ReferenceEquals (fsmType, paramType))
				{
					return "Parameters do not match method signature.\n" +
						"Parameter " + (i + 1) + " (" + fsmType + ") should be of type: " + paramType;
				}
			}

			//checking return type must be bool
			if (!ReferenceEquals(cachedMethodInfo.ReturnType, typeof(bool)))
			{

				return "Store Result is of the wrong type.\n" +
					"It should be of type: " + cachedMethodInfo.ReturnType;
			}
			
			return string.Empty;
		}
	}
}
