/// <summary>
/// Names two integer preference keys, whose values are 0 and 1.
/// </summary>
public enum PrefNamesInt
{
	CrashCountSinceAd,
	FirstModeSelectLogged
}
