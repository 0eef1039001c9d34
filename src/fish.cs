/*
 * Swims a fish back and forth around a pivot for as long as the object is enabled. Each cycle
 * picks a random radius, distance and step count, lerps straight to a point beside the pivot, then
 * follows a half circle while turning 180 degrees. The direction reverses every cycle, and each
 * step waits 0.02 seconds.
 */
using UnityEngine;
using System.Collections;

public class fish : MonoBehaviour
{

    public Transform fishTransform;
    public Transform pivotPoint;

    /// <summary>
    /// Higher speed means fewer steps: ts is (1010 - 10 × maxSpeed) times 0.5 to 1, so 1 gives
    /// 500–1000 steps and 100 gives 5–10.
    /// </summary>
    [Range(1, 100)]
    public float maxSpeed = 1;
    public float maxDistance = 0.5f;
    public float maxRadius = 0.2f;

    float r = 0.2f; //overshoot
    float d = 0.5f; //move fwd/bckwd
    float ts = 50; //total time
    float tt = 20; //turning time
    int dir = 1;

    float z;
    float x;
    float yAngle;

    Vector3 startPos;
    Vector3 endPos;
    Vector3 rotPivot; //center of circle

    void OnEnable()
    {
        StartCoroutine("behaviour");
    }

    void OnDisable()
    {
        StopCoroutine("behaviour");
    }

    IEnumerator behaviour()
    {

        // Starts at -1 so the first flip in the loop makes it 1.
        dir = -1;

        while (true)
        {

            r = maxRadius * Random.Range(0.1f, 1f);
            d = maxDistance * Random.Range(0.1f, 1f);
            ts = (1010 - maxSpeed * 10) * Random.Range(0.5f, 1f);
            tt = ts * 0.7f;

            dir *= -1;

            startPos = fishTransform.position;
            // The end point lies r across and d along z from the pivot, on the side given by dir.
            endPos = new Vector3(pivotPoint.position.x - dir * r, pivotPoint.position.y, pivotPoint.position.z - dir * d);


            //forward move
            for (int i = 1; i <= ts; i++)
            {
                fishTransform.position = Vector3.Lerp(startPos, endPos, i / ts);
                yield return new WaitForSeconds(0.02f);
            }

            // With i near 0, the circle point equals endPos, so the turn starts where the straight
            // run ended.
            rotPivot = new Vector3(pivotPoint.position.x, pivotPoint.position.y, endPos.z);

            //turning
            for (int i = 1; i <= tt; i++)
            {

                //position
                x = rotPivot.x + r * Mathf.Cos(180 * i / tt * Mathf.Deg2Rad) * -dir;
                z = rotPivot.z + r * Mathf.Sin(180 * i / tt * Mathf.Deg2Rad) * -dir;
                fishTransform.position = new Vector3(x, rotPivot.y, z);

                //rotation
                if (dir == 1)
                {
                    // The heading sweeps 360 to 180 or 180 to 0, matching the half circle's
                    // direction.
                    yAngle = Mathf.Lerp(360, 180, i / tt);
                }
                else
                {
                    yAngle = Mathf.Lerp(180, 0, i / tt);
                }
                fishTransform.localEulerAngles = new Vector3(0, yAngle, 0);

                yield return new WaitForSeconds(0.02f);
            }

            yield return null;
        }

    }

}
