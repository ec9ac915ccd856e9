/*
 * Runs a scrolling judge panel: Awake caches the judge line and panel top, Start waits for the
 * dance director before setting the speed and section-line spawner, and Update eases the speed
 * toward its target and spawns lines. Setting RealSpeed recomputes the shared beat-to-distance
 * ratio and raises OnSpeedChanged. Static helpers place beat positions on the panel and grade beat
 * offsets.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Activities;
using DanceGame;

class MBVosPanel : MonoBehaviour
{
	static float _realSpeed;
	static Transform _judgeLine;
	static Transform _panelUp;
	
	public float speed = 1f;
	
	public static MBVosPanel Instance { get; private set; }
	public static MusicPlayback Music { get; private set; }
	public static float SpeedRatio { get; private set; }
	
	void Awake()
	{
		Instance = this;
		foreach (Transform child in transform)
		{
			switch (child.name)
			{
			case "JudgeLine":
				_judgeLine = child;
				break;
			case "PanelUp":
				_panelUp = child;
				break;
			}
		}
	}
	
	IEnumerator Start()
	{
		var dance = DanceDirector.GetInstance();
		while (!dance.IsReady())
		{
			yield return null;
		}
		_Init();
	}
	
	void OnDestroy()
	{
		DanceDirector.GetInstance().HandleEvent(FlowEvent.Quit);
		Instance = null;
	}
	
	MarkLineSpawner _sectionLineObjectCreator;
	
	void _Init()
	{
		RealSpeed = speed;
		
		var chartRoot = ExtendedGameObject.GetChildByName(gameObject, "SectionLine");
		if (null != chartRoot)
		{
			_sectionLineObjectCreator = new MarkLineSpawner(chartRoot);
		}
		
		print(Music);
	}
	
	void Update()
	{
		_UpdateRealSpeed();
		
		if (_sectionLineObjectCreator != null)
		{
			_sectionLineObjectCreator.SpawnLines();
		}
	}
	
	void _UpdateRealSpeed()
	{
		if (!Mathf.Approximately(speed, RealSpeed))
		{
			var delta = speed - RealSpeed;
			// Closes 10% of the gap each frame, e.g. speed 2 from 1 gives 1.1, then 1.19; within
			// 0.01 it snaps to the target.
			if (delta > 0.01f || delta < -0.01f)
			{
				RealSpeed += delta * 0.1f;
			}
			else
			{
				RealSpeed = speed;
			}
		}
	}
	
	public static float RealSpeed
	{
		get
		{
			return _realSpeed;
		}
		set
		{
			_realSpeed = value;
			// Distance per beat grows with speed and shrinks with tempo: speed 1 at tempo 100
			// gives 2 units per beat.
			SpeedRatio = value * 200f / Music.GetTempo();
			
			if (OnSpeedChanged != null)
			{
				OnSpeedChanged.Invoke();
			}
		}
	}
	
	public delegate void ValueChangedHandler(float speed);
	public delegate void SpeedChangedHandler();
	public static event SpeedChangedHandler OnSpeedChanged;
	
	public static bool TryGetVisiblePosition(float beatPos, out float visiblePos)
	{
		if (Music != null)
		{
			// A mark one beat ahead at ratio 2 sits 2 units above the judge line; marks at or
			// beyond the panel top return false.
			var pos = _judgeLine.localPosition.y + (beatPos - Music.GetCurrentBeat()) * SpeedRatio;
			var visible = _panelUp.localPosition.y;
			if (pos < visible)
			{
				visiblePos = pos;
				return true;
			}
		}
		visiblePos = 0f;
		return false;
	}
	
	public static JudgeType GetJudgeType(JudgeGrade gradeJudge)
	{
		switch (gradeJudge)
		{
		case JudgeGrade.Perfect:
			return JudgeType.Perfect;
		case JudgeGrade.Fair:
		case JudgeGrade.Good:
		case JudgeGrade.Great:
			return JudgeType.Cool;
		case JudgeGrade.Bad:
			return JudgeType.Bad;
		default:
			return JudgeType.Miss;
		}
	}
	
	public static JudgeGrade GetVosGrade(float deltaBeat)
	{
		// Ranges are tested in order and the first match wins, e.g. -0.1 misses Perfect and lands
		// in Great.
		if (deltaBeat >= -0.07777778f && deltaBeat <= 0f)
		{
			return JudgeGrade.Perfect;
		}
		else if (deltaBeat >= -0.14444445f && deltaBeat <= 0.1f)
		{
			return JudgeGrade.Great;
		}
		else if (deltaBeat >= 0f && deltaBeat <= 0f)
		{
			return JudgeGrade.Good;
		}
		else if (deltaBeat >= -0.25555557f && deltaBeat <= 0.16666667f)
		{
			return JudgeGrade.Fair;
		}
		else if (deltaBeat >= -0.3f && deltaBeat <= 0f)
		{
			return JudgeGrade.Bad;
		}
		else
		{
			return JudgeGrade.Miss;
		}
	}
}
