// Stand-in for the host's scripting core: a host object that knows the script object standing for it.
using Microsoft.ClearScript;

namespace Calvalor.Scripting.SDKCore.Interfaces {
  public interface ITypeScriptInstanceBindable {
    IScriptObject TypeScriptInstance { get; }
    void BindTypeScriptInstance(IScriptObject instance);
  }
}
