using UnityEngine;

public class EveryplayEnabler : MonoBehaviour {

    public bool EnableOnAndroid;
    public bool EnableOnIOS = true;

    void Awake() {
#if UNITY_IPHONE
        this.gameObject.SetActive(EnableOnIOS);
#else
        this.gameObject.SetActive(EnableOnAndroid);
#endif
    }
}
