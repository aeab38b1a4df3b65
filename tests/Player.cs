using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

// Runs the built player with typed lines and a fresh PERSISTENT_DATA_PATH; saved files given as
// name, text pairs are written there first. A printed exception fails the test.
public sealed class Player : IDisposable
{
    public const string ToLobby = "wait 5.2\nclick Skip\nwait 3.2\n";
    public const string ToGame = ToLobby + "click StartBtn\nclick Stage_0/Start\nwait 4\n";
    public const string Options = "Index,Value\nx,y\nOption_Language,{0}\nOption_BGM,True\nOption_BGMValue,1\nOption_Fx,True\nOption_FxValue,1\n";
    public const string TenDolls = "0,{0},False\n1,{1},False\n100,0,False\n101,0,False\n200,0,False\n201,0,False\n300,0,False\n301,0,False\n400,0,False\n401,0,False\n";

    readonly Process process;
    int sync;
    public readonly string Data = Directory.CreateTempSubdirectory("crane").FullName;

    public Player(string args = "", params string[] files) : this(null, args, files) { }

    // culture: the phone's language and number format (LC_ALL), or the machine's when null.
    public Player(string culture, string args, string[] files)
    {
        for (int i = 0; i + 1 < files.Length; i += 2) File.WriteAllText(Path.Combine(Data, files[i]), files[i + 1]);
        var start = new ProcessStartInfo("dotnet", "\"" + Path.Combine(AppContext.BaseDirectory, "Player.dll") + "\" " + args)
        {
            RedirectStandardInput = true, RedirectStandardOutput = true, StandardOutputEncoding = Encoding.UTF8
        };
        start.Environment["PERSISTENT_DATA_PATH"] = Data;
        if (culture != null) start.Environment["LC_ALL"] = culture;
        process = Process.Start(start);
    }

    public static Player FromSave(int open, int coins, int doll0 = 0, int doll1 = 0, string language = "0")
    {
        return new Player("", "AccountFile.csv", "int,int\nOpen,Coin\n" + open + "," + coins + "\n",
            "DollFile.csv", "int,int,bool\nID,Count,isPresent\n" + string.Format(TenDolls, doll0, doll1),
            "SaveFile.csv", string.Format(Options, language));
    }

    // Types the lines and returns what the player printed for them.
    public string Do(string lines)
    {
        string mark = "# sync " + ++sync;
        process.StandardInput.Write(lines + "\n" + mark + "\n");
        process.StandardInput.Flush();
        var output = new StringBuilder();
        for (string line; (line = process.StandardOutput.ReadLine()) != null && line != "> " + mark;) output.AppendLine(line);
        Assert.DoesNotContain("[exception]", output.ToString());
        return output.ToString();
    }

    public string Saved(string name) { return File.ReadAllText(Path.Combine(Data, name)); }

    // The first doll in the machine.
    public string Doll() { return Regex.Match(Do("look BG/Dolls"), @"BG/Dolls/(Doll_\d+_\d+)").Groups[1].Value; }

    // Drops the crane, holds a doll in the claw, lets it fall into the exit at the corner.
    public string Catch()
    {
        string d = Doll();
        return Do($"click Down\nwait 3\ntouch Bone001 {d}\nwait 4\nuntouch Bone001 {d}\ntouch Exit {d}\nwait 0.1");
    }

    public void Dispose()
    {
        try { process.StandardInput.Close(); } catch (IOException) { }
        if (!process.WaitForExit(10000)) process.Kill();
        process.Dispose();
    }
}
