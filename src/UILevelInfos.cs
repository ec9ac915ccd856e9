/*
 * Each class here holds the saved settings for one UI widget and applies them to a scene object.
 * _SetValue fills the fields from a string attribute dictionary, parsing numbers, enums and flags.
 * Set finds the level root with _FindRoot, finds the target child by path, adds the widget
 * component and copies the fields onto it, resolving any other referenced objects under the same
 * root. When _SetValue saw a "posx" key it builds a TransInfo, and Set then writes local position,
 * rotation and scale onto the target. TextureFontInfo adds no component: it assigns a cached
 * texture to one of the target renderer's shared materials.
 */
using UnityEngine;
using System;

using System.Collections.Generic;

using Metadata;
using App.Layout;


/// <summary>
/// Settings for a UIImageButton: the button's path, an optional path to the sprite object it
/// drives, and the sprite names for its four states.
/// </summary>
[System.Serializable]
public class ImageButtonInfo :ElementInfo
{
	/// <summary>
	/// sprite is a child path resolved under the level root, while normal, hover, pressed and
	/// disabled are sprite names handed to the button unchanged.
	/// </summary>
	public string sprite = string.Empty;
	public string normal = string.Empty;
	public string hover = string.Empty;
	public string pressed = string.Empty;
	public string disabled = string.Empty;
	
	public ImageButtonInfo ()
	{
	}
	
	/// <summary>
	/// Each call adds another UIImageButton to the target, so calling Set twice on the same object
	/// leaves two buttons on it.
	/// </summary>
	public override void Set (string levelName)
	{
		Transform container = _FindRoot (levelName);
		if (null == container) {
			Debug.Log (levelName + " root cant be found.");
			return;
		}
		// Child paths go through NameFormatter.GetChildName before Transform.Find, so saved paths
		// are in the form that method expects, not raw hierarchy names.
		Transform tran = container.Find (NameFormatter.GetChildName (path));
		if (null == tran) {
			Debug.Log ("ImageButtonInfo: " + path + " not found");
			return;
		}
		GameObject target = tran.gameObject;
		UIImageButton ib = target.AddComponent<UIImageButton> ();
		// With an empty sprite path, ib.target is not assigned here.
		if (!sprite.IsNullOrEmpty ()) {
			// target is reused from here on to mean the sprite object, but tran still points at
			// the button, so the transform block below moves the button and not the sprite.
			target = container.Find (NameFormatter.GetChildName (sprite)).gameObject;
			if (null != target) {
				ib.target = target.GetComponent<UISprite> ();
			}
		}
		ib.normalSprite = normal;
		ib.hoverSprite = hover;
		ib.pressedSprite = pressed;
		ib.disabledSprite = disabled;
		// The transform is written only when _SetValue found a posx key; otherwise the object
		// keeps the placement it already has. Rotation values are Euler angles in degrees, so rot
		// (0, 0, 90) gives a quarter turn about the local z axis.
		if (transinfo != null) {
			tran.localPosition = new Vector3 (transinfo.pos.x, transinfo.pos.y, transinfo.pos.z);
			tran.localRotation = Quaternion.Euler (new Vector3 (transinfo.rot.x, transinfo.rot.y, transinfo.rot.z));
			tran.localScale = new Vector3 (transinfo.scale.x, transinfo.scale.y, transinfo.scale.z);
		}
	}

	/// <summary>
	/// Every key read through the indexer must exist. A missing key such as "hover" throws
	/// KeyNotFoundException, and fields assigned before that key keep their new values.
	/// </summary>
	protected override void _SetValue (Dictionary<string, string> attributes)
	{
		path = attributes ["path"];
		sprite = attributes ["sprite"];
		normal = attributes ["normal"];
		hover = attributes ["hover"];
		pressed = attributes ["pressed"];
		disabled = attributes ["disabled"];
		// posx switches on the whole transform group: once it is present, all nine keys from posx
		// to scalez must exist and parse as floats. float.Parse uses the current culture, so the
		// decimal separator in the saved text must match it.
		if (attributes.ContainsKey ("posx")) {
			transinfo = new TransInfo ();
			float posx = float.Parse (attributes ["posx"]);
			float posy = float.Parse (attributes ["posy"]);
			float posz = float.Parse (attributes ["posz"]);
			float rotx = float.Parse (attributes ["rotx"]);
			float roty = float.Parse (attributes ["roty"]);
			float rotz = float.Parse (attributes ["rotz"]);
			float scalex = float.Parse (attributes ["scalex"]);
			float scaley = float.Parse (attributes ["scaley"]);
			float scalez = float.Parse (attributes ["scalez"]);
			// The values are kept as VECTOR3 here and are converted to UnityEngine.Vector3 only
			// when Set applies them.
			transinfo.pos = new VECTOR3 (posx, posy, posz);
			transinfo.rot = new VECTOR3 (rotx, roty, rotz);
			transinfo.scale = new VECTOR3 (scalex, scaley, scalez);
		}
	}
}

