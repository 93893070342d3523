/*
 * Shows a long number in a Text label and, when the value changes, counts to it through
 * DCAnimation.AddCountAnim. The count animation calls DisplayNumber for each step and
 * FinalDisplayNum at the end. The first Val set after enable, and every ImmediatlyVal set, show at
 * once without animating. oldNum holds the last target, so setting the same value again does
 * nothing. Numbers above a nonzero shortingLimit are shortened with DCUtility.intToSimple, and the
 * effect objects are restarted by switching them off and on.
 */
using UnityEngine;
using UnityEngine.UI;

public class DCNumberCounting : MonoBehaviour
{
	public long val;
	public int step = 20;
	public float animTime = 0.5f;
	public string formatString;
	public string shortingFormayString;

	public GameObject effectObject;
	public GameObject endEffectbject;

	public Text effectLable;

	bool isStarted;

	public Text numLabel;

	public int shortingLimit;

	long oldNum;

	/// <summary>
	/// The first set after enable shows the value directly; later sets animate from oldNum, and
	/// setting the same value returns before anything changes.
	/// </summary>
	public long Val
	{
		get
		{
			return val;
		}
		set
		{
			val = value;
			if ( isStarted == false )
			{
				DisplayNumber( val );
				isStarted = true;
			}
			else
			{
				
				if ( val == oldNum )
				{
					// no change
					return;
				}
				else
				{
					// start count anim
					StartNumAnim( val );
					if ( effectObject != null )
					{
						effectObject.SetActive( false );
						effectObject.SetActive( true );
					}
				}
			}
			oldNum = val;
		}
	}
	/// <summary>
	/// Stops any running count first, so a count already in progress cannot overwrite this value
	/// afterwards.
	/// </summary>
	public long ImmediatlyVal {
		get { return val; }
		set {
			DCAnimation.Stop( this.gameObject );
			val = value;
			DisplayNumber( val );
			isStarted = true;
			oldNum = val;
		}
	}
	public string Text
	{
		get
		{
			if ( numLabel != null )
				return this.numLabel.text;
			else
				return null;
		}
		set
		{
			if ( numLabel != null )
				this.numLabel.text = value;
		}
	}
	void Awake()
	{
		if( numLabel == null ) numLabel = GetComponent<Text>();
	}

	/// <summary>
	/// Stops any leftover count and hides all effect objects, so they appear only when a new value
	/// triggers them.
	/// </summary>
	void OnEnable()
	{
		DCAnimation.Stop( this.gameObject );
		if( effectObject != null ) effectObject.SetActive( false );
		if( effectLable != null ) effectLable.gameObject.SetActive( false );
		if( endEffectbject != null ) endEffectbject.gameObject.SetActive( false );
	}

    /// <summary>
    /// Clearing isStarted makes the first Val set after re-enabling show at once instead of
    /// counting from the old oldNum.
    /// </summary>
    void OnDisable()
    {
        isStarted = false;
    }

	/// <summary>
	/// The shortened form is used only when shortingLimit is nonzero and num exceeds it. With
	/// formatString empty, the plain or shortened number is shown. Otherwise formatString is used,
	/// or shortingFormayString for shortened numbers when it is set. E.g. limit 9999: 12000 is
	/// shortened, while 9999 prints in full.
	/// </summary>
	void DisplayNumber( long num )
	{
		if ( numLabel == null )
		{
			this.numLabel = GetComponent<Text>();
			if ( numLabel == null )
				return;
		}
		
		if ( string.IsNullOrEmpty( formatString ) )
		{
			if ( num > shortingLimit && shortingLimit != 0 )
			{
				numLabel.text = DCUtility.intToSimple( num, true ).ToString();
			}
			else
			{
				numLabel.text = num.ToString();				
			}
		}
		else
		{
			if ( num > shortingLimit && shortingLimit != 0 )
			{
				if( string.IsNullOrEmpty(shortingFormayString) )
				{
					numLabel.text = DCUtility.intToSimple( num, true ).ToString();
				}
				else
				{
					numLabel.text = string.Format( shortingFormayString, DCUtility.intToSimple( num, true ) );
				}
			}
			else
			{
				numLabel.text = string.Format( formatString, num );
			}
		}
		// effectLable gets the same text on every step, and switching its object off and on each
		// time re-runs its enable handlers.
		if ( effectLable != null )
		{
			effectLable.gameObject.SetActive( false );
			effectLable.gameObject.SetActive( true );
			if ( string.IsNullOrEmpty( formatString ) )
			{
				if ( num > shortingLimit && shortingLimit != 0 )
				{
					effectLable.text = DCUtility.intToSimple( num, true ).ToString();
				}
				else
				{
					effectLable.text = num.ToString();
				}
			}
			else
			{
				if ( num > shortingLimit && shortingLimit != 0 )
				{
					if ( string.IsNullOrEmpty( shortingFormayString ) )
					{
						effectLable.text = DCUtility.intToSimple( num, true ).ToString();
					}
					else
					{
						effectLable.text = string.Format( shortingFormayString, DCUtility.intToSimple( num, true ) );
					}
				}
				else
				{
					effectLable.text = string.Format( formatString, num );
				}
			}

		}
	}
	/// <summary>
	/// Formats the same way as DisplayNumber but skips the effect label and shows endEffectbject;
	/// unlike DisplayNumber, it does not look up a missing label.
	/// </summary>
	void FinalDisplayNum( long num ) {
		if( numLabel == null ) return;
		
		if ( string.IsNullOrEmpty( formatString ) )
		{
			if ( num > shortingLimit && shortingLimit != 0 )
			{
				numLabel.text = DCUtility.intToSimple( num, true ).ToString();
			}
			else
			{
				numLabel.text = num.ToString();
			}
		}
		else
		{
			if ( num > shortingLimit && shortingLimit != 0 )
			{
				if ( string.IsNullOrEmpty( shortingFormayString ) )
				{
					numLabel.text = DCUtility.intToSimple( num, true ).ToString();
				}
				else
				{
					numLabel.text = string.Format( shortingFormayString, DCUtility.intToSimple( num, true ) );
				}
			}
			else
			{
				numLabel.text = string.Format( formatString, num );
			}
		}
		if( endEffectbject != null ) endEffectbject.gameObject.SetActive( true );
	}

	void StartNumAnim( long num )
	{
		DCAnimation.Stop( this.gameObject );
		// The count starts one step past the old value toward the target: from 5 to 10 it starts
		// at 6, and from 10 to 5 it starts at 9.
		long startNum = ( oldNum <= num ? oldNum + 1 : oldNum - 1 );
		// DisplayNumber is the per-step callback, and FinalDisplayNum, bound to the target, runs
		// on completion.
		DCAnimation.AddCountAnim( this.gameObject, startNum, num, step, animTime, false, DisplayNumber, () => { FinalDisplayNum( num ); }, true, true );
	}
}
