// Stand-in for the host's scripting core: the base of the script enum classes, an integer id with a
// display name, where several values can be combined as flags.
namespace Calvalor.Scripting.SDKCore {
  public abstract class EnumIntBase {
    protected int id { get; }
    protected string name { get; }

    protected EnumIntBase(int id, string name) {
      this.id = id;
      this.name = name;
    }

    /// <summary>
    /// Combines the given values: their ids are or-ed, their names joined.
    /// </summary>
    protected EnumIntBase(EnumIntBase[] flags) : this(flags.Aggregate(0, (ids, flag) => ids | flag.id), string.Join(", ", flags.Select(flag => flag.name))) {
    }
  }
}
