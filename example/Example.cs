#:project ../src/Logger.csproj
// The game's side: log at each level, then count what LogList keeps. Writes diablo_Log.log here.
using Engine;
using System;

Logger.Init();
// Set after Init; with false, lines still reach the console and LogList but no file.
Logger.record = new GameLogger(true);
Logger.Log("Game started");
Logger.LogFormat("Player {0} entered level {1}", "Hero", 3);
Logger.LogWarn("Health is low");
try
{
    throw new InvalidOperationException("save file is missing");
}
catch (Exception ex)
{
    Logger.LogError("Could not load the game", ex);
}
Console.WriteLine("LogList holds " + Logger.LogList.Count + " lines");
