/*
 * Runs an external program, waits for it and collects its output. Standard output and error are
 * redirected and read line by line through events into the response. The calling thread waits
 * either up to a timeout or by polling every second, and a cancellation token or the timeout kills
 * the process. Any failure is logged and rethrown as a TechnicalException; the finally block
 * always releases the cancellation registration and the process.
 */
using CalreVik.Framework.Exceptions.Technical;

using System;
using System.Diagnostics;
using System.Threading;

using NLog;

namespace CalreVik.Framework.CommandExecutions
{
    public class CommandExecution : ICommandExecution
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        public CommandExecutionResponse ExecuteCommand(
            string commandPath,
            string arguments,
            int? timeout = null,
            CancellationToken? cancellationToken = null
        )
        {
            Process process = null;
            CancellationTokenRegistration? cancellationTokenRegistration = null;
            var response = new CommandExecutionResponse();
            try
            {
                // UseShellExecute must be false for the streams to be redirected.
                var start = new ProcessStartInfo
                {
                    CreateNoWindow = false,
                    UseShellExecute = false,
                    RedirectStandardError = true,
                    RedirectStandardOutput = true,
                    FileName = commandPath,
                    Arguments = arguments
                };
                Logger.Info($"Start process {commandPath} {arguments}");
                process = new Process();
                process.StartInfo = start;
                // Handlers run on other threads and add one line per event; a null Data marks the
                // end of the stream and is skipped.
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

                // Without a token the registration stays null, so the finally block only disposes
                // a registration that exists.
                cancellationTokenRegistration = cancellationToken?.Register(() =>
                 {
                     process.CancelErrorRead();
                     process.CancelOutputRead();
                     KillProcess(process);
                 });

                
                   process.Start();
                Logger.Info($"Process started with id {process.Id}");
                // Asynchronous reading can only begin after Start; calling these earlier throws.
                process.BeginOutputReadLine();
                process.BeginErrorReadLine();
                if (timeout != null)
                {
                    Logger.Debug($"Wait process {process.Id} with timeout {timeout.Value}");
                    
                    // The timeout is in milliseconds: 5000 waits five seconds, then kills the
                    // process if it still runs.
                    if (!process.WaitForExit(timeout.Value))
                    {
                        Logger.Debug($"Wait process {process.Id} with timeout exited");
                        if (!process.HasExited)
                        {
                            Logger.Debug($"Process {process.Id} is timedout");
                            process.CancelErrorRead();
                            process.CancelOutputRead();
                            KillProcess(process);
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

                // Waits for the exit and, since output is read asynchronously, for the last output
                // events, so the lists are complete before the response returns.
                process.WaitForExit();
                response.ExitCode = process.ExitCode;
                Logger.Debug($"Process {process.Id} terminated.");

                return response;
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                // The caught exception isn't passed along; it is logged just above.
                throw new TechnicalException(
                    TechnicalExceptionCodesEnum.CommandExecutionError,
                    "An error occured on command execution"
                    );
            }
            finally
            {
                // The registration is disposed before Close, so a later cancellation no longer
                // calls into the closed process.
                cancellationTokenRegistration?.Dispose();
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
                Logger.Warn(ex, $"Error on process killing id {process?.Id}");

            }
        }
    }
}
