/*
 * Turns a target a quarter turn about y when clicked, easing in and out, unless this button or its
 * paired one is already turning. A static count of quarter turns, shared by all instances, sets
 * the exact final angle.
 */
using UnityEngine;

public class waitHallUI_rotate : MonoBehaviour {
	public GameObject otherOneButton;
	float nowTime;	//此时动作开始时间
	public float speed = 0.1f;	//旋转速度
	public float allTime = 1;	//动作总时间
	public Transform rotObject;		//转动对象
	Vector3 startAngles;
	public bool reverse;
	bool rotating;		//判断是否正在进行动作
	waitHallUI_rotate buttonComp;
	int x;

	public static int QuarterTurns = 0;
	// Use this for initialization
	void Start () {
		nowTime = Time.time;
		buttonComp = otherOneButton.GetComponent<waitHallUI_rotate>();
	}
	
	// Update is called once per frame
	void Update () {
		if(rotating)
		{
			x++;
			rotObject.localEulerAngles = rotateRoot(startAngles, Time.time - nowTime, reverse);
		}
	}

	void OnClick()
	{

		if(rotatingJudge(rotating, buttonComp.rotating))
		{
			return;
		}
		startAngles = rotObject.localEulerAngles;	//重置当前角度
		rotating = true;
		nowTime = Time.time;						//基础时间重置

		print(rotating);
		
		if(reverse)
		{
			QuarterTurns++;
		}
		else
		{
			QuarterTurns--;
		}
	}



	Vector3 rotateRoot(Vector3 rot,float time,bool reverseFoo)
	{
		Vector3 rotObjectEuler;
		if(reverseFoo)
		{
			// The eased fraction (1-cos(t*speed))/2 runs from 0 to 1 as t*speed goes from 0 to pi.
			rotObjectEuler = new Vector3(rot.x,rot.y + ((1-Mathf.Cos(time * speed))/2) * 90,rot.z);
		}else
		{
			rotObjectEuler = new Vector3(rot.x,rot.y - ((1-Mathf.Cos(time * speed))/2) * 90,rot.z);
		}

			
		// 57.29578 converts radians to degrees; e.g. with speed 0.1 the turn ends after about 31
		// seconds and snaps to the counted angle.
		if(57.29578f * time * speed >= 179)
		{
			rotObjectEuler = new Vector3(rot.x,QuarterTurns * 90,rot.z);
			rotating = false;
		}else
		{
			rotating = true;
		}
		
	return rotObjectEuler;
	}
	bool rotatingJudge (bool a, bool b)
	{
		if(a || b)
		{
			return true;
		}
		return false;
	}
}
