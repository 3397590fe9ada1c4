// Stand-in for the host's scripting core: the SDK metadata attributes. They only describe the
// script surface for the maker's documentation and typing tools; nothing reads them at run time.
using Calvalor.Scripting.SDKCore.Enums;

namespace Calvalor.Scripting.SDKCore {
  [AttributeUsage(AttributeTargets.Class)]
  public class SDKClassAttribute : Attribute {
    public SDKClassAttribute(string name, SDKInitializationType initializationType = SDKInitializationType.None) {
      Name = name;
      SDKInitializationType = initializationType;
    }
    public string Name { get; }
    public SDKInitializationType SDKInitializationType { get; set; }
    public SDKRequirements SDKRequirements { get; set; }
  }

  [AttributeUsage(AttributeTargets.Class)]
  public class SDKEnumClassAttribute : Attribute {
  }

  [AttributeUsage(AttributeTargets.Property)]
  public class SDKEnumPropertyTypeAttribute : Attribute {
    public string UseInitValueOf { get; set; }
  }

  [AttributeUsage(AttributeTargets.Property)]
  public class SDKPropertyTypeAttribute : Attribute {
    // The flag's meaning lies with the maker's typing tools; this stand-in keeps only the type.
    public SDKPropertyTypeAttribute(Type type, bool flag = true) {
      Type = type;
    }
    public Type Type { get; }
  }

  [AttributeUsage(AttributeTargets.Parameter)]
  public class SDKParamAttribute : Attribute {
    public SDKParamAttribute(Type type) {
      Type = type;
    }
    public Type Type { get; }
    public bool IsParam { get; set; }
  }

  [AttributeUsage(AttributeTargets.All)]
  public class SDKIgnoreAttribute : Attribute {
  }

  [AttributeUsage(AttributeTargets.Method)]
  public class SDKReturnTypeAttribute : Attribute {
    public SDKReturnTypeAttribute(Type type) {
      Type = type;
    }
    public Type Type { get; }
    public bool IsJsType { get; set; }
  }
}

namespace Calvalor.Scripting.SDKCore.Enums {
  public enum SDKInitializationType {
    None,
    ReadOnly,
    StaticWithoutInstance
  }

  public enum SDKRequirements {
    Script
  }
}
