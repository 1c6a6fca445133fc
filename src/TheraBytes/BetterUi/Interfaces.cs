/*
 * Contracts that BetterUi components implement, so shared code can reach layout sizers,
 * transitions, image appearance, active state, screen checks and resolution changes without
 * knowing the concrete type.
 */
using System.Collections.Generic;
using UnityEngine;

namespace TheraBytes.BetterUi
{
    public interface IBetterHorizontalOrVerticalLayoutGroup
    {
        MarginSizeModifier PaddingSizer { get; }
        FloatSizeModifier SpacingSizer { get; }
    }

    public interface IBetterTransitionUiElement
    {
        List<Transitions> BetterTransitions { get; }
    }

    /// <summary>
    /// color and material keep lowercase names, so a class deriving from Unity's UI Graphic can
    /// satisfy them with its inherited properties.
    /// </summary>
    public interface IImageAppearanceProvider
    {
        ColorMode ColoringMode { get; }
        Color SecondColor { get; }
        Color color { get; }
        string MaterialType { get; set; }
        MaterialEffect MaterialEffect { get; set; }
        VertexMaterialData MaterialProperties { get; }
        Material material { get; }

        void SetMaterialProperty(int propertyIndex, float value);
        float GetMaterialPropertyValue(int propertyIndex);
        void SetMaterialDirty();
    }

    public interface IIsActive
    {
        bool IsActive { get; set; }
    }

    /// <summary>
    /// Lets a layout be told when a child changes size, is added or enabled, or is removed or
    /// disabled.
    /// </summary>
    public interface ILayoutChildDependency
    {
        void ChildSizeChanged(Transform child);
        void ChildAddedOrEnabled(Transform child);
        void ChildRemovedOrDisabled(Transform child);
    }

    public interface IResolutionDependency
    {
        void OnResolutionChanged();
    }

    public interface IScreenConfigConnection
    {
        string ScreenConfigName { get; set; }
    }

    /// <summary>
    /// Extends IIsActive, so every implementer also exposes the IsActive flag.
    /// </summary>
    public interface IScreenTypeCheck : IIsActive
    {
        bool IsScreenType();
    }

    public interface ISizeConfigCollection
    {
        string GetCurrentConfigName();
    }
}
