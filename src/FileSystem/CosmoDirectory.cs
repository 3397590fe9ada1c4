using Calvalor.Scripting.SDKCore;
using Calvalor.Scripting.SDKCore.Extensions;

namespace calvalor.SDK.FileSystem;

/// <summary>
/// Stellt Funktionen für Verzeichnisse zur Verfügung.
/// </summary>
[SDKClass("Directory")]
public static class CosmoDirectory
{
    /// <summary>
    /// Kopiert ein Verzeichnis.
    /// </summary>
    /// <param name="sourceDirectoryPath">Der Pfad zum Quellverzeichnis.</param>
    /// <param name="destDirectoryPath">Der Pfad zum Zielverzeichnis.</param>
    /// <param name="overwrite">Gibt an, ob bestehende Dateien überschrieben werden sollen.</param>
    [Obsolete("Die Funktion steht in zukünftigen Versionen eventuell nicht mehr zur Verfügung und sollte nicht mehr verwendet werden, da diese durch die Funktion {@link copyAsync} ersetzt wurde.")]
    public static async Task Copy(string sourceDirectoryPath, string destDirectoryPath, bool overwrite)
    {
        // Kept so existing scripts still run. It only forwards to copyAsync, so copy behaviour
        // lives in one place.
        await copyAsync(sourceDirectoryPath, destDirectoryPath, overwrite);
    }

    /// <summary>
    /// Kopiert ein Verzeichnis.
    /// </summary>
    /// <param name="sourceDirectoryPath">Der Pfad zum Quellverzeichnis.</param>
    /// <param name="destDirectoryPath">Der Pfad zum Zielverzeichnis.</param>
    /// <param name="overwrite">Gibt an, ob bestehende Dateien überschrieben werden sollen.</param>
    public static async Task copyAsync(string sourceDirectoryPath, string destDirectoryPath, bool overwrite)
    {
        // The whole subfolder tree is created before any file is copied, so every target folder
        // exists when its file arrives. Example: C:\a\x\y under source C:\a becomes D:\b\x\y for
        // destination D:\b. Only the path below the source is kept, so a folder whose name
        // contains the source's name is not renamed.
        foreach (string dirPath in Directory.GetDirectories(sourceDirectoryPath, "*", SearchOption.AllDirectories))
            Directory.CreateDirectory(Path.Combine(destDirectoryPath, Path.GetRelativePath(sourceDirectoryPath, dirPath)));

        //Copy all the files & Replaces any files with the same name
        foreach (string newPath in Directory.GetFiles(sourceDirectoryPath, "*.*", SearchOption.AllDirectories))
        {
            // Each file path is mapped the same way as the folders, so C:\a\x\f.txt goes to
            // D:\b\x\f.txt. The overwrite flag is passed through unchanged for every file.
            await CosmoFile.copyAsync(newPath, Path.Combine(destDirectoryPath, Path.GetRelativePath(sourceDirectoryPath, newPath)), overwrite);
        }
    }

    /// <summary>
    /// Verschiebt ein Verzeichnis.
    /// </summary>
    /// <param name="sourceDirectoryPath">Der Pfad zum Quellverzeichnis.</param>
    /// <param name="destDirectoryPath">Der Pfad zum Zielverzeichnis.</param>
    [Obsolete("Die Funktion steht in zukünftigen Versionen eventuell nicht mehr zur Verfügung und sollte nicht mehr verwendet werden, da diese durch die Funktion {@link moveAsync} ersetzt wurde.")]
    public static async Task Move(string sourceDirectoryPath, string destDirectoryPath)
    {
        // Forwards to moveAsync so both names share one implementation.
        await moveAsync(sourceDirectoryPath, destDirectoryPath);
    }

    /// <summary>
    /// Verschiebt ein Verzeichnis.
    /// </summary>
    /// <param name="sourceDirectoryPath">Der Pfad zum Quellverzeichnis.</param>
    /// <param name="destDirectoryPath">Der Pfad zum Zielverzeichnis.</param>
    public static async Task moveAsync(string sourceDirectoryPath, string destDirectoryPath)
    {
        // No await happens here, so the move runs synchronously and the task is already complete
        // when it returns. Directory.Move throws if the destination already exists.
        Directory.Move(sourceDirectoryPath, destDirectoryPath);
    }

