/*
 * Holds two copies of each item in one array: entries 0 to count-1 run downward from the anchor,
 * and entries count to 2·count-1 sit one loop length above them. ScrollBy moves every item and
 * then relocates one whole copy by twice the loop length when a gap would open at the clip edge.
 * Call order matters. SetItemCount does nothing without a prefab, layout does nothing without an
 * anchor, and the edge test uses the range cached by SetClipRange. Textures load in a coroutine
 * and are applied to both copies of a slot.
 */
using System;
using System.Collections;
using UnityEngine;
using App.Layout;

namespace ListItems
{
	//Shows a vertically wrapping strip of textures, built from two copies of every item.
	public class TextureCarousel
	{
		/// <summary>
		/// Vertical distance between neighbouring items in local units. One loop is count·100, and
		/// the full strip is twice that.
		/// </summary>
		private const float ItemSpacing = 100f;

		private GameObject[] _items;
		private string[] _fileNames;
		private GameObject _anchor;
		private GameObject _itemPrefab;
		private Transform[] _transforms;
		private int _itemCount;
		/// <summary>
		/// For example, 5 items give 5·2·100 = 1000.
		/// </summary>
		private float _wrapLength;
		private float[] _positionsX;
		private float[] _positionsY;
		/// <summary>
		/// Cached when the anchor is set. SnapToItem brings an item to this y.
		/// </summary>
		private float _anchorY;
		/// <summary>
		/// Stays a zero vector until SetClipRange is called.
		/// </summary>
		private Vector4 _clipRange;

		/// <summary>
		/// For example, with 3 items, the anchor at y 0, and item 1 at -100 and 200, the offsets
		/// are 100 and -200, so the strip scrolls up by 100 and the lower copy lands on the anchor.
		/// </summary>
		public void SnapToItem(int index)
		{
			float offset = 0f;
			float otherOffset = 0f;
			ComputeItemOffsets(index, out offset, out otherOffset);
			ScrollBy(offset);
		}

		public void SetItemsActive(bool active)
		{
			for (int i = 0; i < _itemCount * 2; i++)
			{
				ExtendedGameObject.SetActiveDeeply(_items[i], active);
			}
		}

		public void ScrollBy(float delta)
		{
			if (_itemCount <= 0)
			{
				return;
			}

			// Repeated subtraction brings delta into [-loop, loop]. For example, with a loop of
			// 300, a delta of 750 becomes 450 and then 150.
			float loopLength = _itemCount * ItemSpacing;
			while (delta > loopLength)
			{
				delta -= loopLength;
			}
			while (delta < -loopLength)
			{
				delta += loopLength;
			}

			for (int i = 0; i < 2 * _itemCount; i++)
			{
				_positionsY[i] = _positionsY[i] + delta;
				ExtendedTransform.SetLocalPositionY(_transforms[i], _positionsY[i]);
			}

			// Takes y as the panel centre and w as its height to get the visible bottom and top
			// edges.
			float bottom = _clipRange.y - _clipRange.w / 2f;
			float top = _clipRange.y + _clipRange.w / 2f;
			int start = -1;
			int direction = 1;
			// Index 0 and index count are the top items of the two copies, and index count-1 and
			// 2·count-1 are their bottom items. The four cases ask which copy is higher and
			// whether the higher copy's top, or the lower copy's bottom, has come inside the
			// 50-unit margin of an edge. Only the first matching case moves a copy, so each call
			// relocates at most one copy.
			if (_positionsY[0] < top - 50f && _positionsY[_itemCount] < _positionsY[0])
			{
				start = _itemCount;
				direction = 1;
			}
			else if (_positionsY[_itemCount - 1] - 50f > bottom && _positionsY[_itemCount] > _positionsY[0])
			{
				start = _itemCount;
				direction = -1;
			}
			else if (_positionsY[_itemCount] < top - 50f && _positionsY[_itemCount] > _positionsY[0])
			{
				start = 0;
				direction = 1;
			}
			else if (_positionsY[2 * _itemCount - 1] - 50f > bottom && _positionsY[_itemCount] < _positionsY[0])
			{
				start = 0;
				direction = -1;
			}

			//move one copy of the items to the other end of the strip
			if (start >= 0)
			{
				for (int i = 0; i < _itemCount; i++)
				{
					// Moves the chosen copy by 2·count·spacing (600 for 3 items) so it rejoins the
					// other copy on the opposite side.
					_positionsY[start + i] = _positionsY[start + i] + direction * 2 * _itemCount * ItemSpacing;
					ExtendedTransform.SetLocalPositionY(_transforms[start + i], _positionsY[start + i]);
				}
			}
		}

