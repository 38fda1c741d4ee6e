/*
 * Game phases: None, Playing, CheckingContinue and EndGameScreen.
 */
namespace ParkingGame.Gameplay
{
	public enum GameState
	{
		None,
		Playing,
		CheckingContinue,
		EndGameScreen
	}
}
