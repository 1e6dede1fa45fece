/// <summary>
/// Holds the bundle identifier and version string as compile-time constants.
/// </summary>
public static class version
{
	public const string bundleid = "com.example.horserider";
	public const string bundleversion = "1.0.0";
}
