/*
 * Two search bar contexts; Dashboard is 0, so a default value means Dashboard.
 */
namespace CalreVik.Contracts.Constants.SearchBar;

public enum SearchBarContextEnum
{
    Dashboard,
    Marketplace
}
