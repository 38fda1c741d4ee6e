/*
 * Game difficulty levels; Normal is the only one and the zero default.
 */
namespace ParkingGame.Gameplay
{
	public enum GameDifficulty
	{
		Normal
	}
}