    /// <summary>
    /// Erstellt ein Verzeichnis.
    /// </summary>
    /// <param name="destDirectoryPath">Der Pfad zum Zielverzeichnis.</param>
    [Obsolete("Die Funktion steht in zukünftigen Versionen eventuell nicht mehr zur Verfügung und sollte nicht mehr verwendet werden, da diese durch die Funktion {@link createDirectoryAsync} ersetzt wurde.")]
    public static async Task CreateDirectory(string destDirectoryPath)
    {
        // Forwards to createDirectoryAsync.
        await createDirectoryAsync(destDirectoryPath);
    }

    /// <summary>
    /// Erstellt ein Verzeichnis.
    /// </summary>
    /// <param name="destDirectoryPath">Der Pfad zum Zielverzeichnis.</param>
    public static async Task createDirectoryAsync(string destDirectoryPath)
    {
        // Creates any missing parent folders. An existing folder is left as it is without error.
        // Runs synchronously despite the async signature.
        Directory.CreateDirectory(destDirectoryPath);
    }

    /// <summary>
    /// Überprüft, ob ein Verzeichnis existiert.
    /// </summary>
    /// <param name="directoryPath">Pfad, in dem nach dem Verzeichnis gesucht werden soll.</param>
    /// <returns>True, wenn der Ordner existiert.</returns>
    [Obsolete("Die Funktion steht in zukünftigen Versionen eventuell nicht mehr zur Verfügung und sollte nicht mehr verwendet werden, da diese durch die Funktion {@link existsAsync} ersetzt wurde.")]
    public static async Task<bool> Exists(string directoryPath)
    {
        // Forwards to existsAsync.
        return await existsAsync(directoryPath);
    }

    /// <summary>
    /// Überprüft, ob ein Verzeichnis existiert.
    /// </summary>
    /// <param name="directoryPath">Pfad, in dem nach dem Verzeichnis gesucht werden soll.</param>
    /// <returns>True, wenn der Ordner existiert.</returns>
    public static async Task<bool> existsAsync(string directoryPath)
    {
        // Directory.Exists returns false instead of throwing for null, empty or inaccessible
        // paths. It also returns false when the path names a file.
        return Directory.Exists(directoryPath);
    }

    /// <summary>
    /// Löscht ein Verzeichnis
    /// </summary>
    /// <param name="directoryPath">Der Pfad zum Verzeicnis.</param>
    /// <param name="recursive">Gibt an, ob Unterordner mit gelöscht werden soll.</param>
    [Obsolete("Die Funktion steht in zukünftigen Versionen eventuell nicht mehr zur Verfügung und sollte nicht mehr verwendet werden, da diese durch die Funktion {@link deleteAsync} ersetzt wurde.")]
    public static async Task Delete(string directoryPath, bool recursive)
    {
        // Forwards to deleteAsync.
        await deleteAsync(directoryPath, recursive);
    }

    /// <summary>
    /// Löscht ein Verzeichnis
    /// </summary>
    /// <param name="directoryPath">Der Pfad zum Verzeichnis.</param>
    /// <param name="recursive">Gibt an, ob Unterordner mit gelöscht werden sollen.</param>
    public static async Task deleteAsync(string directoryPath, bool recursive)
    {
        // With recursive false, a folder that still contains files or subfolders makes
        // Directory.Delete throw.
        Directory.Delete(directoryPath, recursive);
    }

    /// <summary>
    /// Gibt den Oberordner zurück.
    /// </summary>
    /// <param name="path">Der Quellpfad.</param>
    /// <returns>Der Oberordner.</returns>
    [Obsolete("Die Funktion steht in zukünftigen Versionen eventuell nicht mehr zur Verfügung und sollte nicht mehr verwendet werden, da diese durch die synchrone Funktion {@link getParent} ersetzt wurde.")]
    public static async Task<string> GetParent(string path)
    {
        // Wraps the synchronous getParent in a completed task for older scripts.
        return getParent(path);
    }

    /// <summary>
    /// Gibt den Oberordner zurück.
    /// </summary>
    /// <param name="path">Der Quellpfad.</param>
    /// <returns>Der Oberordner.</returns>
    public static string getParent(string path)
    {
        // For a root path such as C:\, Directory.GetParent returns null, and so does this.
        return Directory.GetParent(path)?.FullName;
    }
    
    /// <summary>
    /// Gibt alle Dateien eines Verzeichnisses zurück.
    /// </summary>
    /// <param name="directoryPath">Der Verzeichnispfad.</param>
    /// <returns>Ein Array aller Dateien.</returns>
    [SDKReturnType(typeof(Task<string[]>), IsJsType = true)]
    [Obsolete("Die Funktion steht in zukünftigen Versionen eventuell nicht mehr zur Verfügung und sollte nicht mehr verwendet werden, da diese durch die synchrone Funktion {@link getFilesAsync} ersetzt wurde.")]
    public static async Task<object> GetFiles(string directoryPath)
    {
        // Forwards to the one-argument getFilesAsync.
        return await getFilesAsync(directoryPath);
    }

