// Plain stand-in for the engine's input, camera and cursor: the host program feeds the keys and
// the mouse; the camera is a perspective one of a fixed pixel size. Only the members that the
// scripts, the example and the tests call.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum KeyCode { None, W, A, S, D, E, R, Alpha1, Alpha2, Alpha3, UpArrow, DownArrow, LeftArrow, RightArrow, Mouse0 }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();

        // The cursor in screen pixels, from the bottom left; set by the host.
        public static Vector3 mousePosition;

        // Set by the host: a key that goes down counts as pressed in the next frame.
        public static void SetKey(KeyCode key, bool isDown)
        {
            if (!isDown) held.Remove(key);
            else if (held.Add(key)) down.Add(key);
        }

        internal static void EndFrame() => down.Clear();

        internal static void Clear()
        {
            held.Clear();
            down.Clear();
            mousePosition = Vector3.zero;
        }

        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetButton(string buttonName) => held.Contains(Button(buttonName));
        public static bool GetButtonDown(string buttonName) => down.Contains(Button(buttonName));
        static KeyCode Button(string buttonName) => buttonName == "Fire1" ? KeyCode.Mouse0 : KeyCode.None;

        public static float GetAxisRaw(string axisName) => axisName == "Horizontal"
            ? Axis(KeyCode.D, KeyCode.RightArrow) - Axis(KeyCode.A, KeyCode.LeftArrow)
            : Axis(KeyCode.W, KeyCode.UpArrow) - Axis(KeyCode.S, KeyCode.DownArrow);

        static float Axis(KeyCode key, KeyCode arrow) => held.Contains(key) || held.Contains(arrow) ? 1 : 0;
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
        public int pixelWidth = 800, pixelHeight = 600;

        public static Camera main => Engine.objects
            .Where(o => o.tag == "MainCamera" && o.activeInHierarchy)
            .Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);

        public Ray ScreenPointToRay(Vector3 pos)
        {
            float k = (float)Math.Tan(fieldOfView * Math.PI / 360) / (pixelHeight / 2f);
            return new Ray(transform.position, transform.rotation * new Vector3((pos.x - pixelWidth / 2f) * k, (pos.y - pixelHeight / 2f) * k, 1));
        }
    }

    public enum CursorMode { Auto }

    public static class Cursor
    {
        internal static Texture2D texture;
        public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode) => Cursor.texture = texture;
    }

    public class Texture2D : Object { }

    public class Animator : Behaviour
    {
        public void StartPlayback() { }
    }

    public class AudioSource : Behaviour { }
}
