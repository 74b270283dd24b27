/*
 * Loads the saved FrogAIInfo and enables auto-save; the static recorder here is the one FrogAIInfo
 * and FrogStateAIInfo mark dirty.
 */
using UnityEngine;
using Qarth;

namespace SydaTia.Game
{
	public class FrogAI : DataClassHandler<FrogAIInfo>
	{
		public static DataDirtyRecorder dataDirtyRecorder = new DataDirtyRecorder();

		public FrogAI()
		{
			DataClassHandler<FrogAIInfo>.Load();
			this.EnableAutoSave();
		}
	}
}
