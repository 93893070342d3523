/*
 * Serializable int and float holders that notify subscribers whenever Val is assigned, even when
 * the value is unchanged. Writing the public val field directly skips the notification.
 */
using UnityEngine;
using System.Linq;

[System.Serializable]
public class DCEncryptInt {
	[SerializeField]
	public int val;
	[SerializeField]
	public int Val
	{
		get {return val;}
		set
		{
			val = value;
			if(onValueChange != null)
			{
				onValueChange(this.Val);
			}
		}
	}
	
	/// <summary>
	/// Kept out of serialization, so a deserialized copy starts with no subscribers.
	/// </summary>
	[System.NonSerialized]
	private System.Action<int> onValueChange;
	/// <summary>
	/// Adding a handler that is already in the invocation list is ignored, so each delegate runs at
	/// most once per assignment.
	/// </summary>
	public event System.Action<int> OnValueChange
	{
		add                                                         //subscribe only if not already subscribed
		{
			if (this.onValueChange == null || !this.onValueChange.GetInvocationList().Contains(value))
			{
				this.onValueChange += value;                        //subscribe
			}
		}
		remove
		{
			this.onValueChange -= value;
		}
	}
}

[System.Serializable]
public class DCEncryptFloat {
	[SerializeField]
	public float val;
	[SerializeField]
	public float Val
	{
		get {return val;}
		set
		{
			val = value;
			if(onValueChange != null)
			{
				onValueChange(this.Val);
			}
		}
	}
	
	[System.NonSerialized]
	private System.Action<float> onValueChange;
	/// <summary>
	/// Same duplicate check as the int version above.
	/// </summary>
	public event System.Action<float> OnValueChange
	{
		add                                                         //subscribe only if not already subscribed
		{
			if (this.onValueChange == null || !this.onValueChange.GetInvocationList().Contains(value))
			{
				this.onValueChange += value;                                                                                                                                                //subscribe
			}
		}
		remove
		{
			this.onValueChange -= value;
		}
	}
}
