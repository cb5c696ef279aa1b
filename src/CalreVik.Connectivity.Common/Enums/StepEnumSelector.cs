/*
 * Turns an integer step into the name of a step enum member, choosing the enum from the Java proxy
 * flag or, failing that, from the connectivity type.
 */
using System;

namespace CalreVik.Connectivity.Common.Enums
{
    public static class StepEnumSelector
    {
        public static string GetValue(ConnectivityTypeEnum connectivityTypeEnum, int step, bool byJavaProxy = false)
        {
            // Checked first, so the connectivity type is ignored here; even Csv with step 20
            // returns "Deserialize".
            if (byJavaProxy)
            {
                return ((JavaProxyStepsEnum)step).ToString();
            }
            switch (connectivityTypeEnum)
            {
                case ConnectivityTypeEnum.Database:
                    return ((DatabaseStepsEnum)step).ToString();
                case ConnectivityTypeEnum.Etl:
                    return ((EtlStepsEnum)step).ToString();
                case ConnectivityTypeEnum.Reporting:
                    return ((ReportingStepsEnum)step).ToString();
                // Csv reaches this line and throws. The ETL and DatabaseConnectivity aliases share
                // their values, so they take the Etl and Database cases. An undefined step is not
                // rejected: Database with 35 returns "35".
                default: throw new NotSupportedException();
            }
        }
    }
}
