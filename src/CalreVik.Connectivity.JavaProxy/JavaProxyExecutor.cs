/*
 * Builds a command line for the Java proxy executable and runs it through an ICommandExecution
 * resolved from the dependency container. Each non-empty connectivity parameter becomes a
 * --key="value" argument. The target name is prepended under the configured target key, discovery
 * mode adds a context flag, and the JVM memory sizes from MemoryMax and MemoryMin are appended
 * last.
 */
using CalreVik.Connectivity.Models.Parameter;
using Autofac;
using NLog;
using CalreVik.Framework.CommandExecutions;
using CalreVik.Framework.DependencyInjection;
using CalreVik.Framework.Helpers;
using CalreVik.Framework.Exceptions.Technical;
using System.Threading;

namespace CalreVik.Connectivity.JavaProxy;

public class JavaProxyExecutor
{
	private readonly string _executablePath;
	private readonly ConnectivityParameters _connectivityParameters;
	private readonly int? _timeout;
	private readonly string _targetKey;

	public string DirectoryTemp { get; }
	private readonly Logger _logger = LogManager.GetCurrentClassLogger();
	public int MemoryMax { get; set; } = 2048;
	public int MemoryMin { get; set; } = 1024;

	public JavaProxyExecutor(string executablePath, ConnectivityParameters connectivityParameters, string targetKey
								, string directoryTemp = null, int? timeout = null)
	{
		_connectivityParameters = connectivityParameters;
		_targetKey = targetKey;
		_executablePath = executablePath;
		_timeout = timeout;
		DirectoryTemp = directoryTemp;
	}

	public CommandExecutionResponse Execute(string targetName, CancellationToken? cancellationToken = null, bool execDiscover = false)
	{
		// A fresh lifetime scope per call means the resolved command execution is disposed with
		// the scope when Execute returns.
		using var scope = DependencyLocator.Container.BeginLifetimeScope();

		var commandExecution = scope.Resolve<ICommandExecution>();
		var args = string.Join(" ",
			_connectivityParameters.Parameters
				.Where(p => !string.IsNullOrEmpty(p.Value))
				.Select(p => $"--{p.Key}=\"{EscapeQuotes(p.Value)}\""));

		// This is skipped when either the target key or the target name is empty, as in discovery
		// calls.
		if (!string.IsNullOrEmpty(_targetKey) && !string.IsNullOrEmpty(targetName))
		{
			args = @$" --{_targetKey}={'"'}{EscapeQuotes(targetName)}{'"'} " + args;
		}
		
		if(execDiscover)
			args += " --context_param Discovery=1 ";

		// With the default values this appends -Xmx2048M and -Xms1024M.
		args += " -Xmx" + MemoryMax.ToString() + "M ";
		args += " -Xms" + MemoryMin.ToString() + "M ";

		_logger.Debug("Begin execute bat with path:" + _executablePath);
		var result = commandExecution.ExecuteCommand(_executablePath, args, _timeout, cancellationToken);
		_logger.Debug("End execute bat");
		return result;

	}

	/// <summary>
	/// Doubles each quote, so a"b becomes a""b; null stays null.
	/// </summary>
	private static string EscapeQuotes(string value) => value?.Replace("\"", "\"\"");

}
