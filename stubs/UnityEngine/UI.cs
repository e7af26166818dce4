// Stand-in for the Unity engine's UI: sliders and texts, with only the members that the scripts, the
// example and the tests call.
using System;

namespace UnityEngine.UI
{
    public class Slider : MonoBehaviour
    {
        public float minValue;
        public float maxValue = 1;
        private float current;

        /// <summary>
        /// Held between minValue and maxValue.
        /// </summary>
        public float value
        {
            get { return current; }
            set { current = Math.Clamp(value, minValue, maxValue); }
        }
    }

    public class Text : MonoBehaviour
    {
        public string text;
    }
}
