/*
 * Serializable pair of screen objects for level start and level selection, editable in the
 * Inspector.
 */
using UnityEngine;
	
[System.Serializable]
public class GameScreens 
{
	public MenuGameObject StartLevel;
	public MenuGameObject LevelSelection;
}
