/*
 * Disables the attached Cloth while the time scale is below 0.1 and re-enables it once time runs
 * again.
 */
using UnityEngine;

public class ClothFix : MonoBehaviour {

	void Update () {
		if(Time.timeScale < 0.1f){
			if(GetComponent<Cloth>().enabled){GetComponent<Cloth>().enabled = false;}
		}
		else{
			if(!GetComponent<Cloth>().enabled){GetComponent<Cloth>().enabled = true;}
		}
	}
}
