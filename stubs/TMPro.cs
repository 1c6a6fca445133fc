// Stand-in for TextMeshPro (TMPro): not the package, only the members that src/ calls; nothing is drawn.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace TMPro
{
    public class TextMeshProUGUI : Component
    {
        public string text = "";
        public Color color = Color.white;
    }

    public class TMP_InputField : Component
    {
        public string text = "";
    }

    public class TMP_Dropdown : Component
    {
        int selected;
        public readonly List<string> options = new List<string>();
        public DropdownEvent onValueChanged = new DropdownEvent();
        public class DropdownEvent : UnityEvent<int> { }

        /// <summary>Setting the value raises onValueChanged.</summary>
        public int value
        {
            get => selected;
            set { selected = Math.Clamp(value, 0, Math.Max(0, options.Count - 1)); onValueChanged.Invoke(selected); }
        }

        public void ClearOptions() { options.Clear(); selected = 0; }
        public void AddOptions(List<string> newOptions) => options.AddRange(newOptions);
    }
}
