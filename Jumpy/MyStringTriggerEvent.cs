/*
 * On each click of the required Button, invokes the string event with the most arguments whose
 * strings are all non-empty and whose event is assigned, trying four strings, then three, then
 * two.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class MyStringTriggerEvent : MonoBehaviour
{
    private Button m_Button;

    public UnityEventString2Delegate StringEvent2;
    public UnityEventString3Delegate StringEvent3;
    public UnityEventString4Delegate StringEvent4;

    public string String1;
    public string String2;
    public string String3;
    public string String4;

    private void Start()
    {
        m_Button = GetComponent<Button>();

        m_Button.onClick.AddListener(onButtonClick);
    }

    private void onButtonClick()
    {
        // Only the first match fires. For example, if String4 is empty but String1 to String3 are
        // set and StringEvent3 is assigned, StringEvent3 receives three strings. A null string
        // passes these checks, and if no case matches, nothing is invoked.
        if (String1 != string.Empty &&
            String2 != string.Empty &&
            String3 != string.Empty &&
            String4 != string.Empty &&
            StringEvent4 != null)
        {
            StringEvent4.Invoke(String1, String2, String3, String4);
            return;
        }

        if (String1 != string.Empty &&
            String2 != string.Empty &&
            String3 != string.Empty &&
            StringEvent3 != null)
        {
            StringEvent3.Invoke(String1, String2, String3);
            return;
        }

        if (String1 != string.Empty &&
            String2 != string.Empty &&
            StringEvent2 != null)

        {
            StringEvent2.Invoke(String1, String2);
            return;
        }
    }
}
