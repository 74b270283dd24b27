/*
 * Scenery rows, the letters tied to each scenery, and lookups by id. A scenery's name field holds
 * a language key that GetName turns into text.
 */
using System.Collections.Generic;

namespace SydaTia.Game
{
	public class TDScenery
	{
		/// <summary>
		/// distance, directionX, directionY, mount, humanity, island, temperature and a constant.
		/// </summary>
		public const int PROP_DIMENSON = 8;

		public int id;
		public string name;
		public int distance;
		public int directionX;
		public int directionY;
		public int mount;
		public int humanity;
		public int island;
		public int temperature;
		public int minStayTimeSecond;
		public int maxStayTimeSecond;
		public int minGold;
		public int maxGold;
		public int specialtyID1;
		public int specialtyID2;
		public int sortScore;

		public List<TDLetter> GetLetterList()
		{
			// Letters whose scenery column equals this id, in table order; an empty list when none
			// match.
			return TDLetterTable.dataList.FindAll(letter => letter.scenery == id);
		}

		public string GetName()
		{
			// TDLanguageTable must be loaded before this is called.
			return TDLanguageTable.Get(name);
		}
	}

	public class TDSceneryTable : TDTable<TDScenery>
	{
		public static TDScenery GetData(int id)
		{
			// Null for an id no row has.
			return dataList.Find(data => data.id == id);
		}
	}

	public class TDLetter
	{
		public int id;
		public int scenery;
		public int friend;
	}

	public class TDLetterTable : TDTable<TDLetter>
	{
	}
}
