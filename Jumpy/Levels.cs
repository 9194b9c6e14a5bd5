/*
 * Holds a serialized list of Level entries on a scene object.
 */
using UnityEngine;
using System.Collections.Generic;

public class Levels : MonoBehaviour {

	public List<Level> GameLevels;
}