/// <summary>
/// Settings for a UICheckbox: target path, paths to its check sprite, event receiver and radio
/// group root, the callback name and two flags.
/// </summary>
[System.Serializable]
public class CheckBoxInfo :ElementInfo
{
	/// <summary>
	/// Both flags are loaded by comparing the attribute with "1", so "0", "true" and "" all give
	/// false.
	/// </summary>
	public bool startsChecked = false;
	public bool option = false;
	public string checkSprite = string.Empty;
	public string eventReceiver = string.Empty;
	public string functionName = string.Empty;
	/// <summary>
	/// radioRoot is a child path whose transform becomes the checkbox's radio group root; when it
	/// is empty or not found, radioButtonRoot is left as the component had it.
	/// </summary>
	public string radioRoot = string.Empty;
	
	public CheckBoxInfo ()
	{
	}
	
	public override void Set (string levelName)
	{
		Transform container = _FindRoot (levelName);
		if (null == container) {
			Debug.Log (levelName + " root cant be found.");
			return;
		}
		Transform tran = container.Find (NameFormatter.GetChildName (path));
		if (null == tran) {
			Debug.Log ("CheckBoxInfo: " + path + " not found");
			return;
		}
		GameObject target = tran.gameObject;
		UICheckbox ib = target.AddComponent<UICheckbox> ();
		// The check sprite path is resolved under the same level root as the checkbox, and only
		// its UISprite component is passed on.
		if (!checkSprite.IsNullOrEmpty ()) {
			GameObject go = container.Find (NameFormatter.GetChildName (checkSprite)).gameObject;
			if (null != go) {
				ib.checkSprite = go.GetComponent<UISprite> ();
			}
		}
		// The receiver is passed as a GameObject, and no component on it is looked up.
		if (!eventReceiver.IsNullOrEmpty ()) {
			GameObject go = container.Find (NameFormatter.GetChildName (eventReceiver)).gameObject;
			ib.eventReceiver = go;
		}
		// functionName is copied even when no receiver path was given.
		ib.functionName = functionName;
		ib.startsChecked = startsChecked;
		if (!radioRoot.IsNullOrEmpty ()) {
			Transform t = container.Find (NameFormatter.GetChildName (radioRoot));
			if (null != t) {
				ib.radioButtonRoot = t.transform;
			}
		}
		// The "option" attribute ends up as optionCanBeNone on the component.
		ib.optionCanBeNone = option;
		if (transinfo != null) {
			tran.localPosition = new Vector3 (transinfo.pos.x, transinfo.pos.y, transinfo.pos.z);
			tran.localRotation = Quaternion.Euler (new Vector3 (transinfo.rot.x, transinfo.rot.y, transinfo.rot.z));
			tran.localScale = new Vector3 (transinfo.scale.x, transinfo.scale.y, transinfo.scale.z);
		}
	}
	
	/// <summary>
	/// All seven keys from path to option are required. Only the transform group is optional.
	/// </summary>
	protected override void _SetValue (Dictionary<string, string> attributes)
	{
		path = attributes ["path"];
		checkSprite = attributes ["checkSprite"];
		eventReceiver = attributes ["eventReceiver"];
		functionName = attributes ["functionName"];
		// An attribute of "1" gives true. Any other text, including "True", gives false.
		startsChecked = attributes ["startsChecked"] == "1" ? true : false;
		radioRoot = attributes ["radioRoot"];
		option = attributes ["option"] == "1" ? true : false;
        if (attributes.ContainsKey("posx"))
        {
            transinfo = new TransInfo();
            float posx = float.Parse(attributes["posx"]);
            float posy = float.Parse(attributes["posy"]);
            float posz = float.Parse(attributes["posz"]);
            float rotx = float.Parse(attributes["rotx"]);
            float roty = float.Parse(attributes["roty"]);
            float rotz = float.Parse(attributes["rotz"]);
            float scalex = float.Parse(attributes["scalex"]);
            float scaley = float.Parse(attributes["scaley"]);
            float scalez = float.Parse(attributes["scalez"]);
            transinfo.pos = new VECTOR3(posx, posy, posz);
            transinfo.rot = new VECTOR3(rotx, roty, rotz);
            transinfo.scale = new VECTOR3(scalex, scaley, scalez);
        }
	}
}

/// <summary>
/// Settings for a UILabel: font name, text, wrapping limits, style enums, depth, pivot and two
/// colors stored as packed uint values.
/// </summary>
[System.Serializable]
public class LableInfo :ElementInfo
{
	public string fontName = string.Empty;
	public string text = string.Empty;
	public int lineWidth = 0;
	public int lineCount = 0;
	public bool password = false;
	public bool encoding = false;
	public UIFont.SymbolStyle symbol = UIFont.SymbolStyle.None;
	public UILabel.Effect effect = UILabel.Effect.None;
	/// <summary>
	/// Both colors are kept as uint and converted with ToColor4 in Set. effectColor stays 0 when
	/// the attributes have no effectColor key.
	/// </summary>
	public uint effectColor = 0;
	public int depth = 0;
	public UIWidget.Pivot pivot = UIWidget.Pivot.Center;
	public uint color = 0;
	
