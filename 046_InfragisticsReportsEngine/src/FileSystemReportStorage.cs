/*
 * Keeps per-session report data as files under a temporary folder, with one subfolder per session,
 * grouped under "SS" for server processing and "LS" otherwise. The constructor creates the session
 * folder on first use; on later uses it checks the folder's last-write time against the configured
 * timeout and touches the folder to renew it. Save, Restore and ToFile turn a module, key and
 * index into a file path inside that folder, then write or read the file through an ISerializer,
 * retrying on I/O errors. Flags are empty marker files whose presence is cached for one second.
 * Cleanup sets the cancel status that those calls check, then deletes the folder; if deletion
 * fails, it leaves a "DS" marker so a later sweep of expired sessions removes the folder.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text.RegularExpressions;
using System.Threading;
using Infragistics.Reports.Logging;

namespace Infragistics.Reports.Engine
{
	#region FileSystemReportStorage

	[EngineService(typeof(IReportStorage))]
	internal sealed class FileSystemReportStorage : ServiceModelFacade<IReportStorage>, IReportStorage, IEngineService, IDisposable, ILocalStorage
	{
		/// <summary>
		/// Cached flag value plus the time it was set or read from disk; IsTurnedOn trusts State
		/// only while Stamp is younger than FlagExpiration.
		/// </summary>
		private struct FlagInfo
		{
			public bool State;
			public DateTime Stamp;
		}

		/// <summary>
		/// "S" or "L"; placed before the literal "S" in the path patterns, it yields the folder
		/// names "SS" or "LS".
		/// </summary>
		private readonly string _mode;
		/// <summary>
		/// Resolved once per instance; the static sweep helpers call GetTempPath again on every
		/// call.
		/// </summary>
		private readonly string _tempPath = GetTempPath();
		/// <summary>
		/// Per-instance cache only; other instances learn about flag changes through the flag
		/// files, once their own cached entry is older than FlagExpiration.
		/// </summary>
		private readonly IDictionary<string, FlagInfo> _flags = new Dictionary<string, FlagInfo>();

		/// <summary>
		/// Example: temp path "C:\Temp\", mode "S", session "abc" gives sessions folder
		/// "C:\Temp\IG\RPT\SS" and session folder "C:\Temp\IG\RPT\SS\abc"; separators are literal
		/// backslashes.
		/// </summary>
		private const string SessionsPathPattern = @"{0}IG\RPT\{1}S";
		private const string SessionPathPattern = @"{0}IG\RPT\{1}S\{2}";
		private const string FlagPathPattern = @"{0}IG\RPT\{1}S\{2}\{3}";
		private const string ModulePathPattern = @"{0}IG\RPT\{1}S\{2}\{3}";
		private const string EntryPathPattern = @"{0}IG\RPT\{1}S\{2}\{3}\{4}";
		private const string ItemPathPattern = @"{0}IG\RPT\{1}S\{2}\{3}\{4}.{5}";

		/// <summary>
		/// Each I/O helper makes at most this many attempts, sleeping IoRetryWindow milliseconds
		/// after every failed one.
		/// </summary>
		private const int IoMaxRetries = 5;
		/// <summary>
		/// Also serves as the default session timeout in minutes in GetExpirationTimeSpan.
		/// </summary>
		private const int IoRetryWindow = 10;
		private static readonly ILogger Logger = LogManager.GetLogger("Engine");
		/// <summary>
		/// Computed once per process from configuration; it is compared with a session folder's
		/// last-write time.
		/// </summary>
		private static readonly TimeSpan ExpirtationTimeSpan = GetExpirationTimeSpan();
		private static readonly TimeSpan FlagExpiration = new TimeSpan(0, 0, 1);

		[ImportingConstructor]
		public FileSystemReportStorage(IServiceModelManager serviceModel)
			: base(serviceModel)
		{
			_mode = Configuration.IsServerProcessing ? "S" : "L";
			// A missing folder is not "expired" here, because SessionHasExpired needs the folder
			// to exist, so that case reaches RenewSession, which throws SessionExpiredException
			// itself.
			if (Configuration.IsFirstTime)
				Directory.CreateDirectory(SessionDirectory(Configuration.SessionId));
			else if (SessionHasExpired(Configuration.SessionId))
				throw new SessionExpiredException(SR.SessionExpired(Configuration.SessionId));
			else
				RenewSession(Configuration.SessionId);
		}

		/// <summary>
		/// Builds its own service model: serverSide picks the server engine mode, and isFirstTime
		/// false requests session restore; custom storage creation is skipped.
		/// </summary>
		public FileSystemReportStorage(string sessionId, bool serverSide, bool isFirstTime)
			: this(Create(sessionId, serverSide, isFirstTime)) {}

		#region IReportStorage Members

		public void Dispose()
		{ }

		public void TurnOn(string key)
		{
			// The cache is updated before the file is written, so this instance sees the new state
			// even if CreateFlagFile finds no session folder and writes nothing.
			_flags[key] = new FlagInfo { State = true, Stamp = DateTime.Now };
			CreateFlagFile(key);
		}

		public void Turnoff(string key)
		{
			_flags[key] = new FlagInfo { State = false, Stamp = DateTime.Now };
			DeleteFlagFile(key);
		}

		public bool IsTurnedOn(string key)
		{
			// Example: TurnOn at t=0 s, then IsTurnedOn at 0.5 s returns the cached true; at 1.2 s
			// the entry is stale, so the file is checked and the cache restamped.
			if (!_flags.ContainsKey(key) || DateTime.Now - _flags[key].Stamp > FlagExpiration)
				_flags[key] = new FlagInfo { State = ExistsFlagFile(key), Stamp = DateTime.Now };
			return _flags[key].State;
		}

		public void Save<T>(string moduleName, string key, T value)
		{
			Save(moduleName, key, 0, value, null);
		}

		public void Save<T>(string moduleName, string key, int index, T value)
		{
			Save(moduleName, key, index, value, null);
		}

		public void Save<T>(string moduleName, string key, T value, ISerializer<T> serializer)
		{
			Save(moduleName, key, 0, value, serializer);
		}

		/// <summary>
		/// Returns without writing, and without error, when the session is canceled or its folder
		/// is gone; index 0 or less uses the entry path without a numeric suffix.
		/// </summary>
		public void Save<T>(string moduleName, string key, int index, T value, ISerializer<T> serializer)
		{
			if (Canceled)
				return;
			if (!Directory.Exists(SessionDirectory(Configuration.SessionId)))
				return;
			Store(GetFileName(moduleName, key, index), value, serializer);
		}

		public T Restore<T>(string moduleName, string key)
		{
			return Restore<T>(moduleName, key, 0, null);
		}

		public T Restore<T>(string moduleName, string key, int index)
		{
			return Restore<T>(moduleName, key, index, null);
		}

		public T Restore<T>(string moduleName, string key, ISerializer<T> serializer)
		{
			return Restore<T>(moduleName, key, 0, serializer);
		}

		public T Restore<T>(string moduleName, string key, int index, ISerializer<T> serializer)
		{
			try
			{
				// Load throws ReportStorageException both when the file is absent and when retries
				// run out.
				return Canceled ? default(T) : Load<T>(GetFileName(moduleName, key, index), serializer);
			}
			catch (ReportStorageException ex)
			{
				// A failed load is reported as session expiry when the folder has timed out or no
				// longer exists; if the session was canceled meanwhile, default(T) is returned
				// instead; otherwise the original exception is rethrown.
				if (SessionHasExpired(Configuration.SessionId) || !Directory.Exists(SessionDirectory(Configuration.SessionId)))
					throw new SessionExpiredException(SR.SessionExpired(Configuration.SessionId), ex);
				if (Canceled)
					return default(T);
				throw;
			}
		}

		public void CleanupCurrentSession()
		{
			// Cancel comes first so Save, Restore and ToFile running on other threads stop
			// touching the folder while it is being deleted.
			CancelationStatus.Cancel();
			CleanSession(SessionDirectory(Configuration.SessionId));
			// Only local processing sweeps old sessions here; errors from the sweep are swallowed
			// so cleanup of the current session still completes.
			if (!Configuration.IsServerProcessing)
				try { CleanupExpiredSessionsAction(); }
				catch { }
		}
		
		public Action CleanupExpiredSessionsAction
		{
			get
			{
				// Sweeps both the "LS" and "SS" folders under the current temp path, whatever mode
				// this instance runs in.
				return () => CleanOldSessions(GetLocalSessionsDirectory(), GetServerSessionsDirectory());
			}
		}
		
		/// <summary>
		/// Writes the bytes raw (see DefaultSerializer) to "FILES\&lt;new guid&gt;" in the session
		/// folder and returns that path, or an empty string when canceled or the session folder is
		/// missing.
		/// </summary>
		public string ToFile(byte[] data)
		{
			if (Canceled)
				return string.Empty;
			if (!Directory.Exists(SessionDirectory(Configuration.SessionId)))
				return string.Empty;
			var moduleName = "FILES";
			var key = Guid.NewGuid();
			var fileName = GetFileName(moduleName, key.ToString(), 0);
			Store(fileName, data, null);
			return fileName;
		}

		#endregion

		private static IServiceModelManager Create(string sessionId, bool serverSide, bool isFirstTime)
		{
			// Server side maps to ModelAndEngineServer, otherwise ModelAndEngineSilverlightClient.
			return ServiceModelBuilder.Setup(new ServiceModelConfiguration
			{
				SessionId = sessionId,
				EngineMode = serverSide ? EngineMode.ModelAndEngineServer : EngineMode.ModelAndEngineSilverlightClient,
				SessionRestoreRequired = !isFirstTime,
				SkipCustomStorageCreation = true
			});
		}

		private static TimeSpan GetExpirationTimeSpan()
		{
			var section = ReportsConfigurationSection.Instance;
			if (section != null)
			{
				var serverElement = section.ReportServer;
				if (serverElement != null)
				{
					// Example: TimeoutInMinutes 20 gives 20 minutes, or 20 seconds when
					// ValuesToSeconds is set; a value of 0 or less falls through to 10 minutes.
					var timeout = serverElement.TimeoutInMinutes;
					var secondsMode = serverElement.ValuesToSeconds;
					if (timeout > 0)
						return !secondsMode ? new TimeSpan(0, timeout, 0) : new TimeSpan(0, 0, timeout);
				}
			}
			return new TimeSpan(0, IoRetryWindow, 0);
		}

		private static string GetTempPath()
		{
			var section = ReportsConfigurationSection.Instance;
			if (section != null)
			{
				var element = section.SessionStorageService;
				if (element != null)
				{
					var folder = element.StorageFolder;
					if (!string.IsNullOrEmpty(folder))
					{
						// A trailing backslash is required because the path patterns append
						// "IG\..." directly after this folder.
						if (!folder.EndsWith("\\", StringComparison.Ordinal))
							folder += "\\";
						if (!Directory.Exists(folder))
							Directory.CreateDirectory(folder);
						if (Directory.Exists(folder))
							return folder;
					}
				}
			}
			// Used when no storage folder is configured, or when the configured one still does not
			// exist after creation.
			return Path.GetTempPath();
		}

		/// <summary>
		/// Both sides are made absolute, and the base gets a trailing separator, so a sibling such
		/// as "...\SSX" cannot pass as being inside "...\SS". Example: session id ".." resolves to
		/// "...\IG\RPT", which fails and throws ArgumentException. The original path, not the
		/// resolved one, is returned.
		/// </summary>
		private static string EnsureWithin(string baseFolder, string path)
		{
			var fullBase = Path.GetFullPath(baseFolder);
			if (!fullBase.EndsWith(Path.DirectorySeparatorChar.ToString(), StringComparison.Ordinal))
				fullBase += Path.DirectorySeparatorChar;
			var fullPath = Path.GetFullPath(path);
			if (!fullPath.StartsWith(fullBase, StringComparison.OrdinalIgnoreCase))
				throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "Path '{0}' is outside of '{1}'.", path, baseFolder));
			return path;
		}

		private static string RemoveInvalidChars(string filename)
		{
			// Replaces colons and forward slashes with underscores, e.g. "x:y/z" becomes "x_y_z".
			return Regex.Replace(filename, "[:\\/]", "_");
		}

		private static void CleanSession(string sessionDirectory)
		{
			var done = false;
			var sessionClearRetries = 0;
			// A pass ends as done only when the folder is gone afterwards; each access or I/O
			// failure costs one retry and a 10 ms sleep.
			while (!done && sessionClearRetries < IoMaxRetries)
				try
				{
					if (Directory.Exists(sessionDirectory))
					{
						Logger.InfoFormatted("Deleting session folder '{0}'", sessionDirectory);
						Directory.Delete(sessionDirectory, true);
					}
					done = !Directory.Exists(sessionDirectory);
				}
				catch (UnauthorizedAccessException)
				{
					Logger.InfoFormatted("Retring session storage cleaning for '{0}'", sessionDirectory);
					Thread.Sleep(IoRetryWindow);
					++sessionClearRetries;
				}
				catch (IOException)
				{
					Logger.InfoFormatted("Retring session storage cleaning for '{0}'", sessionDirectory);
					Thread.Sleep(IoRetryWindow);
					++sessionClearRetries;
				}
			// On success any "DS" marker is removed; on failure one is created so CanBeErased
			// later picks the folder up regardless of its age, and the remaining contents are
			// logged.
			if (done)
				UnregisterFromLaterCleanup(sessionDirectory);
			else
			{
				RegisterForLaterCleanup(sessionDirectory);
				Logger.ErrorFormatted("Can't clean session storage '{0}'", sessionDirectory);
				Logger.ErrorFormatted("\t'{0}' folder content:", sessionDirectory);
				LogFolderContent(sessionDirectory, "\t\t");
			}
		}

		private static bool IsRegisteredForLaterCleanup(string folder)
		{
			// The marker is a sibling of the sessions folders: "C:\Temp\IG\RPT\LS\abc" maps to
			// "C:\Temp\IG\RPT\DSabc", because the replacement drops the trailing backslash.
			var laterCleanupFolder = folder.Replace(@"\RPT\LS\", @"\RPT\DS").Replace(@"\RPT\SS\", @"\RPT\DS");
			return Directory.Exists(laterCleanupFolder);
		}

		private static void RegisterForLaterCleanup(string folder)
		{
			var laterCleanupFolder = folder.Replace(@"\RPT\LS\", @"\RPT\DS").Replace(@"\RPT\SS\", @"\RPT\DS");
			if (!IsRegisteredForLaterCleanup(folder))
				Directory.CreateDirectory(laterCleanupFolder);
		}

		private static void UnregisterFromLaterCleanup(string folder)
		{
			var laterCleanupFolder = folder.Replace(@"\RPT\LS\", @"\RPT\DS").Replace(@"\RPT\SS\", @"\RPT\DS");
			if (IsRegisteredForLaterCleanup(folder))
				Directory.Delete(laterCleanupFolder);
		}

		private static void LogFolderContent(string folder, string align)
		{
			if (!Directory.Exists(folder))
				return;
			foreach (var file in Directory.GetFiles(folder))
				Logger.ErrorFormatted("{0}{1}", align, file);
			foreach (var directory in Directory.GetDirectories(folder))
				LogFolderContent(directory, align + "\t");
		}

		/// <summary>
		/// The last-write time set here is what SessionHasExpired and CanBeErased measure, so
		/// touching restarts the timeout. A missing folder stops the loop at once and is logged as
		/// a failed touch.
		/// </summary>
		private static void TouchDirectory(string path, DateTime timeStamp)
		{
			var done = false;
			var retries = 0;
			while (!done && retries < IoMaxRetries)
				try
				{
					if (Directory.Exists(path))
					{
						Directory.SetLastWriteTime(path, timeStamp);
						done = true;
					}
					else
						break;
				}
				catch (UnauthorizedAccessException)
				{
					Logger.ErrorFormatted("Retring touch for folder '{0}'", path);
					Thread.Sleep(IoRetryWindow);
					++retries;
				}
				catch (IOException)
				{
					Logger.ErrorFormatted("Retring touch for folder '{0}'", path);
					Thread.Sleep(IoRetryWindow);
					++retries;
				}
			if (!done)
				Logger.ErrorFormatted("Can't touch folder '{0}'", path);
		}

		private static void Store<T>(string path, T value, ISerializer<T> serializer)
		{
			var folder = Path.GetDirectoryName(path);
			// Creates the module folder on demand; FileMode.Create overwrites an existing item,
			// and FileShare.None keeps other readers and writers out while it is written.
			if (folder != null && !Directory.Exists(folder))
				Directory.CreateDirectory(folder);
			if (serializer == null)
				serializer = new DefaultSerializer<T>();
			var stored = false;
			var storeRetries = 0;
			while (!stored && storeRetries < IoMaxRetries)
				try
				{
					var fs = new FileStream(path, FileMode.Create, FileAccess.Write, FileShare.None);
					try { serializer.Serialize(fs, value); }
					finally { fs.Close(); }
					stored = true;
				}
				catch (UnauthorizedAccessException)
				{
					Logger.InfoFormatted("Retring store '{0}'", path);
					Thread.Sleep(IoRetryWindow);
					++storeRetries;
				}
				catch (IOException)
				{
					Logger.InfoFormatted("Retring store '{0}'", path);
					Thread.Sleep(IoRetryWindow);
					++storeRetries;
				}
			// After five failed attempts the error surfaces as ReportStorageException, the type
			// Restore translates for loads.
			if (stored)
				return;
			Logger.InfoFormatted("Can't store '{0}'", path);
			throw new ReportStorageException(SR.ReportStorageStoreErrorMsg(path));
		}

		private static T Load<T>(string path, ISerializer<T> serializer)
		{
			// A missing file is not retried; it goes straight to the logging and the exception
			// below.
			if (File.Exists(path))
			{
				if (serializer == null)
					serializer = new DefaultSerializer<T>();
				var retries = 0;
				while (retries < IoMaxRetries)
					try
					{
						var fs = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read);
						// Returns from inside the retry loop on the first successful read; only
						// access and I/O errors lead to another attempt.
						try { return serializer.Deserialize(fs); }
						finally { fs.Close(); }
					}
					catch (UnauthorizedAccessException)
					{
						Logger.InfoFormatted("Retring load '{0}'", path);
						Thread.Sleep(IoRetryWindow);
						++retries;
					}
					catch (IOException)
					{
						Logger.InfoFormatted("Retring load '{0}'", path);
						Thread.Sleep(IoRetryWindow);
						++retries;
					}
			}
			Logger.InfoFormatted("Can't load '{0}'", path);
			throw new ReportStorageException(SR.ReportStorageLoadErrorMsg(path));
		}

		private static void CleanOldSessions(params string[] sessionsDirectories)
		{
			// At most 100 sessions are deleted per sweep; the candidates are found lazily, "LS"
			// first, then "SS".
			foreach (var sessionDir in sessionsDirectories.SelectMany(ErasableSessions).Take(100))
				CleanSession(sessionDir);
		}

		private static IEnumerable<string> ErasableSessions(string sessionsDirectory)
		{
			return Directory.Exists(sessionsDirectory) ? Directory.EnumerateDirectories(sessionsDirectory).Where(CanBeErased) : Enumerable.Empty<string>();
		}

		private static bool CanBeErased(string sessionPath)
		{
			// && binds tighter than ||: a server session is erased once its last-write time is
			// older than the timeout, and any session, local or server, is erased if it has a "DS"
			// marker. A local session without a marker is never erased here.
			return Directory.Exists(sessionPath) &&
				(IsServerSession(sessionPath) && DateTime.Now - Directory.GetLastWriteTime(sessionPath) > ExpirtationTimeSpan || IsRegisteredForLaterCleanup(sessionPath));
		}

		private bool Canceled
		{
			get
			{
				return CancelationStatus.IsCanceled;
			}
		}

		private static bool IsServerSession(string sessionPath)
		{
			return sessionPath.Contains(@"\RPT\SS\");
		}

		private static string GetLocalSessionsDirectory()
		{
			return string.Format(CultureInfo.InvariantCulture, SessionsPathPattern, GetTempPath(), "L");
		}

		private static string GetServerSessionsDirectory()
		{
			return string.Format(CultureInfo.InvariantCulture, SessionsPathPattern, GetTempPath(), "S");
		}

		private void CreateFlagFile(string flag)
		{
			// With no session folder the flag is silently not created; CreateFlagFile also counts
			// as done when the folder vanishes between checks, so no file is made then.
			if (!Directory.Exists(SessionDirectory(Configuration.SessionId)))
				return;
			var fileName = GetFlagFileName(flag);
			var filePath = Path.GetDirectoryName(fileName);
			var stored = false;
			var storeRetries = 0;
			while (!stored && storeRetries < IoMaxRetries)
				try
				{
					if (filePath != null && Directory.Exists(filePath))
					{
						var fs = File.Create(fileName);
						fs.Close();
					}
					stored = true;
				}
				catch (UnauthorizedAccessException)
				{
					Logger.InfoFormatted("Retring Flag file creation '{0}'", fileName);
					Thread.Sleep(IoRetryWindow);
					++storeRetries;
				}
				catch (IOException)
				{
					Logger.InfoFormatted("Retring Flag file creation '{0}'", fileName);
					Thread.Sleep(IoRetryWindow);
					++storeRetries;
				}
			if (stored)
				return;
			Logger.InfoFormatted("Can't create Flag file '{0}'", fileName);
			throw new ReportStorageException(SR.ReportStorageStoreErrorMsg(flag));
		}

		private void DeleteFlagFile(string flag)
		{
			var fileName = GetFlagFileName(flag);
			var deleted = false;
			var deleteRetries = 0;
			while (!deleted && deleteRetries < IoMaxRetries)
				try
				{
					// A flag file that is already absent counts as deleted.
					if (File.Exists(fileName))
						File.Delete(fileName);
					deleted = true;
				}
				catch (UnauthorizedAccessException)
				{
					Logger.InfoFormatted("Retring Flag file deletion '{0}'", fileName);
					Thread.Sleep(IoRetryWindow);
					++deleteRetries;
				}
				catch (IOException)
				{
					Logger.InfoFormatted("Retring Flag file deletion '{0}'", fileName);
					Thread.Sleep(IoRetryWindow);
					++deleteRetries;
				}
			if (deleted)
				return;
			Logger.InfoFormatted("Can't delete Flag file '{0}'", fileName);
			throw new ReportStorageException(SR.ReportStorageStoreErrorMsg(flag));
		}

		/// <summary>
		/// Answers from disk; IsTurnedOn caches the result for FlagExpiration.
		/// </summary>
		private bool ExistsFlagFile(string flag)
		{
			var fileName = GetFlagFileName(flag);
			var verifyRetries = 0;
			while (verifyRetries < IoMaxRetries)
				try
				{
					return File.Exists(fileName);
				}
				catch (UnauthorizedAccessException)
				{
					Logger.InfoFormatted("Retring Flag file detection '{0}'", fileName);
					Thread.Sleep(IoRetryWindow);
					++verifyRetries;
				}
				catch (IOException)
				{
					Logger.InfoFormatted("Retring Flag file detection '{0}'", fileName);
					Thread.Sleep(IoRetryWindow);
					++verifyRetries;
				}
			Logger.InfoFormatted("Can't verify flag existance '{0}'", fileName);
			throw new ReportStorageException(SR.ReportStorageStoreErrorMsg(fileName));
		}

		/// <summary>
		/// Setting the folder's write time to now restarts its expiration; a missing folder means
		/// the session is treated as expired.
		/// </summary>
		private void RenewSession(string sessionId)
		{
			var sessionFolder = SessionDirectory(sessionId);
			if (Directory.Exists(sessionFolder))
				TouchDirectory(sessionFolder, DateTime.Now);
			else
				throw new SessionExpiredException(SR.SessionExpired(Configuration.SessionId));
		}

		private string SessionDirectory(string sessionId)
		{
			// The sessions folder is the containment base, so the session id must resolve to a
			// path inside it.
			var sessionsFolder = string.Format(CultureInfo.InvariantCulture, SessionsPathPattern, _tempPath, _mode);
			return EnsureWithin(sessionsFolder, string.Format(CultureInfo.InvariantCulture, SessionPathPattern, _tempPath, _mode, sessionId));
		}

		private bool SessionHasExpired(string sessionId)
		{
			var path = SessionDirectory(sessionId);
			// Example: with a 10-minute timeout, a folder last written 11 minutes ago is expired;
			// a missing folder is not.
			return Directory.Exists(path) && DateTime.Now - Directory.GetLastWriteTime(path) > ExpirtationTimeSpan;
		}

		private string GetFileName(string module, string key, int index)
		{
			var sessionFolder = SessionDirectory(Configuration.SessionId);
			// Example: module "M", key "k" in session "abc": index 0 gives "...\abc\M\k", index 2
			// gives "...\abc\M\k.2".
			var fileName = index > 0
				? string.Format(CultureInfo.InvariantCulture, ItemPathPattern, _tempPath, _mode, Configuration.SessionId, RemoveInvalidChars(module), RemoveInvalidChars(key), index)
				: string.Format(CultureInfo.InvariantCulture, EntryPathPattern, _tempPath, _mode, Configuration.SessionId, RemoveInvalidChars(module), RemoveInvalidChars(key));
			return EnsureWithin(sessionFolder, fileName);
		}

		private string GetFlagFileName(string key)
		{
			var sessionFolder = SessionDirectory(Configuration.SessionId);
			// Flag files sit directly in the session folder, beside the module folders, so a flag
			// key equal to a module name would collide with it.
			return EnsureWithin(sessionFolder, string.Format(CultureInfo.InvariantCulture, @"{0}IG\RPT\{1}S\{2}\{3}", _tempPath, _mode, Configuration.SessionId, RemoveInvalidChars(key)));
		}

		#region DefaultSerializer<T>

		/// <summary>
		/// Picks the encoding by the value's type: byte arrays as raw bytes, primitive types
		/// through CustomWriter and CustomReader, and everything else through BinaryFormatter. The
		/// same T must be used to read as to write.
		/// </summary>
		private class DefaultSerializer<T> : ISerializer<T>
		{
			private readonly BinaryFormatter _serializer = new BinaryFormatter();

			#region ISerializer<T> Members

			public void Serialize(Stream stream, T value)
			{
				DataContract.NotNull(stream, "stream");
				// Raw byte arrays carry no length prefix; Deserialize recovers the length from the
				// stream's size.
				var byteVal = value as Byte[];
				var type = typeof(T);
				if (byteVal != null)
					stream.Write(byteVal, 0, byteVal.Length);
				else if (type.IsPrimitive)
					SerializePrimitiveValue(stream, type, value);
				else
					_serializer.Serialize(stream, value);
			}

			public T Deserialize(Stream stream)
			{
				DataContract.NotNull(stream, "stream");
				var type = typeof(T);
				if (type == typeof(byte[]))
				{
					// Reads the whole file in one Read call, sized from stream.Length, which works
					// for the FileStream that Load passes in.
					var bytes = new byte[stream.Length];
					stream.Read(bytes, 0, bytes.Length);
					return (T)(object)bytes;
				}
				return type.IsPrimitive
					? (T)DeserializePrimitiveValue(stream, type)
					: (T)_serializer.Deserialize(stream);
			}

			#endregion

			/// <summary>
			/// Writes the value with the CustomWriter overload matching its exact type; unmatched
			/// types write nothing.
			/// </summary>
			private static void SerializePrimitiveValue(Stream stream, Type primitiveType, object value)
			{
				using (var writer = new CustomWriter(stream))
				{
					if (primitiveType == typeof(Int32)) { writer.Write((Int32)value); return; }
					if (primitiveType == typeof(bool)) { writer.Write((bool)value); return; }
					if (primitiveType == typeof(String)) { writer.Write((string)value); return; }
					if (primitiveType == typeof(char)) { writer.Write((char)value); return; }
					if (primitiveType == typeof(byte)) { writer.Write((byte)value); return; }
					if (primitiveType == typeof(sbyte)) { writer.Write((sbyte)value); return; }
					if (primitiveType == typeof(short)) { writer.Write((short)value); return; }
					if (primitiveType == typeof(ushort)) { writer.Write((ushort)value); return; }
					if (primitiveType == typeof(uint)) { writer.Write((uint)value); return; }
					if (primitiveType == typeof(long)) { writer.Write((long)value); return; }
					if (primitiveType == typeof(ulong)) { writer.Write((ulong)value); return; }
					if (primitiveType == typeof(float)) { writer.Write((float)value); return; }
					if (primitiveType == typeof(double)) { writer.Write((double)value); return; }
					if (primitiveType == typeof(decimal)) { writer.Write((decimal)value); return; }
				}
			}

			/// <summary>
			/// Mirrors SerializePrimitiveValue type for type, so each value is read back with the
			/// reader call matching the writer call that stored it.
			/// </summary>
			private static object DeserializePrimitiveValue(Stream stream, Type primitiveType)
			{
				using (var reader = new CustomReader(stream))
				{
					if (primitiveType == typeof(Int32)) return reader.ReadInt32();
					if (primitiveType == typeof(bool)) return reader.ReadBoolean();
					if (primitiveType == typeof(string)) return reader.ReadString();
					if (primitiveType == typeof(char)) return reader.ReadChar();
					if (primitiveType == typeof(byte)) return reader.ReadByte();
					if (primitiveType == typeof(sbyte)) return reader.ReadSByte();
					if (primitiveType == typeof(short)) return reader.ReadInt16();
					if (primitiveType == typeof(ushort)) return reader.ReadUInt16();
					if (primitiveType == typeof(uint)) return reader.ReadUInt32();
					if (primitiveType == typeof(long)) return reader.ReadInt64();
					if (primitiveType == typeof(ulong)) return reader.ReadUInt64();
					if (primitiveType == typeof(float)) return reader.ReadSingle();
					if (primitiveType == typeof(double)) return reader.ReadDouble();
					if (primitiveType == typeof(decimal)) return reader.ReadDecimal();
				}
				return null;
			}
		}

		#endregion
	}

	#endregion
}
