/*
 * Defines four fixed window-visibility values on top of EnumIntBase, with ids 0 to 3, each paired
 * with an obsolete capitalized alias that returns the same static instance. GetFromInt turns a
 * stored id back into its shared instance, and ToProcessWindowStyle turns an instance's id into
 * the System.Diagnostics.ProcessWindowStyle used when a process is started. Both switches list the
 * same ids as the static properties, so a new value needs a case in each.
 */
using System.Diagnostics;
using Calvalor.Scripting.SDKCore;

namespace calvalor.SDK.CRMApplication.Enums;

/// <summary>
/// Legt die Sichtbarkeit des Prozessfensters fest.
/// </summary>
[SDKEnumClass]
public class ProcessVisibility : EnumIntBase
{
    /// <summary>
    /// Normal.
    /// </summary>
    public static ProcessVisibility normal { get; } = new ProcessVisibility(0, "Normal");
    /// <summary>
    /// Obsolete alias that returns the very instance held by normal, and the SDKEnumPropertyType
    /// attribute names normal as its initial value; the three aliases below follow the same
    /// pattern.
    /// </summary>
    [Obsolete("Die Eigenschaft steht in zukünftigen Versionen eventuell nicht mehr zur Verfügung und sollte nicht mehr verwendet werden, da diese durch die Eigenschaft {@link normal} ersetzt wurde.")]
    [SDKEnumPropertyType(UseInitValueOf = "normal")]
    public static ProcessVisibility Normal => normal;

    /// <summary>
    /// Versteckt.
    /// </summary>
    public static ProcessVisibility hidden { get; } = new ProcessVisibility(1, "Versteckt");
    [Obsolete("Die Eigenschaft steht in zukünftigen Versionen eventuell nicht mehr zur Verfügung und sollte nicht mehr verwendet werden, da diese durch die Eigenschaft {@link hidden} ersetzt wurde.")]
    [SDKEnumPropertyType(UseInitValueOf = "hidden")]
    public static ProcessVisibility Hidden => hidden;

    /// <summary>
    /// Minimiert.
    /// </summary>
    public static ProcessVisibility minimized { get; } = new ProcessVisibility(2, "Minimiert");
    [Obsolete("Die Eigenschaft steht in zukünftigen Versionen eventuell nicht mehr zur Verfügung und sollte nicht mehr verwendet werden, da diese durch die Eigenschaft {@link minimized} ersetzt wurde.")]
    [SDKEnumPropertyType(UseInitValueOf = "minimized")]
    public static ProcessVisibility Minimized => minimized;

    /// <summary>
    /// Maximiert.
    /// </summary>
    public static ProcessVisibility maximized { get; } = new ProcessVisibility(3, "Maximiert");
    [Obsolete("Die Eigenschaft steht in zukünftigen Versionen eventuell nicht mehr zur Verfügung und sollte nicht mehr verwendet werden, da diese durch die Eigenschaft {@link maximized} ersetzt wurde.")]
    [SDKEnumPropertyType(UseInitValueOf = "maximized")]
    public static ProcessVisibility Maximized => maximized;

    /// <summary>
    /// Each call creates a new object, so a reference comparison against the static properties only
    /// matches instances taken from them or from GetFromInt.
    /// </summary>
    public ProcessVisibility(int id, string name) : base(id,name)
    {
    }
    
    [Obsolete("Die Funktion steht in zukünftigen Versionen eventuell nicht mehr zur Verfügung und sollte nicht mehr verwendet werden, da diese durch die synchrone Funktion {@link flags} ersetzt wurde.")]
    public new static ProcessVisibility Flags(params ProcessVisibility[] flags) => ProcessVisibility.flags(flags);
    /// <summary>
    /// Builds a combined value from the given values through the private constructor, which passes
    /// them to the base class.
    /// </summary>
    public new static ProcessVisibility flags(params ProcessVisibility[] flags) => new ProcessVisibility(flags);

    private ProcessVisibility(EnumIntBase[] flags) : base(flags)
    {
    }

    /// <summary>
    /// Example: id 2 returns the shared minimized instance, not a new object.
    /// </summary>
    internal static ProcessVisibility GetFromInt(int id)
    {
        switch (id)
        {
            case 0:
                return normal;
            case 1:
                return hidden;
            case 2:
                return minimized;
            case 3:
                return maximized;
            default:
                // Any id other than 0 to 3 ends here.
                throw new ArgumentOutOfRangeException();
        }
    }
    
    /// <summary>
    /// Example: hidden has id 1 and yields ProcessWindowStyle.Hidden. The switch reads the id held
    /// in the base class.
    /// </summary>
    internal ProcessWindowStyle ToProcessWindowStyle()
    {
        switch (id)
        {
            case 0:
                return ProcessWindowStyle.Normal;
            case 1:
                return ProcessWindowStyle.Hidden;
            case 2:
                return ProcessWindowStyle.Minimized;
            case 3:
                return ProcessWindowStyle.Maximized;
            default:
                // A value whose id has no case here, such as one added above without a matching
                // case, throws instead of falling back to Normal.
                throw new ArgumentOutOfRangeException();
        }
    }
}
