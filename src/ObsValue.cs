using UnityEngine;
using System;
using System.Linq;

//값 변경 작업 행위 대행을 위한 Action 등록 지원 포함 wrapper 도구들

public struct ObsInt
{
	/// <summary>
	/// This is a struct, so copies hold their own value and handler list; a handler added to a copy
	/// never fires on the original.
	/// </summary>
	int val;

	public int VAL
	{
		get {return val;}
		set
		{
			val = value;
			this.doAction();
		}
	}

	Action<int> onAction;
	public event Action<int> OnAction                                                             //add, remove 로 받은 event 를 Action 형태로 처리
	{
		add                                                         //subscribe only if not already subscribed
		{
			// A handler that is already in the list is not added a second time.
			if (this.onAction == null || !this.onAction.GetInvocationList().Contains(value))
			{
				this.onAction += value;                                                                                                                                                //subscribe
			}
		}
		remove
		{
			this.onAction -= value;
		}
	}

	public event Action<int> JustAction                                                             //add, remove 로 받은 event 를 Action 형태로 처리
	{
		add                                                         //unsubscribe all delegates and subscribe
		{
			// Drops every earlier handler, so only the newest one stays.
			this.onAction = null;
			this.onAction += value;
		}
		remove
		{
			this.onAction -= value;
		}
	}

	/// <summary>
	/// Can also be called by hand to resend the current value without changing it.
	/// </summary>
	public void doAction()
	{
		if(onAction != null)
		{
			onAction(this.val);
		}
	}

}

public struct ObsIntRange
{
	int val;

	public int VAL
	{
		get {return val;}
		set
		{
			val = value;

			// Clamps into [lowLimit, highLimit]; a default struct has both limits at 0, so every
			// value becomes 0.
			if(val < lowLimit)
			{
				val = lowLimit;
			}
			else if(val > highLimit)
			{
				val = highLimit;
			}

			this.doAction();
		}
	}

	//범위 표시
	public int lowLimit;
	public int highLimit;

	/// <summary>
	/// An ordinary static method named op_Implicit, not a real conversion operator; call it as
	/// ObsIntRange.op_Implicit(low, high).
	/// </summary>
	public static ObsIntRange op_Implicit(int low, int high)
	{
		return new ObsIntRange(){lowLimit = low, highLimit = high}; 
	}




	Action<int> onAction;
	public event Action<int> OnAction                                                             //add, remove 로 받은 event 를 Action 형태로 처리
	{
		add                                                         //subscribe only if not already subscribed
		{
			// A handler that is already in the list is not added a second time.
			if (this.onAction == null || !this.onAction.GetInvocationList().Contains(value))
			{
				this.onAction += value;                                                                                                                                                //subscribe
			}
		}
		remove
		{
			this.onAction -= value;
		}
	}

	public event Action<int> JustAction                                                             //add, remove 로 받은 event 를 Action 형태로 처리
	{
		add                                                         //unsubscribe all delegates and subscribe
		{
			// Drops every earlier handler, so only the newest one stays.
			this.onAction = null;
			this.onAction += value;
		}
		remove
		{
			this.onAction -= value;
		}
	}

	public void doAction()
	{
		if(onAction != null)
		{
			onAction(this.val);
		}
	}

}

/// <summary>
/// This is a struct, so handlers only reach the copy they were added to.
/// </summary>
public struct ObsFloat
{
	float val;
	public float VAL
	{
		get {return val;}
		set
		{
			val = value;
			this.doAction();
		}
	}

	Action<float> onAction;
	public event Action<float> OnAction                                                             //add, remove 로 받은 event 를 Action 형태로 처리
	{
		add                                                         //subscribe only if not already subscribed
		{
			// A handler that is already in the list is not added a second time.
			if (this.onAction == null || !this.onAction.GetInvocationList().Contains(value))
			{
				this.onAction += value;                                                                                                                                                //subscribe
			}
		}
		remove
		{
			this.onAction -= value;
		}
	}

	public event Action<float> JustAction                                                             //add, remove 로 받은 event 를 Action 형태로 처리
	{
		add                                                         //unsubscribe all delegates and subscribe
		{
			// Drops every earlier handler, so only the newest one stays.
			this.onAction = null;
			this.onAction += value;
		}
		remove
		{
			this.onAction -= value;
		}
	}

	public void doAction()
	{
		if(onAction != null)
		{
			onAction(this.val);
		}
	}

}

public struct ObsFloatRange
{
	float val;

	public float VAL
	{
		get {return val;}
		set
		{
			val = value;

			// Clamps into [lowLimit, highLimit], then notifies listeners with the clamped value.
			if(val < lowLimit)
			{
				val = lowLimit;
			}
			else if(val > highLimit)
			{
				val = highLimit;
			}

			this.doAction();
		}
	}

	//범위 표시
	public float lowLimit;
	public float highLimit;

	/// <summary>
	/// An ordinary static method, not an implicit conversion; it sets only the limits and leaves
	/// the value at 0.
	/// </summary>
	public static ObsFloatRange op_Implicit(float low, float high)
	{
		return new ObsFloatRange(){lowLimit = low, highLimit = high}; 
	}




	Action<float> onAction;
	public event Action<float> OnAction                                                             //add, remove 로 받은 event 를 Action 형태로 처리
	{
		add                                                         //subscribe only if not already subscribed
		{
			// A handler that is already in the list is not added a second time.
			if (this.onAction == null || !this.onAction.GetInvocationList().Contains(value))
			{
				this.onAction += value;                                                                                                                                                //subscribe
			}
		}
		remove
		{
			this.onAction -= value;
		}
	}

	public event Action<float> JustAction                                                             //add, remove 로 받은 event 를 Action 형태로 처리
	{
		add                                                         //unsubscribe all delegates and subscribe
		{
			// Drops every earlier handler, so only the newest one stays.
			this.onAction = null;
			this.onAction += value;
		}
		remove
		{
			this.onAction -= value;
		}
	}

	public void doAction()
	{
		if(onAction != null)
		{
			onAction(this.val);
		}
	}

}
