/*
 * Contract for parsing SQL text written for a given database vendor.
 */
namespace SQLParser
{
	public interface IParser
	{
		void ParseSqlRequest (
			string sqlContent
			, EDbVendorEnum vendor
			, bool log = true
			, bool degradedMode = false
			, bool starInRequest = true
			);
	}
}
