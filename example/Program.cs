// Starts the app on the Android stand-in's device and hands it the commands read from standard input,
// one a line (menu ID, tap ID [ROW], type ID TEXT, button N; an empty line shows the screen again),
// printing the screen after each. The first argument names the data folder, kept between runs.
using System;
using System.IO;
using Android;

string dataFolder = args.Length > 0 ? args[0] : Path.Combine(AppContext.BaseDirectory, "data");
var device = new Device(typeof(StartPlayerAndroid.MainActivity).Assembly, dataFolder);
Console.Write(device.Input(string.Empty));
string line;
while ((line = Console.ReadLine()) != null)
{
    try
    {
        Console.Write(device.Input(line));
    }
    catch (ArgumentException ex)
    {
        Console.WriteLine(ex.Message);
    }
}
