using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using System.Linq;

namespace StartPlayerAndroid
{
    [Activity(Label = "@string/ApplicationName", MainLauncher = true, Icon = "@drawable/Icon", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.KeyboardHidden, ScreenOrientation = ScreenOrientation.Portrait, WindowSoftInputMode = SoftInput.StateHidden)]
    public class MainActivity : Activity
    {
        /// <summary>
        /// 200 frames at 10 ms apart give an animation of at least two seconds before the result
        /// appears.
        /// </summary>
        private const int NUM_RANDOM_PLAYER_NAMES = 200;
        private const int MILLISECONDS_BETWEEN_PLAYER_NAMES = 10;
        private const string PREVIOUS_PLAYER_NAMES_FILENAME = "players.xml";

        private Random m_Random;
        private bool m_Randomizing;
        private string m_PreviousPlayerNamesFilePath;

        private PlayersAdapter m_PlayersAdapter;
        private ListView m_ListViewPlayerNames;
        private TextView m_TextViewPlayerName;
        private AlertDialog m_AddPlayerDialog;
        private AlertDialog m_InfoDialog;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.Main);

            m_Random = new Random();
            // Stored in the app's personal folder so the list survives restarts.
            m_PreviousPlayerNamesFilePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), PREVIOUS_PLAYER_NAMES_FILENAME);
            m_PlayersAdapter = new PlayersAdapter(this, m_PreviousPlayerNamesFilePath);
            m_PlayersAdapter.RemoveClick += OnRemovePlayerClick;

            // A load failure is shown as a toast and the app starts with an empty list instead of
            // crashing.
            try
            {
                m_PlayersAdapter.LoadPlayers();
            }
            catch (Exception ex)
            {
                ShowShortToast(ex.Message);
            }

            m_ListViewPlayerNames = FindViewById<ListView>(Resource.Id.listViewPlayerNames);
            m_ListViewPlayerNames.Adapter = m_PlayersAdapter;

            m_TextViewPlayerName = FindViewById<TextView>(Resource.Id.textViewPlayerName);
            m_TextViewPlayerName.Click += OnPlayerNameClick;

            BuildNewPlayerDialog();
            BuildInfoDialog();

            // Two players are the minimum for a draw; otherwise the layout's default text stays.
            if (m_PlayersAdapter.Players.Count >= 2)
            {
                m_TextViewPlayerName.Text = Resources.GetText(Resource.String.GenerateStartPlayer);
            }
        }
        
        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.ActionBar, menu);
            return true;
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                case Resource.Id.menu_add:
                    m_AddPlayerDialog.Show();
                    break;

                case Resource.Id.menu_info:
                    m_InfoDialog.Show();
                    break;
            }

            return true;
        }

        #region Private methods

        private void ShowShortToast(string text)
        {
            Toast toast = Toast.MakeText(this, text, ToastLength.Short);
            toast.Show();
        }

        private void BuildNewPlayerDialog()
        {
            m_AddPlayerDialog = new AlertDialog.Builder(this).Create();
            m_AddPlayerDialog.SetTitle(Resource.String.AddPlayerTitle);
            m_AddPlayerDialog.SetView(LayoutInflater.Inflate(Resource.Layout.AddPlayerDialog, null));

            m_AddPlayerDialog.SetButton(Resources.GetString(Resource.String.OK), OnShowNewPlayerDialogOk);
            m_AddPlayerDialog.SetButton2(Resources.GetString(Resource.String.Cancel), OnShowNewPlayerDialogCancel);
        }

        private void OnShowNewPlayerDialogOk(object sender, DialogClickEventArgs e)
        {
            var editTextPlayerName = m_AddPlayerDialog.FindViewById<EditText>(Resource.Id.editTextPlayerName);
            // Names are upper-cased before adding, so the duplicate check is effectively
            // case-insensitive.
            AddPlayer(editTextPlayerName.Text.ToUpper());
            editTextPlayerName.Text = string.Empty;
            HideSoftKeyBoard();
        }

        private void OnShowNewPlayerDialogCancel(object sender, DialogClickEventArgs e)
        {
            var editTextPlayerName = m_AddPlayerDialog.FindViewById<EditText>(Resource.Id.editTextPlayerName);
            editTextPlayerName.Text = string.Empty;
            HideSoftKeyBoard();
        }

        private void HideSoftKeyBoard()
        {
            EditText editTextPlayerName = m_AddPlayerDialog.FindViewById<EditText>(Resource.Id.editTextPlayerName);
            InputMethodManager inputMethodManager = (InputMethodManager)GetSystemService(InputMethodService);
            inputMethodManager.HideSoftInputFromWindow(editTextPlayerName.WindowToken, HideSoftInputFlags.None);
        }

        private void BuildInfoDialog()
        {
            m_InfoDialog = new AlertDialog.Builder(this).Create();
            m_InfoDialog.SetMessage(string.Format(Resources.GetString(Resource.String.InfoText), PackageManager.GetPackageInfo(PackageName, 0).VersionName));
            m_InfoDialog.SetButton(Resources.GetString(Resource.String.OK), OnShowInfoDialogOk);
        }

        private void OnShowInfoDialogOk(object sender, DialogClickEventArgs e)
        {
        }

        /// <summary>
        /// Saving happens only after a successful Add, so a rejected name never rewrites the file.
        /// The label is updated even after a failed add.
        /// </summary>
        private void AddPlayer(string newPlayerName)
        {
            try
            {
                m_PlayersAdapter.Add(newPlayerName);
                m_PlayersAdapter.SavePlayers();
            }
            catch (Exception ex)
            {
                ShowShortToast(ex.Message);
            }

            if (m_PlayersAdapter.Players.Count >= 2)
            {
                m_TextViewPlayerName.Text = Resources.GetText(Resource.String.GenerateStartPlayer);
            }
        }

        /// <summary>
        /// The list is saved only after a successful removal; dropping below two players restores
        /// the prompt text.
        /// </summary>
        private void OnRemovePlayerClick(object sender, RemoveClickEventArgs e)
        {
            try
            {
                m_PlayersAdapter.Remove(e.Player);
                m_PlayersAdapter.SavePlayers();
            }
            catch (Exception ex)
            {
                ShowShortToast(ex.Message);
            }

            if (m_PlayersAdapter.Players.Count < 2)
            {
                m_TextViewPlayerName.Text = Resources.GetText(Resource.String.TwoOrMorePlayers);
            }
        }

        /// <summary>
        /// The flag stops a second tap from starting another animation while one is running.
        /// </summary>
        private void OnPlayerNameClick(object sender, EventArgs e)
        {
            var lastPlayerList = m_PlayersAdapter.Players;
            if (lastPlayerList.Count >= 2 && !m_Randomizing)
            {
                m_Randomizing = true;
                // Runs off the UI thread because the animation sleeps between frames; text updates
                // are marshalled back with RunOnUiThread.
                ThreadPool.QueueUserWorkItem(o => GenerateStartPlayer());
            }
        }

        /// <summary>
        /// The flag is cleared in finally so a failure in the worker never leaves taps blocked.
        /// </summary>
        private void GenerateStartPlayer()
        {
            try
            {
                var players = m_PlayersAdapter.Players;
                AnimateRandomization(players);
                // The winner is drawn independently of the animation frames, so the last frame
                // shown does not hint at the result.
                int newPlayerIndex = m_Random.Next(players.Count);
                RunOnUiThread(() => m_TextViewPlayerName.Text = players[newPlayerIndex]);
            }
            finally
            {
                m_Randomizing = false;
            }
        }

        private void AnimateRandomization(List<string> players)
        {
            // Creates a List<List<char>> representing each "place" of the strings.
            // For example (FOO, BAR, BAZ), will be converted to (FBB, OAA, ORZ)
            List<List<char>> lettersInPlayers = GetLetters(players);

            for (int i = 0; i < NUM_RANDOM_PLAYER_NAMES; i++)
            {
                string randomNames = GenerateRandomPlayerName(lettersInPlayers, players);
                RunOnUiThread(() => m_TextViewPlayerName.Text = randomNames);
                Thread.Sleep(MILLISECONDS_BETWEEN_PLAYER_NAMES);
            }
        }

        /// <summary>
        /// Creates a List of a List of chars representing each "place" of the strings in 'words'.
        /// For example (FOO, BAR, BAZ), will become "FBB", "OAA", "ORZ".
        /// </summary>
        private List<List<char>> GetLetters(List<string> words)
        {
            // Column i collects the i-th letter of every name long enough to have one, so later
            // columns are shorter. For (ANNA, BO): columns are (A,B), (N,O), (N), (A).
            var lettersInWords = new List<List<char>>();
            foreach (string word in words)
            {
                for (int i = 0; i < word.Length; i++)
                {
                    if (lettersInWords.Count <= i)
                    {
                        lettersInWords.Add(new List<char>());
                    }
                    lettersInWords[i].Add(word[i]);
                }
            }

            return lettersInWords;
        }

        private string GenerateRandomPlayerName(List<List<char>> lettersInPlayers, List<string> players)
        {
            StringBuilder sb = new StringBuilder();
            // The frame length is copied from a random real name, so every column index used
            // exists and has at least one letter.
            int lengthOfAnPlayer = players[m_Random.Next(players.Count)].Length;
            for (int i = 0; i < lengthOfAnPlayer; i++)
            {
                // This will ensure that the letters all come from places where there are
                // letters in players, and will cover for strings of different lengths
                int letterIndex = m_Random.Next(lettersInPlayers[i].Count);
                sb.Append(lettersInPlayers[i][letterIndex]);
            }

            return sb.ToString();
        }

        #endregion
    }
}
