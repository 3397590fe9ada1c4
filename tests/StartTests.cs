/*
 * Checks that a module script sees every SDK global as a function and that import.meta carries the
 * type entries.
 */
namespace calvalor.SDK.FileSystem.Tests;

public class StartTests {
  [Fact]
  public void ModuleScriptSeesTheGlobalsAndTheImportMetaTypes() {
    using var run = new ScriptRun();
    // Exactly thirteen import.meta keys must end in _Type, among them File_Type and
    // FileLockInfo_Type.
    var output = run.Run("""
      for (const name of ['File', 'Directory', 'Path', 'Environment', 'Registry', 'ZipFile', 'Process', 'ProcessVisibility', 'ZipCompressionLevel'])
        Console.WriteLine(name + ': ' + typeof globalThis[name]);
      const types = Object.keys(import.meta).filter(key => key.endsWith('_Type'));
      Console.WriteLine(types.length + ' ' + typeof import.meta.File_Type + ' ' + typeof import.meta.FileLockInfo_Type);
      """);
    Assert.Equal("""
      File: function
      Directory: function
      Path: function
      Environment: function
      Registry: function
      ZipFile: function
      Process: function
      ProcessVisibility: function
      ZipCompressionLevel: function
      13 function function

      """, output);
  }
}
