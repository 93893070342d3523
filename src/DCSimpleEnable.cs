/*
 * Switches a set of objects on or off when this one is enabled, disabled or both, as chosen by
 * onEnableExec and onDiableExec. Named targets go through GameObjectProvider: StartupObject when
 * enableTarget is true, QuitObject otherwise. After that, the direct references are set active or
 * inactive. Both handlers do the same work, so with both flags on, enabling and disabling apply
 * the same state.
 */
using UnityEngine;

public class DCSimpleEnable : MonoBehaviour
{

    public GameObject[] targetList;
    public string[] targetString;
    public bool onEnableExec = true;
    public bool onDiableExec = false;
    public bool enableTarget = true;

    void OnEnable()
    {
        if( onEnableExec )
        {
            for( int i = 0, imax = targetString.Length; i < imax; i++ )
            {
                if( enableTarget )
                {
                    GameObjectProvider.Instance.StartupObject( targetString[i], null );
                }
                else
                {
                    GameObjectProvider.Instance.QuitObject( targetString[i] );
                }
            }
            for( int i = 0, imax = targetList.Length; i < imax; i++ )
            {
                targetList[i].SetActive( enableTarget );
            }
        }
    }

    void OnDisable()
    {
        if( onDiableExec )
        {
            for( int i = 0, imax = targetString.Length; i < imax; i++ )
            {
                if( enableTarget )
                {
                    GameObjectProvider.Instance.StartupObject( targetString[i], null );
                }
                else
                {
                    GameObjectProvider.Instance.QuitObject( targetString[i] );
                }
            }
            for( int i = 0, imax = targetList.Length; i < imax; i++ )
            {
                targetList[i].SetActive( enableTarget );
            }
        }
    }
}
