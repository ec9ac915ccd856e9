/*
 * Represents a flying adornment item as a loadable, attachable display. The constructor reads its
 * template. StartDownload requests the model bundle, an optional attach bundle, and animation
 * bundles chosen by the current world, and the PostLoad callbacks store the loaded assets. IsDone
 * is polled until every part has arrived, and it also restarts requests that were never issued.
 * Generate then instantiates the model on an avatar in one of two ways: as a plain mesh parented
 * to the avatar root, or as a skinned mesh rebound to the avatar's bones. Optionally it hands the
 * model to an MBAIObject that follows the avatar instead of being parented. Clone shares the
 * already loaded assets with a fresh instance.
 */
using System.Collections.Generic;

using UnityEngine;
using System.IO;
using LANRAREL;


class FlyAdornment : ItemDisplay
{
    /// <summary>
    /// Kept for StartDownload, which reads the fly action ids from it. It stays null when the id
    /// does not resolve to a FlyAdornmentTemplate, and then no action bundles are requested.
    /// </summary>
    private Metadata.FlyAdornmentTemplate flyAdornmentTemp = null;
    public FlyAdornment(int id)
    {
        Metadata.FlyAdornmentTemplate tpl = Metadata.Template.GetValue(id) as Metadata.FlyAdornmentTemplate;
        // Returning here leaves ID at 0, Path built from empty strings and every flag false. The
        // object still exists but carries no template data.
        if (tpl == null)
            return;

        flyAdornmentTemp = tpl;
        ID = id;
        Pos = tpl.equip_location;
        // Only bit 0 counts: an is_only_mesh of 1 or 3 gives mesh-only mode, and 2 gives skinned
        // mode.
        IsOnlyMesh = (1 == (tpl.is_only_mesh & 0x1));

        _fileName = tpl.fileName;
        // Any gender other than Male, not just female, takes the girl model path.
        if (Metadata.Gender.Male == tpl.gender)
        {
            _dir = tpl.boy_model_path;
        }
        else
        {
            _dir = tpl.girl_model_path;
        }

        _hasAI = tpl.hasAI;
        _aiBoneName = tpl.bone_name;

        if (!string.IsNullOrEmpty(tpl.attach_file))
            AttachFile = tpl.attach_file;

        // Mesh-only models use a yaw of 180 with no tilt, instead of the base default of -90 on x
        // and 180 on y.
        if (IsOnlyMesh)
            DefaultItemDisplayRotation = Quaternion.Euler(0, 180, 0);

        _model = null;
        _modelIsDone = false;

        _attach = null;
        _attachIsDone = false;
    }


    #region ItemDisplay
    public override void Generate(Gameplay.AvatarBuilder character, Metadata.WorldType world)
    {
        if (null == character || null == character.ModelRoot())
            return;

        // Mesh-only models need only the avatar root. Skinned models also need the bone map so
        // their renderer can be rebound.
        if (IsOnlyMesh)
            _Generate(character.ModelRoot());
        else
            _Generate(character.ModelRoot(), character.BoneMap());


        // The attach object is reparented under the freshly built Model, so it appears only if
        // PostAttachLoad ran before Generate. Its bone linkers are pointed at the avatar root.
        if (null != _attach && _attachIsDone)
        {
            GameObject obj = _attach;
            obj.transform.parent = Model.transform;
            foreach (tp_BoneLinker link in obj.GetComponentsInChildren<tp_BoneLinker>())
            {
                link.debugPlayer = character.ModelRoot();
            }
        }

        if (_hasAI)
        {
            // After the loop, root is the last direct child of Model, or Model itself when it has
            // no children. That child's yaw seeds the follower's heading.
            Transform root = Model.transform;
            foreach (Transform child in Model.transform)
            {
                root = child;
            }
            _ai = Model.AddComponent<MBAIObject>();
            _ai.LastDirection = root.eulerAngles.y;
            _ai.Offset = new Vector3(0, 1.0f, 0f);
            // Starts the free-moving model one unit above the avatar root, matching the offset's
            // y, and records that spot as the follower's last position.
            Model.transform.position = character.ModelRoot().transform.position + _ai.Offset.y * Vector3.up;
            _ai.LastPosition = Model.transform.position;
            _ai.TargetPlayer = character.ModelRoot().transform;
            // Linear search by name over the bone map. If no bone matches, LinkedBone stays null
            // and MBAIObject.Update returns without moving anything.
            foreach (Transform bone in character.BoneMap().Values)
            {
                if (_aiBoneName == bone.name)
                {
                    _ai.LinkedBone = bone;
                    break;
                }
            }
        }

    }

