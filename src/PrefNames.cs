/// <summary>
/// Preference names; LastRateMeDate is the only member.
/// </summary>
public enum PrefNames
{
	LastRateMeDate
}
