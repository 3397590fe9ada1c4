using System.ComponentModel;
using System.Diagnostics;
using Microsoft.ClearScript;
using Microsoft.ClearScript.JavaScript;
using Calvalor.Scripting.SDKCore;
using calvalor.SDK.CRMApplication.Enums;

namespace Calvalor.SDK.FileSystem.Classes;

[SDKClass("Process")]
public class CosmoProcess : IDisposable, Calvalor.Scripting.SDKCore.Interfaces.ITypeScriptInstanceBindable
{
    private ProcessVisibility _visibility = ProcessVisibility.hidden;
    
    private ProcessStartInfo _processStartInfo;
    private Process          _process;
    
    private Func<IScriptObject, string, Task> _onStandardOutputReceived;
    private Func<IScriptObject, string, Task> _onErrorOutputReceived;
    private Func<IScriptObject, int, Task>    _onExited;
    
    [SDKIgnore]
    public IScriptObject TypeScriptInstance { get; private set; }
    
    [SDKIgnore] public void BindTypeScriptInstance(IScriptObject instance) => TypeScriptInstance = instance;
    
    /// <summary>
    /// Определяет видимость окна приложения при запуске внешнего процесса ОС.
    /// </summary>
    public ProcessVisibility? visibility
    {
        get => _visibility;
        set
        {
            // Assigning null is kept as null but maps to a hidden window style.
            if (_visibility == value)
                return;
            
            _visibility = value;
            _processStartInfo.WindowStyle = (_visibility ?? ProcessVisibility.hidden).ToProcessWindowStyle();
        }
    }
    
    /// <summary>
    /// Имя процесса.
    /// </summary>
    public string fileName
    {
        get => _processStartInfo.FileName;
        set => _processStartInfo.FileName = value;
    }
    
    /// <summary>
    /// Аргументы запуска процесса одной строкой.
    /// </summary>
    public string argumentString
    {
        get => _processStartInfo.Arguments;
        set => _processStartInfo.Arguments = value;
    }
    
    /// <summary>
    /// Аргументы запуска процесса в виде отдельных значений.
    /// </summary>
    public string[] argumentList => _processStartInfo.ArgumentList.ToArray();
    
    /// <summary>
    /// Use to specify whether to start process using operating system shell.
    /// </summary>
    public bool useShellExecute
    {
        get => _processStartInfo.UseShellExecute;
        set => _processStartInfo.UseShellExecute = value;
    }
    
    public bool createNoWindow
    {
        get => _processStartInfo.CreateNoWindow;
        set => _processStartInfo.CreateNoWindow = value;
    }
    
    /// <summary>
    /// Привязывает обратный вызов, который срабатывает при поступлении информации с потока вывода процесса ОС.
    /// </summary>
    public void addOutputBinding([SDKParam(typeof(Action<CosmoProcess, string>))] Action<IScriptObject, string> action)
    {
        // The plain Action overload is wrapped into the Task-returning form so the event handlers
        // use one delegate shape.
        _onStandardOutputReceived = (obj, message) =>
                                    {
                                        action.Invoke(obj, message);
                                        return Task.CompletedTask;
                                    };
    }
    
    [EditorBrowsable(EditorBrowsableState.Never)]
    public void addOutputBinding([SDKParam(typeof(Func<CosmoProcess, string, Task>))] Func<IScriptObject, string, Task> action)
    {
        // A null async handler leaves any existing binding in place instead of clearing it.
        if (action is null)
            return;
        
        _onStandardOutputReceived = action;
    }
    
    [SDKIgnore]
    public void addOutputBinding(object action)
    {
        // Async script functions return a promise, so they are awaited; plain functions are
        // invoked and treated as already complete. Dispatch goes through dynamic because the
        // script object has no static delegate type.
        if (action is IJavaScriptObject jsObject && jsObject.Flags.HasFlag(JavaScriptObjectFlags.Async))
            _onStandardOutputReceived = async (obj, arg) => { await ((dynamic)action)(obj, arg); };
        else
            _onStandardOutputReceived = (obj, arg) => { ((dynamic)action)(obj, arg); return Task.CompletedTask; };
    }
    
    /// <summary>
    /// Привязывает обратный вызов, который срабатывает при поступлении информации с потока ошибок процесса ОС.
    /// </summary>
    public void addErrorBinding([SDKParam(typeof(Action<CosmoProcess, string>))] Action<IScriptObject, string> action)
    {
        _onErrorOutputReceived = (obj, arg) =>
                                 {
                                     action.Invoke(obj, arg);
                                     return Task.CompletedTask;
                                 };
    }
    
