// Stands in for the Android platform (Android.App, .OS, .Runtime): the activity and its dialogs,
// on the device of Device.cs.
using System;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public bool MainLauncher { get; set; }
        public string Icon { get; set; }
        public ConfigChanges ConfigurationChanges { get; set; }
        public ScreenOrientation ScreenOrientation { get; set; }
        public SoftInput WindowSoftInputMode { get; set; }
    }

    public class Activity : Context
    {
        internal View ContentView { get; private set; }

        public LayoutInflater LayoutInflater
        {
            get { return new LayoutInflater(Resources); }
        }

        public MenuInflater MenuInflater
        {
            get { return new MenuInflater(Resources); }
        }

        internal void Create(Bundle savedInstanceState)
        {
            OnCreate(savedInstanceState);
        }

        protected virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        public void SetContentView(int layoutResId)
        {
            ContentView = LayoutInflater.Inflate(layoutResId, null);
        }

        public T FindViewById<T>(int id) where T : View
        {
            return ContentView.FindViewById<T>(id);
        }

        public virtual bool OnCreateOptionsMenu(IMenu menu)
        {
            return false;
        }

        public virtual bool OnOptionsItemSelected(IMenuItem item)
        {
            return false;
        }

        /// <summary>
        /// Runs the action on the device's one UI thread, which host input takes too.
        /// </summary>
        public void RunOnUiThread(Action action)
        {
            lock (Device.UiThread)
            {
                action();
            }
        }
    }

    public class AlertDialog
    {
        public class Builder
        {
            private readonly Context m_Context;

            public Builder(Context context)
            {
                m_Context = context;
            }

            public AlertDialog Create()
            {
                return new AlertDialog(m_Context);
            }
        }

        private readonly Context m_Context;

        internal string Title { get; private set; }
        internal string Message { get; private set; }
        internal View View { get; private set; }
        internal string[] ButtonTexts { get; } = new string[2];
        private readonly EventHandler<DialogClickEventArgs>[] m_Handlers = new EventHandler<DialogClickEventArgs>[2];

        private AlertDialog(Context context)
        {
            m_Context = context;
        }

        public void SetTitle(int titleId)
        {
            Title = m_Context.Resources.GetString(titleId);
        }

        public void SetMessage(string message)
        {
            Message = message;
        }

        public void SetView(View view)
        {
            View = view;
        }

        public void SetButton(string text, EventHandler<DialogClickEventArgs> handler)
        {
            ButtonTexts[0] = text;
            m_Handlers[0] = handler;
        }

        public void SetButton2(string text, EventHandler<DialogClickEventArgs> handler)
        {
            ButtonTexts[1] = text;
            m_Handlers[1] = handler;
        }

        public void Show()
        {
            m_Context.Device.Dialog = this;
        }

        public T FindViewById<T>(int id) where T : View
        {
            return View?.FindViewById<T>(id);
        }

        /// <summary>
        /// Presses button 1 or 2: calls its handler, then dismisses the dialog.
        /// </summary>
        internal void Press(int button)
        {
            var handler = m_Handlers[button - 1] ?? throw new ArgumentException("The dialog has no button " + button);
            handler(this, new DialogClickEventArgs(-button));
            m_Context.Device.Dialog = null;
        }
    }
}

namespace Android.OS
{
    public class Bundle
    {
    }
}

namespace Android.Runtime
{
    public static class ResourceIdManager
    {
        /// <summary>
        /// Nothing to update: the app's ids are the fixed values of its Resource class.
        /// </summary>
        public static void UpdateIdValues()
        {
        }
    }
}
