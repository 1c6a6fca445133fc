/*
 * Panel kinds; UNDEFINED comes first, so it is the default value.
 */
using UnityEngine;

using TheraBytes.BetterUi;

namespace SynoTec
{
    public enum PanelType { UNDEFINED, TOP, TEAMS, GAME, LOGO, TIMER }
}