    [EditorBrowsable(EditorBrowsableState.Never)]
    public void addErrorBinding([SDKParam(typeof(Func<CosmoProcess, string, Task>))] Func<IScriptObject, string, Task> action)
    {
        if (action is null)
            return;
        
        _onErrorOutputReceived = action;
    }
    
    [SDKIgnore]
    public void addErrorBinding(object action)
    {
        if (action is IJavaScriptObject jsObject && jsObject.Flags.HasFlag(JavaScriptObjectFlags.Async))
            _onErrorOutputReceived = async (obj, arg) => { await ((dynamic)action)(obj, arg); };
        else
            _onErrorOutputReceived = (obj, arg) => { ((dynamic)action)(obj, arg); return Task.CompletedTask; };
    }
    
    /// <summary>
    /// Привязывает обратный вызов, который срабатывает при завершении процесса ОС.
    /// </summary>
    public void addExitBinding([SDKParam(typeof(Action<CosmoProcess, int>))] Action<IScriptObject, int> action)
    {
        _onExited = (obj, arg) =>
                    {
                        action.Invoke(obj, arg);
                        return Task.CompletedTask;
                    };
    }
    
    [EditorBrowsable(EditorBrowsableState.Never)]
    public void addExitBinding([SDKParam(typeof(Func<CosmoProcess, int, Task>))] Func<IScriptObject, int, Task> action)
    {
        if (action is null)
            return;
        
        _onExited = action;
    }
    
    [SDKIgnore]
    public void addExitBinding(object action)
    {
        if (action is IJavaScriptObject jsObject && jsObject.Flags.HasFlag(JavaScriptObjectFlags.Async))
            _onExited = async (obj, arg) => { await ((dynamic)action)(obj, arg); };
        else
            _onExited = (obj, arg) => { ((dynamic)action)(obj, arg); return Task.CompletedTask; };
    }
    
    /// <summary>
    /// Возвращает код выхода процесса ОС.
    /// </summary>
    public int exitCode
    {
        get
        {
            // Refresh discards cached state; ExitCode still throws if the process has not exited
            // or was never started. Process holds this lock while it raises Exited, so the exit
            // handler never reads the exit state that Refresh has just cleared.
            lock (_process)
            {
                _process.Refresh();
                return _process.ExitCode;
            }
        }
    }
    
    /// <summary>
    /// Возвращает состояние завершен ли процесс ОС.
    /// </summary>
    public bool hasExited
    {
        get
        {
            lock (_process)
            {
                _process.Refresh();
                return _process.HasExited;
            }
        }
    }
    
    internal CosmoProcess(string process, string[] arguments)
    {
        _processStartInfo = new ProcessStartInfo(process);
        // Runs before any setter, so the window style starts from the hidden default held in
        // _visibility.
        _processStartInfo.WindowStyle = visibility.ToProcessWindowStyle();
        
        // Null or empty argument arrays leave ArgumentList empty; each element is passed as its
        // own quoted argument rather than joined into argumentString.
        if (!(arguments is null || arguments.Length == 0))
        {
            for (int i = 0; i < arguments.Length; i++)
            {
                _processStartInfo.ArgumentList.Add(arguments[i]);
            }
        }
    }
    
    internal CosmoProcess(string process, string arguments)
    {
        _processStartInfo = new ProcessStartInfo(process, arguments);
        _processStartInfo.WindowStyle = visibility.ToProcessWindowStyle();
    }
    