    /// <summary>
    /// Gibt alle Dateien eines Verzeichnisses zurück.
    /// </summary>
    /// <param name="directoryPath">Der Verzeichnispfad.</param>
    /// <returns>Ein Array aller Dateien.</returns>
    [SDKReturnType(typeof(Task<string[]>), IsJsType = true)]
    public static async Task<object> getFilesAsync(string directoryPath)
    {
        // Lists only the top level, with full paths. The .NET array is converted so scripts
        // receive a JavaScript array.
        return Directory.GetFiles(directoryPath).ConvertToJsArray();
    }
    
    /// <summary>
    /// Gibt alle Dateien eines Verzeichnisses zurück.
    /// </summary>
    /// <param name="directoryPath">Der Verzeichnispfad.</param>
    /// <param name="searchPattern">Der Suchbegriff.</param>
    /// <returns>Ein Array aller Dateien.</returns>
    [SDKReturnType(typeof(Task<string[]>), IsJsType = true)]
    [Obsolete("Die Funktion steht in zukünftigen Versionen eventuell nicht mehr zur Verfügung und sollte nicht mehr verwendet werden, da diese durch die synchrone Funktion {@link getFilesAsync} ersetzt wurde.")]
    public static async Task<object> GetFiles(string directoryPath, string searchPattern)
    {
        // Forwards to the two-argument getFilesAsync.
        return await getFilesAsync(directoryPath, searchPattern);
    }

    /// <summary>
    /// Gibt alle Dateien eines Verzeichnisses zurück.
    /// </summary>
    /// <param name="directoryPath">Der Verzeichnispfad.</param>
    /// <param name="searchPattern">Der Suchbegriff.</param>
    /// <returns>Ein Array aller Dateien.</returns>
    [SDKReturnType(typeof(Task<string[]>), IsJsType = true)]
    public static async Task<object> getFilesAsync(string directoryPath, string searchPattern)
    {
        // The search pattern uses .NET wildcard rules (* and ?), not regular expressions.
        return Directory.GetFiles(directoryPath, searchPattern).ConvertToJsArray();
    }

    /// <summary>
    /// Gibt alle Dateien eines Verzeichnisses zurück.
    /// </summary>
    /// <param name="directoryPath">Der Verzeichnispfad.</param>
    /// <param name="searchPattern">Der Suchbegriff.</param>
    /// <param name="allDirectories">Gibt an, ob alle Unterverzeichnisse mit einbezogen werden sollen.</param>
    /// <returns>Ein Array aller Dateien.</returns>
    [SDKReturnType(typeof(Task<string[]>), IsJsType = true)]
    [Obsolete("Die Funktion steht in zukünftigen Versionen eventuell nicht mehr zur Verfügung und sollte nicht mehr verwendet werden, da diese durch die synchrone Funktion {@link getFilesAsync} ersetzt wurde.")]
    public static async Task<object> GetFiles(string directoryPath, string searchPattern, bool allDirectories)
    {
        // Forwards to the three-argument getFilesAsync.
        return await getFilesAsync(directoryPath, searchPattern, allDirectories);
    }

    /// <summary>
    /// Gibt alle Dateien eines Verzeichnisses zurück.
    /// </summary>
    /// <param name="directoryPath">Der Verzeichnispfad.</param>
    /// <param name="searchPattern">Der Suchbegriff.</param>
    /// <param name="allDirectories">Gibt an, ob alle Unterverzeichnisse mit einbezogen werden sollen.</param>
    /// <returns>Ein Array aller Dateien.</returns>
    [SDKReturnType(typeof(Task<string[]>), IsJsType = true)]
    public static async Task<object> getFilesAsync(string directoryPath, string searchPattern, bool allDirectories)
    {
        // True searches every subfolder. False matches the top level only, the same as the
        // two-argument overload.
        return Directory.GetFiles(directoryPath, searchPattern, allDirectories ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly)
            .ConvertToJsArray();
    }
    
