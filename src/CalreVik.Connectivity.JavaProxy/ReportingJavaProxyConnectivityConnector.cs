/*
 * Runs the shared Java proxy traverse for reporting targets, after installing a steps history
 * manager built with the Reporting connectivity type.
 */
using CalreVik.Connectivity.Common.Enums;
using CalreVik.Connectivity.Core.Service;
using CalreVik.Connectivity.Models.Cartography.Result;
using NLog;

namespace CalreVik.Connectivity.JavaProxy;

public class ReportingJavaProxyConnectivityConnector(JavaProxyExecutor javaProxyExecutor
	, ILogger logger = null) : JavaProxyConnectivityConnectorBase(javaProxyExecutor, logger)
{
	public override ICartographyResult Traverse(string targetName, Guid? stepsHistoryId = null
				, Dictionary<string, string> connectivityfilters = null, CancellationToken? cancellationToken = null)
	{
		// This is set before delegating because the base Traverse opens its execute step on
		// whatever manager is current. A later call swaps in a new one.
		SetStepHistoryManager(StepsHistoryManager.NewStepsHistoryManager(targetName, ConnectivityTypeEnum.Reporting, stepsHistoryId, cancellationToken));
		return base.Traverse(targetName, stepsHistoryId, connectivityfilters, cancellationToken);
	}

	public override ICartographyResult ExtendTraverse(ICartographyResult traverseResult, Guid? stepsHistoryId = null, CancellationToken? cancellationToken = null)
		=> throw new NotImplementedException();
}
