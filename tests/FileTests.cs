/*
 * Drives the script File object through copy, move, delete, text and byte I/O, file info,
 * read-only state, comparison and lock detection. Each test seeds files with System.IO, runs a
 * script through ScriptRun, and asserts both the printed output and the state left on disk.
 * Scripts that expect a failure catch it and print a marker or the message, so a missing exception
 * shows up as missing output.
 */
namespace calvalor.SDK.FileSystem.Tests;

public class FileTests : IDisposable {
  private readonly ScriptRun run = new();

  public void Dispose() => run.Dispose();

  [Fact]
  public void CopyMoveDeleteAndExists() {
    File.WriteAllText(run.Path("a.txt"), "a");
    File.WriteAllText(run.Path("b.txt"), "b");
    // After the first copy c.txt exists, so copying onto it without overwrite throws. With
    // overwrite it takes b's content, and the move carries that to d.txt, which is why d.txt reads
    // 'b'.
    var output = run.Run("""
      await File.copyAsync(dir + '/a.txt', dir + '/c.txt', false);
      try { await File.copyAsync(dir + '/b.txt', dir + '/c.txt', false); } catch (e) { Console.WriteLine('no overwrite'); }
      await File.copyAsync(dir + '/b.txt', dir + '/c.txt', true);
      await File.moveAsync(dir + '/c.txt', dir + '/d.txt');
      await File.deleteAsync(dir + '/a.txt');
      Console.WriteLine([await File.existsAsync(dir + '/a.txt'), await File.existsAsync(dir + '/c.txt'), await File.Exists(dir + '/d.txt')].join(' '));
      """);
    Assert.Equal("no overwrite\nfalse false true\n", output);
    Assert.Equal("b", File.ReadAllText(run.Path("d.txt")));
  }

  [Fact]
  public void TextInNamedEncodingsAppendedAndRead() {
    // The error for an unknown encoding must name it; includes returns a boolean that WriteLine
    // prints as 'True'.
    var output = run.Run("""
      await File.writeAllTextAsync(dir + '/utf8.txt', 'ä');
      await File.writeAllTextAsync(dir + '/ansi.txt', 'ä', 'windows-1252');
      await File.appendAllTextAsync(dir + '/utf8.txt', 'b');
      Console.WriteLine(await File.readAllTextAsync(dir + '/utf8.txt'));
      try { await File.writeAllTextAsync(dir + '/x.txt', 'ä', 'no-such-encoding'); } catch (e) { Console.WriteLine(e.message.includes('no-such-encoding')); }
      """);
    Assert.Equal("äb\nTrue\n", output);
    // windows-1252 stores ä as one byte. The default UTF-8 write puts a byte order mark first,
    // then ä as two bytes, then the appended b, so appending keeps the encoding and adds no second
    // mark.
    Assert.Equal([0xE4], File.ReadAllBytes(run.Path("ansi.txt")));
    Assert.Equal([0xEF, 0xBB, 0xBF, 0xC3, 0xA4, (byte)'b'], File.ReadAllBytes(run.Path("utf8.txt")));
  }

  [Fact]
  public void LinesWrittenAppendedAndReadAsJsArray() {
    // readAllLinesAsync must return a real JS array, and the appended 'drei' becomes its own third
    // line.
    var output = run.Run("""
      await File.writeAllLinesAsync(dir + '/lines.txt', ['eins', 'zwei']);
      await File.appendAllLinesAsync(dir + '/lines.txt', ['drei']);
      const lines = await File.readAllLinesAsync(dir + '/lines.txt');
      Console.WriteLine(Array.isArray(lines) + ' ' + lines.join('|'));
      """);
    Assert.Equal("true eins|zwei|drei\n", output);
  }

  [Fact]
  public void BytesWrittenAppendedAndReadAsUint8Array() {
    // 255 survives the round trip, so bytes are not treated as signed. Reading a missing file must
    // reject with a message that names the file.
    var output = run.Run("""
      await File.writeAllBytesAsync(dir + '/data.bin', new Uint8Array([0, 1, 255]));
      await File.appendAllBytesAsync(dir + '/data.bin', new Uint8Array([7]));
      const bytes = await File.readAllBytesAsync(dir + '/data.bin');
      Console.WriteLine((bytes instanceof Uint8Array) + ' ' + bytes.join(','));
      try { await File.readAllBytesAsync(dir + '/missing.bin'); } catch (e) { Console.WriteLine(e.message.includes('missing.bin')); }
      """);
    Assert.Equal("true 0,1,255,7\nTrue\n", output);
  }

