/*
 * Keys of game events sent through EventSystem; JournayInfo sends the four record changes.
 */
namespace SydaTia.Game
{
	public enum EventID
	{
		OnFrogBorn,
		OnFrogNameChange,
		OnFrogStateChange,
		OnFrogEventOver,
		OnTravelBack,
		OnBackEarnGoldChange,
		OnColdestTemChange,
		OnHottestTemChange,
		OnLongestDistanceChange,
		OnMountainChange,
	}
}
