// Stand-in for the Qarth framework's saved data: a data class is kept as JSON in the save folder,
// loaded on first use and written when the app loses focus if something changed.
using System.IO;
using Newtonsoft.Json;
using UnityEngine;

namespace Qarth
{
	/// <summary>
	/// Remembers that something changed since the last save.
	/// </summary>
	public class DataDirtyRecorder
	{
		internal bool isDirty;
	}

	public class DataDirtyHandler
	{
		private DataDirtyRecorder m_Recorder;

		internal DataDirtyRecorder recorder
		{
			get { return m_Recorder; }
		}

		public void SetDirtyRecorder(DataDirtyRecorder recorder)
		{
			m_Recorder = recorder;
		}

		public void SetDataDirty()
		{
			if (m_Recorder != null)
			{
				m_Recorder.isDirty = true;
			}
		}
	}

	public abstract class IDataClass : DataDirtyHandler
	{
		public abstract void InitWithEmptyData();
	}

	public class DataClassHandler<T> where T : IDataClass, new()
	{
		protected static T m_Data;

		public static T data
		{
			get
			{
				if (m_Data == null)
				{
					Load();
				}
				return m_Data;
			}
		}

		private static string FilePath
		{
			get { return Path.Combine(Application.persistentDataPath, typeof(T).Name + ".json"); }
		}

		public static void Load()
		{
			if (File.Exists(FilePath))
			{
				m_Data = JsonConvert.DeserializeObject<T>(File.ReadAllText(FilePath));
				return;
			}
			m_Data = new T();
			m_Data.InitWithEmptyData();
		}

		public void EnableAutoSave()
		{
			EventSystem.S.Register(EngineEventID.OnApplicationFocusChange, OnApplicationFocusChange);
		}

		private void OnApplicationFocusChange(int key, params object[] param)
		{
			DataDirtyRecorder recorder = m_Data.recorder;
			if ((bool)param[0] || recorder == null || !recorder.isDirty)
			{
				return;
			}
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(FilePath, JsonConvert.SerializeObject(m_Data));
			recorder.isDirty = false;
		}
	}
}
