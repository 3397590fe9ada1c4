using Calvalor.Scripting.SDKCore;
using Calvalor.Scripting.SDKCore.Enums;
using Calvalor.Scripting.SDKCore.Extensions;
using Calvalor.Scripting.SDKCore.Helper;
using System.IO;
using System.IO.Compression;
using System.Security.Cryptography;

namespace calvalor.SDK.FileSystem.Classes {
  /// <summary>
  /// Stellt Informationen über eine Datei bereit
  /// </summary>
  [SDKClass("FileInfo", SDKInitializationType = SDKInitializationType.None, SDKRequirements = SDKRequirements.Script)]
  #region Snippets
  /// <doc_snippet id="SDKFileSystem" lang="javascript">
  ///   <realized_path>/scripts/classes/SDKFileInfo.js</realized_path>
  ///   <language>javascript</language>
  ///   <description>Informationen über CosmoFile abrufen</description>
  /// </doc_snippet>
  #endregion
  public class CosmoFileInfo {
    /// <summary>
    /// Die Größe der Datei in Bytes
    /// </summary>
    [Obsolete("Die Eigenschaft steht in zukünftigen Versionen eventuell nicht mehr zur Verfügung und sollte nicht mehr verwendet werden, da diese durch die Eigenschaft {@link fileSize} ersetzt wurde.")]
    public long FileSize => fileSize;
    /// <summary>
    /// Die Größe der Datei in Bytes
    /// </summary>
    public long fileSize { get; }

    /// <summary>
    /// Datum und Uhrzeit, wann die aktuelle Datei erstellt wurde
    /// </summary>
    #region Snippets
    /// <doc_snippet id="SDKProperties" lang="javascript">
    ///   <realized_path>/scripts/statements/cosmoRegistry/readRegistryValue.js</realized_path>
    ///   <language>javascript</language>
    ///   <description>Lesen einer ValueRegistry mittel CosmoFile</description>
    /// </doc_snippet>
    #endregion
    [Obsolete("Die Eigenschaft steht in zukünftigen Versionen eventuell nicht mehr zur Verfügung und sollte nicht mehr verwendet werden, da diese durch die Eigenschaft {@link creationTime} ersetzt wurde.")]
    [SDKPropertyType(typeof(DateTime))]
    public object CreationTime => creationTime;
    /// <summary>
    /// Datum und Uhrzeit, wann die aktuelle Datei erstellt wurde
    /// </summary>
    #region Snippets
    /// <doc_snippet id="SDKProperties" lang="javascript">
    ///   <realized_path>/scripts/properties/cosmoFileInfo/creationTime.js</realized_path>
    ///   <language>javascript</language>
    ///   <description>CreationTime via CosmoProcess auslesen</description>
    /// </doc_snippet>
    #endregion
    [SDKPropertyType(typeof(DateTime))]
    public object creationTime { get; }
    /// <summary>
    /// Datum und Uhrzeit, wann der letzte Schreibzugriff für die Datei registriert wurde
    /// </summary>
    [Obsolete("Die Eigenschaft steht in zukünftigen Versionen eventuell nicht mehr zur Verfügung und sollte nicht mehr verwendet werden, da diese durch die Eigenschaft {@link lastWriteTime} ersetzt wurde.")]
    [SDKPropertyType(typeof(DateTime))]
    public object LastWriteTime => lastWriteTime;
    /// <summary>
    /// Datum und Uhrzeit, wann der letzte Schreibzugriff für die Datei registriert wurde
    /// </summary>
    [SDKPropertyType(typeof(DateTime))]
    public object lastWriteTime { get; }
    /// <summary>
    /// Der Name der Datei
    /// </summary>
    [Obsolete("Die Eigenschaft steht in zukünftigen Versionen eventuell nicht mehr zur Verfügung und sollte nicht mehr verwendet werden, da diese durch die Eigenschaft {@link name} ersetzt wurde.")]
    public string Name => name;
    /// <summary>
    /// Der Name der Datei
    /// </summary>
    public string name { get; }

