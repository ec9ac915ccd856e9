/*
 * Loads one equipment piece from asset bundles and binds it to an avatar as a skinned mesh. The
 * constructor reads the EquipmentTemplate for the id. StartDownload requests the main bundle and
 * an optional attach bundle. Their callbacks keep the bone names, the renderer prefab and an
 * attach instance, and they set the done flags read by IsDone and Progress. Generate builds the
 * renderer through GenerateRenderer, maps its bones by name onto the avatar and parents it under
 * the model root. DestroyObject removes the built object and its materials, and Clone reuses the
 * loaded assets for a new element.
 */
using Metadata;
using UnityEngine;
using System.IO;
using Gameplay;

public class CharacterElement : ItemDisplay
{
    protected static bool _is_texture_set = true;
    private const string ERR_MSG = "Code should never be here.";

    protected LANRAREL.Common.Octets _data;
    /// <summary>
    /// StringHolder from the bundle's bonenames asset; BoneNames reads its content.
    /// </summary>
    private UnityEngine.Object _boneNameRequest;
    /// <summary>
    /// Renderer prefab from the bundle's rendererobject asset, instantiated by GenerateRenderer.
    /// </summary>
    private UnityEngine.Object _renderobjectRequest;
    private bool _modelIsDone;
    private bool _attachIsDone;
    private UnityEngine.GameObject _attach;
    private string _fileName = string.Empty;
    protected string _name = string.Empty;
    private string _dir = string.Empty;

    static CharacterElement()
    {
        FaceIDBoy = -1;
        FaceIDGirl = -1;
    }
    public CharacterElement(int id)
    {
        // The id must resolve to an EquipmentTemplate, as the result is used without a null check.
        EquipTemplate = Template.GetValue(id) as EquipmentTemplate;
        _fileName = EquipTemplate.fileName;
        _name = EquipTemplate.name;
        
        if (Gender.Male == EquipTemplate.gender)
        {
            _dir = EquipTemplate.boy_model_path;
        }
        else
        {
            _dir = EquipTemplate.girl_model_path;
        }
        
        if (!ExtendedString.IsNullOrEmpty(EquipTemplate.attach_file))
        {
            AttachFile = EquipTemplate.attach_file;
        }

        this.Pos = EquipTemplate.equip_location;
        // ID comes from the template's own id field rather than the argument.
        this.ID = EquipTemplate.id;
        _modelIsDone = false;
        _attach = null;
        _attachIsDone = false;
    }

    public override bool Compare(ItemDisplay itemDisplay)
    {
        if (null == itemDisplay)
        {
            return false;
        }

        // Elements count as equal when their IDs match, whatever their type or load state.
        if (ID != itemDisplay.ID)
        {
            return false;
        }

        return true;
    }

    public override void RotateAroundYAxis(float y)
    {
        Vector3 euler = Model.transform.localEulerAngles;
        Model.transform.localEulerAngles = new Vector3(euler.x, (euler.y + y), euler.z);
    }

    public override void SetRotation(Quaternion rotation)
    {
        Model.transform.localRotation = rotation;
    }

    public override void DestroyObject()
    {
        // Without a built renderer this logs and returns before base.DestroyObject runs.
        if (null == CurrentRenderer)
        {
            Debug.Log("Destroy:" + Name + " failed!" + UnityEngine.StackTraceUtility.ExtractStackTrace());
            return;
        }
        base.DestroyObject();
		// Renderer.materials yields per-renderer material instances that are not freed with the
		// object, so each is destroyed here.
		foreach(Material m in CurrentRenderer.materials)
		{
			Object.DestroyImmediate(m);
		}
        Debug.Log("Destroy:" + Name + CurrentRenderer.gameObject.GetInstanceID());
        // The renderer's GameObject is Model itself, since GenerateRenderer takes the renderer
        // from Model; clearing both lets GenerateRenderer build a new instance later.
        UnityEngine.Object.DestroyImmediate(CurrentRenderer.gameObject);
        CurrentRenderer = null;
        Model = null;
    }

