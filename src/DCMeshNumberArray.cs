/*
 * Shows an integer as digit meshes, one MeshFilter slot per digit from the left, and hides the
 * slots left over.
 */
using UnityEngine;

public class DCMeshNumberArray : MonoBehaviour {

	public Mesh[] numberMeshs;
	public MeshFilter[] numberObject;

	public void DisplayNumber(int num)
	{
		string numStr = num.ToString();
		for(int i = 0; i < numberObject.Length; i++)
		{
			if(i >= numStr.Length)
			{
				numberObject[i].gameObject.SetActive(false);
				continue;
			}
			numberObject[i].gameObject.SetActive(true);
			// The digit's value indexes numberMeshs, so 305 uses meshes 3, 0 and 5.
			int index = int.Parse(numStr.Substring(i, 1));
			numberObject[i].mesh = numberMeshs[index];
		}
	}

}
