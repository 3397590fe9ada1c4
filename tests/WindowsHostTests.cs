/*
 * Runs scripts against host features that need Windows: the registry and opening a file with its
 * associated program.
 */
namespace calvalor.SDK.FileSystem.Tests;

public class WindowsHostTests {
  [Fact]
  public void RegistrySetValueThenGetValueWithDefaults() {
    using var run = new ScriptRun();
    // getValue must return a whitespace-only value as empty text and fall back to the given
    // default when the value or the whole key is missing. A key path without a hive prefix must
    // throw.
    var output = run.Run("""
      const key = 'HKEY_CURRENT_USER\\Software\\Calvalor\\Test';
      Registry.setValue(key, 'Name', 'Wert');
      Registry.setValue(key, 'Blank', '  ');
      Console.WriteLine(Registry.getValue(key, 'Name'));
      Console.WriteLine('[' + Registry.getValue(key, 'Blank') + ']');
      Console.WriteLine(Registry.getValue(key, 'Missing', 'default of value'));
      Console.WriteLine(Registry.getValue('HKEY_CURRENT_USER\\Software\\Missing', 'Name', 'default of key'));
      try { Registry.getValue('Software\\Calvalor', 'Name'); } catch (e) { Console.WriteLine('error'); }
      """);
    Assert.Equal("Wert\n[]\ndefault of value\ndefault of key\nerror\n", output);
  }

  [Fact]
  public void OpenAsyncStartsExplorerForAnExistingFile() {
    using var run = new ScriptRun();
    // openAsync accepts a quoted path with a space in the name. An empty path and a missing file
    // each reject, and their messages are compared in full.
    var output = run.Run("""
      const file = dir + '/to open.txt';
      await File.writeAllTextAsync(file, 'x');
      await File.openAsync('"' + file + '"');
      Console.WriteLine('opened');
      for (const path of ['', dir + '/missing.txt'])
        try { await File.openAsync(path); } catch (e) { Console.WriteLine(e.message); }
      """);
    Assert.Equal($"""
      opened
      Es wurde kein Wert für den Parameter 'filePath' bereitgestellt (Parameter 'filePath')
      Die Datei '{run.Path("missing.txt")}' wurde nicht gefunden.

      """, output);
  }
}
