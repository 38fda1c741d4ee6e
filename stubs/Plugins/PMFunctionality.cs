// A plain stand-in for the ad SDK's enum of functionalities that can be switched off during review.
public enum PMFunctionality
{
	more_games
}
