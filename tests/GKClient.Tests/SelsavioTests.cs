/*
 * Tests the shared helpers: I18n lookups and placeholders, GKDataBase's saved JSON, DbAccess over
 * SQLite, GKRTL shaping and wrapping, number and date extensions, screen checks and GKLog. Tests
 * that touch the engine call Engine.Reset first, and file-backed tests work in fresh folders from
 * TempDir.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Mono.Data.Sqlite;
using SELSAVIO.I18N;
using UnityEngine;
using Xunit;

public class SelsavioTests
{
    /// <summary>
    /// Makes a new GUID-named folder under the system temp path on every call, so tests never share
    /// files.
    /// </summary>
    static string TempDir()
    {
        var dir = Path.Combine(Path.GetTempPath(), "gk-sel-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        return dir;
    }

    [Fact]
    public void I18nFillsPlaceholdersAndFallsBackToTheShippedFile()
    {
        // Null means no overriding table, so lookups use the shipped file for the current lang.
        I18n.Init(null);
        I18n.lang = "en";
        // #{time} is replaced by the argument's value. A key missing from the table comes back as
        // "@@" plus the key.
        Assert.Equal("Your account is banned until 5.", I18n.T("common.ban.msg", new Dictionary<string, object> { { "time", 5 } }));
        Assert.Equal("@@no.such.key", I18n.T("no.such.key"));
        // For an unknown lang, even a shipped key misses.
        I18n.lang = "xx";
        Assert.Equal("@@common.warning", I18n.T("common.warning"));

        // The "\\n" in the source is a backslash followed by n, which T turns into a real newline.
        I18n.Init(new Dictionary<string, string> { { "lv", "Lv #{n}\\nnext #{m}" }, { "empty", "" } });
        // A null argument leaves its placeholder as written.
        Assert.Equal("Lv 5\nnext #{m}", I18n.T("lv", new Dictionary<string, object> { { "n", 5 }, { "m", null } }));
        // An empty translation is returned as empty, not treated as a miss.
        Assert.Equal("", I18n.T("empty"));
        // A given table replaces the shipped file, so only its own keys are found.
        Assert.Equal("@@common.warning", I18n.T("common.warning"));
        Assert.True(I18n.Contain("lv"));
    }

    class Saved { public int level; public string name; }

    [Fact]
    public void GKDataBaseKeepsJsonInPlayerPrefsAcrossRestarts()
    {
        // Engine.Reset between the saves and the reads stands in for a restart. persistentDataPath
        // is set again to the same folder so the saved data can be found.
        Engine.Reset();
        var dir = TempDir();
        Application.persistentDataPath = dir;
        GKDataBase.Save("tree", new Dictionary<string, object> { { "list", new[] { 1, 2 } }, { "n", "x" } });
        GKDataBase.Save("typed", new Saved { level = 3, name = "a" });

        Engine.Reset();
        Application.persistentDataPath = dir;
        // Read as object, the data comes back as a tree of dictionaries and lists with numbers as
        // int. Read as a type, the fields are filled, and a missing key gives null.
        var tree = GKDataBase.Get<object>("tree") as IDictionary<string, object>;
        Assert.Equal(2, (tree["list"] as IList)[1]);
        Assert.Equal("x", tree["n"]);
        Assert.Equal(3, GKDataBase.Get<Saved>("typed").level);
        Assert.Null(GKDataBase.Get<Saved>("missing"));
        Assert.Equal(4, JsonUtil.ToObject<int[][]>("[[1,2],[3,4]]")[1][1]);
    }

    [Fact]
    public void DbAccessBuildsItsStatementsReportsAFailedTransactionAndReopens()
    {
        // Instances are kept per DBType, so a second call with another path returns the first
        // instance.
        var db = DbAccess.GetInstance(Path.Combine(TempDir(), "chat.db"), DBType.CHAT);
        Assert.Same(db, DbAccess.GetInstance("elsewhere.db", DBType.CHAT));
        string[] cols = { "id", "text" };
        db.CreateTable("m", cols, new[] { "INTEGER PRIMARY KEY", "TEXT" });
        Assert.Equal(1, db.InsertIntoSpecific("m", cols, new[] { "1", "a" }));
        // A duplicate primary key makes the insert return 0 rather than throw.
        Assert.Equal(0, db.InsertIntoSpecific("m", cols, new[] { "1", "again" }));
        db.ReplaceSpecific("m", cols, new[] { "2", "b" });
        db.UpdateIntoSpecific("m", new[] { "text" }, new[] { "c" }, "id = 2");
        db.DeleteIntoSpecific("m", new[] { "id" }, new[] { "1" });
        // The second statement fails, so the transaction returns 0 and the first insert is rolled
        // back: id 3 is absent from the read below.
        Assert.Equal(0, db.ExecuteSqlTrans(new List<string> { "INSERT INTO m VALUES (3, 'x')", "INSERT INTO m VALUES (3, 'y')" }));
        Assert.Equal(1, db.ExecuteSqlTrans(new List<string> { "INSERT INTO m VALUES (4, 'd')" }));

        var reader = db.ExecuteQuery("SELECT text FROM m ORDER BY id");
        var texts = new List<object>();
        while (reader.Read()) texts.Add(reader["text"]);
        reader.Close();
        Assert.Equal(new object[] { "c", "d" }, texts);
        // Giving two columns but one value lets the SqliteException through.
        Assert.Throws<SqliteException>(() => db.InsertIntoSpecific("m", cols, new[] { "5" }));

        // A file that cannot be opened yet is opened at the next GetInstance.
        var later = Path.Combine(TempDir(), "later", "msg.db");
        // This call must not throw, even though the folder does not exist yet.
        DbAccess.GetInstance(later, "later");
        Directory.CreateDirectory(Path.GetDirectoryName(later));
        Assert.Equal(1, DbAccess.GetInstance(later, "later").CreateTable("t", new[] { "id" }, new[] { "INTEGER" }));
        DbAccess.Clear();
    }

    [Fact]
    public void RtlTextIsShapedReversedAndWrappedWithTheFontManagersFonts()
    {
        Engine.Reset();
        // In mixed text, the Latin run is placed before the converted Arabic. Plain Latin with
        // digits and punctuation comes back unchanged.
        Assert.Equal("\uFEE1\uFEFC\uFEB3", GKRTL.Convert("سلام"));
        Assert.Equal("Hi \uFEE1\uFEFC\uFEB3", GKRTL.Convert("سلام Hi"));
        Assert.Equal("Level 5!", GKRTL.Convert("Level 5!"));

        var label = new GameObject("L").AddComponent<UILabel>();
        // The width is eight times the dynamic font's default size of 24. This splits the sentence
        // into three lines, each converted on its own.
        label.width = 24 * 8;
        Assert.Equal(GKRTL.Convert("سلام") + "\n" + GKRTL.Convert("عليكم يا") + "\n" + GKRTL.Convert("صديقي"),
            GKRTL.MultilineConvert(label, "سلام عليكم يا صديقي", 200));
        // With FormatEnglish, the Arabic-Indic digits come out as ASCII "12".
        Assert.Equal("12", GKRTL.MultilineConvert(label, "\u0661\u0662", 200, null, GKRTL.FormatEnglish()));
        // MultilineConvert sets the label's font to the manager's dynamicFont.
        Assert.Same(GKFontManager.dynamicFont, label.bitmapFont);
        Assert.Equal(24, GKFontManager.dynamicFont.defaultSize);
        Assert.Equal("Unlit/Transparent Colored", GKFontManager.arabicFont.material.shader.name);
    }

    [Fact]
    public void ExtraMethodsFormatNumbersDatesAndTransforms()
    {
        Assert.Equal(new[] { "999", "1 K", "1.05 K", "12.3 K", "123 K", "1.50 M", "25 M", "2.05 B" },
            Array.ConvertAll(new long[] { 999, 1000, 1050, 12345, 123456, 1500000, 25000000, 2050000000 }, n => n.FormatWithSimlify()));
        Assert.Equal("0", 0.FormatWithComma());
        // ToUnixTime and ToDateTime convert both ways between a UTC DateTime and Unix seconds.
        Assert.Equal(1577836800, new DateTime(2020, 1, 1, 0, 0, 0, DateTimeKind.Utc).ToUnixTime());
        Assert.Equal(new DateTime(2020, 1, 1, 0, 0, 0, DateTimeKind.Utc), 1577836800.ToDateTime());

        Engine.Reset();
        var t = new GameObject("T").transform;
        t.localPosition = Vector3.one;
        t.localScale = Vector3.zero;
        // Reset puts localPosition at zero and localScale at one.
        t.Reset();
        Assert.Equal(Vector3.zero, t.localPosition);
        Assert.Equal(Vector3.one, t.localScale);
    }

    [Fact]
    public void ScreenInfoSeesAWideScreenAndGKLogWritesOnlyInDebugBuilds()
    {
        Engine.Reset();
        Screen.width = 2436;
        Screen.height = 1125;
        // Sets the private static _isIphoneX back to -1 before IsIphoneX is read at this 2436 by
        // 1125 size.
        typeof(ScreenInfo).GetField("_isIphoneX", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, -1);
        Assert.True(ScreenInfo.IsIphoneX);
        Assert.Equal(665, ScreenInfo.DESIGN_IPHONE_X_HEIGHT);

        var logged = new List<string>();
        Application.LogCallback onLog = (text, stack, type) => logged.Add(text);
        Application.logMessageReceived += onLog;
        // With isDebugBuild false, Printf logs nothing. In a debug build, PrintfNet with true logs
        // its text behind "--- Send ---". The handler is removed before the check so later logs do
        // not land in the list.
        Debug.isDebugBuild = false;
        GKLog.Printf("hidden");
        Debug.isDebugBuild = true;
        GKLog.PrintfNet("{}", true);
        Application.logMessageReceived -= onLog;
        Assert.Equal(new[] { "--- Send ---{}" }, logged);
    }
}
