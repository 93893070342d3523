using UnityEngine;

/// <summary>
/// Scope zoom of the field camera: eases its field of view between normal and zoomed over
/// zoomTime seconds. It registers itself as gameData.zoomCam while enabled.
/// </summary>
public class ZoomCamera : MonoBehaviour
{
    public Camera cam;
    public float normalFov = 60f;
    public float zoomFov = 20f;
    public float zoomTime = 0.3f;

    private float targetFov;

    void Awake()
    {
        targetFov = normalFov;
        cam.fieldOfView = normalFov;
    }

    void OnEnable()
    {
        if (DataClass.Instance == null || !StartFlag.isStart) return;
        DataClass.Instance.gameData.zoomCam = this;
    }

    public void ZoomIn()
    {
        targetFov = zoomFov;
    }

    public void ZoomOut()
    {
        targetFov = normalFov;
    }

    void Update()
    {
        cam.fieldOfView = Mathf.MoveTowards(cam.fieldOfView, targetFov, Mathf.Abs(normalFov - zoomFov) / zoomTime * Time.deltaTime);
    }
}
