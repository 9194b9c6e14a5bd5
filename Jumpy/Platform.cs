using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A run of bricks of the path; the bricks are its children.
/// </summary>
public class Platform : MonoBehaviour
{
    /// <summary>
    /// The bricks in path order.
    /// </summary>
    public List<BrickObject> BricksList = new List<BrickObject>();
}
