/*
 * Shows or hides groups of scene objects by a level number and registers with
 * Activities.LevelManager while enabled. ChangeToLevel_Debug sets the level through the manager
 * rather than toggling objects itself. Each level turns on its own group and every lower group and
 * turns off the higher ones. Level0GameObjects is never touched. GetVisible and GetLevelByGO look
 * an object up in the same groups.
 */
using UnityEngine;

public class MBHierarchy : MonoBehaviour, Activities.ILevelListener
{
	public GameObject[] Level0GameObjects;
	public GameObject[] Level1GameObjects;
	public GameObject[] Level2GameObjects;
	public GameObject[] Level3GameObjects;
	public GameObject[] Level4GameObjects;

	void OnEnable()
	{
		Activities.LevelManager.Instance.Register(this);
	}

	void OnDisable()
	{
		Activities.LevelManager.Instance.Unregister(this);
	}

	public void ChangeToLevel_Debug(int level)
	{
		Activities.LevelManager.Instance.SetCurrentLevel(level);
	}

    public void ChangeToLevel(int level)
    {
		// Level n enables groups 1 to n+1. For example, level 2 turns groups 1 to 3 on and group 4
		// off. Values outside 0 to 3 change nothing.
		switch (level)
		{
			case 0:
				Level4GameObjects.ForEach(obj => { if (obj != null) obj.SetActive(false); });
				Level3GameObjects.ForEach(obj => { if (obj != null) obj.SetActive(false); });
				Level2GameObjects.ForEach(obj => { if (obj != null) obj.SetActive(false); });
				Level1GameObjects.ForEach(obj => { if (obj != null) obj.SetActive(true); });
				break;
			case 1:
				Level4GameObjects.ForEach(obj => { if (obj != null) obj.SetActive(false); });
				Level3GameObjects.ForEach(obj => { if (obj != null) obj.SetActive(false); });
				Level2GameObjects.ForEach(obj => { if (obj != null) obj.SetActive(true); });
				Level1GameObjects.ForEach(obj => { if (obj != null) obj.SetActive(true); });
				break;
			case 2:
				Level4GameObjects.ForEach(obj => { if (obj != null) obj.SetActive(false); });
				Level3GameObjects.ForEach(obj => { if (obj != null) obj.SetActive(true); });
				Level2GameObjects.ForEach(obj => { if (obj != null) obj.SetActive(true); });
				Level1GameObjects.ForEach(obj => { if (obj != null) obj.SetActive(true); });
				break;
			case 3:
				Level4GameObjects.ForEach(obj => { if (obj != null) obj.SetActive(true); });
				Level3GameObjects.ForEach(obj => { if (obj != null) obj.SetActive(true); });
				Level2GameObjects.ForEach(obj => { if (obj != null) obj.SetActive(true); });
				Level1GameObjects.ForEach(obj => { if (obj != null) obj.SetActive(true); });
				break;
		}
    }

	/// <summary>
	/// Returns whether go is in any group. When it is, visible is true if level is at least the
	/// group number minus one, which matches ChangeToLevel: a group 3 object is visible at level 2
	/// but not at level 1.
	/// </summary>
	public bool GetVisible(GameObject go, int level, out bool visible)
    {
		bool flag = false;

		if(!flag)
        {
			foreach(var obj in Level1GameObjects)
            {
				if(obj == go)
                {
					visible = level >= 0;
					return true;
				}
            }
		}

		if (!flag)
		{
			foreach (var obj in Level2GameObjects)
			{
				if (obj == go)
				{
					visible = level >= 1;
					return true;
				}
			}
		}

		if (!flag)
		{
			foreach (var obj in Level3GameObjects)
			{
				if (obj == go)
				{
					visible = level >= 2;
					return true;
				}
			}
		}

		if (!flag)
		{
			foreach (var obj in Level4GameObjects)
			{
				if (obj == go)
				{
					visible = level >= 3;
					return true;
				}
			}
		}

		visible = false;
		return false;
    }

	/// <summary>
	/// Returns the number of the group from 1 to 4 that holds go, checking lower groups first, or 0
	/// if it is in none. Level0GameObjects is not searched.
	/// </summary>
	public int GetLevelByGO(GameObject go)
    {
		foreach(var obj in Level1GameObjects)
        {
			if(obj == go)
            {
				return 1;
			}
        }
		foreach (var obj in Level2GameObjects)
		{
			if (obj == go)
			{
				return 2;
			}
		}
		foreach (var obj in Level3GameObjects)
		{
			if (obj == go)
			{
				return 3;
			}
		}
		foreach (var obj in Level4GameObjects)
		{
			if (obj == go)
			{
				return 4;
			}
		}

		return 0;
	}
}
