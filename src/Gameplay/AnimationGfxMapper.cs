/*
 * Maps body animation names to face clips and effect names from metadata templates, and plays them
 * on a Player. One shared instance builds its lookup tables on the first GetInstance call. For a
 * given body animation, IsGfxAvailable reports whether the gender-specific effect is registered
 * with Player, LoadAnimationGfx asks Player to load it from the template's path, and
 * PlayFaceAnimation, run as a coroutine, plays the face clip and then the effect.
 */
using System.Collections;
using System.Collections.Generic;

namespace Gameplay
{
internal class AnimationGfxMapper {

    /// <summary>
    /// Templates with an empty body animation name are keyed by face name, and all others by body
    /// name. When two templates share a key, the later one in Items order overwrites the earlier.
    /// </summary>
    private AnimationGfxMapper() {
        foreach (Metadata.AnimationGFXMappingTemplate amt in Metadata.Template.Items<Metadata.AnimationGFXMappingTemplate>()) {
            if (string.IsNullOrEmpty(amt.body_anim_name)) {
                faceAnimMappings[amt.face_anim_name] = amt;
            } else {
                bodyAnimMappings[amt.body_anim_name] = amt;
            }
        }
    }
    private static AnimationGfxMapper instance;
    private Dictionary<string, Metadata.AnimationGFXMappingTemplate> bodyAnimMappings = new Dictionary<string, Metadata.AnimationGFXMappingTemplate>();
    private Dictionary<string, Metadata.AnimationGFXMappingTemplate> faceAnimMappings = new Dictionary<string, Metadata.AnimationGFXMappingTemplate>();

    /// <summary>
    /// FaceAnimation + 表情特效
    /// </summary>
    public IEnumerator PlayFaceAnimation(Player player, string bodyAnim) {
        Metadata.AnimationGFXMappingTemplate t = null;
        // An unmapped body animation ends the coroutine at once. A mapping with no face clip does
        // the same.
        if (bodyAnimMappings.TryGetValue(bodyAnim, out t)) {
            if (string.IsNullOrEmpty(t.face_anim_name)) {
                yield break;
            }
            player.PlayFaceClip(t.face_anim_name);
            // Any gender other than Male takes the female effect name.
            string gfxName = player.CurrentGender() == Metadata.Gender.Male ? t.gfx_name_male : t.gfx_name_female;
            if (string.IsNullOrEmpty(gfxName)) {
                yield break;
            }
            player.PlayGfxByName(gfxName);
            // Keeps the coroutine open for gfx_time seconds, so a caller yielding on it resumes
            // after the effect's duration.
            yield return new UnityEngine.WaitForSeconds(t.gfx_time);
        }
    }

    /// <summary>
    /// FaceAnimation + 表情特效加载资源
    /// </summary>
    public bool IsGfxAvailable(Player player, string bodyAnim) {
        // No mapping, or an empty effect name for this gender, counts as available. It returns
        // false only when the effect is named and Player has not registered it.
        Metadata.AnimationGFXMappingTemplate t = bodyAnimMappings.Get(bodyAnim);
        if (t == null) {
            return true;
        }
        string gfxName = player.CurrentGender() == Metadata.Gender.Male ? t.gfx_name_male : t.gfx_name_female;
        if (!string.IsNullOrEmpty(gfxName) && !Player.IsGfxRegistered(gfxName)) {
            return false;
        }
        return true;
    }

    /// <summary>
    /// FaceAnimation + 表情特效激活资源
    /// </summary>
    public void LoadAnimationGfx(Player player, string bodyAnim) {
        Metadata.AnimationGFXMappingTemplate t = bodyAnimMappings.Get(bodyAnim);
        if (t == null) {
            return;
        }
        string gfxName = player.CurrentGender() == Metadata.Gender.Male ? t.gfx_name_male : t.gfx_name_female;
        Player.LoadDynamicGfx(gfxName, t.gfx_path);
    }

    public void NotifyAnimationEvent(string playerName, string faceAnim) {
    }

    public bool IsAnimationAllowed(string playerName, string faceAnim) {
        return true;
    }

    /// <summary>
    /// The instance is created on the first call and reused after that, so the tables hold the
    /// templates as they were at that first call.
    /// </summary>
    public static AnimationGfxMapper GetInstance() {
        if (instance == null) {
            instance = new AnimationGfxMapper();
        }
        return instance;
    }
}
}