	public LableInfo ()
	{
	}
	
	public override void Set (string levelName)
	{
		Transform container = _FindRoot (levelName);
		if (null == container) {
			Debug.Log (levelName + " root cant be found.");
			return;
		}
		Transform tran = container.Find (NameFormatter.GetChildName (path));
		if (null == tran) {
			Debug.Log ("LableInfo: " + path + " not found");
			return;
		}
		GameObject target = tran.gameObject;
		UILabel ib = target.AddComponent<UILabel> ();
		// The font is looked up by name in App.Layout.FontCache each time Set runs, so the label
		// gets whatever the cache returns for fontName at that moment.
		ib.font = App.Layout.FontCache.GetFont (fontName);
		ib.text = text;
		ib.lineWidth = lineWidth;
		// The saved lineCount becomes the label's maxLineCount.
		ib.maxLineCount = lineCount;
		ib.password = password;
		ib.supportEncoding = encoding;
		ib.symbolStyle = symbol;
		ib.effectStyle = effect;
		ib.effectColor = effectColor.ToColor4 ();
		ib.depth = depth;
		ib.pivot = pivot;
		ib.color = color.ToColor4 ();
		if (transinfo != null) {
			tran.localPosition = new Vector3 (transinfo.pos.x, transinfo.pos.y, transinfo.pos.z);
			tran.localRotation = Quaternion.Euler (new Vector3 (transinfo.rot.x, transinfo.rot.y, transinfo.rot.z));
			tran.localScale = new Vector3 (transinfo.scale.x, transinfo.scale.y, transinfo.scale.z);
		}
	}
	
	/// <summary>
	/// Apart from effectColor and the transform group, every key here is required. Enum.Parse takes
	/// a case-sensitive member name such as "Center", or its numeric value as text, and throws
	/// ArgumentException for an unknown name.
	/// </summary>
	protected override void _SetValue (Dictionary<string, string> attributes)
	{
		path = attributes ["path"];
		fontName = attributes ["fontName"];
		text = attributes ["text"];
		lineWidth = int.Parse (attributes ["lineWidth"]);
		lineCount = int.Parse (attributes ["lineCount"]);
		// The password flag is stored under the key "pwd", and only "1" turns it on.
		password = attributes ["pwd"] == "1";
		encoding = attributes ["encoding"] == "1";
		symbol = (UIFont.SymbolStyle)Enum.Parse (typeof(UIFont.SymbolStyle), attributes ["symbol"]);
		effect = (UILabel.Effect)Enum.Parse (typeof(UILabel.Effect), attributes ["effect"]);
		depth = int.Parse (attributes ["depth"]);
		pivot = (UIWidget.Pivot)Enum.Parse (typeof(UIWidget.Pivot), attributes ["pivot"]);
		// uint.Parse reads plain decimal text, so a color must be saved as a number such as
		// "4294967295" (the largest uint). Hex text like "FFFFFFFF" throws FormatException.
		color = uint.Parse (attributes ["color"]);
		if (attributes.ContainsKey ("effectColor")) {
			effectColor = uint.Parse (attributes ["effectColor"]);
		}
		if (attributes.ContainsKey ("posx")) {
			transinfo = new TransInfo ();
			float posx = float.Parse (attributes ["posx"]);
			float posy = float.Parse (attributes ["posy"]);
			float posz = float.Parse (attributes ["posz"]);
			float rotx = float.Parse (attributes ["rotx"]);
			float roty = float.Parse (attributes ["roty"]);
			float rotz = float.Parse (attributes ["rotz"]);
			float scalex = float.Parse (attributes ["scalex"]);
			float scaley = float.Parse (attributes ["scaley"]);
			float scalez = float.Parse (attributes ["scalez"]);
			transinfo.pos = new VECTOR3 (posx, posy, posz);
			transinfo.rot = new VECTOR3 (rotx, roty, rotz);
			transinfo.scale = new VECTOR3 (scalex, scaley, scalez);
		}
	}
}

//位图字体信息
[System.Serializable]
public class TextureFontInfo :ElementInfo
{
	/// <summary>
	/// name is the key passed to Gameplay.TextureCache.GetTexture, material is compared with
	/// Material.name, and texture is the shader property name given to SetTexture.
	/// </summary>
	public string name = string.Empty;
	public string material = string.Empty;
	public string texture = string.Empty;
	public ElementInfo sprite;
	
	public TextureFontInfo ()
	{
	}
	
