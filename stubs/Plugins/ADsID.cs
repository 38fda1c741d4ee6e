// A plain stand-in for the channel SDK's ad placement ids.
public enum ADsID
{
	MenuXF,
	GameXF,
	Age_Adaptation,
	Age_Inadaptation
}
