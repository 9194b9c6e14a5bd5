using DG.Tweening;
using System;
using UnityEngine;

/// <summary>
/// Class used for storing game object data used with LableHandler class.
/// </summary>
[Serializable]
public class GameObjectExtended
{
    /// <summary>
    /// Public members.
    /// </summary>
    [SerializeField]
    public GameObject GameObject;
    /// <summary>
    /// Added to the first target's position when the label is placed on a target.
    /// </summary>
    [SerializeField]
    public Vector3 Offset = Vector3.up;
    /// <summary>
    /// When false, the label is shown by activating its children instead of scaling.
    /// </summary>
    [SerializeField]
    public bool IsShowByScaleTween = true;
}
