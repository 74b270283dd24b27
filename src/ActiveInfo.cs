using System;
using Qarth;

namespace SydaTia.Game
{
	public class ActiveInfo : IDataClass
	{
		/// <summary>
		/// When the first crop of the newly born frog was planted, in ticks.
		/// </summary>
		public string m_FirstBornCropsTime;

		public ActiveInfo()
		{
			SetDirtyRecorder(ActiveMgr.dataDirtyRecorder);
		}

		public override void InitWithEmptyData()
		{
		}

		public void FirstBornCropsInfo()
		{
			m_FirstBornCropsTime = DateTime.Now.Ticks.ToString();
			SetDataDirty();
		}
	}

	public class ActiveMgr : DataClassHandler<ActiveInfo>
	{
		public static DataDirtyRecorder dataDirtyRecorder = new DataDirtyRecorder();

		public ActiveMgr()
		{
			DataClassHandler<ActiveInfo>.Load();
			this.EnableAutoSave();
		}
	}
}
