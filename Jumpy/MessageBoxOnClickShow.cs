/*
 * Shows an Ok message box with the set title and text when the Button on the same object is
 * clicked. If IsEnabled is false at click time, the handler unsubscribes itself, so later clicks
 * do nothing even if IsEnabled is turned back on.
 */
using UnityEngine;
using UnityEngine.UI;

public class MessageBoxOnClickShow : MonoBehaviour
{
    public string Title;
    public string Message;
    Button m_Button;
    public bool IsEnabled=true;

	void Start ()
	{
	    m_Button = GetComponent<Button>();
	    if (m_Button != null)
	    {
	        m_Button.onClick.AddListener(onButtonClick);
	    }
	}

    void onButtonClick()
    {
        if (IsEnabled)
        {
            MessageBox.Show(Title, Message, MessageBox.eMessageBoxType.Ok);
        }
        else
        {
            m_Button.onClick.RemoveListener(onButtonClick);
        }
    }
}
