/*
 * Holds a dialog layout whose buttons raise public callbacks that callers replace. Init activates
 * the buttons a caller wants. Start connects each button to its callback. The OnMenuItemEnable and
 * OnMenuItemDisable message handlers, which match the messages MenuGameObject broadcasts, move the
 * container and message by set offsets and later reverse them, hide every button and reset the
 * offsets. The box is reused this way, not recreated for each dialog.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class MessageBoxOld : MonoBehaviour
{

    /// <summary>
    /// Each callback starts as an empty lambda, so a click does nothing until a caller assigns one.
    /// </summary>
    public UnityEngine.Events.UnityAction OnOkClicked = () =>
    {
    };
    public UnityEngine.Events.UnityAction OnYesClicked = () =>
    {
    };

    public UnityEngine.Events.UnityAction OnNoClicked = () =>
    {
    };

    public UnityEngine.Events.UnityAction OnBackClicked = () =>
    {
    };

    public Text Title;
    public Text Message;
    public Button Ok;
    public Button Yes;
    public Button FacebookLogin;
    public Button RewardVideo;
    public Button No;
    public Button Back;
    public Toggle NeverShowAgain;


    public GameObject Container;
    public float ContainerOffsetY;
    public float MessageOffsetY;

    /// <summary>
    /// Only turns buttons on; buttons not requested keep whatever state they had, which
    /// OnMenuItemDisable sets to hidden.
    /// </summary>
    public void Init(bool i_Ok = true, bool i_Yes = false, bool i_No = false, bool i_FacebookLogin = false,bool i_RewardVideo=false, bool i_Back = false)
    {
        if (i_Ok)
        {
            Ok.gameObject.SetActive(true);
        }

        if (i_Yes)
        {
            Yes.gameObject.SetActive(true);
        }

        if (i_No)
        {
            No.gameObject.SetActive(true);
        }

        if (i_FacebookLogin)
        {
            FacebookLogin.gameObject.SetActive(true);
        }
        if (i_RewardVideo)
        {
            RewardVideo.gameObject.SetActive(true);
        }
        if (i_Back)
        {
            Back.gameObject.SetActive(true);
        }
    }

    void Start()
    {
        if (Ok != null)
        {
            Ok.onClick.AddListener(() =>
            {
                OnOkClicked.InvokeSafe();

            });
        }

        if (Yes != null)
        {
            Yes.onClick.AddListener(() =>
            {
                OnYesClicked.InvokeSafe();
            });
        }
        if (FacebookLogin != null)
        {
            // The Facebook login and reward video buttons also fire OnYesClicked, so all three act
            // as confirmation.
            FacebookLogin.onClick.AddListener(() =>
            {
                OnYesClicked.InvokeSafe();
            });
        }

        if (RewardVideo != null)
        {
            RewardVideo.onClick.AddListener(() =>
            {
                OnYesClicked.InvokeSafe();
            });
        }
        if (No != null)
        {
            No.onClick.AddListener(() =>
            {
                OnNoClicked.InvokeSafe();
            });
        }

        if (Back != null)
        {
            Back.onClick.AddListener(() =>
            {
                OnBackClicked.InvokeSafe();
            });
        }

        // The toggle starts hidden; a caller must activate it to offer the option.
        NeverShowAgain.gameObject.SetActive(false);
    }

    public void OnMenuItemEnable()
    {
        // For example, a ContainerOffsetY of 30 raises the container 30 units here.
        Container.transform.AddLocalY(ContainerOffsetY);
        Message.transform.AddLocalY(MessageOffsetY);
    }

    public void OnMenuItemDisable()
    {
        Container.transform.AddLocalY(-ContainerOffsetY);
        // The move is reversed first and the offset then reset to 0, so the next enable does not
        // move anything unless a new offset is set.
        ContainerOffsetY = 0f;
        Message.transform.AddLocalY(-MessageOffsetY);
        MessageOffsetY = 0f;

        NeverShowAgain.gameObject.SetActive(false);
        Ok.gameObject.SetActive(false);
        Yes.gameObject.SetActive(false);
        No.gameObject.SetActive(false);
        FacebookLogin.gameObject.SetActive(false);
        RewardVideo.gameObject.SetActive(false);
        // Every button is hidden so that the next Init starts from an empty layout.
        Back.gameObject.SetActive(false);
    }
}
