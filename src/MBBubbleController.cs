/*
 * Drives one pooled bubble through two phases. On enable it becomes a physics body thrown
 * horizontally at speed 10 in a random direction, with its trail hidden and its other children
 * shown. FireTo then makes it kinematic and shows only the trail, and a coroutine flies it along a
 * curve to the target player before returning it to the pool. _SetEnableStatus switches between
 * the phases, and OnEnable must cache _transform before either phase uses it.
 */
using UnityEngine;
using System.Collections;

class MBBubbleController : MonoBehaviour
{
    public GameObject trail;

    private Transform _transform;

    void OnEnable()
    {
        _transform = transform;

        _SetEnableStatus(false);

        // Rotating forward about the up axis keeps the launch direction horizontal; for example,
        // 90 degrees gives world +X.
        Vector3 dir = Quaternion.AngleAxis(Random.Range(0f, 360f), Vector3.up) * Vector3.forward;
        rigidbody.velocity = dir * 10f;
    }

    Vector3 _GetRandomPosition(float distance)
    {
        // The y range of 0.1 to 1 keeps every offset above the bubble, and after normalizing the
        // result lies exactly distance away.
        Vector3 pt = new Vector3(Random.Range(-1f, 1f), Random.Range(0.1f, 1f), Random.Range(-1f, 1f));
        pt.Normalize();
        return _transform.position + pt * distance;
    }

    internal void FireTo(Gameplay.Player dstPlayer)
    {
        _SetEnableStatus(true);
        StartCoroutine(_lpfnFireTo(dstPlayer));
    }

    IEnumerator _lpfnFireTo(Gameplay.Player dstPlayer)
    {
        if (dstPlayer != null && null != dstPlayer.GetTransform())
        {
            Transform dstTransform = dstPlayer.GetTransform();
            // The last control point is a placeholder that is overwritten every frame with the
            // target's position, so the curve ends on a moving target. The integer Range overload
            // gives whole distances, for example 60 to 79.
            Vector3[] points = new Vector3[]{
                _transform.position,
                _GetRandomPosition(Random.Range(60, 80)),
                _GetRandomPosition(Random.Range(20, 40)),
                _GetRandomPosition(Random.Range(40, 60)),
                Vector3.zero
            };

            App.Layout.BezierCurve bezier = new App.Layout.BezierCurve();
            bezier.ControlPoints = points;

            float length = Random.Range(1f, 1.5f);
            float timeFactor = 0f;
            while (timeFactor <= length)
            {
                timeFactor += Time.deltaTime;
                points[points.Length - 1] = dstTransform.position;
                _transform.position = bezier.Evaluate(timeFactor / length);
                yield return null;
            }

            MBStarResource resources = MBStarResource.Instance;
            resources.PlayHitClipBubble(MBStarResource.HitClipBubbleType.BubbleConvergence);

            if (null != trail)
            {
                TrailRenderer trailRenderer = trail.renderer as TrailRenderer;
                if (null != trailRenderer)
                {
                    length = trailRenderer.time;
                    timeFactor = 0f;
                    Vector3 srcPostion = _transform.position;
                    float invLength = 1f / length;
                    while (timeFactor <= length)
                    {
                        timeFactor += Time.deltaTime;
                        _transform.position = Vector3.Lerp(srcPostion, dstTransform.position, timeFactor * invLength);
                        yield return null;
                    }
                }
            }
        }

        gameObject.DestroyByPool();
    }

    void _SetEnableStatus(bool isFire)
    {
        rigidbody.useGravity = !isFire;
        rigidbody.isKinematic = isFire;
        collider.enabled = !isFire;

        foreach (Transform child in _transform)
        {
            GameObject childObject = child.gameObject;
            bool value = (childObject == trail) ? isFire : !isFire;
            childObject.SetActive(value);
        }
    }
}
