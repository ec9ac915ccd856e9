/*
 * Drives several child tweeners from one timeline. Each child is disabled and sampled here
 * instead, starting startPoint seconds into the group's duration and running at its own duration.
 */
using UnityEngine;

public class TweenGroup : UITweener
{
    public UITweener[] tweeners;
    public float[] startPoint;

    private float[] factors;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        // If the arrays differ in length, the children are left untouched.
        if (tweeners == null || startPoint == null || tweeners.Length != startPoint.Length)
        {
            return;
        }

        if (factors == null || factors.Length < tweeners.Length)
        {
            factors = new float[tweeners.Length];
        }

        for(int i = 0; i < tweeners.Length; ++i)
        {
            if ( tweeners[i].enabled )
            {
                tweeners[i].enabled = false;
            }
            // Maps group progress to child progress. With group duration 2, startPoint 0.5, child
            // duration 1 and factor 0.5, the result is (0.5 - 0.25) * 2 / 1 = 0.5.
            float localfactor = ( factor - startPoint[i] / (this.duration) ) * this.duration / tweeners[i].duration;
            if (localfactor < 0)
            {
                localfactor = 0;
                factors[i] = -1;
                tweeners[i].Sample(localfactor, isFinished);
            }
            else if( localfactor > 1 )
            {
                localfactor = 1;
                factors[i] = -1;
                tweeners[i].Sample(localfactor, isFinished);
            }
            else
            {
                factors[i] = localfactor;
            }
        }
        // In-range children are sampled after the clamped ones, so when two children write the
        // same property, the active one wins.
        for( int i = 0; i < tweeners.Length; ++i )
        {
            if ( factors[i] >= 0 )
            {
                tweeners[i].Sample(factors[i], isFinished);
            }
        }
    }

}
