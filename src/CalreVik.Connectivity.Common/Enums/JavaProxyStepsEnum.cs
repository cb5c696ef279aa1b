/*
 * Java proxy steps. StepEnumSelector uses these whenever byJavaProxy is true.
 */
namespace CalreVik.Connectivity.Common.Enums
{
    public enum JavaProxyStepsEnum
    {
        Execute = 10,
        Deserialize = 20
    }
}
