/*
 * Tests processes built by Environment.createProcess: list and string arguments, visibility,
 * output, error and exit bindings, writing to standard input, and shell execution. Each binding
 * resolves a Promise, so the script awaits all the callbacks instead of racing the process.
 */
namespace calvalor.SDK.FileSystem.Tests;

public class ProcessTests : IDisposable {
  private readonly ScriptRun run = new();

  public void Dispose() => run.Dispose();

  [Fact]
  public void ListArgumentsPlainBindingsAndInput() {
    // The shell reads one line before echoing, so writeAsync('hel') followed by
    // writeLineAsync('lo') must arrive as the single line 'hello'. argumentList.Length counts the
    // two list items.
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
      const failing = Environment.createProcess('/bin/sh', ['-c', 'echo out; echo err >&2; exit 5']);
      failing.addOutputBinding((self, line) => { throw new Error('output'); });
      failing.addErrorBinding(async (self, line) => { throw new Error('error'); });
      const failed = new Promise(resolve => failing.addExitBinding((self, code) => { resolve(code); throw new Error('exit'); }));
      await failing.startAsync(true);
      Console.WriteLine('failing ' + await failed);
      """);
    Assert.Equal("/bin/sh 2 true\nout got hello, err oops, exit 3\n3 true\nfailing 5\n", output);
  }

  [Fact]
  public void StringArgumentsAndAsyncBindings() {
    // argumentString keeps the text as given, quotes included. The await null inside the bindings
    // makes them resume later, and their promises must still resolve.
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

  [Fact]
  public async Task ExitBindingWhileTheScriptPollsHasExited() {
    // The exit binding ran inside Process's lock, which hasExited takes too; that deadlocked. The
    // script runs on a thread of its own, as on the example's main thread.
    var running = Task.Factory.StartNew(() => run.Run("""
      for (let i = 0; i < 1000; i++) {
        const process = Environment.createProcess('/bin/sh', ['-c', 'exit 2']);
        const exited = new Promise(resolve => process.addExitBinding((self, code) => resolve(code)));
        await process.startAsync(false);
        while (!process.hasExited) {}
        await exited;
      }
      Console.WriteLine('done');
      """), TaskCreationOptions.LongRunning);
    // Racing the script against a 60-second delay turns a hang into a failed assertion instead of
    // a stuck test run.
    Assert.True(await Task.WhenAny(running, Task.Delay(TimeSpan.FromSeconds(60))) == running, "the script hung");
    Assert.Equal("done\n", await running);
  }
}
