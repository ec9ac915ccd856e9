/*
 * Holds static platform and system API objects, swaps in Android implementations when running on
 * Android, then initializes the platform and resets system state.
 */
using UnityEngine;

public class ApiManager : MonoBehaviour
{
	public static DanceGame.PlatformApiBase 	PlatformApi 	= new DanceGame.PlatformApiBase() ;
	public static DanceGame.SystemApiBase 	SystemApi		= new DanceGame.SystemApiBase() ;
	
	public static void Init()
	{
		if (RuntimePlatform.Android == Application.platform)
		{
			PlatformApi = new DanceGame.AndroidPlatformApi();
			SystemApi = new DanceGame.AndroidSystemApi();
		}
		
		PlatformApi.InitializePlatform();
		SystemApi.ResetState();
	}
}
