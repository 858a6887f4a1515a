/*
 * Runs the example's scenes through Program.Command as a user would, then checks the drawn screen
 * lines, root object positions, stored preferences, the error log and the files written under the
 * data folder. Each test gets its own temporary folder and a freshly loaded start scene from
 * Program.Begin, but the engine's preferences, axes and GUI lists are static and outlive a test.
 * Most tests click Start, run frames until the results window appears, then press one of its
 * buttons.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Drives the example's scenes through its own commands, as the program joins the scripts.
public class SimulationTests : IDisposable
{
    private readonly string dataPath = Directory.CreateTempSubdirectory().FullName;
    private readonly StringWriter log = new StringWriter();

    public SimulationTests()
    {
        // Debug.Log writes to standard error, so script exceptions logged by the player end up in
        // this writer.
        Console.SetError(log);
        Program.Begin(dataPath);
        // Axes keep their last value between tests, so one left at 1 would otherwise still turn
        // the plane.
        Program.Command("axis Vertical 0");
    }

    public void Dispose()
    {
        Directory.Delete(dataPath, true);
    }

    private static void Run(params string[] lines)
    {
        foreach (string line in lines)
        {
            Program.Command(line);
        }
    }

    private static int RunToResults()
    {
        int frames = 0;
        // Stops at 2000 frames, so a run that never shows the results window fails its assertions
        // instead of looping forever. The count excludes frames run before the call.
        while (!GUI.screen.Contains("window my Window") && frames < 2000)
        {
            Run("frames 1");
            frames++;
        }
        return frames;
    }

    private static Vector3 Position(string name)
    {
        return GameObject.Find(name).transform.position;
    }

    private static double Shown(string label)
    {
        // Skips "label " and ": ", eight characters in all, plus the label: "label RTM: 42.5"
        // gives 42.5. Single throws unless exactly one line matches.
        return double.Parse(GUI.screen.Single(line => line.StartsWith("label " + label + ": ")).Substring(label.Length + 8));
    }

    private string[] ResultFiles(string pattern)
    {
        string results = Path.Combine(dataPath, "Results");
        // An absent folder counts as no files, so a test can assert that nothing was written.
        return Directory.Exists(results) ? Directory.GetFiles(results, pattern) : new string[0];
    }

    [Fact]
    public void StartStoresEachFieldUnderItsKeyAndLoadsMainScene()
    {
        // Field n gets n × 10, so the expected values below show which key each field is stored
        // under.
        for (int field = 1; field <= 10; field++)
        {
            Run("type " + field + " " + field * 10);
        }
        Run("click Start", "frames 1");

        string[] keys = { "rt1", "rt2", "rm1", "rm2", "vt", "vm", "xnp", "xnt", "hedeg", "scale" };
        Assert.Equal(new float[] { 10, 20, 30, 40, 50, 60, 70, 80, 90, 100 }, keys.Select(PlayerPrefs.GetFloat));
        Assert.NotNull(GameObject.Find("DataCollector"));
    }

    [Fact]
    public void StartWithAFieldThatIsNotANumberLogsAndStays()
    {
        // Field 5 gets text that is not a number. The test expects the exception in the log, the
        // start scene still loaded and the typed text kept.
        Run("type 5 fast", "click Start", "frames 1");

        Assert.Contains("FormatException", log.ToString());
        Assert.NotNull(GameObject.Find("StartScene"));
        Assert.Contains("field 5 fast", GUI.screen);
    }

    [Fact]
    public void DefaultRunFliesStraightAndEndsInTheResultsWindow()
    {
        Run("click Start", "frames 1");
        int frames = RunToResults();

        Assert.InRange(frames, 520, 540);
        Assert.Equal(294.2, Position("Aircraft").x, 0.2);
        Assert.Equal(120, Position("Aircraft").y, 0.01);
        Assert.InRange(Shown("RTM"), 0, 100);
        Assert.Equal(0, Shown("XNC"), 0.001);
        Assert.Contains("label Plane location: " + Position("Aircraft").x.ToString("0.00") + " 120.00", GUI.screen);
        foreach (string label in new[] { "Time", "Current Score", "Max Score" })
        {
            Shown(label);
        }
        Assert.Contains("label Saved file path: " + dataPath + "/Results", GUI.screen);
    }

    [Fact]
    public void VerticalAxisTurnsThePlaneThroughXnt()
    {
        Run("click Start", "frames 1", "axis Vertical 1", "frames 100");

        Assert.True(Position("Aircraft").y > 120);
        Assert.NotEqual(0, Shown("Plane Xnt"));
    }

    [Fact]
    public void SaveWritesEveryFrameAndTheMaxScoreThenGoesBack()
    {
        Run("click Start", "frames 1");
        int frames = RunToResults();
        double score = Shown("Current Score");
        Run("click Save", "frames 1");

        string[] rows = File.ReadAllLines(ResultFiles("*.csv").Single()).Where(row => row != "").ToArray();
        Assert.StartsWith("xplane", rows[0]);
        Assert.Equal(frames + 1, rows.Length);
        Assert.Equal(score, double.Parse(File.ReadAllText(Path.Combine(dataPath, "Results", "max_score"))));
        Assert.NotNull(GameObject.Find("StartScene"));
    }

    [Fact]
    public void SaveKeepsOnlyAScoreAtMostTheStoredOne()
    {
        string maxScorePath = Path.Combine(dataPath, "Results", "max_score");
        Directory.CreateDirectory(Path.Combine(dataPath, "Results"));
        // The stored maximum is far above any score, and the results window must show it as Max
        // Score.
        File.WriteAllText(maxScorePath, "1000000000\n");
        Run("click Start", "frames 1");
        RunToResults();
        Assert.Equal(1000000000, Shown("Max Score"));
        double score = Shown("Current Score");
        Run("click Save", "frames 1");

        Assert.Single(ResultFiles("*.csv"));
        Assert.Equal(score, double.Parse(File.ReadAllText(maxScorePath)));

        // This time the stored value is tiny; after saving, the file must still hold it and only
        // one CSV file may exist.
        File.WriteAllText(maxScorePath, "0.000001\n");
        Run("click Start", "frames 1");
        RunToResults();
        Run("click Save", "frames 1");

        Assert.Single(ResultFiles("*.csv"));
        Assert.Equal("0.000001", File.ReadAllText(maxScorePath).Trim());
        Assert.NotNull(GameObject.Find("StartScene"));
    }

    [Fact]
    public void CancelGoesBackWithoutWriting()
    {
        Run("click Start", "frames 1");
        RunToResults();
        Run("click Cancel", "frames 1");

        Assert.Empty(ResultFiles("*"));
        Assert.NotNull(GameObject.Find("StartScene"));
    }

    [Fact]
    public void ExitSavesMidRunAndGoesBack()
    {
        // Ten frames after loading, then the Exit frame; the file must then hold twelve non-empty
        // rows.
        Run("click Start", "frames 1", "frames 10", "click Exit", "frames 1");

        Assert.Equal(12, File.ReadAllLines(ResultFiles("*.csv").Single()).Count(row => row != ""));
        Assert.NotNull(GameObject.Find("StartScene"));
    }

    [Fact]
    public void RocketBelowThePlanePointsDownAtIt()
    {
        // Field 2 is rt2, here -12000, which places the rocket below the plane. After two frames
        // its x angle must be minus the line-of-sight angle to the plane, in degrees.
        Run("type 2 -12000", "click Start", "frames 2");

        double toPlane = Math.Atan2(Position("Aircraft").y - Position("Rocket").y, Position("Aircraft").x - Position("Rocket").x);
        Assert.Equal(-toPlane * 180 / Math.PI, GameObject.Find("Rocket").transform.eulerAngles.x, 0.5);
    }

    [Fact]
    public void CalculatorFliesOneSampleAFrameToTheIntercept()
    {
        // The first frame loads the main scene and the second runs its first step. After that, the
        // calculator's plane is at x 39900 and its rocket is 300 from the origin.
        Run("click Start", "frames 1", "frames 1");

        Assert.Equal(39900, Position("Calculator Plane").x, 0.5);
        Assert.Equal(300, Math.Sqrt(Math.Pow(Position("Calculator Rocket").x, 2) + Math.Pow(Position("Calculator Rocket").y, 2)), 0.5);

        // After 110 more frames, the calculator's rocket is near (29412, 12000) and within 1 of
        // its plane in x.
        Run("frames 110");
        Assert.Equal(29412, Position("Calculator Rocket").x, 5.0);
        Assert.Equal(12000, Position("Calculator Rocket").y, 5.0);
        Assert.Equal(Position("Calculator Plane").x, Position("Calculator Rocket").x, 1.0);
    }
}
