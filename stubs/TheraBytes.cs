// Stand-in for the four types of the UI library (TheraBytes.BetterUi) that src/TheraBytes names:
// empty, since nothing calls a member of them.
namespace TheraBytes.BetterUi
{
    public class MarginSizeModifier { }
    public class FloatSizeModifier { }
    public class Transitions { }
    public class VertexMaterialData { }
}
