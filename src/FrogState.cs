/*
 * Frog states; state table rows and frog messages match them by int value.
 */
namespace SydaTia.Game
{
	public enum FrogState
	{
		None = 0,
		Eating = 1,
		Sleeping = 2,
		Reading = 3,
		Writting = 4,
		WatchTV = 5,
		Traveling = 6,
	}
}
