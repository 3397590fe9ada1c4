namespace calvalor.SDK.FileSystem.Tests;

public class ProcessTests : IDisposable {
  private readonly ScriptRun run = new();

  public void Dispose() => run.Dispose();

  [Fact]
  public void ListArgumentsPlainBindingsAndInput() {
    var output = run.Run("""
      const process = Environment.createProcess('/bin/sh', ['-c', 'read line; echo "got $line"; echo oops >&2; exit 3']);
      process.visibility = ProcessVisibility.minimized;
      Console.WriteLine(process.fileName + ' ' + process.argumentList.Length + ' ' + (process.visibility === ProcessVisibility.minimized));
      const received = [
        new Promise(resolve => process.addOutputBinding((self, line) => resolve('out ' + line))),
        new Promise(resolve => process.addErrorBinding((self, line) => resolve('err ' + line))),
        new Promise(resolve => process.addExitBinding((self, code) => resolve('exit ' + code)))];
      await process.startAsync(false);
      await process.writeAsync('hel');
      await process.writeLineAsync('lo');
      Console.WriteLine((await Promise.all(received)).join(', '));
      Console.WriteLine(process.exitCode + ' ' + process.hasExited);
      process.dispose();
      """);
    Assert.Equal("/bin/sh 2 true\nout got hello, err oops, exit 3\n3 true\n", output);
  }

  [Fact]
  public void StringArgumentsAndAsyncBindings() {
    var output = run.Run("""
      const process = Environment.createProcess('/bin/sh', '-c "echo one; echo two >&2; exit 4"');
      Console.WriteLine(process.argumentString);
      const received = [
        new Promise(resolve => process.addOutputBinding(async (self, line) => { await null; resolve('out ' + line); })),
        new Promise(resolve => process.addErrorBinding(async (self, line) => resolve('err ' + line))),
        new Promise(resolve => process.addExitBinding(async (self, code) => { await null; resolve('exit ' + code); }))];
      await process.startAsync(true);
      Console.WriteLine((await Promise.all(received)).join(', '));
      const shell = Environment.createProcess('/bin/sh', '-c "exit 6"');
      shell.useShellExecute = true;
      await shell.startAsync(true);
      Console.WriteLine('shell ' + shell.exitCode);
      """);
    Assert.Equal("-c \"echo one; echo two >&2; exit 4\"\nout one, err two, exit 4\nshell 6\n", output);
  }
}
