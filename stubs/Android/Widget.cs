// Stands in for the Android platform (Android.Widget): text views, a list laid out through its
// adapter, and toasts shown on the device.
using System.Collections.Generic;
using Android.Content;
using Android.Views;

namespace Android.Widget
{
    public class TextView : View
    {
        public string Text { get; set; } = string.Empty;
        internal string Hint { get; set; }
    }

    public class EditText : TextView
    {
    }

    public class ImageButton : View
    {
    }

    public class LinearLayout : ViewGroup
    {
    }

    public class ListView : ViewGroup
    {
        private BaseAdapter m_Adapter;

        public BaseAdapter Adapter
        {
            get { return m_Adapter; }
            set
            {
                m_Adapter = value;
                m_Adapter.Changed += LayoutRows;
                LayoutRows();
            }
        }

        /// <summary>
        /// One row a position, each handing the row that stood there before back to the adapter.
        /// </summary>
        private void LayoutRows()
        {
            var rows = new List<View>();
            for (int position = 0; position < m_Adapter.Count; position++)
            {
                rows.Add(m_Adapter.GetView(position, position < Children.Count ? Children[position] : null, this));
            }
            Children.Clear();
            rows.ForEach(Add);
        }
    }

    public abstract class BaseAdapter
    {
        internal event System.Action Changed;

        public abstract int Count { get; }

        public abstract long GetItemId(int position);

        public abstract View GetView(int position, View convertView, ViewGroup parent);

        public void NotifyDataSetChanged()
        {
            Changed?.Invoke();
        }
    }

    public abstract class BaseAdapter<T> : BaseAdapter
    {
        public abstract T this[int position] { get; }
    }

    public enum ToastLength
    {
        Short,
        Long
    }

    public class Toast
    {
        private readonly Context m_Context;
        private readonly string m_Text;

        private Toast(Context context, string text)
        {
            m_Context = context;
            m_Text = text;
        }

        public static Toast MakeText(Context context, string text, ToastLength duration)
        {
            return new Toast(context, text);
        }

        public void Show()
        {
            m_Context.Device.Toasts.Add(m_Text);
        }
    }
}