  [Fact]
  public void FileInfoSyncAndAsync() {
    // Five characters give a fileSize of 5. The double extension shows that extension takes only
    // the last part, while nameWithoutExtension keeps report.final.
    File.WriteAllText(run.Path("report.final.pdf"), "12345");
    // The sync and async results are printed with the same join, so the expected output is one
    // line twice.
    var output = run.Run("""
      for (const info of [File.getFileInfo(dir + '/report.final.pdf'), await File.getFileInfoAsync(dir + '/report.final.pdf')])
        Console.WriteLine([info.fileSize, info.name, info.extension, info.nameWithoutExtension, info.fullName, info.directoryName,
          info.creationTime instanceof Date, info.lastWriteTime.getTime()].join(' '));
      """);
    // getTime() counts milliseconds since the Unix epoch, so the host's UTC write time is
    // converted the same way for comparison.
    var lastWrite = new DateTimeOffset(File.GetLastWriteTimeUtc(run.Path("report.final.pdf"))).ToUnixTimeMilliseconds();
    var line = $"5 report.final.pdf .pdf report.final {run.Path("report.final.pdf")} {run.Dir} true {lastWrite}\n";
    Assert.Equal(line + line, output);
  }

  [Fact]
  public void ReadOnlyStateSetAndCleared() {
    File.WriteAllText(run.Path("a.txt"), "a");
    var output = run.Run("""
      await File.setReadOnlyStateAsync(dir + '/a.txt', true);
      Console.WriteLine('set');
      """);
    Assert.Equal("set\n", output);
    Assert.True(File.GetAttributes(run.Path("a.txt")).HasFlag(FileAttributes.ReadOnly));
    // The path may arrive wrapped in double quotes and still clears the flag. A blank path and a
    // missing file each reject, and their exact messages are compared, including the parameter
    // name.
    output = run.Run("""
      await File.setReadOnlyStateAsync('"' + dir + '/a.txt"', false);
      for (const path of ['  ', dir + '/missing.txt'])
        try { await File.setReadOnlyStateAsync(path, true); } catch (e) { Console.WriteLine(e.message); }
      """);
    Assert.False(File.GetAttributes(run.Path("a.txt")).HasFlag(FileAttributes.ReadOnly));
    Assert.Equal($"""
      Es wurde kein Wert für den Parameter 'filePath' bereitgestellt (Parameter 'filePath')
      Die Datei '{run.Path("missing.txt")}' wurde nicht gefunden.

      """, output);
  }

  [Fact]
  public void CompareByContentLengthAndAttributes() {
    // a.txt, same.txt, readonly.txt and zone.txt hold identical text; other.txt differs in its
    // last byte and longer.txt in its length.
    File.WriteAllText(run.Path("a.txt"), "0123456789");
    File.WriteAllText(run.Path("same.txt"), "0123456789");
    File.WriteAllText(run.Path("other.txt"), "0123456780");
    File.WriteAllText(run.Path("longer.txt"), "01234567890");
    File.WriteAllText(run.Path("readonly.txt"), "0123456789");
    File.SetAttributes(run.Path("readonly.txt"), FileAttributes.ReadOnly);
    File.WriteAllText(run.Path("zone.txt"), "0123456789");
    File.WriteAllText(run.Path("zone.txt:Zone.Identifier"), "[ZoneTransfer]");
    var output = run.Run("""
      for (const name of ['same', 'other', 'longer', 'readonly', 'zone'])
        Console.WriteLine(name + ' ' + await File.compareAsync(dir + '/a.txt', dir + '/' + name + '.txt'));
      try { await File.compareAsync(dir + '/a.txt', ''); } catch (e) { Console.WriteLine(e.message); }
      """);
    // readonly.txt and zone.txt match a.txt byte for byte, so their false rests on the read-only
    // attribute and on the Zone.Identifier entry written beside zone.txt. An empty second path
    // throws with the parameter name secondFile.
    Assert.Equal("""
      same true
      other false
      longer false
      readonly false
      zone false
      Es wurde kein Wert für den Parameter 'secondFile' bereitgestellt (Parameter 'secondFile')

      """, output);
  }

  [Fact]
  public void LockStateOfAFreeAndOfAnOpenFile() {
    File.WriteAllText(run.Path("a.txt"), "a");
    // The same script runs on the free file and on the locked file, so both states report the same
    // fields.
    const string script = """
      const info = await File.getLockInfoAsync(dir + '/a.txt');
      Console.WriteLine([await File.isLockedAsync(dir + '/a.txt'), info.isLocked, info.detectionMethodDescription, info.hasProcessInfo,
        Array.isArray(info.lockingProcessInfos), info.lockingProcessInfos.length].join(' '));
      Console.WriteLine(info.getSummary());
      """;
    Assert.Equal("false false File Access Check false true 0\nDatei ist nicht gesperrt\n", run.Run(script));
    // FileShare.None holds an exclusive handle for the whole using block. The locked run must
    // detect the lock through Process Enumeration, and because no locking process is identified,
    // only the start of the summary is compared.
    using (File.Open(run.Path("a.txt"), FileMode.Open, FileAccess.Read, FileShare.None)) {
      var output = run.Run(script);
      Assert.StartsWith("true true Process Enumeration false true 0\nDatei ist gesperrt, aber die sperrenden Prozesse konnten nicht ermittelt werden. Restart Manager ist fehlgeschlagen.", output);
    }
  }
}
