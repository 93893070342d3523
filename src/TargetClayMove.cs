using UnityEngine;

/// <summary>
/// One clay: thrown from its pad along its yaw, rising value units and falling back to its launch
/// height. A hit breaks it; one that comes down unhit times out.
/// </summary>
public class TargetClayMove : MonoBehaviour
{
    public float speed = 8f;
    public float gravity = 9.8f;
    public GameObject breakPrefab;

    private int id;
    private Vector3 startPos;
    private Vector3 dir;
    private float upSpeed;
    private float flightTime;
    private float time;
    private bool isFly;

    // id is the slot in gameData.currentTargetObj; value is how high the clay rises.
    public void InitClay(int id, int value)
    {
        this.id = id;
        startPos = transform.position;
        dir = transform.forward;
        upSpeed = Mathf.Sqrt(2f * gravity * value);
        flightTime = 2f * upSpeed / gravity;
        time = 0f;
        isFly = true;
        DataClass.Instance.gameData.currentTargetObj[id] = gameObject;
    }

    void Update()
    {
        if (!isFly) return;

        time += Time.deltaTime;
        if (time >= flightTime)
        {
            End();
            DataClass.Instance.ClayIsTimeOut();
            return;
        }
        transform.position = startPos + dir * speed * time + Vector3.up * (upSpeed * time - 0.5f * gravity * time * time);
    }

    public void HitTarget()
    {
        if (!isFly) return;
        End();
        Instantiate(breakPrefab, transform.position, transform.rotation);
    }

    void End()
    {
        isFly = false;
        if (DataClass.Instance.gameData.currentTargetObj[id] == gameObject)
        {
            DataClass.Instance.gameData.currentTargetObj[id] = null;
        }
        Destroy(gameObject);
    }
}
