// Stand-in for the host's scripting core: the interfaces through which a host loads an SDK module.
namespace Calvalor.Scripting.SDKCore.Factory {
  /// <summary>
  /// The host's side: takes the classes a module gives to scripts.
  /// </summary>
  public interface ISDKReceiver {
    void AddHostType(string name, Type type);
  }

  /// <summary>
  /// A module that gives its classes to scripts as globals.
  /// </summary>
  public interface ISDKFactory {
    static abstract void BuildInto(ISDKReceiver receiver, Dictionary<string, object> parameters);
  }

  /// <summary>
  /// A module that fills the map a module script sees as import.meta.
  /// </summary>
  public interface IModuleSDKFactory {
    static abstract void AppendModuleContext(IDictionary<string, object> map, Dictionary<string, object> parameters);
  }
}
