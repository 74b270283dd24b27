// Stand-in for the Qarth framework's modules and resource holding; the engine's loading of the
// resources is not rebuilt, only their names are held.
using System.Collections.Generic;
using UnityEngine;

namespace Qarth
{
	public class AbstractModule : MonoBehaviour
	{
		private void Awake()
		{
			OnComAwake();
		}

		private void Start()
		{
			OnComStart();
		}

		protected virtual void OnComAwake()
		{
		}

		public virtual void OnComStart()
		{
		}
	}

	public class ResHolder : TSingleton<ResHolder>
	{
		public List<string> heldRes = new List<string>();

		public void AddRes(string name)
		{
			heldRes.Add(name);
		}
	}

	public class SoundButton
	{
		public static string defaultClickSound;
	}
}
