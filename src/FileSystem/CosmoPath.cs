using System;
using System.Collections;
using System.Threading.Tasks;
using Calvalor.Scripting.SDKCore;
using Calvalor.Scripting.SDKCore.Enums;
using Calvalor.Scripting.SDKCore.Extensions;
using calvalor.SDK.FileSystem.Helper;


namespace calvalor.SDK.FileSystem
{
	[SDKClass("Path")]
	public static class CosmoPath
	{
		/// <summary>
		/// The obsolete async wrappers return synchronous results wrapped in an already completed
		/// task.
		/// </summary>
		[Obsolete("Die Funktion steht in zukünftigen Versionen eventuell nicht mehr zur Verfügung und sollte nicht mehr verwendet werden, da diese durch die synchrone Funktion {@link combine} ersetzt wurde.")]		public static async Task<string> Combine([SDKParam(typeof(string[]), IsParam = true)] IList paths) => combine(paths);

		/// <summary>
		/// Mit Hilfe dieser Funktion lässt sich ein Pfad aus Verzeichnis plus Dateiname zusammenstellen.
		/// </summary>
		/// <param name="paths">Die einzelnen Verzeichnisteile</param>
		/// <returns>Die Funktion gibt den zusammengestellten Pfad zurück.</returns>
		public static string combine([SDKParam(typeof(string[]), IsParam = true)] IList paths)
		{
			// A null list is passed through as null, and Path.Combine then throws
			// ArgumentNullException. A later rooted part discards all parts before it.
			return System.IO.Path.Combine(paths?.ToArray<string>());
		}

		[Obsolete("Die Funktion steht in zukünftigen Versionen eventuell nicht mehr zur Verfügung und sollte nicht mehr verwendet werden, da diese durch die synchrone Funktion {@link getExtension} ersetzt wurde.")]		public static async Task<string> GetExtension(string filePath) => getExtension(filePath);


		/// <summary>
		/// Diese Funktion gibt die Endung einer Datei aus dem Dateipfad zurück.
		/// </summary>
		/// <param name="filePath">Der Pfad zur Datei, aus der die Dateiendung ermittelt werden soll.</param>
		public static string getExtension(string filePath)
		{
			// Returns the extension including the dot, for example ".txt" for "a.txt", and an
			// empty string when there is no extension.
			return System.IO.Path.GetExtension(filePath);
		}

		[Obsolete("Die Funktion steht in zukünftigen Versionen eventuell nicht mehr zur Verfügung und sollte nicht mehr verwendet werden, da diese durch die synchrone Funktion {@link getFileNameWithoutExtension} ersetzt wurde.")]		public static async Task<string> GetFileNameWithoutExtension(string filePath) =>	getFileNameWithoutExtension(filePath);


		/// <summary>
		/// Diese Funktion gibt den Dateinamen ohne Pfad und ohne Dateiendung zurück.
		/// </summary>
		/// <param name="filePath">Der Pfad zur Datei, aus der der Dateiname ermittelt werden soll.</param>
		/// <returns>Die Funktion gibt den Dateinamen ohne Pfad und ohne Dateiendung als String zurück.</returns>
		public static string getFileNameWithoutExtension(string filePath)
		{
			return System.IO.Path.GetFileNameWithoutExtension(filePath);
		}

		[Obsolete("Die Funktion steht in zukünftigen Versionen eventuell nicht mehr zur Verfügung und sollte nicht mehr verwendet werden, da diese durch die synchrone Funktion {@link getFileName} ersetzt wurde.")]		public static async Task<string> GetFileName(string filePath) => getFileName(filePath);


		/// <summary>
		/// Diese Funktion gibt den Dateinamen inkl. Dateiendung zurück.
		/// </summary>
		/// <param name="filePath">Der Pfad zur Datei, aus welcher der Dateiname inkl. Dateiendung ermittelt werden soll.</param>
		public static string getFileName(string filePath)
		{
			return System.IO.Path.GetFileName(filePath);
		}

		[Obsolete("Die Funktion steht in zukünftigen Versionen eventuell nicht mehr zur Verfügung und sollte nicht mehr verwendet werden, da diese durch die synchrone Funktion {@link getTempPath} ersetzt wurde.")]		public static async Task<string> GetTempPath() => getTempPath();

		/// <summary>
		/// Diese Funktion gibt den Systempfad zum aktuellen Benutzer-Temporär-Verzeichnis  als Ergebnis zurück.
		/// </summary>
		public static string getTempPath()
		{
			return System.IO.Path.GetTempPath();
		}

		[Obsolete("Die Funktion steht in zukünftigen Versionen eventuell nicht mehr zur Verfügung und sollte nicht mehr verwendet werden, da diese durch die synchrone Funktion {@link getTempFileName} ersetzt wurde.")]		public static async Task<string> GetTempFileName() => getTempFileName();

		/// <summary>
		/// Die Funktion generiert einen eindeutigen Zufalls Dateinamen für temporär zu verwendende Dateien.
		/// </summary>
		public static string getTempFileName()
		{
			// GetTempFileName creates an empty file with this name, so the caller is responsible
			// for deleting it.
			return System.IO.Path.GetTempFileName();
		}

		public static string replaceInvalidPathChars(string path, string replaceValue = null)
		{
			if (string.IsNullOrEmpty(path))
			{
				// Null and empty input both return null rather than an empty string.
				return null;
			}

			char[] invalidPathChars = System.IO.Path.GetInvalidPathChars();
			// Splitting at each invalid character and joining with replaceValue replaces every
			// such character. A null replaceValue joins with nothing, so "a|b" with "_" becomes
			// "a_b" and without it becomes "ab".
			return string.Join(replaceValue, path.Split(invalidPathChars));
		}

		public static string replaceInvalidFileNameChars(string fileName, string replaceValue = null)
		{
			if (string.IsNullOrEmpty(fileName))
			{
				return null;
			}

			char[] invalidFileNameChars = System.IO.Path.GetInvalidFileNameChars();
			// File names forbid more characters than paths, including the directory separators, so
			// passing a full path here also replaces its separators.
			return string.Join(replaceValue, fileName.Split(invalidFileNameChars));
		}

		public static string getFullPath(string path)
		{
			return System.IO.Path.GetFullPath(path);
		}

		public static string getFullPath(string path, string basePath)
		{
			// A relative path is resolved against basePath instead of the current directory, and
			// basePath must be absolute.
			return System.IO.Path.GetFullPath(path, basePath);
		}
	}
}
