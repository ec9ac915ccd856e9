/*
 * Downloads an asset bundle from the stored URL and puts its main asset on this object's GUI
 * texture, then turns ThingUpon off for one frame and back on. OnEnable retries when a URL exists
 * but no texture has arrived.
 */
using System.Collections;
using UnityEngine;

internal class MBPlayerTitleTexture : MonoBehaviour
{
	public GameObject ThingUpon;
	private string _textureURL;
	private string text = string.Empty;

	private void OnEnable()
	{
		if (null != _textureURL && null == gameObject.guiTexture.texture)
		{
			StartCoroutine(_CoSetIconTexture());
		}
	}

	public void SetIconTexutre(string textureURL)
	{
		_textureURL = textureURL;
		StartCoroutine(_CoSetIconTexture());
	}

	private IEnumerator _CoSetIconTexture()
	{
		var webItem = Game.TryDownloadAssetBundle(_textureURL);
		yield return webItem.WaitForDownload();
		if (null != webItem.assetBundle)
		{
			gameObject.guiTexture.texture = webItem.assetBundle.mainAsset as Texture;
			// Unload(false) frees the bundle but keeps the texture just assigned.
			webItem.assetBundle.Unload(false);
		}
		if (null != ThingUpon)
		{
			ThingUpon.SetActive(false);
			yield return null;
			ThingUpon.SetActive(true);
		}
	}

	public void Destroy()
	{
		DestroyImmediate(gameObject.guiTexture.texture);
	}
}
