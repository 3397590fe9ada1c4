using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Calvalor.Scripting.SDKCore;
using Calvalor.Scripting.SDKCore.Enums;
using Calvalor.Scripting.SDKCore.Extensions;
using Calvalor.Scripting.SDK.FileSystem.Helper;
using calvalor.SDK.FileSystem.Classes;
using calvalor.SDK.FileSystem.Helper;
using Microsoft.ClearScript;
using Microsoft.ClearScript.JavaScript;


namespace calvalor.SDK.FileSystem
{
	[SDKClass("File")]
	public static class CosmoFile
	{
		/// <summary>
		/// Each obsolete PascalCase wrapper only forwards to its camelCase replacement, so
		/// behaviour changes belong in the replacement alone.
		/// </summary>
		[Obsolete("Die Funktion steht in zukünftigen Versionen eventuell nicht mehr zur Verfügung und sollte nicht mehr verwendet werden, da diese durch die Funktion {@link copyAsync} ersetzt wurde.")]		public static async Task Copy(string sourceFilePath, string destFilePath, bool overwrite) => await copyAsync(sourceFilePath, destFilePath, overwrite);

		/// <summary>
		/// Die Funktion kopiert eine Datei an einen anderen Speicherort.
		/// </summary>
		/// <param name="sourceFilePath">Der Pfad zur Datei, die kopiert werden soll.</param>
		/// <param name="destFilePath">Der Zielpfad, auf den die Datei kopiert werden soll.</param>
		/// <param name="overwrite">Bei Wert <i>true</i> wird eine zielseitg bereits vorhandene Datei überschrieben.</param>
		public static async Task copyAsync(string sourceFilePath, string destFilePath, bool overwrite)
		{
			// The method has no await, so the copy runs synchronously on the caller's thread and
			// the returned task is already completed.
			File.Copy(sourceFilePath, destFilePath, overwrite);
		}

		[Obsolete("Die Funktion steht in zukünftigen Versionen eventuell nicht mehr zur Verfügung und sollte nicht mehr verwendet werden, da diese durch die Funktion {@link moveAsync} ersetzt wurde.")]		public static async Task Move(string sourceFilePath, string destFilePath) => await moveAsync(sourceFilePath, destFilePath);

		/// <summary>
		/// Diese Funktion verschiebt die angegebene Datei an einen neuen Speicherort.
		/// </summary>
		/// <param name="sourceFilePath">Der Pfad zur Datei, die verschoben werden soll.</param>
		/// <param name="destFilePath">Der Zielpfad, auf den die Datei verschoben werden soll.</param>
		public static async Task moveAsync(string sourceFilePath, string destFilePath)
		{
			// File.Move never overwrites here; an existing destination file makes it throw.
			File.Move(sourceFilePath, destFilePath);
		}

		[Obsolete("Die Funktion steht in zukünftigen Versionen eventuell nicht mehr zur Verfügung und sollte nicht mehr verwendet werden, da diese durch die Funktion {@link deleteAsync} ersetzt wurde.")]		public static async Task Delete(string filePath) => await deleteAsync(filePath);

		/// <summary>
		/// Mit Hilfe dieser Funktion wird eine Datei gelöscht.
		/// </summary>
		/// <param name="filePath">Der Pfad zu Datei die gelöscht werden soll.</param>
		public static async Task deleteAsync(string filePath)
		{
			// File.Delete does not throw when the file is missing, so deleting twice is harmless.
			File.Delete(filePath);
		}

		[Obsolete("Die Funktion steht in zukünftigen Versionen eventuell nicht mehr zur Verfügung und sollte nicht mehr verwendet werden, da diese durch die Funktion {@link existsAsync} ersetzt wurde.")]		public static async Task<bool> Exists(string filePath) => await existsAsync(filePath);

		/// <summary>
		/// Diese Funktion prüft, ob die angegebene Datei existiert. Der Wert <i>true</i> wird zurückgegben, wenn die Datei vorhanden ist,
		/// ansonsten wird der Wert <i>false</i> zurückgegeben.
		/// </summary>
		/// <param name="filePath">Der Pfad zur Datei, deren Vorhandensein geprüft werden soll.</param>
		public static async Task<bool> existsAsync(string filePath)
		{
			// Exists returns false instead of throwing for null, empty or inaccessible paths.
			return File.Exists(filePath);
		}

