// Stands in for the Android platform (Android.Views, .InputMethods): a view tree inflated from the
// app's layout and menu files, clicks, and the soft keyboard.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Android.Content.Res;
using Android.Widget;

namespace Android.Views
{
    public enum SoftInput
    {
        StateHidden = 2
    }

    public class View
    {
        internal int Id { get; set; }
        public object Tag { get; set; }
        internal ViewGroup Parent { get; set; }

        public event EventHandler Click;

        /// <summary>
        /// Stands for the window the view is in: the root of its tree.
        /// </summary>
        public object WindowToken
        {
            get { return Parent == null ? this : Parent.WindowToken; }
        }

        public bool PerformClick()
        {
            if (Click == null)
            {
                return false;
            }
            Click(this, EventArgs.Empty);
            return true;
        }

        public T FindViewById<T>(int id) where T : View
        {
            return (T)Find(view => view.Id == id);
        }

        /// <summary>
        /// The first view of this tree, depth first, that matches.
        /// </summary>
        internal virtual View Find(Func<View, bool> match)
        {
            return match(this) ? this : null;
        }
    }

    public class ViewGroup : View
    {
        internal List<View> Children { get; } = new List<View>();

        internal void Add(View child)
        {
            child.Parent = this;
            Children.Add(child);
        }

        internal override View Find(Func<View, bool> match)
        {
            return base.Find(match) ?? Children.Select(child => child.Find(match)).FirstOrDefault(view => view != null);
        }
    }

    public class LayoutInflater
    {
        private readonly Resources m_Resources;

        internal LayoutInflater(Resources resources)
        {
            m_Resources = resources;
        }

        public View Inflate(int resource, ViewGroup root)
        {
            View view = Build(m_Resources.Load(resource));
            root?.Add(view);
            return view;
        }

        /// <summary>
        /// One view an element, of the Android.Widget class of its name.
        /// </summary>
        private View Build(XElement element)
        {
            var view = (View)Activator.CreateInstance(typeof(View).Assembly.GetType("Android.Widget." + element.Name.LocalName, true));
            string id = (string)element.Attribute(Resources.Android + "id");
            view.Id = id == null ? 0 : m_Resources.Id(id);
            if (view is TextView text)
            {
                text.Text = m_Resources.Resolve((string)element.Attribute(Resources.Android + "text")) ?? string.Empty;
                text.Hint = m_Resources.Resolve((string)element.Attribute(Resources.Android + "hint"));
            }
            foreach (XElement child in element.Elements())
            {
                ((ViewGroup)view).Add(Build(child));
            }
            return view;
        }
    }

    public interface IMenuItem
    {
        int ItemId { get; }
    }

    public interface IMenu
    {
        IList<IMenuItem> Items { get; }
    }

    internal class MenuItem : IMenuItem
    {
        public int ItemId { get; set; }
    }

    internal class Menu : IMenu
    {
        public IList<IMenuItem> Items { get; } = new List<IMenuItem>();
    }

    public class MenuInflater
    {
        private readonly Resources m_Resources;

        internal MenuInflater(Resources resources)
        {
            m_Resources = resources;
        }

        public void Inflate(int menuRes, IMenu menu)
        {
            foreach (XElement item in m_Resources.Load(menuRes).Elements("item"))
            {
                menu.Items.Add(new MenuItem { ItemId = m_Resources.Id((string)item.Attribute(Resources.Android + "id")) });
            }
        }
    }
}

namespace Android.Views.InputMethods
{
    public enum HideSoftInputFlags
    {
        None = 0
    }

    public class InputMethodManager
    {
        /// <summary>
        /// The window whose field the soft keyboard is up for, or null while it is hidden.
        /// </summary>
        internal object ShownFor { get; set; }

        public bool HideSoftInputFromWindow(object windowToken, HideSoftInputFlags flags)
        {
            bool hidden = ShownFor != null && ShownFor == windowToken;
            if (hidden)
            {
                ShownFor = null;
            }
            return hidden;
        }
    }
}
