/*
 * Defines a looping coroutine that sets the stored transform's local rotation to zero ten times,
 * 0.02 seconds apart, then waits a frame and repeats.
 */
using UnityEngine;
using System.Collections;

public class plant : MonoBehaviour {

    Transform selfTransform;

    void OnEnable()
    {
    }

    void OnDisable()
    {
    }

    IEnumerator behaviour()
    {
        
        while(true)
        {
        
            for(int i=1;i<=10;i++)
            {
                selfTransform.localEulerAngles = new Vector3(0, 0, 0);
                yield return new WaitForSeconds(0.02f);
            }

       
        
            yield return null;
        }

    }
}