		[Obsolete("Die Funktion steht in zukünftigen Versionen eventuell nicht mehr zur Verfügung und sollte nicht mehr verwendet werden, da diese durch die Funktion {@link readAllBytesAsync} ersetzt wurde.")]		public static async Task<ITypedArray<byte>> ReadAllBytes(string filePath) => await readAllBytesAsync(filePath);

		/// <summary>
		/// Mit Hilfe dieser Funktion werden alle Bytes einer Datei gelesen und als Byte-Array zurückgeliefert.
		/// </summary>
		/// <param name="filePath">Der Pfad zur Datei, deren Inhalt gelesen werden soll.</param>
		public static async Task<ITypedArray<byte>> readAllBytesAsync(string filePath)
		{
			try
			{
				Serilog.Log.Verbose("Begin ReadAllBytes...");

				using FileStream stream = File.OpenRead(filePath);

				// The stream is read in 4096-byte chunks into a script-side typed array; the using
				// declaration disposes the stream after the await completes.
				return await stream.ToTypedArrayAsync(4096);
			}
			catch (Exception ex)
			{
				// ThrowAsScriptEngineException rethrows into the script engine, so the null return
				// is only there to satisfy the compiler.
				ex.ThrowAsScriptEngineException();
				return null;
			}
			finally
			{
				// The finally block logs completion on both success and failure, so every "Begin"
				// entry gets a matching "Finished" entry.
				Serilog.Log.Verbose("Finished ReadAllBytes");
			}
		}

		[Obsolete("Die Funktion steht in zukünftigen Versionen eventuell nicht mehr zur Verfügung und sollte nicht mehr verwendet werden, da diese durch die Funktion {@link readAllTextAsync} ersetzt wurde.")]		public static async Task<string> ReadAllText(string filePath) => await readAllTextAsync(filePath);


		/// <summary>
		/// Mit Hilfe dieser Funktion kann eine Textdatei, unter Verwendung des UTF-8 Zeichensatzes, gelesen werden. Das Ergebnis (der Dateiinhalt) wird nach dem Lesen als String
		/// zurückgeliefert.
		/// </summary>
		/// <param name="filePath">Der Pfad zur Datei, deren Inhalt gelesen werden soll.</param>
		public static async Task<string> readAllTextAsync(string filePath)
		{
			// Without an explicit encoding, ReadAllTextAsync detects a byte order mark and falls
			// back to UTF-8.
			return await File.ReadAllTextAsync(filePath);
		}

		[Obsolete("Die Funktion steht in zukünftigen Versionen eventuell nicht mehr zur Verfügung und sollte nicht mehr verwendet werden, da diese durch die Funktion {@link readAllLinesAsync} ersetzt wurde.")]		[SDKReturnType(typeof(Task<string[]>), IsJsType = true)]	public static async Task<object> ReadAllLines(string filePath) => await readAllLinesAsync(filePath);


		/// <summary>
		/// Mit Hilfe dieser Funktion können alle Zeilen einer Textdatei, unter Verwendung des UTF-8 Zeichensatzes, gelesen werden. Als Ergebnis (Rückgabe) wird ein Array aus Strings geliefert,
		/// wobei jeder String dabei einer Zeile aus der Datei entspricht.
		/// </summary>
		/// <param name="filePath">Der Pfad zur Datei, deren Inhalt gelesen werden soll.</param>
		[SDKReturnType(typeof(Task<string[]>), IsJsType = true)]	public static async Task<object> readAllLinesAsync(string filePath)
		{
			// The engine is captured before the await, because ScriptEngine.Current is bound to
			// the calling script thread and may differ after resuming.
			var engine = ScriptEngine.Current;
			// A plain .NET string array would reach the script as a host object; converting it
			// gives scripts a native JavaScript array.
			return (await File.ReadAllLinesAsync(filePath)).ConvertToJsArray(engine);
		}

		[Obsolete("Die Funktion steht in zukünftigen Versionen eventuell nicht mehr zur Verfügung und sollte nicht mehr verwendet werden, da diese durch die Funktion {@link writeAllTextAsync} ersetzt wurde.")]		public static async Task WriteAllText(string filePath, string contents) => await writeAllTextAsync(filePath, contents);


