// Stand-in for the Unity engine (not Unity's code): time, input, cursor and saved settings, with only the members the game calls.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public enum KeyCode
    {
        W,
        S,
        Space,
        LeftShift,
        Escape
    }

    public static class Input
    {
        public static float GetAxis(string axisName) => axisName == "Mouse X" ? Engine.Mouse.x : Engine.Mouse.y;
        public static bool GetKey(KeyCode key) => Engine.Keys.Contains(key);
        public static bool GetKeyDown(KeyCode key) => GetKey(key) && !Engine.keysBefore.Contains(key);
    }

    public enum CursorLockMode
    {
        None,
        Locked,
        Confined
    }

    public static class Cursor
    {
        public static CursorLockMode lockState { get; set; }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in memory for one run, whereas Unity's PlayerPrefs are kept between
        /// runs.
        /// </summary>
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key) => ints.TryGetValue(key, out int value) ? value : 0;
        public static void SetInt(string key, int value) => ints[key] = value;
        public static void DeleteAll() => ints.Clear();
    }
}
