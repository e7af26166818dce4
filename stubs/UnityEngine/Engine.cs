// Stand-in for the Unity engine: frame time, randomness, renderers, colliders and inspector
// attributes, with only the members that the scripts, the example and the tests call. What plays the
// engine sets Time.deltaTime before each frame.
using System;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; set; }
    }

    public static class Random
    {
        private static readonly System.Random generator = new System.Random();

        /// <summary>
        /// An int from min up to max - 1, or min when max is not above it.
        /// </summary>
        public static int Range(int min, int max)
        {
            return max <= min ? min : generator.Next(min, max);
        }
    }

    public class SpriteRenderer : Component
    {
        public Color color;
    }

    public class Collider2D : Behaviour
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute
    {
    }
}
