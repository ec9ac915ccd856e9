/*
 * Lays visible rows out in lines of tileNumber tiles along one axis and can wrap scrolling into a
 * loop. When Loop is on, each added row gets a clone in a mirror list. After layout, the mirrors
 * are rebound to the current rows and placed one content length away on the side being scrolled
 * toward. PreMove folds the scroll position back into range, and PostMove re-places the mirrors
 * after every move. The mirror list is expected to match the row list index for index.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UILinearListView : UIListView
{
	public enum LinearLayoutType
	{
		Vertical,
		Horizontal
	}

	public UILinearListView.LinearLayoutType layoutType;

	public float space = 10f;

	public int tileNumber = 1;

	private Vector2 _minMaxScale = new Vector2(1f, 1f);

	private bool _loop;

	private List<DanceGame.ListItemProxy> _mirrorList = new List<DanceGame.ListItemProxy>();

	protected override bool IsItemSelectable(DanceGame.ListItemProxy proxy)
	{
		return this._currentSelectItem == null || proxy.GetItemIndex() / this.tileNumber != this._currentSelectItem.GetItemIndex() / this.tileNumber;
	}

	protected override bool _selectSpringFixX
	{
		get
		{
			return this.layoutType == UILinearListView.LinearLayoutType.Vertical;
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
			return this.layoutType == UILinearListView.LinearLayoutType.Horizontal;
		}
		set
		{
			base._selectSpringFixX = value;
		}
	}

	public UILinearListView.LinearLayoutType Layout
	{
		get
		{
			return this.layoutType;
		}
		set
		{
			this.layoutType = value;
		}
	}

	public Vector2 MinMaxScale
	{
		get
		{
			return this._minMaxScale;
		}
	}

	public bool Loop
	{
		get
		{
			return this._loop;
		}
		set
		{
			this._loop = value;
		}
	}

	/// <summary>
	/// Runs only when the mirror list and row list have the same length; each mirror then takes the
	/// prefab and data of the row at the same index.
	/// </summary>
	private void SyncMirror(List<DanceGame.ListItemProxy> itemLists)
	{
		if (itemLists.Count == this._mirrorList.Count)
		{
			for (int i = 0; i < itemLists.Count; i++)
			{
				DanceGame.ListItemProxy proxy = this._mirrorList[i];
				proxy.SetListView(this);
				proxy.SetPrefabName(itemLists[i].GetPrefabName());
				proxy.SetItemData(itemLists[i].GetItemData());
			}
		}
	}

	/// <summary>
	/// Shifts each mirror by the content length plus space from its row. The sign flips when the
	/// list is scrolled past its start, so the mirrors cover the side that is coming into view.
	/// </summary>
	private void PlaceMirror(float scale)
	{
		bool flag = false;
		if ((this.Layout == UILinearListView.LinearLayoutType.Horizontal && base.Position.x > 0f) || (this.Layout == UILinearListView.LinearLayoutType.Vertical && base.Position.y < 0f))
		{
			flag = true;
		}
		scale += this.space;
		if (flag)
		{
			scale = -scale;
		}
		for (int i = 0; i < this._mirrorList.Count; i++)
		{
			Vector3 vector = this.AllItem[i].GetListPosition();
			if (this.Layout == UILinearListView.LinearLayoutType.Horizontal)
			{
				this._mirrorList[i].SetItemPosition(vector.x + scale, vector.y, vector.z);
			}
			else
			{
				this._mirrorList[i].SetItemPosition(vector.x, vector.y - scale, vector.z);
			}
		}
	}

	protected override void OnAddItem(int index)
	{
		if (this.Loop)
		{
			DanceGame.ListItemProxy proxy = this.AllItem[index];
			this._mirrorList.Insert(index, proxy.Clone());
		}
		base.Dirty = true;
	}

	/// <summary>
	/// num selects the scroll axis, 0 for x and 1 for y, and num2 flips the sign for vertical
	/// lists. Example, horizontal with a clip width of 400: a target x of 900 becomes 900 - 2×400 =
	/// 100. With a content size of 1000, a target of -700 becomes -700 + 1000 = 300.
	/// </summary>
	protected override void PreMove(ref float x, ref float y)
	{
		if (this.Loop)
		{
			Vector2 vector = new Vector2(base.Position.x + x, base.Position.y + y);
			int num = 0;
			int num2 = 1;
			if (this.Layout == UILinearListView.LinearLayoutType.Vertical)
			{
				num2 = -1;
				num = 1;
			}
			Vector4 clipRect = base.GetClipRect();
			float num3 = clipRect[2 + num];
			if (num2 * vector[num] > num3)
			{
				vector[num] -= (int)(vector[num] / num3) * num3;
			}
			else if (-num2 * vector[num] > base.Size[num] - num3)
			{
				vector[num] += (int)((-vector[num] + num2 * num3) / base.Size[num]) * base.Size[num];
			}
			x = vector.x - base.Position.x;
			y = vector.y - base.Position.y;
		}
	}

	protected override void PostMove(float x, float y)
	{
		if (this.Loop)
		{
			this.PlaceMirror((this.Layout == UILinearListView.LinearLayoutType.Horizontal) ? base.Size.x : base.Size.y);
		}
	}

	protected override void ArrangeItems(List<DanceGame.ListItemProxy> itemLists)
	{
		float num = 0f;
		float num2 = 0f;
		Vector4 clipRect = base.GetClipRect();
		Vector2 position = base.Position;
		clipRect.x = -position.x;
		clipRect.y = -position.y;
		float num3 = 0f;
		// Size of one slot across the scroll axis: the clip extent divided by tileNumber. Example:
		// a vertical list 400 wide with tileNumber 2 places tiles at x = 0 and 200.
		float num4 = clipRect.z / this.tileNumber;
		if (this.Layout == UILinearListView.LinearLayoutType.Horizontal)
		{
			num4 = clipRect.w / this.tileNumber;
		}
		int num5 = 0;
		foreach (DanceGame.ListItemProxy current in itemLists)
		{
			if (current.IsVisible())
			{
				// The step along the scroll axis uses the last tile's dynamic size, so tiles in
				// one line are assumed to be the same size.
				Vector3 itemSize = current.GetScaledDynamicScale();
				current.SetItemPosition(num, num2, 0f);
				if (this.Layout == UILinearListView.LinearLayoutType.Horizontal)
				{
					num5++;
					if (num5 == this.tileNumber)
					{
						num5 = 0;
						num = num + itemSize.x + this.space;
						num3 = num + itemSize.x;
						num2 = 0f;
					}
					else
					{
						num2 -= num4;
					}
				}
				else
				{
					num5++;
					if (num5 == this.tileNumber)
					{
						num5 = 0;
						num3 = -num2 + itemSize.y;
						num2 = num2 - itemSize.y - this.space;
						num = 0f;
					}
					else
					{
						num += num4;
					}
				}
			}
		}
		if (this.Loop)
		{
			this.SyncMirror(itemLists);
			// num3 holds the content length recorded at the last completed line, and the mirrors
			// are offset by that amount.
			this.PlaceMirror(num3);
		}
	}
}
