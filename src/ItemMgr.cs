/*
 * Owns the saved ItemDB: creating it loads the data and makes it save when the app loses focus.
 * UseBagItems moves the items a trip packed out of both bags into the cache house, and
 * ItemDB.RestoreCacheHouse later hands them on to the warehouse.
 */
using System.Collections.Generic;
using Qarth;

namespace SydaTia.Game
{
	public class ItemMgr : DataClassHandler<ItemDB>
	{
		public static DataDirtyRecorder dataDirtyRecorder = new DataDirtyRecorder();

		public ItemMgr()
		{
			DataClassHandler<ItemDB>.Load();
			this.EnableAutoSave();
		}

		/// <summary>
		/// Takes the packed items out of the bags, the leather bag first, and keeps them in the
		/// cache house.
		/// </summary>
		public void UseBagItems(List<ItemPair> items)
		{
			ItemDB db = DataClassHandler<ItemDB>.data;
			List<ItemCell> cells = new List<ItemCell>(db.GetLeatherBag().GetCells());
			cells.AddRange(db.GetTableBag().GetCells());
			foreach (ItemPair used in items)
			{
				int left = used.count;
				foreach (ItemCell cell in cells)
				{
					ItemPair pair = cell.items.Find(item => item.itemID == used.itemID);
					// Once the whole count is taken, left is 0 and the remaining cells are
					// skipped.
					if (pair == null || left == 0)
					{
						continue;
					}
					int take = System.Math.Min(left, pair.count);
					pair.count -= take;
					left -= take;
					if (pair.count == 0)
					{
						cell.items.Remove(pair);
					}
				}
				// Only what was found is cached: asking 3 of an item held once in the leather bag
				// and once in the table bag takes both, left ends at 1 and 2 go to the cache.
				ItemDB.AddItem(db.m_CacheHouse, used.itemID, used.count - left);
			}
			db.SetDataDirty();
		}
	}
}
