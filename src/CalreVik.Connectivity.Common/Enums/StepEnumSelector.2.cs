/*
 * Turns an integer step into a name by casting it to the step enum of the connectivity type and
 * calling ToString, with the Java proxy flag taking precedence.
 */
using CalreVik.Connectivity.Common;
using CalreVik.Connectivity.Common.Enums;
using System;

namespace CalreVik.Connectivity.Common.Enums
{
	public static class StepEnumSelector
	{
		public static string GetValue(ConnectivityTypeEnum connectivityTypeEnum, int step, bool byJavaProxy = false)
		{
			// Because this is checked first, the type is ignored: step 20 gives "Deserialize" for
			// every type.
			if (byJavaProxy)
			{
				return ((JavaProxyStepsEnum)step).ToString();
			}

			switch (connectivityTypeEnum)
			{
				case ConnectivityTypeEnum.Database:
					// An undefined value is not rejected, so ToString returns its digits; for
					// example, 35 gives "35".
					return ((DatabaseStepsEnum)step).ToString();
				case ConnectivityTypeEnum.Etl:
					return ((EtlStepsEnum)step).ToString();
				case ConnectivityTypeEnum.Reporting:
					return ((ReportingStepsEnum)step).ToString();
				// Reached for Csv and for any value outside the three handled types.
				default:
					throw new NotSupportedException();
			}
		}
	}
}