	/// <summary>
	/// The target is only located and its materials edited, and no component is added. The
	/// transform data is not applied by this class.
	/// </summary>
	public override void Set (string levelName)
	{
		Transform container = _FindRoot (levelName);
		if (null == container) {
			Debug.Log (levelName + " root cant be found.");
			return;
		}
		Transform tran = container.Find (NameFormatter.GetChildName (path));
		if (null == tran) {
			Debug.Log ("LableInfo: " + path + " not found");
			return;
		}
		// sharedMaterials are the material assets themselves, so the new texture shows on every
		// renderer that uses the matched material, not only on this object.
		Material[] mats = tran.renderer.sharedMaterials;
		// Only the first material whose name equals material is changed; the break stops the
		// search, so later materials with the same name keep their texture.
		foreach (Material mat in mats) {
			if (mat.name == material) {
				mat.SetTexture (texture, Gameplay.TextureCache.GetTexture (name));
				break;
			}
		}
	}
	
	/// <summary>
	/// All four keys are required, and nothing in this method reads a transform group.
	/// </summary>
	protected override void _SetValue (Dictionary<string, string> attributes)
	{
		path = attributes ["path"];
		name = attributes ["name"];
		material = attributes ["material"];
		texture = attributes ["texture"];
	}
}

[System.Serializable]
public class PopupListInfo :ElementInfo
{
	/// <summary>
	/// atlas and fontName are cache keys, lable is an optional child path to the text label, and
	/// background and highlight are sprite names.
	/// </summary>
	public string atlas = string.Empty;
	public string fontName = string.Empty;
	public string lable = string.Empty;
	public string background = string.Empty;
	public string highlight = string.Empty;
	/// <summary>
	/// options holds the item list as one string separated by '^'.
	/// </summary>
	public string options = string.Empty;
	public string selection = string.Empty;
	/// <summary>
	/// position is read from the key "pos", which is separate from the posx transform group.
	/// </summary>
	public UIPopupList.Position position = UIPopupList.Position.Below;
	public float scale = 0;
	public uint textColor = 0;
	public uint backColor = 0;
	public uint highLightColor = 0;
	public bool localized = false;
	public bool animated = false;
	/// <summary>
	/// padding is copied into a Vector2 in Set.
	/// </summary>
	public VECTOR2 padding;
	public string eventReceiver = string.Empty;
	public string functionName = string.Empty;
	
	public PopupListInfo ()
	{
	}
	
	public override void Set (string levelName)
	{
		Transform container = _FindRoot (levelName);
		if (null == container) {
			Debug.Log (levelName + " root cant be found.");
			return;
		}
		Transform tran = container.Find (NameFormatter.GetChildName (path));
		if (null == tran) {
			Debug.Log ("PopupListInfo: " + path + " not found");
			return;
		}
		GameObject target = tran.gameObject;
		UIPopupList ib = target.AddComponent<UIPopupList> ();
		// The lookup is repeated only to log the atlas name when it yields null; the popup still
		// receives that null atlas.
		ib.atlas = App.Layout.AtlasCache.GetAtlas (atlas);
		if (null == App.Layout.AtlasCache.GetAtlas (atlas)) {
			Debug.Log ("null: " + atlas);
		}
		ib.font = App.Layout.FontCache.GetFont (fontName);
		// Without a lable path, textLabel is left as the component had it.
		if (!lable.IsNullOrEmpty ()) {
			ib.textLabel = container.Find (NameFormatter.GetChildName (lable)).GetComponent<UILabel> ();
		}
		ib.backgroundSprite = background;
		ib.highlightSprite = highlight;
		// RemoveEmptyEntries drops empty pieces, so "Low^Medium^^High^" yields the three items
		// Low, Medium and High.
		string[] its = options.Split (new char[]{'^'}, StringSplitOptions.RemoveEmptyEntries);
		// Any items already on the component are cleared, so the list matches the saved options
		// exactly.
		ib.items.Clear ();
		foreach (string item in its) {
			ib.items.Add (item);
		}
		
		// selection is assigned as text and is not checked against the items just added.
		ib.selection = selection;
		ib.position = position;
		ib.textScale = scale;
		ib.textColor = textColor.ToColor4 ();
		ib.backgroundColor = backColor.ToColor4 ();
		ib.highlightColor = highLightColor.ToColor4 ();
		ib.isLocalized = localized;
		ib.isAnimated = animated;
		ib.padding = new Vector2 (padding.x, padding.y);
		// The receiver lookup runs even when eventReceiver is empty; if nothing is found, the
		// component's eventReceiver is not changed.
		Transform obj = container.Find (NameFormatter.GetChildName (eventReceiver));
		if (null != obj) {
            ib.eventReceiver = obj.gameObject;
		}
		ib.functionName = functionName;
		if (transinfo != null) {
			tran.localPosition = new Vector3 (transinfo.pos.x, transinfo.pos.y, transinfo.pos.z);
			tran.localRotation = Quaternion.Euler (new Vector3 (transinfo.rot.x, transinfo.rot.y, transinfo.rot.z));
			tran.localScale = new Vector3 (transinfo.scale.x, transinfo.scale.y, transinfo.scale.z);
		}
	}
	
