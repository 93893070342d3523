/*
 * Copies an anchor object's world rotation onto this object every frame. Awake and the AnchorObj
 * setter cache the anchor's transform, so change the anchor through AnchorObj after Awake.
 */
using UnityEngine;

[AddComponentMenu("ValtaLix/rotation/rotation link to Object")]
public class DCLinkRotation : MonoBehaviour
{
    public GameObject anchorObj;
    private Transform myTransform;
    private Transform anchorTransform;

    public GameObject AnchorObj
    {
        get { return anchorObj; }
        set 
        {
            anchorObj = value;
            if (anchorObj == null)
                anchorTransform = null;
            else
                anchorTransform = anchorObj.transform;
        }
    }

    void Awake()
    {
        myTransform = transform;
        if (anchorObj != null)
            anchorTransform = anchorObj.transform;
    }

    public void Update()
    {
        // Unity's null check also matches a destroyed anchor, so copying stops then.
        if (anchorObj == null)
            return;

        myTransform.rotation = anchorTransform.rotation;
    }
}
