/*
 * Shared connector logic that drives an external Java proxy process through JavaProxyExecutor and
 * turns its results into cartography outcomes. Discover runs the proxy in discovery mode and
 * parses the first output line starting with '{' as a JSON CartographyResult. Traverse runs the
 * proxy for one target inside an optional step-history step, which subclasses set through
 * SetStepHistoryManager before calling it. It returns null on exit code 0 and throws a
 * TechnicalException otherwise.
 */
using NLog;
using CalreVik.Connectivity.Core;
using CalreVik.Connectivity.Core.Service;
using CalreVik.Connectivity.Models.Cartography.Result;
using CalreVik.Connectivity.Models.Connection;
using CalreVik.Framework.Exceptions.Technical;
using CalreVik.Framework.Helpers;
using CalreVik.Connectivity.Common.Enums;
using CalreVik.Framework.CommandExecutions;
using System.Threading;

namespace CalreVik.Connectivity.JavaProxy;

public abstract class JavaProxyConnectivityConnectorBase : IConnectivityConnector
{
	private readonly ILogger _logger;
	/// <summary>
	/// This field is kept across calls and replaced by each subclass Traverse. When it is null, the
	/// using block wraps nothing and no step is recorded.
	/// </summary>
	private StepsHistoryManager _stepHistoryManager;

	protected void SetStepHistoryManager(StepsHistoryManager stepHistoryManager)
	{
		_stepHistoryManager = stepHistoryManager;
	}

	public JavaProxyExecutor JavaProxyExecutor { get; }
	private const string FileJsonName = "Final.json";
	public JavaProxyConnectivityConnectorBase(JavaProxyExecutor javaProxyExecutor, ILogger logger = null)
	{
		_logger = logger ?? LogManager.GetCurrentClassLogger();
		JavaProxyExecutor = javaProxyExecutor;
	}

	public ICartographyResult Discover()
	{
		// With an empty target name, the executor adds no target argument, only the discovery
		// flag.
		var info = JavaProxyExecutor.Execute("", execDiscover: true);
		return DeserializeCommandExecResponse(info);
	}

	public ICartographyResult ExtendDiscover(string identifiant) => new CartographyResult();
	public virtual ICartographyResult Traverse(string targetName, Guid? stepsHistoryId = null, Dictionary<string, string> connectivityfilters = null, CancellationToken? cancellationToken = null)
	{
		CommandExecutionResponse result = null;
		using (_stepHistoryManager?.StartStep((int)JavaProxyStepsEnum.Execute))
		{
			result = JavaProxyExecutor.Execute(targetName, cancellationToken: cancellationToken);
			if (result == null)
				throw new TechnicalException(TechnicalExceptionCodesEnum.JavaProxyUnknownError, $"Java proxy executor : No result for {targetName}");
		}

		// Success yields no cartography result here. Any non-zero exit code, for example 1, falls
		// through to the exception that lists the error lines.
		if (result != null && result.ExitCode == 0)
			return null;

		throw new TechnicalException(TechnicalExceptionCodesEnum.JavaProxyUnknownError, $"Traverse {targetName}: Exit code={result?.ExitCode}. Errors : {string.Join(", ", result?.ErrorLines)}");
	}

	private ICartographyResult DeserializeCommandExecResponse(CommandExecutionResponse executionResponse)
	{
		// Only the first line beginning with '{' is parsed, so the whole JSON result has to sit on
		// that single output line.
		var result = executionResponse.OutputLines
			.FirstOrDefault(l => l.StartsWith("{"));
		// When no JSON line is found, the proxy's error lines are logged before throwing, so its
		// own messages are kept.
		if(result == null || (executionResponse.ErrorLines.Count > 0 && result == null))
		{
			_logger.Error("Not possible return cartography result because i have error in connector");
			_logger.Error("Error line log in connector:");
			executionResponse.ErrorLines.ForEach(e => _logger.Error(e));
			throw new TechnicalException("Not Found result for discover ");
		}
		return JsonTools.Deserialize<CartographyResult>(result);
	}

	public IConnectionResult TestConnection()
	{
		throw new NotImplementedException();
	}

	public abstract ICartographyResult ExtendTraverse(ICartographyResult traverseResult, Guid? stepsHistoryId = null, CancellationToken? cancellationToken = null);
}
