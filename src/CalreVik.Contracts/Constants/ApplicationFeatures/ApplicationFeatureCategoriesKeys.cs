/*
 * Holds string keys for application feature categories, grouped into import, administration,
 * management, feature access and external entries. Each value equals its constant name, except
 * Development. Several menu keys in MenuLevel3Keys start with one of these keys followed by an
 * underscore, such as Administration_Security.
 */
using System.Diagnostics.CodeAnalysis;

namespace CalreVik.Contracts.Constants.ApplicationFeatures;

/// <summary>
/// The attribute silences the naming warning raised by the underscored constant names.
/// </summary>
[SuppressMessage("ReSharper", "InconsistentNaming")]
public static class ApplicationFeatureCategoriesKeys
{
	#region Import

	public const string Import_Connection = "Import_Connection";

	public const string Import_CSV = "Import_CSV";

	public const string Import_BDD = "Import_BDD";

	public const string Import_ETL = "Import_ETL";

	public const string Import_Datavizualisation = "Import_Datavizualisation";

	#endregion

	#region Administration

	public const string Administration_Security = "Administration_Security";

	public const string Administration_Customization = "Administration_Customization";

	public const string Administration_Parameter = "Administration_Parameter";

	public const string Administration_Information = "Administration_Information";

	public const string Administration_Advanced = "Administration_Advanced";

	public const string Administration_Statistic = "Administration_Statistic";

	#endregion

	#region Management

	public const string Management_General = "Management_General";

	#endregion

	#region Features

	public const string Features_Access = "Features_Access";

	public const string Features_Access_Tags = "Features_Access_Tags";

	public const string Features_Access_Tasks = "Features_Access_Tasks";

	public const string Features_Access_Comments = "Features_Access_Comments";

	public const string Features_Access_ImpactAnalysis = "Features_Access_ImpactAnalysis";

	#endregion

	#region External

	public const string Documentation = "Documentation";
	/// <summary>
	/// This is the only lowercase value here, so case-sensitive comparisons must use exactly this
	/// spelling.
	/// </summary>
	public const string Development = "development";

	#endregion
}
