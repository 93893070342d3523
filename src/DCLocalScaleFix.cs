/*
 * Each Update writes the cached transform's local scale back to itself, which leaves its value as
 * it was.
 */
using UnityEngine;
using UnityEngine.UI;

[AddComponentMenu("ValtaLix/anim/scaleFix")]
//--GameObject Anim
public class DCLocalScaleFix : MonoBehaviour
{

    Transform myTransform;

    void Awake()
    {

        myTransform = this.transform;


    }

    void Update()
    {
        myTransform.localScale = myTransform.localScale;
    }
}
