/*
 * Lays visible rows out in a single column or row and sizes each one by how close it sits to a
 * focus point inside the viewport. During ArrangeItems, a running cursor walks the list. For each
 * row, its centre gives a closeness value from 0 to 1, which sets the layout scale between
 * minScale and maxScale. The row's cross-axis coordinate is aligned to the viewport, its offset is
 * interpolated between minOffset and maxOffset, and the cursor then advances by the rescaled size
 * plus space. Any move larger than 0.001 marks the view dirty, so the sizes are recomputed while
 * scrolling.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIDynamicListView : UIListView
{
	public enum DynamicLayoutStyle
	{
		Vertical,
		Horizontal
	}
	public enum AlignMode
	{
		Start,
		End,
		Center
	}

	public UIDynamicListView.DynamicLayoutStyle layoutStyle;

	public float space = 10f;

	public Vector2 minScale = new Vector2(1f, 1f);

	public Vector2 maxScale = new Vector2(1f, 1f);

	public Vector3 minOffset = new Vector3(0f, 0f, 0f);

	public Vector3 maxOffset = new Vector3(0f, 0f, 0f);

	/// <summary>
	/// Focus point as fractions of the clip width and height, measured from the viewport's top-left
	/// corner.
	/// </summary>
	public Vector2 maxPoint = new Vector2(0.5f, 0.5f);

	public UIDynamicListView.AlignMode align = UIDynamicListView.AlignMode.Center;

	protected override bool IsItemSelectable(DanceGame.ListItemProxy proxy)
	{
		return true;
	}

	protected override bool _selectSpringFixX
	{
		get
		{
			return layoutStyle == UIDynamicListView.DynamicLayoutStyle.Vertical;
		}
		set
		{
			base._selectSpringFixX = value;
		}
	}

	protected override bool _selectSpringFixY
	{
		get
		{
			return layoutStyle == UIDynamicListView.DynamicLayoutStyle.Horizontal;
		}
		set
		{
			base._selectSpringFixX = value;
		}
	}

	protected override void PostMove(float x, float y)
	{
		if (Mathf.Abs(x) > 0.001f || Mathf.Abs(y) > 0.001f)
		{
			base.Dirty = true;
		}
	}

	/// <summary>
	/// Overwrites the cross-axis coordinate of the cursor. Example, vertical layout with a clip
	/// width of 400 and an item width of 100: Start gives x = 0, Center gives 150 and End gives
	/// 300. In a horizontal layout, y ranges from -(clip height - item height) for Start up to 0
	/// for End.
	/// </summary>
	private void AlignAdjust(DanceGame.ListItemProxy item, ref float x, ref float y)
	{
		Vector2 itemSize = item.GetScaledItemSize();
		Vector4 clipRect = GetClipRect();
		float num = clipRect.z;
		float num2 = itemSize.x;
		if (this.layoutStyle == UIDynamicListView.DynamicLayoutStyle.Horizontal)
		{
			num = clipRect.w;
			num2 = itemSize.y;
		}
		float num3 = 0f;
		switch (this.align)
		{
		case UIDynamicListView.AlignMode.Start:
			num3 = -(num - num2) / 2f;
			break;
		case UIDynamicListView.AlignMode.End:
			num3 = (num - num2) / 2f;
			break;
		case UIDynamicListView.AlignMode.Center:
			num3 = 0f;
			break;
		}
		if (this.layoutStyle == UIDynamicListView.DynamicLayoutStyle.Horizontal)
		{
			y = -((clipRect.w - itemSize.y) / 2f);
			y += num3;
		}
		else
		{
			x = (clipRect.z - itemSize.x) / 2f;
			x += num3;
		}
	}

	/// <summary>
	/// Converts the fractions into a list-space offset, negating y because list y grows downward.
	/// Example: (0.5,0.5) on a 400x300 clip gives (200,-150).
	/// </summary>
	private Vector2 GetMaxPoint(Vector2 point)
	{
		Vector4 clipRect = GetClipRect();
		point.x *= clipRect.z;
		point.y *= -clipRect.w;
		return point;
	}

	/// <summary>
	/// Falls linearly from 1 at mid to 0 at a distance of maxAbove above it or maxBelow below it.
	/// Example: val 150, mid 100, maxAbove 200 gives 1 - 50/200 = 0.75. Beyond the limit the result
	/// is 0.
	/// </summary>
	private float GetPercentage(float val, float mid, float maxAbove, float maxBelow)
	{
		float num = val - mid;
		float num2 = maxAbove;
		if (num < 0f)
		{
			num2 = maxBelow;
		}
		num = Mathf.Abs(num);
		if (Mathf.Abs(num) > num2)
		{
			Debug.Log(string.Concat(new object[]
			{
				"delta,",
				num,
				", scale,",
				num2
			}));
			return 0f;
		}
		return 1f - Mathf.Abs(num) / num2;
	}

	private Vector2 GetItemPercent(DanceGame.ListItemProxy proxy, float x, float y, Vector2 max)
	{
		return this.GetPointPercent(x, y, 0f, 0f, max);
	}

	/// <summary>
	/// Clamps the focus fractions to [-1,1] and turns the point into viewport-relative coordinates.
	/// Each axis is 0 when the point, widened by the item size, leaves the viewport. GetItemPercent
	/// passes a size of 0, so only the item's centre is tested.
	/// </summary>
	private Vector2 GetPointPercent(float x, float y, float itemHeight, float itemWidth, Vector2 max)
	{
		max.x = Mathf.Max(max.x, -1f);
		max.x = Mathf.Min(max.x, 1f);
		max.y = Mathf.Max(max.y, -1f);
		max.y = Mathf.Min(max.y, 1f);
		Vector2 zero = Vector2.zero;
		Vector4 clipRect = GetClipRect();
		Vector2 maxPoint = this.GetMaxPoint(max);
		float val = x + base.Position.x;
		float val2 = y + base.Position.y;
		if (x - itemWidth / 2f < -base.Position.x || x + itemWidth / 2f > -base.Position.x + clipRect.z)
		{
			zero.x = 0f;
		}
		else
		{
			zero.x = this.GetPercentage(val, maxPoint.x, clipRect.z - maxPoint.x - itemWidth / 2f, maxPoint.x - itemWidth / 2f);
		}
		if (y - itemHeight / 2f < -base.Position.y - clipRect.w || y + itemHeight / 2f > -base.Position.y)
		{
			zero.y = 0f;
		}
		else
		{
			zero.y = this.GetPercentage(val2, maxPoint.y, -maxPoint.y - itemHeight / 2f, clipRect.w + maxPoint.y - itemHeight / 2f);
		}
		if (zero.x > 1f)
		{
			zero.x = 1f;
		}
		else if (zero.x < 0f)
		{
			zero.x = 0f;
		}
		if (zero.y > 1f)
		{
			zero.y = 1f;
		}
		else if (zero.y < 0f)
		{
			zero.y = 0f;
		}
		return zero;
	}

	protected override void ArrangeItems(List<DanceGame.ListItemProxy> itemLists)
	{
		float num = 0f;
		float num2 = 0f;
		Vector4 clipRect = GetClipRect();
		Vector2 position = base.Position;
		clipRect.x = -position.x;
		clipRect.y = -position.y;
		foreach (DanceGame.ListItemProxy current in itemLists)
		{
			if (current.IsVisible())
			{
				Vector3 itemSize = current.GetScaledItemSize();
				// The centre passed in is computed from the size before this pass rescales the
				// row.
				Vector2 itemPercent = this.GetItemPercent(current, num + itemSize.x / 2f, num2 - itemSize.y / 2f, this.maxPoint);
				float num3 = itemPercent.x;
				if (this.layoutStyle == UIDynamicListView.DynamicLayoutStyle.Vertical)
				{
					// A vertical list uses closeness along y and a horizontal list uses closeness
					// along x. Example: minScale 0.8, maxScale 1.2 and closeness 0.5 give a scale
					// of 1.0.
					num3 = itemPercent.y;
				}
				current.SetLayoutScale(this.minScale.x + (this.maxScale.x - this.minScale.x) * num3, this.minScale.y + (this.maxScale.y - this.minScale.y) * num3, 1f);
				Vector3 scaledSize = current.GetScaledItemSize();
				this.AlignAdjust(current, ref num, ref num2);
				Vector3 b = Vector3.Lerp(this.minOffset, this.maxOffset, num3);
				current.SetItemPosition(num + b.x, num2 + b.y, b.z);
				if (this.layoutStyle == UIDynamicListView.DynamicLayoutStyle.Horizontal)
				{
					// The cursor advances by the size after rescaling, so rows near the focus take
					// up more space.
					num = num + scaledSize.x + this.space;
				}
				else
				{
					num2 = num2 - scaledSize.y - this.space;
				}
			}
		}
	}
}
