namespace Calvalor.Scripting.SDK.FileSystem.Helper {
  /// <summary>
  /// Hilfsklasse für alternative Datenströme (NTFS)
  /// </summary>
  internal static class AlternativeDataStreamHelper {
    /// <summary>
    /// Prüft, ob die Datei den benannten alternativen Datenstrom besitzt
    /// </summary>
    /// <param name="path">Pfad zur Datei</param>
    /// <param name="streamName">Name des Datenstroms, z. B. Zone.Identifier</param>
    /// <returns>True, wenn der Datenstrom vorhanden ist</returns>
    public static bool HasAlternativeDataStream(this string path, string streamName) {
      // NTFS addresses a stream as "path:name"; File.Exists is false when there is none.
      return File.Exists(path + ":" + streamName);
    }
  }
}
