/*
 * Item ids with counts; IDCounter feeds AddItem2WareHouse, where id 1 is gold.
 */
namespace SydaTia.Game
{
	public class ItemPair
	{
		public int itemID;

		public int count;
	}

	public class IDCounter
	{
		public int id;

		public int count;

		public IDCounter(int id, int count)
		{
			this.id = id;
			this.count = count;
		}
	}
}
