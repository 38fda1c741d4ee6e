/*
 * Holds a level's star count, zero until set.
 */
namespace ParkingGame.Scoring
{
	public class ScoreData
	{
		public int StarCount;
	}
}