	/// <summary>
	/// Only lable and the transform group are optional. Every other key, including padx and pady,
	/// must be present.
	/// </summary>
	protected override void _SetValue (Dictionary<string, string> attributes)
	{
		path = attributes ["path"];
		atlas = attributes ["atlas"];
		fontName = attributes ["fontName"];
		if (attributes.ContainsKey ("lable")) {
			lable = attributes ["lable"];
		}
		background = attributes ["background"];
		highlight = attributes ["highlight"];
		options = attributes ["options"];
		selection = attributes ["selection"];
		// Enum.Parse takes a member name such as "Below" or its numeric value as text.
		position = (UIPopupList.Position)Enum.Parse ((typeof(UIPopupList.Position)), attributes ["pos"]);
		scale = float.Parse (attributes ["scale"]);
		textColor = uint.Parse (attributes ["textColor"]);
		backColor = uint.Parse (attributes ["backColor"]);
		highLightColor = uint.Parse (attributes ["highLightColor"]);
		localized = attributes ["localized"] == "1";
		animated = attributes ["animated"] == "1";
		// The two padding values are parsed separately and then packed into the VECTOR2 padding.
		float padx = float.Parse (attributes ["padx"]);
		float pady = float.Parse (attributes ["pady"]);
		padding = new VECTOR2 (padx, pady);
		eventReceiver = attributes ["eventReceiver"];
		functionName = attributes ["functionName"];
        if (attributes.ContainsKey("posx"))
        {
            transinfo = new TransInfo();
            float posx = float.Parse(attributes["posx"]);
            float posy = float.Parse(attributes["posy"]);
            float posz = float.Parse(attributes["posz"]);
            float rotx = float.Parse(attributes["rotx"]);
            float roty = float.Parse(attributes["roty"]);
            float rotz = float.Parse(attributes["rotz"]);
            float scalex = float.Parse(attributes["scalex"]);
            float scaley = float.Parse(attributes["scaley"]);
            float scalez = float.Parse(attributes["scalez"]);
            transinfo.pos = new VECTOR3(posx, posy, posz);
            transinfo.rot = new VECTOR3(rotx, roty, rotz);
            transinfo.scale = new VECTOR3(scalex, scaley, scalez);
        }
	}
}

/// <summary>
/// Settings for a UIImageButtonLabel: an optional label path plus word and outline colors for the
/// hover and pressed states.
/// </summary>
[System.Serializable]
public class ImageButtonLableInfo :ElementInfo
{
	public string lable = string.Empty;
	/// <summary>
	/// The four colors are read from keys spelled with a lower-case "l" in "Outline", for example
	/// "hoverOutlineColor", while the fields use "OutLine".
	/// </summary>
	public uint hoverWordColor = 0;
	public uint hoverOutLineColor = 0;
	public uint pressWordColor = 0;
	public uint pressOutLineColor = 0;
	
	public ImageButtonLableInfo ()
	{
	}
	
	public override void Set (string levelName)
	{
		Transform container = _FindRoot (levelName);
		if (null == container) {
			Debug.Log (levelName + " root cant be found.");
			return;
		}
		Transform tran = container.Find (NameFormatter.GetChildName (path));
		if (null == tran) {
			Debug.Log ("ImageButtonLableInfo: " + path + " not found");
			return;
		}
		GameObject target = tran.gameObject;
		UIImageButtonLabel ib = target.AddComponent<UIImageButtonLabel> ();
		// The label path is resolved under the level root, and its UILabel component is assigned.
		if (!lable.IsNullOrEmpty ()) {
			ib.label = container.Find (NameFormatter.GetChildName (lable)).GetComponent<UILabel> ();
		}
		// A new UIlabelColor is made for each state, so hover and pressed never share one object,
		// and changing one at runtime leaves the other as it is.
		UIlabelColor color = new UIlabelColor ();
		color.wordColor = hoverWordColor.ToColor4 ();
		color.outLineColor = hoverOutLineColor.ToColor4 ();
		ib.hoverColor = color;
		
		color = new UIlabelColor ();
		color.wordColor = pressWordColor.ToColor4 ();
		color.outLineColor = pressOutLineColor.ToColor4 ();
		ib.pressedColor = color;
		if (transinfo != null) {
			tran.localPosition = new Vector3 (transinfo.pos.x, transinfo.pos.y, transinfo.pos.z);
			tran.localRotation = Quaternion.Euler (new Vector3 (transinfo.rot.x, transinfo.rot.y, transinfo.rot.z));
			tran.localScale = new Vector3 (transinfo.scale.x, transinfo.scale.y, transinfo.scale.z);
		}
	}
	
