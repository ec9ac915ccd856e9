/*
 * Spawns bursts of copies of createGameObject as children at this object's position, CreateNum
 * bursts in all, then destroys this GameObject or just this component. Start turns the Inspector
 * times into countdowns. Update runs three timers: interval starts each burst, DestroyTime ends
 * it, and the seed timers spawn a clone every seedLoopTime and destroy the latest one seedDuration
 * later.
 */
using UnityEngine;

public class tp_GameObjcetCreater : MonoBehaviour {
    public GameObject createGameObject;
    public bool autoDestoryParent = false;
    public int CreateNum = 5;
    public float firstinterval = 5;     //第一次延迟时间
    public float interval = 2;
    public float duration = 1;
    public float seedInterval = 0.2f;
    public float seedDuration = 0.2f;   //生成物件持续时间
    
    private GameObject clone;
    private float MainloopTime;
    private float DestroyTime;
    private bool HoldFire;
    private Transform cloneTransform;
    private float seedIntervalTime;
    private float seedDestroyTime;
    private float seedLoopTime;
    private float startTime;
    // Use this for initialization
    void Start () {
        if (firstinterval < 0.5f)
        {
            firstinterval = 0.5f;
        }

        // With the defaults, MainloopTime is 2 + 1 = 3. The first burst begins after 5 s and ends
        // at 6 s, the next runs from 8 s to 9 s, and so on.
        MainloopTime = interval + duration;
        interval = firstinterval;
        DestroyTime = interval + duration;

        seedIntervalTime = seedInterval;
        seedLoopTime = seedInterval + seedDuration;

        startTime = Time.time;
	}
	
	// Update is called once per frame
	void Update () {
        if (CreateNum > 0)
        {
            if (interval >= 0)
            {
                interval -= Time.deltaTime;
            }
            if (interval <= 0)
            {
                interval = MainloopTime;
                HoldFire = true;

                // Setting this to -1 makes the first clone of a burst spawn in the same frame.
                // With the defaults, clones spawn 0, 0.4 and 0.8 s into the burst, and each lives
                // 0.2 s.
                seedIntervalTime = -1;
                seedDestroyTime = seedDuration;
            }
            if (HoldFire)
            {
                if (seedIntervalTime >= 0)
                {
                    seedIntervalTime -= Time.deltaTime;
                }
                if (seedIntervalTime <= 0)
                {
                    clone = (GameObject)Instantiate(createGameObject, gameObject.transform.position, gameObject.transform.rotation);
                    cloneTransform = clone.GetComponent<Transform>();
                    cloneTransform.parent = gameObject.GetComponent<Transform>();

                    seedIntervalTime = seedLoopTime;
                }
                if (seedDestroyTime >= 0)
                {
                    seedDestroyTime -= Time.deltaTime;
                }
                
                if (seedDestroyTime <= 0)
                {
                    // Only the most recent clone is held in clone, so only that one is destroyed
                    // here.
                    Destroy(clone);
                    seedDestroyTime = seedLoopTime;
                }
            }
            if (DestroyTime >= 0)
            {
                DestroyTime -= Time.deltaTime;
            }
            if (DestroyTime <= 0)
            {
                Destroy(clone);
                DestroyTime = MainloopTime;
                HoldFire = false;
                CreateNum -= 1;
            }
        }
        else
        {
            if (autoDestoryParent == true)
            {
                Destroy(gameObject);
            }
            else
            {
                Destroy(this);
            }
            
        }
	}
}
