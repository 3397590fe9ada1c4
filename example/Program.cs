// The host's part, and no more: loads calvalor.SDK.FileSystem into a V8 engine through SDKFactory
// and runs one script file as a JavaScript module.
using System.Text;
using calvalor.SDK.FileSystem.Factory;
using Calvalor.Scripting.SDKCore.Factory;
using Microsoft.ClearScript;
using Microsoft.ClearScript.JavaScript;
using Microsoft.ClearScript.V8;

namespace calvalor.SDK.FileSystem.Example;

public class Program : ISDKReceiver {
  private readonly V8ScriptEngine engine;

  private Program(V8ScriptEngine engine) {
    this.engine = engine;
  }

  public void AddHostType(string name, Type type) => engine.AddHostType(name, type);

  public static int Main(string[] args) {
    if (args.Length != 1) {
      Console.Error.WriteLine("usage: example <script.mjs>");
      return 2;
    }
    return Run(args[0]);
  }

  /// <summary>
  /// Runs the script file as a module and waits for it; an uncaught script error is printed and gives 1.
  /// </summary>
  public static int Run(string scriptPath) {
    // Encodings such as windows-1252 come from the code-pages provider.
    Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
    var parameters = new Dictionary<string, object>();
    using var engine = new V8ScriptEngine(V8ScriptEngineFlags.EnableTaskPromiseConversion);
    SDKFactory.BuildInto(new Program(engine), parameters);
    engine.AddHostType("Console", typeof(Console));
    engine.DocumentSettings.AccessFlags = DocumentAccessFlags.EnableFileLoading;
    engine.DocumentSettings.ContextCallback = _ => {
      var map = new Dictionary<string, object>();
      SDKFactory.AppendModuleContext(map, parameters);
      return map;
    };
    try {
      var path = Path.GetFullPath(scriptPath);
      var result = engine.Evaluate(new DocumentInfo(new Uri(path)) { Category = ModuleCategory.Standard }, File.ReadAllText(path));
      // A module evaluates to a promise, which reaches the host as a task.
      (result as Task)?.GetAwaiter().GetResult();
      return 0;
    } catch (ScriptEngineException ex) {
      Console.Error.WriteLine(ex.ErrorDetails);
      return 1;
    }
  }
}
