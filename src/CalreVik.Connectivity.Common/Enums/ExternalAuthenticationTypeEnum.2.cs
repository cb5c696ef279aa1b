/*
 * External identity provider kinds, implicitly numbered zero to three in declaration order.
 */
namespace CalreVik.Connectivity.Common.Enums
{
	public enum ExternalAuthenticationTypeEnum
	{
		AzureAD,
		ADFS,
		Windows,
		Google
	}
}
