// Stand-in for the publisher's SDK (GameManager, GameInterface): there is no ad network, store or
// leaderboard here, so each call runs its callback at once, opens the store page through
// Application.OpenURL, or logs what it would have shown.
using System;
using UnityEngine;

/// <summary>The game's side of the SDK: the SDK rewards the player through AddCoins.</summary>
public abstract class GameInterface
{
    internal static GameInterface registered;

    public void SetInterface(GameInterface gameInterface)
    {
        registered = gameInterface;
    }

    public abstract void AddCoins(int coins);
}

public static class GameManager
{
    /// <summary>Coins given by GetFreeCoint in place of a rewarded video.</summary>
    public const int FreeCoinReward = 500;

    static string package;

    public static void SetPackage(string packageName) => package = packageName;

    public static void GameStart() { }

    public static void RateGame() => Application.OpenURL("market://details?id=" + package);

    public static void ShareOther() => Debug.Log("GameManager.ShareOther: " + package);

    public static void ShowLeaderboardsRequested(int score, int board) =>
        Debug.Log("GameManager.ShowLeaderboardsRequested: score " + score + ", board " + board);

    public static void ShowAchievementsRequested(int level) =>
        Debug.Log("GameManager.ShowAchievementsRequested: level " + level);

    /// <summary>No video to watch: the reward is given at once.</summary>
    public static void GetFreeCoint() => GameInterface.registered?.AddCoins(FreeCoinReward);

    public static void LoadGame(Action callback) => callback();
    public static void ExitMenu(Action callback) => callback();
    public static void GamePause(Action callback) => callback();
    public static void ExitGame(Action callback) => callback();
}
