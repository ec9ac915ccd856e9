/*
 * Root that creates the single-player stage score dialog during pre-initialization.
 */
using UnityEngine;

public class UIScoreListCareerSingleRoot : MBRootBase
{
	
	protected override void OnPreInit()
	{
			CreateDialog<UIScoreListCareerSingle>(UIScoreListCareerSingle.DialogName);
	}
}