    public void SetAIObjectPosition(Vector3 pos)
    {
        // Does nothing unless Generate has already built an AI follower.
        if (null == Model || !_hasAI || null == _ai)
        {
            return;
        }

        // Adds one unit of height, the same as the follower's offset, and resets LastPosition so
        // the next distance check starts from the new spot.
        Model.transform.position = pos + Vector3.up;
        _ai.LastPosition = Model.transform.position;
    }

    public override void RotateAroundYAxis(float y)
    {
        // In mesh-only mode the turn is applied to each direct child, leaving the Model root's own
        // rotation unchanged. For example, a child at yaw 180 turned by 30 ends at 210.
        if (IsOnlyMesh)
        {
            foreach (Transform child in Model.transform)
            {
                Vector3 localE = child.localEulerAngles;
                child.localRotation = Quaternion.Euler(localE.x, localE.y + y, localE.z);
            }
        }
        else
        {
            Vector3 localE = Model.transform.localEulerAngles;
            Model.transform.localEulerAngles = new Vector3(localE.x, localE.y + y, localE.z);
        }
    }

    public override void SetRotation(Quaternion rotation)
    {
        // Same split as RotateAroundYAxis, but mesh-only mode sets every direct child to the same
        // local rotation, replacing it rather than adding to it.
        if (IsOnlyMesh)
        {
            foreach (Transform child in Model.transform)
            {
                child.localRotation = rotation;
            }
        }
        else
        {
            Model.transform.localRotation = rotation;
        }
    }


    #endregion



    #region private
    private void _Generate(GameObject player, Dictionary<string, Transform> bones)
    {
        // The render object is instantiated once. Later calls reuse the existing Model and only
        // rebind its bones.
        if (null == Model)
            Model = UnityEngine.Object.Instantiate(_renderobject) as GameObject;

        SkinnedMeshRenderer renderer = Model.GetComponent<SkinnedMeshRenderer>();
        // The new bone array keeps the prefab's bone count and is filled in the order of the
        // loaded bone name list. A name not in the avatar's map throws KeyNotFoundException, and
        // more names than slots throws IndexOutOfRangeException.
        Transform[] boneAry = new Transform[renderer.bones.Length];
        int i = 0;
        foreach (string name in (_boneName as StringHolder).content)
        {
            boneAry[i] = bones[name];
            ++i;
        }
        // Makes Unity update the skinned mesh and its bounds even while it is off screen.
        renderer.updateWhenOffscreen = true;
        renderer.bones = boneAry;

        // AI-driven models are left unparented so MBAIObject can move them in world space. All
        // others are parented to the avatar root and move with it.
        if (!_hasAI)
        {
            Model.transform.parent = player.transform;
        }
    }

    private void _Generate(GameObject player)
    {
        // Logs when PostLoad has not stored a model yet, but does not return.
        if (null == _model)
        {
            Debug.LogError(" model is not loaded, only mesh type, id is" + ID);
        }

        if (null == Model)
        {

            Model = UnityEngine.Object.Instantiate(_model) as GameObject;
        }

        if (!_hasAI)
        {
            Model.transform.parent = player.transform;

            foreach (tp_BoneLinker link in Model.GetComponentsInChildren<tp_BoneLinker>())
            {
                link.debugPlayer = player;
            }
        }
    }
    #endregion

