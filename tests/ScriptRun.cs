using calvalor.SDK.FileSystem.Example;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace calvalor.SDK.FileSystem.Tests;

/// <summary>
/// A temporary folder, and module scripts run in it through the example's host, where the script's
/// const dir names the folder. Captures what the script prints.
/// </summary>
public sealed class ScriptRun : IDisposable {
  public readonly string Dir = Directory.CreateTempSubdirectory("sdkfs").FullName;

  static ScriptRun() {
    // stubs/ holds the stand-in for explorer.
    var root = new DirectoryInfo(AppContext.BaseDirectory);
    while (!Directory.Exists(System.IO.Path.Combine(root.FullName, "stubs"))) root = root.Parent;
    Environment.SetEnvironmentVariable("PATH", System.IO.Path.Combine(root.FullName, "stubs") + ":" + Environment.GetEnvironmentVariable("PATH"));
  }

  public string Path(string name) => System.IO.Path.Combine(Dir, name);

  /// <summary>Runs the script and returns its output; an uncaught script error fails the test.</summary>
  public string Run(string script) {
    var (exitCode, output) = RunAllowingError(script);
    Assert.True(exitCode == 0, output);
    return output;
  }

  public (int exitCode, string output) RunAllowingError(string script) {
    var file = Path("script.mjs");
    File.WriteAllText(file, $"const dir = {System.Text.Json.JsonSerializer.Serialize(Dir)};\n{script}");
    var output = new StringWriter();
    var (stdout, stderr) = (Console.Out, Console.Error);
    Console.SetOut(output);
    Console.SetError(output);
    try {
      return (Program.Run(file), output.ToString().Replace("\r", ""));
    } finally {
      Console.SetOut(stdout);
      Console.SetError(stderr);
    }
  }

  public void Dispose() {
    foreach (var file in Directory.EnumerateFiles(Dir, "*", SearchOption.AllDirectories)) File.SetAttributes(file, FileAttributes.Normal);
    Directory.Delete(Dir, true);
  }
}
