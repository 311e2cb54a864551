/*
 * Declares three enums: a left/right direction, a set of analytics event kinds, and swipe
 * directions.
 */
using UnityEngine;


public enum Direction
{ 
    Left,
    Right
}

public enum AnalyticsEvents
{
    StartLevel,
    OpenShop,
    WatchAd,
    BuyCoins,
    Catunlocked,
    GameCompleted,
    SkipLevel,
    BuyLife,
    BuyBall,
    RedeemCode,
    HighScore
}

public enum SwipeDirection
{ 
	/// <summary>
	/// As the first member, Idle has value zero and is the default for any unassigned
	/// SwipeDirection.
	/// </summary>
	Idle,
	Up, 
	Down,
	Left,
	Right
}
