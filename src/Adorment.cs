/*
 * Loads one adornment item from asset bundles and builds it onto an avatar. The constructor reads
 * the template for the id. StartDownload then requests the main bundle and, when an attach file is
 * set, a second bundle. PostLoad and PostAttachLoad keep the loaded objects and raise the done
 * flags that IsDone and Progress report. Generate instantiates either a skinned renderer bound to
 * the avatar's bones or a plain mesh, hangs the attach object under it and, for AI items, adds an
 * MBAIObject placed above the avatar. Clone shares the loaded assets so a copy can be built
 * without downloading again.
 */
using Metadata;
using UnityEngine;
using System.IO;
using System.Collections.Generic;
using Gameplay;

internal class Adorment : ItemDisplay
{
	/// <summary>
	/// Holds the StringHolder from the bundle's bonenames asset; its names give, in order, the
	/// avatar bone for each slot of the skinned renderer.
	/// </summary>
	protected Object _boneName;
	/// <summary>
	/// Prefab from the bundle's rendererobject asset for skinned items; Generate instantiates it
	/// once and keeps the copy in Model.
	/// </summary>
	protected Object _renderobject;
	protected string _fileName = string.Empty;
	protected string _dir = string.Empty;
	protected bool _hasAI;
	protected string _aiBoneName;
	protected MBAIObject _ai;
	//for mesh only type.
	protected Object _model;
	/// <summary>
	/// Set only by PostLoad or Clone; together with _attachIsDone it decides IsDone and whether
	/// StartDownload requests a bundle.
	/// </summary>
	protected bool _modelIsDone;
	protected GameObject _attach;
	protected bool _attachIsDone;

	public Adorment(int id)
	{
		// With no AdormentTemplate for the id the constructor returns here, leaving the paths
		// empty and both done flags false.
		AdormentTemplate adorTemplate = Template.GetValue(id) as AdormentTemplate;

		if (null == adorTemplate)
		{
			return;
		}

		this.AdorTemplate = adorTemplate;
		this.ID = id;
		this.Pos = adorTemplate.equip_location;

		// Only the lowest bit counts: a value of 3 gives 3 & 1 = 1, a mesh-only item, while 2
		// gives 0, a skinned item.
		this.IsOnlyMesh = (1 == (adorTemplate.is_only_mesh & 0x01));

		_fileName = adorTemplate.fileName;
		// Any gender other than Male takes the girl path.
		if (Gender.Male == adorTemplate.gender)
		{
			_dir = adorTemplate.boy_model_path;
		}
		else
		{
			_dir = adorTemplate.girl_model_path;
		}

		_hasAI = adorTemplate.hasAI;
		_aiBoneName = adorTemplate.bone_name;

		if (!ExtendedString.IsNullOrEmpty(adorTemplate.attach_file))
		{
			AttachFile = adorTemplate.attach_file;
		}

		if (IsOnlyMesh)
		{
			DefaultItemDisplayRotation = Quaternion.Euler(0.0f, 180.0f, 0.0f);
		}

		_model = null;
		_modelIsDone = false;
		_attach = null;
		_attachIsDone = false;
	}

	public override void Generate(AvatarBuilder character, WorldType world)
	{
		if(null == character || null == character.ModelRoot())
		{
			return;
		}

		if (IsOnlyMesh)
		{
			Generate(character.ModelRoot());
		}
		else
		{
			Generate(character.ModelRoot(), character.BoneMap());
		}

		// The attach object becomes a child of the built model, and each bone linker under it gets
		// the avatar root as debugPlayer.
		if (null != _attach && _attachIsDone)
		{
			GameObject attach = _attach;

			attach.transform.parent = this.Model.transform;

			foreach (tp_BoneLinker bonelinker in attach.GetComponentsInChildren<tp_BoneLinker>())
			{
				bonelinker.debugPlayer = character.ModelRoot();
			}
		}

		if(this._hasAI)
		{
			// The loop leaves current_transform on the model's last direct child, or on the model
			// itself when it has none; that transform's world yaw seeds LastDirection.
			Transform current_transform = Model.transform;
			foreach (Transform t in Model.transform)
			{
				current_transform = t;
			}
			_ai = Model.AddComponent<MBAIObject>();
			_ai.LastDirection = current_transform.eulerAngles.y;
			_ai.Offset = new Vector3(0.0f, 1.0f, 0.0f);
			// The model is placed one unit above the avatar root, the Offset height just set, and
			// that spot becomes the starting LastPosition.
			Model.transform.position = character.ModelRoot().transform.position + _ai.Offset.y * Vector3.up;
			_ai.LastPosition = Model.transform.position;
			_ai.TargetPlayer = character.ModelRoot().transform;
			// LinkedBone is the first avatar bone whose name equals the template's bone_name; with
			// no match it stays unassigned.
			foreach (Transform bone in character.BoneMap().Values)
			{
				if(_aiBoneName == bone.name)
				{
					_ai.LinkedBone = bone;
					break;
				}
			}		
		}
	}

