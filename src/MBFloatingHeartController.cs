/*
 * Moves one pooled heart: once enabled it drifts around its current spot on random curves.
 * lpfnFireTo receives the heart's index and the total count, clears _isFloating so the drift
 * coroutine exits, and flies the heart to its own slot on a heart-shaped outline around one or two
 * tracked transforms. It then swaps NormalPart for ExplosionPart and returns the object to the
 * pool.
 */
using UnityEngine;
using System.Collections;

class MBFloatingHeartController : MonoBehaviour
{
    public GameObject NormalPart;
    public GameObject ExplosionPart;
    private Transform _transform;

    private bool _isFloating;

    void OnEnable()
    {
        _transform = transform;

        _IsExplosion = false;

        StartCoroutine(_lpfnFloating());
    }

    /// <summary>
    /// Write-only switch: true shows only the explosion part and false only the normal part,
    /// skipping any null part.
    /// </summary>
    bool _IsExplosion
    {
        set
        {
            if (null != NormalPart)
            {
                NormalPart.SetActiveDeeply(!value);
            }
            if (null != ExplosionPart)
            {
                ExplosionPart.SetActiveDeeply(value);
            }
        }
    }

    Vector3 _GetRandomPosition(float distance)
    {
        Vector3 pt = new Vector3(Random.Range(-1f, 1f), Random.Range(0.1f, 1f), Random.Range(-1f, 1f));
        pt.Normalize();
        return _transform.position + pt * distance;
    }

    Vector3 _GetRandomPositionInHeart(float a, float b)
    {
        float x = Random.Range(-a, a);
        // x is uniform in [-a, a], and y is resampled until (x, y) lies inside the ellipse x*x/a/a
        // + y*y/b/b < 1; tmpY is the room that x leaves for y.
        float tmpY = 1f - x * x / a / a;
        float by2 = 1f / b / b;
        while (true)
        {
            float y = Random.Range(-b, b);
            if (y * y * by2 < tmpY)
            {
                // Points with x < y are mirrored across y = -x, and the result is then rotated 45
                // degrees. The x >= y half stays a tilted ellipse while the other half is flipped
                // vertically, so both lobes point upward.
                if (x < y)
                {
                    float tmp = x;
                    x = -y;
                    y = -tmp;
                }
                Vector3 pt = new Vector3((x - y) * 0.70710856f, (x + y) * 0.70710856f, 0f);
                return pt;
            }
        }
    }

    Vector3 _GetRandomPositionOnHeart(float a, float b, float angle)
    {
        float x = a * Mathf.Cos(angle);
        float y = b * Mathf.Sin(angle);
        if (x < y)
        {
            float tmp = x;
            x = -y;
            y = -tmp;
        }
        Vector3 pt = new Vector3((x - y) * 0.70710856f, (x + y) * 0.70710856f, 0f);
        return pt;
    }

    public IEnumerator lpfnFireTo(Transform hostBip, Transform loversBip, int idxHeart, int heartCount)
    {
        _isFloating = false;

        // The outline grows with the number of hearts and caps at a = 10 from 50 hearts up. For
        // example, with 20 hearts a = 4 and b = 2, and heart 5 gets the angle π/2. Its point (0,
        // 2) is mirrored to (-2, 0) and ends up at about (-1.41, -1.41, 0) from the centre.
        float a = Mathf.Min(heartCount * 0.2f, 10f);
        float b = a * 0.5f;
        float angle = Mathf.PI * 2f * idxHeart / heartCount;
        Vector3[] points = new Vector3[]{
                _transform.position,
                _GetRandomPosition(Random.Range(30, 40)),
                _GetRandomPosition(Random.Range(10, 20)),
                _GetRandomPosition(Random.Range(20, 30)),
                Vector3.zero
            };

        Vector3 relativePosition = _GetRandomPositionOnHeart(a, b, angle);

        App.Layout.BezierCurve bezier = new App.Layout.BezierCurve();
        bezier.ControlPoints = points;
        float length = 1.5f;
        float timeFactor = 0f;
        while (timeFactor <= length)
        {
            timeFactor += Time.deltaTime;
            // While hostBip is null the clock still advances, so the flight time can run out
            // without the heart moving.
            if (null == hostBip)
            {
                yield return null;
                continue;
            }
            Vector3 center = hostBip.position;
            if (null != loversBip)
            {
                center = (loversBip.position + center) * 0.5f;
            }
            points[points.Length - 1] = center + relativePosition;
            _transform.position = bezier.Evaluate(timeFactor / length);
            yield return null;
        }

        yield return new WaitForSeconds(0.5f);
        _IsExplosion = true;
        yield return new WaitForSeconds(1f);

        gameObject.DestroyByPool();
    }

    Vector3 _GetRandomPoint()
    { return new Vector3(Random.Range(-2f, 2f), Random.Range(-1f, 1f), Random.Range(-4f, 4f)); }

    IEnumerator _lpfnFloating()
    {
        _isFloating = true;
        App.Layout.BezierCurve bezier = new App.Layout.BezierCurve();
        while (_isFloating)
        {
            Vector3 center = _transform.position;
            bezier.ControlPoints = new Vector3[] { center, center + _GetRandomPoint(), center + _GetRandomPoint() };

            float timeFactor = 0f;
            float length = 3f;
            while (_isFloating && timeFactor < length)
            {
                timeFactor += Time.deltaTime;
                _transform.position = bezier.Evaluate(timeFactor / length);
                yield return null;
            }
        }
    }
}
