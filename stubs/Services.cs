// Stand-ins for the outside services and devices that the scripts call, not the services
// themselves: analytics, the game services' achievements, the phone's cameras, Android's Java
// bridge, and the ads SDKs (whose types only have to exist). Each prints what it is given.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Firebase.Analytics
{
    /// <summary>Stands in for the analytics service: prints each event.</summary>
    public static class FirebaseAnalytics
    {
        public static void LogEvent(string name) => Console.WriteLine($"analytics: {name}");
    }
}

namespace UnityEngine.Advertisements
{
    /// <summary>Stands in for the ads service; the scripts only name its namespace.</summary>
    public static class Advertisement { }
}

namespace GoogleMobileAds.Api
{
    // Stand-ins for the ads SDK's types that src/GoogleMobileAds names; nothing uses them.
    public class AdRequest { }
    public class AdFailedToLoadEventArgs : EventArgs { }
    public class CustomNativeEventArgs : EventArgs { }
}

namespace UnityEngine
{
    /// <summary>Stands in for the game services' achievements: records and prints each report.</summary>
    public static class Social
    {
        public static readonly List<(string id, double progress)> reported = new List<(string, double)>();

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            reported.Add((achievementID, progress));
            Console.WriteLine($"achievement: {achievementID} {progress}");
            callback(true);
        }
    }

    public struct WebCamDevice
    {
        public string name { get; }
        public bool isFrontFacing { get; }
        internal WebCamDevice(string name, bool isFrontFacing) { this.name = name; this.isFrontFacing = isFrontFacing; }
    }

    /// <summary>Stands in for the phone's cameras: a back and a front one, listed in that order as on Android phones, whose frames the stand-in draws.</summary>
    public class WebCamTexture : Texture
    {
        public static WebCamDevice[] devices = new[] { new WebCamDevice("Back Camera", false), new WebCamDevice("Front Camera", true) };

        public bool isPlaying { get; private set; }
        int shownFrame;

        public WebCamTexture(string deviceName, int requestedWidth, int requestedHeight)
        {
            name = deviceName;
            width = requestedWidth;
            height = requestedHeight;
        }

        public void Play() => isPlaying = true;
        public void Pause() { shownFrame = Time.frameCount; isPlaying = false; }
        public void Stop() => isPlaying = false;

        /// <summary>The current frame: a gradient whose blue follows the frame count; paused, the frame it stopped on.</summary>
        public Color[] GetPixels()
        {
            float blue = (isPlaying ? Time.frameCount : shownFrame) % 60 / 60f;
            var pixels = new Color[width * height];
            for (int y = 0; y < height; y++)
                for (int x = 0; x < width; x++)
                    pixels[y * width + x] = new Color((float)x / width, (float)y / height, blue);
            return pixels;
        }
    }

    /// <summary>
    /// Stands in for Android's Java bridge: an object keeps its class, its arguments and the calls
    /// made on it; a call returns the object itself, as Java's builders do, and an activity's
    /// startActivity prints the intent it is handed.
    /// </summary>
    public class AndroidJavaObject
    {
        protected readonly string className;
        readonly object[] args;
        readonly List<string> calls = new List<string>();

        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
            this.args = args;
        }

        public void Call(string methodName, params object[] args)
        {
            calls.Add($"{methodName}({string.Join(", ", args)})");
            if (methodName == "startActivity") Console.WriteLine($"android: startActivity {args[0]}");
        }

        public T Call<T>(string methodName, params object[] args)
        {
            Call(methodName, args);
            return this is T self ? self : default;
        }

        public override string ToString() => $"{className}({string.Join(", ", args)})" + string.Concat(calls.Select(c => "." + c));
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        static readonly Dictionary<string, object> statics = new Dictionary<string, object>
        {
            ["android.content.Intent.ACTION_SEND"] = "android.intent.action.SEND",
            ["android.content.Intent.EXTRA_STREAM"] = "android.intent.extra.STREAM",
            ["android.content.Intent.EXTRA_SUBJECT"] = "android.intent.extra.SUBJECT",
            ["android.content.Intent.FLAG_GRANT_READ_URI_PERMISSION"] = 1,
            ["com.unity3d.player.UnityPlayer.currentActivity"] = new AndroidJavaObject("android.app.Activity"),
        };

        public AndroidJavaClass(string className) : base(className) { }

        public T GetStatic<T>(string fieldName) => (T)statics[className + "." + fieldName];

        /// <summary>A static factory, such as FileProvider.getUriForFile: a new object of this class made from the arguments.</summary>
        public T CallStatic<T>(string methodName, params object[] args) => (T)(object)new AndroidJavaObject(className, args);
    }
}
