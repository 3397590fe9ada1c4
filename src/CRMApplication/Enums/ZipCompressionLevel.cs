/*
 * Defines four fixed compression levels on top of EnumIntBase, with ids 0 to 3 and a display name
 * each, plus obsolete capitalized aliases that return the same static instances. GetFromInt maps a
 * stored id back to its shared instance, and ToCompressionLevel maps an instance's id to
 * System.IO.Compression.CompressionLevel. The id lists in both switches must match the ids given
 * to the static properties. Any other id throws ArgumentOutOfRangeException.
 */
using Calvalor.Scripting.SDKCore;

namespace calvalor.SDK.CRMApplication.Enums;

[SDKEnumClass]
public class ZipCompressionLevel : EnumIntBase
{
    public static ZipCompressionLevel optimal { get; } = new ZipCompressionLevel(0, "Optimal");
    /// <summary>
    /// Obsolete alias that returns the optimal instance itself, and its attribute names optimal as
    /// the initial value; the aliases below follow the same pattern.
    /// </summary>
    [Obsolete("Die Eigenschaft steht in zukünftigen Versionen eventuell nicht mehr zur Verfügung und sollte nicht mehr verwendet werden, da diese durch die Eigenschaft {@link optimal} ersetzt wurde.")]
    [SDKEnumPropertyType(UseInitValueOf = "optimal")]
    public static ZipCompressionLevel Optimal => optimal;

    public static ZipCompressionLevel fastest { get; } = new ZipCompressionLevel(1, "Am schnellsten");
    [Obsolete("Die Eigenschaft steht in zukünftigen Versionen eventuell nicht mehr zur Verfügung und sollte nicht mehr verwendet werden, da diese durch die Eigenschaft {@link fastest} ersetzt wurde.")]
    [SDKEnumPropertyType(UseInitValueOf = "fastest")]
    public static ZipCompressionLevel Fastest => fastest;

    public static ZipCompressionLevel noCompression { get; } = new ZipCompressionLevel(2, "Keine Komprimierung");
    [Obsolete("Die Eigenschaft steht in zukünftigen Versionen eventuell nicht mehr zur Verfügung und sollte nicht mehr verwendet werden, da diese durch die Eigenschaft {@link noCompression} ersetzt wurde.")]
    [SDKEnumPropertyType(UseInitValueOf = "noCompression")]
    public static ZipCompressionLevel NoCompression => noCompression;

    public static ZipCompressionLevel smallestSize { get; } = new ZipCompressionLevel(3, "Geringste Größe");
    [Obsolete("Die Eigenschaft steht in zukünftigen Versionen eventuell nicht mehr zur Verfügung und sollte nicht mehr verwendet werden, da diese durch die Eigenschaft {@link smallestSize} ersetzt wurde.")]
    [SDKEnumPropertyType(UseInitValueOf = "smallestSize")]
    public static ZipCompressionLevel SmallestSize => smallestSize;

    /// <summary>
    /// Each call creates a separate object, so reference equality with the static properties holds
    /// only for those instances or ones returned by GetFromInt.
    /// </summary>
    public ZipCompressionLevel(int id, string name) : base(id, name)
    {
    }

    /// <summary>
    /// Obsolete capitalized form that forwards the same array to flags.
    /// </summary>
    [Obsolete("Die Funktion steht in zukünftigen Versionen eventuell nicht mehr zur Verfügung und sollte nicht mehr verwendet werden, da diese durch die synchrone Funktion {@link flags} ersetzt wurde.")]
    public new static ZipCompressionLevel Flags(params ZipCompressionLevel[] flags) => ZipCompressionLevel.flags(flags);
    /// <summary>
    /// Combines the given levels into one value through the private constructor, which hands them
    /// to the base class.
    /// </summary>
    public new static ZipCompressionLevel flags(params ZipCompressionLevel[] flags) => new ZipCompressionLevel(flags);

    private ZipCompressionLevel(EnumIntBase[] flags) : base(flags)
    {

    }
    
    /// <summary>
    /// Example: id 3 returns the shared smallestSize instance.
    /// </summary>
    internal static ZipCompressionLevel GetFromInt(int id)
    {
        switch (id)
        {
            case 0:
                return optimal;
            case 1:
                return fastest;
            case 2:
                return noCompression;
            case 3:
                return smallestSize;
            default:
                // Ids outside 0 to 3 end here.
                throw new ArgumentOutOfRangeException();
        }
    }

    /// <summary>
    /// Example: fastest has id 1 and yields CompressionLevel.Fastest. Each case is written out
    /// explicitly instead of casting the id.
    /// </summary>
    internal System.IO.Compression.CompressionLevel ToCompressionLevel()
    {
        switch (id)
        {
            case 0:
                return System.IO.Compression.CompressionLevel.Optimal;
            case 1:
                return System.IO.Compression.CompressionLevel.Fastest;
            case 2:
                return System.IO.Compression.CompressionLevel.NoCompression;
            case 3:
                return System.IO.Compression.CompressionLevel.SmallestSize;
            default:
                // A level whose id has no case here throws rather than falling back to a default
                // compression level.
                throw new ArgumentOutOfRangeException();
        }
    }
}
