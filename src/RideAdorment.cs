/*
 * Starts the base adornment download and, when the id has a FlyAdornmentTemplate, also requests
 * flight-animation bundles chosen by the world type at that moment. The downloads are stored by
 * animation template id, and IsDone holds until every stored download has finished without error
 * and the base display is done. Clone copies the finished model state but not these downloads: the
 * copy starts with an empty dictionary, so its flight check passes until StartDownload is called
 * on it.
 */
using System;
using System.Collections.Generic;
using Gameplay;
using Metadata;

/// <summary>
/// Mount adornment display that also preloads the flight animations needed by the current world
/// type.
/// </summary>
internal class RideAdorment : Adorment
{
    public RideAdorment(int id)
        : base(id)
    {
        // The base constructor has already run; without a FlyAdornmentTemplate the field stays
        // null and StartDownload only runs the base download.
        var temp = Template.GetValue(id) as FlyAdornmentTemplate;
        if (temp == null)
            return;

        flyAdornmentTemp = temp;
    }

    /// <summary>
    /// The copy shares the loaded model or render object, but gets its own instance of the
    /// attachment.
    /// </summary>
    public override ItemDisplay Clone()
    {
        var displayer = new RideAdorment(ID);
        // Nothing is copied from an unfinished model.
        if (_modelIsDone)
        {
            // Which loaded result exists depends on IsOnlyMesh: a bone name with a render object,
            // or a mesh model.
            if (!IsOnlyMesh)
            {
                displayer._boneName = this._boneName;
                displayer._renderobject = this._renderobject;
            }
            else
            {
                displayer._model = this._model;
            }

            displayer._modelIsDone = true;
        }

        if (_attachIsDone)
        {
            // Instantiate gives the copy its own attachment object, so destroying one copy's
            // attachment leaves the other's in place.
            displayer._attach = UnityEngine.Object.Instantiate(this._attach);
            displayer._attachIsDone = true;
        }

        return displayer;
    }

    /// <summary>
    /// Each world type loads just the poses used there; the WaitRoom list adds walking to the
    /// RoleCreateRoom list. Other world types load none.
    /// </summary>
    public override void StartDownload()
    {
        // The base download starts first, whether or not a fly template exists.
        base.StartDownload();

        if (flyAdornmentTemp != null)
        {
            // The world type is read on each call, so calling this in a different world requests a
            // different set of animations.
            switch (WorldBase.Current().WorldType())
            {
                case WorldType.RoleCreateRoom:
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
                    } break;
                case WorldType.WaitRoom:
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

                    } break;
                // PlayRoom skips the stand and walk poses and loads the scene pose, the vote pose
                // and the link between them instead.
                case WorldType.PlayRoom:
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

                    } break;
                default: break;
            }
        }
    }

    /// <summary>
    /// Each animation template id is requested only once, even when the male and female lists share
    /// an id. Ids with no AnimationTemplate are skipped and do not delay completion.
    /// </summary>
    void _DownloadFlyAction(int aniTempId)
    {
        // For example, if both the male and female standId are 42, the second call returns here.
        if (_flyActionWebItems.ContainsKey(aniTempId))
        {
            return;
        }
        AnimationTemplate aniTemp = Template.GetValue(aniTempId) as AnimationTemplate;
        if (aniTemp != null)
        {
            // A dir of "a" and a fileName of "b" give "a/b.unity3d".
            string url = aniTemp.dir + "/" + aniTemp.fileName + ".unity3d";
            // Whatever the download call returns is recorded, even null; the id is then never
            // requested again, and a null entry keeps the done check false.
            _flyActionWebItems.Add(aniTempId, Game.TryDownloadAssetBundle(url));
        }
    }

    /// <summary>
    /// A failed download keeps this false, so a display with a broken animation never reports done.
    /// </summary>
    bool _CheckFlyActionsIsDone()
    {
        bool isDone = true;
        // An empty dictionary gives true, as with no fly template, a world type with no list, or
        // before StartDownload.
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

    public override bool IsDone
    {
        get
        {
            // Because && short-circuits, base.IsDone is not read while any flight animation is
            // still pending or has failed.
            return _CheckFlyActionsIsDone() && base.IsDone;
        }
    }

    private FlyAdornmentTemplate flyAdornmentTemp;
    Dictionary<int, WebItem> _flyActionWebItems = new Dictionary<int, WebItem>();
}
