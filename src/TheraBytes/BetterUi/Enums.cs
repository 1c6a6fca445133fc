/*
 * Option sets for the BetterUi components: screen aspect ratios, color fill modes, what a size
 * value reacts to, and material blend effects.
 */
namespace TheraBytes.BetterUi
{
    /// <summary>
    /// Ordered from the tallest portrait through Square at 7 to the widest landscape.
    /// </summary>
    public enum AspectRatio
    {
        Portrait21To9 = 0,
        Portrait16To9 = 1,
        Portrait5To3 = 2,
        Portrait16To10 = 3,
        Portrait3To2 = 4,
        Portrait4To3 = 5,
        Portrait5To4 = 6,
        Square = 7,
        Landscape5To4 = 8,
        Landscape4To3 = 9,
        Landscape3To2 = 10,
        Landscape16To10 = 11,
        Landscape5To3 = 12,
        Landscape16To9 = 13,
        Landscape21To9 = 14,
    }

    public enum ColorMode
    {
        Color = 0,
        HorizontalGradient = 1,
        VerticalGradient = 2,
    }

    public enum ImpactMode
    {
        PixelHeight = 0,
        PixelWidth = 1,
        AspectRatio = 2,
        InverseAspectRatio = 3,
        Dpi = 4,
        StaticMethod1 = 5,
        StaticMethod2 = 6,
        StaticMethod3 = 7,
        StaticMethod4 = 8,
        StaticMethod5 = 9,
    }

    /// <summary>
    /// Normal is 0, so it is the default value.
    /// </summary>
    public enum MaterialEffect
    {
        Normal = 0,
        Additive = 1,
        LinearDodge = 2,
        Multiply = 3,
        Overlay = 4,
    }
}
