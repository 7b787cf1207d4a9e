// Stand-in for the Unity engine (not the real engine): Input set by the host, KeyCode, Touch, Screen, Cursor and Application.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    /// <summary>
    /// The host sets the state (Set* calls); each frame takes a snapshot of it, and the Down/Up calls
    /// and touch phases come from the change since the frame before.
    /// </summary>
    public static class Input
    {
        private static HashSet<KeyCode> keys = new HashSet<KeyCode>(), keysNow = new HashSet<KeyCode>(), keysBefore = new HashSet<KeyCode>();
        private static bool[] buttons = new bool[3], buttonsNow = new bool[3], buttonsBefore = new bool[3];
        private static Touch[] touchesSet = new Touch[0];

        public static Vector3 mousePosition { get; private set; }
        private static Touch[] touches = new Touch[0];
        public static int touchCount => touches.Length;

        public static Touch GetTouch(int index) => touches[index];
        public static bool GetKeyDown(KeyCode key) => keysNow.Contains(key) && !keysBefore.Contains(key);
        public static bool GetMouseButton(int button) => buttonsNow[button];
        public static bool GetMouseButtonDown(int button) => buttonsNow[button] && !buttonsBefore[button];
        public static bool GetMouseButtonUp(int button) => !buttonsNow[button] && buttonsBefore[button];
        public static bool anyKey => keysNow.Count > 0 || buttonsNow.Contains(true);
        public static bool anyKeyDown => !keysNow.IsSubsetOf(keysBefore) || Enumerable.Range(0, 3).Any(GetMouseButtonDown);

        public static void SetMousePosition(Vector3 position) => mousePosition = position;
        public static void SetMouseButton(int button, bool down) => buttons[button] = down;

        public static void SetKey(KeyCode key, bool down)
        {
            if (down)
            {
                keys.Add(key);
            }
            else
            {
                keys.Remove(key);
            }
        }

        /// <summary>
        /// The fingers now on the screen, by fingerId and position; the phase is worked out per
        /// frame (Began, Moved, Stationary, and Ended for a finger that is gone).
        /// </summary>
        public static void SetTouches(params Touch[] fingers) => touchesSet = fingers;

        internal static void NextFrame()
        {
            keysBefore = keysNow;
            keysNow = new HashSet<KeyCode>(keys);
            buttonsBefore = buttonsNow;
            buttonsNow = (bool[])buttons.Clone();

            var now = new List<Touch>();
            foreach (Touch t in touchesSet)
            {
                Touch? before = touches.Where(b => b.fingerId == t.fingerId && b.phase != TouchPhase.Ended).Select(b => (Touch?)b).FirstOrDefault();
                Touch touch = t;
                // No finger is ever given TouchPhase.Canceled here, whereas Unity reports that
                // phase when the system cancels a touch.
                touch.phase = before == null ? TouchPhase.Began : before.Value.position == t.position ? TouchPhase.Stationary : TouchPhase.Moved;
                now.Add(touch);
            }
            foreach (Touch gone in touches.Where(b => b.phase != TouchPhase.Ended && !touchesSet.Any(t => t.fingerId == b.fingerId)))
            {
                Touch touch = gone;
                touch.phase = TouchPhase.Ended;
                now.Add(touch);
            }
            touches = now.ToArray();
        }

        internal static void Reset()
        {
            keys.Clear();
            keysNow.Clear();
            keysBefore.Clear();
            buttons = new bool[3];
            buttonsNow = new bool[3];
            buttonsBefore = new bool[3];
            touchesSet = touches = new Touch[0];
            mousePosition = Vector3.zero;
        }
    }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled
    }

    public enum KeyCode
    {
        None = 0,
        Backspace = 8,
        Tab = 9,
        Return = 13,
        Escape = 27,
        Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow = 273, DownArrow, RightArrow, LeftArrow
    }

    public static class Screen
    {
        /// <summary>
        /// The screen size is a fixed 1280 by 720 that the host can change, whereas Unity's
        /// Screen.width and Screen.height are read-only and follow the real window.
        /// </summary>
        public static int width { get; set; } = 1280;
        public static int height { get; set; } = 720;
        public static int sleepTimeout { get; set; }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Cursor
    {
        public static bool visible { get; set; } = true;
    }

    public static class Application
    {
        /// <summary>
        /// Writes a blank (black) PNG of the screen's size times superSize under the given name.
        /// </summary>
        public static void CaptureScreenshot(string filename, int superSize = 0)
        {
            // The file is written before this call returns and never holds a rendered image,
            // whereas Unity captures the frame once it has been rendered.
            int scale = Math.Max(superSize, 1), w = Screen.width * scale, h = Screen.height * scale;
            var pixels = new MemoryStream();
            using (var z = new ZLibStream(pixels, CompressionLevel.Fastest, true))
            {
                z.Write(new byte[(w * 3 + 1) * h]);
            }
            var header = new byte[13];
            BinaryPrimitives.WriteInt32BigEndian(header, w);
            BinaryPrimitives.WriteInt32BigEndian(header.AsSpan(4), h);
            header[8] = 8;
            header[9] = 2;
            using (var png = File.Create(filename))
            {
                png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
                Chunk(png, "IHDR", header);
                Chunk(png, "IDAT", pixels.ToArray());
                Chunk(png, "IEND", new byte[0]);
            }
        }

        private static void Chunk(Stream png, string type, byte[] data)
        {
            byte[] typed = Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
            uint crc = 0xFFFFFFFF;
            foreach (byte b in typed)
            {
                crc ^= b;
                for (int k = 0; k < 8; k++)
                {
                    crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
                }
            }
            var number = new byte[4];
            BinaryPrimitives.WriteInt32BigEndian(number, data.Length);
            png.Write(number);
            png.Write(typed);
            BinaryPrimitives.WriteUInt32BigEndian(number, ~crc);
            png.Write(number);
        }
    }
}
