/*
 * Each physics step shrinks x and y scale by iteration until x falls to minScaleX.
 */
using UnityEngine;

public class WalkOut : MonoBehaviour
{
    public float minScaleX;
    public float iteration;

    void FixedUpdate()
    {
        if (transform.localScale.x > minScaleX)
        {
            transform.localScale -= new Vector3(iteration, iteration, 0);
        }
    }
}
