// Stand-in for the Unity engine's runtime services the scripts call: frame time, input (no device
// here, so every axis rests at 0), the console log, layers, gizmos (a renderer that writes what it
// draws to the console), JsonUtility (handing on to Newtonsoft.Json), and the attributes.
using System;
using Newtonsoft.Json;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>Set by the host before each frame.</summary>
        public static float deltaTime;
    }

    public static class Input
    {
        public static float GetAxis(string axisName) => 0f;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public struct LayerMask
    {
        private static readonly string[] BuiltinLayers = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI" };

        public static int NameToLayer(string layerName) => Array.IndexOf(BuiltinLayers, layerName);
    }

    public static class Gizmos
    {
        public static Color color = new Color(1f, 1f, 1f);
        public static Matrix4x4 matrix = Matrix4x4.identity;

        public static void DrawSphere(Vector3 center, float radius) =>
            Console.WriteLine($"Gizmos: {color} sphere at {matrix.MultiplyPoint(center)} radius {Vector3.Format(radius)}");

        public static void DrawCube(Vector3 center, Vector3 size) =>
            Console.WriteLine($"Gizmos: {color} cube center {center} size {size}, world center {matrix.MultiplyPoint(center)}");
    }

    public static class JsonUtility
    {
        public static T FromJson<T>(string json) => JsonConvert.DeserializeObject<T>(json);
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip) { }
    }

    public class WaitForFixedUpdate { }
}
