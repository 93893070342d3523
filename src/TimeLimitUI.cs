using UnityEngine;
using UnityEngine.UI;

// Shot clock (object "timeLimit"): counts limitTime down from each enable and sends TIMEOVER to
// the sub-game FSM at zero. After a reload (isReload) the next enable goes on with the time left.
public class TimeLimitUI : MonoBehaviour
{
    public Text timeText;
    public float limitTime = 30f;
    public bool isReload;

    float remainTime;
    bool isOver;

    void OnEnable()
    {
        if (!isReload || isOver)
        {
            remainTime = limitTime;
            isOver = false;
        }
        isReload = false;
    }

    void Update()
    {
        if (isOver) return;
        remainTime = Mathf.Max(0f, remainTime - Time.deltaTime);
        timeText.text = Mathf.CeilToInt(remainTime).ToString();
        if (remainTime == 0f)
        {
            isOver = true;
            SubGameControl.Instance.fsm.SendEvent("TIMEOVER");
        }
    }
}
