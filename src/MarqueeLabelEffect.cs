/*
 * Scrolls a UILabel through a clip rectangle, normally its UIPanel's clip range, wrapping it to
 * the opposite side once it passes out, and for gapped repeats fills the space with pooled copies
 * of the label kept SpaceX apart. Measurement is lazy: changing the text sets _cachedSize.x to -1,
 * and the next read of Extent measures the text, works out the copy count and wrap distance, and
 * moves the label to its start position. Update then shifts the label by speed times frame time
 * while there is text, a clip width above zero and a label. Text no wider than the clip stays
 * still.
 */
using System.Collections.Generic;
using UnityEngine;

public class MarqueeLabelEffect : MonoBehaviour
{
  private float distX = 0.0f;
  public Vector2 _cachedSize;
  public Vector2 _speed = Vector2.zero;
  public Vector4 _cachedClipRange = new Vector4(-1f, 0.0f, 0.0f, 0.0f);
  private List<UILabel> _labels = new List<UILabel>();
  private bool _useClipPanel = true;
  public Transform _transform;
  public UILabel _cachedTarget;
  public UIPanel _cachedUIPanel;
  private float _wholeSizeX;
  private Vector2 _selfClipSize;
  public UILabel _target;
  public string _cachedText;
  public bool _needMove;
  private Vector3 _origPosition;
  private MarqueeLabelEffect.LabelPool _pool;

  private string _text
  {
    get
    {
      return this._cachedText;
    }
    set
    {
      // A real change forces a new measurement through Extent; _needMove is set here and corrected
      // by RefreshSize.
      if (this._cachedText != value)
      {
        this._cachedSize.x = -1f;
        this._needMove = true;
      }
      this._cachedText = value;
    }
  }

  public static MarqueeLabelEffect MakeMarqueeLabel(UILabel label)
  {
    return MarqueeLabelEffect.MakeMarqueeLabel(label, string.Empty);
  }

  public static MarqueeLabelEffect MakeMarqueeLabel(UILabel label, string text)
  {
    return MarqueeLabelEffect.MakeMarqueeLabel(label, text, -50f);
  }

  public static MarqueeLabelEffect MakeMarqueeLabel(UILabel label, string text, float speed)
  {
    return MarqueeLabelEffect.MakeMarqueeLabel(label, text, speed, -1f);
  }

  /// <summary>
  /// Reuses an effect already on the label. The pivot is centred because every extent here is a
  /// half-size around the label's position. The defaults are speed -50, which scrolls left, and
  /// space -1, which means no copies.
  /// </summary>
  public static MarqueeLabelEffect MakeMarqueeLabel(UILabel label, string text, float speed, float space)
  {
    MarqueeLabelEffect marqueeLabelEffect = label.gameObject.GetComponent<MarqueeLabelEffect>();
    if (marqueeLabelEffect == null)
      marqueeLabelEffect = label.gameObject.AddComponent<MarqueeLabelEffect>();
    label.pivot = UIWidget.Pivot.Center;
    marqueeLabelEffect.speedx = speed;
    marqueeLabelEffect.text = text;
    marqueeLabelEffect.SpaceX = space;
    return marqueeLabelEffect;
  }

  /// <summary>
  /// The pool clones this same label, so copies carry its components and settings.
  /// </summary>
  private void Awake()
  {
    this._pool = new MarqueeLabelEffect.LabelPool(this.GetComponent<UILabel>());
  }

  private void Update()
  {
    // A zero clip width includes the case where no clip panel was found and the range is still its
    // (-1,0,0,0) start value.
    if (ExtendedString.IsNullOrEmpty(this._text) || this.ClipRange.z <= 0.0 || !(this.Target != null))
      return;
    this.Move(Time.deltaTime);
  }

  private void Move(float delta)
  {
    Vector2 vector2 = delta * this._speed;
    Vector3 localPosition = this.CachedTransform.localPosition;
    float num1 = localPosition.x + vector2.x;
    float num2;
    float num3 = localPosition.x = num1;
    localPosition.y = num2 = localPosition.y + vector2.y;
    // Horizontal wrap: once the label's right edge passes the clip's left edge it jumps right by
    // _wholeSizeX, and the reverse on the other side. With the clip centred at 0, width 200,
    // extent 150 and no copies, _wholeSizeX is 350, so once x drops below -250 the label jumps to
    // about 100.
    if ((double) num3 + this.Extent.x < this.ClipRange.x - this.ClipRange.z / 2.0)
      localPosition.x += this._wholeSizeX;
    else if ((double) num3 - this.Extent.x > this.ClipRange.x + this.ClipRange.z / 2.0)
      localPosition.x -= this._wholeSizeX;
    // Vertically the jump is the clip height plus the full label height.
    if ((double) num2 + this.Extent.y < this.ClipRange.y - this.ClipRange.w / 2.0)
      localPosition.y += (float) (this.ClipRange.w + 2.0 * this.Extent.y);
    else if ((double) num2 - this.Extent.y > this.ClipRange.y + this.ClipRange.w / 2.0)
      localPosition.y -= (float) (this.ClipRange.w + 2.0 * this.Extent.y);
    // Text that doesn't need to move keeps its position; the moved value is discarded but the
    // copies are still laid out.
    if (!this._needMove)
      localPosition = this.CachedTransform.localPosition;
    this.CachedTransform.localPosition = localPosition;
    this.RefreshLabelPos(localPosition);
  }