	/// <summary>
	/// path and the four color keys are required. lable and the transform group are optional.
	/// </summary>
	protected override void _SetValue (Dictionary<string, string> attributes)
	{
		path = attributes ["path"];
		if (attributes.ContainsKey ("lable")) {
			lable = attributes ["lable"];
		}
		hoverWordColor = uint.Parse (attributes ["hoverWordColor"]);
		hoverOutLineColor = uint.Parse (attributes ["hoverOutlineColor"]);
		pressWordColor = uint.Parse (attributes ["pressWordColor"]);
		pressOutLineColor = uint.Parse (attributes ["pressOutlineColor"]);
        if (attributes.ContainsKey("posx"))
        {
            transinfo = new TransInfo();
            float posx = float.Parse(attributes["posx"]);
            float posy = float.Parse(attributes["posy"]);
            float posz = float.Parse(attributes["posz"]);
            float rotx = float.Parse(attributes["rotx"]);
            float roty = float.Parse(attributes["roty"]);
            float rotz = float.Parse(attributes["rotz"]);
            float scalex = float.Parse(attributes["scalex"]);
            float scaley = float.Parse(attributes["scaley"]);
            float scalez = float.Parse(attributes["scalez"]);
            transinfo.pos = new VECTOR3(posx, posy, posz);
            transinfo.rot = new VECTOR3(rotx, roty, rotz);
            transinfo.scale = new VECTOR3(scalex, scaley, scalez);
        }
	}
}

/// <summary>
/// Settings for a UICheckboxLabel: an optional label path and the word and outline colors used for
/// the checked look.
/// </summary>
[System.Serializable]
public class CheckBoxLableInfo :ElementInfo
{
	public string lable = string.Empty;
	public uint wordColor = 0;
	public uint outlineColor = 0;
	
	public CheckBoxLableInfo ()
	{
	}
	
	public override void Set (string levelName)
	{
		Transform container = _FindRoot (levelName);
		if (null == container) {
			Debug.Log (levelName + " root cant be found.");
			return;
		}
		Transform tran = container.Find (NameFormatter.GetChildName (path));
		if (null == tran) {
			Debug.Log ("CheckBoxLableInfo: " + path + " not found");
			return;
		}
		GameObject target = tran.gameObject;
		UICheckboxLabel ib = target.AddComponent<UICheckboxLabel> ();
		if (!lable.IsNullOrEmpty ()) {
			ib.label = container.Find (NameFormatter.GetChildName (lable)).GetComponent<UILabel> ();
		}
		if (ib.checkColor == null) {
			ib.checkColor = new UIlabelColor ();
		}
		// The checked colors come from wordColor and outlineColor, each converted with ToColor4.
		UIlabelColor color = new UIlabelColor ();
		color.wordColor = wordColor.ToColor4 ();
		color.outLineColor = outlineColor.ToColor4 ();
		ib.checkColor = color;
		if (transinfo != null) {
			tran.localPosition = new Vector3 (transinfo.pos.x, transinfo.pos.y, transinfo.pos.z);
			tran.localRotation = Quaternion.Euler (new Vector3 (transinfo.rot.x, transinfo.rot.y, transinfo.rot.z));
			tran.localScale = new Vector3 (transinfo.scale.x, transinfo.scale.y, transinfo.scale.z);
		}
	}
	
	/// <summary>
	/// path, wordColor and outlineColor are required. lable and the transform group are optional.
	/// </summary>
	protected override void _SetValue (Dictionary<string, string> attributes)
	{
		path = attributes ["path"];
		if (attributes.ContainsKey ("lable")) {
			lable = attributes ["lable"];
		}
		wordColor = uint.Parse (attributes ["wordColor"]);
		outlineColor = uint.Parse (attributes ["outlineColor"]);
		if (attributes.ContainsKey ("posx")) {
			transinfo = new TransInfo ();
			float posx = float.Parse (attributes ["posx"]);
			float posy = float.Parse (attributes ["posy"]);
			float posz = float.Parse (attributes ["posz"]);
			float rotx = float.Parse (attributes ["rotx"]);
			float roty = float.Parse (attributes ["roty"]);
			float rotz = float.Parse (attributes ["rotz"]);
			float scalex = float.Parse (attributes ["scalex"]);
			float scaley = float.Parse (attributes ["scaley"]);
			float scalez = float.Parse (attributes ["scalez"]);
			transinfo.pos = new VECTOR3 (posx, posy, posz);
			transinfo.rot = new VECTOR3 (rotx, roty, rotz);
			transinfo.scale = new VECTOR3 (scalex, scaley, scalez);
		}
	}
}

//输入框信息
[System.Serializable]
public class UIInputInfo :ElementInfo
{
	/// <summary>
	/// label and eventReciever are child paths under the level root. type holds the integer from
	/// the "keyboardType" key.
	/// </summary>
	public string label = string.Empty;
	public int maxChars = 0;
	/// <summary>
	/// caratChar starts as "|" but is always overwritten from the required "caratChar" attribute,
	/// which may be any length.
	/// </summary>
	public string caratChar = "|";
	public int type = 0;
	public bool isPassword = false;
	public uint activeColor = 0;
	public string eventReciever = string.Empty;
	public string functionName = string.Empty;
	
	public UIInputInfo ()
	{
	}
	
