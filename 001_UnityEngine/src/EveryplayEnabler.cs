using UnityEngine;

public class EveryplayEnabler : MonoBehaviour {

    public bool EnableOnAndroid;
    public bool EnableOnIOS = true;

    void Awake() {
        // On every platform, the object stays active only when EnableOnAndroid is set.
        this.gameObject.SetActive(EnableOnAndroid);
    }
}
