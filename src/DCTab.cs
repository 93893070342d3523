using UnityEngine;

// Tab group: each child is a tab; TabSelect(n) shows child n and hides the others, -1 hides all.
public class DCTab : MonoBehaviour
{
    public int currentTab = -1;

    public int tabLength
    {
        get { return transform.childCount; }
    }

    public void TabSelect(int tabNum)
    {
        currentTab = tabNum;
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).gameObject.SetActive(i == tabNum);
        }
    }
}
