/*
 * Maps a float position to a percentage-style integer. The result is a fixed value before the
 * range, a linear blend from startValue to endValue inside it, and a fixed value after it.
 */
using UnityEngine;

[System.Serializable]
public class DCRangeValue
{
	public int beforeValue = 100;
	public int startValue = 100;
	public int endValue = 100;
	public int afterValue = 100;
	public int rangeStart = 0;
	public int rangeEnd = 0;


	public DCRangeValue()
	{

	}

	public DCRangeValue(int b, int f, int t, int a, int s, int e)
	{
		beforeValue = b;
		startValue = f;
		endValue = t;
		afterValue = a;
		rangeStart = s;
		rangeEnd = e;
	}


	public int getCurrentValue(float rangeVal)
	{
		if(rangeVal < rangeStart)
		{
			return beforeValue;
		}
		else if(rangeVal >= rangeStart && rangeVal < rangeEnd)
		{
			// E.g. range 0..10, start 100, end 200 and rangeVal 5 give 150; the int cast truncates
			// toward zero, and a zero-width range never reaches this branch.
			return (int)Mathf.Lerp(startValue, endValue, (rangeEnd-rangeStart) != 0 ? ((rangeVal-rangeStart)/((float)(rangeEnd-rangeStart))) : 0.0f);
		}
		else
		{
			return afterValue;
		}
	}

	public float getCurrentRatio(float rangeVal)
	{
		if(rangeVal < rangeStart)
		{
			// Same mapping as getCurrentValue but without truncation and divided by 100, so 150
			// becomes 1.5.
			return beforeValue/100.0f;
		}
		else if(rangeVal >= rangeStart && rangeVal < rangeEnd)
		{
			return (Mathf.Lerp(startValue, endValue, (rangeEnd-rangeStart) != 0 ? ((rangeVal-rangeStart)/((float)(rangeEnd-rangeStart))) : 0.0f))/100.0f;
		}
		else
		{
			return afterValue/100.0f;
		}
	}
}