    /// <summary>
    /// Die Erweiterung der Datei, einschließlich des Punktes (z. B. „.txt“)
    /// </summary>
    [Obsolete("Die Eigenschaft steht in zukünftigen Versionen eventuell nicht mehr zur Verfügung und sollte nicht mehr verwendet werden, da diese durch die Eigenschaft {@link extension} ersetzt wurde.")]
    public string Extension => extension;
    /// <summary>
    /// Die Erweiterung der Datei, einschließlich des Punktes (z. B. „.txt“)
    /// </summary>
    #region Snippets
    /// <doc_snippet id="SDKProperties" lang="javascript">
    ///   <realized_path>/scripts/properties/cosmoFileInfo/extension.js</realized_path>
    ///   <language>javascript</language>
    ///   <description>Eine Eigenschaft anhand eines aktuellen Prozesses auslesen</description>
    /// </doc_snippet>
    #endregion
    public string extension { get; }
    /// <summary>
    /// Der vollständige Pfad der Datei
    /// </summary>
    [Obsolete("Die Eigenschaft steht in zukünftigen Versionen eventuell nicht mehr zur Verfügung und sollte nicht mehr verwendet werden, da diese durch die Eigenschaft {@link fullName} ersetzt wurde.")]
    public string FullName => fullName;
    /// <summary>
    /// Der vollständige Pfad der Datei
    /// </summary>
    public string fullName { get; }
    /// <summary>
    /// Ruft eine Zeichenfolge ab, die den vollständigen Pfad zum Verzeichnis des aktuellen Dateiobjekts darstellt.
    /// </summary>
    [Obsolete("Die Eigenschaft steht in zukünftigen Versionen eventuell nicht mehr zur Verfügung und sollte nicht mehr verwendet werden, da diese durch die Eigenschaft {@link directoryName} ersetzt wurde.")]
    public string DirectoryName => directoryName;
    /// <summary>
    /// Ruft eine Zeichenfolge ab, die den vollständigen Pfad zum Verzeichnis des aktuellen Dateiobjekts darstellt.
    /// </summary>
    public string directoryName { get; }
    /// <summary>
    /// Der Name der Datei ohne Extension
    /// </summary>
    public string nameWithoutExtension { get; }

    /// <summary>
    /// Internal Constructor for {@link FileInfo} object
    /// </summary>
    /// <param name="filePath">Path to the {@link FileInfo} object</param>
    internal CosmoFileInfo(string filePath) : this(new FileInfo(filePath)) {

    }

    /// <summary>
    /// Internal Constructor for {@link FileInfo} object
    /// </summary>
    /// <param name="fileInfo">FileInfo object of System.IO</param>
    internal CosmoFileInfo(FileInfo fileInfo) {
      // FileInfo does not check that the path exists, but Length throws FileNotFoundException for
      // a missing file. Because it is read first, a bad path fails before any other field is set.
      fileSize = fileInfo.Length;
      // CreationTime and LastWriteTime are local times, converted to script dates by ToJsDate. The
      // properties are typed object to hold the converted value, and SDKPropertyType reports them
      // as DateTime.
      creationTime = fileInfo.CreationTime.ToJsDate();
      lastWriteTime = fileInfo.LastWriteTime.ToJsDate();
      // Includes the extension, for example "report.final.pdf".
      name = fileInfo.Name;
      // Only the part from the last dot, for example ".pdf" for "report.final.pdf", and an empty
      // string when there is none.
      extension = fileInfo.Extension;
      // An absolute path; a relative filePath is resolved against the current directory.
      fullName = fileInfo.FullName;
      directoryName = fileInfo.DirectoryName;
      // Removes only the last extension: "report.final.pdf" becomes "report.final".
      nameWithoutExtension = Path.GetFileNameWithoutExtension(fileInfo.Name);
    }
  }
}