    /// <summary>
    /// Gibt alle Ordner eines Verzeichnisses zurück.
    /// </summary>
    /// <param name="directoryPath">Der Verzeichnispfad.</param>
    /// <returns>Ein Array aller Ordner.</returns>
    [SDKReturnType(typeof(Task<string[]>), IsJsType = true)]
    [Obsolete("Die Funktion steht in zukünftigen Versionen eventuell nicht mehr zur Verfügung und sollte nicht mehr verwendet werden, da diese durch die synchrone Funktion {@link getDirectoriesAsync} ersetzt wurde.")]
    public static async Task<object> GetDirectories(string directoryPath)
    {
        // Forwards to the one-argument getDirectoriesAsync.
        return await getDirectoriesAsync(directoryPath);
    }

    /// <summary>
    /// Gibt alle Ordner eines Verzeichnisses zurück.
    /// </summary>
    /// <param name="directoryPath">Der Verzeichnispfad.</param>
    /// <returns>Ein Array aller Ordner.</returns>
    [SDKReturnType(typeof(Task<string[]>), IsJsType = true)]
    public static async Task<object> getDirectoriesAsync(string directoryPath)
    {
        // Returns only the immediate subfolders, as a JavaScript array of full paths.
        return Directory.GetDirectories(directoryPath).ConvertToJsArray();
    }
    
    /// <summary>
    /// Gibt alle Ordner eines Verzeichnisses zurück.
    /// </summary>
    /// <param name="directoryPath">Der Verzeichnispfad.</param>
    /// <param name="searchPattern">Der Suchbegriff.</param>
    /// <returns>Ein Array aller Ordner.</returns>
    [SDKReturnType(typeof(Task<string[]>), IsJsType = true)]
    [Obsolete("Die Funktion steht in zukünftigen Versionen eventuell nicht mehr zur Verfügung und sollte nicht mehr verwendet werden, da diese durch die synchrone Funktion {@link getDirectoriesAsync} ersetzt wurde.")]
    public static async Task<object> GetDirectories(string directoryPath, string searchPattern)
    {
        // Forwards to the two-argument getDirectoriesAsync.
        return await getDirectoriesAsync(directoryPath, searchPattern);
    }

    /// <summary>
    /// Gibt alle Ordner eines Verzeichnisses zurück.
    /// </summary>
    /// <param name="directoryPath">Der Verzeichnispfad.</param>
    /// <param name="searchPattern">Der Suchbegriff.</param>
    /// <returns>Ein Array aller Ordner.</returns>
    [SDKReturnType(typeof(Task<string[]>), IsJsType = true)]
    public static async Task<object> getDirectoriesAsync(string directoryPath, string searchPattern)
    {
        // The pattern is matched against folder names with .NET wildcard rules.
        return Directory.GetDirectories(directoryPath, searchPattern).ConvertToJsArray();
    }

    /// <summary>
    /// Gibt alle Ordner eines Verzeichnisses zurück.
    /// </summary>
    /// <param name="directoryPath">Der Verzeichnispfad.</param>
    /// <param name="searchPattern">Der Suchbegriff.</param>
    /// <param name="allDirectories">Gibt an, ob alle Unterverzeichnisse mit einbezogen werden sollen.</param>
    /// <returns>Ein Array aller Ordner.</returns>
    [SDKReturnType(typeof(Task<string[]>), IsJsType = true)]
    [Obsolete("Die Funktion steht in zukünftigen Versionen eventuell nicht mehr zur Verfügung und sollte nicht mehr verwendet werden, da diese durch die synchrone Funktion {@link getDirectoriesAsync} ersetzt wurde.")]
    public static async Task<object> GetDirectories(string directoryPath, string searchPattern, bool allDirectories)
    {
        // Forwards to the three-argument getDirectoriesAsync.
        return await getDirectoriesAsync(directoryPath, searchPattern, allDirectories);
    }

    /// <summary>
    /// Gibt alle Ordner eines Verzeichnisses zurück.
    /// </summary>
    /// <param name="directoryPath">Der Verzeichnispfad.</param>
    /// <param name="searchPattern">Der Suchbegriff.</param>
    /// <param name="allDirectories">Gibt an, ob alle Unterverzeichnisse mit einbezogen werden sollen.</param>
    /// <returns>Ein Array aller Ordner.</returns>
    [SDKReturnType(typeof(Task<string[]>), IsJsType = true)]
    public static async Task<object> getDirectoriesAsync(string directoryPath, string searchPattern, bool allDirectories)
    {
        // True includes nested subfolders at every depth. False lists the top level only.
        return Directory.GetDirectories(directoryPath, searchPattern, allDirectories ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly)
            .ConvertToJsArray();
    }
}
