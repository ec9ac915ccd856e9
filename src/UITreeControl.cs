/*
 * Shows a two-level scrolling tree of group lines and their sub lines using a fixed pool of
 * ViewCount row objects per depth. Expanded groups are flattened into a document list; a
 * StepSlider picks the start index, and each layout binds the window of lines starting there to
 * pooled rows, stacking them downward by row height. Layout requests are merged and run at least a
 * frame later in a coroutine that waits until StartOnce has built the slider and pools, so
 * StartOnce must follow Start. One selected sub line is tracked by group tag and tag in
 * SelectionState and mirrored onto row checkboxes.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Collections;
using ActivityControllers;

internal class UITreeControl : MonoBehaviour
{
	/// <summary>
	/// First document index shown in the top row, driven by the slider.
	/// </summary>
	private int _currentStartIndex = 0;
	/// <summary>
	/// True while a layout coroutine is pending, so further requests only merge into the shared
	/// flags.
	/// </summary>
	private bool _updatingLayout = false;
	/// <summary>
	/// Sticky flag, set by any request needing a document rebuild and cleared only when a rebuild
	/// runs or LocationTo rebuilds directly.
	/// </summary>
	private bool _needRedocument = false;
	/// <summary>
	/// Set in Start and cleared by StartOnce; pending layout coroutines wait while it is true.
	/// </summary>
	private bool _initialising = false;
	/// <summary>
	/// Row pools indexed [depth][slot]: depth 0 holds group rows and depth 1 sub rows, each
	/// ViewCount long.
	/// </summary>
	private List<List<GameObject>> _goslist;
	
	public delegate void UpdateLayoutHandler();
	public delegate void ClickItemHandler(int mouseButton, UITreeControl.TreeLine line);
	public delegate bool CompareLineHandler(UITreeControl.TreeLine left, UITreeControl.TreeLine right);//left 小于 right 返回 true
	
	public UpdateLayoutHandler onUpdateLayout;
	public ClickItemHandler onClickItem;
	public CompareLineHandler onCompareLess;

	//total control object
	public GameObject slider;
	
	//content objects
	public GameObject GroupLinePrototype;
	public GameObject SubLinePrototype;
	public float GroupLineHeight;
	public float SubLineHeight;
	
	/// <summary>
	/// Number of rows visible at once, and the size of each pool.
	/// </summary>
	public int ViewCount = 6;
	
	/// <summary>
	/// Top-level lines in insertion order.
	/// </summary>
	List<TreeLine> _groupLines = new List<TreeLine>();
	/// <summary>
	/// Flattened order: each group followed by its sub lines when it is expanded.
	/// </summary>
	List<TreeLine> _documentLines = new List<TreeLine>();
	/// <summary>
	/// Lines currently bound to pooled rows, at most ViewCount of them.
	/// </summary>
	List<TreeLine> _showLines = new List<TreeLine>();
	
	StepSlider _sl = new StepSlider();

	public SelectionState SelectionSubLine = new SelectionState();

	static private void _SetActiveRecursively(GameObject go, bool v)
	{
		// Hides a row by moving it to local x -2000 and shows it by returning x to 0, without
		// changing its active state.
		float pos = v? 0f:-2000f;
		go.transform.SetLocalPositionX(pos);
	}
	
	private TreeLine CreateGroupLine(UITreeControl root)
	{
		return _InitLine( new TreeLine(), root);
	}
	private TreeLine CreateSubLine(UITreeControl root)
	{
		return _InitLine( new SubLine(), root);
	}

	private TreeLine _InitLine(TreeLine line, UITreeControl root)
	{
		line.Owner = root;
		return line;
	}
	
	void Start()
	{
		_initialising = true;
	}
	
	public void StartOnce()
	{
		_InitSL();
		_InitItems();

		_initialising = false;
	}
	
	void _InitSL()
	{
		UIEventListener.Get(slider).onScroll += OnScroll_slider;
		
		_sl.slider = slider; 
		// Slider sizing comes from the document length, and scrolling reaches SetStartIndex
		// through _UpdateList.
		_sl.countProvider = _GetTotalCount;
		_sl.onChanged = _UpdateList;
		_sl.offset = ViewCount;
		_sl.Refresh();
	}
	
	void _InitItems()
	{
		int size = 2 ;//-- GroupLine, SubLine
		
		GameObject[] goprototypes = new GameObject[]
			{
				GroupLinePrototype,
				SubLinePrototype,
		};
		
		_goslist = new List<List<GameObject>>();
		for(int i = 0 ; i < size ; ++ i)
		{
			_goslist.Add(new List<GameObject>());
			for(int j = 0 ; j < ViewCount ; ++ j)
			{
				// Each clone starts hidden; the prototypes are destroyed once both pools are
				// filled.
				GameObject go = goprototypes[i].Clone();
				go.transform.SetLocalPositionX(0f);
				_SetActiveRecursively(go, false);
				
				_goslist[i].Add(go);
			}
		}
		
		foreach(GameObject go in goprototypes)
		{
			Destroy(go);
		}
	}
	
	void _UpdateList()
	{
		SetStartIndex(_sl.Index);
	}
	
	int _GetTotalCount()
	{
		return _documentLines.Count;
	}
	
	void _Iterate(TreeLine line)
	{
		// Preorder walk: with group A expanded holding a1 and a2, and group B collapsed holding
		// b1, the document becomes A, a1, a2, B.
		_documentLines.Add(line);
		if(line.SubLines != null)
		{
			if(line.IsExpanded == true)
			foreach(TreeLine sub in line.SubLines)
			{
				_Iterate(sub);
			}
		}
	}
	//应付场景退出
	void OnEnable()
	{
		// Skipped before StartOnce has built the pools; afterwards every pooled row is hidden and
		// a layout without rebuild rebinds the current window.
		if(_goslist != null)
		{
			foreach(List<GameObject> goos in _goslist)
			{
				foreach(GameObject go in goos)
				{
					_SetActiveRecursively(go, false);
				}
			}
			_UpdateLayout(false);
		}
	}
	public void UpdateScrollVisible()
	{
		_sl.UpdateVisibility();
	}

	private void _UpdateLayout(bool needRedocument)
	{
		// Merging with |= keeps a pending rebuild from being lost to a later request that does not
		// need one; an inactive object keeps the flag for the next request.
		_needRedocument |= needRedocument;
		if(gameObject.active == false)
		    return;
		
		// The running coroutine reads the flag and _currentStartIndex only after its wait, so it
		// covers this request too.
		if(_updatingLayout)
		    return;
		
		Game.StartCoroutineInWorld(_UpdateLayoutOnce2());
	}
	
	IEnumerator _UpdateLayoutOnce2()
	{
		_updatingLayout = true;

		// The one-frame delay lets several changes in the same frame collapse into one layout.
		yield return null;

		while(_initialising == true)
		{
			yield return null;
		}

		_UpdateLayoutImpl(_needRedocument);

		_updatingLayout = false;
	}
	
	private void _UpdateLayoutImpl(bool needRedocument)
	{
		//--------生成文档
		if(needRedocument)
		{
			_documentLines.Clear();
			foreach(TreeLine line in _groupLines)
			{
				_Iterate(line);
			}

			if(_sl != null && _sl.slider != null)
			{
				//数据有变动时，保持sl的当前位置。
				int cur = _currentStartIndex;
				_sl.Refresh();
				_sl.SetIndex(cur);
			}

			_needRedocument = false;


			// Every rebuild drops the selection, so adding or removing lines in an expanded group
			// deselects; LocationTo avoids this by clearing _needRedocument itself.
			SelectionSubLine.Clear();
		}
		
		// Rows are shared between lines, so old lines are hidden before the window is rebound.
		foreach(TreeLine line in _showLines)
		{
			line.SetVisible(false);
		}
		_showLines.Clear();
		
		float[] hs = new float[]
			{
				GroupLineHeight,
				SubLineHeight,
		};
		float x = 0f;
		// Each shown line takes pool[depth][slot], where slot is its offset from the start index,
		// so no two shown lines share a row. With start 2 and heights 40 and 30, a sub at index 2
		// goes to y 0, a group at index 3 to y -30, a sub at index 4 to y -70.
		for (int i = 0; i < _documentLines.Count; i++)
		{
			int newIndex = i - _currentStartIndex;
			TreeLine line = _documentLines[i];
			if (newIndex >= 0 && newIndex < ViewCount)
			{
				line.RootObject2 = _goslist[line.Depth][newIndex];
				line.RootObject2.transform.SetLocalPositionY(x);
				_showLines.Add(line);
				
				x -= hs[line.Depth];
			}
			if(newIndex >= ViewCount)
			{
				break;
			}
		}
		
		// onUpdateLayout runs after binding but before rows are shown, so handlers can fill
		// ShowLines content while the rows are still hidden.
		NeedUpdateContent();
		
		foreach(TreeLine line in _showLines)
		{
			line.SetVisible(true);
		}
	}
	private void NeedUpdateContent()
	{
		if(onUpdateLayout != null)
			onUpdateLayout();
	}
	
	public TreeLine AddGroupLine(long Tag)
	{
		TreeLine groupline = CreateGroupLine(this);
		_groupLines.Add(groupline);
		groupline.Tag = Tag;
		
		_UpdateLayout(true);
		
		// Returns the first group with this tag, which is an earlier line when tags repeat.
		return GetGroupLine(Tag);
	}
	
	public TreeLine GetGroupLine(long Tag)
	{
		foreach(TreeLine line in _groupLines)
		{
			if(line.Tag == Tag)
				return line;
		}
		return null;
	}
	
	public TreeLine AddSubLine(long groupTag)
	{
		TreeLine subline = CreateSubLine(this);
		
		TreeLine groupline = GetGroupLine(groupTag);
		// GetGroupLine returns null for an unknown tag, so the group must already exist.
		groupline.AddSubLine2(subline);
		
		// Sub lines of a collapsed group are outside the document, so no relayout is needed.
		if(groupline.IsExpanded == true)
			_UpdateLayout(true);
		
		return subline;
	}
	
	public void RemoveSubLine(long groupTag, long tag)
	{
		TreeLine groupline = GetGroupLine(groupTag);
		groupline.RemoveSubLine2(tag);
		if(groupline.IsExpanded == true)
		{
			// An emptied group is collapsed so it no longer shows as expanded.
			if(groupline.SubLines == null || groupline.SubLines.Count == 0)
				groupline.IsExpanded = false;
			_UpdateLayout(true);
		}
	}
	
	public void RemoveAllSubLine(long groupTag)
	{
		TreeLine groupline = GetGroupLine(groupTag);
		groupline.RemoveAllSubLines();
		if(groupline.IsExpanded == true)
		{
			if(groupline.SubLines == null || groupline.SubLines.Count == 0)
				groupline.IsExpanded = false;
			_UpdateLayout(true);
		}
	}
	
	public TreeLine GetSubLine(long groupTag, long tag)
	{
		TreeLine groupline = GetGroupLine(groupTag);
		return groupline.GetSubLine2(tag);
	}
	public List<TreeLine> GetShowLine(int depth, long tag)
	{
		List<TreeLine> lines = new List<TreeLine>();
		foreach(TreeLine line in _showLines)
		{
			if(line != null 
			   && line.Depth == depth 
			   && line.Tag == tag)
			{
				lines.Add(line);
			}
		}
		return lines;
	}
	public void SetStartIndex(int index)
	{
		if(_currentStartIndex == index)
			return;
		
		_currentStartIndex = index;
		_UpdateLayout(false);
	}
	
	public TreeLine LocationTo(long tag)
	{
		TreeLine lineToFind = null;
		foreach(TreeLine line in _groupLines)
		{
			// Searches groups in order and expands the first whose sub lines contain the tag.
			if((lineToFind = line.GetSubLine2(tag)) != null)
			{
				line.IsExpanded = true;
				break;
			}
		}
		if(lineToFind == null)
		   return null;
		// Rebuilding here, rather than in the coroutine, gives the line's index for the slider
		// right away.
		_documentLines.Clear();
		foreach(TreeLine line in _groupLines)
		{
			_Iterate(line);
		}
		_currentStartIndex = _documentLines.IndexOf(lineToFind);
		
		if(_sl != null && _sl.slider != null)
		{
			int cur = _currentStartIndex;
			_sl.Refresh();
			if(_sl.slider.active == true)
			{
				_sl.SetIndex(cur);
			}
			else
			{
				// With the slider inactive, the list is shown from the top instead.
				_currentStartIndex = 0;
			}
		}
		// Clearing the flag keeps the pending layout from rebuilding again and wiping the
		// selection set next.
		_needRedocument = false;
		
		SetCurrentSelectedSubLine(lineToFind);
		
		_UpdateLayout(false);
		
		return lineToFind;
	}

	public void OnClick(int mouseButton, TreeLine line)
	{
		// OnItemClick has already toggled IsExpanded, so a line with sub lines needs a rebuild;
		// _UpdateList then applies the slider's index.
		if(line.SubLines != null
		   &&
		   line.SubLines.Count > 0)
		{
			_UpdateLayout(true);
			_UpdateList();
		}
		if(onClickItem != null)
			onClickItem(mouseButton, line);
	}
	
	public void OnScroll(GameObject go, float delta)
	{
		_sl.OnScroll(go, delta);
	}
	
	void OnScroll_slider(GameObject go, float delta)
	{
		_sl.OnScroll(go, delta);
	}

	public List<TreeLine> ShowLines{
		get{
			return _showLines;
		}
	}

	public void SetCurrentSelectedSubLine(TreeLine line)
	{
		// The previous selection is found again by its tags, since its row may now belong to
		// another line; it is unchecked only if it still has a checkbox.
		if(SelectionSubLine.IsEmpty() == false)
		{
			SubLine subline = GetSubLine(SelectionSubLine.SelectedGroupTag, SelectionSubLine.SelectedTag) as SubLine;
			if(subline != null
			   && subline.CheckboxObject2 != null)
			{
				subline.CheckboxObject2.GetComponent<UICheckbox>().isChecked = false;
			}

		}

		if(line != null)
		{
			// line must have a Parent, so only sub lines can be selected here.
			SelectionSubLine.SelectedGroupTag = line.Parent.Tag;
			SelectionSubLine.SelectedTag = line.Tag;

			if(line.CheckboxObject2 != null)
				line.CheckboxObject2.GetComponent<UICheckbox>().isChecked = true;
		}
		else 
		{
			SelectionSubLine.Clear();
		}

	}

	public class TreeLine
	{
		public bool IsExpanded;
		public List<TreeLine> SubLines;
		public int Depth;
		public UITreeControl Owner;
		public long Tag;
		protected GameObject RootObject;
		protected GameObject CheckboxObject;
		protected GameObject ExpandedAdorn;
		protected GameObject CollapsedAdorn;
		public TreeLine Parent;

		public void SetContentDescriber(LineContentDescripter descripter)
		{
		}

		public virtual void UpdateVisual(bool value)
		{
		}

		public virtual void AddSubLine2(TreeLine line)
		{
			if(SubLines == null)
				SubLines = new List<TreeLine>();

			// Adding the same object twice is ignored.
			if(SubLines.Contains(line))
				return;

			bool inserted = false;
			if(Owner.onCompareLess != null)
			{
				// Inserts before the first sub line not less than the new one, keeping ascending
				// order; with existing keys 1, 3, 5 a new 3 lands at index 1, ahead of the old 3.
				// Without a comparer lines are appended.
				for(int i = 0 ; i < SubLines.Count ; ++ i)
				{
					if(!Owner.onCompareLess(SubLines[i], line))
					{
						SubLines.Insert(i, line);
						inserted = true;
						break;
					}
				}
			}
			if(!inserted)
				SubLines.Add(line);

			line.Parent = this;
			// Depth indexes the row pools, so sub lines under a depth-0 group get depth 1.
			line.Depth = Depth + 1;
		}

		public virtual TreeLine GetSubLine2(long tag)
		{
			if(SubLines == null)
				return null;

			for(int i = 0 ; i < SubLines.Count ; ++ i)
			{
				if(SubLines[i].Tag == tag)
					return SubLines[i];
			}
			return null;
		}

		public virtual void RemoveSubLine2(long tag)
		{
			if(SubLines == null)
				return;

			for(int i = 0 ; i < SubLines.Count ; ++ i)
			{
				if(SubLines[i].Tag == tag)
				{
					// Only the first line with a matching tag is released, detached and removed.
					SubLines[i].Release();
					SubLines[i].Parent = null;
					SubLines.Remove(SubLines[i]);
					break;
				}
			}
		}

		public virtual void RemoveAllSubLines()
		{
			if(SubLines == null)
				return;

			// Parent references are left as they are; only row bindings are dropped.
			for(int i = 0 ; i < SubLines.Count ; ++ i)
			{
				SubLines[i].Release();
			}
			SubLines.Clear();
		}

		private void Release()
		{
			// A shown line is hidden and unbound through RootObject2, which also detaches its
			// checkbox listeners.
			if(Owner._showLines.Contains(this))
			{
				SetVisible(false);
				RootObject2 = null;
			}
			else
			{
				// The row may already be bound to another line, so only this line's references are dropped.
				RootObject = null;
				CheckboxObject = null;
			}
		}

		public virtual void SetVisible(bool visible)
		{
			if(RootObject2 != null)
			{
				_SetActiveRecursively(RootObject2, visible);
				UICheckbox checkbox = CheckboxObject2.GetComponent<UICheckbox>();
				if(checkbox != null)
				{
					// Assigning the opposite value first guarantees the final assignment differs
					// from the previous one.
					checkbox.isChecked = !IsExpanded;
					checkbox.isChecked = IsExpanded;
				}
				_SetActiveRecursively(ExpandedAdorn, IsExpanded);
				_SetActiveRecursively(CollapsedAdorn, !IsExpanded);
			}
		}

		public virtual GameObject RootObject2
		{
			get
			{
				return RootObject;
			}
			set
			{
				RootObject = value;
				if(RootObject != null)
				{
					InitObjects();
					// Handlers are assigned with =, replacing those of the line that last used
					// this pooled row.
					UIEventListener.Get(CheckboxObject2).onClick = HandleClick;
					UIEventListener.Get(CheckboxObject2).onScroll = HandleScroll;
					ResetCheckbox();
				}
				else if(CheckboxObject2 != null)
				{
					UIEventListener.Get(CheckboxObject2).onClick = null;
					UIEventListener.Get(CheckboxObject2).onScroll = null;
					CheckboxObject2 = null;
				}
			}
		}

		protected virtual void InitObjects()
		{
			CheckboxObject2 = ExtendedGameObject.GetChildByName(RootObject, "checkbox_couple_btn");
			ExpandedAdorn = ExtendedGameObject.GetChildByName(RootObject, "srpite_adorn2");
			CollapsedAdorn = ExtendedGameObject.GetChildByName(RootObject, "srpite_adorn1");
		}

		protected virtual void ResetCheckbox()
		{
			CheckboxObject2.GetComponent<UICheckbox>().isChecked = false;
		}

		private void HandleClick(GameObject go)
		{
			OnItemClick(go);
			// Button 0 if the left button was released this frame, else 1; OnItemClick runs first
			// so the owner sees the new expansion state.
			Owner.OnClick(Input.GetMouseButtonUp(0) ? 0 : 1, this);
		}

		private void HandleScroll(GameObject go, float delta)
		{
			Owner.OnScroll(go, delta);
		}

		protected virtual void OnItemClick(GameObject go)
		{
			IsExpanded = !IsExpanded;
			// While the owner is inactive, adornments are left for the next SetVisible to set.
			if(Owner.gameObject.active)
			{
				_SetActiveRecursively(ExpandedAdorn, IsExpanded);
				_SetActiveRecursively(CollapsedAdorn, !IsExpanded);
			}
		}

		public virtual GameObject CheckboxObject2
		{
			get
			{
				return CheckboxObject;
			}
			set
			{
				CheckboxObject = value;
			}
		}

		public class LineContentDescripter
		{
		}
	}

	public class SubLine : TreeLine
	{
		protected override void InitObjects()
		{
			// Sub rows only have a checkbox, found under a different child name; the adornment
			// fields stay null.
			CheckboxObject = ExtendedGameObject.GetChildByName(RootObject, "Checkbox");
		}

		protected override void ResetCheckbox()
		{
		}

		public override void SetVisible(bool visible)
		{
			if(RootObject2 != null)
			{
				_SetActiveRecursively(RootObject2, visible);
				// Showing checks the row only for the selected line; hiding always unchecks, so a
				// pooled row does not carry a stale check to its next line.
				if(visible)
				{
					if(Parent.Tag == Owner.SelectionSubLine.SelectedGroupTag
					   && Tag == Owner.SelectionSubLine.SelectedTag)
					{
						CheckboxObject2.GetComponent<UICheckbox>().isChecked = true;
					}
				}
				else
				{
					CheckboxObject2.GetComponent<UICheckbox>().isChecked = false;
				}
			}
		}

		protected override void OnItemClick(GameObject go)
		{
			// Clicking a sub line selects it instead of toggling expansion.
			Owner.SetCurrentSelectedSubLine(this);
		}

		public new void RemoveAllSubLines()
		{
			// This hides rather than overrides the base method, so it runs only through a
			// SubLine-typed reference and then only clears a matching selection.
			if(Owner.SelectionSubLine.SelectedGroupTag == Parent.Tag
			   && Owner.SelectionSubLine.SelectedTag == Tag)
			{
				Owner.SelectionSubLine.Clear();
			}
		}
	}

	public class SelectionState
	{
		/// <summary>
		/// -1 in both fields means nothing is selected.
		/// </summary>
		public long SelectedGroupTag = -1;
		public long SelectedTag = -1;

		public bool IsEmpty()
		{
			// Only the group tag decides emptiness.
			return SelectedGroupTag == -1;
		}

		public void Clear()
		{
			SelectedGroupTag = -1;
			SelectedTag = -1;
		}
	}
}
