/*
 * Lists the kinds of play that LevelSettings.GameplayType can be set to.
 */
namespace Settings
{
	public enum GameplayType
	{
		SinglePlayer,
		AysncMultiplayerCup,
		AsyncMultiplayerTournament,
		MultiplayerRoom
	}
}