	public void SetAIObjectPosition(UnityEngine.Vector3 pos)
	{
		if(null == this.Model || !_hasAI || null == _ai)
		{
			return;
		}

		// Uses the same one-unit lift as Generate and refreshes LastPosition; before Generate has
		// added the AI component the method does nothing.
		Model.transform.position = pos + Vector3.up;
		_ai.LastPosition = Model.transform.position;
	}

	public override void RotateAroundYAxis(float y)
	{
		// Mesh-only items turn each direct child about its own local Y and leave the root
		// untouched; skinned items turn the root.
		if (IsOnlyMesh)
		{
			foreach (Transform transform in Model.transform)
			{
				Vector3 euler = transform.localEulerAngles;
				transform.localRotation = Quaternion.Euler(euler.x, euler.y + y, euler.z);
			}
		}
		else
		{
			Vector3 lastEuler = Model.transform.localEulerAngles;
			Model.transform.localEulerAngles = new Vector3(lastEuler.x, (lastEuler.y + y), lastEuler.z);
		}
	}

	public override void SetRotation(Quaternion rotation)
	{
		if (IsOnlyMesh)
		{
			foreach (Transform transform in Model.transform)
			{
				transform.localRotation = rotation;
			}
		}
		else
		{
			Model.transform.localRotation = rotation;
		}
	}

	private void Generate(GameObject player, Dictionary<string, Transform> bones)
	{
		// An existing Model is reused, so only after DestroyObject is a new instance made from the
		// prefab.
		if (null == Model)
		{
			Model = GameObject.Instantiate(_renderobject) as GameObject; 
		}

		SkinnedMeshRenderer skin = Model.GetComponent<SkinnedMeshRenderer>();
		// Slots follow the order of the loaded names; each name must be a key in bones and the
		// names must not outnumber the renderer's bones, or the indexers throw.
		Transform[] bs = new Transform[skin.bones.Length];
		int i = 0;
		foreach (string s in (_boneName as StringHolder).content)
		{
			bs[i] = bones[s];
			i++;
		}
		skin.updateWhenOffscreen = true;
		skin.bones = bs;
		// AI items are not parented to the avatar; Generate places them itself.
		if(!_hasAI)
		{
			Model.transform.parent = player.transform;
		}
	}
	
	private void Generate(GameObject player)
	{
		if(null == _model)
		{
			Debug.LogError(" model is not loaded, only mesh type, id is" + this.ID.ToString());
		}
        if (null == Model)
		{
            Model = GameObject.Instantiate(_model) as GameObject;
		}
		
		if(!_hasAI)
		{
			// Assigning a parent keeps the world pose and rewrites local values, so the prefab's
			// local position, scale and rotation are saved first and restored after.
			Vector3 pos = Model.transform.localPosition;
			Vector3 scale = Model.transform.localScale;

            Quaternion rotate = Model.transform.localRotation;
            Model.transform.parent = player.transform;
			Model.transform.localPosition = pos;
			Model.transform.localScale = scale;
            Model.transform.localRotation = rotate;
			foreach (tp_BoneLinker bonelinker in Model.GetComponentsInChildren<tp_BoneLinker>())
			{
				bonelinker.debugPlayer = player;
			}
		}
	}

	public override void DestroyObject()
	{
        base.DestroyObject();
		// Nulling Model lets a later Generate instantiate a fresh copy.
		if(null != Model)
		{
			Object.DestroyImmediate(Model);
			Model = null;
		}
	}

	public override void CancelDownload()
	{
		if (null != this.WebResource)
		{
			// Only requests still running or ended with an error are flagged; one that finished
			// cleanly is left alone.
			if (!this.WebResource.isDone || !this.WebResource.noerror)
			{
				this.WebResource.isCancelDownload = true;
			}
		}
		if (null != this.AttachWebItem)
		{
			if (!this.AttachWebItem.isDone || !this.AttachWebItem.noerror)
			{
				this.AttachWebItem.isCancelDownload = true;
			}
		}
	}

