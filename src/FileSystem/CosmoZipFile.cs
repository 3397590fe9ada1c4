using calvalor.SDK.CRMApplication.Enums;
using calvalor.SDK.FileSystem.Classes;
using Calvalor.Scripting.SDKCore;
using Calvalor.Scripting.SDKCore.Enums;
using Microsoft.ClearScript.V8;
using System.IO.Compression;

namespace calvalor.SDK.FileSystem {
  /// <summary>
  /// ZIP Dateien erzeugen, bereits vorhandene erweitern und extrahieren
  /// </summary>
  /// <external_documentation>https://learn.microsoft.com/dotnet/api/system.io.compression.zipfile?view=net-6.0</external_documentation>
  [SDKClass("ZipFile", SDKInitializationType = SDKInitializationType.StaticWithoutInstance)]
  public static class CosmoZipFile {
    /// <summary>
    /// Erstellt eine ZIP Datei anhand eines Verzeichnisses
    /// </summary>
    /// <param name="directoryPath">Pfad zu einem Verzeichnis</param>
    /// <param name="targetZipFilePath">Pfad zu einer Datei</param>
    /// <param name="compressionLevel">Komprimierung der Datei</param>
    /// <param name="includeBaseDirectory">Gibt an, ob das Basisverzeichnis im Archiv enthalten sein soll</param>
    #region Snippets
    /// <doc_snippet id="SDKFileSystem" lang="javascript">
    ///   <realized_path>/scripts/statements/cosmoZipFile/createFromDirectory.js</realized_path>
    ///   <language>javascript</language>
    ///   <description>ZIP Datei anhand eines Verzeichnisses erzeugen</description>
    /// </doc_snippet>
    #endregion
    [Obsolete("Die Funktion steht in zukünftigen Versionen eventuell nicht mehr zur Verfügung und sollte nicht mehr verwendet werden, da diese durch die Funktion {@link createFromDirectoryAsync} ersetzt wurde.")]
    public static async Task CreateFromDirectory(string directoryPath, string targetZipFilePath, ZipCompressionLevel compressionLevel = null, bool includeBaseDirectory = false) {
      // The obsolete PascalCase name only forwards to createFromDirectoryAsync, so any change in
      // behaviour goes there and both script names stay in step.
      await CosmoZipFile.createFromDirectoryAsync(directoryPath, targetZipFilePath, compressionLevel, includeBaseDirectory);
    }
    /// <summary>
    /// Erstellt eine ZIP Datei anhand eines Verzeichnisses
    /// </summary>
    /// <param name="directoryPath">Pfad zu einem Verzeichnis</param>
    /// <param name="targetZipFilePath">Pfad zu einer Datei</param>
    /// <param name="compressionLevel">Komprimierung der Datei</param>
    /// <param name="includeBaseDirectory">Gibt an, ob das Basisverzeichnis im Archiv enthalten sein soll</param>
    #region Snippets
    /// <doc_snippet id="SDKFileSystem" lang="javascript">
    ///   <realized_path>/scripts/statements/cosmoZipFile/createFromDirectory.js</realized_path>
    ///   <language>javascript</language>
    ///   <description>ZIP Datei anhand eines Verzeichnisses erzeugen</description>
    /// </doc_snippet>
    #endregion
    public static async Task createFromDirectoryAsync(string directoryPath, string targetZipFilePath, ZipCompressionLevel compressionLevel = null, bool includeBaseDirectory = false) {
      // A null compressionLevel from the script falls back to CompressionLevel.Optimal.
      // ZipFile.CreateFromDirectory throws an IOException if targetZipFilePath already exists, so
      // this only creates new archives; extending one goes through createOrAddFromFileAsync. The
      // archive is fully written before the returned Task completes.
      ZipFile.CreateFromDirectory(directoryPath, targetZipFilePath, compressionLevel?.ToCompressionLevel() ?? CompressionLevel.Optimal, includeBaseDirectory: includeBaseDirectory);
    }
    /// <summary>
    /// Entpackt ein ZIP-Datei in ein Ordner
    /// </summary>
    /// <param name="sourceZipFilePath">Zu entpackende ZIP-Datei</param>
    /// <param name="destDirectoryPath">Zielordner des entpackten Archivs</param>
    /// <param name="overwriteFiles">Gibt an, ob Dateien ggfs. überschrieben werden sollen</param>
    #region Snippets
    /// <doc_snippet id="SDKFileSystem" lang="javascript">
    ///   <realized_path>/scripts/statements/cosmoZipFile/extractToDirectory.js</realized_path>
    ///   <language>javascript</language>
    ///   <description>ZIP Datei in einem Verzeichnis entpacken</description>
    /// </doc_snippet>
    #endregion
    [Obsolete("Die Funktion steht in zukünftigen Versionen eventuell nicht mehr zur Verfügung und sollte nicht mehr verwendet werden, da diese durch die Funktion {@link extractToDirectoryAsync} ersetzt wurde.")]
    public static async Task ExtractToDirectory(string sourceZipFilePath, string destDirectoryPath, bool overwriteFiles = true) {
      // Forwards unchanged; overwriteFiles keeps its default of true on both names.
      await CosmoZipFile.extractToDirectoryAsync(sourceZipFilePath, destDirectoryPath, overwriteFiles);
    }
    /// <summary>
    /// Entpackt ein ZIP-Datei in ein Ordner
    /// </summary>
    /// <param name="sourceZipFilePath">Zu entpackende ZIP-Datei</param>
    /// <param name="destDirectoryPath">Zielordner des entpackten Archivs</param>
    /// <param name="overwriteFiles">Gibt an, ob Dateien ggfs. überschrieben werden sollen</param>
    #region Snippets
    /// <doc_snippet id="SDKFileSystem" lang="javascript">
    ///   <realized_path>/scripts/statements/cosmoZipFile/extractToDirectory.js</realized_path>
    ///   <language>javascript</language>
    ///   <description>ZIP Datei in einem Verzeichnis entpacken</description>
    /// </doc_snippet>
    #endregion
    public static async Task extractToDirectoryAsync(string sourceZipFilePath, string destDirectoryPath, bool overwriteFiles = true) {
      // With overwriteFiles false, the first entry whose target file already exists makes
      // ExtractToDirectory throw an IOException, and files extracted before it stay on disk. A
      // missing destDirectoryPath is created.
      ZipFile.ExtractToDirectory(sourceZipFilePath, destDirectoryPath, overwriteFiles);
    }
    /// <summary>
    /// Erstellt ein ZIP-Archiv bzw. erweitert das Archiv mit einer hinzugefügten Datei
    /// </summary>
    /// <param name="filePath">Hinzuzufügende Datei</param>
    /// <param name="targetZipFilePath">Zielpfad der ZIP-Datei</param>
    /// <param name="compressionLevel">Kompression des Archivs</param>
    #region Snippets
    /// <doc_snippet id="SDKFileSystem" lang="javascript">
    ///   <realized_path>/scripts/statements/cosmoZipFile/createOrAddFromFile.js</realized_path>
    ///   <language>javascript</language>
    ///   <description>Eine ZIP-Datei erstellen oder erweitern</description>
    /// </doc_snippet>
    #endregion
    [Obsolete("Die Funktion steht in zukünftigen Versionen eventuell nicht mehr zur Verfügung und sollte nicht mehr verwendet werden, da diese durch die Funktion {@link createOrAddFromFileAsync} ersetzt wurde.")]
    public static async Task CreateOrAddFromFile(string filePath, string targetZipFilePath, ZipCompressionLevel compressionLevel = null) {
      // Forwards unchanged; a null compressionLevel is resolved in createOrAddFromFileAsync.
      await CosmoZipFile.createOrAddFromFileAsync(filePath, targetZipFilePath, compressionLevel);
    }
    /// <summary>
    /// Erstellt ein ZIP-Archiv bzw. erweitert das Archiv mit einer hinzugefügten Datei
    /// </summary>
    /// <param name="filePath">Hinzuzufügende Datei</param>
    /// <param name="targetZipFilePath">Zielpfad der ZIP-Datei</param>
    /// <param name="compressionLevel">Kompression des Archivs</param>
    #region Snippets
    /// <doc_snippet id="SDKFileSystem" lang="javascript">
    ///   <realized_path>/scripts/statements/cosmoZipFile/createOrAddFromFile.js</realized_path>
    ///   <language>javascript</language>
    ///   <description>Eine ZIP-Datei erstellen oder erweitern</description>
    /// </doc_snippet>
    #endregion
    public static async Task createOrAddFromFileAsync(string filePath, string targetZipFilePath, ZipCompressionLevel compressionLevel = null) {
      // Update mode opens targetZipFilePath if it exists and creates it otherwise. Changes reach
      // the disk when the archive is disposed at the end of the using block, so the file is
      // incomplete until then.
      using (ZipArchive archive = ZipFile.Open(targetZipFilePath, ZipArchiveMode.Update)) {
        // Only the file name becomes the entry name, so C:\data\a.txt is stored as a.txt and its
        // folders are dropped. If the archive already holds an entry of that name, a second entry
        // with the same name is added rather than replacing it.
        archive.CreateEntryFromFile(filePath, Path.GetFileName(filePath), compressionLevel?.ToCompressionLevel() ?? CompressionLevel.Optimal);
      }
    }
    /// <summary>
    /// Listet alle Dateien (Entries) des ZIP - Archivs auf
    /// </summary>
    /// <param name="targetZipFilePath">ZIP-Datei</param>
    /// <returns>Liste aller Dateien des Archivs</returns>
    #region Snippets
    /// <doc_snippet id="SDKFileSystem" lang="javascript">
    ///   <realized_path>/scripts/statements/cosmoZipFile/listEntries.js</realized_path>
    ///   <language>javascript</language>
    ///   <description>Alle Dateien eines Zip Archivs auflisten</description>
    /// </doc_snippet>
    #endregion
    [Obsolete("Die Funktion steht in zukünftigen Versionen eventuell nicht mehr zur Verfügung und sollte nicht mehr verwendet werden, da diese durch die Funktion {@link listEntriesAsync} ersetzt wurde.")]
    [SDKReturnType(typeof(Task<CosmoZipArchiveEntry[]>))]
    public static async Task<object> ListEntries(string targetZipFilePath) {
      // The result is a CosmoZipArchiveEntry[] boxed as object; SDKReturnType declares the real
      // type to the script side.
      return await CosmoZipFile.listEntriesAsync(targetZipFilePath);
    }
    /// <summary>
    /// Listet alle Dateien (Entries) des ZIP - Archivs auf
    /// </summary>
    /// <param name="targetZipFilePath">ZIP-Datei</param>
    /// <returns>Liste aller Dateien des Archivs</returns>
    #region Snippets
    /// <doc_snippet id="SDKFileSystem" lang="javascript">
    ///   <realized_path>/scripts/statements/cosmoZipFile/listEntries.js</realized_path>
    ///   <language>javascript</language>
    ///   <description>Alle Dateien eines Zip Archivs auflisten</description>
    /// </doc_snippet>
    #endregion
    [SDKReturnType(typeof(Task<CosmoZipArchiveEntry[]>))]
    public static async Task<object> listEntriesAsync(string targetZipFilePath) {
      // Read mode opens an existing archive only; a missing file throws.
      using (ZipArchive archive = ZipFile.Open(targetZipFilePath, ZipArchiveMode.Read)) {
        // The wrappers are built while the archive is still open, before the using block disposes
        // it. An empty archive yields an empty array.
        CosmoZipArchiveEntry[] entries = new CosmoZipArchiveEntry[archive.Entries.Count];
        for (int i = 0; i < archive.Entries.Count; i++) {
          entries[i] = new CosmoZipArchiveEntry(archive.Entries[i]);
        }
        return entries;
      }
    }
    /// <summary>
    /// Benötigt einen Eintrag des ZIP-Archivs mittels FullName und extrahiert diese in ein Verzeichnis
    /// </summary>
    /// <param name="sourceZipFilePath">ZIP-Datei</param>
    /// <param name="entryFullName">FullName des Eintrages (über {@link ZipFile.ListEntries} verfügbar)</param>
    /// <param name="destFilePath">Vollständiger Pfad der auszuschreibenden Datei</param>
    /// <param name="overwrite">Gibt an, ob die Datei ggfs. überschrieben werden soll</param>
    /// <returns>True wenn der Eintrag gefunden und extrahiert werden konnte, andernfalls false</returns>
    #region Snippets
    /// <doc_snippet id="SDKFileSystem" lang="javascript">
    ///   <realized_path>/scripts/statements/cosmoZipFile/tryExtractToFile.js</realized_path>
    ///   <language>javascript</language>
    ///   <description>Eine Datei in einem Zip Archiv auf Grundlage eines FullName´s finden und extrahieren</description>
    /// </doc_snippet>
    #endregion
    [Obsolete("Die Funktion steht in zukünftigen Versionen eventuell nicht mehr zur Verfügung und sollte nicht mehr verwendet werden, da diese durch die Funktion {@link tryExtractToFileAsync} ersetzt wurde.")]
    public static async Task<bool> TryExtractToFile(string sourceZipFilePath, string entryFullName, string destFilePath, bool overwrite) {
      // Forwards unchanged, including the exceptions raised during extraction.
      return await CosmoZipFile.tryExtractToFileAsync(sourceZipFilePath, entryFullName, destFilePath, overwrite);
    }
    /// <summary>
    /// Benötigt einen Eintrag des ZIP-Archivs mittels FullName und extrahiert diese in ein Verzeichnis
    /// </summary>
    /// <param name="sourceZipFilePath">ZIP-Datei</param>
    /// <param name="entryFullName">FullName des Eintrages (über {@link ZipFile.ListEntries} verfügbar)</param>
    /// <param name="destFilePath">Vollständiger Pfad der auszuschreibenden Datei</param>
    /// <param name="overwrite">Gibt an, ob die Datei ggfs. überschrieben werden soll</param>
    /// <returns>True wenn der Eintrag gefunden und extrahiert werden konnte, andernfalls false</returns>
    #region Snippets
    /// <doc_snippet id="SDKFileSystem" lang="javascript">
    ///   <realized_path>/scripts/statements/cosmoZipFile/tryExtractToFile.js</realized_path>
    ///   <language>javascript</language>
    ///   <description>Eine Datei in einem Zip Archiv auf Grundlage eines FullName´s finden und extrahieren</description>
    /// </doc_snippet>
    #endregion
    public static async Task<bool> tryExtractToFileAsync(string sourceZipFilePath, string entryFullName, string destFilePath, bool overwrite) {
      using (ZipArchive archive = ZipFile.Open(sourceZipFilePath, ZipArchiveMode.Read)) {
        // FullName must match exactly and case-sensitively, including any folder part as stored in
        // the archive. If several entries share the name, only the first is extracted.
        foreach (ZipArchiveEntry entry in archive.Entries) {
          if (entry.FullName == entryFullName) {
            // With overwrite false an existing destFilePath throws an IOException, and a missing
            // parent folder of destFilePath is not created. Such failures propagate, so false
            // means only that no entry matched.
            entry.ExtractToFile(destFilePath, overwrite);
            return true;
          }
        }
      }
      // Reached only when no entry matched; the archive is already closed here.
      return false;
    }
  }
}