		/// <summary>
		/// Mit Hilfe dieser Funktion wird eine Textdatei, unter Verwendung des UTF-8 Zeichensatzes, mit dem Inhalt überschrieben, der als Parameter <i>contents</i> bereitgestellt wird.
		/// </summary>
		/// <param name="filePath">Der Pfad zur Datei, deren Inhalt geschrieben werden soll.</param>
		/// <param name="contents">Der Dateiinhalt, der geschrieben werden soll.</param>
		public static async Task writeAllTextAsync(string filePath, string contents)
		{
			// The default encoding is passed as a name, so it goes through the same
			// Encoding.GetEncoding lookup as caller-supplied encodings.
			await writeAllTextAsync(filePath, contents, "utf-8");
		}

		[Obsolete("Die Funktion steht in zukünftigen Versionen eventuell nicht mehr zur Verfügung und sollte nicht mehr verwendet werden, da diese durch die Funktion {@link writeAllTextAsync} ersetzt wurde.")]		public static async Task WriteAllText(string filePath, string contents, string encoding) => await writeAllTextAsync(filePath, contents, encoding);


		/// <summary>
		/// Mit Hilfe dieser Funktion wird eine Textdatei mit dem Inhalt überschrieben, der als Parameter <i>contents</i> bereitgestellt wird. Hierbei wird die Kodierung verwendet,
		/// die über den Parameter <i>encoding</i> angegeben wird. Als Kodierung kann z. B. <b>utf-8</b> oder <b>windows-1252</b> angegeben werden.
		/// </summary>
		/// <param name="filePath">Der Pfad zur Datei, deren Inhalt geschrieben werden soll.</param>
		/// <param name="contents">Der Dateiinhalt, der geschrieben werden soll.</param>
		/// <param name="encoding">Die Kodierung, die beim Schreiben der Datei verwendet werden soll. Als Kodierung kann z. B. <b>utf-8</b> oder <b>windows-1252</b> angegeben werden.</param>
		public static async Task writeAllTextAsync(string filePath, string contents, string encoding)
		{
			try
			{
				// The full contents are logged at Debug level, so large or sensitive texts end up
				// in the log when that level is enabled.
				Serilog.Log.Debug("{Function}({FilePath}, {Contents}, {Encoding})...", nameof(writeAllTextAsync), filePath, contents, encoding);

				// Encoding.GetEncoding throws for unknown names, and the catch block hands that
				// error back to the script. Names such as windows-1252 need the code-pages
				// provider to be registered at runtime.
				await File.WriteAllTextAsync(filePath, contents, Encoding.GetEncoding(encoding));

				Serilog.Log.Debug("{Function} finished", nameof(writeAllTextAsync));
			}
			catch (Exception ex)
			{
				Serilog.Log.Error(ex, "{Function} failed", nameof(writeAllTextAsync));
				// Unlike readAllBytesAsync, this catch logs the exception before rethrowing it
				// into the script engine.
				ex.ThrowAsScriptEngineException();
			}
		}

		[Obsolete("Die Funktion steht in zukünftigen Versionen eventuell nicht mehr zur Verfügung und sollte nicht mehr verwendet werden, da diese durch die Funktion {@link writeAllLinesAsync} ersetzt wurde.")]		public static async Task WriteAllLines(string filePath, [SDKParam(typeof(string[]))] IList contents) => await writeAllLinesAsync(filePath, contents);

		/// <summary>
		/// Mit Hilfe dieser Funktion wird eine Textdatei mit dem Inhalt überschrieben, der als Parameter <i>contents</i> bereitgestellt wird. Hierbei wird die Kodierung <b>utf-8</b> vewendet.
		/// </summary>
		/// <param name="filePath">Der Pfad zur Datei, deren Inhalt geschrieben werden soll.</param>
		/// <param name="contents">Der Dateiinhalt, der geschrieben werden soll.</param>
		public static async Task writeAllLinesAsync(string filePath, [SDKParam(typeof(string[]))] IList contents)
		{
			// The script list is converted to a string array here and converted again in the
			// overload; that second conversion operates on the array.
			await writeAllLinesAsync(filePath, contents.ToArray<string>(), "utf-8");
		}

