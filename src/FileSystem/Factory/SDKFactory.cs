/*
 * Exposes the file-system SDK to the script host in two ways: BuildInto registers static entry
 * classes and other types under global script names through the receiver, and AppendModuleContext
 * writes a "<Name>_Type" entry for each exposed type into a caller-supplied map. The map also
 * carries the result types FileInfo, ZipArchiveEntry, ProcessInfo and FileLockInfo, which
 * BuildInto does not register as globals. Both entry points are static and keep no state between
 * calls.
 */
using calvalor.SDK.CRMApplication.Enums;
using calvalor.SDK.FileSystem.Classes;
using calvalor.SDK.FileSystem.Helper;
using Calvalor.SDK.FileSystem.Classes;
using Calvalor.Scripting.SDKCore.Factory;
using Microsoft.ClearScript;
using Microsoft.ClearScript.V8;
using Serilog;

namespace calvalor.SDK.FileSystem.Factory {
  /// <summary>
  /// SDK Factory
  /// </summary>
  public class SDKFactory : ISDKFactory, IModuleSDKFactory {
    /// <summary>
    /// Baut den SDK Namespace in den Hostcontroller ein
    /// </summary>
    /// <param name="receiver">ISDKReceiver</param>
    public static void BuildInto(ISDKReceiver receiver, Dictionary<string, object> parameters) {
      Log.Debug("SDK Factory für calvalor.SDK.FileSystem wird ausgeführt");
      AddGlobalSDKHostClasses(receiver);
      AddGlobalSDKEnumClasses(receiver);
    }

    /// <summary>
    /// Fügt das HostType Mapping in die Collection ein
    /// </summary>
    /// <param name="map">HostType Map</param>
    /// <param name="parameters">Weitere Parameter des Moduls</param>
    public static void AppendModuleContext(IDictionary<string, object> map, Dictionary<string, object> parameters) {
      AppendModuleHostTypeMap(map);
    }

    #region Methods to expose
    private static void AddGlobalSDKHostClasses(ISDKReceiver receiver) {
      // The first argument is the name scripts use, so renaming it changes the script-facing API;
      // for example, scripts reach CosmoZipFile as ZipFile.
      receiver.AddHostType("Directory", typeof(CosmoDirectory));
      receiver.AddHostType("Environment", typeof(CosmoEnvironment));
      receiver.AddHostType("File", typeof(CosmoFile));
      receiver.AddHostType("Path", typeof(CosmoPath));
      receiver.AddHostType("Process", typeof(CosmoProcess));
      receiver.AddHostType("Registry", typeof(CosmoRegistry));
      receiver.AddHostType("ZipFile", typeof(CosmoZipFile));
    }
    #endregion

    #region Methods to expose for Enums
    /// <summary>
    /// These types go through the same AddHostType call as the classes above, each under its own
    /// type name.
    /// </summary>
    private static void AddGlobalSDKEnumClasses(ISDKReceiver receiver) {
      receiver.AddHostType("ProcessVisibility", typeof(ProcessVisibility));
      receiver.AddHostType("ZipCompressionLevel", typeof(ZipCompressionLevel));
    }
    #endregion

    #region HostTypeMap, can be used in IModule Implementations
    /// <summary>
    /// Entries are assigned through the indexer, so a key that is already present is overwritten
    /// instead of throwing. With a null map, a new dictionary is created, filled and returned.
    /// </summary>
    private static IDictionary<string, object> AppendModuleHostTypeMap(IDictionary<string, object> map = null) {
      if (map == null) {
        map = new Dictionary<string, object>();
      }
      // Each key is the script name followed by "_Type". For example, CosmoFileInfo is stored as
      // FileInfo_Type, and where a global exists the name matches the one given in
      // AddGlobalSDKHostClasses.
      map["FileInfo_Type"] = typeof(CosmoFileInfo).ToHostType();
      map["Process_Type"] = typeof(CosmoProcess).ToHostType();
      map["ZipArchiveEntry_Type"] = typeof(CosmoZipArchiveEntry).ToHostType();
      map["Directory_Type"] = typeof(CosmoDirectory).ToHostType();
      map["Environment_Type"] = typeof(CosmoEnvironment).ToHostType();
      map["File_Type"] = typeof(CosmoFile).ToHostType();
      map["Path_Type"] = typeof(CosmoPath).ToHostType();
      map["Registry_Type"] = typeof(CosmoRegistry).ToHostType();
      map["ZipFile_Type"] = typeof(CosmoZipFile).ToHostType();
      map["ProcessInfo_Type"] = typeof(ProcessInfo).ToHostType();
      map["FileLockInfo_Type"] = typeof(FileLockInfo).ToHostType();
      map["ProcessVisibility_Type"] = typeof(ProcessVisibility).ToHostType();
      map["ZipCompressionLevel_Type"] = typeof(ZipCompressionLevel).ToHostType();
      return map;
    }
    #endregion

    #region Methods to expose (just for better code coverage in SDK build process)
    #endregion

    #region Classes to expose (just for better code coverage in SDK build process)
    #endregion
  }
}
