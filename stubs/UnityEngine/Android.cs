// Stand-in for the Android device: answers UnityPlayer.currentActivity.getPackageManager()
// .getLaunchIntentForPackage(id) with an intent only for packages the device has installed.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        /// <summary>The packages installed on the stand-in device.</summary>
        public static readonly HashSet<string> InstalledPackages = new HashSet<string>();

        readonly string className;

        /// <summary>
        /// Arguments are ignored; only the class name is kept.
        /// </summary>
        public AndroidJavaObject(string className, params object[] args) { this.className = className; }

        public T GetStatic<T>(string fieldName)
        {
            object value = className == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity" ? new AndroidJavaObject("android.app.Activity") : null;
            return (T)value;
        }

        /// <summary>
        /// Other methods just return null, unlike Unity, which calls into Java.
        /// </summary>
        public T Call<T>(string methodName, params object[] args)
        {
            object value = null;
            if (methodName == "getPackageManager") value = new AndroidJavaObject("android.content.pm.PackageManager");
            if (methodName == "getLaunchIntentForPackage" && InstalledPackages.Contains((string)args[0])) value = new AndroidJavaObject("android.content.Intent");
            return (T)value;
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
