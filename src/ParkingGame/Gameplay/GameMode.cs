/*
 * Game modes; config lines name them, and levels and scores are keyed by them.
 */
namespace ParkingGame.Gameplay
{
	public enum GameMode
	{
		Kids,
		Fun,
		Baby
	}
}
