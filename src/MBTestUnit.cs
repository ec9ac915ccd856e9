using UnityEngine;
using Activities;

/// <summary>
/// Test component: fixes the conductor tempo and feeds the tempo tracker and audio level from this
/// object's audio each frame.
/// </summary>
public class MBTestUnit : MonoBehaviour {

	public float BPM;
	AudioSampler audioSampler = new AudioSampler();
	BeatTracker bpmSampler = new BeatTracker();

 

	// Use this for initialization
	void Awake()
	{
		// BPM 设置
		Conductor.Current.SetBpm(BPM);
		Conductor.Current.SetBpmProvider(new FixedBpmProvider());
	}

	// Use this for initialization
	void Start()
	{
		bpmSampler.Reset();
	}
	
	// Update is called once per frame
	void Update()
	{
		// Changing BPM in the inspector resets the tracker to the new tempo.
		if( bpmSampler.GetTempo() != BPM )
		{
			bpmSampler.Reset();
			bpmSampler.SetTempo(BPM);
		}

		bpmSampler.Update(Time.deltaTime, null);
		audioSampler.Sample(this.audio);
	}
}
