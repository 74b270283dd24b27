namespace SydaTia.Game
{
	/// <summary>
	/// The order matters: states are compared as ints.
	/// </summary>
	public enum AchievementState
	{
		TRACKING,
		COMPLATE,
		FINISH,
	}

	public interface IAchievementProcess
	{
		int achievementTypeID { get; }

		void SetData(TDAchievementType data);

		void StartTrack();

		bool CheckHasFinishAbleAchievement();
	}
}
