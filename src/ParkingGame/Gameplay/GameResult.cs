/*
 * Game outcomes; Passed is an alias with Successful's value, so the two compare equal.
 */
namespace ParkingGame.Gameplay
{
	public enum GameResult
	{
		Failed,
		Successful,
		Passed = Successful
	}
}
