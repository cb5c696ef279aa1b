/*
 * Pairs a name with a value wrapper; ExtendedInformationValue holds any object and prints through
 * that object's ToString, so a null value throws.
 */
namespace CalreVik.Connectivity.Models.Cartography.ExtendedInformations
{
	public class ExtendedInformation
	{
		public string? Name { get; set; }
		public IExtendedInformationValue? Value { get; set; }
	}

	public class ExtendedInformationValue : IExtendedInformationValue
	{
		public object Value { get; set; }
		public ExtendedInformationValue(object value)
		{
			Value = value;
		}
		public override string ToString()
		{
			return Value.ToString();
		}
	}
}