	public override void Set (string levelName)
	{
		Transform container = _FindRoot (levelName);
		if (null == container) {
			Debug.Log (levelName + " root cant be found.");
			return;
		}
		Transform tran = container.Find (NameFormatter.GetChildName (path));
		// Unlike the other classes, a missing target makes this method return without logging.
		if (null == tran) {
			return;
		}
		GameObject target = tran.gameObject;
		UIInput ib = target.AddComponent<UIInput> ();
		if (!label.IsNullOrEmpty ()) {
			ib.label = container.Find (NameFormatter.GetChildName (label)).GetComponent<UILabel> ();
		}
		ib.maxChars = maxChars;
		ib.caratChar = caratChar;
		// The integer is cast to UIInput.ccc without a range check, and C# allows an enum variable
		// to hold a value that matches no member.
		ib.type = (UIInput.ccc)type;
		ib.isPassword = isPassword;
		ib.activeColor = activeColor.ToColor4 ();
		// The receiver is resolved only when a path was saved. Otherwise eventReceiver keeps the
		// component's value, while functionName is still copied.
		if (!eventReciever.IsNullOrEmpty ()) {
			ib.eventReceiver = container.Find (NameFormatter.GetChildName (eventReciever)).gameObject;
		}
		ib.functionName = functionName;
		if (transinfo != null) {
			tran.localPosition = new Vector3 (transinfo.pos.x, transinfo.pos.y, transinfo.pos.z);
			tran.localRotation = Quaternion.Euler (new Vector3 (transinfo.rot.x, transinfo.rot.y, transinfo.rot.z));
			tran.localScale = new Vector3 (transinfo.scale.x, transinfo.scale.y, transinfo.scale.z);
		}
	}
	
	/// <summary>
	/// Every key except the transform group is required. The receiver key is spelled
	/// "eventReciever", matching the field.
	/// </summary>
	protected override void _SetValue (Dictionary<string, string> attributes)
	{
		path = attributes ["path"];
		maxChars = int.Parse (attributes ["maxChars"]);
		caratChar = attributes ["caratChar"];
		type = int.Parse (attributes ["keyboardType"]);
		// isPassword goes through int.Parse, so "1" gives true, "0" gives false, and "true" throws
		// FormatException.
		isPassword = int.Parse (attributes ["isPassword"]) == 1;
		activeColor = uint.Parse (attributes ["activeColor"]);
		functionName = attributes ["functionName"];
		eventReciever = attributes ["eventReciever"];
		label = attributes ["label"];
		if (attributes.ContainsKey ("posx")) {
			transinfo = new TransInfo ();
			float posx = float.Parse (attributes ["posx"]);
			float posy = float.Parse (attributes ["posy"]);
			float posz = float.Parse (attributes ["posz"]);
			float rotx = float.Parse (attributes ["rotx"]);
			float roty = float.Parse (attributes ["roty"]);
			float rotz = float.Parse (attributes ["rotz"]);
			float scalex = float.Parse (attributes ["scalex"]);
			float scaley = float.Parse (attributes ["scaley"]);
			float scalez = float.Parse (attributes ["scalez"]);
			transinfo.pos = new VECTOR3 (posx, posy, posz);
			transinfo.rot = new VECTOR3 (rotx, roty, rotz);
			transinfo.scale = new VECTOR3 (scalex, scaley, scalez);
		}
	}
}

[System.Serializable]
public class UITextListInfo :ElementInfo
{
	/// <summary>
	/// These fields have no initializers, so textLabel stays null and the numbers stay zero until
	/// matching keys are loaded.
	/// </summary>
	public UITextList.jjj style;
	public bool supportScrollWheel;
	public string textLabel;
	public float maxWidth;
	public float maxHeight;
	public int maxEntries;
	
	public UITextListInfo ()
	{
	}
	
	public override void Set (string levelName)
	{
		Transform container = _FindRoot (levelName);
		if (null == container) {
			Debug.Log (levelName + " root cant be found.");
			return;
		}
		Transform tran = container.Find (NameFormatter.GetChildName (path));
		if (null == tran) {
			Debug.Log ("UITextListInfo: " + path + " not found");
			return;
		}
		GameObject target = tran.gameObject;
		UITextList ib = target.AddComponent<UITextList> ();
		ib.style = style;
		ib.supportScrollWheel = supportScrollWheel;
		ib.maxWidth = maxWidth;
		ib.maxHeight = maxHeight;
		ib.maxEntries = maxEntries;
		// The text label path is always looked up, whether or not a "textLabel" key was loaded.
		ib.textLabel = container.Find (NameFormatter.GetChildName (textLabel)).GetComponent<UILabel> ();
		if (transinfo != null) {
			tran.localPosition = new Vector3 (transinfo.pos.x, transinfo.pos.y, transinfo.pos.z);
			tran.localRotation = Quaternion.Euler (new Vector3 (transinfo.rot.x, transinfo.rot.y, transinfo.rot.z));
			tran.localScale = new Vector3 (transinfo.scale.x, transinfo.scale.y, transinfo.scale.z);
		}
	}
	
