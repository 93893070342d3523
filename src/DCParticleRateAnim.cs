/*
 * Drives a particle system's emission rate, start speed and start size from curves of time since
 * enable. Each is driven only when its dontUse flag is false, and all three flags default to true.
 * With reset, enabling first clears the particles already alive.
 */
using UnityEngine;
using UnityEngine.UI;

//--GameObject Anim
public class DCParticleRateAnim : MonoBehaviour
{
    public ParticleSystem ptc;
    public AnimationCurve rateCrv;
    public AnimationCurve speedCrv;
    public AnimationCurve sizeCrv;
    public bool reset;
    public bool dontUseRate = true;
    public bool dontUseSpeed = true;
    public bool dontUseSize = true;
    float startTime;

    void Awake()
    {
        if( ptc == null ) ptc = this.gameObject.GetComponent<ParticleSystem>();
    }

    void OnEnable()
    {
        if( reset )
        {
            ptc.Clear();
        }
        startTime = Time.time;
    }
    
    void Update()
    {
        // Curve values are written as they are each frame, so the curves hold the actual rate,
        // speed and size, not multipliers.
        if( !dontUseRate )
        {
            float val = rateCrv.Evaluate( Time.time - startTime );
            ptc.emissionRate = val;
        }
        if( !dontUseSpeed )
        {
            float val = speedCrv.Evaluate( Time.time - startTime );
            ptc.startSpeed = val;
        }
        if( !dontUseSize )
        {
            float val = sizeCrv.Evaluate( Time.time - startTime );
            ptc.startSize = val;
        }
    }
}
