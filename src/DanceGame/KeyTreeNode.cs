/*
 * Node of a KeyTable index tree: a half-open entry range, the key value it matches, its depth,
 * with -1 for roots, and eight child slots.
 */
namespace DanceGame
{
	internal class KeyTreeNode
	{
		public const int ChildCount = 8;

		public int Start;

		public int End;

		public int Value;

		public int Depth = -1;

		public KeyTreeNode[] Children = new KeyTreeNode[ChildCount];

		public KeyTreeNode()
		{
		}
	}
}