		[Obsolete("Die Funktion steht in zukünftigen Versionen eventuell nicht mehr zur Verfügung und sollte nicht mehr verwendet werden, da diese durch die Funktion {@link writeAllLinesAsync} ersetzt wurde.")]		public static async Task WriteAllLines(string filePath, [SDKParam(typeof(string[]))] IList contents, string encoding) => await writeAllLinesAsync(filePath, contents, encoding);

		/// <summary>
		/// Mit Hilfe dieser Funktion wird eine Textdatei mit dem Inhalt überschrieben, der als Parameter <i>contents</i> bereitgestellt wird. Hierbei wird die Kodierung verwendet,
		/// die über den Parameter <i>encoding</i> angegeben wird. Als Kodierung kann z. B. <b>utf-8</b> oder <b>windows-1252</b> angegeben werden.
		/// </summary>
		/// <param name="filePath">Der Pfad zur Datei, deren Inhalt geschrieben werden soll.</param>
		/// <param name="contents">Der Dateiinhalt, der geschrieben werden soll.</param>
		/// <param name="encoding">Die Kodierung, die beim Schreiben der Datei verwendet werden soll. Als Kodierung kann z. B. <b>utf-8</b> oder <b>windows-1252</b> angegeben werden.</param>
		public static async Task writeAllLinesAsync(string filePath,
			[SDKParam(typeof(string[]))] IList contents, string encoding)
		{
			// WriteAllLinesAsync writes a newline after every element, including the last one; an
			// empty list produces an empty file.
			await File.WriteAllLinesAsync(filePath, contents.ToArray<string>(), Encoding.GetEncoding(encoding));
		}


		[Obsolete("Die Funktion steht in zukünftigen Versionen eventuell nicht mehr zur Verfügung und sollte nicht mehr verwendet werden, da diese durch die Funktion {@link writeAllBytesAsync} ersetzt wurde.")]		public static async Task WriteAllBytes(string filePath, ITypedArray<byte> bytes) => await writeAllBytesAsync(filePath, bytes);

		/// <summary>
		/// Mit Hilfe dieser Funktion werden binäre Daten (als Parameter <b>bytes</b> bereitgestellt) in eine Datei geschrieben. Der bisherige Inhalt der Datei wird dabei überschrieben.
		/// </summary>
		/// <param name="filePath">Der Pfad zur Datei, deren Inhalt überschrieben werden soll.</param>
		/// <param name="bytes">Das Byte-Array, dessen Inhalt in die Datei geschrieben werden soll.</param>
		public static async Task writeAllBytesAsync(string filePath, ITypedArray<byte> bytes)
		{
			// The typed array is copied into a managed byte array before writing, so memory use is
			// twice the data size for the duration of the call.
			await File.WriteAllBytesAsync(filePath, bytes.ToArray());
		}

		[Obsolete("Die Funktion steht in zukünftigen Versionen eventuell nicht mehr zur Verfügung und sollte nicht mehr verwendet werden, da diese durch die Funktion {@link appendAllTextAsync} ersetzt wurde.")]		public static async Task AppendAllText(string filePath, string contents) => await appendAllTextAsync(filePath, contents);


		/// <summary>
		/// Mit Hilfe dieser Funktion wird eine Textdatei, unter Verwendung des UTF-8 Zeichensatzes, mit dem Inhalt ergänzt, der als Parameter <i>contents</i> bereitgestellt wird.
		/// </summary>
		/// <param name="filePath">Der Pfad zur Datei, deren Inhalt ergänzt werden soll.</param>
		/// <param name="contents">Der Dateiinhalt, der zur Datei hinzugefügt werden soll.</param>
		public static async Task appendAllTextAsync(string filePath, string contents)
		{
			await appendAllTextAsync(filePath, contents, "utf-8");
		}

		[Obsolete("Die Funktion steht in zukünftigen Versionen eventuell nicht mehr zur Verfügung und sollte nicht mehr verwendet werden, da diese durch die Funktion {@link appendAllTextAsync} ersetzt wurde.")]		public static async Task AppendAllText(string filePath, string contents, string encoding) => await appendAllTextAsync(filePath, contents, encoding);


