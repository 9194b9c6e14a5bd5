/*
 * Loads scene 0 when a level starts without an object named GameManager. Start then closes the
 * current GameManagerGUI menu item.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelInit : MonoBehaviour {

	public Transform ForceSelectionGameObject;

    void Awake()
    {
		//--Load the main scene
		if (!GameObject.Find("GameManager"))
			SceneManager.LoadScene(0);

    }

	void Start()
	{
		GameManagerGUI.Instance.CloseCurrentMenuItem ();
	}

}
