using UnityEngine;
using System.Collections;
using DanceGame;

[AddComponentMenu("SelneNo/Object Creater")]
public class tp_OBJCreater : MonoBehaviour 
{
	private GameObject clone;							// Detection to be created different objects

	private float enableTime;							// Time when the component is enabled
	private float startTime;							// Start creating the first program's running time
	private float durationTime;							// Calculation objects survive to time.
	private float seedStartTime;						// Start creating objects in smaller intervals time
	private float mainLoopTime;							// Main Loop to start time
	
	private bool straightCreate;						// Go straight create the object's flag
	private bool goCreate;								// Start to create the object's flag
	private bool startCreate;							// Primary procedure run after the first flag

	public GameObject createOBJ;						// The author wants to establish the object
	public int createNum = 5;							// Want to create samples of the number
	public float firstInterval = 5f;					// The first procedure for running between the intervals
	public float interval = 2f;							// The object were created in interval
	public float duration = 1f;							// Instance of the object Duration
	public float seedInterval = 0.2f;					// The object was created at smaller intervals in range
	public float seedDuration = 0.2f;					// Instance of the object is smaller in size for the Duration of

	public bool autoDestory;
	public DestroyMode destory;

	private ArrayList createOBJArray = new ArrayList();

	private bool seedFirstCreate = true;				// It created the object's flag.


	/// <summary>
	/// A negative duration or seedDuration means infinite: then only one object is made and never
	/// removed by this component.
	/// </summary>
	void Start() 
	{
		duration = resetValue(duration);
		if (duration == Mathf.Infinity) {
			interval = 0;
			createNum = 1;
		}

		seedDuration = resetValue(seedDuration);
		if (seedDuration == Mathf.Infinity) {
			seedInterval = 0;
		}

		// A createNum of zero or less means create without a count limit.
		if (createNum <= 0) {
			straightCreate = true;
		}

		mainLoopTime = interval + duration;
		enableTime = Time.time;
	}

	void OnEnable()
	{
		enableTime = Time.time;
	}

	void OnDisable()
	{
		startCreate = false;
		if(null != clone)
		{
			Destroy(clone);
		}
	}
	
	void Update() 
	{
		if (straightCreate) {
			// Refilled every frame so the countdown never reaches zero in unlimited mode.
			createNum = 999;
		}
		if (firstInterval + enableTime - Time.time <= 0 && !startCreate) {
			// Both timers are set back one full loop so the first cycle and its reset fire on the
			// first frame creation is allowed.
			startTime = Time.time - mainLoopTime;
			durationTime = Time.time - interval;
			startCreate = true;
				
		}
		if (createNum > 0 && startCreate) {
			if (duration == Mathf.Infinity) {

				creater(createOBJ, ref seedStartTime, seedInterval, seedDuration);
			}
			else {
				if(Time.time - startTime >= mainLoopTime)
				{
					goCreate = true;
					seedFirstCreate = true;
					startTime = Time.time;
					// Back-dated by one seed period so the first seed object appears straight away
					// rather than after seedInterval.
					seedStartTime = Time.time - (seedInterval + seedDuration);
				}
			


				// Every major instance procedures loop run after duration time
				if(Time.time - durationTime >= mainLoopTime)
				{
					durationTime = Time.time;
					goCreate = false;
					createNum -=1;
					seedFirstCreate = true;
					foreach(GameObject go in createOBJArray)
					{
						if(go != null)
						{
							Destroy(go);
						}
					}
					createOBJArray.Clear();
				}

				if (goCreate) {

					creater(createOBJ, ref seedStartTime, seedInterval, seedDuration);
				}

			}
		}

		// Self-destruction waits until no children remain, so objects still alive under this
		// transform keep it around.
		if (createNum <= 0 && autoDestory && transform.childCount == 0) {
			switch(destory)
			{
			case DestroyMode.Script:
				Destroy(this);
				break;
			case DestroyMode.Object:
				Destroy(this.gameObject);
				break;
			default:
				break;
			}
		}







	}

	/// <summary>
	/// The ref parameter lets the caller's seedStartTime advance each time an object is spawned.
	/// </summary>
	private void creater(GameObject obj ,ref float seedStartTime, float interval, float duration) 
	{
		// Instance of the object with infinite duration.
		if(duration == Mathf.Infinity)
		{
			// In infinite mode only the first call spawns, and the object gets no timed destroy.
			if(seedFirstCreate)
			{
				clone = (GameObject)Instantiate(createOBJ, transform.position, transform.rotation);
				clone.transform.parent = this.transform;
				createOBJArray.Add(clone);

				seedFirstCreate = false;
			}

			


		}
		else if(Time.time - seedStartTime >= interval + duration)
		{
			clone = (GameObject)Instantiate(createOBJ, transform.position, transform.rotation);
			clone.transform.parent = this.transform;
			createOBJArray.Add(clone);

			// Each seed object removes itself after duration seconds, even if the cycle is still
			// running.
			Destroy(clone, duration);
			seedStartTime = Time.time;

		}
	}

	private float resetValue(float val)
	{
		if (val < 0) {
			return Mathf.Infinity;
		}

		return val;
	}

}
