// Stands in for the Android platform (Android.Content, .Res, .PM): only the members that the app
// calls, working on the app's own resource files and manifest.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.Content.PM;
using Android.Content.Res;
using Android.Views.InputMethods;

namespace Android.Content
{
    public class Context
    {
        public const string InputMethodService = "input_method";

        internal Device Device { get; set; }

        public Resources Resources
        {
            get { return Device.Resources; }
        }

        public PackageManager PackageManager
        {
            get { return Device.PackageManager; }
        }

        public string PackageName
        {
            get { return Device.PackageManager.PackageName; }
        }

        public object GetSystemService(string name)
        {
            return name == InputMethodService ? Device.InputMethodManager : null;
        }
    }

    public class DialogClickEventArgs : EventArgs
    {
        /// <summary>
        /// As on Android: -1 for the dialog's button 1, -2 for button 2.
        /// </summary>
        public int Which { get; private set; }

        internal DialogClickEventArgs(int which)
        {
            Which = which;
        }
    }
}

namespace Android.Content.Res
{
    public class Resources
    {
        internal static readonly XNamespace Android = "http://schemas.android.com/apk/res/android";

        private readonly string m_Folder;
        // Each id of the app's generated Resource class, as "kind/name" (layout/Main, string/OK).
        private readonly Dictionary<int, string> m_Paths = new Dictionary<int, string>();
        private readonly Dictionary<string, string> m_Strings;

        internal Resources(Type resourceClass, string folder)
        {
            m_Folder = folder;
            foreach (Type kind in resourceClass.GetNestedTypes())
            {
                foreach (FieldInfo field in kind.GetFields(BindingFlags.Public | BindingFlags.Static))
                {
                    m_Paths[(int)field.GetValue(null)] = kind.Name.ToLowerInvariant() + "/" + field.Name;
                }
            }
            m_Strings = XDocument.Load(Path.Combine(folder, "values", "Strings.xml")).Root.Elements("string")
                .ToDictionary(e => "string/" + (string)e.Attribute("name"), e => e.Value);
        }

        public string GetString(int id)
        {
            return m_Strings[m_Paths[id]];
        }

        public string GetText(int id)
        {
            return GetString(id);
        }

        internal string Name(int id)
        {
            return m_Paths[id].Substring(m_Paths[id].IndexOf('/') + 1);
        }

        /// <summary>
        /// The number of an id given by name or as "@+id/name".
        /// </summary>
        internal int Id(string name)
        {
            string path = "id/" + name.Substring(name.IndexOf('/') + 1);
            foreach (KeyValuePair<int, string> resource in m_Paths)
            {
                if (resource.Value == path)
                {
                    return resource.Key;
                }
            }
            throw new ArgumentException("No id " + name);
        }

        internal XElement Load(int id)
        {
            return XDocument.Load(Path.Combine(m_Folder, m_Paths[id] + ".xml")).Root;
        }

        /// <summary>
        /// A "@string/name" value gives that string; any other value stays as it is.
        /// </summary>
        internal string Resolve(string value)
        {
            return value != null && value.StartsWith("@string/") ? m_Strings[value.Substring(1)] : value;
        }
    }
}

namespace Android.Content.PM
{
    [Flags]
    public enum ConfigChanges
    {
        KeyboardHidden = 0x20,
        Orientation = 0x80
    }

    public enum ScreenOrientation
    {
        Portrait = 1
    }

    public class PackageInfo
    {
        public string VersionName { get; internal set; }
    }

    public class PackageManager
    {
        private readonly XElement m_Manifest;

        internal PackageManager(XElement manifest)
        {
            m_Manifest = manifest;
        }

        internal string PackageName
        {
            get { return (string)m_Manifest.Attribute("package"); }
        }

        public PackageInfo GetPackageInfo(string packageName, int flags)
        {
            if (packageName != PackageName)
            {
                throw new ArgumentException("Package not installed: " + packageName);
            }
            return new PackageInfo { VersionName = (string)m_Manifest.Attribute(Resources.Android + "versionName") };
        }
    }
}
