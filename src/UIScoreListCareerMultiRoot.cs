/*
 * Root that creates the multiplayer stage score dialog during pre-initialization.
 */
using UnityEngine;

public class UIScoreListCareerMultiRoot : MBRootBase {	
	protected override void OnPreInit()
	{
		CreateDialog<UIScoreListCareerMulti>(UIScoreListCareerMulti.DialogName);
	}
}
