using System;
using UnityEngine;

/// <summary>
/// The player's coins, scores and unlocks, kept in PlayerPrefs.
/// </summary>
public class PlayerData : Singleton<PlayerData> {

    private const string COINS = "COINS";
    private const string RECORD_SCORE = "RECORD_SCORE";
    private const string TOTAL_SCORE = "TOTAL_SCORE";
    private const string DUNK_UNLOCKED = "DUNK_UNLOCKED_";
    private const string CHARACTER_UNLOCKED = "CHARACTER_UNLOCKED_";

    public int GetCoinsCount() {
        return PlayerPrefs.GetInt(COINS);
    }

    public int GetRecordScore() {
        return PlayerPrefs.GetInt(RECORD_SCORE);
    }

    public int GetTotalScore() {
        return PlayerPrefs.GetInt(TOTAL_SCORE);
    }

    /// <summary>
    /// TricksDB.defaultDunks are unlocked from the start.
    /// </summary>
    public bool IsDunkUnlocked(DunkType dunk) {
        return Array.IndexOf(TricksDB.defaultDunks, dunk) >= 0 || PlayerPrefs.GetInt(DUNK_UNLOCKED + dunk) == 1;
    }

    /// <summary>
    /// CharactersInfoDB.DEFAULT_CHARACTER is unlocked from the start.
    /// </summary>
    public bool IsCharacterUnlocked(CharacterType character) {
        return character == CharactersInfoDB.DEFAULT_CHARACTER || PlayerPrefs.GetInt(CHARACTER_UNLOCKED + character) == 1;
    }

    public void AddCoins(int coins) {
        PlayerPrefs.SetInt(COINS, GetCoinsCount() + coins);
    }

    /// <summary>
    /// A finished session's score: the record keeps the best one, the total adds them all.
    /// </summary>
    public void AddSessionScore(int score) {
        PlayerPrefs.SetInt(RECORD_SCORE, Mathf.Max(GetRecordScore(), score));
        PlayerPrefs.SetInt(TOTAL_SCORE, GetTotalScore() + score);
    }

    public void UnlockDunk(DunkType dunk) {
        PlayerPrefs.SetInt(DUNK_UNLOCKED + dunk, 1);
    }
}
