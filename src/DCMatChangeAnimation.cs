/*
 * Swaps the materials of a set of renderers to replacements while a curve is at or above 1, for
 * duration seconds after MatChangeAnimStart is called. The original materials are captured in
 * Awake. They are put back on enable, whenever the curve drops below 1, and when the time runs
 * out.
 */
using UnityEngine;

public class DCMatChangeAnimation : MonoBehaviour
{
    Material[] defaultMat;
    public Renderer[] renderObject;
    public Material[] changeMat;

    public AnimationCurve animatCurve;

    public float duration;
    float startTime;
    bool isStart;

    private void Awake()
    {
        // Renderer.material returns the renderer's own material instance; these instances are what
        // DefaultMat puts back.
        defaultMat = new Material[renderObject.Length];
        for (int i = 0; i < renderObject.Length; i++)
        {
            defaultMat[i] = renderObject[i].material;
        }
    }
    private void OnEnable()
    {
        DefaultMat();
    }

    /// <summary>
    /// Nothing animates until this is called; calling it again restarts the timer from now.
    /// </summary>
    public void MatChangeAnimStart()
    {
        startTime = Time.time;
        isStart = true;
    }

    void DefaultMat()
    {
        for (int i = 0; i < renderObject.Length; i++)
        {
            renderObject[i].material = defaultMat[i];
        }
    }
    void Update()
    {
        if (!isStart) return;

        float elapsed = Time.time - startTime;

        // After duration, the defaults are restored and the animation stops.
        if (elapsed > duration)
        {            
            DefaultMat();
            isStart = false;
            return;
        }
        
        // changeMat is matched to renderObject by index. E.g. a curve at 0 until 0.2 s and then 1
        // shows the defaults for 0.2 s and the replacements after.
        if(animatCurve.Evaluate(elapsed) >= 1.0f)
        {
            for (int i = 0; i < renderObject.Length; i++)
            {
                renderObject[i].material = changeMat[i];
            }
        }
        else
        {            
            DefaultMat();
        }
    }
}
