// Device stand-in for the engine's Android bridge (AndroidJavaClass, AndroidJavaObject): just the
// Java classes and methods that the game calls. The installed packages come from the setting
// INSTALLED_PACKAGES (comma-separated); startActivity prints the intent. Anything else throws, as
// the bridge does.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AndroidJavaException : Exception
    {
        public AndroidJavaException(string message) : base(message) { }
    }

    public class AndroidJavaObject
    {
        internal readonly string kind;
        internal readonly Dictionary<string, object> fields = new Dictionary<string, object>();
        internal readonly List<object> items = new List<object>();

        internal AndroidJavaObject(string kind, bool known) { this.kind = kind; }
        /// <summary>
        /// The constructor arguments are ignored here, while the Android bridge passes them to the
        /// Java constructor.
        /// </summary>
        public AndroidJavaObject(string className, params object[] args) : this(className, true)
        {
            if (className != "android.content.Intent") throw new AndroidJavaException("java.lang.ClassNotFoundException: " + className);
        }

        public T Get<T>(string fieldName)
        {
            object v;
            if (!fields.TryGetValue(fieldName, out v)) throw new AndroidJavaException("java.lang.NoSuchFieldError: " + fieldName);
            return (T)v;
        }
        /// <summary>
        /// GetStatic reads the same table as Get here, whereas the bridge reads a static Java
        /// field, kept apart from instance fields.
        /// </summary>
        public T GetStatic<T>(string fieldName) { return Get<T>(fieldName); }
        public T Call<T>(string methodName, params object[] args) { return (T)Run(methodName, args); }
        public void Call(string methodName, params object[] args) { Run(methodName, args); }
        public T CallStatic<T>(string methodName, params object[] args) { return (T)Run(methodName, args); }

        object Run(string method, object[] args)
        {
            switch (kind + "." + method)
            {
                case "activity.getPackageManager":
                    return new AndroidJavaObject("packageManager", true);
                // The flags argument of getInstalledPackages is ignored here.
                case "packageManager.getInstalledPackages":
                    var list = new AndroidJavaObject("list", true);
                    foreach (var name in (Environment.GetEnvironmentVariable("INSTALLED_PACKAGES") ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries))
                    {
                        var info = new AndroidJavaObject("packageInfo", true);
                        info.fields["packageName"] = name.Trim();
                        list.items.Add(info);
                    }
                    return list;
                case "list.size":
                    return items.Count;
                case "list.get":
                    return items[(int)args[0]];
                case "android.net.Uri.parse":
                    var uri = new AndroidJavaObject("uri", true);
                    uri.fields["string"] = args[0];
                    return uri;
                case "android.content.Intent.setAction":
                    fields["action"] = args[0];
                    return this;
                case "android.content.Intent.setType":
                    fields["type"] = args[0];
                    return this;
                case "android.content.Intent.putExtra":
                    fields["extra " + args[0]] = args[1];
                    return this;
                case "activity.startActivity":
                    var intent = (AndroidJavaObject)args[0];
                    Console.WriteLine("startActivity " + string.Join("; ", intent.fields.Select(f => f.Key + "=" + f.Value)));
                    return null;
            }
            throw new AndroidJavaException("java.lang.NoSuchMethodError: " + method);
        }

        public override string ToString() { return kind == "uri" ? (string)fields["string"] : kind; }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className, true)
        {
            if (className == "com.unity3d.player.UnityPlayer")
                fields["currentActivity"] = new AndroidJavaObject("activity", true);
            else if (className == "android.content.Intent")
            {
                fields["ACTION_SEND"] = "android.intent.action.SEND";
                foreach (var extra in new[] { "STREAM", "TEXT", "SUBJECT" }) fields["EXTRA_" + extra] = "android.intent.extra." + extra;
            }
            else if (className != "android.net.Uri")
                throw new AndroidJavaException("java.lang.ClassNotFoundException: " + className);
        }
    }
}
