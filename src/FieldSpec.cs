using UnityEngine;

/// <summary>
/// Spawn points of the game field and its extra cameras: 1 result, 2-4 reload; -1 turns them all
/// off so the first-person camera shows.
/// </summary>
public class FieldSpec : MonoBehaviour
{
    public static FieldSpec Instance;

    public Transform charPoint;
    public Transform chat1stPoint;
    public Transform targetPoint;

    public GameObject[] fieldCam;

    void Awake()
    {
        Instance = this;
    }

    public void ActiveFieldCam(int camNum)
    {
        for (int i = 0; i < fieldCam.Length; i++)
        {
            fieldCam[i].SetActive(i == camNum);
        }
    }
}