		/// <summary>
		/// If both copies of the item are above the anchor, the higher one is moved down a full
		/// strip. If both are below, the lower one is moved up a full strip. After the swap, offset
		/// holds the non-negative distance when the two copies lie on opposite sides of the anchor.
		/// Needs at least one item, because the index is taken modulo the count.
		/// </summary>
		public void ComputeItemOffsets(int index, out float offset, out float otherOffset)
		{
			index %= _itemCount;
			float firstY = _positionsY[index];
			float secondY = _positionsY[index + _itemCount];
			float anchorY = _anchorY;
			if (firstY > anchorY && secondY > anchorY)
			{
				if (firstY > secondY)
				{
					firstY -= _itemCount * 2 * ItemSpacing;
				}
				else
				{
					secondY -= _itemCount * 2 * ItemSpacing;
				}
			}
			if (firstY < anchorY && secondY < anchorY)
			{
				if (firstY > secondY)
				{
					secondY += _itemCount * 2 * ItemSpacing;
				}
				else
				{
					firstY += _itemCount * 2 * ItemSpacing;
				}
			}
			offset = anchorY - firstY;
			otherOffset = anchorY - secondY;
			if (offset < 0f || otherOffset > 0f)
			{
				float swap = otherOffset;
				otherOffset = offset;
				offset = swap;
			}
		}

		public void SetItemTexture(int index, WebItem web)
		{
			// Indexes wrap, so with 4 items, slot 6 means slot 2.
			index %= _itemCount;
			// The file name is stored before loading starts, so LoadTexture can tell if the slot
			// was reassigned while it waited.
			_fileNames[index] = web.filename;
			Game.StartCoroutine(LoadTexture(index, web));
		}

		private IEnumerator LoadTexture(int index, WebItem web)
		{
			string fileName = web.filename;
			yield return web.WaitForDownload();

			//the slot may have been given another file in the meantime
			if (!web.noerror || _fileNames.Length <= index || fileName.CompareTo(_fileNames[index]) != 0)
			{
				Debug.Log(web.error);
			}
			else
			{
				_items[index].GetComponent<UITexture>().mainTexture = web.assetBundle.mainAsset as Texture;
				_items[index + _itemCount].GetComponent<UITexture>().mainTexture = web.assetBundle.mainAsset as Texture;
			}
		}

		public int GetItemCount()
		{
			return _itemCount;
		}

		/// <summary>
		/// Does nothing when the count is unchanged or no prefab is set. Otherwise it gives back
		/// every old item (both copies), detaches each one from its panel, and then reallocates all
		/// per-item arrays. The items and file-name arrays are replaced only when the new count is
		/// above zero.
		/// </summary>
		public void SetItemCount(int count)
		{
			if (count != _itemCount && _itemPrefab != null)
			{
				if (_items != null)
				{
					for (int i = 0; i < _itemCount * 2; i++)
					{
						EffectPool.Create(_itemPrefab).Recycle(_items[i]);
						if (null != _items[i].transform.parent)
						{
							// Unregisters the widget from the parent panel before detaching, so
							// the panel stops drawing it.
							_items[i].transform.parent.gameObject.GetComponent<UIPanel>().RemoveWidget(_items[i].GetComponent<UITexture>());
						}
						_items[i].transform.parent = null;
					}
				}

				_itemCount = count;
				_wrapLength = count * 2 * ItemSpacing;
				_positionsX = new float[_itemCount * 2];
				_positionsY = new float[_itemCount * 2];
				_transforms = new Transform[_itemCount * 2];
				if (_itemCount > 0)
				{
					_items = new GameObject[count * 2];
					_fileNames = new string[count];
					for (int i = 0; i < count * 2; i++)
					{
						_items[i] = EffectPool.Create(_itemPrefab).Create(null);
						_transforms[i] = _items[i].transform;
					}
					LayoutItems();
				}
			}
		}

