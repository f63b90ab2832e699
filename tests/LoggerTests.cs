/*
 * Exercises Logger through its static members, checking three outputs per call: console text, the
 * in-memory LogList, and the log file GameLogger writes. Each test gets a fresh temporary
 * directory laid out as Unity paths expect, with Assets and phone subfolders. Console streams are
 * swapped for StringWriters so output can be asserted. Time stamps in the file are masked before
 * comparing.
 */
using Engine;
using System;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// Logger's state is static, so every test stays in this one class and xunit runs them one at a time.
public class LoggerTests
{
    private readonly string mDir = Directory.CreateTempSubdirectory().FullName;
    private readonly StringWriter mOut = new StringWriter();
    private readonly StringWriter mErr = new StringWriter();

    /// <summary>
    /// xunit builds a new instance per test, so this reset runs before each test and gives every
    /// test its own directory, enabled switches, an empty LogList and a new file logger.
    /// </summary>
    public LoggerTests()
    {
        Directory.CreateDirectory(mDir + "/phone");
        Application.platform = RuntimePlatform.WindowsEditor;
        Application.dataPath = mDir + "/Assets";
        Application.persistentDataPath = mDir + "/phone";
        Console.SetOut(mOut);
        Console.SetError(mErr);
        Logger.enableLog = Logger.enableWarnLog = Logger.enableErrorLog = true;
        Logger.LogList.Clear();
        // Built last, after platform and paths are set, as FileGoesWherePlatformKeepsIt also does
        // before making its own GameLogger.
        Logger.record = new GameLogger(true);
    }

    // The log file's text with each time stamp replaced by "T", or "" when there is no file.
    private string Read(string file = "/diablo_Log.log")
    {
        string path = mDir + file;
        // A stamp shaped like dddd-dd-dd dd:dd:dd becomes "T", so "[INFO：<stamp>]hi" compares as
        // "[INFO：T]hi".
        return File.Exists(path) ? Regex.Replace(File.ReadAllText(path), @"\d{4}-\d\d-\d\d \d\d:\d\d:\d\d", "T") : "";
    }

    [Fact]
    public void InitSetsEnglishBritishCulture()
    {
        Logger.Init();
        Assert.Equal("en-GB", CultureInfo.CurrentCulture.Name);
    }

    [Fact]
    public void InfoReachesConsoleListAndFile()
    {
        Logger.Log("started");
        Logger.LogFormat("level {0} of {1}", 2, 5);

        // Info goes to standard output with an h:mm:ss prefix; \r?\n accepts either platform
        // newline, while the file below always uses \r\n.
        Assert.Matches(@"^\d+:\d\d:\d\d started\r?\n\d+:\d\d:\d\d level 2 of 5\r?\n$", mOut.ToString());
        Assert.Equal(new[] { "started", "level 2 of 5" }, Logger.LogList);
        Assert.Equal("[INFO：T]started\r\n[INFO：T]level 2 of 5\r\n", Read());
    }

    [Fact]
    public void WarningsAndErrorsAreTaggedByLevel()
    {
        Logger.LogWarn("low health");
        Logger.LogWarnFormat("{0} arrows left", 3);
        Logger.LogError("save failed");
        Logger.LogErrorFormat("code {0}", 7);

        // Warnings and errors go to standard error unprefixed; removing \r makes the check
        // newline-neutral.
        Assert.Equal("low health\n3 arrows left\nsave failed\ncode 7\n", mErr.ToString().Replace("\r", ""));
        Assert.Equal(new[] { "low health", "3 arrows left", "save failed", "code 7" }, Logger.LogList);
        Assert.Equal("[WARN：T]low health\r\n[WARN：T]3 arrows left\r\n[ERROR：T]save failed\r\n[ERROR：T]code 7\r\n", Read());
    }

    [Fact]
    public void ErrorWithExceptionRecordsMessageAndStackTrace()
    {
        try
        {
            throw new InvalidOperationException("disk full");
        }
        catch (Exception ex)
        {
            Logger.LogError("save failed", ex);
        }

        string file = Read();
        // Inside one exception entry the parts are joined with plain \n.
        Assert.StartsWith("[ERROR：T]save failed\n错误类型：disk full\n详细信息：\n", file);
        // The stack trace names this method because the throw happens here.
        Assert.Contains(nameof(ErrorWithExceptionRecordsMessageAndStackTrace), file);
    }

    [Theory]
    [InlineData("info")]
    [InlineData("warn")]
    [InlineData("error")]
    public void EachSwitchSilencesOnlyItsLevel(string off)
    {
        // Exactly one switch is off per case; with off = "warn", info and error entries still
        // appear.
        Logger.enableLog = off != "info";
        Logger.enableWarnLog = off != "warn";
        Logger.enableErrorLog = off != "error";

        Logger.Log("info");
        Logger.LogFormat("{0}", "info");
        Logger.LogWarn("warn");
        Logger.LogWarnFormat("{0}", "warn");
        Logger.LogError("error");
        Logger.LogErrorFormat("{0}", "error");
        // The exception overload is gated by enableErrorLog too.
        Logger.LogError("error", new Exception("error"));

        foreach (string level in new[] { "info", "warn", "error" })
        {
            Assert.Equal(level != off, Logger.LogList.Contains(level));
            Assert.Equal(level != off, Read().Contains(level.ToUpper() + "："));
        }
    }

    [Theory]
    [InlineData(RuntimePlatform.WindowsEditor, true, "/diablo_Log.log")]
    [InlineData(RuntimePlatform.Android, true, "/phone/diablo_Log.log")]
    [InlineData(RuntimePlatform.WindowsPlayer, true, null)]
    [InlineData(RuntimePlatform.WindowsEditor, false, null)]
    public void FileGoesWherePlatformKeepsIt(RuntimePlatform platform, bool isRecord, string file)
    {
        Application.platform = platform;
        Logger.record = new GameLogger(isRecord);

        Logger.Log("hello");

        Assert.Equal(new[] { "hello" }, Logger.LogList);
        // Both possible locations are checked, so the unchosen one must be empty; a null file
        // means neither is written, though LogList still holds the line.
        foreach (string path in new[] { "/phone/diablo_Log.log", "/diablo_Log.log" })
            Assert.Equal(path == file ? "[INFO：T]hello\r\n" : "", Read(path));
    }
}
