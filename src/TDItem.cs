/*
 * Item rows with the same properties as a scenery row; GetData finds one by id, or returns null.
 */
namespace SydaTia.Game
{
	public class TDItem
	{
		public int id;
		public int distance;
		public int directionX;
		public int directionY;
		public int mount;
		public int humanity;
		public int island;
		public int temperature;
	}

	public class TDItemTable : TDTable<TDItem>
	{
		public static TDItem GetData(int id)
		{
			return dataList.Find(data => data.id == id);
		}
	}
}
