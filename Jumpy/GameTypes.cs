using System;

/// <summary>
/// A banner ad network, as AdsManager handles it.
/// </summary>
public interface IAdBanner
{
    string Name { get; }
    void ShowBanner();
    void HideBanner();
}

/// <summary>
/// An interstitial ad network, as AdsManager's queue shows it.
/// </summary>
public interface IAdNetwork
{
    string Name { get; }
    void ShowAd();
}

/// <summary>
/// Marks an item the player can collect.
/// </summary>
public interface ICollectible
{
}

/// <summary>
/// A side of the screen, where a menu item flies in from or out to.
/// </summary>
public enum eSide
{
    Top,
    Right,
    Bottom,
    Left
}

/// <summary>
/// The obstacles a high score stage places; combine them with |.
/// </summary>
[Flags]
public enum eObstaclesType
{
    Spikes = 1 << 0,
    SpikesUpDown = 1 << 1
}

/// <summary>
/// The collectibles a high score stage places; combine them with |.
/// </summary>
[Flags]
public enum eCollectiblesType
{
    SpeedUp = 1 << 0,
    SpeedNormal = 1 << 1,
    X2Jump = 1 << 2,
    NormalJump = 1 << 3,
    ChangeDirection = 1 << 4,
    Camera180 = 1 << 5
}
