// Stands in for an Android device: installs the app, starts its launcher activity, shows its screen
// as text and takes a user's input, one command a line.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml.Linq;
using Android.App;
using Android.Content.PM;
using Android.Content.Res;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;

namespace Android
{
    public class Device
    {
        /// <summary>
        /// Held by whatever runs on the UI thread: host input and RunOnUiThread.
        /// </summary>
        internal readonly object UiThread = new object();

        private readonly Activity m_Activity;
        private readonly string m_Title;
        private readonly Menu m_Menu = new Menu();

        internal Resources Resources { get; }
        internal PackageManager PackageManager { get; }
        internal InputMethodManager InputMethodManager { get; } = new InputMethodManager();
        internal AlertDialog Dialog { get; set; }
        internal List<string> Toasts { get; } = new List<string>();

        /// <summary>
        /// Installs the app built to that assembly's folder, with its own files folder under
        /// dataFolder, and starts its launcher activity.
        /// </summary>
        public Device(Assembly app, string dataFolder)
        {
            string buildFolder = Path.GetDirectoryName(app.Location);
            Type launcher = app.GetTypes().Single(type => type.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
            Resources = new Resources(app.GetType(launcher.Namespace + ".Resource"), Path.Combine(buildFolder, "Resources"));
            PackageManager = new PackageManager(XDocument.Load(Path.Combine(buildFolder, "Properties", "AndroidManifest.xml")).Root);

            // As on Android, the app's personal folder is its own files folder.
            string filesFolder = Directory.CreateDirectory(Path.Combine(dataFolder, PackageManager.PackageName, "files")).FullName;
            Environment.SetEnvironmentVariable("XDG_DOCUMENTS_DIR", filesFolder);

            m_Title = Resources.Resolve(launcher.GetCustomAttribute<ActivityAttribute>().Label);
            m_Activity = (Activity)Activator.CreateInstance(launcher);
            m_Activity.Device = this;
            lock (UiThread)
            {
                m_Activity.Create(null);
                m_Activity.OnCreateOptionsMenu(m_Menu);
            }
        }

        /// <summary>
        /// The showing dialog's view, else the activity's.
        /// </summary>
        private View Window
        {
            get { return Dialog != null ? Dialog.View : m_Activity.ContentView; }
        }

        /// <summary>
        /// Takes one command (menu ID, tap ID [ROW], type ID TEXT, button N; an empty line does
        /// nothing) and returns the screen after it.
        /// </summary>
        public string Input(string line)
        {
            lock (UiThread)
            {
                string[] words = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
                switch (words.FirstOrDefault())
                {
                    case null:
                        break;
                    case "menu":
                        m_Activity.OnOptionsItemSelected(m_Menu.Items.Single(item => item.ItemId == Resources.Id(words[1])));
                        break;
                    case "tap":
                        View tapped = words.Length > 2 ? ((ViewGroup)Window.Find(view => view is ListView)).Children[int.Parse(words[2])] : Window;
                        FindView(tapped, words[1]).PerformClick();
                        break;
                    case "type":
                        var field = (EditText)FindView(Window, words[1]);
                        field.Text = words.Length > 2 ? words[2] : string.Empty;
                        InputMethodManager.ShownFor = field.WindowToken;
                        break;
                    case "button":
                        (Dialog ?? throw new ArgumentException("No dialog is showing")).Press(int.Parse(words[1]));
                        break;
                    default:
                        throw new ArgumentException("Unknown command: " + line);
                }
                return Screen();
            }
        }

        private View FindView(View root, string id)
        {
            return root?.FindViewById<View>(Resources.Id(id)) ?? throw new ArgumentException("No view " + id + " on the screen");
        }

        private string Screen()
        {
            var screen = new StringBuilder();
            screen.AppendLine(m_Title + "    menu: " + string.Join(", ", m_Menu.Items.Select(item => Resources.Name(item.ItemId))));
            ShowView(screen, m_Activity.ContentView, string.Empty);
            if (Dialog != null)
            {
                screen.AppendLine("dialog: " + Dialog.Title + Dialog.Message);
                if (Dialog.View != null)
                {
                    ShowView(screen, Dialog.View, "  ");
                }
                for (int button = 1; button <= 2; button++)
                {
                    if (Dialog.ButtonTexts[button - 1] != null)
                    {
                        screen.AppendLine("  button " + button + ": " + Dialog.ButtonTexts[button - 1]);
                    }
                }
            }
            Toasts.ForEach(toast => screen.AppendLine("toast: " + toast));
            Toasts.Clear();
            screen.AppendLine("keyboard: " + (InputMethodManager.ShownFor != null ? "up" : "hidden"));
            return screen.ToString();
        }

        /// <summary>
        /// A line a view with an id (and its text, or its hint in brackets while empty); a list's
        /// rows numbered.
        /// </summary>
        private void ShowView(StringBuilder screen, View view, string indent)
        {
            if (view.Id != 0)
            {
                screen.Append(indent + Resources.Name(view.Id));
                if (view is TextView text)
                {
                    screen.Append(": " + (text.Text.Length == 0 && text.Hint != null ? "(" + text.Hint + ")" : text.Text));
                }
                screen.AppendLine();
                indent += "  ";
            }
            List<View> children = (view as ViewGroup)?.Children ?? new List<View>();
            for (int i = 0; i < children.Count; i++)
            {
                if (view is ListView)
                {
                    screen.AppendLine(indent + "row " + i);
                }
                ShowView(screen, children[i], view is ListView ? indent + "  " : indent);
            }
        }
    }
}
