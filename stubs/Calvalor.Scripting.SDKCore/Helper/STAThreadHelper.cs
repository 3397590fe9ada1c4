// Stand-in for the host's scripting core: runs a call on a thread of its own, in a single-threaded
// apartment where the OS has apartments, for APIs such as the Windows Forms clipboard.
namespace Calvalor.Scripting.SDKCore.Helper {
  public static class STAThreadHelper {
    public static void Invoke(Action action) {
      Invoke<object>(() => {
        action();
        return null;
      });
    }

    public static T Invoke<T>(Func<T> func) {
      T result = default;
      Exception error = null;
      var thread = new Thread(() => {
        try {
          result = func();
        } catch (Exception ex) {
          error = ex;
        }
      });
      if (OperatingSystem.IsWindows()) {
        thread.SetApartmentState(ApartmentState.STA);
      }
      thread.Start();
      thread.Join();
      if (error != null) {
        System.Runtime.ExceptionServices.ExceptionDispatchInfo.Throw(error);
      }
      return result;
    }
  }
}
