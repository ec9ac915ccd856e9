using UnityEngine;

public class UIActivityCatalogStartScript : MonoBehaviour
{
	// Use this for initialization
	void Awake ()
	{
        // Added in Awake, so the board exists before any Start runs.
        gameObject.AddComponent<UIActivityAdBoardRoot>();
	}
	
}
