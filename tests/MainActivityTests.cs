using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Android;
using Xunit;

namespace StartPlayerAndroid.Tests
{
    /// <summary>
    /// Each job run as a user would, on the device stand-in. The device sets process-wide state
    /// (the personal folder), so these tests stay in one class, which xunit runs one at a time.
    /// </summary>
    public class MainActivityTests : IDisposable
    {
        private const string TwoOrMorePlayers = "Add two or more players to draw who starts";
        private const string GenerateStartPlayer = "Tap here to draw who starts";

        private readonly string m_DataFolder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        public void Dispose()
        {
            Directory.Delete(m_DataFolder, true);
        }

        private Device Start()
        {
            return new Device(typeof(MainActivity).Assembly, m_DataFolder);
        }

        private static string PlayersPath
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "players.xml"); }
        }

        private static string PlayersFile
        {
            get { return File.ReadAllText(PlayersPath); }
        }

        private static string Add(Device device, string name)
        {
            device.Input("menu menu_add");
            device.Input("type editTextPlayerName " + name);
            return device.Input("button 1");
        }

        private static string Label(string screen)
        {
            return screen.Split('\n').First(line => line.StartsWith("textViewPlayerName: ")).Substring(20).TrimEnd();
        }

        /// <summary>
        /// Waits until the label has stood still for far longer than an animation frame.
        /// </summary>
        private static string SettledLabel(Device device, ISet<string> seen)
        {
            var clock = Stopwatch.StartNew();
            var still = Stopwatch.StartNew();
            string label = Label(device.Input(string.Empty));
            while (still.ElapsedMilliseconds < 500)
            {
                Assert.True(clock.Elapsed < TimeSpan.FromSeconds(20), "The label never settled");
                Thread.Sleep(5);
                string now = Label(device.Input(string.Empty));
                seen.Add(now);
                if (now != label)
                {
                    label = now;
                    still.Restart();
                }
            }
            return label;
        }

        [Fact]
        public void Start_LoadsTheSavedList_AndStartsEmptyWhenTheFileIsNoList()
        {
            Device first = Start();
            Add(first, "anna");
            Add(first, "bo");

            string screen = Start().Input(string.Empty);
            Assert.Contains("row 0\n    textViewPlayerName: ANNA\n", screen);
            Assert.Contains("row 1\n    textViewPlayerName: BO\n", screen);
            Assert.Equal(GenerateStartPlayer, Label(screen));

            File.WriteAllText(PlayersPath, "not a list");
            screen = Start().Input(string.Empty);
            Assert.Contains("toast: There is an error in XML document", screen);
            Assert.DoesNotContain("row 0", screen);
            Assert.Equal(TwoOrMorePlayers, Label(screen));
        }

        [Fact]
        public void AddPlayer_ListsAndSavesTheNameUpperCased()
        {
            Device device = Start();
            device.Input("menu menu_add");
            Assert.Contains("keyboard: up", device.Input("type editTextPlayerName anna"));
            string screen = device.Input("button 1");
            Assert.Contains("row 0\n    textViewPlayerName: ANNA\n", screen);
            Assert.DoesNotContain("dialog:", screen);
            Assert.Contains("keyboard: hidden", screen);
            Assert.Contains("<string>ANNA</string>", PlayersFile);
            Assert.Equal(TwoOrMorePlayers, Label(screen));

            Assert.Equal(GenerateStartPlayer, Label(Add(device, "bo")));
        }

        [Fact]
        public void AddPlayer_RejectsEmptyAndExistingNames_AndCancelClearsTheField()
        {
            Device device = Start();
            Add(device, "anna");
            string saved = PlayersFile;

            Assert.Contains("toast: The name is empty", Add(device, string.Empty));
            string screen = Add(device, "Anna");
            Assert.Contains("toast: That player is already listed", screen);
            Assert.DoesNotContain("row 1", screen);
            Assert.Equal(saved, PlayersFile);

            device.Input("menu menu_add");
            device.Input("type editTextPlayerName bo");
            screen = device.Input("button 2");
            Assert.Contains("keyboard: hidden", screen);
            Assert.DoesNotContain("BO", screen);
            Assert.Contains("editTextPlayerName: (Player name)", device.Input("menu menu_add"));
        }

        [Fact]
        public void RemovePlayer_RemovesThePlayerNowInTheRow()
        {
            Device device = Start();
            Add(device, "anna");
            Add(device, "bo");
            Add(device, "cy");

            string screen = device.Input("tap buttonRemove 0");
            Assert.Contains("row 0\n    textViewPlayerName: BO\n", screen);
            Assert.Equal(GenerateStartPlayer, Label(screen));

            screen = device.Input("tap buttonRemove 0");
            Assert.Contains("row 0\n    textViewPlayerName: CY\n", screen);
            Assert.DoesNotContain("row 1", screen);
            Assert.Equal(TwoOrMorePlayers, Label(screen));
            Assert.DoesNotContain("ANNA", PlayersFile);
            Assert.DoesNotContain("BO", PlayersFile);
            Assert.Contains("<string>CY</string>", PlayersFile);
        }

        [Fact]
        public void DrawStartPlayer_AnimatesScrambledNamesAndEndsOnAPlayer_OnlyWithTwoOrMore()
        {
            Device device = Start();
            Add(device, "anna");
            device.Input("tap textViewPlayerName");
            Assert.Equal(TwoOrMorePlayers, SettledLabel(device, new HashSet<string>()));

            Add(device, "bo");
            var seen = new HashSet<string>();
            device.Input("tap textViewPlayerName");
            Assert.Contains(SettledLabel(device, seen), new[] { "ANNA", "BO" });
            Assert.Contains(seen, label => label != GenerateStartPlayer && label != "ANNA" && label != "BO");
        }

        [Fact]
        public void Info_ShowsTheVersionAndCloses()
        {
            Device device = Start();
            Assert.Contains("dialog: Start Player, version 1.0\n", device.Input("menu menu_info"));
            Assert.DoesNotContain("dialog:", device.Input("button 1"));
        }
    }
}