	/// <summary>
	/// Only path is required, and no transform group is read. An absent key leaves the field
	/// unchanged. bool.Parse accepts "True" or "false" in any letter case but throws on "1", unlike
	/// the "1" flags in the other classes.
	/// </summary>
	protected override void _SetValue (Dictionary<string, string> attributes)
	{
		path = attributes ["path"];
		if (attributes.ContainsKey ("style")) {
			style = (UITextList.jjj)Enum.Parse (typeof(UITextList.jjj), attributes ["style"]);
		}
		if (attributes.ContainsKey ("supportScrollWheel")) {
			supportScrollWheel = bool.Parse (attributes ["supportScrollWheel"]);
		}
		if (attributes.ContainsKey ("maxWidth")) {
			maxWidth = float.Parse (attributes ["maxWidth"]);
		}
		if (attributes.ContainsKey ("maxHeight")) {
			maxHeight = float.Parse (attributes ["maxHeight"]);
		}
		if (attributes.ContainsKey ("maxEntries")) {
			maxEntries = int.Parse (attributes ["maxEntries"]);
		}
		if (attributes.ContainsKey ("textLabel")) {
			textLabel = attributes ["textLabel"];
		}
	}
}

//图文混排
[System.Serializable]
public class UIRichTextInfo :ElementInfo
{
	/// <summary>
	/// SpriteTemplate and LabelTemplate are child paths to template GameObjects. LinkColor is a
	/// packed color converted with ToColor4.
	/// </summary>
	public string SpriteTemplate;
	public string LabelTemplate;
	public uint LinkColor = 0;
	public float Width;
	public float Height;
	public float LineHeight;
	public bool supportScrollWheel;
	public bool Multiline;
	public string fonttitle = string.Empty;
	
	public UIRichTextInfo ()
	{
	}
	
	public override void Set (string levelName)
	{
		Transform container = _FindRoot (levelName);
		if (null == container) {
			Debug.Log (levelName + " root cant be found.");
			return;
		}
		Transform tran = container.Find (NameFormatter.GetChildName (path));
		if (null == tran) {
			Debug.Log ("UIRichTextInfo: " + path + " not found");
			return;
		}
		GameObject target = tran.gameObject;
		UIRichText ib = target.AddComponent<UIRichText> ();
		// The test is made on the formatted name, so a saved path that formats to an empty name
		// skips the sprite template lookup.
		string txt = NameFormatter.GetChildName (SpriteTemplate);
		if (!txt.IsNullOrEmpty ()) {
			ib.SpriteTemplate = container.Find (NameFormatter.GetChildName (SpriteTemplate)).gameObject;
		}
		// The label template is looked up whether or not a "LabelTemplate" key was loaded.
		ib.LabelTemplate = container.Find (NameFormatter.GetChildName (LabelTemplate)).gameObject;
		ib.LinkColor = LinkColor.ToColor4 ();
		ib.Width = Width;
		ib.Height = Height;
		ib.LineHeight = LineHeight;
		ib.supportScrollWheel = supportScrollWheel;
		ib.Multiline = Multiline;
		if (transinfo != null) {
			tran.localPosition = new Vector3 (transinfo.pos.x, transinfo.pos.y, transinfo.pos.z);
			tran.localRotation = Quaternion.Euler (new Vector3 (transinfo.rot.x, transinfo.rot.y, transinfo.rot.z));
			tran.localScale = new Vector3 (transinfo.scale.x, transinfo.scale.y, transinfo.scale.z);
		}
	}
	
	/// <summary>
	/// Only path is required, and no transform group is read. Boolean keys use bool.Parse, so they
	/// take "True" or "False" rather than "1".
	/// </summary>
	protected override void _SetValue (Dictionary<string, string> attributes)
	{
		path = attributes ["path"];
		if (attributes.ContainsKey ("SpriteTemplate")) {
			SpriteTemplate = attributes ["SpriteTemplate"];
		}
		if (attributes.ContainsKey ("LabelTemplate")) {
			LabelTemplate = attributes ["LabelTemplate"];
		}
		if (attributes.ContainsKey ("LinkColor")) {
			LinkColor = uint.Parse (attributes ["LinkColor"]);
		}
		if (attributes.ContainsKey ("Width")) {
			Width = float.Parse (attributes ["Width"]);
		}
		if (attributes.ContainsKey ("Height")) {
			Height = float.Parse (attributes ["Height"]);
		}
		if (attributes.ContainsKey ("LineHeight")) {
			LineHeight = float.Parse (attributes ["LineHeight"]);
		}
		if (attributes.ContainsKey ("supportScrollWheel")) {
			supportScrollWheel = bool.Parse (attributes ["supportScrollWheel"]);
		}
		if (attributes.ContainsKey ("Multiline")) {
			Multiline = bool.Parse (attributes ["Multiline"]);
		}
		if (attributes.ContainsKey ("fonttitle")) {
			fonttitle = attributes ["fonttitle"];
		}
	}
}
