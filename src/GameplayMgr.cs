using Qarth;

namespace SydaTia.Game
{
	/// <summary>
	/// The item manager, the frog and the frog AI of the running game.
	/// </summary>
	public class GameplayMgr : TSingleton<GameplayMgr>
	{
		public ItemMgr itemMgr;

		public FrogAI frogAI;

		public Frog frog;
	}
}
