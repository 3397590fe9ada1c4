using Calvalor.Scripting.SDKCore;
using Calvalor.Scripting.SDKCore.Enums;
using Calvalor.Scripting.SDKCore.Extensions;
using System.Diagnostics;
using System.Linq;

namespace calvalor.SDK.FileSystem.Helper {
  /// <summary>
  /// Stellt Informationen über die Sperrung einer Datei bereit
  /// </summary>
  [SDKClass("FileLockInfo", SDKInitializationType = SDKInitializationType.None, SDKRequirements = SDKRequirements.Script)]
  public class FileLockInfo {
    /// <summary>
    /// Gibt an, ob die Datei gesperrt ist
    /// </summary>
    public bool isLocked { get; internal set; }
    /// <summary>
    /// Informationen über die Prozesse, die die Datei gesperrt haben
    /// </summary>
    [SDKPropertyType(typeof(ProcessInfo[]), false)]
    public object lockingProcessInfos => lockingProcesses.Select(p => {
      // ProcessName and Handle throw for a process that has exited since detection or may not be
      // inspected; as in getSummary, such a process keeps its PID.
      try {
        return new ProcessInfo {
          id = p.Id,
          processName = p.ProcessName,
          handleCount = p.HandleCount,
          mainWindowHandle = p.MainWindowHandle,
          handle = p.Handle,
          machineName = p.MachineName
        };
      } catch {
        return new ProcessInfo { id = p.Id };
      }
    }).ToArray().ConvertToJsArray();
    /// <summary>
    /// Methode, mit der die Sperrung erkannt wurde
    /// </summary>
    internal FileLockHelper.LockDetectionMethod detectionMethod { get; set; }
    /// <summary>
    /// Beschreibung der Methode, mit der die Sperrung erkannt wurde
    /// </summary>
    public string detectionMethodDescription => detectionMethod switch {
      FileLockHelper.LockDetectionMethod.FileAccess => "File Access Check",
      FileLockHelper.LockDetectionMethod.RestartManager => "Windows Restart Manager",
      FileLockHelper.LockDetectionMethod.ProcessEnumeration => "Process Enumeration",
      _ => "Unbekannte Methode"
    };
    /// <summary>
    /// Warnung, die bei der Erkennung aufgetreten ist
    /// </summary>
    public string warningMessage { get; internal set; }
    /// <summary>
    /// Fehler, der bei der Erkennung aufgetreten ist
    /// </summary>
    public string errorMessage { get; internal set; }
    /// <summary>
    /// Gibt an, ob Informationen über sperrende Prozesse vorhanden sind
    /// </summary>
    public bool hasProcessInfo => lockingProcesses.Count > 0;

    /// <summary>
    /// Liefert eine Zusammenfassung der Sperrung
    /// </summary>
    /// <returns>Zusammenfassung als Text</returns>
    public string getSummary() {
      // Checks run in order: not locked, then error, then no processes, then the list. A locked
      // result with an errorMessage never lists processes.
      if (!isLocked) {
        return "Datei ist nicht gesperrt";
      }
      if (!string.IsNullOrEmpty(errorMessage)) {
        return "Datei ist gesperrt, aber ein Fehler ist aufgetreten: " + errorMessage;
      }
      if (lockingProcesses.Count == 0) {
        // A null warningMessage adds nothing to the concatenation.
        return "Datei ist gesperrt, aber die sperrenden Prozesse konnten nicht ermittelt werden. " + warningMessage;
      }
      // ProcessName throws for a process that has exited since detection; the fallback keeps the
      // PID.
      string processList = string.Join(", ", lockingProcesses.Select(p => {
        try {
          return $"{p.ProcessName} (PID: {p.Id})";
        } catch {
          return $"Unbekannt (PID: {p.Id})";
        }
      }));
      // Example: "Datei ist gesperrt von 2 Prozess(en): notepad (PID: 1234), explorer (PID:
      // 5678)".
      return $"Datei ist gesperrt von {lockingProcesses.Count} Prozess(en): {processList}";
    }

    /// <summary>
    /// Prozesse, die die Datei gesperrt haben
    /// </summary>
    internal List<Process> lockingProcesses { get; set; } = new List<Process>();
  }
}
