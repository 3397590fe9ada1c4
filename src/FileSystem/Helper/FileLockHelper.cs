using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;

namespace calvalor.SDK.FileSystem.Helper {
  /// <summary>
  /// Hilfsklasse für die Dateisperrung
  /// </summary>
  internal static class FileLockHelper {
    // Win32-Konstanten
    private const int RmRebootReasonNone = 0;
    /// <summary>
    /// The Restart Manager name limits in characters; RM_PROCESS_INFO adds one for the terminating
    /// null, giving inline buffers of 256 and 64 characters.
    /// </summary>
    private const int CCH_RM_MAX_APP_NAME = 255;
    private const int CCH_RM_MAX_SVC_NAME = 63;

    // Restart Manager Struktur
    [StructLayout(LayoutKind.Sequential)]
    internal struct RM_UNIQUE_PROCESS {
      /// <summary>
      /// Field order and types must match the native RM_UNIQUE_PROCESS, because sequential layout
      /// maps fields by position.
      /// </summary>
      public int dwProcessId;
      public System.Runtime.InteropServices.ComTypes.FILETIME ProcessStartTime;
    }

    /// <summary>
    /// Values must equal the native ones: 0 to 5 by position, and RmCritical is explicitly 1000.
    /// </summary>
    internal enum RM_APP_TYPE {
      RmUnknownApp,
      RmMainWindow,
      RmOtherWindow,
      RmService,
      RmExplorer,
      RmConsole,
      RmCritical = 1000
    }

    /// <summary>
    /// Unicode makes the ByValTStr fields inline UTF-16 arrays, matching the wide structure
    /// RmGetList fills. Reordering or resizing any field shifts every later one.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct RM_PROCESS_INFO {
      public RM_UNIQUE_PROCESS Process;
      [MarshalAs(UnmanagedType.ByValTStr, SizeConst = CCH_RM_MAX_APP_NAME + 1)]
      public string strAppName;
      [MarshalAs(UnmanagedType.ByValTStr, SizeConst = CCH_RM_MAX_SVC_NAME + 1)]
      public string strServiceShortName;
      public RM_APP_TYPE ApplicationType;
      public uint AppStatus;
      public uint TSSessionId;
      [MarshalAs(UnmanagedType.Bool)]
      public bool bRestartable;
    }

    // Restart Manager API
    [DllImport("rstrtmgr.dll", CharSet = CharSet.Unicode)]
    private static extern int RmRegisterResources(
        uint pSessionHandle,
        uint nFiles,
        string[] rgsFilenames,
        uint nApplications,
        [In] RM_UNIQUE_PROCESS[] rgApplications,
        uint nServices,
        string[] rgsServiceNames);

    /// <summary>
    /// CharSet.Auto resolves to Unicode on Windows under .NET, so the key is passed as UTF-16 like
    /// the other imports.
    /// </summary>
    [DllImport("rstrtmgr.dll", CharSet = CharSet.Auto)]
    private static extern int RmStartSession(
        out uint pSessionHandle,
        int dwSessionFlags,
        string strSessionKey);

    [DllImport("rstrtmgr.dll")]
    private static extern int RmEndSession(uint pSessionHandle);

    /// <summary>
    /// Called twice: first with a null array to learn the count, then with a buffer of that size.
    /// </summary>
    [DllImport("rstrtmgr.dll")]
    private static extern int RmGetList(
        uint dwSessionHandle,
        out uint pnProcInfoNeeded,
        ref uint pnProcInfo,
        [In, Out] RM_PROCESS_INFO[] rgAffectedApps,
        ref uint lpdwRebootReasons);

    /// <summary>
    /// Prüft, ob eine Datei gesperrt ist
    /// </summary>
    /// <param name="path">Pfad zur Datei</param>
    /// <returns>True, wenn die Datei gesperrt ist</returns>
    public static bool IsFileLocked(this string path) {
      // FileShare.None fails whenever any other handle is open on the file, so "locked" here means
      // opened by anyone else, not only exclusively. A path that does not exist also reports true,
      // since FileNotFoundException and DirectoryNotFoundException derive from IOException. A
      // directory path raises UnauthorizedAccessException and reports true as well.
      try {
        // The handle is released at once; only whether the open succeeded matters.
        using (FileStream stream = File.Open(path, FileMode.Open, FileAccess.Read, FileShare.None)) {
          return false;
        }
      } catch (IOException) {
        // Datei ist gesperrt
        return true;
      } catch (UnauthorizedAccessException) {
        // Keine Berechtigung ist auch ein Hinweis auf eine Sperre
        return true;
      }
    }

