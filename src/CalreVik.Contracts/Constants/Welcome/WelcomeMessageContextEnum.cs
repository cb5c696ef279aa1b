/*
 * Welcome message contexts; Dashboard is 0, so it is the default.
 */
namespace CalreVik.Contracts.Constants.Welcome;

public enum WelcomeMessageContextEnum
{
    Dashboard,
    Marketplace
}
