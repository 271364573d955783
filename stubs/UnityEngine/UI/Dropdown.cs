// Stand-in for the Unity engine: a UI drop-down list; its value stays within its options.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Dropdown : MonoBehaviour
    {
        public List<OptionData> options = new List<OptionData>();
        int selected;

        public int value
        {
            get { return selected; }
            set { selected = Math.Max(0, Math.Min(value, options.Count - 1)); }
        }

        public void RefreshShownValue()
        {
        }

        public class OptionData
        {
            public string text;
        }
    }
}