		/// <summary>
		/// Mit Hilfe dieser Funktion wird eine Textdatei mit dem Inhalt ergänzt, der als Parameter <i>contents</i> bereitgestellt wird. Hierbei wird die Kodierung verwendet,
		/// die über den Parameter <i>encoding</i> angegeben wird. Als Kodierung kann z. B. <b>utf-8</b> oder <b>windows-1252</b> angegeben werden.
		/// </summary>
		/// <param name="filePath">Der Pfad zur Datei, deren Inhalt ergänzt werden soll.</param>
		/// <param name="contents">Der Dateiinhalt, der zur Datei hinzugefügt werden soll.</param>
		/// <param name="encoding">Die Kodierung, die beim Schreiben der Datei verwendet werden soll. Als Kodierung kann z. B. <b>utf-8</b> oder <b>windows-1252</b> angegeben werden.</param>
		public static async Task appendAllTextAsync(string filePath, string contents, string encoding)
		{
			// AppendAllTextAsync creates the file if it does not exist.
			await File.AppendAllTextAsync(filePath, contents, Encoding.GetEncoding(encoding));
		}
		
		[Obsolete("Die Funktion steht in zukünftigen Versionen eventuell nicht mehr zur Verfügung und sollte nicht mehr verwendet werden, da diese durch die Funktion {@link appendAllLinesAsync} ersetzt wurde.")]		public static async Task AppendAllLines(string filePath, [SDKParam(typeof(string[]))] IList contents) => await appendAllLinesAsync(filePath, contents);


		/// <summary>
		/// Mit Hilfe dieser Funktion wird eine Textdatei, unter Verwendung des UTF-8 Zeichensatzes, mit dem Inhalt ergänzt, der als Parameter <i>contents</i> bereitgestellt wird. Hierbei wird die Kodierung <b>utf-8</b> vewendet.
		/// </summary>
		/// <param name="filePath">Der Pfad zur Datei, deren Inhalt ergänzt werden soll.</param>
		/// <param name="contents">Der Dateiinhalt, der geschrieben werden soll, und der zur Datei hinzugefügt werden soll.</param>
		public static async Task appendAllLinesAsync(string filePath, [SDKParam(typeof(string[]))] IList contents)
		{
			await appendAllLinesAsync(filePath, contents.ToArray<string>(), "utf-8");
		}


		[Obsolete("Die Funktion steht in zukünftigen Versionen eventuell nicht mehr zur Verfügung und sollte nicht mehr verwendet werden, da diese durch die Funktion {@link appendAllLinesAsync} ersetzt wurde.")]		public static async Task AppendAllLines(string filePath, [SDKParam(typeof(string[]))] IList contents, string encoding) => await appendAllLinesAsync(filePath, contents, encoding);

		/// <summary>
		/// Mit Hilfe dieser Funktion wird eine Textdatei mit dem Inhalt ergänzt, der als Parameter <i>contents</i> bereitgestellt wird. Hierbei wird die Kodierung verwendet,
		/// die über den Parameter <i>encoding</i> angegeben wird. Als Kodierung kann z. B. <b>utf-8</b> oder <b>windows-1252</b> angegeben werden.
		/// </summary>
		/// <param name="filePath">Der Pfad zur Datei, deren Inhalt ergänzt werden soll.</param>
		/// <param name="contents">Der Dateiinhalt, der zur Datei hinzugefügt werden soll.</param>
		/// <param name="encoding">Die Kodierung, die beim Schreiben der Datei verwendet werden soll. Als Kodierung kann z. B. <b>utf-8</b> oder <b>windows-1252</b> angegeben werden.</param>
		public static async Task appendAllLinesAsync(string filePath,
			[SDKParam(typeof(string[]))] IList contents, string encoding)
		{
			// Every appended line, including the last, ends with a newline, so repeated calls do
			// not merge lines.
			await File.AppendAllLinesAsync(filePath, contents.ToArray<string>(), Encoding.GetEncoding(encoding));
		}