    /// <summary>
    /// Ermittelt, ob und welche Prozesse eine Datei gesperrt haben
    /// </summary>
    /// <param name="path">Pfad zur Datei</param>
    /// <returns>FileLockInfo-Objekt mit Informationen über die Sperrung</returns>
    public static FileLockInfo GetFileLockInfo(this string path) {
      // The cheap open check runs first, so the Restart Manager and process enumeration only run
      // for files that could not be opened.
      if (!IsFileLocked(path)) {
        return new FileLockInfo {
          isLocked = false,
          detectionMethod = LockDetectionMethod.FileAccess
        };
      }

      // detectionMethod stays FileAccess unless a process lookup succeeds; if both lookups fail,
      // it remains FileAccess with errorMessage set.
      var result = new FileLockInfo {
        isLocked = true,
        detectionMethod = LockDetectionMethod.FileAccess
      };

      // Versuche zunächst mit dem Restart Manager
      try {
        // A successful Restart Manager call returns even with an empty list, and warningMessage
        // then stays null.
        result.lockingProcesses = GetProcessesLockingFileWithRestartManager(path);
        result.detectionMethod = LockDetectionMethod.RestartManager;
        return result;
      } catch (UnauthorizedAccessException ex) {
        // Each catch sets warningMessage, so the fallback below can append its own note to it.
        result.warningMessage = $"Restart Manager erfordert erhöhte Rechte. Fallback-Methode wird versucht. ({ex.Message})";
        // Fallback wird im nächsten Schritt ausgeführt
      } catch (OperationCanceledException ex) {
        result.warningMessage = $"Operation wurde abgebrochen. Fallback-Methode wird versucht. ({ex.Message})";
      } catch (Exception ex) {
        result.warningMessage = $"Restart Manager ist fehlgeschlagen. Fallback-Methode wird versucht. ({ex.Message})";
      }

      // Fallback: Versuche mit der Process Enumeration Methode
      try {
        result.lockingProcesses = GetProcessesLockingFileWithProcessEnum(path);
        result.detectionMethod = LockDetectionMethod.ProcessEnumeration;

        if (result.lockingProcesses.Count == 0) {
          // A warning from one of the catches above is always present here; the leading space
          // separates the two sentences.
          result.warningMessage += " Konnte sperrende Prozesse nicht identifizieren (eingeschränkte Berechtigungen).";
        }
      } catch (Exception ex) {
        // lockingProcesses keeps its initial empty list, so the caller sees isLocked true with no
        // processes and an errorMessage.
        result.errorMessage = $"Alle Erkennungsmethoden sind fehlgeschlagen: {ex.Message}";
      }

      return result;
    }

    /// <summary>
    /// Ermittelt, welche Prozesse eine Datei gesperrt haben (Obsolet, bitte GetFileLockInfo verwenden)
    /// </summary>
    /// <param name="path">Pfad zur Datei</param>
    /// <returns>Liste der Prozesse, die die Datei gesperrt haben</returns>
    [Obsolete("Diese Funktion sollte nicht mehr verwendet werden. Verwenden Sie stattdessen CheckFileLock().")]
    public static List<Process> GetProcessesLockingFile(string path) {
      FileLockInfo info = GetFileLockInfo(path);
      if (!info.isLocked) {
        return new List<Process>();
      }

      // For this older API an errorMessage becomes a plain Exception, while warnings are dropped.
      if (!string.IsNullOrEmpty(info.errorMessage)) {
        throw new Exception(info.errorMessage);
      }

      return info.lockingProcesses;
    }

