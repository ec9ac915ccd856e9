/*
 * Keeps per-track lists of chart objects for a dance game, builds the right group subclass for a
 * track type, and reads and writes those lists with a BinaryReader and BinaryWriter. Create picks
 * a subclass by TrackType and stores the depth, and each subclass only decides which ChartObject
 * kind CreateChild builds. Every lookup binary-searches on each child's position, so the searches
 * assume childList is ordered by position. GetOrCreate sorts after adding, while Read appends in
 * stream order. A cursor index moves forward through MoveNext, and Dispose resets it to zero.
 */
namespace Activities {
    /// <summary>
    /// Abstract base for one track's children; it enumerates the live childList, so changes made
    /// during enumeration hit the same list.
    /// </summary>
    public abstract class ElementGroup : System.IDisposable, System.Collections.Generic.IEnumerable<ChartObject>, System.Collections.IEnumerable
    {
        private UnityEngine.Rect bounds;
        
        private bool active;
        
        private int depth;
        
        private string tag;
        
        private int index;
        
        private global::DanceGame.TrackType kind;
        
        /// <summary>
        /// Children() hands out this same list, so outside code can reorder it and break the
        /// position ordering the searches rely on.
        /// </summary>
        protected System.Collections.Generic.List<ChartObject> childList = new System.Collections.Generic.List<ChartObject>();
        
        public ElementGroup()
        {

            // Groups start active; only subclasses can change this through SetActive.
            active = true;
        }
        
        public abstract ChartObject CreateChild();
        
        System.Collections.Generic.IEnumerator<ChartObject> System.Collections.Generic.IEnumerable<ChartObject>.GetEnumerator()
        {
            return childList.GetEnumerator();
        }
        
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return childList.GetEnumerator();
        }
        
        public virtual void Update()
        {
        }
        
        protected virtual void ReadHeader(System.IO.BinaryReader p, int p2)
        {
        }
        
        public virtual void OnAdvance()
        {
        }
        
        /// <summary>
        /// Resets the cursor to zero, disposes every child, then empties the list.
        /// </summary>
        public virtual void Dispose()
        {
            SetIndex(0);
            childList.ForEach(delegate(ChartObject p)
                       {
                p.Dispose();
            });
            childList.Clear();
        }
        
        /// <summary>
        /// Any TrackType other than these five yields null, and the depth is set only on a non-null
        /// result; for example, Create(Lines, 3) gives a LineGroup with Kind Lines and Depth 3.
        /// </summary>
        public static ElementGroup Create(global::DanceGame.TrackType p, int p2)
        {
            ElementGroup result = null;
            switch (p) {
                    case global::DanceGame.TrackType.Blocks:
                    result = new BlockGroup();
                    result.SetKind(global::DanceGame.TrackType.Blocks);
                    break;
                    case global::DanceGame.TrackType.Notes:
                    result = new NoteTrack();
                    result.SetKind(global::DanceGame.TrackType.Notes);
                    break;
                    case global::DanceGame.TrackType.Lines:
                    result = new LineGroup();
                    result.SetKind(global::DanceGame.TrackType.Lines);
                    break;
                    case global::DanceGame.TrackType.Words:
                    result = new WordGroup();
                    result.SetKind(global::DanceGame.TrackType.Words);
                    break;
                    case global::DanceGame.TrackType.Hit:
                    result = new HitNote();
                    result.SetKind(global::DanceGame.TrackType.Hit);
                    break;
            }
            if ((result != null)) {
                result.SetDepth(p2);
            }
            return result;
        }
        
        /// <summary>
        /// Returns the child already at this exact position; otherwise it builds one through
        /// CreateChild, attaches it to this group, appends it and sorts the list.
        /// </summary>
        public ChartObject GetOrCreate(int position)
        {
            int found = ExtendedBinarySearch.BinarySearch<ChartObject>(childList, position, delegate(ChartObject item)
                                                               {
                return item.GetPosition();
            });
            if ((found >= 0)) {
                return childList[found];
            }
            ChartObject child = CreateChild();
            child.SetTrack(this);
            child.SetPosition(position);
            childList.Add(child);
            childList.Sort();
            return child;
        }
        
        /// <summary>
        /// Disposes and removes only a child whose position matches exactly; any other value leaves
        /// the list unchanged.
        /// </summary>
        public void Remove(int cmpValue)
        {
            int found = ExtendedBinarySearch.BinarySearch<ChartObject>(childList, cmpValue, delegate(ChartObject item)
                                                               {
                return item.GetPosition();
            });
            if ((found >= 0)) {
                ChartObject child = childList[found];
                child.Dispose();
                childList.RemoveAt(found);
            }
        }
        
