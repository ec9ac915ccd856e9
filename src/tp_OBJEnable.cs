/*
 * Shows enableOBJ for a timed window each time this component is enabled, and hides it when
 * disabled.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("SelneNo/Object Enable")]
public class tp_OBJEnable : MonoBehaviour 
{
	public GameObject enableOBJ;
	public float enableTime = 1f;
	public float disableTime = 6f;
	
	void OnEnable()
	{
		StartCoroutine(_CoEnable());
	}
	
	void OnDisable()
	{
		NGUITools.SetActive(enableOBJ, false);
	}

	IEnumerator _CoEnable()
	{
		if(enableTime < 0)
		{
			enableTime = 0;
		}

		yield return new WaitForSeconds(enableTime);

		NGUITools.SetActive(enableOBJ, true);

		// disableTime is measured from enable, so 1 and 6 keep the object active for 5 seconds; a
		// negative gap is clamped to zero.
		float intervel = disableTime - enableTime;
		if(intervel < 0)
		{
			intervel = 0;
		}
		yield return new WaitForSeconds(intervel);

		NGUITools.SetActive(enableOBJ, false);
	}
}
