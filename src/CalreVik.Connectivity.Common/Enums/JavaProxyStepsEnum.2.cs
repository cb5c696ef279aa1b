/*
 * Java proxy steps, which StepEnumSelector uses whenever byJavaProxy is true, whatever the
 * connectivity type.
 */
namespace CalreVik.Connectivity.Common.Enums
{
	public enum JavaProxyStepsEnum
	{
		Execute = 10,
		Deserialize = 20
	}
}
