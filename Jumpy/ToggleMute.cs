using UnityEngine;
using UnityEngine.UI;

public class ToggleMute : MonoBehaviour, IMenuGameObject {

	public Image MuteIcon;
	public Image UnMuteIcon;

	public void OnToggleMute()
	{
		// Reads the mute state without changing it, so exactly one of the two icons is visible.
		UnMuteIcon.gameObject.SetActive (GameManager.Instance.IsMute ());
		MuteIcon.gameObject.SetActive (!GameManager.Instance.IsMute ());
	}

	/// <summary>
	/// Enabling or disabling the menu refreshes the icons.
	/// </summary>
	public void OnMenuItemEnable()
	{
		OnToggleMute ();
	}

	public void OnMenuItemDisable()
	{
		OnToggleMute ();
	}
}
