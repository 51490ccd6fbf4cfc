using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using Android.App;
using Android.Views;
using Android.Widget;

namespace StartPlayerAndroid
{
    /// <summary>
    /// List adapter over the saved player names, persisted as an XML-serialized List&lt;string&gt;
    /// at the given path. Names are kept unique and non-empty by Add.
    /// </summary>
    class PlayersAdapter : BaseAdapter<string>
    {
        private readonly Activity m_Context;
        private string m_PlayersFilePath;
        private List<string> m_Players;
        private readonly XmlSerializer m_Serializer;

        /// <summary>
        /// Raised when a row's remove button is tapped; the adapter does not remove the player
        /// itself, the listener decides.
        /// </summary>
        public event EventHandler<RemoveClickEventArgs> RemoveClick;

        public List<string> Players
        {
            get { return m_Players; }
        }

        public PlayersAdapter(Activity context, string playersFilePath)
        {
            m_Context = context;
            m_PlayersFilePath = playersFilePath;
            m_Players = new List<string>();
            m_Serializer = new XmlSerializer(typeof(List<string>));
        }

        /// <summary>
        /// Rejects null, empty and already-present names with an exception carrying a localized
        /// message; comparison is exact, so case differences count as distinct names.
        /// </summary>
        public void Add(string player)
        {
            if (string.IsNullOrEmpty(player))
            {
                throw new Exception(m_Context.Resources.GetText(Resource.String.NewPlayerNameEmpty));
            }

            if (m_Players.Contains(player))
            {
                throw new Exception(m_Context.Resources.GetText(Resource.String.NewPlayerNameExists));
            }

            m_Players.Add(player);
            NotifyDataSetChanged();
        }

        /// <summary>
        /// Throws if the name is absent rather than silently ignoring it, so callers see a message.
        /// </summary>
        public void Remove(string player)
        {
            if (!m_Players.Contains(player))
            {
                throw new Exception(m_Context.Resources.GetText(Resource.String.RemovePlayerDoesNotExist));
            }

            m_Players.Remove(player);
            NotifyDataSetChanged();
        }
        /// <summary>
        /// A missing file leaves the current list untouched; a malformed file makes Deserialize
        /// throw, which the caller reports.
        /// </summary>
        public void LoadPlayers()
        {
            if (File.Exists(m_PlayersFilePath))
            {
                using (FileStream stream = new FileStream(m_PlayersFilePath, FileMode.Open))
                {
                    // Replaces the list instance, so any reference taken from Players before
                    // loading keeps pointing at the old list.
                    m_Players = (List<string>)(m_Serializer.Deserialize(stream));
                    NotifyDataSetChanged();
                }
            }
        }

        /// <summary>
        /// FileMode.Create truncates an existing file, so the whole list is rewritten on every
        /// save.
        /// </summary>
        public void SavePlayers()
        {
            using (FileStream stream = new FileStream(m_PlayersFilePath, FileMode.Create))
            {
                m_Serializer.Serialize(stream, m_Players);
            }
        }

        #region Implementation of BaseAdapter

        /// <summary>
        /// Ids are positions, so they shift when a player is removed.
        /// </summary>
        public override long GetItemId(int position)
        {
            return position;
        }

        public override string this[int position]
        {
            get { return m_Players[position]; }
        }

        public override int Count
        {
            get { return m_Players.Count; }
        }

        /// <summary>
        /// Rows are recycled: the click handler is attached only when a row is first inflated,
        /// while the tag is refreshed on every call so a reused button reports its current
        /// position.
        /// </summary>
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View view = convertView;
            if (view == null) // otherwise create a new one
            {
                view = m_Context.LayoutInflater.Inflate(Resource.Layout.PlayerItem, null);
                var button = view.FindViewById<ImageButton>(Resource.Id.buttonRemove);
                button.Click += OnButtonRemoveClick;
            }

            var text = view.FindViewById<TextView>(Resource.Id.textViewPlayerName);
            text.Text = m_Players[position];

            var buttonRemove = view.FindViewById<ImageButton>(Resource.Id.buttonRemove);
            buttonRemove.Tag = position;

            return view;
        }

        private void OnButtonRemoveClick(object sender, EventArgs e)
        {
            // Resolves the name from the position tag at click time; the tag must be set by
            // GetView before any click.
            TriggerRemoveClick(new RemoveClickEventArgs(m_Players[(int)((ImageButton)sender).Tag]));
        }

        private void TriggerRemoveClick(RemoveClickEventArgs eventArgs)
        {
            if (RemoveClick != null)
            {
                RemoveClick(this, eventArgs);
            }
        }

        #endregion
    }
}
