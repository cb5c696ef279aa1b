using NLog;
using System;
using System.Diagnostics;

namespace CalreVik.Framework.Timers
{
	/// <summary>
	/// Cette classe permet de mesurer des performances d'exécution
	/// </summary>
	public class PerformanceMeasurement
	{
		/// <summary>
		/// Fixed at construction; every message from this instance is logged at this level.
		/// </summary>
		private readonly LogLevel _defaultLogLevel;
		private readonly Stopwatch _sw = new Stopwatch();
		private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

		/// <summary>
		/// Instancie le chrono
		/// </summary>
		/// <param name="start">Doit-il se lancer maintenant</param>
		/// <param name="startMessage"></param>
		/// <param name="defaultLogLevel"></param>
		public PerformanceMeasurement(bool start = true, string startMessage = null, LogLevel defaultLogLevel = null)
		{
			// A null level falls back to Debug, so messages only show when Debug is enabled.
			_defaultLogLevel = defaultLogLevel ?? LogLevel.Debug;
			if (start)
			{
				Start(startMessage);
			}
		}

		/// <summary>
		/// Démarre le chrono
		/// </summary>
		/// <param name="message"></param>
		public void Start(string message = null)
		{
			_sw.Start();
			PrintMessage(message);
		}

		/// <summary>
		/// Arrête le chrono
		/// </summary>
		/// <param name="message"></param>
		/// <param name="restart">par défaut, le chrono redémarre automatiquement.</param>
		public void Stop(string message = null, bool restart = true)
		{
			// Elapsed time is logged before any reset, so the logged value covers the whole
			// measured span.
			PrintElapsed(message);
			// With restart true the watch is zeroed and started again, so the next Stop measures
			// from here.
			if (restart) Reset();
			else _sw.Stop();
		}

		/// <summary>
		/// Arrête le chrono et jette une exception si le chrono devait excéder un temps spécifique en ms
		/// </summary>
		public void AssertNotExceed(long maxValue, string message = null)
		{
			// Reads the running time without stopping the watch, despite the summary.
			if (_sw.ElapsedMilliseconds > maxValue)
			{

				string logMessage = "The time " + _sw.ElapsedMilliseconds + "ms exceeds allowed time of " + maxValue + "ms";
				if (message != null)
					logMessage += " : " + message;
				throw new Exception(logMessage);
			}
		}

		public void AssertMoreThan(long minValue, string message = null)
		{
			// Throws when the span is shorter than minValue, e.g. 40ms against a minimum of 100ms.
			if (_sw.ElapsedMilliseconds < minValue)
			{

				string logMessage = "The time " + _sw.ElapsedMilliseconds + "ms is less than the required " + minValue + "ms";
				if (message != null)
					logMessage += " : " + message;
				throw new Exception(logMessage);
			}
		}

		/// <summary>
		/// Affiche le temps écoulé
		/// </summary>
		/// <param name="message">Peut contenir un {0} qui sera remplacé par le temps écoulé</param>
		/// <param name="reset"></param>
		public void PrintElapsed(string message, bool reset = false)
		{
			// The whole message is built only when the level is enabled, so disabled logging costs
			// little.
			if ((Logger.IsEnabled(_defaultLogLevel)))
			{
				if (!_sw.IsRunning)
				{
					// Logs a warning but still prints the elapsed value, which is the frozen or
					// zero time.
					PrintMessage("Error : timer not started !");
				}

				// A message such as "Load took {0}" becomes "Load took 125ms".
				if (message != null && message.Contains("{0}"))
					PrintMessage(string.Format(message, _sw.ElapsedMilliseconds + "ms"));
				else if (!string.IsNullOrWhiteSpace(message))
					PrintMessage(message + ". " + _sw.ElapsedMilliseconds + "ms");
				else
					PrintMessage("Elapsed time : " + _sw.ElapsedMilliseconds + "ms");
			}

			if (reset) Reset();
		}

		/// <summary>
		/// Retourne le temps écoulé
		/// </summary>
		public long GetElapsed()
		{
			// Unlike PrintElapsed, reading a stopped watch throws rather than returning its value.
			if (!_sw.IsRunning) throw new Exception("Error : timer not started !");
			return _sw.ElapsedMilliseconds;
		}

		/// <summary>
		/// Affiche un message dans les logs
		/// </summary>
		private void PrintMessage(string message)
		{
			if (message != null && Logger.IsEnabled(_defaultLogLevel))
				Logger.Log(_defaultLogLevel, message);
		}

		private void Reset()
		{
			// Reset zeroes and stops the watch; Start runs it again with no message logged.
			_sw.Reset();
			Start();
		}
	}
}
