/*
 * Checks the game's scoring, life, chart, jump and pier rules, mostly by playing the live scene
 * through Play, whose constructor loads the scene and whose Dispose ends the game and destroys
 * every root. The chart and jump tests call DataSampleManager and Owl.JumpHigh directly instead.
 * Tests never run side by side, as the assembly disables parallelization.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>The rules the jobs rest on: grading, streaks, lives, charts, the jump arc, the pier window, a retry.</summary>
public class RuleTests
{
    [Fact]
    public void EarlyTapsCountForTheNextBeatOnceAndOnlyOnPiers()
    {
        using (new Play())
        {
            Play.StartRun();
            List<string> grades = new List<string>();
            // Subscribed after StartRun, so only grades from the run itself are collected, each as
            // "beat grade".
            RunScoreHelper.OnCheckResult += data => grades.Add(data["beat"] + " " + data["grade"]);
            Play.TapUntil(1);
            Play.TapAt(2, -0.05f);
            // A second tap near beat 2 must add no grade, which the first three expected entries
            // confirm.
            Play.TapAt(2, 0.02f);
            Play.TapAt(3, -0.2f);
            // Beat 9's mark is skipped, then tapped 0.1 beats late; the expected last grade is
            // still beat 8's, so that late tap adds none and costs no life.
            Play.TapUntil(9, beat => beat == 9);
            Play.TapAt(9, 0.1f);
            Assert.Equal(new[] { "1 Perfect", "2 Perfect", "3 Good" }, grades.Take(3));
            Assert.Equal(new[] { "8 Perfect" }, grades.Skip(2).TakeLast(1));
            Assert.Equal(3, RunScoreHelper.Instance.CurLifes);
        }
    }

    [Fact]
    public void StreakBandsAndBestStreak()
    {
        using (new Play())
        {
            Play.StartRun();
            // Tapping every mark through beat 33 of the first song gives the score, streak and
            // bonus values checked below.
            Play.TapUntil(33);
            Assert.Equal("110", Play.Text("TopPanel/Score"));
            Assert.Equal("26", Play.Text("TopPanel/Combo/ComboText"));
            Assert.Equal("8", Play.Text("TopPanel/Bonus/BonusText"));
            Play.TapFor(4f);
            // Skipping beats 4 and 15 breaks the streak, yet MaxTaps keeps the earlier best of 26.
            Play.TapUntil(16, beat => beat == 4 || beat == 15);
            Assert.Equal("7", Play.Text("TopPanel/Combo/ComboText"));
            Assert.Equal("combohide", Play.State("TopPanel/Combo"));
            Assert.Equal(26, RunScoreHelper.Instance.MaxTaps);
        }
    }

    [Fact]
    public void LivesStayWithinThreeAndOneIsLostABeat()
    {
        using (Play play = new Play())
        {
            Play.StartRun();
            Play.TapUntil(3, beat => beat == 3);
            // Beat 3's mark is skipped and the tap comes 0.28 beats late, which must cost exactly
            // one life.
            Play.TapAt(3, 0.28f);
            Play.TapUntil(5);
            Assert.Single(Regex.Matches(play.Log.ToString(), "LoseHP"));
            Assert.Equal(2, RunScoreHelper.Instance.CurLifes);
            // Steady tapping afterwards refills lives back to three, never above.
            Play.TapUntil(29);
            Assert.Equal(3, RunScoreHelper.Instance.CurLifes);
            // With no taps, the run must end, logged as a death at beat 32 of Music1.
            Play.WaitUntil(33);
            Assert.Contains("Dead:Music1:Beat32", play.Log.ToString());
        }
    }

    [Fact]
    public void ChartsAreCountedAndTheSongIndexClamped()
    {
        DataSampleManager data = DataSampleManager.Instance;
        data.LitJsonBeats(new List<string>(Scene.BeatsFiles));
        List<int> counts = new List<int>();
        for (int i = 0; i < 3; i++)
        {
            data.BeatsIndex = i;
            counts.Add(data.ActionCounts);
        }
        Assert.Equal(new[] { 27, 18, 17 }, counts);
        // An index past the end is clamped to the last chart, index 2 of three.
        data.BeatsIndex = 5;
        Assert.Equal(2, data.BeatsIndex);
        Assert.Same(data.GetBeats(2), data.Beats);
        Assert.Null(data.GetBeats(3));

        // Reloading with a single chart resets the index to 0.
        data.LitJsonBeats(new List<string> { "beats3" });
        Assert.Equal(0, data.BeatsIndex);
        Assert.Equal(17, data.ActionCounts);
        Assert.Null(data.GetBeats(1));
    }

    [Fact]
    public void JumpArcPeaksAndLands()
    {
        Owl.JumpHigh jump = new Owl.JumpHigh(1f, 0.5f, 0f, 1.4f, 3f);
        float y = 0f;
        float peak = 0f;
        for (int frame = 0; frame < 180; frame++)
        {
            // Steps at 120 per second for 180 frames, 1.5 seconds in all; the arc must peak at 3
            // and settle at 1.4.
            y += jump.MoveY(1f / 120);
            peak = Mathf.Max(peak, y);
            if (frame == 60)
            {
                Assert.Equal(-0.5f, jump.EndHight(-3f));
            }
        }
        Assert.Equal(3f, peak, 2);
        Assert.Equal(1.4f, y, 1);
        Assert.Equal(0.9f, jump.EndHight(-3f), 3);
    }

    [Fact]
    public void PiersKeepAWindowOfChartPrefabs()
    {
        using (new Play())
        {
            Play.StartRun();
            Play.TapUntil(15);
            // The highest pier index within the first 40 marks the end of the kept window.
            int last = Enumerable.Range(0, 40).Last(i => Piers.Instance.GetPier(i) != null);
            List<Beat> chart = DataSampleManager.Instance.Beats.beat_list;
            for (int i = last - 5; i <= last; i++)
            {
                // A beat with no stilt beats still has an object, named "null".
                string expected = chart[i].stilt_beats > 0 ? chart[i].stilt_name + "(Clone)" : "null";
                Assert.Equal(expected, Piers.Instance.GetPier(i).name);
                Assert.Equal(-3.5f * i, Piers.Instance.GetPier(i).transform.position.x, 3);
                Assert.Equal(chart[i].stilt_name == "Elephant" || chart[i].stilt_name == "Giraffe", Piers.Instance.IsHighPier(i));
            }
            Assert.Null(Piers.Instance.GetPier(last - 6));
            Transform piers = Piers.Instance.transform;
            Assert.Equal(6, Enumerable.Range(0, piers.childCount).Count(i => piers.GetChild(i).gameObject.name != "Health(Clone)"));
            // After 13 more seconds the second song plays and no pier has drifted past x = -50.
            Play.TapFor(13f);
            Assert.Equal("Music2", Play.Audio.MusicAudio.clip.name);
            Assert.True(Enumerable.Range(0, piers.childCount).All(i => piers.GetChild(i).position.x > -50f));
        }
    }

    [Fact]
    public void RetryWhileTheOwlFallsPutsItBackOnThePiers()
    {
        using (new Play())
        {
            Play.StartRun();
            // Waiting untapped until beat 8 leaves the owl falling when Retry is clicked.
            Play.WaitUntil(8);
            Program.Wait(0.1f);
            Program.Run("click GameoverPanel Retry");
            Play.TapFor(1.5f);
            Play.TapUntil(5);
            Assert.Equal(Piers.Instance.GetPier(4).transform.position.x, Play.Owl.transform.position.x, 3);
        }
    }
}