		[Obsolete("Die Funktion steht in zukünftigen Versionen eventuell nicht mehr zur Verfügung und sollte nicht mehr verwendet werden, da diese durch die Funktion {@link appendAllBytesAsync} ersetzt wurde.")]		public static async Task AppendAllBytes(string filePath, ITypedArray<byte> bytes) => await appendAllBytesAsync(filePath, bytes);


		/// <summary>
		/// Mit Hilfe dieser Funktion werden binäre Daten (als Parameter <b>bytes</b> bereitgestellt) in eine Datei hinzugefügt. Der bisherige Inhalt der Datei wird dabei erhalten.
		/// </summary>
		/// <param name="filePath">Der Pfad zur Datei, deren Inhalt ergänzt werden soll.</param>
		/// <param name="bytes">Das Byte-Array, dessen Inhalt zur Datei hinzugefügt werden soll.</param>
		public static async Task appendAllBytesAsync(string filePath, ITypedArray<byte> bytes)
		{
			// FileMode.Append creates a missing file and positions the stream at the end.
			using var stream = new FileStream(filePath, FileMode.Append, FileAccess.Write);
			// The copy is synchronous; the returned task only completes after all bytes are
			// written and the stream has been disposed.
			bytes.CopyToStream(stream);
		}

		[Obsolete("Die Funktion steht in zukünftigen Versionen eventuell nicht mehr zur Verfügung und sollte nicht mehr verwendet werden, da diese durch die Funktion {@link getFileInfoAsync} ersetzt wurde.")]		public static async Task<CosmoFileInfo> GetFileInfo(string filePath) => await getFileInfoAsync(filePath);

		/// <summary>
		/// Mit Hilfe dieser Funktion kann eine Instanz der Klasse CosmoFileInfo ermittelt werden.
		/// </summary>
		/// <param name="filePath">Der Pfad zur Datei, deren Dateiinformationen nötig sind.</param>
		/// <returns>Die Funktion <i>getFileInfoAsync</i> gibt eine Instanz von CosmoFileInfo als Ergebnis (Rückgabewert) zurück.</returns>
		public static async Task<CosmoFileInfo> getFileInfoAsync(string filePath)
		{
			// Both the async and the sync variant return a new object and perform no existence
			// check of their own.
			return new CosmoFileInfo(filePath);
		}

		/// <summary>
		/// Mit Hilfe dieser Funktion kann eine Instanz der Klasse CosmoFileInfo ermittelt werden.
		/// </summary>
		/// <param name="filePath">Der Pfad zur Datei, deren Dateiinformationen nötig sind.</param>
		/// <returns>Die Funktion <i>getFileInfo</i> gibt eine Instanz von CosmoFileInfo als Ergebnis (Rückgabewert) zurück.</returns>
		public static CosmoFileInfo getFileInfo(string filePath)
		{
			return new CosmoFileInfo(filePath);
		}


		[Obsolete("Die Funktion steht in zukünftigen Versionen eventuell nicht mehr zur Verfügung und sollte nicht mehr verwendet werden, da diese durch die Funktion {@link openAsync} ersetzt wurde.")]		public static async Task Open(string filePath) => await openAsync(filePath);

		/// <summary>
		/// Die Funktion öffnet die Datei, die über den Pfad (<i>filePath</i>) angegeben wird. Als Standardverhalten wird dabei die Datei mit demjenigen Programm geöffnet, 
		/// das für die Datei auf dem Betriebssystem registrtiert ist.
		/// </summary>
		/// <param name="filePath">Der Pfad zur Datei, die zur Anzeige gebracht werden soll.</param>
		public static async Task openAsync(string filePath)
		{
			// Null, empty and whitespace-only paths are all reported as ArgumentNullException.
			if (string.IsNullOrWhiteSpace(filePath))
			{
				throw new ArgumentNullException(nameof(filePath), "Es wurde kein Wert für den Parameter 'filePath' bereitgestellt");
			}

			// Surrounding quotes, for example from a path pasted from Explorer, are removed. Trim
			// removes every leading and trailing quote, not just one pair.
			if (filePath.StartsWith('\"') || filePath.EndsWith('\"'))
			{
				filePath = filePath.Trim('\"');
			}

			if (!File.Exists(filePath))
			{
				throw new FileNotFoundException($"Die Datei '{filePath}' wurde nicht gefunden.");
			}

			// The path is quoted again so that explorer receives paths containing spaces as a
			// single argument. Explorer then opens the file with its registered program.
			ProcessStartInfo startInfo = new ProcessStartInfo("explorer", "\"" + filePath + "\"");
			using Process fileProcess = Process.Start(startInfo);
			// This waits only for the explorer process, which can exit before or independently of
			// the opened program.
			await fileProcess.WaitForExitAsync();
		}

