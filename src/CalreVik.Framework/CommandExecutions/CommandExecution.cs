/*
 * Runs an external program, waits for it and collects its output. Standard output is read as
 * UTF-8, and both streams go line by line through events into the response. The calling thread
 * waits up to a timeout or polls every second; the timeout or a cancellation token kills the
 * process. Any failure is logged and rethrown as a TechnicalException, and the finally block
 * always releases the registration and the process.
 */
using System;
using System.Diagnostics;
using System.Text;
using System.Threading;
using CalreVik.Framework.Exceptions.Technical;
using CalreVik.Framework.Helpers;
using NLog;

namespace CalreVik.Framework.CommandExecutions
{
    public class CommandExecution : ICommandExecution
    {
        /// <summary>
        /// A public instance field, so callers can replace the logger of one instance.
        /// </summary>
        public ILogger Logger = LogManager.GetCurrentClassLogger();

        public CommandExecutionResponse ExecuteCommand(string commandPath, string arguments, int? timeout = null, CancellationToken? cancellationToken = null)
        {
            Process process = null;
            CancellationTokenRegistration? registeredToken = null;
            var response = new CommandExecutionResponse();

            try
            {
                // Standard output is decoded as UTF-8; standard error keeps the default encoding.
                var pInfo = new ProcessStartInfo
                {
                    CreateNoWindow = false,
                    UseShellExecute = false,
                    RedirectStandardError = true,
                    RedirectStandardOutput = true,
                    FileName = commandPath,
                    Arguments = arguments,
                    StandardOutputEncoding = Encoding.UTF8
                };

                // Only the log gets the text from CollapsePasswordInCommandArgument; the process
                // still receives the raw arguments.
                var logArgument = StringTools.CollapsePasswordInCommandArgument(arguments);
                Logger.Info($"Start process {commandPath}{logArgument}");

                process = new Process();
                process.StartInfo = pInfo;

                // Each handler adds a line from an event thread; the end-of-stream event carries
                // null Data and is skipped.
                process.OutputDataReceived += (sender, e) =>
                                                {
                                                    Logger.Debug($"Receive data {process?.Id} : {e?.Data}");
                                                    if (e?.Data != null)
                                                    {
                                                        response.OutputLines.Add(e?.Data);
                                                    }
                                                };
                process.ErrorDataReceived += (sender, e) =>
                                                {
                                                    Logger.Debug($"Receive error {process.Id} : {e.Data}");
                                                    if (e.Data != null)
                                                    {
                                                        response.ErrorLines.Add(e.Data);
                                                    }
                                                };
                // On cancellation the reads stop first, so no more lines are appended, and then
                // the process is killed.
                registeredToken = cancellationToken?.Register(() =>
                {
                    process.CancelErrorRead();
                    process.CancelOutputRead();
                    this.KillProcess(process);
                });

                process.Start();
                Logger.Info($"Process started with id {process.Id}");

                // Asynchronous reading can only begin after Start; calling these earlier throws.
                process.BeginOutputReadLine();
                process.BeginErrorReadLine();

                if (timeout.HasValue)
                {
                    Logger.Debug($"Wait process {process.Id} with timeout {timeout.Value}");
                    // The timeout is in milliseconds: 5000 waits five seconds before the process
                    // is killed if it still runs.
                    var isExited = process.WaitForExit(timeout.Value);
                    if (!isExited)
                    {
                        Logger.Debug($"Wait process {process.Id} with timeout exited");
                        if (!process.HasExited)
                        {
                            Logger.Debug($"Process {process.Id} is timedout");
                            process.CancelErrorRead();
                            process.CancelOutputRead();
                            this.KillProcess(process);
                        }
                    }
                }
                else
                {
                    Logger.Debug($"Wait process {process.Id}.");
                    while (process?.HasExited == false)
                    {
                        // Because this polls once a second, the return can come up to a second
                        // after the process ends.
                        Thread.Sleep(1000);
                    }

                    Logger.Debug($"Process {process.Id} exited.");
                }

                // The output read asynchronously ends after the exit: its last events are awaited before the process is closed.
                process.WaitForExit();

                // ExitCode is read only after the full wait; reading it while the process runs
                // throws.
                response.ExitCode = process.ExitCode;
                Logger.Debug($"Process {process.Id} terminated with code {process.ExitCode}");
                return response;

            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                // The caught exception isn't passed along; it is logged just above.
                throw new TechnicalException(TechnicalExceptionCodesEnum.CommandExecutionError, "An error occured on command execution");
            }
            finally
            {
                // The registration is disposed before Close, so a later cancellation no longer
                // calls into the closed process.
                registeredToken?.Dispose();
                process?.Close();
                Logger.Debug($"Process closed.");
            }
        }

        private void KillProcess(Process process)
        {
            Logger.Info($"Kill process id {process?.Id}");
            try
            {
                // Failures to kill are logged as warnings and swallowed, so the wait that follows
                // still runs.
                process?.Kill();
            }
            catch (Exception ex)
            {
                Logger.Warn(ex,$"Error on process killing id {process?.Id}");

            }
        }
    }
}
