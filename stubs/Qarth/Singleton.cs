// Stand-in for the Qarth framework's singletons: S makes the one instance on first use.
using UnityEngine;

namespace Qarth
{
	public class TSingleton<T> where T : TSingleton<T>, new()
	{
		private static T s_Instance;

		public static T S
		{
			get
			{
				if (s_Instance == null)
				{
					s_Instance = new T();
					s_Instance.OnSingletonInit();
				}
				return s_Instance;
			}
		}

		public virtual void OnSingletonInit()
		{
		}
	}

	public class TMonoSingleton<T> : MonoBehaviour where T : TMonoSingleton<T>, new()
	{
		private static T s_Instance;

		public static T S
		{
			get
			{
				if (s_Instance == null)
				{
					s_Instance = new GameObject(typeof(T).Name).AddComponent<T>();
				}
				return s_Instance;
			}
		}
	}
}