    public override void Generate(AvatarBuilder character, WorldType world)
    {
        // The cast assumes the prefab carries a SkinnedMeshRenderer; the bone array is sized from
        // it.
        SkinnedMeshRenderer rend = GenerateRenderer() as SkinnedMeshRenderer;
        Transform[] bones = new Transform[rend.bones.Length];
        int i = 0;
        // Bone names missing from the avatar leave their own slot null, so later bones keep their
        // indices.
        foreach (string boneName in BoneNames)
        {
            // Names past the bone count are dropped: with 3 bones and names Hip, Tail, Spine,
            // Neck, Neck is ignored, and if the avatar lacks Tail the array is Hip, null, Spine.
            if (i >= bones.Length)
            {
                break;
            }
            if(!character.BoneMap().ContainsKey(boneName))
            {
                i++;
                continue;
            }
            bones[i] = character.BoneMap()[boneName];
            i++;
        }
        rend.updateWhenOffscreen = true;
        rend.bones = bones;

        rend.gameObject.transform.parent = character.ModelRoot().transform;

        // The attach object hangs under the renderer's transform, and its bone linkers get the
        // avatar root as debugPlayer.
        if (null != _attach && _attachIsDone)
        {
            _attach.transform.parent = rend.transform;
            foreach (tp_BoneLinker bonelinker in _attach.GetComponentsInChildren<tp_BoneLinker>())
            {
                bonelinker.debugPlayer = character.ModelRoot();
            }
        }
    }

    public override void StartDownload()
    {
        base.StartDownload();
        // A request starts only when none is pending and the part is not loaded, so repeated calls
        // from IsDone make no duplicates.
        if (null == WebItem && !_modelIsDone)
        {
            WebItem = Game.TryDownloadAssetBundle(this.Path, PostLoad);
        }
        if (null == AttachWebItem && !ExtendedString.IsNullOrEmpty(AttachFile) && !_attachIsDone)
        {
            AttachWebItem = Game.TryDownloadAssetBundle(AttachFile, PostAttachLoad);
        }
    }

    public override void Dispose()
    {
        base.Dispose();
        // Only references are cleared, as Clone copies share these assets; the attach object,
        // which each copy owns, is destroyed.
        if (_boneNameRequest != null)
        {
            _boneNameRequest = null;
        }
        if (_renderobjectRequest != null)
        {
            _renderobjectRequest = null;
        }
        if (null != _attach)
        {
            GameObject.Destroy(_attach);
            _attach = null;
        }
    }

    private void PostLoad(WebItem wi)
    {
        if (null == wi)
            return;
        // On an error or missing bundle the callback returns with WebItem still set and the flag
        // false, so IsDone does not request the bundle again.
        if (null != wi.error)
        {
            Debug.LogError("WebItem.error != null, error : " + wi.error);
            return;
        }
        if (null == wi.assetBundle)
        {
            Debug.LogError("WebItem.assetBundle == null, url : " + wi.url);
            return;
        }
        // Each asset is loaded only if not already held, such as one set by Clone.
        if (null == _boneNameRequest)
        {
            _boneNameRequest = wi.assetBundle.Load("bonenames", typeof(StringHolder));
        }
        if (null == _renderobjectRequest)
        {
            _renderobjectRequest = wi.assetBundle.Load("rendererobject", typeof(GameObject));
        }

        _modelIsDone = true;
        // Unload(false) frees the bundle while keeping the objects loaded from it.
        wi.assetBundle.Unload(false);
        wi.Dispose();
        WebItem = null;
    }

    private void PostAttachLoad(WebItem wi)
    {
        if (null == wi)
        {
            return;
        }

        if (null != wi.error)
        {
            Debug.LogError("WebItem.error != null, error : " + wi.error);
            return;
        }

        if (null == wi.assetBundle)
        {
            Debug.LogError("WebItem.assetBundle == null, url : " + wi.url);
            return;
        }

        // Instantiated on arrival, so the attach object exists in the scene before Generate
        // parents it.
        _attach = Object.Instantiate(wi.assetBundle.mainAsset) as GameObject;

        _attachIsDone = true;
        wi.assetBundle.Unload(false);
        wi.Dispose();
        AttachWebItem = null;
    }

    public override void CancelDownload()
    {
        if (null != WebItem)
        {
            // Running requests or ones with an error are flagged; requests that finished cleanly
            // are left.
            if (!WebItem.isDone || null != WebItem.error)
            {
                WebItem.isCancelDownload = true;
            }
        }
        if (null != AttachWebItem)
        {
            if (!AttachWebItem.isDone || !AttachWebItem.noerror)
            {
                AttachWebItem.isCancelDownload = true;
            }
        }
        // Setting IsCancel stops IsDone from calling StartDownload again.
        IsCancel = true;
    }