        /// <summary>
        /// A NoteTrack returns at once and consumes nothing from the stream. Other groups skip a
        /// length-prefixed string, let the subclass read its header, then read a child count and
        /// that many children. Each child is appended in stream order without sorting, and a count
        /// of zero or less reads no children.
        /// </summary>
        public virtual void Read(System.IO.BinaryReader p, int p2)
        {
            if ((this is NoteTrack)) {
                return;
            }
            global::DanceGame.MusicHelpers.ReadLengthPrefixedString(p);
            this.ReadHeader(p, p2);
            int total = p.ReadInt32();
            for (int i = 0; (i < total); i++) {
                ChartObject child = CreateChild();
                child.SetTrack(this);
                child.Read(p, p2);
                childList.Add(child);
            }
        }
        
        /// <summary>
        /// A NoteTrack writes nothing; other groups write a 32-bit zero, the child count, then each
        /// child in list order.
        /// </summary>
        public void Write(System.IO.BinaryWriter p)
        {
            if ((this is NoteTrack)) {
                return;
            }
            p.Write(0);
            p.Write(childList.Count);
            foreach (ChartObject child in childList) {
                child.Write(p);
            }
        }
        
        /// <summary>
        /// An empty group reports int.MaxValue, so it never wins when the smallest start is taken
        /// across several groups.
        /// </summary>
        public int GetFirstStart()
        {
            if ((childList.Count > 0)) {
                ChartObject child = childList[0];
                return child.GetPosition();
            }
            return int.MaxValue;
        }

        public void MoveNext()
        {
            // The index moves before OnAdvance runs, so OnAdvance and Current both see the new
            // position; past the last child, Current is null and no child is updated.
            SetIndex((Index() + 1));
            this.OnAdvance();
            ChartObject child = Current();
            if ((child != null)) {
                child.Update();
            }
        }

        /// <summary>
        /// With positions 0, 480 and 960, a query of 700 is not found, its insertion point is 2,
        /// and the result is 1, the child at 480. An exact match returns its own index, and a query
        /// below 0 returns -1.
        /// </summary>
        public int FindIndexBefore(int position)
        {
            int found = ExtendedBinarySearch.BinarySearch<ChartObject>(childList, position, delegate(ChartObject item)
                                                               {
                return item.GetPosition();
            });
            if ((found < 0)) {
                found = (~(found) - 1);
            }
            return found;
        }
        
        /// <summary>
        /// With positions 0, 480 and 960, a query of 700 gives 2, the child at 960, and a query
        /// above 960 gives 3, which equals Count.
        /// </summary>
        public int FindIndexAfter(int position)
        {
            int found = ExtendedBinarySearch.BinarySearch<ChartObject>(childList, position, delegate(ChartObject item)
                                                               {
                return item.GetPosition();
            });
            if ((found < 0)) {
                found = ~(found);
            }
            return found;
        }
        
        public ChartObject GetChildBefore(int position)
        {
            return GetChildAt(FindIndexBefore(position));
        }
        
        public ChartObject GetChildAfter(int position)
        {
            return GetChildAt(FindIndexAfter(position));
        }
        
        /// <summary>
        /// Out-of-range indices such as -1 or Count return null instead of throwing, which lets
        /// GetChildBefore and GetChildAfter run past either end.
        /// </summary>
        public ChartObject GetChildAt(int j)
        {
            if (((j >= 0) && (j < childList.Count))) {
                ChartObject tem = childList[j];
                return tem;
            }
            return null;
        }
        
        public ChartObject Current()
        {
            // Only the upper bound is checked; the shown code sets the index only to zero or to
            // the next value.
            if ((Index() < childList.Count)) {
                return childList[Index()];
            }
            return null;
        }
        
        public UnityEngine.Rect Bounds()
        {
            return bounds;
        }
        
        public void SetBounds(UnityEngine.Rect value)
        {
            bounds = value;
        }
        
        public bool IsActive()
        {
            return active;
        }
        
        protected void SetActive(bool value)
        {
            active = value;
        }
        
        public int Depth()
        {
            return depth;
        }
        
        public void SetDepth(int value)
        {
            depth = value;
        }
        
        public string Tag()
        {
            return tag;
        }
        
        protected void SetTag(string value)
        {
            tag = value;
        }
        
        public int Index()
        {
            return index;
        }
        