    /// <summary>
    /// Запускает процесс ОС.
    /// </summary>
    /// <param name="waitForExit">Ожидать ли завершения процесса.</param>
    public async Task startAsync(bool waitForExit)
    {
        // Reading output or error through Process events requires UseShellExecute to be false;
        // Start would throw on a redirected stream with shell execution enabled, so any bound
        // output or error handler forces it off regardless of useShellExecute.
        if (_onStandardOutputReceived is not null || _onErrorOutputReceived is not null)
        {
            _processStartInfo.UseShellExecute = false;
        }
        
        // Starting again replaces the previous Process object; its handlers are detached first so
        // a finished run cannot call back into the new one.
        if (_process is not null)
        {
            DisposeProcess();
        }
        
        _process = new Process();
        // Standard input is redirected so writeLineAsync and writeAsync can type into the program;
        // redirection requires UseShellExecute to be false, so a process started through the shell
        // gets no input stream.
        _processStartInfo.RedirectStandardInput = !_processStartInfo.UseShellExecute;
        // Each stream is redirected only when a handler exists; redirecting without reading could
        // fill the pipe buffer and stall the child process.
        _processStartInfo.RedirectStandardError = _onErrorOutputReceived is not null;
        _processStartInfo.RedirectStandardOutput = _onStandardOutputReceived is not null;
        _process.StartInfo = _processStartInfo;
        // Without EnableRaisingEvents the Exited event never fires, so the exit binding would not
        // run.
        _process.EnableRaisingEvents = true;
        _process.OutputDataReceived += _process_OutputDataReceived;
        _process.ErrorDataReceived += _process_ErrorDataReceived;
        _process.Exited += _process_Exited;
        
        _process.Start();

        // Asynchronous line reading may only begin after Start, and only for streams that were
        // actually redirected; otherwise it throws.
        if (_processStartInfo.RedirectStandardError)
            _process.BeginErrorReadLine();

        if (_processStartInfo.RedirectStandardOutput)
            _process.BeginOutputReadLine();

        if (waitForExit)
            await _process.WaitForExitAsync();
    }
    
    /// <summary>
    /// Записывает строку в поток ввода процесса ОС.
    /// </summary>
    public async Task writeLineAsync(string text) => await _process.StandardInput.WriteLineAsync(text);
    
    /// <summary>
    /// Записывает символы в поток ввода процесса ОС.
    /// </summary>
    public async Task writeAsync(string text) => await _process.StandardInput.WriteAsync(text);

    /// <summary>
    /// Event handler signatures force async void; an exception thrown by a script callback here is
    /// not observed by startAsync, so it is logged instead of ending the host.
    /// </summary>
    private async void _process_OutputDataReceived(object sender, DataReceivedEventArgs e)
    {
        // Blank lines, and the null that signals end of stream, are dropped and never reach the
        // script.
        if (string.IsNullOrWhiteSpace(e.Data))
            return;
        
        try
        {
            // If no output binding exists, the null-conditional yields a null Task and awaiting it
            // throws; this only happens when the stream is redirected, which requires a binding at
            // start time.
            await _onStandardOutputReceived?.Invoke(TypeScriptInstance, e.Data);
        }
        catch (Exception ex)
        {
            Serilog.Log.Error(ex, "{Function} failed", nameof(addOutputBinding));
        }
    }

    private async void _process_ErrorDataReceived(object sender, DataReceivedEventArgs e)
    {
        if (string.IsNullOrWhiteSpace(e.Data))
            return;
        
        try
        {
            await _onErrorOutputReceived?.Invoke(TypeScriptInstance, e.Data);
        }
        catch (Exception ex)
        {
            Serilog.Log.Error(ex, "{Function} failed", nameof(addErrorBinding));
        }
    }

    private async void _process_Exited(object sender, EventArgs e)
    {
        if (_onExited is null)
            return;
        
        try
        {
            // Reads ExitCode from the sender, the process that exited, even if startAsync or
            // Dispose has already replaced or cleared _process.
            var exitCode = ((Process)sender).ExitCode;
            // Process raises Exited while holding its own lock, which hasExited, exitCode and
            // dispose also take on the script's thread; the binding therefore runs on the thread
            // pool, outside that lock.
            await Task.Run(() => _onExited.Invoke(TypeScriptInstance, exitCode));
        }
        catch (Exception ex)
        {
            Serilog.Log.Error(ex, "{Function} failed", nameof(addExitBinding));
        }
    }
    
    /// <summary>
    /// Освобождает данные связанные с процессом ОС.
    /// </summary>
    [SDKIgnore]
    public void Dispose()
    {
        DisposeProcess();
    }
    
    /// <inheritdoc cref="Dispose" />
    public void dispose() => Dispose();
    
    /// <summary>
    /// Setting _process to null lets the next startAsync and repeated Dispose calls skip this work.
    /// </summary>
    private void DisposeProcess()
    {
        if (_process is null)
            return;
        
        _process.OutputDataReceived -= _process_OutputDataReceived;
        _process.ErrorDataReceived -= _process_ErrorDataReceived;
        _process.Exited -= _process_Exited;
        _process.Dispose();
        _process = null;
    }
}
