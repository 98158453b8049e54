// Plain stand-in of the Unity engine for this .NET build: time, logging, application, input (headless),
// PlayerPrefs (a key=value file), assets (named placeholders), Android bridges (do nothing), attributes,
// and the Unity IAP data types that the iOS purchase code reads.
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    // Advanced by FrameLoop.Step; time and deltaTime are scaled by timeScale, realtimeSinceStartup is not.
    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static int frameCount { get; private set; }
        /// <summary>
        /// Sums only the unscaled steps passed to Advance, not the wall clock Unity reads, so time
        /// spent between frames is never counted.
        /// </summary>
        public static float realtimeSinceStartup { get; private set; }
        public static float timeScale = 1f;

        internal static void Advance(float dt)
        {
            frameCount++;
            deltaTime = dt * timeScale;
            time += deltaTime;
            realtimeSinceStartup += dt;
        }
    }

    public enum LogType { Error, Assert, Warning, Log, Exception }

    // Logs go to standard error, so that standard output carries only the screen.
    public static class Debug
    {
        public static void Log(object message) { Console.Error.WriteLine(message); }
        public static void LogFormat(string format, params object[] args) { Console.Error.WriteLine(format, args); }
        public static void LogWarning(object message) { Console.Error.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
        public static void LogException(Exception e) { FrameLoop.LastException = e; Console.Error.WriteLine("Exception: " + e); }
    }

    public static class Application
    {
        /// <summary>
        /// A fixed name; Unity returns the product name set in the project's player settings.
        /// </summary>
        public static string productName { get { return "Game"; } }

        // As in Unity's editor, the project's Assets folder: the first "Assets" found from the working
        // directory upwards, then from the program's directory upwards.
        static string sDataPath;

        public static string dataPath
        {
            get { return sDataPath ?? (sDataPath = FindAssets(Directory.GetCurrentDirectory()) ?? FindAssets(AppContext.BaseDirectory) ?? Path.GetFullPath("Assets")); }
            set { sDataPath = value; }
        }

        public static string streamingAssetsPath { get { return dataPath + "/StreamingAssets"; } }

        static string FindAssets(string dir)
        {
            for (DirectoryInfo d = new DirectoryInfo(dir); d != null; d = d.Parent)
            {
                if (Directory.Exists(Path.Combine(d.FullName, "Assets"))) return Path.Combine(d.FullName, "Assets").Replace('\\', '/');
            }
            return null;
        }

        // Set by Quit; FrameLoop.Run ends when it is set.
        public static bool QuitRequested { get; private set; }

        public static void Quit() { QuitRequested = true; }
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed size; Unity reports the current screen or window size.
        /// </summary>
        public static int width { get { return 1280; } }
        public static int height { get { return 720; } }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public TouchPhase phase;
    }

    // Headless: no pointer, no touches.
    public static class Input
    {
        public static Vector3 mousePosition { get { return Vector3.zero; } }
        public static int touchCount { get { return 0; } }
        public static bool GetMouseButtonDown(int button) { return false; }
        public static Touch GetTouch(int index) { throw new ArgumentException("Index out of bounds."); }
    }

    // A key=value text file (one pair a line, \n and \\ escaped), written on every change.
    public static class PlayerPrefs
    {
        static Dictionary<string, string> sValues;
        static string sFilePath = "PlayerPrefs.txt";

        public static string FilePath
        {
            get { return sFilePath; }
            set { sFilePath = value; sValues = null; }
        }

        static Dictionary<string, string> Values
        {
            get
            {
                if (sValues != null) return sValues;
                sValues = new Dictionary<string, string>();
                if (File.Exists(sFilePath))
                {
                    foreach (string line in File.ReadAllLines(sFilePath, Encoding.UTF8))
                    {
                        int eq = line.IndexOf('=');
                        if (eq > 0) sValues[line.Substring(0, eq)] = line.Substring(eq + 1).Replace("\\n", "\n").Replace("\\\\", "\\");
                    }
                }
                return sValues;
            }
        }

        public static string GetString(string key, string defaultValue = "")
        {
            string v;
            return Values.TryGetValue(key, out v) ? v : defaultValue;
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            int v;
            // Any stored string that parses as an int is returned, whereas Unity keeps int and
            // string values apart, so there GetInt on a key set by SetString gives the default.
            return int.TryParse(GetString(key, null), out v) ? v : defaultValue;
        }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void DeleteKey(string key) { Values.Remove(key); Save(); }
        public static void SetString(string key, string value) { Values[key] = value ?? ""; Save(); }
        public static void SetInt(string key, int value) { SetString(key, value.ToString()); }

        public static void Save()
        {
            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<string, string> kv in Values)
            {
                sb.Append(kv.Key).Append('=').Append(kv.Value.Replace("\\", "\\\\").Replace("\n", "\\n")).Append('\n');
            }
            File.WriteAllText(sFilePath, sb.ToString(), Encoding.UTF8);
        }
    }

    public static class SystemInfo
    {
        // Stable for a machine and user.
        public static string deviceUniqueIdentifier
        {
            get
            {
                using (MD5 md5 = MD5.Create())
                {
                    byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName));
                    return BitConverter.ToString(hash).Replace("-", "").ToLowerInvariant();
                }
            }
        }
    }

    public sealed class SerializeField : Attribute { }

    public sealed class HideInInspector : Attribute { }

    public sealed class TooltipAttribute : Attribute
    {
        /// <summary>
        /// The text is dropped; Unity's attribute keeps it in its tooltip field.
        /// </summary>
        public TooltipAttribute(string tooltip) { }
    }

    public sealed class RangeAttribute : Attribute
    {
        /// <summary>
        /// min and max are dropped; Unity's attribute keeps them in fields of those names.
        /// </summary>
        public RangeAttribute(float min, float max) { }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        /// <summary>
        /// The type is ignored and AddComponent adds nothing for it, whereas Unity adds the
        /// required component when it is missing.
        /// </summary>
        public RequireComponent(Type requiredComponent) { }
    }

    // Assets are named placeholders: art is blank.
    public class TextAsset : Object
    {
        readonly byte[] mBytes;

        public TextAsset(string name, byte[] bytes) { mName = name; mBytes = bytes; }

        public string text { get { return Encoding.UTF8.GetString(mBytes); } }
        public byte[] bytes { get { return mBytes; } }
    }

    public class Sprite : Object
    {
        public Sprite(string name) { mName = name; }

        /// <summary>
        /// Keeps only the texture's name and ignores rect and pivot; Unity builds the sprite from
        /// that region of the texture with that pivot.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite(texture.name); }
    }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class Material : Object
    {
        readonly Dictionary<string, float> mFloats = new Dictionary<string, float>();

        public Material(string name) { mName = name; }

        public Color color = Color.white;
        public void SetFloat(string name, float value) { mFloats[name] = value; }
    }

    public class WWWForm
    {
    }

    public static class GUILayout
    {
        /// <summary>
        /// Always false; Unity returns true when the button is clicked.
        /// </summary>
        public static bool Button(string text) { return false; }
    }

    // No Java runtime: these do nothing and answer default values (a Java object answer is another
    // do-nothing object, so that callers chaining calls on it never meet null).
    public class AndroidJavaObject : IDisposable
    {
        public AndroidJavaObject(string className, params object[] args) { }

        public void Call(string methodName, params object[] args) { }
        public T Call<T>(string methodName, params object[] args) { return Nothing<T>(); }
        public void CallStatic(string methodName, params object[] args) { }
        public T CallStatic<T>(string methodName, params object[] args) { return Nothing<T>(); }
        public T GetStatic<T>(string fieldName) { return Nothing<T>(); }
        public void Dispose() { }

        static T Nothing<T>()
        {
            return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(string.Empty) : default(T);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }

    public class AndroidJavaProxy
    {
        public AndroidJavaProxy(string javaInterface) { }
    }
}

namespace UnityEngine.Purchasing
{
    public class ProductDefinition
    {
        public string id { get; set; }
    }

    public class Product
    {
        public ProductDefinition definition { get; set; }
        public string receipt { get; set; }
        public bool availableToPurchase { get; set; }
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; set; }
    }

    public class ProductCollection
    {
        public readonly List<Product> all = new List<Product>();

        public Product WithID(string id) { return all.Find(p => p.definition.id == id); }
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
        void ConfirmPendingPurchase(Product product);
    }
}