		/// <summary>
		/// For example, with the anchor at y 0 and 3 items, the first copy goes to 0, -100 and
		/// -200, and the second copy to 300, 200 and 100.
		/// </summary>
		private void LayoutItems()
		{
			if (GetAnchor() != null)
			{
				GameObject parent = GetAnchor().transform.parent.gameObject;
				for (int i = 0; i < _itemCount; i++)
				{
					PlaceItem(i, parent, GetAnchor().transform.localPosition.y - ItemSpacing * i);
				}
				for (int i = _itemCount; i < _itemCount * 2; i++)
				{
					PlaceItem(i, parent, _items[i - _itemCount].transform.localPosition.y + ItemSpacing * _itemCount);
				}
			}
		}

		/// <summary>
		/// Copies the anchor's rotation, world position and scale, then overrides only the local y.
		/// It records the final local position for ScrollBy and makes sure the item has a UITexture
		/// with the shader set.
		/// </summary>
		private void PlaceItem(int index, GameObject parent, float localY)
		{
			Transform anchor = GetAnchor().transform;
			Transform item = _items[index].transform;
			item.parent = parent.transform;
			item.rotation = anchor.rotation;
			item.position = anchor.position;
			item.localScale = anchor.localScale;
			ExtendedTransform.SetLocalPositionY(item, localY);
			_positionsY[index] = _transforms[index].localPosition.y;
			_positionsX[index] = _transforms[index].localPosition.x;

			UITexture texture = _items[index].GetComponent<UITexture>();
			if (null == texture)
			{
				texture = _items[index].AddComponent<UITexture>();
			}
			texture.shader = Shader.Find("Unlit/Transparent Colored");
		}

		public GameObject GetAnchor()
		{
			return _anchor;
		}

		public void SetAnchor(GameObject anchor)
		{
			// An anchor without a parent is ignored, because layout and clipping both work on the
			// parent's UIPanel.
			if (anchor != null && null != anchor.transform.parent)
			{
				_anchor = anchor;
				_anchorY = _anchor.transform.localPosition.y;
				if (_itemCount > 0)
				{
					LayoutItems();
				}
			}
		}

		public GameObject GetItemPrefab()
		{
			return _itemPrefab;
		}

		/// <summary>
		/// Setting the count to zero first releases the old items while the old prefab is still
		/// set. The same count is then rebuilt from the new prefab.
		/// </summary>
		public void SetItemPrefab(GameObject prefab)
		{
			int count = GetItemCount();
			SetItemCount(0);
			_itemPrefab = prefab;
			SetItemCount(count);
		}

		public Vector4 GetClipRange()
		{
			if (null == _anchor)
			{
				return new Vector4(0f, 0f, 0f, 0f);
			}
			return _anchor.transform.parent.gameObject.GetComponent<UIPanel>().clipRange;
		}

		/// <summary>
		/// Needs an anchor whose parent carries a UIPanel. The range is also cached for the edge
		/// checks in ScrollBy.
		/// </summary>
		public void SetClipRange(Vector4 clipRange)
		{
			UIPanel panel = _anchor.transform.parent.gameObject.GetComponent<UIPanel>();
			panel.clipping = UIDrawCall.Clipping.SoftClip;
			panel.clipRange = clipRange;
			panel.clipSoftness = new Vector2(0f, 0f);
			_clipRange = clipRange;
		}

		public float GetWrapLength()
		{
			return _wrapLength;
		}
	}
}
