/*
 * Spawns prefab clones under a generated root, numPerTime per interval, with random offsets,
 * rotations and scales. OnEnable resets timers and makes the root, Update waits startTime seconds
 * then spawns until maxNum clones exist, and OnDisable destroys the root with its clones. Negative
 * maxNum means no cap.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Random2 {
    public float max;
    public float min;
}

[System.Serializable]
public class RandomVector3{
    public Random2 RangeX;
    public Random2 RangeY;
    public Random2 RangeZ;
}

public class tp_prefabParticle : MonoBehaviour {
    public GameObject prefab;
    public float startTime;
    public int maxNum;
    public RandomVector3 pos;
    public RandomVector3 rot;
    public RandomVector3 scale;
    public bool noParent;

    public int numPerTime = 1;
    public bool constrain = true;
    public float intervald = 1.0f;
    public float destoryTime = -1f;

    float _startTime;
    float _nowTime;
    bool _first = true;

    GameObject root;
    ArrayList cloneArray = new ArrayList ();

    void OnEnable () {
        if (prefab == null) {
            return;
        }
        _startTime = Time.time;
        _nowTime = Time.time;
        _first = true;
        // A root destroyed by OnDisable or by its timer reads as null, so a new one is made.
        if (root == null) {
            root = new GameObject ();
            root.name = prefab.name+"_subRoot";
            root.transform.position = transform.position;
            if (!noParent) {
                root.transform.parent = transform;
            }
        }
        if (destoryTime >= 0) {
            Destroy (root, destoryTime);
        }
        cloneArray.Clear ();
    }

    void OnDisable () {
        Destroy (root);
        cloneArray.Clear ();
    }

	// Update is called once per frame
	void Update () {
        if(Time.time - _startTime - startTime < 0){
            return;
        }
        // Backdating by one interval spawns the first batch as soon as the delay ends.
        if(_first){
            _nowTime = Time.time - intervald;
            _first = false;
        }
        // Once the root is gone, for example after destoryTime, spawning stops.
        if (prefab == null || root == null) {
            cloneArray.Clear ();
            return;
        }
        // Same as Count >= maxNum, so maxNum 0 spawns nothing.
        if (maxNum >= 0 && cloneArray.Count > maxNum - 1) {
            return;
        }
        if(Time.time - _nowTime >= intervald){
            for(int i = 0;i < numPerTime;i ++){
                Vector3 nPos = randomVector3 (pos) + transform.position;
                GameObject clone = (GameObject)Instantiate (prefab, nPos, root.transform.rotation);
                clone.transform.parent = root.transform;
                clone.transform.localEulerAngles = randomVector3 (rot);
                if (constrain) {
                    // Uniform scale from RangeX alone: one draw such as 1.5 goes on all three
                    // axes.
                    float scaleNum = Random.Range (scale.RangeX.max, scale.RangeX.min);
                    clone.transform.localScale = new Vector3 (scaleNum, scaleNum, scaleNum);
                }
                else {
                    clone.transform.localScale = randomVector3 (scale);
                }
            
                clone.name = prefab.name + cloneArray.Count;
                cloneArray.Add (clone);
                // Checked per clone: maxNum 3 with numPerTime 2 gives 2, then 1.
                if (maxNum >= 0 && cloneArray.Count > maxNum - 1) {
                    return;
                }
            }
            _nowTime = Time.time;
        }
    }

    Vector3 randomVector3 (RandomVector3 vec3) {
        float x = Random.Range (vec3.RangeX.max, vec3.RangeX.min);
        float y = Random.Range (vec3.RangeY.max, vec3.RangeY.min);
        float z = Random.Range (vec3.RangeZ.max, vec3.RangeZ.min);

        return new Vector3 (x,y,z); 
    }
}
