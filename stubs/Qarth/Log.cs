// Stand-in for the Qarth framework's Log (writes to the console) and RandomHelper.
using System;

namespace Qarth
{
	public static class Log
	{
		public static void i(object msg)
		{
			Console.WriteLine(msg);
		}

		public static void w(object msg)
		{
			Console.WriteLine("[W] " + msg);
		}

		public static void e(object msg)
		{
			Console.Error.WriteLine("[E] " + msg);
		}
	}

	public static class RandomHelper
	{
		private static Random s_Random = new Random();

		/// <summary>
		/// Uniform from min to max, max excluded.
		/// </summary>
		public static int Range(int min, int max)
		{
			return s_Random.Next(min, max);
		}
	}
}
