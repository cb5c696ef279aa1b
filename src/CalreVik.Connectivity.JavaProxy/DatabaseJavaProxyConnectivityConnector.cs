/*
 * Runs the shared Java proxy traverse for database connectivity targets. Before that it installs a
 * steps history manager tagged as database connectivity, so the base class can record its execute
 * step.
 */
using NLog;
using CalreVik.Connectivity.Common.Enums;
using CalreVik.Connectivity.Core.Service;
using CalreVik.Connectivity.Models.Cartography.Result;

namespace CalreVik.Connectivity.JavaProxy;

public class DatabaseJavaProxyConnectivityConnector(JavaProxyExecutor javaProxyExecutor
		, ILogger logger = null) : JavaProxyConnectivityConnectorBase(javaProxyExecutor, logger)
{
	public override ICartographyResult Traverse(string targetName, Guid? stepsHistoryId = null
				, Dictionary<string, string> connectivityfilters = null, CancellationToken? cancellationToken = null)
	{
		// This must run before base.Traverse, which reads this manager to open its execute step.
		// Each call replaces the manager left by any earlier call on this instance.
		SetStepHistoryManager(StepsHistoryManager.NewStepsHistoryManager(targetName, ConnectivityTypeEnum.DatabaseConnectivity, stepsHistoryId, cancellationToken));
		return base.Traverse(targetName, stepsHistoryId, connectivityfilters, cancellationToken);
	}

	public override ICartographyResult ExtendTraverse(ICartographyResult traverseResult, Guid? stepsHistoryId = null, CancellationToken? cancellationToken = null)
        => throw new NotImplementedException();
}
