/*
 * Something that posts itself; FrogMomentAction posts a letter as mail.
 */
namespace SydaTia.Game
{
	public interface IAction
	{
		void PostAction();
	}
}
