// A plain stand-in for the cross-promotion plug-in's list of promoted apps not on the device.
public class InstalledAppsBase
{
	public static InstalledAppsBase Instance = new InstalledAppsBase();

	public string[] NotInstalledIDs;
}