	public override void StartDownload()
	{
		base.StartDownload();
		// A request is made only when none is pending and the part is not loaded, so repeated
		// calls from IsDone start no duplicates.
		if (null == this.WebResource && !_modelIsDone)
		{
			this.WebResource = Game.TryDownloadAssetBundle(this.Path, PostLoad);
		}
		if (null == AttachWebItem && !ExtendedString.IsNullOrEmpty(AttachFile) && !_attachIsDone)
		{
			AttachWebItem = Game.TryDownloadAssetBundle(AttachFile, PostAttachLoad);
		}
	}

	public override ItemDisplay Clone()
	{
		Adorment adorment = new Adorment(this.ID);
		
		// Loaded assets are shared by reference, so the copy needs no download; the attach object
		// is a scene instance and is instantiated anew for the copy.
		if (_modelIsDone)
		{
			if (!IsOnlyMesh)
			{
				adorment._boneName = _boneName;
				adorment._renderobject = _renderobject;
			}
			else
			{
				adorment._model = _model;
			}
			adorment._modelIsDone = true;
		}

		if (_attachIsDone)
		{
			adorment._attach = GameObject.Instantiate(_attach);
			adorment._attachIsDone = true;
		}

		return adorment;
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
			// With a directory of models and a file name of hat this gives models/hat.unity3d
			// where the separator is a slash.
			return System.IO.Path.Combine(_dir, FileName);
		}
	}

	public WebItem WebResource
	{
		get; private set;
	}

    public bool IsOnlyMesh
    {
		get; private set;
	}

    public override bool IsDone
    {
		get
		{
			// Complete when the model is loaded and either no attach file is set or the attach
			// object is loaded too.
			if (_modelIsDone && ((!ExtendedString.IsNullOrEmpty(AttachFile) && _attachIsDone) || ExtendedString.IsNullOrEmpty(AttachFile)))
			{
				return true;
			}

			// Reading IsDone also restarts loading: when a needed part is neither loaded nor
			// requested and the item is not cancelled, StartDownload runs.
			if ((!_modelIsDone && null == WebResource) || (!_attachIsDone && !ExtendedString.IsNullOrEmpty(AttachFile) && null == AttachWebItem))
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
			// count starts at 1 for the model and grows for an attach file and a texture; model
			// loaded (1) and attach at 0.5, with an attach file and no texture, give (1 + 0.5) / 2
			// = 0.75.
			int count = 1;

			if (null != WebResource)
			{
				progress += WebResource.progress;
			}
			else if (_modelIsDone)
			{
				progress += 1.0f;
			}
			if (null != AttachWebItem)
			{
				progress += AttachWebItem.progress;
			}
			else if (_attachIsDone)
			{
				progress += 1.0f;
			}
			if (null != ModelTexture)
			{
				count++;
				progress += ModelTexture.progress;
			}

			if (!ExtendedString.IsNullOrEmpty(AttachFile))
			{
				count++;
			}

			return progress / count;
		}
	}

    public override void Dispose()
    {
        base.Dispose();

        // Only the attach instance is destroyed; the other fields refer to loaded assets that
        // copies from Clone may share, so they are just cleared.
        if (_boneName != null)
        {
            _boneName = null;
        }
		if (null != _attach)
		{
			GameObject.Destroy(_attach);
			_attach = null;
		}
        if (_renderobject != null)
        {
            _renderobject = null;
        }
        if (_model != null)
        {
            _model = null;
        }
    }
	
    private void PostLoad(WebItem wi)
    {
		if (null == wi)
		{
			return;
		}

		// On an error or missing bundle the request stays in WebResource and the flag stays false,
		// so IsDone does not request it again.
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

		if (!IsOnlyMesh)
		{
			if (null == _boneName)
			{
				// For skinned items each asset is loaded only if not already held.
				_boneName = wi.assetBundle.Load("bonenames", typeof(StringHolder));
			}
			if (null == _renderobject)
			{
				_renderobject = wi.assetBundle.Load("rendererobject", typeof(GameObject));
			}
		}
		else
		{
			_model = wi.assetBundle.mainAsset;
		}

		_modelIsDone = true;
		// Unload(false) frees the bundle but keeps the objects already loaded from it, which the
		// fields still use.
		wi.assetBundle.Unload(false);
		wi.Dispose();
		WebResource = null;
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

		// The attach object is instantiated as soon as it arrives, so it exists in the scene
		// before any Generate parents it.
		_attach = Object.Instantiate(wi.assetBundle.mainAsset) as GameObject;

		_attachIsDone = true;
		wi.assetBundle.Unload(false);
		wi.Dispose();
		AttachWebItem = null;
	}

	public Object BoneName
	{
		get
		{
			return _boneName;
		}
	}

	public Object Renderobject
	{
		get
		{
			return _renderobject;
		}
	}

	public AdormentTemplate AdorTemplate
	{
		get; private set;
	}
}