    #region 销毁
    public override void DestroyObject()
    {
        // The base call releases the cached model texture before the avatar instance is destroyed.
        base.DestroyObject();

        if (null != Model)
        {
            UnityEngine.Object.DestroyImmediate(Model);
            Model = null;
        }
    }
    #endregion

    #region 下载
    public override void CancelDownload()
    {
        if (null != WebResource)
        {
            // Only a request that is still running or that ended with an error is flagged. A
            // finished, successful one is left alone.
            if (!WebResource.isDone || !WebResource.noerror)
            {
                WebResource.isCancelDownload = true;
            }
        }

        if (null != AttachWebItem)
        {
            if (!AttachWebItem.isDone || !AttachWebItem.noerror)
            {
                AttachWebItem.isCancelDownload = true;
            }
        }
    }


    public override void StartDownload()
    {
        base.StartDownload();

        // The null and done checks stop repeated calls, such as those from IsDone, from issuing a
        // second request while one is pending or after the asset is stored.
        if (null == WebResource && !_modelIsDone)
        {
            WebResource = Game.TryDownloadAssetBundle(Path, PostLoad);
        }

        if (null == AttachWebItem && !string.IsNullOrEmpty(AttachFile) && !_attachIsDone)
        {
            AttachWebItem = Game.TryDownloadAssetBundle(AttachFile, PostAttachLoad);
        }

        if (flyAdornmentTemp != null)
        {
            // Each world type pulls its own set of animations for both genders. RoleCreateRoom
            // takes stand and the two fly/normal links, and WaitRoom adds walk to that set.
            // PlayRoom takes the fly-to-normal link plus the scene pose, the scene-to-vote link
            // and the vote pose. Other world types request none.
            switch (Gameplay.WorldBase.Current().WorldType())
            {
                case Metadata.WorldType.RoleCreateRoom:
                    {
                        if (flyAdornmentTemp.maleFlyActions != null)
                        {
                            _DownloadFlyAction(flyAdornmentTemp.maleFlyActions.standId);
                            _DownloadFlyAction(flyAdornmentTemp.maleFlyActions.flyToNormalLinkId);
                            _DownloadFlyAction(flyAdornmentTemp.maleFlyActions.normalToFlyLinkId);
                        }

                        if (flyAdornmentTemp.femaleFlyActions != null)
                        {
                            _DownloadFlyAction(flyAdornmentTemp.femaleFlyActions.standId);
                            _DownloadFlyAction(flyAdornmentTemp.femaleFlyActions.flyToNormalLinkId);
                            _DownloadFlyAction(flyAdornmentTemp.femaleFlyActions.normalToFlyLinkId);
                        }
                    }
                    break;
                case Metadata.WorldType.WaitRoom:
                    {
                        if (flyAdornmentTemp.maleFlyActions != null)
                        {
                            _DownloadFlyAction(flyAdornmentTemp.maleFlyActions.standId);
                            _DownloadFlyAction(flyAdornmentTemp.maleFlyActions.walkId);
                            _DownloadFlyAction(flyAdornmentTemp.maleFlyActions.flyToNormalLinkId);
                            _DownloadFlyAction(flyAdornmentTemp.maleFlyActions.normalToFlyLinkId);
                        }

                        if (flyAdornmentTemp.femaleFlyActions != null)
                        {
                            _DownloadFlyAction(flyAdornmentTemp.femaleFlyActions.standId);
                            _DownloadFlyAction(flyAdornmentTemp.femaleFlyActions.walkId);
                            _DownloadFlyAction(flyAdornmentTemp.femaleFlyActions.flyToNormalLinkId);
                            _DownloadFlyAction(flyAdornmentTemp.femaleFlyActions.normalToFlyLinkId);
                        }
                    }
                    break;
                case Metadata.WorldType.PlayRoom:
                    {
                        if (flyAdornmentTemp.maleFlyActions != null)
                        {
                            _DownloadFlyAction(flyAdornmentTemp.maleFlyActions.flyToNormalLinkId);
                            _DownloadFlyAction(flyAdornmentTemp.maleFlyActions.poseId_Scene);
                            _DownloadFlyAction(flyAdornmentTemp.maleFlyActions.linkId_SceneToVote);
                            _DownloadFlyAction(flyAdornmentTemp.maleFlyActions.poseId_Vote);
                        }
                        if (flyAdornmentTemp.femaleFlyActions != null)
                        {
                            _DownloadFlyAction(flyAdornmentTemp.femaleFlyActions.flyToNormalLinkId);
                            _DownloadFlyAction(flyAdornmentTemp.femaleFlyActions.poseId_Scene);
                            _DownloadFlyAction(flyAdornmentTemp.femaleFlyActions.linkId_SceneToVote);
                            _DownloadFlyAction(flyAdornmentTemp.femaleFlyActions.poseId_Vote);
                        }
                    }
                    break;
            }

        }
    }
    private void _DownloadFlyAction(int aniTempId)
    {
        // Each animation id is requested at most once per instance, so ids shared by both genders
        // or repeated across calls are skipped.
        if (_flyActionWebItems.ContainsKey(aniTempId))
            return;

        Metadata.AnimationTemplate tpl = Metadata.Template.GetValue(aniTempId) as Metadata.AnimationTemplate;
        // An id that is not an AnimationTemplate adds no entry, so it neither blocks IsDone nor
        // counts in Progress.
        if (tpl != null)
        {
            // For example, dir "anim/fly" and fileName "stand" give "anim/fly/stand.unity3d".
            string url = tpl.dir + "/" + tpl.fileName + ".unity3d";

            // These requests have no callback. Their state is read back only by
            // _CheckFlyActionsIsDone and Progress, and the entries stay in the table.
            _flyActionWebItems.Add(aniTempId, Game.TryDownloadAssetBundle(url));
        }
    }
    private bool _CheckFlyActionsIsDone()
    {
        // With no requested actions the check passes. Any null, unfinished or failed entry makes
        // it false.
        bool isDone = true;

        foreach (var item in _flyActionWebItems.Values)
        {
            if (item == null || !item.isDone || !item.noerror)
            {
                isDone = false;
                break;
            }
        }
        return isDone;
    }
    #endregion



