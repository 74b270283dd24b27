using System.Collections.Generic;
using Qarth;

namespace SydaTia.Game
{
	public class ItemDB : IDataClass
	{
		public int m_GoldCount;

		public List<ItemPair> m_WareHouse;

		public ItemBag m_TableBag;

		public ItemBag m_LeatherBag;

		/// <summary>
		/// What the last trip took out of the bags, given back to the warehouse as the next event
		/// begins.
		/// </summary>
		public List<ItemPair> m_CacheHouse;

		public ItemDB()
		{
			SetDirtyRecorder(ItemMgr.dataDirtyRecorder);
		}

		public override void InitWithEmptyData()
		{
			m_WareHouse = new List<ItemPair>();
			m_TableBag = new ItemBag();
			m_LeatherBag = new ItemBag();
			m_CacheHouse = new List<ItemPair>();
		}

		public void AddGoldCount(int count)
		{
			m_GoldCount += count;
			SetDataDirty();
		}

		public ItemBag GetTableBag()
		{
			return m_TableBag;
		}

		public ItemBag GetLeatherBag()
		{
			return m_LeatherBag;
		}

		/// <summary>
		/// Item id 1 is gold and goes to the gold count. showTips asks for the "got items" tips,
		/// which have no screen in this code.
		/// </summary>
		public void AddItem2WareHouse(IDCounter[] items, bool showTips)
		{
			foreach (IDCounter item in items)
			{
				if (item.id == 1)
				{
					AddGoldCount(item.count);
					continue;
				}
				AddItem(m_WareHouse, item.id, item.count);
			}
			SetDataDirty();
		}

		public void RestoreCacheHouse()
		{
			if (m_CacheHouse.Count == 0)
			{
				return;
			}
			foreach (ItemPair pair in m_CacheHouse)
			{
				AddItem(m_WareHouse, pair.itemID, pair.count);
			}
			m_CacheHouse.Clear();
			SetDataDirty();
		}

		public static void AddItem(List<ItemPair> list, int itemID, int count)
		{
			ItemPair pair = list.Find(item => item.itemID == itemID);
			if (pair == null)
			{
				list.Add(new ItemPair { itemID = itemID, count = count });
				return;
			}
			pair.count += count;
		}
	}
}
