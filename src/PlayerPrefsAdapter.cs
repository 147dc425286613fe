/*
 * Each property below reads or writes PlayerPrefs on every access and keeps no copy, so a value
 * set here is seen at once by any other code that reads the same key. The counters are plain
 * PlayerPrefs ints, which read 0 until first set. The flag is stored as 1 or 0, and any other
 * stored number reads as false. The three times go through GetTime and SetTime rather than
 * straight to PlayerPrefs.
 */
using System;
using UnityEngine;

/// <summary>
/// The PlayerPrefs values of the menus' timers and counters, each under its own key. A time never
/// stored reads as DateTime.MinValue, so whatever waits on it is ready.
/// </summary>
public static class PlayerPrefsAdapter {

    private const string LAST_CONTINUE_COLLECTED_TIME = "LAST_CONTINUE_COLLECTED_TIME";
    private const string DAILY_GIFT_COLLECTED_TIME = "DAILY_GIFT_COLLECTED_TIME";
    private const string LAST_TRICK_UNLOCK_TIME = "LAST_TRICK_UNLOCK_TIME";
    private const string FREE_GIFTS_COLLECTED = "FREE_GIFTS_COLLECTED";
    private const string TRICKS_UNLOCKED_COUNT = "TRICKS_UNLOCKED_COUNT";
    private const string LEADERBOARD_VISITED_TIMES = "LEADERBOARD_VISITED_TIMES";
    private const string IS_VIDEO_GIFT_TIME_IN_MAIN_MENU = "IS_VIDEO_GIFT_TIME_IN_MAIN_MENU";

    public static DateTime LastContinueCollectedTime {
        get { return GetTime(LAST_CONTINUE_COLLECTED_TIME); }
        set { SetTime(LAST_CONTINUE_COLLECTED_TIME, value); }
    }

    public static DateTime DailyGiftCollectedTime {
        get { return GetTime(DAILY_GIFT_COLLECTED_TIME); }
        set { SetTime(DAILY_GIFT_COLLECTED_TIME, value); }
    }

    public static DateTime LastTrickUnlockTime {
        get { return GetTime(LAST_TRICK_UNLOCK_TIME); }
        set { SetTime(LAST_TRICK_UNLOCK_TIME, value); }
    }

    public static int FreeGiftsCollected {
        get { return PlayerPrefs.GetInt(FREE_GIFTS_COLLECTED); }
        set { PlayerPrefs.SetInt(FREE_GIFTS_COLLECTED, value); }
    }

    public static int TricksUnlockedCount {
        get { return PlayerPrefs.GetInt(TRICKS_UNLOCKED_COUNT); }
        set { PlayerPrefs.SetInt(TRICKS_UNLOCKED_COUNT, value); }
    }

    public static int LeaderboardVisitedTimes {
        get { return PlayerPrefs.GetInt(LEADERBOARD_VISITED_TIMES); }
        set { PlayerPrefs.SetInt(LEADERBOARD_VISITED_TIMES, value); }
    }

    public static bool IsVideoGiftTimeInMainMenu {
        get { return PlayerPrefs.GetInt(IS_VIDEO_GIFT_TIME_IN_MAIN_MENU) == 1; }
        set { PlayerPrefs.SetInt(IS_VIDEO_GIFT_TIME_IN_MAIN_MENU, value ? 1 : 0); }
    }

    /// <summary>
    /// Times are kept as UTC ticks in a string, as PlayerPrefs has no long.
    /// </summary>
    private static DateTime GetTime(string key) {
        if(!PlayerPrefs.HasKey(key)) {
            // Returning here means an unset key never reaches long.Parse.
            return DateTime.MinValue;
        }
        // The ticks are taken as UTC because SetTime always converts before storing. A stored
        // string that is not a whole number makes long.Parse throw, and nothing here catches it.
        return new DateTime(long.Parse(PlayerPrefs.GetString(key)), DateTimeKind.Utc);
    }

    private static void SetTime(string key, DateTime time) {
        // ToUniversalTime converts a Local time to UTC and leaves a Utc time unchanged, so GetTime
        // returns the same instant that was stored, marked as Utc.
        PlayerPrefs.SetString(key, time.ToUniversalTime().Ticks.ToString());
    }
}
