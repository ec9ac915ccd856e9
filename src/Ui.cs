/*
 * Defines the element records that describe UI widgets, and the reader that builds them from a
 * binary stream. UIInfo.Load reads one level's record as length-prefixed strings: the name, the
 * root name, then for each element a type string followed by key/value pairs ending in a marker,
 * until a root end marker. ElementInfo.Create maps the type string to a subclass, which parses its
 * attribute dictionary in _SetValue. Later, Set locates the target object under the level's root
 * and adds and configures the matching UI component. Roots are resolved once per level and shared
 * through UIRootObjectMananger.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection.Emit;
using UnityEngine;
using System.IO;
using System.Reflection;
using App.Layout;

[Serializable]
public class UIInfo
{
    public UIInfo()
    { }
    public string name;
    public string rootName;
    public ElementInfo[] elements;

    /// <summary>
    /// Sample sequence: "login", "", "UISprite", "path", "Root/Bg", more pairs, "EndElementInfo",
    /// "EndRootInfo" yields one element. A repeated key makes Dictionary.Add throw, and a stream
    /// that ends before the markers makes BinaryReader throw. Only an empty type produces no
    /// element and an error log; unknown types become plain ElementInfo.
    /// </summary>
    public void Load(BinaryReader br)
    {
        name = br.ReadString();
        rootName = br.ReadString();
        string str = br.ReadString();
        List<ElementInfo> infolist = new List<ElementInfo>();
        while (str != "EndRootInfo")
        {
            // The string read before the attribute loop is the element type; the next one is
            // either the first key or the end marker.
            string type = str;
            str = br.ReadString();
            Dictionary<string, string> attrib = new Dictionary<string, string>();
            while (str != "EndElementInfo")
            {
                attrib.Add(str, br.ReadString());
                str = br.ReadString();
            }
            ElementInfo ei = ElementInfo.Create(type, attrib);
            if (ei != null)
                infolist.Add(ei);
            else
                Debug.LogError("Element " + type + " cannot be created!");
            // Reads the next element's type or the root end marker.
            str = br.ReadString();
        }
        elements = infolist.ToArray();
    }
}

/// <summary>
/// Optional local position, rotation as Euler angles in degrees, and scale; Set applies them only
/// when an element record included them.
/// </summary>
[Serializable]
public class TransInfo
{
    public Metadata.VECTOR3 pos;
    public Metadata.VECTOR3 rot;
    public Metadata.VECTOR3 scale;
    public TransInfo()
    { }
}

[Serializable]
public class ElementInfo
{
    public ElementInfo()
    {
    }
    /// <summary>
    /// Scene path of the target object. Set passes it to NameFormatter.GetChildName and searches
    /// for the result under the level root.
    /// </summary>
    public string path;
    public TransInfo transinfo;

    private static Dictionary<string, ElementInfo> _mClassConstructor;
    private static System.Reflection.Assembly _assembly;

    /// <summary>
    /// Runs once before ElementInfo is first used; each key is added exactly once, so Add cannot
    /// throw on a duplicate.
    /// </summary>
    static ElementInfo()
    {
        _mClassConstructor = new Dictionary<string, ElementInfo>();
        _mClassConstructor.Add("UIFilledSprite", new SpriteInfo());
        _mClassConstructor.Add("UISlicedSprite", new SpriteInfo());
        _mClassConstructor.Add("UISprite", new SpriteInfo());
        _mClassConstructor.Add("UIImageButton", new ImageButtonInfo());
        _mClassConstructor.Add("UICheckBox", new CheckBoxInfo());
        _mClassConstructor.Add("UILable", new LableInfo());
        _mClassConstructor.Add("TextureFont", new TextureFontInfo());
        _mClassConstructor.Add("UIPopupList", new PopupListInfo());
        _mClassConstructor.Add("UIImageButtonLable", new ImageButtonLableInfo());
        _mClassConstructor.Add("UICheckboxLabel", new CheckBoxLableInfo());
        _mClassConstructor.Add("UIInput", new UIInputInfo());
        _mClassConstructor.Add("UITextList", new UITextListInfo());
        _mClassConstructor.Add("UIRichText", new UIRichTextInfo());
    }

    /// <summary>
    /// Several type names share SpriteInfo. An unknown name falls back to a plain ElementInfo whose
    /// Set does nothing, so it loads without error but has no effect.
    /// </summary>
    public static ElementInfo Create(string type)
    {
        switch (type)
        {
            case "UIFilledSprite":
                return new SpriteInfo();
            case "UISlicedSprite":
                return new SpriteInfo();
            case "UISprite":
                return new SpriteInfo();
            case "UIImageButton":
                return new ImageButtonInfo();
            case "UICheckBox":
                return new CheckBoxInfo();
            case "UILable":
                return new LableInfo();
            case "TextureFont":
                return new TextureFontInfo();
            case "UIPopupList":
                return new PopupListInfo();
            case "UIImageButtonLable":
                return new ImageButtonLableInfo();
            case "UICheckboxLabel":
                return new CheckBoxLableInfo();
            case "UIInput":
                return new UIInputInfo();
            case "UITextList":
                return new UITextListInfo();
            case "UIRichText":
                return new UIRichTextInfo();
            default:
                return new ElementInfo();
        }
    }

    public virtual void Set(string levelName)
    { }

    /// <summary>
    /// Returns null only for a null or empty type. Otherwise the new instance parses its
    /// attributes, and a missing key or malformed number throws out through UIInfo.Load.
    /// </summary>
    public static ElementInfo Create(string type, Dictionary<string, string> attributes)
    {
        if (type.IsNullOrEmpty()) return null;

        ElementInfo obj = Create(type);
        if (obj != null)
        {
            ElementInfo ei = obj;
            ei._SetValue(attributes);
            return ei;
        }
        return null;
    }

    //设置组件值
    protected virtual void _SetValue(Dictionary<string, string> attributes)
    {
    }

    /// <summary>
    /// Returns the level's registered root if there is one. Otherwise it looks up this element's
    /// parent path and registers that object for the level, so later elements reuse it. Returns
    /// null when neither is found.
    /// </summary>
    protected UnityEngine.Transform _FindRoot(string levelName)
    {
        if (UIRootObjectMananger.ContainsKey(levelName))
        {
            return UIRootObjectMananger.GetRoot(levelName).transform;
        }

        string uiPath = NameFormatter.GetUiParentPath(path);
        GameObject objroot = GameObject.Find(uiPath);
        if (null != objroot)
        {
            UIRootObjectMananger.Add(levelName, objroot);
        }

        return null != objroot ? objroot.transform : null;
    }
}

[Serializable]
public class SpriteInfo : ElementInfo
{
    public SpriteInfo()
    {
    }

    public string atlas;
    public string spriteName;
    public int depth;
    public UIWidget.Pivot pivot;
    public uint color;
    public UISprite.Type type;
    public float fillMount;
    public bool invert;
    public bool fillCenter;
    public UISprite.FillDirection direction;

    /// <summary>
    /// Every listed key is required. fillCenter and invert are true only when they parse to 1. The
    /// transform keys are optional as a group, but if posx is present all nine must be. float.Parse
    /// uses the current culture's number format.
    /// </summary>
    protected override void _SetValue(Dictionary<string, string> attributes)
    {
        path = attributes["path"];
        atlas = attributes["atlas"];
        spriteName = attributes["sprite"];
        depth = int.Parse(attributes["depth"]);
        pivot = (UIWidget.Pivot)System.Enum.Parse(typeof(UIWidget.Pivot), attributes["pivot"]);
        // Colour is packed into a uint here and converted with ToColor4 in Set.
        color = uint.Parse(attributes["color"]);
        type = (UISprite.Type)System.Enum.Parse(typeof(UISprite.Type), attributes["type"]);
        fillCenter = int.Parse(attributes["fillCenter"]) == 1 ? true : false;
        fillMount = float.Parse(attributes["fillMount"]);
        direction = (UISprite.FillDirection)System.Enum.Parse(typeof(UISprite.FillDirection), attributes["fillDir"]);
        invert = int.Parse(attributes["invert"]) == 1 ? true : false;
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
            transinfo.pos = new Metadata.VECTOR3(posx, posy, posz);
            transinfo.rot = new Metadata.VECTOR3(rotx, roty, rotz);
            transinfo.scale = new Metadata.VECTOR3(scalex, scaley, scalez);
        }
    }

    /// <summary>
    /// Logs and returns if the root or the named child is missing. Otherwise it adds a UISprite to
    /// the child, copies every parsed field to it, and applies the stored transform if the record
    /// had one.
    /// </summary>
    public override void Set(string levelName)
    {
        var _ob = _FindRoot(levelName);
        if (null == _ob)
        {
            Debug.Log(levelName + " root cant be found.");
            return;
        }

        string _name = NameFormatter.GetChildName(path);

        Transform uiGo = _ob.Find(_name);

        if (null == uiGo)
        {
            Debug.Log("SpriteInfo: " + path + " not found");
            return;
        }

        GameObject go = uiGo.gameObject;

        UISprite comp = go.AddComponent<UISprite>();
        comp.atlas = AtlasCache.GetAtlas(atlas);
        comp.spriteName = spriteName;
        comp.depth = depth;
        comp.pivot = pivot;
        comp.color = color.ToColor4();
        comp.type = type;
        comp.fillAmount = fillMount;
        comp.invert = invert;
        comp.fillCenter = fillCenter;
        comp.fillDirection = direction;

        if (transinfo != null)
        {
            // Applied after the component fields so the record's values replace whatever transform
            // the scene object had.
            uiGo.localPosition = new Vector3(transinfo.pos.x, transinfo.pos.y, transinfo.pos.z);
            uiGo.localRotation = Quaternion.Euler(new Vector3(transinfo.rot.x, transinfo.rot.y, transinfo.rot.z));
            uiGo.localScale = new Vector3(transinfo.scale.x, transinfo.scale.y, transinfo.scale.z);
        }

    }
}

[Serializable]
public class FilledSpriteInfo : SpriteInfo
{
    public FilledSpriteInfo()
    { }
    public UISprite.FillDirection _direction;
    public float _fillMount;
    public bool _invert;

    protected override void _SetValue(Dictionary<string, string> attributes)
    {
        path = attributes["path"];
        atlas = attributes["atlas"];
        spriteName = attributes["sprite"];
        depth = int.Parse(attributes["depth"]);
        pivot = (UIWidget.Pivot)System.Enum.Parse(typeof(UIWidget.Pivot), attributes["pivot"]);
        color = uint.Parse(attributes["color"]);
        // invert is true only for the exact string "1", so "01" counts as false here, while
        // SpriteInfo's integer parse would read it as true.
        direction = (UISprite.FillDirection)System.Enum.Parse(typeof(UISprite.FillDirection), attributes["fillDir"]);
        fillMount = float.Parse(attributes["fillMount"]);
        invert = "1" == attributes["invert"] ? true : false;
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
            transinfo.pos = new Metadata.VECTOR3(posx, posy, posz);
            transinfo.rot = new Metadata.VECTOR3(rotx, roty, rotz);
            transinfo.scale = new Metadata.VECTOR3(scalex, scaley, scalez);
        }
    }
    /// <summary>
    /// When the parent has a UISlider, the slider is initialised and the sprite is scaled to the
    /// slider's full size. A stored transform applied afterwards overrides that scale.
    /// </summary>
    public override void Set(string levelName)
    {
        var _ob = _FindRoot(levelName);
        if (null == _ob)
        {
            Debug.Log(levelName + " root cant be found.");
            return;
        }

        string _name = NameFormatter.GetChildName(path);

        Transform uiGo = _ob.Find(_name);

        if (null == uiGo)
        {
            Debug.Log("FilledSpriteInfo: " + path + " not found");
            return;
        }

        GameObject go = uiGo.gameObject;
        UIFilledSprite comp = go.AddComponent<UIFilledSprite>();

        if (null != go.transform.parent)
        {
            UISlider slider = go.transform.parent.GetComponent<UISlider>();
            if (null != slider)
            {
                slider.Init();
                comp.transform.SetLocalScaleX(slider.fullSize.x);
                comp.transform.SetLocalScaleY(slider.fullSize.y);
            }

        }

        comp.atlas = AtlasCache.GetAtlas(atlas);
        comp.spriteName = spriteName;
        comp.depth = depth;
        comp.pivot = pivot;
        comp.color = color.ToColor4();
        comp.fillAmount = _fillMount;
        comp.invert = _invert;
        comp.fillDirection = _direction;

        if (transinfo != null)
        {
            uiGo.localPosition = new Vector3(transinfo.pos.x, transinfo.pos.y, transinfo.pos.z);
            uiGo.localRotation = Quaternion.Euler(new Vector3(transinfo.rot.x, transinfo.rot.y, transinfo.rot.z));
            uiGo.localScale = new Vector3(transinfo.scale.x, transinfo.scale.y, transinfo.scale.z);
        }

    }
}

[Serializable]
public class SlicedSpriteInfo : SpriteInfo
{
    public SlicedSpriteInfo()
    { }
    public bool _fillCenter;
    public bool isTiled;

    protected override void _SetValue(Dictionary<string, string> attributes)
    {
        path = attributes["path"];
        atlas = attributes["atlas"];
        spriteName = attributes["sprite"];
        depth = int.Parse(attributes["depth"]);
        pivot = (UIWidget.Pivot)System.Enum.Parse(typeof(UIWidget.Pivot), attributes["pivot"]);
        color = uint.Parse(attributes["color"]);
        // fillCenter is true only for the exact string "1".
        fillCenter = "1" == attributes["fillCenter"] ? true : false;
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
            transinfo.pos = new Metadata.VECTOR3(posx, posy, posz);
            transinfo.rot = new Metadata.VECTOR3(rotx, roty, rotz);
            transinfo.scale = new Metadata.VECTOR3(scalex, scaley, scalez);
        }
        // is_tiled is optional and parsed with bool.Parse, which accepts "True" or "false" in any
        // case and throws on other text. A missing key means not tiled.
        if (attributes.ContainsKey("is_tiled") && bool.Parse(attributes["is_tiled"]))
        {
            isTiled = true;
        }
        else
        {
            isTiled = false;
        }
    }

    /// <summary>
    /// Adds a UITiledSprite for tiled records and a UISlicedSprite otherwise. Both are held in one
    /// UISlicedSprite variable, so the shared settings below apply to either. Logs and returns if
    /// the root or child is missing.
    /// </summary>
    public override void Set(string levelName)
    {
        var _ob = _FindRoot(levelName);
        if (null == _ob)
        {
            Debug.Log(levelName + " root cant be found.");
            return;
        }

        string _name = NameFormatter.GetChildName(path);

        Transform uiGo = _ob.Find(_name);

        if (null == uiGo)
        {
            Debug.Log("SlicedSpriteInfo: " + path + " not found");

            return;
        }

        GameObject go = uiGo.gameObject;
        UISlicedSprite comp = null;
        if (!isTiled)
        {
            comp = go.AddComponent<UISlicedSprite>();
        }
        else
        {
            comp = go.AddComponent<UITiledSprite>();
        }

        comp.atlas = AtlasCache.GetAtlas(atlas);
        comp.spriteName = spriteName;
        comp.depth = depth;
        comp.pivot = pivot;
        comp.color = color.ToColor4();
        comp.fillCenter = _fillCenter;

        if (transinfo != null)
        {
            uiGo.localPosition = new Vector3(transinfo.pos.x, transinfo.pos.y, transinfo.pos.z);
            uiGo.localRotation = Quaternion.Euler(new Vector3(transinfo.rot.x, transinfo.rot.y, transinfo.rot.z));
            uiGo.localScale = new Vector3(transinfo.scale.x, transinfo.scale.y, transinfo.scale.z);
        }
    }

}
