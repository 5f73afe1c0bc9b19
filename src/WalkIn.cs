/*
 * Each physics step grows x and y scale by iteration until x reaches maxScaleX.
 */
using UnityEngine;

public class WalkIn : MonoBehaviour
{
    public float maxScaleX;
    public float iteration;

    void FixedUpdate()
    {
        if (transform.localScale.x < maxScaleX)
        {
            transform.localScale += new Vector3(iteration, iteration, 0);
        }
    }
}
