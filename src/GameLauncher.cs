using UnityEngine;
using Qarth;

namespace SydaTia.Game
{
	/// <summary>
	/// The start: the engine calls Awake, which loads the tables, starts the modules, the saved
	/// journal and the achievements, makes the game's managers and lets the frog's time line catch up.
	/// </summary>
	public class GameLauncher : MonoBehaviour
	{
		private void Awake()
		{
			TDFrogStateTable.Load();
			TDFrogMessageTable.Load();
			TDSceneryTable.Load();
			TDLetterTable.Load();
			TDItemTable.Load();
			TDAchievementTypeTable.Load();
			TDAchievementTable.Load();
			TDLanguageTable.Load();
			TDConstTable.Load();

			gameObject.AddComponent<DatabaseModule>();
			gameObject.AddComponent<CommonResModule>();

			ScenerySelectEngine.S.InitEngine();
			new JournayMgr();
			new ActiveMgr();

			AchievementModule.S.Init();
			AchievementModule.S.StartTrack();

			GameplayMgr gameplay = GameplayMgr.S;
			gameplay.itemMgr = new ItemMgr();
			gameplay.frogAI = new FrogAI();
			gameplay.frog = new Frog();
			gameplay.frog.Active();
		}
	}
}