		[Obsolete("Die Funktion steht in zukünftigen Versionen eventuell nicht mehr zur Verfügung und sollte nicht mehr verwendet werden, da diese durch die Funktion {@link setReadOnlyStateAsync} ersetzt wurde.")]		public static void setReadOnlyState(string filePath, bool readOnly) => setReadOnlyStateAsync(filePath, readOnly).GetAwaiter().GetResult();

		/// <summary>
		/// Die Funktion ändert das ReadOnly-Flag einer existierenden Datei oder setzt es zurück.
		/// </summary>
		/// <param name="filePath">Der Pfad zur Datei, deren ReadOnly-Flag geändert werden soll.</param>
		/// <param name="readOnly"><i>true</i> zum Setzen des readonly-Status, <i>false</i> zum Zurücksetzen.</param>
		public static async Task setReadOnlyStateAsync(string filePath, bool readOnly)
		{
			if (string.IsNullOrWhiteSpace(filePath))
			{
				throw new ArgumentNullException(nameof(filePath), "Es wurde kein Wert für den Parameter 'filePath' bereitgestellt");
			}

			if (filePath.StartsWith('\"') || filePath.EndsWith('\"'))
			{
				filePath = filePath.Trim('\"');
			}

			FileInfo fileInfo = new FileInfo(filePath);

			if (!fileInfo.Exists)
			{
				throw new FileNotFoundException($"Die Datei '{filePath}' wurde nicht gefunden.");
			}

			// The attribute is only written when it actually changes, which avoids an unnecessary
			// file-system write.
			if (fileInfo.IsReadOnly != readOnly)
			{
				fileInfo.IsReadOnly = readOnly;
			}
		}

		[Obsolete("Die Funktion steht in zukünftigen Versionen eventuell nicht mehr zur Verfügung und sollte nicht mehr verwendet werden, da diese durch die Funktion {@link compareAsync} ersetzt wurde.")]		public static bool compare(string firstFile, string secondFile) => compareAsync(firstFile, secondFile).GetAwaiter().GetResult();