    /// <summary>
    /// Ermittelt Prozesse, die eine Datei sperren, unter Verwendung des Restart Managers
    /// </summary>
    /// <param name="path">Pfad zur Datei</param>
    /// <returns>Liste der Prozesse, die die Datei gesperrt haben</returns>
    private static List<Process> GetProcessesLockingFileWithRestartManager(string path) {
      uint handle;
      string key = Guid.NewGuid().ToString();

      // Session starten
      int res = RmStartSession(out handle, 0, key);
      // A non-zero result is a Win32 error code and no session was opened, which is why the
      // try/finally only begins after this check.
      if (res != 0) {
        throw CreateRestartManagerException((RestartManagerError)res, "Starten der Restart-Session fehlgeschlagen");
      }

      // From here the session is open; the finally block ends it on every path, including
      // exceptions and the second RmGetList call.
      try {
        uint pnProcInfoNeeded;
        // A count of 0 with a null array asks RmGetList only for the number of processes.
        uint pnProcInfo = 0;
        uint lpdwRebootReasons = RmRebootReasonNone;
        string[] resources = { path };

        // Ressourcen registrieren
        res = RmRegisterResources(handle, (uint)resources.Length, resources, 0, null, 0, null);
        if (res != 0) {
          throw CreateRestartManagerException((RestartManagerError)res, "Registrieren der Ressource fehlgeschlagen");
        }

        // Sperrende Prozesse auflisten
        res = RmGetList(handle, out pnProcInfoNeeded, ref pnProcInfo, null, ref lpdwRebootReasons);

        // ERROR_SUCCESS with an empty buffer means no process holds the file. ERROR_MORE_DATA
        // means pnProcInfoNeeded processes do, for example 2, and a second call fetches them.
        switch ((RestartManagerError)res) {
          case RestartManagerError.ERROR_SUCCESS:
            return new List<Process>();
          case RestartManagerError.ERROR_MORE_DATA:
            return EnumerateProcessesFromRestartManager(pnProcInfoNeeded, handle, lpdwRebootReasons);
          default:
            throw CreateRestartManagerException((RestartManagerError)res, "Auflisten der sperrenden Prozesse fehlgeschlagen");
        }
      } finally {
        RmEndSession(handle);
      }
    }

    /// <summary>
    /// Ermittelt Prozesse, die eine Datei sperren, durch Durchsuchen aller laufenden Prozesse
    /// </summary>
    /// <param name="path">Pfad zur Datei</param>
    /// <returns>Liste der Prozesse, die wahrscheinlich die Datei gesperrt haben</returns>
    private static List<Process> GetProcessesLockingFileWithProcessEnum(string path) {
      var lockingProcesses = new List<Process>();
      // Both sides are made absolute so relative paths compare, and OrdinalIgnoreCase follows
      // Windows path casing.
      var fullPath = Path.GetFullPath(path);

      // Only each process's executable and loaded modules are compared, so a data file opened by a
      // process is never found this way.
      foreach (var process in Process.GetProcesses()) {
        // MainModule and Modules throw for processes this one may not inspect; the outer catch
        // then skips the whole process.
        try {
          // Prüfen, ob die ausführbare Datei denselben Pfad hat
          if (process.MainModule?.FileName != null &&
              Path.GetFullPath(process.MainModule.FileName).Equals(fullPath, StringComparison.OrdinalIgnoreCase)) {
            lockingProcesses.Add(process);
            // continue keeps the process from being added a second time through its module list,
            // which also contains the main module.
            continue;
          }

          // Versuchen, geladene Module zu durchsuchen (wird oft fehlschlagen wegen Berechtigungen)
          foreach (ProcessModule module in process.Modules) {
            try {
              if (module.FileName != null &&
                  Path.GetFullPath(module.FileName).Equals(fullPath, StringComparison.OrdinalIgnoreCase)) {
                lockingProcesses.Add(process);
                // The process is added at most once, however many of its modules match.
                break; // Bereits gefunden, weiter mit dem nächsten Prozess
              }
            } catch {
              // Ignoriere Zugriffsfehler auf Module
            }
          }
        } catch {
          // Ignoriere alle Fehler beim Zugriff auf Prozessinformationen
        }
        // A process that does not lock the file is released at once.
        if (!lockingProcesses.Contains(process)) {
          process.Dispose();
        }
      }

      // The returned Process objects are not disposed here; the caller owns them.
      return lockingProcesses;
    }

    /// <summary>
    /// Zählt Prozesse vom Restart Manager auf
    /// </summary>
    private static List<Process> EnumerateProcessesFromRestartManager(uint pnProcInfoNeeded, uint handle, uint lpdwRebootReasons) {
      var processes = new List<Process>((int)pnProcInfoNeeded);
      // arraySize goes in as the buffer length and comes back as the number of entries actually
      // filled.
      var processInfo = new RM_PROCESS_INFO[pnProcInfoNeeded];
      uint arraySize = pnProcInfoNeeded;
      // If more processes hold the file than at the first call, RmGetList returns ERROR_MORE_DATA,
      // which becomes an exception here.
      int res = RmGetList(handle, out pnProcInfoNeeded, ref arraySize, processInfo, ref lpdwRebootReasons);

      if (res != 0) {
        throw CreateRestartManagerException((RestartManagerError)res, "Iterieren der sperrenden Prozesse fehlgeschlagen");
      }

      // The loop runs to arraySize, not the requested count, so only filled entries are read when
      // the list has shrunk.
      for (int i = 0; i < arraySize; i++) {
        try {
          // GetProcessById throws ArgumentException for a process that has exited since the list
          // was taken; it is skipped.
          var process = Process.GetProcessById(processInfo[i].Process.dwProcessId);
          processes.Add(process);
        } catch (ArgumentException) {
          // Prozess existiert nicht mehr, ignorieren und zum nächsten gehen
        }
      }

      return processes;
    }

