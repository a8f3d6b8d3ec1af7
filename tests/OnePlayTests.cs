/*
 * Tests the OnePlay plugin against a local OnePlayServer that serves the JSON data file beside the
 * test binaries. xUnit builds a new OnePlayTests for each test and disposes it afterwards, so
 * every test starts its own server, points Scenes.ServerUrl at it in the constructor, and stops it
 * in Dispose. The tests read state through the static Plugin property and the server's views and
 * plays counters. StartWithEvents and Submit combine start-up, score entry and the waits that
 * follow.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class OnePlayTests : Game, IDisposable {
    /// <summary>
    /// The field initializer runs before the constructor body, so the server is already started
    /// when its Url is read below.
    /// </summary>
    readonly OnePlayServer server = new OnePlayServer(Path.Combine(AppContext.BaseDirectory, "oneplay-data.json")).Start();
    /// <summary>
    /// Reads the current Instance on every access instead of caching it.
    /// </summary>
    static OPPluginController Plugin { get { return OPPluginController.Instance; } }

    public OnePlayTests() {
        // This has to be set before any test calls Start.
        Scenes.ServerUrl = server.Url;
    }

    public void Dispose() {
        server.Stop();
    }

    /// <summary>The start-up, then the events on their screen.</summary>
    void StartWithEvents() {
        Start();
        Until(() => Plugin.currentEventAttened != null);
    }

    /// <summary>
    /// Waits until SubmitedValue equals the score, so this helper suits only accepted scores; the
    /// refused-score test taps directly instead.
    /// </summary>
    void Submit(string player, int score) {
        Plugin.playerName = player;
        Tap("SubmitYourScore", score);
        Until(() => Plugin.currentEventAttened.SubmitedValue == score);
    }

    [Fact]
    public void Start_up_takes_the_app_key_and_opens_scene_one_or_without_the_event_button_when_configs_fail() {
        Start();
        Assert.Equal("3f9c2a71", Plugin.appKey);
        Assert.True(Plugin._showEventBtn);
        // Stopping the server before Restart makes the config requests fail, which should hide the
        // event button.
        server.Stop();
        Restart();
        Assert.Equal("Demo", Scene);
        Assert.False(Plugin._showEventBtn);
    }

    [Fact]
    public void Events_show_with_their_prize_rules_and_the_current_one_is_taken_part_in() {
        StartWithEvents();
        Assert.Contains("Current:\n   Winter Cup #1:500 #2:200 #3:100\n  Coming up:\n   Spring Rally #1:300 #2:100\n  Ended:\n   Autumn Trial #1:200", Screen);
        Assert.Equal(1, Plugin.currentEventAttened.EventId);
        Assert.Equal(100, Plugin.cger.ComeUp[0].ListPrizeRule[2]);
    }

    [Fact]
    public void Questions_show_on_their_screen() {
        Start();
        Until(() => Screen.Contains("txtQA: Q: How do I take part in an event?"));
    }

    [Fact]
    public void An_accepted_score_is_kept_on_the_event_with_the_player_saved_and_a_refused_one_is_not() {
        StartWithEvents();
        Submit("Ann", 500);
        Assert.Equal(500, Plugin.cger.Current[0].SubmitedValue);
        Assert.Equal("Ann", PlayerPrefs.GetString("PLAYER_NAME"));
        // Switching the attended event to an ended one makes the server refuse the next score,
        // which shows as the string Result "False".
        Plugin.currentEventAttened = Plugin.cger.Ended[0];
        Plugin.playerName = "Bob";
        Tap("SubmitYourScore", 300);
        Until(() => Plugin.sr != null && Plugin.sr.Result == "False");
        // A refused score leaves SubmitedValue at 0 and keeps the earlier player name in
        // PlayerPrefs.
        Assert.Equal(0, Plugin.currentEventAttened.SubmitedValue);
        Assert.Equal("Ann", PlayerPrefs.GetString("PLAYER_NAME"));
    }

    [Fact]
    public void Player_rank_and_event_ranking_come_from_the_scores_submitted() {
        StartWithEvents();
        Submit("Bob", 300);
        Submit("Ann", 500);
        Tap("GetplayerRank");
        Tap("GetEventRanking");
        Until(() => Screen.Contains("txtPlayerRank: Your rank: 1 (500)\ntxtEventRanking: 1. Ann 500\n  2. Bob 300"));
    }

    [Fact]
    public void Event_views_and_plays_are_counted_by_the_server() {
        StartWithEvents();
        Tap("IncreaseEventViews", 1);
        Tap("IncreaseEventViews", 1);
        Tap("IncreasePlays", 1);
        // GetValueOrDefault keeps the condition false, rather than throwing, until event 1 has
        // been counted.
        Until(() => server.views.GetValueOrDefault(1) == 2 && server.plays.GetValueOrDefault(1) == 1);
    }

    /// <summary>
    /// Because Handler lists OPINetworkHandler again in its base list, interface calls map to these
    /// hiding methods and not to the base ones.
    /// </summary>
    class Handler : OPPluginController, OPINetworkHandler {
        public int timeOuts, replies;
        public new void OnTimeOut(object data) { timeOuts++; }
        public new void OnGetEventsComplete(object data) { replies++; }
    }

    [Fact]
    public void A_late_reply_reaches_nobody_once_the_handler_is_told_of_the_time_out() {
        StartWithEvents();
        // The server's reply is held back past the manager's 0.5 time-out.
        server.delay = 1000;
        OPNetworkManager.Instance.timeOut = 0.5f;
        Tap("GetEvents");
        var handler = new Handler();
        OPNetworkManager.Instance.GetEvents(handler);
        // Clearing cger makes a late reply visible if it still reaches the plugin.
        Plugin.cger = null;
        // 0.6 is past the 0.5 time-out, so exactly one time-out should be recorded by now.
        Wait(0.6f);
        Assert.Equal(1, handler.timeOuts);
        // With 1.6 elapsed in total, the delayed reply would have arrived, so both counters and
        // cger show whether it reached anyone.
        Wait(1f);
        Assert.Equal(0, handler.replies);
        Assert.Null(Plugin.cger);
        Assert.Empty(EngineHost.exceptions);
    }
}
