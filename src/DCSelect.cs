using UnityEngine;

// Highlights one of its children. Every child stays shown; a child's first child is its highlight
// mark, shown only on the selected children.
public class DCSelect : MonoBehaviour
{
    public int selected = -1;

    // With keepOthers the children already highlighted stay highlighted.
    public void Select(int index, bool keepOthers)
    {
        selected = index;
        for (int i = 0; i < transform.childCount; i++)
        {
            GameObject mark = transform.GetChild(i).GetChild(0).gameObject;
            if (i == index) mark.SetActive(true);
            else if (!keepOthers) mark.SetActive(false);
        }
    }
}