    /// <summary>
    /// Erstellt eine detaillierte Ausnahme für RestartManager-Fehlercodes
    /// </summary>
    private static Exception CreateRestartManagerException(RestartManagerError error, string context) {
      // The exception types match the catches in GetFileLockInfo: ERROR_ACCESS_DENIED becomes
      // UnauthorizedAccessException and ERROR_CANCELLED becomes OperationCanceledException; every
      // other code reaches the general handler.
      switch (error) {
        case RestartManagerError.ERROR_SUCCESS:
          // The calls above handle success before getting here, so this branch only yields a
          // message if a zero code is passed.
          return new InvalidOperationException($"{context}. Unbehandelter ERROR_SUCCESS Fall.");

        case RestartManagerError.ERROR_ACCESS_DENIED:
          return new UnauthorizedAccessException($"{context}. Zugriff verweigert. Führen Sie das Programm mit erhöhten Rechten aus oder stellen Sie sicher, dass der Pfad kein Verzeichnis ist. Fehlercode: {(int)error}");

        case RestartManagerError.ERROR_INVALID_HANDLE:
          return new InvalidOperationException($"{context}. Keine Restart-Manager-Session für das angegebene Handle vorhanden. Fehlercode: {(int)error}");

        case RestartManagerError.ERROR_OUTOFMEMORY:
          return new OutOfMemoryException($"{context}. Eine Restart-Manager-Operation konnte nicht abgeschlossen werden, da nicht genügend Speicher verfügbar war. Fehlercode: {(int)error}");

        case RestartManagerError.ERROR_WRITE_FAULT:
          return new IOException($"{context}. Eine Operation konnte nicht auf die Registrierung lesen oder schreiben. Fehlercode: {(int)error}");

        case RestartManagerError.ERROR_SEM_TIMEOUT:
          return new TimeoutException($"{context}. Eine Restart-Manager-Funktion konnte den Schreib-Mutex der Registrierung nicht innerhalb der vorgegebenen Zeit erhalten. " +
              $"Ein Systemneustart wird empfohlen, da die weitere Verwendung des Restart-Managers wahrscheinlich fehlschlagen wird. Fehlercode: {(int)error}");

        case RestartManagerError.ERROR_BAD_ARGUMENTS:
          return new ArgumentException($"{context}. Ein oder mehrere Argumente sind nicht korrekt (NULL-Zeiger oder 0 im erforderlichen Parameter). Fehlercode: {(int)error}");

        case RestartManagerError.ERROR_MORE_DATA:
          return new InvalidOperationException($"{context}. Der Puffer ist zu klein, um alle Anwendungsinformationen zu speichern (Race-Bedingung). Fehlercode: {(int)error}");

        case RestartManagerError.ERROR_CANCELLED:
          return new OperationCanceledException($"{context}. Die aktuelle Operation wurde vom Benutzer abgebrochen. Fehlercode: {(int)error}");

        default:
          return new Exception($"{context}. Unbekannter Fehlercode: {(int)error}. " +
              $"Siehe https://learn.microsoft.com/windows/win32/api/restartmanager/nf-restartmanager-rmgetlist");
      }
    }

    /// <summary>
    /// Enum für RestartManager-Fehlercodes
    /// </summary>
    internal enum RestartManagerError : int {
      /// <summary>
      /// Native Win32 error codes. Results are cast straight to this enum, so each value must stay
      /// equal to its native number.
      /// </summary>
      ERROR_SUCCESS = 0,
      ERROR_ACCESS_DENIED = 5,
      ERROR_INVALID_HANDLE = 6,
      ERROR_OUTOFMEMORY = 14,
      ERROR_WRITE_FAULT = 29,
      ERROR_SEM_TIMEOUT = 121,
      ERROR_BAD_ARGUMENTS = 160,
      ERROR_MORE_DATA = 234,
      ERROR_CANCELLED = 1223
    }

    /// <summary>
    /// Enum für die Methode zur Erkennung der Dateisperre
    /// </summary>
    public enum LockDetectionMethod {
      /// <summary>
      /// None is the default for a FileLockInfo that was never set; GetFileLockInfo always assigns
      /// one of the other values.
      /// </summary>
      None,
      FileAccess,
      RestartManager,
      ProcessEnumeration
    }
  }
}
