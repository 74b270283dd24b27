using System.Collections.Generic;
using UnityEngine;

namespace SydaTia.Game
{
	public class TDAchievementType
	{
		public int id;

		/// <summary>
		/// The class name of the achievement process that tracks this type.
		/// </summary>
		public string process;

		/// <summary>
		/// The achievements of this type, tiers in table order.
		/// </summary>
		public List<TDAchievement> GetAchievements()
		{
			return TDAchievementTable.dataList.FindAll(data => data.type == id);
		}
	}

	public class TDAchievementTypeTable : TDTable<TDAchievementType>
	{
	}

	public class TDAchievement
	{
		public int id;
		public int type;
		public int condition1;
		public int condition2;
		public string title;

		/// <summary>
		/// Kept in PlayerPrefs, so it outlives a start once DatabaseModule has saved them.
		/// </summary>
		public AchievementState state
		{
			get { return (AchievementState)PlayerPrefs.GetInt("AchievementState" + id, 0); }
			set { PlayerPrefs.SetInt("AchievementState" + id, (int)value); }
		}
	}

	public class TDAchievementTable : TDTable<TDAchievement>
	{
	}
}