        /// <summary>
        /// Only Dispose and MoveNext move the cursor.
        /// </summary>
        private void SetIndex(int value)
        {
            index = value;
        }
        
        public global::DanceGame.TrackType Kind()
        {
            return kind;
        }
        
        protected void SetKind(global::DanceGame.TrackType value)
        {
            kind = value;
        }
        
        public System.Collections.Generic.List<ChartObject> Children()
        {
            return childList;
        }
        }
        
        /// <summary>
        /// Track group whose children are PlainObject instances.
        /// </summary>
        internal class BlockGroup : ElementGroup
        {
            public BlockGroup()
            {
            }
            
            public override ChartObject CreateChild()
            {
                return new PlainObject();
            }
        }
        
        /// <summary>
        /// Track group whose children are TimedObject instances.
        /// </summary>
        internal class LineGroup : ElementGroup
        {
            public LineGroup()
            {
            }
            
            public override ChartObject CreateChild()
            {
                return new TimedObject();
            }
        }
        
        /// <summary>
        /// Track group of ShowTimeObject children that links touching Soft and Hard marks while it
        /// reads.
        /// </summary>
        public class WordGroup : ElementGroup
        {
            public WordGroup()
            {
            }
            
            public override ChartObject CreateChild()
            {
                return new ShowTimeObject();
            }
            
            /// <summary>
            /// Reads the same layout as the base Read, but it does not skip NoteTrack, and it links
            /// each child to the one read before it.
            /// </summary>
            public override void Read(System.IO.BinaryReader p, int p2)
            {
                global::DanceGame.MusicHelpers.ReadLengthPrefixedString(p);
            this.ReadHeader(p, p2);
                int count = p.ReadInt32();
                for (int i = 0; (i < count); i++) {
                    ChartObject child = this.CreateChild();
                    child.SetTrack(this);
                    child.Read(p, p2);
                    if (childList.Count > 0) {
                        // The previous child is the last one appended, so the chain follows stream
                        // order, not sorted order.
                        ShowTimeObject previous = childList[(childList.Count - 1)] as ShowTimeObject;
                        if (previous.GetTrack() == MarkKind.Soft || previous.GetTrack() == MarkKind.Hard) {
                            ShowTimeObject current = (child as ShowTimeObject);
                            // A Soft or Hard mark that ends exactly where the next Soft or Hard
                            // mark starts, for example 0 to 480 followed by one at 480, has its
                            // camera stopped, and the next mark is auto-played.
                            if (((ChartObject)previous).GetEnd() == child.GetPosition()) {
                                if (current.GetTrack() == MarkKind.Soft || current.GetTrack() == MarkKind.Hard) {
                                    previous.SetCameraStopped(true);
                                    current.SetAutoPlayed(true);
                                }
                            }
                        }
                    }
                    else {
                        // For the first child read, a Soft or Hard mark at position 0 is
                        // auto-played, since nothing comes before it.
                        if (child.GetPosition() == 0) {
                            ShowTimeObject current = (child as ShowTimeObject);
                            if (current.GetTrack() == MarkKind.Soft || current.GetTrack() == MarkKind.Hard) {
                                current.SetAutoPlayed(true);
                            }
                        }
                    }
                    childList.Add(child);
                }
            }
            
            public override void Update()
            {
                global::DanceGame.MusicPlayback p = global::DanceGame.MusicPlayback.GetCurrent();
                int currentTick = p.GetCurrentBeat();
                // Walks from the cursor through the children that have started by the current
                // beat, stopping at the first child that starts later.
                for (int i = Index(); (i < Children().Count); i++) {
                    ShowTimeObject item = (Children()[i] as ShowTimeObject);
                    if ((currentTick < ((ChartObject)item).GetPosition())) {
                        break;
                    }
                    item.GetLength();
                }
            }
            
            /// <summary>
            /// Hides the base GetOrCreate with new, so a call through an ElementGroup reference
            /// still runs the base version. It returns the mark kind of the nearest child at or
            /// before m, but only when that child is not prepared and m lies in its half-open span;
            /// for a child covering 480 to 960, m of 700 gives its kind and m of 960 gives None2.
            /// </summary>
            public new MarkKind GetOrCreate(int m)
            {
                ShowTimeObject tem = GetChildAt(FindIndexBefore(m)) as ShowTimeObject;
                if (((tem != null) && ((tem.IsPrepared() == false) && ((m >= ((ChartObject)tem).GetPosition()) && (m < ((ChartObject)tem).GetEnd()))))) {
                    return tem.GetTrack();
                }
                return MarkKind.None2;
            }
        }
}
