using UnityEngine;

// Switches between child objects (tabs or frames of a sequence): child n shown, the others hidden,
// -1 hides all.
public class DCTabSelect : MonoBehaviour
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
