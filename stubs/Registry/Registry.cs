// Stand-in for the Windows registry, a host this OS lacks: Microsoft.Win32.Registry with the two
// members the module calls, compiled into the module on non-Windows builds in place of the
// framework's type. Keys and values live in memory for the life of the process.
namespace Microsoft.Win32 {
  internal static class Registry {
    private static readonly string[] RootKeyNames = {
      "HKEY_CLASSES_ROOT", "HKEY_CURRENT_USER", "HKEY_LOCAL_MACHINE", "HKEY_USERS", "HKEY_PERFORMANCE_DATA", "HKEY_CURRENT_CONFIG"
    };

    // Key path to its values; a value name of "" is the key's default value. Names ignore case.
    private static readonly Dictionary<string, Dictionary<string, object>> Keys =
      RootKeyNames.ToDictionary(name => name, _ => NewValues(), StringComparer.OrdinalIgnoreCase);

    /// <summary>
    /// The value, or defaultValue when the key has no such value, or null when the key doesn't exist.
    /// </summary>
    public static object GetValue(string keyName, string valueName, object defaultValue) {
      var keyPath = KeyPath(keyName);
      lock (Keys) {
        if (!Keys.TryGetValue(keyPath, out var values)) {
          return null;
        }
        return values.TryGetValue(valueName ?? string.Empty, out var value) ? value : defaultValue;
      }
    }

    /// <summary>
    /// Sets the value, creating the key and its missing parents.
    /// </summary>
    public static void SetValue(string keyName, string valueName, object value) {
      var keyPath = KeyPath(keyName);
      lock (Keys) {
        for (var path = keyPath; !Keys.ContainsKey(path); path = path[..path.LastIndexOf('\\')]) {
          Keys[path] = NewValues();
        }
        Keys[keyPath][valueName ?? string.Empty] = value;
      }
    }

    private static Dictionary<string, object> NewValues() => new(StringComparer.OrdinalIgnoreCase);

    private static string KeyPath(string keyName) {
      var keyPath = keyName.TrimEnd('\\');
      if (!RootKeyNames.Contains(keyPath.Split('\\')[0], StringComparer.OrdinalIgnoreCase)) {
        throw new ArgumentException($"Der Schlüsselname muss mit einem gültigen Stammschlüssel beginnen: '{keyName}'", nameof(keyName));
      }
      return keyPath;
    }
  }
}
