/*
 * Hides this object at start while total attempts over all levels stay below the share threshold.
 */
using UnityEngine;

public class FacebookShareActivator : MonoBehaviour {
	

	void Start () {

        if (GameManager.Instance.TotalAttemptsAllLevels < GameManager.Instance.ShareFacebookStartScreenThreshold)
        {
            this.gameObject.SetActive(false);
        }

	}
}
