using calvalor.SDK.FileSystem.Helper;
using Calvalor.Scripting.SDKCore;
using Calvalor.Scripting.SDKCore.Enums;
using Calvalor.Scripting.SDKCore.Extensions;

namespace calvalor.SDK.FileSystem.Helper {
  /// <summary>
  /// Stellt Informationen über Prozesse bereit die andere Prozesse blockieren
  /// </summary>
  #region Snippets
  /// <doc_snippet id="SDKFileSystem" lang="javascript">
  ///   <realized_path>/scripts/classes/ProcessInfo.js</realized_path>
  ///   <language>javascript</language>
  ///   <description>Auflisten der Prozesse (ProcessInfo) die eine Datei blockieren</description>
  /// </doc_snippet>
  #endregion
  [SDKClass("ProcessInfo", SDKInitializationType = SDKInitializationType.None, SDKRequirements = SDKRequirements.Script)]
  public class ProcessInfo {
    /// <summary>
    /// Prozess-ID
    /// </summary>
    public int id { get; set; }
    /// <summary>
    /// Name des Prozesses
    /// </summary>
    public string processName { get; set; }
    /// <summary>
    /// Maschinenname des Prozesses
    /// </summary>
    public string machineName { get; set; }
    /// <summary>
    /// Anzahl der Handles die der Prozess aktuell geöffnet hat
    /// </summary>
    public int handleCount { get; set; }
    /// <summary>
    /// Handle des Hauptfensters falls der Prozess ein Hauptfenster besitzt
    /// </summary>
    public nint mainWindowHandle { get; set; }
    /// <summary>
    /// Handle des Prozesses
    /// </summary>
    public nint handle { get; set; }
  }
}