    public override ItemDisplay Clone()
    {
        // The clone rereads its template, then shares the loaded bone names, render object or mesh
        // by reference. Its fly action table starts empty, so its own StartDownload requests those
        // bundles again.
        FlyAdornment fly = new FlyAdornment(ID);
        if (_modelIsDone)
        {
            if (!IsOnlyMesh)
            {
                fly._boneName = _boneName;
                fly._renderobject = _renderobject;
            }
            else
            {
                fly._model = _model;
            }

            fly._modelIsDone = true;
        }
        if (_attachIsDone)
        {
            // The attach object is a scene instance that Generate reparents, so each clone gets
            // its own copy instead of sharing one.
            fly._attach = UnityEngine.Object.Instantiate(_attach);
            fly._attachIsDone = true;
        }

        return fly;
    }

    public string FileName
    {
        get
        {
            // For example, a _fileName of "wing01" gives "wing01.unity3d", which Path then joins
            // onto the gender-specific folder with the platform separator.
            return _fileName + ".unity3d";
        }
    }

    public string Path
    {
        get
        {
            return System.IO.Path.Combine(_dir, FileName);
        }
    }

    public WebItem WebResource
    {
        get;
        private set;
    }

    public bool IsOnlyMesh
    {
        get;
        private set;
    }

    public override bool IsDone
    {
        get
        {
            // Complete only when three things hold: the model is stored, the attach file is stored
            // or not configured, and every requested fly action loaded without error.
            if (_modelIsDone)
            {
                if ((!string.IsNullOrEmpty(AttachFile) && _attachIsDone) || string.IsNullOrEmpty(AttachFile))
                {
                    if (_CheckFlyActionsIsDone())
                        return true;
                }
            }

            // Reading IsDone also drives loading. When the model or the configured attach has
            // neither a stored result nor a pending request, and the download is not cancelled, it
            // starts one. After an error PostLoad keeps WebResource set, so that request is not
            // restarted here.
            if ((!_modelIsDone && null == WebResource) ||
                (!_attachIsDone && !string.IsNullOrEmpty(AttachFile) && null == AttachWebItem))
            {
                if (!IsCancel)
                {
                    StartDownload();
                }
            }

            if (!_modelIsDone)
                return false;

            if (!string.IsNullOrEmpty(AttachFile) && !_attachIsDone)
                return false;


            return false;
        }
    }

