/*
 * Hides every critical point, then turns on unitCrititcalPoints of them chosen at random. Each
 * active point gets the same damage multiplier, an equal share of 1.
 */
using System;
using UnityEngine;

public class ChallengeSiegeCriticalSetup : MonoBehaviour
{
    public GameObject[] criticalPoints;

    public int unitCrititcalPoints = 4;

    private void Awake()
    {
        SetupCriticalPoints();
    }

    private void SetupCriticalPoints()
    {
        // The multiplier is 1/n rounded up to two decimals: 4 points give 0.25, and 3 points give
        // ceil(33.33)/100 = 0.34.
        float factor = Mathf.Ceil(1/(float)unitCrititcalPoints * 100) / 100f;
        
        for(int i = 0; i < criticalPoints.Length; i++)
        {
            criticalPoints[i].gameObject.SetActive(false);
        }

        for(int i = 0; i < unitCrititcalPoints; i++)
        {
            // Starts at a random slot and steps forward, wrapping around, to the next inactive
            // point. If it comes back to the start, every point is already active and setup stops,
            // so asking for more points than exist simply turns on all of them.
            int pointIndex = UnityEngine.Random.Range(0, criticalPoints.Length);
            int testPointIndex = pointIndex;
            while(criticalPoints[testPointIndex].gameObject.activeSelf)
            {
                testPointIndex = (testPointIndex + 1) % criticalPoints.Length;
                if(testPointIndex == pointIndex)
                {
                    return;
                }
            }
            criticalPoints[testPointIndex].gameObject.SetActive(true);
            // Each critical point must have a ChallengeArrowReciever component.
            criticalPoints[testPointIndex].GetComponent<ChallengeArrowReciever>().hitDamageMultiplier = factor;
        }
    }
}
