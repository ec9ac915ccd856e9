/*
 * Builds and manages a character's visible avatar: a table of display items keyed by equipment
 * slot, the skeleton model they are generated onto, objects attached to bones, animation clips and
 * temporary material tints. Items enter the slot table through the AddItem methods, which evict
 * items at the same or incompatible slots and return them to the caller to destroy; LoadInventory,
 * the default-equip methods and CreateFromPattern fill the table from server or config data.
 * LoadWorldModel waits until the skeleton bundle for this gender and age group and every item have
 * downloaded, then instantiates the skeleton, indexes its bones and generates each item on it.
 * Animation clips are downloaded on demand into a cache shared by all instances, and
 * PlayAnimationCore plays a clip once it is present. SaveMaterialColors has to run before
 * ApplyShaderTints and RestoreMaterialColors, because both depend on the colours it saves and the
 * flag it sets.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Metadata;
using LANRAREL.Rpcdata;
using DanceGame;
using ActivityControllers;
using App.Layout;

namespace Gameplay
{
//////////////////////////////////////////////////////////////////////////
//角色外观构建
public class AvatarBuilder : AvatarBase, IEnumerable, IEnumerable<ItemDisplay>
{
	//---------------------------------------------------------
	//材质纹理修改部分

	//保存了所有修改颜色前的材质Mesh颜色
	private List<List<List<Color>>> _savedColors = new List<List<List<Color>>>();
	//是否修改过颜色, 避免重复修改造成逐渐改变
	private bool _hasChangedColor = false;
	//---------------------------------------------------------

	//客户端模型骨骼对象缓存
	private Dictionary<string, Transform> _cacheBoneList = new Dictionary<string, Transform>();
	//骨骼的挂接物缓存
	private Dictionary<Transform, List<Transform>> _boneLinkList = new Dictionary<Transform, List<Transform>>();
	//角色年龄阶段
	private AgeGroup _veiwType;

	//默认装备列表
	private Metadata.BabyCradleDefaultEquipConfig defaultEquipCradle = Config.Item<BabyCradleDefaultEquipConfig>();
	/// <summary>
	/// Each default-equip config is read from Config when a builder is constructed; the
	/// default-equip methods below pick the boy or girl id from them according to CharacterGender.
	/// </summary>
	private Metadata.BabyInfantDefaultEquipConfig defaultEquipInfant = Config.Item<BabyInfantDefaultEquipConfig>();
	private Metadata.BabyChildDefaultEquipConfig defaultEquipChild = Config.Item<BabyChildDefaultEquipConfig>();

	////////////////////////////////////////////////////////////////
	//
	// 数据结构
	//

	// 骨架文件信息
	private static WebItem[] _muscularBundles = new WebItem[4];
	// 骨架文件信息
	private static WebItem[] _femaleMuscularBundles = new WebItem[4];
	// 指定的骨架文件信息
	private WebItem _muscularBundle = null;
	// 角色骨骼
	private Transform _bip_Neck = null;
	// 角色部件表
	private Dictionary<int, ItemDisplay> _elements = new Dictionary<int, ItemDisplay>();
	// 角色骨骼表
	private Dictionary<string, Transform> _bones = new Dictionary<string, Transform>();
	// 骨架初始化
	private static bool FORM_INITED = false;
	// 角色模型
	private GameObject _model = null;
	// 角色性别
	private Metadata.Gender _gender;
	// 是否等待重新生成
	private bool _isRefreshPending = false;

	/// <summary>
	/// Static template arrays, loaded once for the type and shared by all builders;
	/// FindInteractiveActionId joins them to map a ride item to an interactive action id.
	/// </summary>
	private static Metadata.Template[] non_dance_actions = Metadata.Template.ItemsArray<Metadata.NonDanceActionRestrictTemplate>();
	private static Metadata.Template[] equip_actions = Metadata.Template.ItemsArray<Metadata.NonDanceActionInteractiveTemplate>();
	////////////////////////////////////////////////////////////////
	//
	// 动作文件系统
	//

	//缓存所有动作文件
	private static Dictionary<string, AnimationClip> _clip_map = new Dictionary<string, AnimationClip>();

	// The clips this character is downloading: PlayAnimationDeley waits for a clip only while it is here.
	private HashSet<string> _loadingClips = new HashSet<string>();

	/// <summary>
	/// Only gender and age group are set here; the slot table starts empty and no model exists
	/// until LoadWorldModel instantiates one.
	/// </summary>
	public AvatarBuilder(Gender gender, AgeGroup ageGroup)
	{
		this.CharacterGender(gender);
		_veiwType = ageGroup;
	}

	/// <summary>
	/// Age group defaults to Adult, so ApplyDefaultEquip uses the slot-based defaults and
	/// CurrentWebItem picks skeleton index 0.
	/// </summary>
	public AvatarBuilder(Gender gender)
	{
		this.CharacterGender(gender);
		_veiwType = AgeGroup.Adult;
	}

	/// <summary>
	/// Enumerates the items in dictionary order, which is not sorted by slot; CopyItemsFrom
	/// iterates another builder through this.
	/// </summary>
	IEnumerator<ItemDisplay> IEnumerable<ItemDisplay>.GetEnumerator()
	{
		return _elements.Values.GetEnumerator();
	}

	IEnumerator IEnumerable.GetEnumerator()
	{
		return _elements.Values.GetEnumerator();
	}

	/// <summary>
	/// Records the original colours of every skin, thin-file and gauze material, then overwrites
	/// them with flat dark values. The saved data is indexed renderer by renderer and material by
	/// material, matching the order GetComponentsInChildren returns, so RestoreMaterialColors can
	/// write the colours back by position.
	/// </summary>
	public void SaveMaterialColors()
	{
		// Once colours have been changed, a second save would record the already darkened values
		// as the originals; returning keeps the first snapshot until RestoreMaterialColors clears
		// the flag.
		if (_hasChangedColor)
		{
			return;
		}

		_savedColors.Clear();

		SkinnedMeshRenderer[] meshes = this.ModelRoot().GetComponentsInChildren<SkinnedMeshRenderer>();
		foreach (SkinnedMeshRenderer mesh in meshes)
		{
			//    class type
			//  name         shader    
			//    any
			// "SkinShader" "Ambient" "Diffuse" "Specular" "FresnelColor"

			//   name                                                type
			//   "ThinFileShader"/"ThinFileCull"					 any
			// "_Color"         "Color"
			Material[] mats = mesh.materials;
			// An empty entry is still added for a renderer without materials so that later entries
			// keep the same index as their renderer.
			if (mats == null || mats.Length == 0)
			{
				_savedColors.Add(new List<List<Color>>());
			}
			else
			{
				//处理每一个材质
				List<List<Color>> mats_colors = new List<List<Color>>();
				for (int i = 0; i != mats.Length; ++i)
				{
					// Every material gets a list, even a null one or one with an unrecognised
					// shader, so the material index stays aligned; such lists stay empty and are
					// skipped on restore.
					mats_colors.Add(new List<Color>());
					if (mats[i] == null)
					{
						continue;
					}

					Material mat = mats[i];
					// Shader names are compared by their last path segment, for example
					// "Custom/SkinShader" yields "SkinShader".
					string shaderName = Path.GetFileName(mat.shader.name);

					switch (shaderName)
					{
					case "SkinShader":
					case "SkinFaceShader":
						// The four skin colours are saved in the order Ambient, Diffuse, Specular,
						// FresnelColor; RestoreMaterialColors reads them back by index 0 to 3 in
						// the same order.
						mats_colors[i].Add(mat.GetColor("_Ambient"));
						mats_colors[i].Add(mat.GetColor("_Diffuse"));
						mats_colors[i].Add(mat.GetColor("_Specular"));
						mats_colors[i].Add(mat.GetColor("_FresnelColor"));
						
						// 0x1E/255 is about 0.118 per channel, a dark grey; the specular alpha
						// 0xE3/255 is about 0.89.
						mat.SetColor("_Ambient", new Color(0x1E/255f, 0x1E/255f, 0x1E/255f, 1));
						mat.SetColor("_Diffuse", new Color(0x1E/255f, 0x1E/255f, 0x1E/255f, 1));
						mat.SetColor("_Specular", new Color(0x1E/255f, 0x1E/255f, 0x1E/255f, 0xE3/255f));
						mat.SetColor("_FresnelColor", new Color(0x48/255f, 0x48/255f, 0x48/255f, 1));
						break;
					case "ThinFileShader":
						mats_colors[i].Add(mat.GetColor("_Color"));
						mat.SetColor("_Color", new Color(0x1E/255f, 0x1E/255f, 0x1E/255f, 1));
						break;
					case "ThinFileCull":
						mats_colors[i].Add(mat.GetColor("_Color"));
						mat.SetColor("_Color", new Color(0x1E/255f, 0x1E/255f, 0x1E/255f, 1));
						break;
					case "GauzeShader":
						// Gauze saves three colours, Ambient, Diffuse, Specular, read back as
						// indexes 0 to 2.
						mats_colors[i].Add(mat.GetColor("_Ambient"));
						mats_colors[i].Add(mat.GetColor("_Diffuse"));
						mats_colors[i].Add(mat.GetColor("_Specular"));
						
						mat.SetColor("_Ambient", new Color(0x1E/255f, 0x1E/255f, 0x1E/255f, 1));
						mat.SetColor("_Diffuse", new Color(0x1E/255f, 0x1E/255f, 0x1E/255f, 1));
						mat.SetColor("_Specular", new Color(0x1E/255f, 0x1E/255f, 0x1E/255f, 1));
						break;
					}
				}

				_savedColors.Add(mats_colors);
			}
		}

		_hasChangedColor = true;
	}

	/// <summary>
	/// Writes fixed tint values onto the current materials without saving anything; it uses its own
	/// values rather than the saved ones, and the originals can come back only through the
	/// SaveMaterialColors and RestoreMaterialColors pair.
	/// </summary>
	public void ApplyShaderTints()
	{
		SkinnedMeshRenderer[] meshes = this.ModelRoot().GetComponentsInChildren<SkinnedMeshRenderer>();

		// Declared outside the renderer loop, so a thin-file shader found on one renderer also
		// carries over to the materials of later renderers.
		Shader shader_stash = null;

		//重置颜色
		foreach (SkinnedMeshRenderer mesh in meshes)
		{
			//    class type
			//  name         shader    
			//    any
			// "SkinShader" "Ambient" "Diffuse" "Specular" "FresnelColor"

			//   name                                                type
			//   "ThinFileShader"/"ThinFileCull"					 any
			// "_Color"         "Color"
			Material[] mats = mesh.materials;
			if (mats == null || mats.Length == 0)
			{
				continue;
			}

			//处理每一个材质
			for (int i = 0; i != mats.Length; ++i)
			{
				if (mats[i] == null)
				{
					continue;
				}
				
				Material mat = mats[i];
				string shaderName = Path.GetFileName(mat.shader.name);
				
				switch (shaderName)
				{
				case "SkinShader":
				case "SkinFaceShader":
					// Skin channels become 0x11/255, about 0.067; the specular alpha stays
					// 0xE3/255 as in SaveMaterialColors.
					mat.SetColor("_Ambient", new Color(0x11/255f, 0x11/255f, 0x11/255f, 1));
					mat.SetColor("_Diffuse", new Color(0x11/255f, 0x11/255f, 0x11/255f, 1));
					mat.SetColor("_Specular", new Color(0x11/255f, 0x11/255f, 0x11/255f, 0xE3/255f));
                    // The rim colour depends on gender; for any other Gender value, such as Both,
                    // FresnelColor keeps its existing value.
                    if (this.CharacterGender() == global::Metadata.Gender.Male)
                    {
                        mat.SetColor("_FresnelColor", new Color(0x1D/255f, 0x40/255f, 0x64/255f, 1));
                    }
                    if (this.CharacterGender() == global::Metadata.Gender.Female)
                    {
                        mat.SetColor("_FresnelColor", new Color(0x46/255f, 0x17/255f, 0x17/255f, 1));
                    }
					break;
				case "ThinFileShader":
					// After tinting, this material's shader is stashed so that later ThinFileCull
					// and GauzeShader materials are switched to it.
					Chew(mat);
                    shader_stash = mat.shader;
					break;
				case "ThinFileCull":
                    // A cull material met before any ThinFileShader material keeps its own shader
                    // but is still tinted.
                    if (shader_stash != null)
                    {
                        mat.shader = shader_stash;
                    }
					Chew(mat);
					break;
				case "GauzeShader":
                    // Gauze is switched to the stashed shader and tinted only when a
                    // ThinFileShader material came earlier; otherwise it keeps its shader and gets
                    // fixed colours, with _R at 0x64/255, about 0.39.
                    if (shader_stash != null)
                    {
                        mat.shader = shader_stash;
                        Chew(mat);
                    }
                    else
                    {
                        mat.SetColor("_R", new Color(0x64/255f, 0x64/255f, 0x64/255f, 1));
                        mat.SetColor("_Ambient", new Color(0x1E/255f, 0x1E/255f, 0x1E/255f, 1));
                        mat.SetColor("_Diffuse", new Color(0x1E/255f, 0x1E/255f, 0x1E/255f, 1));
                        mat.SetColor("_Specular", new Color(0x1E/255f, 0x1E/255f, 0x1E/255f, 1));
                    }
                    break;
				}
			}
		}
	}
	
	//薄片
	private void Chew(Material mat)
	{
		// 0x0A/255 is about 0.039, almost black; the rim weight 0.85 and a half-alpha fresnel
		// colour add a rim highlight whose colour depends on gender.
		const float level = 0x0A / 255f;
		mat.SetColor("_Color", new Color(level, level, level, 1));
		mat.SetColor("_Specular", Color.black);
		mat.SetFloat("_FresnelWeight", 0.85f);
        if (this.CharacterGender() == global::Metadata.Gender.Male)
        {
            mat.SetColor("_FresnelColor", new Color(0x9D/255f, 0xC0/255f, 0xE4/255f, 0.5f));
        }
        if (this.CharacterGender() == global::Metadata.Gender.Female)
        {
            mat.SetColor("_FresnelColor", new Color(0xC6/255f, 0x97/255f, 0x97/255f, 0.5f));
        }
	}

	//Mesh复原
	public void RestoreMaterialColors()
	{
		if (!_hasChangedColor)
		{
			return;
		}

		SkinnedMeshRenderer[] meshes = this.ModelRoot().GetComponentsInChildren<SkinnedMeshRenderer>();
		
		// Relies on GetComponentsInChildren returning renderers in the same order as at save time;
		// renderers beyond the saved count are left alone, and saved entries beyond the current
		// renderer count are dropped.
		for (int id = 0; id != _savedColors.Count; ++id)
		{
			if (id >= meshes.Length)
			{
				break;
			}
			
			SkinnedMeshRenderer mesh = meshes[id];	
			Material[] mats = mesh.materials;
			if (mats == null || mats.Length == 0)
			{
				continue;
			}

			for (int k = 0; k != _savedColors[id].Count; ++k)
			{
				if (k >= mats.Length)
				{
					break;
				}

				if (mats[k] == null)
				{
					continue;
				}

				Material mat = mats[k];	
				string shaderName = Path.GetFileName(mat.shader.name);

				// An empty list means the material was null or had an unrecognised shader when
				// colours were saved, so there is nothing to write back.
				if (_savedColors[id][k].Count == 0)
				{
					continue;
				}

				// The switch uses the current shader name, so a material whose shader
				// ApplyShaderTints replaced is restored under the layout of the replacement
				// shader.
				switch (shaderName)
				{
				case "SkinShader":
				case "SkinFaceShader":
					mat.SetColor("_Ambient", _savedColors[id][k][0]);
					mat.SetColor("_Diffuse", _savedColors[id][k][1]);
					mat.SetColor("_Specular", _savedColors[id][k][2]);
					mat.SetColor("_FresnelColor", _savedColors[id][k][3]);
					break;
				case "ThinFileShader":
					mat.SetColor("_Color", _savedColors[id][k][0]);
					break;
				case "ThinFileCull":
					mat.SetColor("_Color", _savedColors[id][k][0]);
					break;
				case "GauzeShader":
					mat.SetColor("_Ambient", _savedColors[id][k][0]);
					mat.SetColor("_Diffuse", _savedColors[id][k][1]);
					mat.SetColor("_Specular", _savedColors[id][k][2]);
					break;
				}
			}
		}
		
		// Clearing the snapshot and the flag lets the next SaveMaterialColors record fresh
		// originals.
		_savedColors.Clear();
		_hasChangedColor = false;
	}

	//骨骼绑定
	public void AttachToBone(string boneName, Transform attachment, XYZBool clear, XYZBool merge)
	{	
		// Uses no attach flag and a distance of zero for the full overload.
		AttachToBone(boneName, attachment, clear, merge, false, 0);
	}

	/// <summary>
	/// Records the attachment in the bone's attachment list and hands the actual linking to
	/// tp_BoneLinker with the per-axis clear and merge flags. Nothing happens if the model is
	/// missing or has no bone of that name.
	/// </summary>
	public void AttachToBone(string boneName, Transform attachment, XYZBool clear, XYZBool merge, bool toAttach, float dist)
	{
		Transform boneTransform = GetBone(boneName);
		if (boneTransform == null)
		{
			return;
		}
		
        List<Transform> cachelist = GetBoneCache(boneTransform);
		if (cachelist == null)
		{
			return;
		}
		
		// The list is what DetachAllFromBones walks, so an attachment added here without a
		// matching DetachFromBone is released only by DetachAllFromBones.
		cachelist.Add(attachment);

		SetLinker(boneTransform, attachment, clear, merge, toAttach, dist);
	}

	public void DetachFromBone(string boneName, Transform attachment)
	{
		Transform boneTransform = GetBone(boneName);
		if (boneTransform == null)
		{
			return;
		}
		
        List<Transform> cachelist = GetBoneCache(boneTransform);
		if (cachelist == null)
		{
			return;
		}
	
		cachelist.Remove(attachment);

		// Only the linker component is destroyed; the attachment object stays, and Unity destroys
		// the component at the end of the frame.
		UnityEngine.Object.Destroy(attachment.gameObject.GetComponent<tp_ObjectLinker>());
	}

	/// <summary>
	/// Removes the linker from every recorded attachment and forgets all bone lists, leaving the
	/// attachments themselves in place.
	/// </summary>
	public void DetachAllFromBones()
	{
		foreach (List<Transform> cache in _boneLinkList.Values)
		{
			foreach (Transform boneTransform in cache)
			{
				UnityEngine.Object.Destroy(boneTransform.gameObject.GetComponent<tp_ObjectLinker>());
			}
		}
		_boneLinkList.Clear();
	}

	/// <summary>
	/// Returns the existing list for the bone, or creates and registers an empty one on first use.
	/// </summary>
	private List<Transform> GetBoneCache(Transform boneTransform)
	{
        List<Transform> ret = null;
		if (!_boneLinkList.ContainsKey(boneTransform))
		{
			ret = new List<Transform>();
			_boneLinkList.Add(boneTransform, ret);
		}
		else
		{
            ret = _boneLinkList[boneTransform];
		}

		return ret;
	}

	//按骨骼名查找, 结果缓存
	private Transform GetBone(string boneName)
	{
		if (null == this.ModelRoot()) 
		{
			return null;
		}

		Transform outKey = null;
		_cacheBoneList.TryGetValue(boneName, out outKey);
		// A cached Transform that Unity has since destroyed compares equal to null, so a bone from
		// an earlier model is looked up again in the current one.
		if (null == outKey) 
		{
            outKey = ExtendedTransform.GetChildByName(this.ModelRoot().transform, boneName);
			if (null == outKey) 
			{
				DebugLog.Info("bone is null, boneName={0}, Transform={1}", new object[] { boneName, this.ModelRoot().transform });
				return null;
			}

			// The entry may still exist with a destroyed value, so it is removed before Add, which
			// would otherwise throw on the duplicate key.
			_cacheBoneList.Remove(boneName);
			_cacheBoneList.Add(boneName, outKey);
		}

		return outKey;
	}

	private void SetLinker(Transform bone, Transform attachment, XYZBool clear, XYZBool merge, bool toAttach, float dist)
	{
		tp_BoneLinker._AttachToBone(bone, attachment, clear, merge, toAttach, dist);
	}

	/// <summary>
	/// None and any unknown stage map to Cradle, so this mapping never returns Adult.
	/// </summary>
	public static AgeGroup ToAgeGroup(BabyManager.BabyStage stage)
	{
		switch (stage)
		{
		case BabyManager.BabyStage.None:
		case BabyManager.BabyStage.Cradle:
			return AgeGroup.Cradle;
		case BabyManager.BabyStage.Infant:
			return AgeGroup.Infant;
		case BabyManager.BabyStage.Child:
			return AgeGroup.Child;
		default:
			return AgeGroup.Cradle;
		}
	}

    /// <summary>
    /// Adult and any other group without a stage, such as Toddler, fall back to Cradle.
    /// </summary>
    public static BabyManager.BabyStage ToBodyStyle(AgeGroup ageGroup)
    {
        switch (ageGroup)
        {
        case AgeGroup.Cradle:
            return BabyManager.BabyStage.Cradle;
        case AgeGroup.Infant:
            return BabyManager.BabyStage.Infant;
        case AgeGroup.Child:
            return BabyManager.BabyStage.Child;
        default:
            return BabyManager.BabyStage.Cradle;
        }
    }

	/// <summary>
	/// Slot 1 is the face slot in the default-equip methods; the result is null when the slot is
	/// empty or holds an item that is not a CharacterElement.
	/// </summary>
	public CharacterElement GetBodyElement()
	{
		ItemDisplay elem = null;

        _elements.TryGetValue(1, out elem);

		return elem as CharacterElement;
	}
	
	//取出全部部件并清空部件表
	public ItemDisplay[] TakeAllItems()
	{
		ItemDisplay[] adors = _elements.Values.ToArray<ItemDisplay>();
		_elements.Clear();
		return adors;
	}

	/// <summary>
	/// A non-null bundle set here takes precedence over the shared skeleton bundles in
	/// CurrentWebItem.
	/// </summary>
	public void SetWebOverride(WebItem webitem)
	{
		_muscularBundle = webitem;
    }

    /// <summary>
    /// Rebuilds the slot table from server inventory: the old model and items go first, then each
    /// entry is added; an empty inventory falls back to defaults for the age group.
    /// </summary>
    public void LoadInventory(global::LANRAREL.Common.RpcDataVector<GInventory> equips)
	{
        //重置模型
		ClearModel();
		//清空字典
		ClearItems();
		//保存道具描述数据
        foreach (GInventory equip in equips)
		{
			LoadInventoryItem(equip);
		}

        if(equips.Count == 0)
        {
            Debug.Log("no equip");
            ApplyDefaultEquip();
        }
        
	}

    /// <summary>
    /// Looks up the item template by id and adds a display for it unless it is a skin colour,
    /// makeup or face item; the item data is then applied to whatever occupies the template's equip
    /// slot.
    /// </summary>
    public void LoadInventoryItem(GInventory equip)
    {
        //获取道具信息
        Metadata.IvtrItemTemplate item_tmp = Metadata.Template.GetValue(equip.id) as Metadata.IvtrItemTemplate;
        // Ids without an item template are logged and skipped, and their data is not applied.
        if (item_tmp == null)
        {
            Debug.Log("item_tmp == null; id=" + equip.id);
            return;
        }

        switch (item_tmp.element_type)
        {
        case ItemType.IT_SKINCOLOR:
            break;
        case ItemType.IT_MAKEUP:
                break;
        case ItemType.IT_FACE:
                break;
        default:
                // Items displaced by the new one have their game objects destroyed immediately.
                List<ItemDisplay> lis = this.AddItemReplacing(ItemDisplay.Create(equip.id));
                foreach (ItemDisplay tit in lis)
                {
                    tit.DestroyObject();
                }
            break;
        }

        // Runs for skipped display types too, so the data lands on the item already sitting at
        // that slot, if there is one.
        SetItemData(item_tmp.equip_location, equip.data);

    }

    /// <summary>
    /// Passes the raw data to the item at slot id; an empty slot ignores it.
    /// </summary>
    public void SetItemData(int id, LANRAREL.Common.Octets octets)
    {
        ItemDisplay element = null;

        element = this.GetItemAt(id);

        if (element == null)
        {
            return;
        }

        element.SetData(octets);
    }


    //根据角色类型分配默认装备
    public void ApplyDefaultEquip()
    {
        // Toddler and any other value get no default equipment.
        switch (_veiwType)
        {
        case (AgeGroup.Adult):
            DefaultEquipNormal();
            break;
        case (AgeGroup.Cradle):
            DefaultEquipBaby();
            break;
        case (AgeGroup.Infant):
            DefaultEquipInfant();
            break;
        case (AgeGroup.Child):
            DefaultEquipPlayerCreate();
            break;
        default:
            break;
        }
    }

    //分配普通默认装备
    private void DefaultEquipNormal()
    {
        // Fills slots 1, 5, 2, 4 and 3 in that order; because each add can evict items at
        // incompatible slots, a later add can remove an earlier default.
        int id = AvatarPartResolver.GetEquipIdBySlot(this.CharacterGender(), 1, 0);
        List<ItemDisplay> lisTmp = this.AddItemReplacing(ItemDisplay.Create(id));
        foreach (ItemDisplay item in lisTmp)
        {
            item.DestroyObject();
        }

        id = AvatarPartResolver.GetEquipIdBySlot(this.CharacterGender(), 5, 0);
        lisTmp = this.AddItemReplacing(ItemDisplay.Create(id));
        foreach (ItemDisplay item in lisTmp)
        {
            item.DestroyObject();
        }

        id = AvatarPartResolver.GetEquipIdBySlot(this.CharacterGender(), 2, 0);
        lisTmp = this.AddItemReplacing(ItemDisplay.Create(id));
        foreach (ItemDisplay item in lisTmp)
        {
            item.DestroyObject();
        }

        id = AvatarPartResolver.GetEquipIdBySlot(this.CharacterGender(), 4, 0);
        lisTmp = this.AddItemReplacing(ItemDisplay.Create(id));
        foreach (ItemDisplay item in lisTmp)
        {
            item.DestroyObject();
        }
        
        id = AvatarPartResolver.GetEquipIdBySlot(this.CharacterGender(), 3, 0);
        lisTmp = this.AddItemReplacing(ItemDisplay.Create(id));
        foreach (ItemDisplay item in lisTmp)
        {
            item.DestroyObject();
        }

    }

    //分配婴儿默认装备
    private void DefaultEquipBaby()
    {
        int id = 0;
        List<ItemDisplay> lisTmp;

        // A cradle baby gets a whole-body item and a face item; any gender other than Male gets
        // the girl id.
        id = (this.CharacterGender() == Gender.Male ? defaultEquipCradle.id_allbody_boy : defaultEquipCradle.id_allbody_girl);
        lisTmp = this.AddItemReplacing(ItemDisplay.Create(id));
        foreach (ItemDisplay item in lisTmp)
        {
            item.DestroyObject();
        }

        id = (this.CharacterGender() == Gender.Male ? defaultEquipCradle.id_face_boy : defaultEquipCradle.id_face_girl);
        lisTmp = this.AddItemReplacing(ItemDisplay.Create(id));
        foreach (ItemDisplay item in lisTmp)
        {
            item.DestroyObject();
        }
    }

    private void DefaultEquipInfant()
    {
        int id = 0;
        List<ItemDisplay> lisTmp;

        // Same pattern as the cradle defaults, using the infant config.
        id = (this.CharacterGender() == Gender.Male ? defaultEquipInfant.id_allbody_boy : defaultEquipInfant.id_allbody_girl);
        lisTmp = this.AddItemReplacing(ItemDisplay.Create(id));
        foreach (ItemDisplay item in lisTmp)
        {
            item.DestroyObject();
        }

        id = (this.CharacterGender() == Gender.Male ? defaultEquipInfant.id_face_boy : defaultEquipInfant.id_face_girl);
        lisTmp = this.AddItemReplacing(ItemDisplay.Create(id));
        foreach (ItemDisplay item in lisTmp)
        {
            item.DestroyObject();
        }
    }

    /// <summary>
    /// Adds face, foot, head, lower and upper defaults from the child config and registers each
    /// with ServerInventory under its slot number.
    /// </summary>
    private void DefaultEquipPlayerCreate()
    {
        int id = 0;
        List<ItemDisplay> lisTmp;

        id = (this.CharacterGender() == Gender.Male ? defaultEquipChild.id_face_boy : defaultEquipChild.id_face_girl);
        lisTmp = this.AddItemReplacing(ItemDisplay.Create(id));
        foreach (ItemDisplay item in lisTmp)
        {
            item.DestroyObject();
        }

        // The indexer requires the item just added to be stored at slot 1; if AddItemReplacing
        // left the slot empty, for example because an item with the same id was already equipped
        // elsewhere, it throws KeyNotFoundException.
        ServerInventory.RegisterDisplay(1, _elements[1]);

        id = (this.CharacterGender() == Gender.Male ? defaultEquipChild.id_foot_boy : defaultEquipChild.id_foot_girl);
        lisTmp = this.AddItemReplacing(ItemDisplay.Create(id));
        foreach (ItemDisplay item in lisTmp)
        {
            item.DestroyObject();
        }

        ServerInventory.RegisterDisplay(5, _elements[5]);

        id = (this.CharacterGender() == Gender.Male ? defaultEquipChild.id_head_boy : defaultEquipChild.id_head_girl);
        lisTmp = this.AddItemReplacing(ItemDisplay.Create(id));
        foreach (ItemDisplay item in lisTmp)
        {
            item.DestroyObject();
        }

        ServerInventory.RegisterDisplay(2, _elements[2]);

        id = (this.CharacterGender() == Gender.Male ? defaultEquipChild.id_lower_boy : defaultEquipChild.id_lower_girl);
        lisTmp = this.AddItemReplacing(ItemDisplay.Create(id));
        foreach (ItemDisplay item in lisTmp)
        {
            item.DestroyObject();
        }

        ServerInventory.RegisterDisplay(4, _elements[4]);

        id = (this.CharacterGender() == Gender.Male ? defaultEquipChild.id_upper_boy : defaultEquipChild.id_upper_girl);
        lisTmp = this.AddItemReplacing(ItemDisplay.Create(id));
        foreach (ItemDisplay item in lisTmp)
        {
            item.DestroyObject();
        }

        ServerInventory.RegisterDisplay(3, _elements[3]);
    }

    //重置模型和部件，使用默认装备
    public void ResetToDefaults()
    {
        ClearModel();
        ClearItems();
        DefaultEquipPlayerCreate();
    }

	public void ReservedOverload(int id, uint dt, uint ot, uint lt,
                                 float color1, float color2, float color3,
                                 WebItem login0, WebItem login1, WebItem login2)
	{
	}

	//设置模型及所有部件的显示
	public void SetModelActive(bool active)
	{
		if (null == this.ModelRoot())
		{
			return;
		}

		this.ModelRoot().SetActiveRecursively(active);
		foreach (ItemDisplay element in _elements.Values)
		{
			if (null != element.Model)
			{
				element.Model.SetActiveRecursively(active);
			}
		}
	}

	/// <summary>
	/// Showing the ride also puts it into the Stand state through its tp_GFXStateController.
	/// </summary>
	public void SetRideModelActive(bool active)
	{
		ItemDisplay element = this.GetRideItem();
		if (element == null || null == element.Model)
		{
			return;
		}

		element.Model.SetActiveRecursively(active);
		if (active)
		{
			this.ChangeModelState(tp_GFXStateController.StateType.Stand);
		}
	}

	public AgeGroup LifeStage()
	{
		return _veiwType;
	}

	//按性别套用第一个创建角色模板
	public void ResetToRandomPattern()
	{
		RoleCreateConfig.RoleCreatePattern[] patterns = Config.Item<RoleCreateConfig>().patterns;
		List<ItemDisplay> removed = new List<ItemDisplay>();
		CollectRemovable(removed);
		foreach (ItemDisplay item in removed)
		{
			item.DestroyObject();
			item.Dispose();
		}
		removed.Clear();

		// If no pattern matches the gender, only the removal above takes effect.
		for (int i = 0; i < patterns.Length; ++i)
		{
			if (patterns[i].gender == this.CharacterGender())
			{
				CreateFromPattern(this, i, true);
				return;
			}
		}
	}

	/// <summary>
	/// Fills the face, head, upper, lower and foot slots from a creation pattern and destroys and
	/// disposes every item it displaces. The patternIndex must be within the pattern array, and a
	/// null builder is replaced by a new one of the pattern's gender.
	/// </summary>
	public static AvatarBuilder CreateFromPattern(AvatarBuilder builder, int patternIndex, bool force)
	{
		RoleCreateConfig.RoleCreatePattern pattern = Config.Item<RoleCreateConfig>().patterns[patternIndex];
		if (builder == null)
		{
			builder = new AvatarBuilder(pattern.gender);
		}

		// Slots 6, 7, 8, 33 and 34 are read only to decide whether a pattern part may be filled.
		ItemDisplay slot6 = builder.GetItemAt(6);
		ItemDisplay slot7 = builder.GetItemAt(7);
		ItemDisplay slot8 = builder.GetItemAt(8);
		ItemDisplay slot33 = builder.GetItemAt(33);
		ItemDisplay slot34 = builder.GetItemAt(34);
		ItemDisplay upper = builder.GetItemAt(3);
		ItemDisplay lower = builder.GetItemAt(4);
		ItemDisplay foot = builder.GetItemAt(5);
		ItemDisplay face = builder.GetItemAt(1);
		ItemDisplay head = builder.GetItemAt(2);

		List<ItemDisplay> removed = new List<ItemDisplay>();
		// Items outside the base slots are removed up front and destroyed with the displaced items
		// at the end.
		builder.CollectRemovable(removed);

		// Without force, a part is filled only when its slot and every listed blocking slot are
		// empty, so an occupied blocking slot stops the default for that part; for example, an
		// item at slot 6 stops the upper, lower and head defaults.
		if (force || upper == null && slot6 == null && slot7 == null && slot8 == null && slot34 == null && slot33 == null)
		{
			if (pattern.upper > 0)
			{
				// A cached pattern item is cloned so the shared copy is not placed in this
				// builder; otherwise a fresh item is created from the id.
				ItemDisplay source = DefaultEquips.GetPatternItem(pattern.upper);
				removed.AddRange(source != null ? builder.AddItemReplacing(source.Clone()) : builder.AddItemByIdReplacing(pattern.upper));
			}
		}

		if (force || lower == null && slot6 == null && slot8 == null && slot34 == null && slot33 == null)
		{
			if (pattern.lower > 0)
			{
				ItemDisplay source = DefaultEquips.GetPatternItem(pattern.lower);
				removed.AddRange(source != null ? builder.AddItemReplacing(source.Clone()) : builder.AddItemByIdReplacing(pattern.lower));
			}
		}

		if (force || face == null)
		{
			if (pattern.face > 0)
			{
				ItemDisplay source = DefaultEquips.GetPatternItem(pattern.face);
				removed.AddRange(source != null ? builder.AddItemReplacing(source.Clone()) : builder.AddItemByIdReplacing(pattern.face));
			}
		}

		if (force || foot == null && slot34 == null && slot33 == null)
		{
			if (pattern.foot > 0)
			{
				ItemDisplay source = DefaultEquips.GetPatternItem(pattern.foot);
				removed.AddRange(source != null ? builder.AddItemReplacing(source.Clone()) : builder.AddItemByIdReplacing(pattern.foot));
			}
		}

		if (force || head == null && slot7 == null && slot6 == null && slot33 == null)
		{
			if (pattern.head > 0)
			{
				ItemDisplay source = DefaultEquips.GetPatternItem(pattern.head);
				removed.AddRange(source != null ? builder.AddItemReplacing(source.Clone()) : builder.AddItemByIdReplacing(pattern.head));
			}
		}

		foreach (ItemDisplay item in removed)
		{
			item.DestroyObject();
			item.Dispose();
		}

		return builder;
	}

	//绑定道具到身上，返回被替换的部件
	public List<ItemDisplay> AddItemReplacing(ItemDisplay item)
	{
		List<ItemDisplay> losts = new List<ItemDisplay>();

		if (item == null)
		{
			Debug.LogError("itemDisplay == null!!");
			return losts;
		}

		foreach (ItemDisplay element in _elements.Values)
		{
			//已经装备了相同的
			if (element.ID == item.ID)
			{
				return losts;
			}
		}

		// For example, if the map lists slot 6 for item.Pos and slot 6 is filled, that item is
		// removed and returned.
		foreach (int lostKey in ItemCompatibilityTable.CompatibilityMap[item.Pos])
		{
			ItemDisplay lostItem = _elements.Get(lostKey);
			if (lostItem != null)
			{
                losts.Add(lostItem);
			}
		}
		
        if (_elements.ContainsKey(item.Pos))
		{
            ItemDisplay _endItem = _elements.Get(item.Pos);
            // The occupant of the same slot is added only once, even if the map also lists
            // item.Pos.
            if (_endItem != null && !losts.Contains(_endItem))
            {
                losts.Add(_endItem);
            }
		}

        foreach (ItemDisplay lostItem in losts)
        {
            // Removal happens after collection because the table cannot be changed while it is
            // being enumerated.
            _elements.Remove(lostItem.Pos);
        }

		_elements[item.Pos] = item;

		return losts;
	}

    /// <summary>
    /// Same as AddItemReplacing, but the duplicate-id check comes before ItemDisplay.Create, so no
    /// display object is created when the id is already equipped or the id yields no item.
    /// </summary>
    public List<ItemDisplay> AddItemByIdReplacing(int ID)
    {
        List<ItemDisplay> losts = new List<ItemDisplay>();

        foreach (ItemDisplay element in _elements.Values)
        {
            if (element.ID == ID)
            {
                return losts;
            }
        }

        ItemDisplay item = ItemDisplay.Create(ID);

        if (item == null)
        {
            return losts;
        }

        foreach (int lostKey in ItemCompatibilityTable.CompatibilityMap[item.Pos])
        {
            ItemDisplay lostItem = _elements.Get(lostKey);
            if (lostItem != null)
            {
                losts.Add(lostItem);
            }
        }

        if (_elements.ContainsKey(item.Pos))
        {
            ItemDisplay _endItem = _elements.Get(item.Pos);
            if (_endItem != null && !losts.Contains(_endItem))
            {
                losts.Add(_endItem);
            }
        }

        foreach (ItemDisplay lostItem in losts)
        {
            _elements.Remove(lostItem.Pos);
        }

        _elements[item.Pos] = item;

        return losts;
    }

    /// <summary>
    /// Stores item with the same eviction rules as AddItemReplacing, without the duplicate-id
    /// check, and when a model already exists queues generation of the item once it has downloaded.
    /// </summary>
    public List<ItemDisplay> AddItemAndGenerate(ItemDisplay item)
    {
        List<ItemDisplay> losts = new List<ItemDisplay>();

        foreach (int lostKey in ItemCompatibilityTable.CompatibilityMap[item.Pos])
        {
            ItemDisplay lostItem = _elements.Get(lostKey);
            if (lostItem != null)
            {
                losts.Add(lostItem);
            }
        }

        if (_elements.ContainsKey(item.Pos))
        {
            ItemDisplay _endItem = _elements.Get(item.Pos);
            if (_endItem != null && !losts.Contains(_endItem))
            {
                losts.Add(_endItem);
            }
        }

        foreach (ItemDisplay lostItem in losts)
        {
            _elements.Remove(lostItem.Pos);
        }

        _elements[item.Pos] = item;

        if (this.ModelRoot() != null)
        {
            //加载完成后生成
            AsyncTask.Enqueue(null, item,
                new AsyncTask.TaskPredicate((object context) =>
                {
                    // Holds the task until the item's resources are loaded.
                    return item.IsDone;
                }),
                new AsyncTask.TaskPredicate((object context) =>
                {
                    // The model may have been cleared while the item was loading, so it is checked
                    // again before generating.
                    if (this.ModelRoot() != null)
                    {
                        item.Generate(this, WorldBase.Current().WorldType());
                    }
                    return true;
                }));
        }

        return losts;
    }

    /// <summary>
    /// Returns the first item with that id in dictionary order, or null.
    /// </summary>
    public ItemDisplay FindItemById(int ID)
    {
        foreach (ItemDisplay element in _elements.Values)
        {
            if (element.ID == ID)
            {
                return element;
            }
        }

        return null;
    }

	//设置装备的显示
	public void SetEquipVisible(EquipType type, bool enable)
	{
        // The EquipType value is used directly as the slot number.
        ItemDisplay element = this.GetItemAt((int)type);

		if (element == null)
		{
			return;
		}

		if (null == element.Model)
		{
			return;
		}

		element.Model.SetActiveRecursively(enable);
	}

    public ItemDisplay TakeItemByType(EquipType position)
    {
        return TakeItemAt((int)position);
    }

    /// <summary>
    /// Removes and returns the item at the slot without destroying it; the caller owns it
    /// afterwards.
    /// </summary>
    public ItemDisplay TakeItemAt(int position)
    {
        ItemDisplay display = this.GetItemAt(position);

        if (display != null)
        {
            _elements.Remove(position);
        }

        return display;
    }

	public ItemDisplay GetItemAt(int type)
	{
		ItemDisplay element = null;
		_elements.TryGetValue(type, out element);

		return element;
	}

	public ItemDisplay GetRideItem()
	{
		ItemDisplay characterElement = null;
		// Slot 56 is the slot that the ride methods in this class read.
		_elements.TryGetValue(56, out characterElement);

		return characterElement;
	}

	public CharacterElement GetBodyElementOrNull()
	{
		ItemDisplay characterElement = null;

        _elements.TryGetValue(1, out characterElement);

		return characterElement as CharacterElement;
	}
	
	/// <summary>
	/// Returns null for an empty slot or an item that is not a CharacterElement.
	/// </summary>
	public UnityEngine.Renderer GetRendererAt(int type)
	{
        CharacterElement elem = GetItemAt(type) as CharacterElement;
		if (elem == null)
		{
			return null;
		}
		else
		{
			return elem.CurrentRenderer;
		}
	}

    public int GetItemCount()
    {
        return _elements.Count;
    }

    public void PlayAnimation(string name)
    {
        PlayAnimationWithCallback(name, null);
    }

    /// <summary>
    /// Makes a clip available on the model's Animation component: from the shared cache by
    /// gender-specific key, then by the Both key, else by downloading the first animation template
    /// that matches the name and gender. onAdd is called only after a successful download; a clip
    /// that is already present or found in the cache returns without calling it.
    /// </summary>
    public void PlayAnimationWithCallback(string clipName, LoadCallback onAdd)
    {
        Animation animation = this.AnimationComponent();
        if (null == animation)
        {
            return;
        }
    
        // A clip already on the component needs nothing more.
        if (null != animation[clipName])
        {
            return;
        }

        //同一个性别
        string keyName = clipName + this.CharacterGender().ToString();
        AnimationClip outClip = _clip_map.Get(keyName);
        if (null != outClip)
        {
            animation.AddClip(outClip, outClip.name);

            return;
        }

        //通用动作
        keyName = clipName + Metadata.Gender.Both.ToString();
        outClip = _clip_map.Get(keyName);
        if (null != outClip)
        {
            animation.AddClip(outClip, outClip.name);
            return;
        }
        
        //都没有， 下载
        List<Metadata.AnimationTemplate> list = Metadata.Template.Items<Metadata.AnimationTemplate>();
        foreach (Metadata.AnimationTemplate e in list)
        {
            if (e.name == clipName)
            {
                if (Metadata.Gender.Both == e.gender || this.CharacterGender() == e.gender)
                {
                    //客户端配置路径
                    string path = e.dir + '/' + e.fileName + ".unity3d";
                    //客户端下载AnimationClip
                    _loadingClips.Add(clipName);
                    Game.TryDownloadAssetBundle(path, (web) => {
                        _loadingClips.Remove(clipName);
                        if (web.noerror)
                        {   //看看是否已有缓存
                            // Another download may have cached the same clip meanwhile; then the
                            // cached clip is used and the new bundle is unloaded together with its
                            // loaded assets.
                            keyName = clipName + e.gender.ToString();
                            AnimationClip outclip2 = _clip_map.Get(keyName);
                            if (outclip2 != null)
                            {
                                if (null != animation)
                                {
                                    animation.AddClip(outclip2, clipName);
                                }
                                web.assetBundle.Unload(true);
                                web.Dispose();
                                if (onAdd != null)
                                {
                                    onAdd();
                                }
                                return;
                            }

                            //缓存新下载的动作
                            AnimationClip clip = web.assetBundle.mainAsset as AnimationClip;
                            if (null != clip)
                            {
						        // The key uses the template's gender, so a Both template is cached
						        // under the Both key and reused for either gender.
						        keyName = clipName + e.gender.ToString();
                                clip.name = clipName;
                                _clip_map[keyName] = clip;
                                if (null != animation)
                                {
                                    animation.AddClip(clip, clipName);
                                }
                            }
                            else
                            {
                                DebugLog.Warning("Invalid clipName={0}, path={1}", new object[] { clipName, path });
                            }

                            // Unload(false) frees the bundle but keeps the loaded clip alive for
                            // the shared cache.
                            web.assetBundle.Unload(false);
                            web.Dispose();
                            if (onAdd != null)
                            {
                                onAdd();
                            }
                        }
                    });
                    // Only the first matching template is downloaded.
                    break;
                }
            }
        }
    }

    public void PlayAnimationWrapped(string name, UnityEngine.WrapMode wrapMode)
    {
        PlayAnimationCore(name, false, wrapMode);
    }
	
	/// <summary>
	/// Adds or starts downloading the clip, then plays it from a coroutine once it is available;
	/// removeWeapon is not read.
	/// </summary>
	public void PlayAnimationCore(string name, bool removeWeapon, UnityEngine.WrapMode wrapMode)
	{
		PlayAnimation(name);
		Game.StartCoroutine(PlayAnimationDeley(name, wrapMode));
	}

	/// <summary>
	/// Hides the model while it waits for the Animation component and the clip, then shows it again
	/// and plays the clip. It waits frame by frame, so with no model it keeps waiting until
	/// LoadWorldModel creates one.
	/// </summary>
	private IEnumerator PlayAnimationDeley(string clipName, UnityEngine.WrapMode wrapMode)
	{
        bool actived = true;
        if (null != ModelRoot())
        {
            NGUITools.SetActive(ModelRoot(), false);
            ItemDisplay ride = GetRideItem();
            if (ride != null && null != ride.Model)
            {
                // The ride's visibility is recorded so it can be put back after the model is shown
                // again.
                actived = ride.Model.GetActive();
            }
        }

        Animation anima = AnimationComponent();
        while (null == anima)
        {
            yield return null;
            anima = AnimationComponent();
        }

        //等待动作文件加载
        // A failed download, or a name no template has, adds no clip: the wait ends then.
        while (null != anima && null == anima[clipName] && _loadingClips.Contains(clipName))
        {
            yield return null;
        }

        if (null != ModelRoot())
        {
            NGUITools.SetActive(ModelRoot(), true);
            ItemDisplay ride = GetRideItem();
            if (ride != null && null != ride.Model)
            {
                NGUITools.SetActive(ride.Model, actived);
            }
        }

        if (null != anima)
        {
            anima.wrapMode = wrapMode;
            // A running animation is blended into the new clip; otherwise all others are stopped
            // and the clip starts at once.
            if (anima.isPlaying)
            {
                anima.CrossFade(clipName);
            }
            else
            {  
                anima.Play(clipName, PlayMode.StopAll);
            }
            anima.cullingType = AnimationCullingType.BasedOnRenderers;
        }
	}

    //返回AnimationClip，可能为null
    public AnimationClip GetAnimationClip(string name)
    {
        Animation animation = this.AnimationComponent();
        if (null == animation)
        {
            return null;
        }

        AnimationClip clip = _clip_map.Get(name + this.CharacterGender().ToString());

        if (null == clip)
        {
            clip = _clip_map.Get(name + Metadata.Gender.Both.ToString());
        }

        animation.clip = clip;

        return clip;
    }

    //设置挂件位置
    public void SetAIPosition(Vector3 pos)
    {
        foreach (ItemDisplay element in _elements.Values)
        {
            Adorment adorment = element as Adorment;
            if (null != adorment)
            {
                adorment.SetAIObjectPosition(pos);
            }
        }
    }

    //按世界类型生成模型
    public void LoadWorldModel(WorldType type)
    {
        if (!AreItemsReady())
        {
            return;
        }

        if (null == this.ModelRoot())
        {
            // Instantiates the skeleton bundle's main asset and re-indexes the bones, because
            // items attach to the bones of this new instance.
            this.ModelRoot(UnityEngine.Object.Instantiate(this.CurrentWebItem.assetBundle.mainAsset) as GameObject);

            //重新定位骨骼
            BonesFormat();
        }

        if(null == this.ModelRoot().GetComponent<Animation>())
        {
            // Added here so that AnimationComponent, and with it PlayAnimationDeley, finds a
            // component on every model built through this path.
            this.ModelRoot().AddComponent<Animation>();
        }

        List<ItemDisplay> losts = new List<ItemDisplay>();

        //移除无效的装备
        foreach (ItemDisplay element in _elements.Values)
        {
            Adorment adorment = element as Adorment;
            if (null != adorment)
            {
                // Mesh-only adornments need no bone or render object, so only the others are
                // checked.
                if(!adorment.IsOnlyMesh)
                {
                    if (null == adorment.BoneName || null == adorment.Renderobject)
                    {
                        losts.Add(element);
                        DebugLog.Warning("~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~ItemID: {0}  {1} bonenames or rendererobject is null!", new object[] { adorment.ID, adorment.Path });
                    }
                }
            }
            else
            {
                FlyAdornment flyAdor = element as FlyAdornment;
                if (null != flyAdor)
                {
                    if (!flyAdor.IsOnlyMesh)
                    {
                        if (null == flyAdor.BoneName || null == flyAdor.Renderobject)
                        {
                            losts.Add(element);
                            DebugLog.Warning("~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~ItemID: {0}  {1} bonenames or rendererobject is null!", new object[] { flyAdor.ID, flyAdor.Path });
                        }
                    }
                }
                else
                {
                    CharacterElement characterElement = element as CharacterElement;
                    if (null != characterElement)
                    {
                        if (null == characterElement.BoneName || null == characterElement.Renderobject)
                        {
                            losts.Add(element);
                            DebugLog.Warning("~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~ItemID: {0}  {1} bonenames or rendererobject is null!", new object[] { characterElement.ID, characterElement.Path });
                        }
                    }
                }
            }
        }

        foreach (ItemDisplay element in losts)
        {
            // Invalid items are dropped from the table without being destroyed.
            _elements.Remove(element.Pos);
        }

        foreach (ItemDisplay element in _elements.Values)
        {
            element.Generate(this, type);
        }
    }

	/// <summary>
	/// Returns the template of the first flying adornment in dictionary order, or null if there is
	/// none or its id has no such template.
	/// </summary>
	public FlyAdornmentTemplate GetFlyTemplate()
	{
		FlyAdornment fly = null;
		foreach (ItemDisplay element in _elements.Values)
		{
			fly = element as FlyAdornment;

			if (fly != null)
			{
				break;
			}
		}

		FlyAdornmentTemplate tmp = null;
		if (fly != null)
		{
			tmp = Template.GetValue(fly.ID) as FlyAdornmentTemplate;
		}
		
		return tmp;
	}

	/// <summary>
	/// Returns the first ride item's template cast to FlyAdornmentTemplate, or null.
	/// </summary>
	public FlyAdornmentTemplate GetRideTemplate()
	{
		RideAdorment ride = null;
		foreach (ItemDisplay element in _elements.Values)
		{
			if (element as RideAdorment != null)
			{
				ride = element as RideAdorment;
				break;
			}
		}

		if (ride == null)
		{
			return null;
		}

        return ride.AdorTemplate as FlyAdornmentTemplate;
	}

    //获取骑乘物对应的交互动作ID
    public int FindInteractiveActionId()
    {
        int equid = this.GetRideId();

        foreach (global::Metadata.NonDanceActionRestrictTemplate temp in non_dance_actions)
        {
            if (temp.restrict_type == 0)
            {
                int templateEquid = temp.equip_id[0];

                if (equid == templateEquid)
                {
                    int restrict_id = temp.id;

                    foreach (global::Metadata.NonDanceActionInteractiveTemplate tmp2 in equip_actions)
                    {
                        if (tmp2.action_restrict == restrict_id)
                        {   //即为action ID
                            return tmp2.id;
                        }
                    }
                }
            }
        }

        return -1;
    }

    /// <summary>
    /// Returns the id of the first ride item in dictionary order, or -1 when none is equipped.
    /// </summary>
    public int GetRideId()
    {
        RideAdorment ride = null;
        foreach (ItemDisplay element in _elements.Values)
        {
            if (element as RideAdorment != null)
            {
                ride = element as RideAdorment;
                break;
            }
        }

        if (ride == null)
        {
            return -1;
        }

        return ride.ID;
    }


    //角色动作文件处理
    public FlyAdornmentTemplate.FlyActions GetActionsForMount(MountType mountType)
    {
        switch (mountType)
        {
        case MountType.Fly:
            {
                FlyAdornmentTemplate ab = this.GetFlyTemplate();
                if (ab != null)
                {
                    return FlyActionSelector.SelectByGender(ab, this.CharacterGender());
                }
                break;
            }
        case MountType.Ride:
            {
                FlyAdornmentTemplate ab = this.GetRideTemplate();
                if (ab != null)
                {
                    return FlyActionSelector.SelectByGender(ab, this.CharacterGender());
                }
                break;
            }
        }
        return null;
    }

    /// <summary>
    /// Uses the mount type derived from equipped items, where a ride takes precedence over a flying
    /// adornment.
    /// </summary>
    public FlyAdornmentTemplate.FlyActions GetCurrentActions()
    {
        MountType actionType = this.CurrentMountType();
        switch (actionType)
        {
        case MountType.Fly:
            {
                FlyAdornmentTemplate ab = this.GetFlyTemplate();
                return FlyActionSelector.SelectByGender(ab, this.CharacterGender());
            }
        case MountType.Ride:
            {
                FlyAdornmentTemplate ab = this.GetRideTemplate();
                return FlyActionSelector.SelectByGender(ab, this.CharacterGender());
            }
        }
        return null;
    }

    public FlyAdornmentTemplate GetCurrentTemplate()
    {
        MountType actionType = this.CurrentMountType();

        switch (actionType)
        {
        case MountType.Fly:
            {
                return this.GetFlyTemplate();
            }
        case MountType.Ride:
            {
                return this.GetRideTemplate();
            }
        }

        return null;
    }

    /// <summary>
    /// Passes whether the character is male along with the state, so the ride's controller can vary
    /// by gender.
    /// </summary>
    public void ChangeModelState(tp_GFXStateController.StateType type)
    {
        ItemDisplay element = this.GetRideItem();

        if (element != null && null != element.Model)
        {
            tp_GFXStateController component = element.Model.GetComponent<tp_GFXStateController>();

            if (null != component)
            {
                component.ChangeState(type, this.CharacterGender() == Metadata.Gender.Male);
            }
        }
    }

    //销毁角色模型
    public void ClearModel()
    {
        if (null == this.ModelRoot())
        {
            return;
        }

        MonoBehaviour[] behaviours = this.ModelRoot().GetComponents<MonoBehaviour>();
        foreach (MonoBehaviour behaviour in behaviours)
        {
            UnityEngine.Object.Destroy(behaviour);
        }

        foreach (ItemDisplay element in _elements.Values)
        {
            element.DestroyObject();
        }

        if (null != this.ModelRoot())
        {
            if (null != this.ModelRoot().rigidbody)
            {
                UnityEngine.Object.DestroyObject(this.ModelRoot().rigidbody);
            }
            UnityEngine.Object.DestroyObject(this.ModelRoot());
        }

        this.ModelRoot(null);
        // CancelDownloads marks a refresh as pending; the next line clears that mark, so after
        // ClearModel nothing is left pending.
        CancelDownloads();
        this.IsRefreshPending(false);
    }

    public void ClearItems()
    {
        _elements.Clear();
    }

    //取出所有非基础部位的部件
    public void CollectRemovable(List<ItemDisplay> removed)
    {
        List<int> positions = new List<int>();
        foreach (ItemDisplay element in _elements.Values)
        {
            if (!ItemCompatibilityTable.BaseItemTypes.Contains(element.Pos))
            {
                removed.Add(element);
                positions.Add(element.Pos);
            }
        }

        foreach (int position in positions)
        {
            _elements.Remove(position);
        }
    }

    /// <summary>
    /// Marks the builder as waiting to be rebuilt and cancels the download of every item.
    /// </summary>
    public void CancelDownloads()
    {
        this.IsRefreshPending(true);
        foreach (ItemDisplay element in _elements.Values)
        {
            element.CancelDownload();
        }
    }

    public void ReleaseFromCatalog()
    {
        DefaultEquips.ApplyDefaultEquips(this);
    }

    //复制另一个角色的部件到空闲部位
    public void CopyItemsFrom(AvatarBuilder other)
    {
        if (other == null)
        {
            return;
        }

        foreach (ItemDisplay element in other)
        {
            bool occupied = false;
            if (this.GetItemAt(element.Pos) != null)
            {
                occupied = true;
            }
            else
            {
                foreach (int position in ItemCompatibilityTable.CompatibilityMap[element.Pos])
                {
                    if (this.GetItemAt(position) != null)
                    {
                        occupied = true;
                        break;
                    }
                }
            }

            if (!occupied)
            {
                this.AddItemReplacing(element.Clone());
            }
        }
    }

    //初始化角色骨骼
    private void BonesFormat()
    {
        if (null == this.ModelRoot())
        {
            return;
        }

        //清除默认骨骼节点
        foreach (Transform boneTransform in _bones.Values)
        {
            if (null != boneTransform && null != boneTransform.gameObject)
            {
                UnityEngine.Object.Destroy(boneTransform.gameObject);
            }
        }
        _bones.Clear();

        //从骨架中获取骨骼
        Transform[] boneTransforms = this.ModelRoot().GetComponentsInChildren<Transform>();

        foreach (Transform boneTransform in boneTransforms)
        {
            //脖子骨骼
            if (boneTransform.name == "bip_Neck")
            {
                _bip_Neck = boneTransform;
            }

            //载入骨骼
            if (_bones.ContainsKey(boneTransform.name))
            {
                continue;
            }
            _bones.Add(boneTransform.name, boneTransform);
        }
    }

    //读取角色骨架文件
    private static void ModelSourceInit()
    {
        if (FORM_INITED)
        {
            return;
        }

        //骨架文件信息表
        CharacterBonePathConfig characterBoneConfig = Config.Item<CharacterBonePathConfig>();

        //角色骨架
        for (int i = 0; i < 4; ++i)
        {
            int tempI = i;
            //下载 角色骨骼文件
            Game.TryDownloadAssetBundle(characterBoneConfig.maleBonePaths[tempI], (web) => {
                // The slot stays null on a failed download, and because the flag is already set no
                // new download is started for it.
                _muscularBundles[tempI] = (web.noerror ? web : null);
            });
            Game.TryDownloadAssetBundle(characterBoneConfig.femaleBonePaths[tempI], (web) => {
                _femaleMuscularBundles[tempI] = (web.noerror ? web : null);
            });
        }
        // The flag is set before any download finishes, so CurrentWebItem stays null until the
        // callbacks store the bundles.
        FORM_INITED = true;
    }

    //开始下载骨架和部件
    public void StartDownloads()
    {
        //获取骨架资源
        if (this.CurrentWebItem == null)
        {
            ModelSourceInit();
        }

        foreach (ItemDisplay element in _elements.Values)
        {
            element.StartDownload();
        }
    }

    /// <summary>
    /// Returns true only when a skeleton bundle exists and every item reports done; each call
    /// restarts the item downloads through StartDownloads.
    /// </summary>
    public bool AreItemsReady()
    {
    	if (this.CurrentWebItem == null)
    	{
    	    ModelSourceInit();
    	    return false;
    	}

    	this.StartDownloads();

    	foreach (ItemDisplay element in _elements.Values)
    	{
    	    if (!element.IsDone)
    	    {
    	        return false;
    	    }
    	}

    	return true;
    }

    /// <summary>
    /// Copies only CharacterElement items, using SimpleClone, into a new builder of the same
    /// gender; the clone's age group is Adult.
    /// </summary>
    public AvatarBuilder CloneBodyOnly()
    {
        AvatarBuilder clone = new AvatarBuilder(this.CharacterGender());
        foreach(ItemDisplay element in _elements.Values)
        {
            if(!(element is CharacterElement))
            {
                continue;
            }
			
			ItemDisplay item = element.SimpleClone();
			clone._elements.Add(element.Pos, item);
		}
        return clone;
    }

    /// <summary>
    /// Clones every item into a new builder of the same gender; the age group is not copied, so the
    /// clone is Adult.
    /// </summary>
    public AvatarBuilder CloneAll()
    {
        AvatarBuilder clone = new AvatarBuilder(this.CharacterGender());
        foreach (ItemDisplay element in _elements.Values)
        {
            ItemDisplay item = element.Clone();
            clone._elements.Add(element.Pos, item);
        }
        return clone;
    }

    /// <summary>
    /// Uses Dictionary.Add, which throws ArgumentException if a slot is already filled here;
    /// otherwise every item is cloned in and true is returned.
    /// </summary>
    public bool MergeItems(AvatarBuilder eles)
    {
        foreach (ItemDisplay element in eles._elements.Values)
        {
            ItemDisplay item = element.Clone();
            _elements.Add(element.Pos, item);
        }
        return true;        
    }

    //清除舞蹈动作文件缓存
    public static void ClearDanceClips()
    {
        List<string> list = new List<string>();
        foreach (string key in _clip_map.Keys)
        {
            if (key.Contains("dance"))
            {
                list.Add(key);
            }
        }
        
        foreach (string str in list)
        {
            _clip_map.Remove(str);
        }
    }

	//脖子骨骼
	public Transform NeckBone()
	{
		// Set by BonesFormat; it keeps the previous model's bone until the next model is indexed.
		return this._bip_Neck;
	}

	public Animation AnimationComponent()
	{
		GameObject model = this.ModelRoot();
		if (null == model)
		{
			return null;
		}

		// Null when there is no model or the model has no Animation component yet.
		return model.animation;
	}

	//客户端模型的骨骼对象缓存
	public Dictionary<string, Transform> BoneMap()
	{
		return this._bones;
	}

    public bool HasFlyAdornment()
    {
        foreach (ItemDisplay element in _elements.Values)
        {
            if (element is FlyAdornment)
            {
                return true;
            }
        }
        return false;
    }

    public bool HasRideAdornment()
    {
        foreach (ItemDisplay element in _elements.Values)
        {
            if (element is RideAdorment)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// A ride is checked first, so a builder with both a ride and a flying adornment reports Ride.
    /// </summary>
    public MountType CurrentMountType()
    {
        if (this.HasRideAdornment())
        {
            return MountType.Ride;
        }
        else if (this.HasFlyAdornment())
        {
            return MountType.Fly;
        }
        else
        {
            return MountType.None;
        }
    }

    public virtual void OnItemChanged(IvtrItem item, MountType mountType, int index)
    {
    }

	public GameObject ModelRoot()
	{
		return _model;
	}

	private void ModelRoot(GameObject value)
	{
		_model = value;
	}

	public Gender CharacterGender()
	{
		return _gender;
	}

	public void CharacterGender(Gender value)
	{
		_gender = value;
	}

	public bool IsRefreshPending()
	{
		return _isRefreshPending;
	}

	private void IsRefreshPending(bool value)
	{
		_isRefreshPending = value;
	}

	/// <summary>
	/// An override set through SetWebOverride comes first; otherwise the shared bundle for this
	/// gender is indexed by the age group's numeric value, for example Infant = 2 picks the third
	/// bundle, and stays null until its download completes.
	/// </summary>
	public WebItem CurrentWebItem
	{
		get
		{
			if (_muscularBundle != null)
			{
				return _muscularBundle;
			}

			return this.CharacterGender() == Gender.Male ? _muscularBundles[(int)_veiwType] : _femaleMuscularBundles[(int)_veiwType];
		}
	}

	/// <summary>
	/// The numeric values index the skeleton bundle arrays in CurrentWebItem, which ModelSourceInit
	/// fills for indexes 0 to 3.
	/// </summary>
	public enum AgeGroup
	{
		Adult = 0,
		Cradle = 1,
		Infant = 2,
		Child = 3,
		Toddler = 4,
	}

	public enum MountType
	{
		None = 0,
		Fly = 1,
		Ride = 2,
	}

	public delegate void LoadCallback();
}
}