		/// <summary>
		/// Die Funktion vergleicht 2 Dateien, Byte für Byte auf Identität, und gibt abhängig von diesem Zustand wahlweise true oder false zurück (je nach Vergleichsergebnis).
		/// </summary>
		/// <param name="firstFile">Der Pfad zur ersten Datei, die in die Prüfung integriert werden soll.</param>
		/// <param name="secondFile">Der Pfad zur zweiten Datei, die in die Prüfung integriert werden soll.</param>
		/// <returns>Die Funktion gibt <i>true</i> zurück, wenn die Dateien identisch sind, sonst false.</returns>
		public static async Task<bool> compareAsync(string firstFile, string secondFile)
		{
			if (string.IsNullOrWhiteSpace(firstFile))
			{
				throw new ArgumentNullException(nameof(firstFile), "Es wurde kein Wert für den Parameter 'firstFile' bereitgestellt");
			}

			if (string.IsNullOrWhiteSpace(secondFile))
			{
				throw new ArgumentNullException(nameof(secondFile), "Es wurde kein Wert für den Parameter 'secondFile' bereitgestellt");
			}

			if (firstFile.StartsWith('\"') || firstFile.EndsWith('\"'))
			{
				firstFile = firstFile.Trim('\"');
			}

			if (secondFile.StartsWith('\"') || secondFile.EndsWith('\"'))
			{
				secondFile = secondFile.Trim('\"');
			}

			FileInfo fileInfo1 = new FileInfo(firstFile);

			FileInfo fileInfo2 = new FileInfo(secondFile);

			if (!fileInfo1.Exists)
			{
				throw new FileNotFoundException($"Die Datei '{firstFile}' wurde nicht gefunden.");
			}

			if (!fileInfo2.Exists)
			{
				throw new FileNotFoundException($"Die Datei '{secondFile}' wurde nicht gefunden.");
			}

			// Checking the length is cheap and avoids opening the streams when the sizes differ.
			if (fileInfo1.Length != fileInfo2.Length)
			{
				return false;
			}

			// Files with identical content but different attributes, for example read-only, are
			// treated as unequal.
			if (fileInfo1.Attributes != fileInfo2.Attributes)
			{
				return false;
			}

			// Zone.Identifier is the NTFS stream recording a download origin; if only one file has
			// it, the files are treated as unequal even when their bytes match.
			var alternativeDataStreamName = "Zone.Identifier";

			var firstFileHasAlternateDataStream = firstFile.HasAlternativeDataStream(alternativeDataStreamName);
			var secondFileHasAlternateDataStream = secondFile.HasAlternativeDataStream(alternativeDataStreamName);

			if (firstFileHasAlternateDataStream != secondFileHasAlternateDataStream)
			{
				return false;
			}

			// Blocks of 8 bytes match the width of ToUInt64, so each block is compared as a single
			// 64-bit value.
			int chunkSize = 8;
			int bytesRead1;
			int bytesRead2;

			// Byteweiser Vergleich
			using FileStream fs1 = new FileStream(firstFile, FileMode.Open, FileAccess.Read, FileShare.Read);
			using FileStream fs2 = new FileStream(secondFile, FileMode.Open, FileAccess.Read, FileShare.Read);

			// Vergleich, ob beide Dateien dieselbe Größe haben
			if (fs1.Length != fs2.Length)
			{
				// This second length check catches a file that changed size after the FileInfo
				// values were read.
				return false;
			}

			// Vergleich, ob beide Dateiinhalte gleich sind. Größe muss hierbei gleich sein!
			var buffer1 = new byte[chunkSize];
			// With equal lengths, both streams return the same count per read. A shorter final
			// block leaves bytes from the previous block in both buffers, and those equal
			// leftovers do not affect the result.
			var buffer2 = new byte[chunkSize];

			// The short-circuit && skips the second read once the first stream is exhausted. Two
			// empty files therefore never enter the loop and compare as equal.
			while ((bytesRead1 = fs1.Read(buffer1, 0, buffer1.Length)) > 0 &&
			       (bytesRead2 = fs2.Read(buffer2, 0, buffer2.Length)) > 0)
			{
				if (bytesRead1 != bytesRead2)
				{
					return false;
				}

				// Vergleich auf pro 8 Byte-Blöcken
				if (BitConverter.ToUInt64(buffer1) != BitConverter.ToUInt64(buffer2))
				{
					return false;
				}
			}

			return true;
		}


		/// <summary>
		/// This applies the same quote trimming and existence check as openAsync, then delegates
		/// the lock test.
		/// </summary>
		public static async Task<bool> isLockedAsync(string filePath)
		{
			if (string.IsNullOrWhiteSpace(filePath))
			{
				throw new ArgumentNullException(nameof(filePath), "Es wurde kein Wert für den Parameter 'filePath' bereitgestellt");
			}

			if (filePath.StartsWith('\"') || filePath.EndsWith('\"'))
			{
				filePath = filePath.Trim('\"');
			}

			if (!File.Exists(filePath))
			{
				throw new FileNotFoundException($"Die Datei '{filePath}' wurde nicht gefunden.");
			}

			return filePath.IsFileLocked();
		}

		/// <summary>
		/// Validation is identical to isLockedAsync; GetFileLockInfo provides the details as
		/// FileLockInfo.
		/// </summary>
		public static async Task<FileLockInfo> getLockInfoAsync(string filePath)
		{
			if (string.IsNullOrWhiteSpace(filePath))
			{
				throw new ArgumentNullException(nameof(filePath), "Es wurde kein Wert für den Parameter 'filePath' bereitgestellt");
			}

			if (filePath.StartsWith('\"') || filePath.EndsWith('\"'))
			{
				filePath = filePath.Trim('\"');
			}

			if (!File.Exists(filePath))
			{
				throw new FileNotFoundException($"Die Datei '{filePath}' wurde nicht gefunden.");
			}

			return filePath.GetFileLockInfo();
		}
	}
}
