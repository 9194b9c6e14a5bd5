/*
 * Serializable set of menu objects (game over, high score, win, help, mode selection, store,
 * revive), editable in the Inspector.
 */
using UnityEngine;

[System.Serializable]
public class GameMenuItems
{
	public MenuGameObject GameOver;
	public MenuGameObject GameOverHighScore;
	public MenuGameObject GameWon;
	public MenuGameObject Help;
	public MenuGameObject ModeSelection;
	public MenuGameObject Store;
    public MenuGameObject Revive;
}
