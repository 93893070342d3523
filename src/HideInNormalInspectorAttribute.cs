/*
 * Marker PropertyAttribute carrying no data, for an editor property drawer to recognize.
 */
using UnityEngine;


public class HideInNormalInspectorAttribute : PropertyAttribute
{

	public HideInNormalInspectorAttribute()
	{
		
	}

}
