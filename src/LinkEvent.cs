using UnityEngine;

/// <summary>
/// Sits on a link piece of a rich text box: a click on it reports the link's data to the box.
/// </summary>
public class LinkEvent : MonoBehaviour
{
	public UIRichText UIRichText;
	public string LinkData;

	void OnClick()
	{
		if (UIRichText != null)
			UIRichText.OnLinkCilck(gameObject, LinkData);
	}
}
