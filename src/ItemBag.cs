using System.Collections.Generic;

namespace SydaTia.Game
{
	/// <summary>
	/// One cell of a bag: the items the player left in it.
	/// </summary>
	public class ItemCell
	{
		public List<ItemPair> items = new List<ItemPair>();

		/// <summary>
		/// Adds up to max of the items, one of each kind, those it holds most of first, without
		/// taking them out of the cell.
		/// </summary>
		public void GetItemWithMaxCount(List<ItemPair> result, int max)
		{
			List<ItemPair> sorted = new List<ItemPair>(items);
			sorted.Sort((a, b) => b.count - a.count);
			for (int i = 0; i < sorted.Count && i < max; i++)
			{
				result.Add(new ItemPair { itemID = sorted[i].itemID, count = 1 });
			}
		}
	}

	public class ItemBag
	{
		public ItemCell foodCell = new ItemCell();

		public ItemCell luckyCell = new ItemCell();

		public ItemCell propCell = new ItemCell();

		public bool m_IsLock;

		public ItemCell[] GetCells()
		{
			return new ItemCell[] { foodCell, luckyCell, propCell };
		}

		public bool GetIsEmpty()
		{
			return foodCell.items.Count == 0 && luckyCell.items.Count == 0 && propCell.items.Count == 0;
		}

		public bool GetIsLock()
		{
			return m_IsLock;
		}

		public void SetIsLock(bool isLock)
		{
			m_IsLock = isLock;
		}

		public void GetAllItemPair(List<ItemPair> result)
		{
			foreach (ItemCell cell in GetCells())
			{
				foreach (ItemPair pair in cell.items)
				{
					result.Add(new ItemPair { itemID = pair.itemID, count = pair.count });
				}
			}
		}
	}
}