  private void RefreshLabelCount()
  {
    int num = 0;
    // Copies are used only with a positive spacing and text that needs to move. The count is the
    // number of periods (full width 2*extent plus SpaceX) needed to cover one period plus the
    // clip, minus the main label, and at least 1. Width 300, spacing 50 and clip 200 give
    // ceil(550/350)-1 = 1 copy and a wrap distance of 2*350 = 700.
    if ((double) this.SpaceX <= 0.0 || !this._needMove)
    {
      num = 0;
      this._wholeSizeX = this.ClipRange.z + this._cachedSize.x;
    }
    else
    {
      num = Mathf.CeilToInt(((float) (2.0 * this._cachedSize.x + (double) this.SpaceX + this.ClipRange.z) / (float) (2.0 * this._cachedSize.x + (double) this.SpaceX))) - 1;
      if (num < 1)
        num = 1;
      this._wholeSizeX = (float) ((num + 1) * (this._cachedSize.x * 2.0 + (double) this.SpaceX));
    }
    int count1 = this._labels.Count;
    // The list grows from the pool or shrinks from the front, returning surplus labels to the
    // pool, and then every copy gets the current text.
    for (int index = 0; index < num - count1; ++index)
      this._labels.Add(this._pool.Obtain());
    int count2 = this._labels.Count;
    for (int index = 0; index < count2 - num; ++index)
    {
      this._pool.Release(this._labels[0]);
      this._labels.RemoveAt(0);
    }
    for (int index = 0; index < num; ++index)
      this._labels[index].text = this._text;
  }

  private void RefreshLabelPos(Vector3 mainPos)
  {
    int count = this._labels.Count;
    if (count == 0)
      return;
    int num = 0;
    // Copies go one period apart to the left of the main label while still inside the clip's left
    // edge widened by spacing and extent, then to the right up to the matching right bound; any
    // left over are parked at that left bound, outside the visible area.
    Vector3 vector3 = new Vector3(mainPos.x - (this.Extent.x * 2f + this.SpaceX), mainPos.y, mainPos.z);
    while (vector3.x > this.ClipRange.x - this.ClipRange.z / 2.0 - (double) this.SpaceX - this.Extent.x && num < count)
    {
      this._labels[num].transform.localPosition = vector3;
      vector3.x -= (float) ((double) this.SpaceX + 2.0 * this.Extent.x);
      ++num;
    }
    vector3.x = mainPos.x + (this.Extent.x * 2f + this.SpaceX);
    while (vector3.x < this.ClipRange.x + this.ClipRange.z / 2.0 + (double) this.SpaceX + this.Extent.x && num < count)
    {
      this._labels[num].transform.localPosition = vector3;
      vector3.x += (float) ((double) this.SpaceX + 2.0 * this.Extent.x);
      ++num;
    }
    vector3.x = (float) (this.ClipRange.x - this.ClipRange.z / 2.0 - (double) this.SpaceX - this.Extent.x);
    for (int index = num; index < this._labels.Count; ++index)
      this._labels[index].transform.localPosition = vector3;
  }

  private Vector2 RefreshSize()
  {
    // The printed size is halved into an extent and scaled by the local scale, so it is in the
    // same space as the clip range.
    Vector2 vector2 = this.Target.font.CalculatePrintedSize(this._text, false, UIFont.SymbolStyle.Colored) / 2f;
    vector2.x *= this.CachedTransform.localScale.x;
    vector2.y *= this.CachedTransform.localScale.y;
    this.Target.text = this._text;
    Debug.Log("Marqueen text: " + this._text + "; Extent:(" + vector2.x + "," + vector2.y + ")");
    this._wholeSizeX = this.ClipRange.z + vector2.x;
    // Movement is needed only when the full width exceeds the clip width, as with 300-wide text in
    // a 200-wide clip.
    this._needMove = this.ClipRange.z < vector2.x * 2.0;
    return vector2;
  }

