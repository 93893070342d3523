/*
 * Places this transform at a set sibling index, counted from the front or, with fromLast, as
 * childCount minus siblingIndex. It applies at once on enable, at the end of that frame, or on
 * every Update, depending on immediatly and everyFrame.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

//--GameObject Anim
public class DCSiblingControl : MonoBehaviour
{

	public int siblingIndex;
	public bool fromLast;
	public bool everyFrame;
    public bool immediatly;

    void OnEnable()
    {
        if(immediatly)
        {
            if (fromLast)
            {
                // E.g. 5 children and siblingIndex 1 give index 4, the last place.
                transform.SetSiblingIndex(transform.parent.childCount - siblingIndex);
            }
            else
            {
                transform.SetSiblingIndex(siblingIndex);
            }
        }
        else
        {
            // With neither flag set, the index is applied once, after the end of the frame in
            // which the object was enabled.
            if (!everyFrame) StartCoroutine(SetSiblingIndex());
        }
	}

	IEnumerator SetSiblingIndex()
	{
		yield return new WaitForEndOfFrame();
		if( fromLast )
		{
			transform.SetSiblingIndex( transform.parent.childCount - siblingIndex );
		}
		else
		{
			transform.SetSiblingIndex( siblingIndex );
		}
	}
	
	void Update()
	{
		if( everyFrame )
		{
			if( fromLast )
			{
				transform.SetSiblingIndex( transform.parent.childCount - siblingIndex );
			}
			else
			{
				transform.SetSiblingIndex( siblingIndex );
			}
		}
	}
}
