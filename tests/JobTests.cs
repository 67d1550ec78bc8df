/*
 * Plays the example game end to end, one xUnit fact per job. Each fact opens a Play in a using
 * block, so it is disposed when the fact ends. It drives the game with Program.Run click commands
 * that name a panel and a button, with Program.Wait and Engine.Frame for idle frames, and with
 * Play's tap helpers. Results are read back through Play.Find, Text, State and Active, the
 * scripts' singletons and static events, GUI.Labels and the printed log in play.Log. The waits and
 * taps run game frames, so every duration here is game time.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>One test a job of ../shared/JOBS.md, played on the example's scene.</summary>
public class JobTests
{
    [Fact]
    public void StartUpShowsTheHomeMenuWithTheBestScore()
    {
        using (Play play = new Play(42))
        {
            // HomePanel must sit two levels under UIRoot, with its parent's parent being the UI
            // root.
            Assert.Equal("UIRoot", Play.Find("HomePanel").transform.parent.parent.gameObject.name);
            Assert.Equal("42", Play.Text("HomePanel/BestScore"));
            Assert.Contains("Sign-in: True", play.Log.ToString());
            // After half a second of frames exactly one label was drawn in the last frame; Single
            // throws if the FPS display drew none or two.
            Program.Wait(0.5f);
            Assert.Equal("FPS:120.00", GUI.Labels.Single());
        }
    }

    [Fact]
    public void StartGameSendsEventsAndSwapsHomeForBattle()
    {
        using (Play play = new Play())
        {
            // The click itself is not checked; a tenth of a second of frames follows, and only
            // then are the analytics lines and the panel swap asserted.
            Program.Run("click HomePanel StartGame");
            Program.Wait(0.1f);
            Assert.Contains("GA design: Button_StartGame", play.Log.ToString());
            Assert.Contains("GA progression: Start Owl Dash", play.Log.ToString());
            Assert.True(Play.Active("Audio") && Play.Active("TopPanel"));
            Assert.False(Play.Active("HomePanel"));
        }
    }

    [Fact]
    public void BeatChartsAreReadAndCounted()
    {
        using (new Play())
        {
            Play.StartRun();
            DataSampleManager data = DataSampleManager.Instance;
            // The three charts hold 34, 27 and 25 beats, and loading them leaves BeatsIndex on the
            // first chart; ActionCounts is not that chart's list length and is pinned at 27.
            Assert.Equal(new[] { 34, 27, 25 }, Enumerable.Range(0, 3).Select(i => data.GetBeats(i).beat_list.Count));
            Assert.Equal(0, data.BeatsIndex);
            Assert.Equal(27, data.ActionCounts);
            Assert.Equal("Elephant", data.Beats.beat_list[5].stilt_name);
        }
    }

    [Fact]
    public void MusicPlaysTheTracksInOrderAndCountsBeats()
    {
        using (new Play())
        {
            List<(int, int)> songs = new List<(int, int)>();
            List<int> beats = new List<int>();
            int over = 0;
            Program.Run("click HomePanel StartGame");
            Program.Wait(0.02f);
            AudioClip music2 = Play.Audio.MusicClips[1];
            // The second track is swapped for a clip with half the samples at half the frequency,
            // which keeps its length in seconds while halving every sample position.
            Play.Audio.MusicClips[1] = AudioClip.Create("Music2", music2.samples / 2, 2, music2.frequency / 2, false);
            // Handlers go onto the static events after the start click, so the first song change
            // they see is the switch to Music2.
            SoundHelper.OnChangeMusic += (index, bpm) => songs.Add((index, bpm));
            SoundHelper.OnBeatUpdate += beats.Add;
            SoundHelper.OnMusicOver += () => over++;
            // A 25 s cap ends the loop even if Music1 never hands over, so a stuck track fails the
            // assertions instead of looping forever.
            float end = Time.time + 25f;
            while (Play.Audio.MusicAudio.clip.name == "Music1" && Time.time < end)
            {
                Play.TapFor(0.01f);
                if (Play.Audio.MusicAudio.isPlaying)
                {
                    // For the expected beat, the sample position is moved back a quarter beat;
                    // before zero that gives -1, otherwise whole beats plus one. With 1000 samples
                    // per beat, 1300 gives 1050 and beat 2, while 200 gives -50 and -1.
                    float shifted = Play.Audio.MusicAudio.timeSamples - Play.Audio.samplesPerBeat / 4;
                    Assert.Equal(shifted < 0 ? -1 : (int)(shifted / Play.Audio.samplesPerBeat) + 1, Play.Beat);
                }
            }
            // OnBeatUpdate reported each beat of Music1 once and in order, 1 to 38; the list is
            // cleared so that Music2's beats are counted from scratch.
            Assert.Equal(Enumerable.Range(1, 38), beats);
            beats.Clear();
            while (Play.Audio.MusicAudio.clip.name == "Music2" && Time.time < end + 20f)
            {
                Play.TapFor(0.01f);
            }
            Assert.Equal(Enumerable.Range(1, 31), beats);
            // Forty more seconds carry play past Music2: OnChangeMusic gave (1, 100) then (2,
            // 150), the music-over event fired once, and Music3 is the clip left playing.
            Play.TapFor(40f);
            Assert.Equal(new[] { (1, 100), (2, 150) }, songs);
            Assert.Equal(1, over);
            Assert.Equal("Music3", Play.Audio.MusicAudio.clip.name);
        }
    }

    [Fact]
    public void OwlJumpsFromPierToPierWithTheCamera()
    {
        using (new Play())
        {
            Play.StartRun();
            Dictionary<int, string> states = new Dictionary<int, string>();
            float lowPeak = 0, highPeak = 0;
            // Frames run at 1/120 s until beat 16. On the first frame seen in each beat from 2 on,
            // the owl's Animator state is recorded and the owl must stand on the pier one before
            // that beat.
            while (Play.Beat < 16)
            {
                Play.TapFor(1f / 120);
                Transform owl = Play.Owl.transform;
                if (Play.Beat >= 2 && !states.ContainsKey(Play.Beat))
                {
                    states[Play.Beat] = Play.Find("Owl").GetComponent<Animator>().state;
                    Assert.Equal(Piers.Instance.GetPier(Play.Beat - 1).transform.position.x, owl.position.x, 3);
                }
                // On every frame the camera stays 2.6 units left of the owl, to three decimals.
                Assert.Equal(-2.6f, Camera.main.transform.position.x - owl.position.x, 3);
                // Peaks are tracked separately for beats 1 to 4 and for beats 12 to 14, so a low
                // jump can be compared with a high one.
                if (Play.Beat < 5)
                {
                    lowPeak = Mathf.Max(lowPeak, owl.position.y);
                }
                else if (Play.Beat >= 12 && Play.Beat < 15)
                {
                    highPeak = Mathf.Max(highPeak, owl.position.y);
                }
            }
            Assert.StartsWith("takeOff", states[3]);
            Assert.StartsWith("highJump", states[8]);
            Assert.Equal("drop", states[14]);
            // The early jumps top out at 1.7, written as -0.5 plus 2.2 and checked to one decimal,
            // while the later ones pass 9.
            Assert.Equal(-0.5f + 2.2f, lowPeak, 1);
            Assert.True(highPeak > 9f);
            Assert.Equal("Elephant(Clone)", Piers.Instance.GetPier(16).name);
            Assert.True(Piers.Instance.GetPier(18).transform.position.x < Camera.main.transform.position.x);
        }
    }

    [Fact]
    public void TapsAreGradedAgainstTheLines()
    {
        using (new Play())
        {
            Play.StartRun();
            List<string> grades = new List<string>();
            RunScoreHelper.OnCheckResult += data => grades.Add(data["beat"] + " " + data["grade"]);
            // TapAt takes a beat and an offset: an offset of 0 grades Perfect, 0.18 grades Good
            // and 0.28 grades Bad. The TouchState animation for a bad tap is the lower-case bad.
            Play.TapAt(2, 0f);
            Assert.Equal("Perfect", Play.State("TouchState"));
            Play.TapAt(3, 0.18f);
            Assert.Equal("Good", Play.State("TouchState"));
            Play.TapAt(4, 0.28f);
            Assert.Equal("bad", Play.State("TouchState"));
            // OnCheckResult reports the beat and the capitalised grade for each tap, in tap order.
            Assert.Equal(new[] { "2 Perfect", "3 Good", "4 Bad" }, grades);
        }
    }

    [Fact]
    public void MissedBeatsCostLivesUntilTheOwlFalls()
    {
        using (Play play = new Play())
        {
            Play.StartRun();
            // Beats for which the predicate holds go untapped, as the LoseHP event for beat 3
            // shows. That one miss leaves 2 lives, cuts the third life icon and plays the first
            // song's lose clip.
            Play.TapUntil(4, beat => beat == 3);
            Assert.Contains("GA design: LoseHP:Music1:Beat3", play.Log.ToString());
            Assert.Equal(2, RunScoreHelper.Instance.CurLifes);
            Assert.Equal("HPcut", Play.State("TopPanel/Life3"));
            Assert.Equal("Blood", Play.State("Blood"));
            Assert.Equal("Lose1", Play.Audio.LoseAudio.clip.name);
            // WaitUntil lets beats pass untapped, so from beat 4 on each beat is missed. Death is
            // logged at beat 6, the data manager pauses, and the game-over panel replaces the top
            // panel.
            Play.WaitUntil(8);
            Assert.Contains("GA design: Dead:Music1:Beat6", play.Log.ToString());
            Assert.True(DataSampleManager.Instance.Pause);
            Assert.False(Play.Active("TopPanel"));
            Assert.True(Play.Active("GameoverPanel"));
            // Two more seconds let the owl fall to y -5 or below.
            Program.Wait(2f);
            Assert.True(Play.Owl.transform.position.y <= -5f);
        }
    }

    [Fact]
    public void StreakMultipliesTheScore()
    {
        using (new Play())
        {
            Play.StartRun();
            // Tapping every beat up to 13 gives a score of 18, a combo of 10 and a bonus of 4, and
            // the last tap adds 4.
            Play.TapUntil(13);
            Assert.Equal("18", Play.Text("TopPanel/Score"));
            Assert.Equal("10", Play.Text("TopPanel/Combo/ComboText"));
            Assert.Equal("4", Play.Text("TopPanel/Bonus/BonusText"));
            Assert.Equal("+4", Play.Text("TopPanel/PlusScore"));
            // MaxTaps stays 0 while the streak is unbroken; missing beat 15 hides the combo and
            // only then sets MaxTaps to 10.
            Assert.Equal(0, RunScoreHelper.Instance.MaxTaps);
            Play.TapUntil(16, beat => beat == 15);
            Assert.Equal("combohide", Play.State("TopPanel/Combo"));
            Assert.Equal(10, RunScoreHelper.Instance.MaxTaps);
        }
    }

    [Fact]
    public void HealthPickupGivesALifeBack()
    {
        using (new Play())
        {
            Play.StartRun();
            float end = Time.time + 10f;
            // Frames run for up to 10 s until an active Health(Clone) exists; this == is Object's
            // operator, which treats a destroyed object as null.
            while (GameObject.Find("Health(Clone)") == null && Time.time < end)
            {
                Play.TapFor(1f / 120);
            }
            // Pause and then Retry restart the run, and after 1.5 s the new run is at beat 1, as
            // the pause test checks.
            Program.Run("click TopPanel Pause");
            Program.Run("click PausePanel Retry");
            Play.TapFor(1.5f);
            // Missing beats 7 and 8 leaves one life. The pickup lies 0.8 left of pier 9, and
            // reaching beat 11 eats it and gives a life back.
            Play.TapUntil(10, beat => beat == 7 || beat == 8);
            Assert.Equal(1, RunScoreHelper.Instance.CurLifes);
            GameObject pickup = GameObject.Find("Health(Clone)");
            Assert.Equal(Piers.Instance.GetPier(9).transform.position.x - 0.8f, pickup.transform.position.x, 3);
            Play.TapUntil(11);
            Assert.Equal(2, RunScoreHelper.Instance.CurLifes);
            Assert.Equal("HPup", Play.State("TopPanel/Life2"));
            Assert.Equal("eated", pickup.GetComponent<Animator>().state);
            Play.TapUntil(14);
            // By beat 14 the pickup has been destroyed, and Object's == makes it compare equal to
            // null.
            Assert.True(pickup == null);
        }
    }

    [Fact]
    public void PauseMenuContinuesRetriesAndExits()
    {
        using (Play play = new Play())
        {
            Play.StartRun();
            Play.TapUntil(4);
            Program.Run("click TopPanel Pause");
            // The music's sample position is noted at the pause; neither it nor the beat may move
            // during 2 s of paused frames.
            int samples = Play.Audio.MusicAudio.timeSamples;
            Program.Wait(2f);
            Assert.True(Play.Active("PausePanel"));
            Assert.Equal(4, Play.Beat);
            Assert.Equal(samples, Play.Audio.MusicAudio.timeSamples);
            Program.Run("click PausePanel Continue");
            Play.TapUntil(5);
            Assert.False(Play.Active("PausePanel"));
            // The score carries across the pause: it is 3 at beat 5.
            Assert.Equal("3", Play.Text("TopPanel/Score"));

            Program.Run("click TopPanel Pause");
            Program.Run("click PausePanel Retry");
            // Retry resets the score at once, before any frame runs; after 1.5 s the run is back
            // at Music1, beat 1.
            Assert.Equal("0", Play.Text("TopPanel/Score"));
            Play.TapFor(1.5f);
            Assert.Equal("Music1", Play.Audio.MusicAudio.clip.name);
            Assert.Equal(1, Play.Beat);

            Program.Run("click TopPanel Pause");
            Program.Run("click PausePanel ExitGame");
            // ExitGame returns home after a tenth of a second, turns off the audio and the top
            // panel, and logs its button event.
            Program.Wait(0.1f);
            Assert.True(Play.Active("HomePanel"));
            Assert.False(Play.Active("Audio") || Play.Active("TopPanel"));
            Assert.Contains("GA design: Button_ExitGame", play.Log.ToString());
        }
    }

    [Fact]
    public void GameOverPanelReportsAndCountsTheScore()
    {
        using (Play play = new Play(5))
        {
            Play.StartRun();
            // Missing every beat from 7 on ends the run. The score of 6 is reported with success,
            // stored as HistoryBestScore and shown as the best, and the Tap field shows 5.
            Play.TapUntil(12, beat => beat >= 7);
            Assert.Contains("Report score 6 to LEADERBOARD_ID: True", play.Log.ToString());
            Assert.Equal(6, PlayerPrefs.GetInt("HistoryBestScore"));
            Assert.Equal("6", Play.Text("GameoverPanel/BestScore"));
            Assert.Equal("5", Play.Text("GameoverPanel/Tap"));
            // The shown score counts up over time: the red image animates after 1.1 s, the score
            // reads 3 about 0.9 s later and the full 6 after half a second more.
            Program.Wait(1.1f);
            Assert.Equal("RedImgani", Play.State("GameoverPanel/RedImg"));
            Program.Wait(0.91f);
            Assert.Equal("3", Play.Text("GameoverPanel/Score"));
            Program.Wait(0.5f);
            Assert.Equal("6", Play.Text("GameoverPanel/Score"));

            // Retry from the game-over panel hides it and starts over at beat 1 after 1.5 s, and
            // pause and continue still work in the new run.
            Program.Run("click GameoverPanel Retry");
            Assert.False(Play.Active("GameoverPanel"));
            Play.TapFor(1.5f);
            Assert.Equal(1, Play.Beat);
            Assert.True(Play.Active("TopPanel"));
            Program.Run("click TopPanel Pause");
            Assert.True(Play.Active("PausePanel"));
            Program.Run("click PausePanel Continue");
            // Waiting until beat 6 without taps ends this run too, so Home can be clicked; the
            // home menu then shows the stored best of 6 with the audio off.
            Play.WaitUntil(6);
            Program.Run("click GameoverPanel Home");
            Program.Wait(0.1f);
            Assert.Equal("6", Play.Text("HomePanel/BestScore"));
            Assert.False(Play.Active("Audio"));
        }
    }

    [Fact]
    public void RankingShowsTheReportedScores()
    {
        using (Play play = new Play())
        {
            Play.StartRun();
            Play.TapUntil(12, beat => beat >= 7);
            Program.Run("click GameoverPanel Home");
            Program.Wait(0.1f);
            Program.Run("click HomePanel Ranking");
            // The ranking prints each kept board, and the log must end with this board's line, its
            // kept score of 6 and a newline.
            Assert.EndsWith("Leaderboard LEADERBOARD_ID: 6\n", play.Log.ToString());
        }
    }

    [Fact]
    public void SongsChangeTheSceneryUntilThePlanet()
    {
        using (Play play = new Play())
        {
            List<int> jumps = new List<int>();
            float riseFrom = 0;
            Play.StartRun();
            // The owl's height is recorded on each song change; at the switch to Music2 it must be
            // exactly -16.8.
            SoundHelper.OnChangeMusic += (index, bpm) => riseFrom = Play.Owl.transform.position.y;
            BeatHelper.OnJumpToNextScene += jumps.Add;
            Assert.True(Play.Active("Forest") && Play.Active("BgScroll"));
            // Twenty seconds in, Music2 plays and song 2's scenery is on: Hills, Transition2 and
            // Layer2, with the forest, sky, scrolling background and Transition3 off, and
            // background sprites whose names end in 2.
            Play.TapFor(20f);
            Assert.Equal("Music2", Play.Audio.MusicAudio.clip.name);
            Assert.True(Play.Active("Hills") && Play.Active("Transition2") && Play.Active("Layer2"));
            Assert.False(Play.Active("Forest") || Play.Active("Sky") || Play.Active("BgScroll") || Play.Active("Transition3"));
            Assert.Equal("Background2", Play.Find("Background").GetComponent<SpriteRenderer>().sprite.name);
            Assert.Equal("Background2Up2", Play.Find("Background2/Background2Up").GetComponent<SpriteRenderer>().sprite.name);
            Assert.Equal("BackgroundUp2", Play.Find("BackgroundUp").GetComponent<SpriteRenderer>().sprite.name);
            Assert.Equal("LastBg2", Play.Find("LastBg").GetComponent<SpriteRenderer>().sprite.name);
            Assert.Equal(-16.8f, riseFrom);
            // After 19.5 s more, the third song's sky and layer show, and ornament 3 replaces
            // ornament 2.
            Play.TapFor(19.5f);
            Assert.True(Play.Active("Sky") && Play.Active("Layer3"));
            Assert.True(Play.Active("Ornament3") && !Play.Active("Ornament2"));
            // Twelve seconds more reach the end. OnJumpToNextScene has fired for scenes 0, 1 and
            // 2, the planet shakes, the camera's y is locked at 22.7 with the owl above 24.9, and
            // the run ends with a reported score of 390.
            Play.TapFor(12f);
            Assert.Equal(new[] { 0, 1, 2 }, jumps);
            Assert.True(Play.Active("Planet"));
            Assert.Equal("shakingstar", Play.State("Planet"));
            Assert.True(CameraFollow.Instance.lockCameraY);
            Assert.Equal(22.7f, Camera.main.transform.position.y);
            Assert.True(Play.Owl.transform.position.y > 24.9f);
            Assert.True(Play.Active("GameoverPanel"));
            Assert.Contains("Report score 390 to LEADERBOARD_ID: True", play.Log.ToString());

            // After a retry the owl must again stand on pier 4 at beat 5, so the restart realigns
            // the owl with the piers.
            Program.Run("click GameoverPanel Retry");
            Play.TapFor(1.5f);
            Play.TapUntil(5);
            Assert.Equal(Piers.Instance.GetPier(4).transform.position.x, Play.Owl.transform.position.x, 3);
        }
    }

    [Fact]
    public void SceneryScrollsWhileTheOwlMoves()
    {
        using (new Play())
        {
            Play.StartRun();
            Play.TapUntil(2);
            string[] layers = { "Background", "BackgroundUp", "BgScroll/ScrollBg", "TransitionBg" };
            Vector3[] before = layers.Select(l => Play.Find(l).transform.position).ToArray();
            float fly = Play.Find("Fly").transform.position.x;
            float star = Play.Find("StarFly").transform.position.x;
            // Over 0.25 s each layer's x shift must match its speed: 1, -3, 0.5 and 1 units per
            // second give 0.25, -0.75, 0.125 and 0.25, rounded to three decimals before comparing.
            Program.Wait(0.25f);
            Assert.Equal(new[] { 1f, -3f, 0.5f, 1f }.Select(speed => speed * 0.25f), layers.Select((l, i) => Play.Find(l).transform.position.x - before[i].x).Select(x => (float)System.Math.Round(x, 3)));
            // Fly and StarFly move 0.75 and 0.625 in the same time, that is 3 and 2.5 units per
            // second.
            Assert.Equal(0.75f, Play.Find("Fly").transform.position.x - fly, 3);
            Assert.Equal(0.625f, Play.Find("StarFly").transform.position.x - star, 3);

            Play.TapUntil(14);
            for (int i = 0; i < layers.Length; i++)
            {
                Assert.True(Play.Find(layers[i]).transform.position.x < before[i].x - 10f, layers[i] + " wraps onto its subBg");
            }
            // At beat 14, BgFlow sits at the camera's x, and SkyBg and LastBg sit at the owl's x.
            float owlX = Play.Owl.transform.position.x;
            Assert.Equal(Camera.main.transform.position.x, Play.Find("BgFlow").transform.position.x);
            Assert.Equal(owlX, Play.Find("SkyBg").transform.position.x);
            Assert.Equal(owlX, Play.Find("LastBg").transform.position.x);

            // Half a second after beat 32 the owl is at least 15.9 high and the flow layer has
            // moved down in local y.
            Play.TapUntil(32);
            float layerY = Play.Find("BgFlow/FlowLayer").transform.localPosition.y;
            Play.TapFor(0.5f);
            Assert.True(Play.Owl.transform.position.y >= 15.9f);
            Assert.True(Play.Find("BgFlow/FlowLayer").transform.localPosition.y < layerY);
        }
    }

    [Fact]
    public void TutorialHandFollowsTheFirstBeatsOnlyForNewPlayers()
    {
        using (new Play(100))
        {
            Play.StartRun();
            Dictionary<int, string> states = new Dictionary<int, string>();
            // The hand's state is noted on each beat it is active, up to beat 26: it shows at beat
            // 1, clicks at beats 2 and 24, disappears at 25, and is off afterwards.
            while (Play.Beat < 26)
            {
                Play.TapFor(1f / 120);
                if (Play.Active("FingerAction"))
                {
                    states[Play.Beat] = Play.State("FingerAction");
                }
            }
            Assert.Equal(new[] { "show", "click", "click", "disappear" }, new[] { 1, 2, 24, 25 }.Select(b => states[b]));
            Assert.False(Play.Active("FingerAction"));
        }
        using (new Play(101))
        {
            Play.StartRun();
            Play.TapUntil(3);
            // With Play(101) the hand has no state in the first beats.
            Assert.Null(Play.State("FingerAction"));
        }
    }

    [Fact]
    public void AnalyticsCallsArePrinted()
    {
        using (Play play = new Play())
        {
            GA_Interface ga = GA_Interface.Instance;
            // Each call prints one line, except that ProgressionEvent with status 2 and two names
            // first prints an @@@ line. Statuses 1, 2 and 3 read Start, Complete and Fail,
            // resource 1 reads Source and error 4 reads Error.
            ga.DesignEvent("a");
            ga.DesignEvent("b", 2.5f);
            ga.ProgressionEvent(1, "p");
            ga.ProgressionEvent(2, "p", "q");
            ga.ProgressionEvent(3, "p", "q", "r");
            ga.ProgressionEvent(1, "p", 7);
            ga.ProgressionEvent(2, "p", "q", 8);
            ga.ProgressionEvent(3, "p", "q", "r", 9);
            ga.ResourceEvent(1, "gold", 5f, "shop", "owl");
            ga.ErrorEvent(4, "boom");
            // Start-up output before the first design event is skipped, and exactly the next 11
            // lines are compared.
            Assert.Equal(new[]
            {
                "GA design: a", "GA design: b = 2.5", "GA progression: Start p",
                "@@@ ProgressionEvent:2,p,q", "GA progression: Complete p:q", "GA progression: Fail p:q:r",
                "GA progression: Start p score 7", "GA progression: Complete p:q score 8",
                "GA progression: Fail p:q:r score 9", "GA resource: Source 5 gold shop:owl", "GA error: Error boom",
            }, play.Log.ToString().Split('\n').SkipWhile(line => !line.StartsWith("GA design: a")).Take(11));
        }
    }

    [Fact]
    public void SoundEffectsFollowTheCurrentSong()
    {
        using (new Play())
        {
            Play.StartRun();
            Play.TapFor(20f);
            BeatHelper audio = Play.Audio;
            // Twenty seconds put play in Music2, and missing beat 6 plays a lose sound. The other
            // three effects are started by hand, and after one frame all four sources must hold
            // the second song's clips and be playing.
            Play.TapUntil(7, beat => beat == 6);
            audio.PlayWinEffect();
            audio.PlayTeachEffect();
            audio.PlayPrepearEffect();
            Engine.Frame();
            AudioSource[] effects = { audio.WinAudio, audio.TeachAudio, audio.PrepearAudio, audio.LoseAudio };
            Assert.Equal(new[] { "Win2", "Teach2", "Prepear2", "Lose2" }, effects.Select(s => s.clip.name));
            Assert.All(effects, s => Assert.True(s.isPlaying));
        }
    }
}