  private void ResetPosition()
  {
    // Scrolling left starts with the label's left edge on the clip's left edge, scrolling right
    // with its right edge on the clip's right edge; downward starts at the top and upward at the
    // bottom. An axis that doesn't scroll keeps the recorded position.
    Vector3 origPosition = this._origPosition;
    if ((double) this.speedx == 0.0 || !this._needMove)
      Debug.Log("Marquee no x");
    else if ((double) this.speedx < 0.0)
      origPosition.x = this.ClipRange.x - this.ClipRange.z / 2f + this._cachedSize.x;
    else if ((double) this.speedx > 0.0)
      origPosition.x = this.ClipRange.x + this.ClipRange.z / 2f - this._cachedSize.x;
    if ((double) this.speedy == 0.0 || !this._needMove)
      Debug.Log("Marquee no y");
    else if ((double) this.speedy < 0.0)
      origPosition.y = this.ClipRange.y + this.ClipRange.w / 2f - this._cachedSize.y;
    else if ((double) this.speedy > 0.0)
      origPosition.y = this.ClipRange.y - this.ClipRange.w / 2f + this._cachedSize.y;
    this.RefreshLabelPos(origPosition);
    this.CachedTransform.localPosition = origPosition;
  }

  public string text
  {
    get
    {
      return this._text;
    }
    set
    {
      this._text = value;
      if (ExtendedString.IsNullOrEmpty(this._text))
        this.enabled = false;
      else
        this.enabled = true;
    }
  }

  public float speedx
  {
    get
    {
      return this._speed.x;
    }
    set
    {
      this._speed.x = value;
    }
  }

  public float speedy
  {
    get
    {
      return this._speed.y;
    }
    set
    {
      this._speed.y = value;
    }
  }

  public float SpaceX
  {
    get
    {
      return this.distX;
    }
    set
    {
      this.distX = value;
      // Copies are recomputed at once only when a size is already measured; otherwise Extent does
      // it on its next measurement.
      if (this._cachedSize.x <= 0.0)
        return;
      this.RefreshLabelCount();
    }
  }

  private Vector4 ClipRange
  {
    get
    {
      // A negative x marks the range as not yet read; the panel's clip range is copied once and
      // then reused.
      if (this._cachedClipRange.x < 0.0)
      {
        if (this.ClipPanel != null && this._useClipPanel)
          this._cachedClipRange = this.ClipPanel.clipRange;
        else if (!this._useClipPanel)
          this._cachedClipRange = new Vector4(this.CachedTransform.localPosition.x, this.CachedTransform.localPosition.y, this._selfClipSize.x, this._selfClipSize.y);
      }
      return this._cachedClipRange;
    }
  }

  private UIPanel ClipPanel
  {
    get
    {
      if (this._cachedUIPanel == null)
        this._cachedUIPanel = UIPanel.Find(this.transform);
      return this._cachedUIPanel;
    }
  }

  private UILabel Target
  {
    get
    {
      if (this._cachedTarget == null)
        this._cachedTarget = this.gameObject.GetComponent<UILabel>();
      return this._cachedTarget;
    }
  }

  /// <summary>
  /// Every access also records the current local position in _origPosition, which ResetPosition
  /// starts from.
  /// </summary>
  private UnityEngine.Transform CachedTransform
  {
    get
    {
      if (this._transform == null)
        this._transform = this.transform;
      this._origPosition = this._transform.localPosition;
      return this._transform;
    }
  }

  private Vector2 Extent
  {
    get
    {
      // Order matters: RefreshSize supplies the size and _needMove that RefreshLabelCount uses,
      // and ResetPosition then places the copies it created. The size is stored before the other
      // two run, so their own reads of Extent don't measure again.
      if (this._cachedSize.x < 0.0 && this.Target != null)
      {
        this._cachedSize = this.RefreshSize();
        this.RefreshLabelCount();
        this.ResetPosition();
      }
      return this._cachedSize;
    }
  }

  private class LabelPool
  {
    private List<UILabel> _freeLabels = new List<UILabel>();
    private UILabel _template;

    public LabelPool(UILabel template)
    {
      this._template = template;
    }

    public UILabel Obtain()
    {
      if (this._freeLabels.Count > 0)
      {
        UILabel label = this._freeLabels[0];
        label.gameObject.SetActive(true);
        this._freeLabels.RemoveAt(0);
        return label;
      }
      // When no free label is left, the template is cloned under the same parent with the same
      // local transform; the clone's own marquee effect is destroyed immediately so only the
      // original drives scrolling.
      GameObject gameObject = UnityEngine.Object.Instantiate((UnityEngine.Object) this._template.gameObject) as GameObject;
      gameObject.name = ".shadowlabel";
      gameObject.transform.parent = this._template.transform.parent;
      ExtendedTransform.SetLocalTransform(gameObject.transform, this._template.transform);
      MarqueeLabelEffect component = gameObject.transform.GetComponent<MarqueeLabelEffect>();
      if (component != null)
        UnityEngine.Object.DestroyImmediate(component);
      return gameObject.GetComponent<UILabel>();
    }

    public void Release(UILabel label)
    {
      // Released labels are hidden rather than destroyed, and Obtain hands out the oldest released
      // one first.
      label.gameObject.SetActive(false);
      this._freeLabels.Add(label);
    }
  }
}
