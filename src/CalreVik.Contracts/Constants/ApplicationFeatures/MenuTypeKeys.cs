/*
 * Holds the single menu type key, MainNavigation, as a string.
 */
namespace CalreVik.Contracts.Constants.ApplicationFeatures;

public static class MenuTypeKeys
{
	public const string MainNavigation = "MainNavigation";
}
