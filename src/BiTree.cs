using System.Collections.Generic;

/// <summary>
/// Node of a binary tree with parent links (PageMidas keeps its board's paths in one): a value,
/// a left and a right child, and searches down through the children or up through the parents.
/// </summary>
public class BiTree<T>
{
	public T val;
	public BiTree<T> parent;
	public BiTree<T> lChild;
	public BiTree<T> rChild;

	public BiTree(T val)
	{
		this.val = val;
	}

	/// <summary>
	/// This node or the first below it (left before right) holding the value; null if none.
	/// </summary>
	public BiTree<T> SearchInChild(T value)
	{
		if (EqualityComparer<T>.Default.Equals(val, value))
		{
			return this;
		}
		BiTree<T> found = lChild != null ? lChild.SearchInChild(value) : null;
		if (found == null && rChild != null)
		{
			found = rChild.SearchInChild(value);
		}
		return found;
	}

	/// <summary>
	/// This node or the nearest one above it holding the value; null if none.
	/// </summary>
	public BiTree<T> SearchInParent(T value)
	{
		for (BiTree<T> node = this; node != null; node = node.parent)
		{
			if (EqualityComparer<T>.Default.Equals(node.val, value))
			{
				return node;
			}
		}
		return null;
	}
}
