/*
 * Draws a lightning bolt between two points with three child LineRenderers, which Awake finds by
 * name. OnLocalScaleChange sets their widths from the scale passed in.
 */
using UnityEngine;

class noteLightNing : MBAutoScale
{
    public float offset = 0.5f;

    LineRenderer lR1;
    LineRenderer lR2;
    LineRenderer lR3;

    void Awake()
    {
        foreach (Transform t in gameObject.transform)
        {
            switch (t.name)
            {
                case "shandian01":
                    lR1 = t.GetComponent<LineRenderer>();
                    break;
                case "shandian02":
                    lR2 = t.GetComponent<LineRenderer>();
                    break;
                case "shandian03":
                    lR3 = t.GetComponent<LineRenderer>();
                    break;
            }
        }
    }

    public void SetPosition(Vector3 pos1, Vector3 pos2)
    {
        lR1.SetPosition(0, pos1);
        lR1.SetPosition(1, pos2);

        // The two outer lines start offset up and down and end offset the other way, so they cross
        // the main line at its midpoint. With offset 0.5, they are 1 unit apart at each end.
        lR2.SetPosition(0, pos1 + new Vector3(0, offset, 0));
        lR2.SetPosition(1, pos2 + new Vector3(0, -offset, 0));

        lR3.SetPosition(0, pos1 + new Vector3(0, -offset, 0));
        lR3.SetPosition(1, pos2 + new Vector3(0, offset, 0));
    }

    public override void OnLocalScaleChange(float localScale)
    {
        lR1.SetWidth(localScale * 0.4f, localScale * 0.4f);
        lR2.SetWidth(localScale * 0.3f, localScale * 0.3f);
        lR3.SetWidth(localScale * 0.7f, localScale * 0.7f);
    }
}
