/*
 * Checks the script Environment object: variable lookup, special folders, launching a process,
 * keystrokes with the clipboard, and opening a URL. Environment variables set here are
 * process-wide, so they are cleared again in a finally block.
 */
namespace calvalor.SDK.FileSystem.Tests;

public class EnvironmentTests : IDisposable {
  private readonly ScriptRun run = new();

  public void Dispose() => run.Dispose();

  [Fact]
  public void VariablesAndFolders() {
    string[] names = ["windir", "temp", "appdata", "SDK_TEST_VARIABLE"];
    // With windir, temp and appdata set, the expected folders come from those variables, while
    // systemFolder follows Environment.SystemDirectory. A name wrapped in percent signs must
    // resolve like the bare name.
    foreach (var name in names) Environment.SetEnvironmentVariable(name, "/value/of/" + name);
    try {
      var output = run.Run("""
        Console.WriteLine(Environment.getEnvironmentVariable('SDK_TEST_VARIABLE') + ' ' + Environment.getEnvironmentVariable('%SDK_TEST_VARIABLE%'));
        Console.WriteLine([Environment.windowsFolder, Environment.systemFolder, Environment.temporaryFolder, Environment.appDataFolder].join('|'));
        """);
      Assert.Equal($"/value/of/SDK_TEST_VARIABLE /value/of/SDK_TEST_VARIABLE\n/value/of/windir|{Environment.SystemDirectory}|/value/of/temp|/value/of/appdata\n", output);
    } finally {
      foreach (var name in names) Environment.SetEnvironmentVariable(name, null);
    }
  }

  [Fact]
  public void ExecuteWithListAndStringArguments() {
    // In the list form each item is its own argument, so 'a b' reaches sh intact as $0 and the
    // file reads 'a b,c'. In the string form the quotes keep the command together as one argument
    // after -c.
    run.Run("""
      await Environment.executeAsync('/bin/sh', ['-c', 'echo $0,$1 > ' + dir + '/list.txt', 'a b', 'c'], true, ProcessVisibility.hidden);
      await Environment.executeAsync('/bin/sh', '-c "echo string > ' + dir + '/string.txt"', true);
      """);
    Assert.Equal("a b,c\n", File.ReadAllText(run.Path("list.txt")));
    Assert.Equal("string\n", File.ReadAllText(run.Path("string.txt")));
  }

  [Fact]
  public void KeystrokesAndClipboard() {
    var output = run.Run("""
      await Environment.sendKeyAsync('abc');
      await Environment.sendKeyWaitAsync('{ENTER}');
      Environment.copyTextToClipboard('Zwischenablage äöü');
      Console.WriteLine(Environment.copyTextFromClipboard());
      Environment.clearClipboard();
      Console.WriteLine('[' + Environment.copyTextFromClipboard() + ']');
      """);
    // A notice line that can appear on the console is removed before the comparison.
    Assert.Equal("Zwischenablage äöü\n[]\n", output.Replace("Gtk not found (missing LD_LIBRARY_PATH to libgtk-x11-2.0.so.0?), using built-in colorscheme\n", ""));
  }

  [Fact]
  public void OpenUrlFailsOffWindows() {
    // The call must throw, so the expected output is only the marker printed by the catch.
    var output = run.Run("""
      try { await Environment.openUrlAsync('https://example.invalid/?a=1&b=2'); } catch (e) { Console.WriteLine('error'); }
      """);
    Assert.Equal("error\n", output);
  }
}