    public override bool IsDone
    {
        get
        {
            // Complete when the model is loaded and either no attach file is set or the attach
            // object is loaded.
            if (_modelIsDone && ((!ExtendedString.IsNullOrEmpty(AttachFile) && _attachIsDone) || ExtendedString.IsNullOrEmpty(AttachFile)))
            {
                return true;
            }

            // Reading IsDone restarts loading when a needed part is neither loaded nor requested
            // and the element is not cancelled.
            if ((!_modelIsDone && null == WebItem) || 
                (!_attachIsDone && !ExtendedString.IsNullOrEmpty(AttachFile) && null == AttachWebItem))
            {
                if (false == IsCancel)
                {
                    StartDownload();
                }
            }

            if (!_modelIsDone)
            {
                return false;
            }

            if (!ExtendedString.IsNullOrEmpty(AttachFile) && !_attachIsDone)
            {
                return false;
            }

            return false;
        }
    }

    public override float Progress
    {
        get
        {
            float progress = 0.0f;
            // count is 2 only while an attach request is pending: model loaded (1) and attach at
            // 0.4 give (1 + 0.4) / 2 = 0.7; once the attach callback clears AttachWebItem it is 1
            // / 1 = 1.
            int count = 1;

            if (null != WebItem)
            {
                progress += WebItem.progress;
            }
            else if (_modelIsDone)
            {
                progress += 1.0f;
            }
            
            if (null != AttachWebItem)
            {
                count++;
                progress += AttachWebItem.progress;
            }
            
            return progress / count;
        }
    }

    public virtual UnityEngine.Renderer GenerateRenderer()
    {
        // Model is instantiated only once; later calls return the renderer of the existing
        // instance.
        if (null == Model)
        {
            GameObject obj = GameObject.Instantiate(_renderobjectRequest) as GameObject;
            Debug.Log("Create :" + Name + obj.GetInstanceID());
            Model = obj;
        }
        CurrentRenderer = Model.GetComponent<SkinnedMeshRenderer>();
        
        return CurrentRenderer;
    }

    public WebItem WebItem
    {
        get;
        private set;
    }

    public string FileName
    {
        get
        {
            return _fileName + ".unity3d";
        }
    }

    public string Path
    {
        get
        {
            // With a directory of models and a file name of coat this gives models/coat.unity3d
            // where the separator is a slash.
            return System.IO.Path.Combine(_dir, FileName);
        }
    }

    public string Name
    {
        get
        {
            return _name;
        }
    }

    public string[] BoneNames
    {
        get
        {
            // Valid only after PostLoad or Clone has set the bone-name asset; before that the cast
            // gives null and reading content throws.
            StringHolder sh = _boneNameRequest as StringHolder;

            return sh.content;
        }
    }

    public override ItemDisplay Clone()
    {
        CharacterElement element = new CharacterElement(this.ID);
        // Loaded assets are shared by reference; the attach object is instantiated anew so each
        // element owns its own.
        if (_modelIsDone)
        {
            element._boneNameRequest = _boneNameRequest;
            element._renderobjectRequest = _renderobjectRequest;
            element._modelIsDone = true;
        }

        if (_attachIsDone)
        {
            element._attach = GameObject.Instantiate(_attach);
            element._attachIsDone = true;
        }
        return element;
    }

    public override ItemDisplay SimpleClone()
    {
        CharacterElement element = new CharacterElement(this.ID);
        // SimpleClone copies no loaded assets and clears AttachFile, so the copy loads only the
        // main bundle.
        element.AttachFile = string.Empty;
        return element;
    }

    public UnityEngine.Object BoneName
    {
        get
        {
            return _boneNameRequest;
        }
    }

    public UnityEngine.Object Renderobject
    {
        get
        {
            return _renderobjectRequest;
        }
    }

    public Renderer CurrentRenderer
    {
        get;
        private set;
    }

    protected EquipmentTemplate EquipTemplate
    {
        get;
        private set;
    }

    public static int FaceIDBoy
    {
        get;
        set;
    }

    public static int FaceIDGirl
    {
        get;
        set;
    }

    public LANRAREL.Common.Octets Data
    {
        get
        {
            return _data;
        }
        set
        {
            // Stores the result of value.Clone() rather than value itself; a null value throws.
            _data = value.Clone() as LANRAREL.Common.Octets;
        }
    }
}
