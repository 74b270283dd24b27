using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace SydaTia.Game
{
	/// <summary>
	/// Reads a table of the game from Res/Table/name.json beside the program.
	/// </summary>
	public static class TDTableReader
	{
		public static T Read<T>(string name)
		{
			string path = Path.Combine(AppContext.BaseDirectory, "Res", "Table", name + ".json");
			return JsonConvert.DeserializeObject<T>(File.ReadAllText(path));
		}
	}

	/// <summary>
	/// A table of rows of type T, one JSON array in the file named after T.
	/// </summary>
	public class TDTable<T>
	{
		public static List<T> dataList;

		public static int count
		{
			get { return dataList.Count; }
		}

		public static void Load()
		{
			dataList = TDTableReader.Read<List<T>>(typeof(T).Name);
		}
	}
}