    public override float Progress
    {
        get
        {
            // Averages the parts. Count starts at 1 for the model and grows by one for a
            // configured attach file, a model texture and each requested fly action. Example:
            // model stored (1.0), attach downloading at 0.5, two actions at 1.0 and 0.0, and no
            // texture gives 2.5 / 4 = 0.625.
            float st = 0.0f;
            int count = 1;
            if (null != WebResource)
            {
                st += WebResource.progress;
            }
            else if (_modelIsDone)
            {
                st += 1.0f;
            }

            // Without an attach file this adds nothing, since there is neither a request nor a
            // stored attach, and the count is not raised for it below.
            if (null != AttachWebItem)
            {
                st += AttachWebItem.progress;
            }
            else if (_attachIsDone)
            {
                st += 1.0f;
            }

            if (null != ModelTexture)
            {
                count += 1;
                st += ModelTexture.progress;
            }

            if (!string.IsNullOrEmpty(AttachFile))
            {
                count += 1;
            }

            foreach (var item in _flyActionWebItems.Values)
            {
                if (item != null)
                {
                    count += 1;
                    st += item.progress;
                }
            }

            return st / count;
        }
    }


    public override void Dispose()
    {
        base.Dispose();

        // The base call drops this object from ItemDisplayCache. The Model instance is left for
        // DestroyObject.
        if (null != _boneName)
        {
            _boneName = null;
        }

        if (null != _attach)
        {
            // The attach object is the only thing this class instantiated, so it is the one
            // destroyed. The other fields are simply cleared references.
            UnityEngine.Object.Destroy(_attach);
            _attach = null;
        }

        if (null != _renderobject)
        {
            _renderobject = null;
        }
        if (null != _model)
            _model = null;
    }

    private void PostLoad(WebItem wi)
    {
        if (null == wi)
            return;

        // On an error or a null bundle the method returns with _modelIsDone false and WebResource
        // still set, so IsDone neither completes nor requests again.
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


        // Skinned mode reads two named assets from the bundle and keeps any it already holds.
        // Mesh-only mode takes the bundle's main asset.
        if (!IsOnlyMesh)
        {
            if (null == _boneName)
            {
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

        // Unload(false) frees the bundle while keeping the assets already loaded from it. Clearing
        // WebResource makes Progress count the model as 1.0 through _modelIsDone.
        wi.assetBundle.Unload(false);
        wi.Dispose();
        WebResource = null;
    }

    private void PostAttachLoad(WebItem wi)
    {
        if (null == wi)
            return;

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

        // The main asset is instantiated into the scene right away, and Generate later parents
        // this instance under Model.
        _attach = UnityEngine.Object.Instantiate(wi.assetBundle.mainAsset) as GameObject;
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


    /// <summary>
    /// _boneName holds the StringHolder list read by the skinned path, and _renderobject holds the
    /// prefab carrying the SkinnedMeshRenderer.
    /// </summary>
    Object _boneName;
    Object _renderobject;
    bool _hasAI;
    string _aiBoneName;
    MBAIObject _ai;


    /// <summary>
    /// _model is the prefab for mesh-only mode. _modelIsDone is set by PostLoad in either mode.
    /// </summary>
    Object _model;
    bool _modelIsDone;

    GameObject _attach;
    bool _attachIsDone;

    /// <summary>
    /// Animation bundle requests keyed by animation template id, filled by _DownloadFlyAction.
    /// </summary>
    Dictionary<int, WebItem> _flyActionWebItems = new Dictionary<int, WebItem>();

    string _fileName = string.Empty;
    string _dir = string.Empty;
}
