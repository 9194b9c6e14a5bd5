/*
 * Shows modal dialogs by cloning the scene's MessageBox object for each request, so every dialog
 * is a separate copy that is filled in and then destroyed. The static Show, ShowWithCoin and
 * ShowWithToggle find that object through Instance and do nothing when the scene has none. The
 * instance methods clone it in createMessageBox, then showMessageBox sets the clone's texts,
 * activates only the buttons for the requested type and wires each one to CloseAndInvoke. A click
 * destroys that clone and runs the matching callback. Each new clone gets a higher sorting order,
 * so later dialogs draw above earlier ones.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class MessageBox : MonoBehaviour
{
    private static MessageBox m_Instance = null;
    /// <summary>
    /// Sorting order for the next clone; it rises by one for each box created through this
    /// instance, starting at 9999.
    /// </summary>
    private int m_SortingId = 9999;

    private MessageBox()
    {
    }

    public static MessageBox Instance
    {
        get
        {
            // The instance is looked up only while the cached reference is null, and the result is
            // cached.
            m_Instance = m_Instance == null ? FindObjectOfType<MessageBox>() : m_Instance;
            return m_Instance;
        }
    }

    public enum eMessageBoxType
    {
        Ok,
        YesNo,
        YesWithCoinNo,
        FacebookLogin,
        RewardVideo
    }

    public Canvas Canvas;
    public Text Title;
    public Text Message;
    public Button Ok;
    public Button YesWithCoin;
    public Text CoinValue;
    public Button Yes;
    public Button No;
    public Button FacebookLogin;
    public Button RewardVideo;
    public Button Close;
    public Toggle NeverShowAgain;

    void Start()
    {
        Canvas = GetComponent<Canvas>();
        // Caches the found instance so that Show works even before Instance is first read.
        m_Instance = m_Instance == null ? FindObjectOfType<MessageBox>() : m_Instance;
    }

    public static void Show(string i_Title, string i_Message, eMessageBoxType i_MessageBoxType = eMessageBoxType.Ok, UnityAction i_Good = null, UnityAction i_Bad = null,
        bool i_ShowCloseButton = false, UnityAction i_CloseCancel = null, int i_CoinValue = 0)
    {
        // With no MessageBox in the scene the request is silently dropped and no callback runs.
        if (Instance != null)
        {
            Instance.ShowMessageBox(i_Title, i_Message, i_MessageBoxType, i_Good, i_Bad, i_ShowCloseButton, i_CloseCancel, i_CoinValue);
        }
    }

    public static void ShowWithCoin(string i_Title, string i_Message, int i_CoinValue, UnityAction i_Good = null, UnityAction i_Bad = null)
    {
        // Uses the coin button in place of Yes; the coin amount fills the coin label's format
        // text.
        Show(i_Title, i_Message, eMessageBoxType.YesWithCoinNo, i_Good: i_Good, i_Bad: i_Bad, i_CoinValue: i_CoinValue);
    }


    public static void ShowWithToggle(string i_Title, string i_Message, eMessageBoxType i_MessageBoxType, UnityAction<bool> i_Good, UnityAction<bool> i_Bad,
        bool i_ShowCloseButton = false)
    {
        if (Instance != null)
        {
            Instance.ShowMessageBoxWithToggle(i_Title, i_Message, i_MessageBoxType, i_Good, i_Bad, i_ShowCloseButton);
        }
    }

    public void ShowMessageBoxWithToggle(string i_Title, string i_Message, eMessageBoxType i_MessageBoxType, UnityAction<bool> i_Good, UnityAction<bool> i_Bad,
        bool i_ShowCloseButton = false)
    {
        // The clone's own toggle is activated, so its state belongs to this box alone.
        var messageBox = createMessageBox();
        messageBox.NeverShowAgain.gameObject.SetActive(true);

        // The bool callbacks are wrapped so they read the toggle when the button is clicked, not
        // when the box is shown. Destroy takes effect only at the end of the frame, so the toggle
        // can still be read after CloseAndInvoke destroys the box.
        showMessageBox(messageBox, i_Title, i_Message, i_MessageBoxType, () =>
        {
            if (i_Good != null)
            {
                i_Good(messageBox.NeverShowAgain.isOn);
            }
        }, () =>
        {
            if (i_Bad != null)
            {
                i_Bad(messageBox.NeverShowAgain.isOn);
            }
        }, i_ShowCloseButton);
    }

    public void ShowMessageBox(string i_Title, string i_Message, eMessageBoxType i_MessageBoxType = eMessageBoxType.Ok, UnityAction i_Good = null, UnityAction i_Bad = null,
        bool i_ShowCloseButton = false, UnityAction i_CloseCancel = null, int i_CoinValue = 0)
    {
        var messageBox = createMessageBox();

        showMessageBox(messageBox, i_Title, i_Message, i_MessageBoxType, i_Good, i_Bad, i_ShowCloseButton, i_CloseCancel, i_CoinValue);
    }

    private void showMessageBox(MessageBox i_MessageBox, string i_Title, string i_Message, eMessageBoxType i_MessageBoxType = eMessageBoxType.Ok, UnityAction i_Good = null,
        UnityAction i_Bad = null, bool i_ShowCloseButton = false, UnityAction i_CloseCancel = null, int i_CoinValue = 0)
    {
        i_MessageBox.Title.text = i_Title;
        i_MessageBox.Message.text = i_Message;
        // The format text is read from Instance rather than from the clone. For example, a format
        // text of "{0}" with a coin value of 25 gives "25". The label is set for every box type,
        // even when the coin button stays hidden.
        i_MessageBox.CoinValue.text = string.Format(Instance.CoinValue.text, i_CoinValue);

        // Listeners are added to the fresh clone's buttons, so they never build up across dialogs;
        // each clone is destroyed on its first handled click.
        switch (i_MessageBoxType)
        {
            case eMessageBoxType.Ok:
                {
                    i_MessageBox.Ok.gameObject.SetActive(true);
                    i_MessageBox.Ok.onClick.AddListener(() =>
                    {
                        CloseAndInvoke(i_MessageBox, i_Good);
                    });
                    break;
                }
            case eMessageBoxType.YesNo:
                {
                    i_MessageBox.Yes.gameObject.SetActive(true);
                    i_MessageBox.No.gameObject.SetActive(true);
                    i_MessageBox.Yes.onClick.AddListener(() =>
                    {
                        CloseAndInvoke(i_MessageBox, i_Good);
                    });

                    i_MessageBox.No.onClick.AddListener(() =>
                    {
                        CloseAndInvoke(i_MessageBox, i_Bad);
                    });
                    break;
                }
            case eMessageBoxType.YesWithCoinNo:
                {
                    i_MessageBox.YesWithCoin.gameObject.SetActive(true);
                    i_MessageBox.No.gameObject.SetActive(true);
                    i_MessageBox.YesWithCoin.onClick.AddListener(() =>
                    {
                        CloseAndInvoke(i_MessageBox, i_Good);
                    });

                    i_MessageBox.No.onClick.AddListener(() =>
                    {
                        CloseAndInvoke(i_MessageBox, i_Bad);
                    });
                    break;
                }
            case eMessageBoxType.FacebookLogin:
                {
                    // Only this clone's message is moved up 45 units to make room for the login
                    // button.
                    i_MessageBox.Message.transform.AddLocalY(45f);
                    i_MessageBox.FacebookLogin.gameObject.SetActive(true);
                    i_MessageBox.FacebookLogin.onClick.AddListener(() =>
                    {
                        CloseAndInvoke(i_MessageBox, i_Good);
                    });
                    break;
                }
            case eMessageBoxType.RewardVideo:
                {
                    i_MessageBox.RewardVideo.gameObject.SetActive(true);
                    i_MessageBox.RewardVideo.onClick.AddListener(() =>
                    {
                        CloseAndInvoke(i_MessageBox, i_Good);
                    });
                    break;
                }

            // An unlisted type activates no buttons, so the box can only be closed through the
            // close button, if one is requested.
            default:
                //invalid input
                break;
        }

        // The close button runs its own callback, i_CloseCancel, not i_Bad, so callers can tell
        // dismissal apart from a No answer.
        if (i_ShowCloseButton)
        {
            i_MessageBox.Close.gameObject.SetActive(true);
            i_MessageBox.Close.onClick.AddListener(() =>
            {
                CloseAndInvoke(i_MessageBox, i_CloseCancel);
            });
        }
    }

    private MessageBox createMessageBox()
    {
        // Clones the whole GameObject that carries this component, including all buttons and the
        // toggle.
        var mb = Instantiate(this);
        // Giving the clone the same parent and copying the local transform places it exactly over
        // this object.
        mb.transform.SetParent(transform.parent);
        mb.gameObject.SetLayerRecursively("UI");
        mb.Canvas.sortingOrder = m_SortingId;
        // A zero sizeDelta makes the RectTransform the same size as its anchor area.
        mb.GetComponent<RectTransform>().sizeDelta = Vector2.zero;

        mb.transform.localPosition = transform.localPosition;
        mb.transform.localScale = transform.localScale;
        mb.transform.rotation = transform.rotation;
        // Forces x to 0, so the box is centred horizontally even if the source object sits
        // off-screen.
        mb.transform.SetLocalX(0f);
        m_SortingId++;

        return mb;
    }

    private void CloseAndInvoke(MessageBox i_MessageBox, UnityAction i_Callback)
    {
        // The box is destroyed before the callback runs, so a callback that opens a new box does
        // not have it removed with the old one.
        Destroy(i_MessageBox.gameObject);
        i_Callback.InvokeSafe();
    }
}
