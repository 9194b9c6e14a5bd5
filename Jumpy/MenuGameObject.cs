/*
 * Opens and closes a menu screen by moving it to a given local x, toggling its active state and
 * layer, and raising or restoring its canvas sorting order. Open and Close broadcast enable and
 * disable messages to the object and its children, which is how components such as MessageBoxOld
 * reset themselves. BringToFront saves the current sorting order and Close restores it, so the
 * pair must run in that order for the saved value to be used.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class MenuGameObject : MonoBehaviour
{
    public bool IsScreen;
    public bool IsOpen;

    private Canvas m_Canvas;
    private GraphicRaycaster m_GraphicRaycaster;
    /// <summary>
    /// Holds -1 when no order has been saved; restoreSortingOrder only writes back a value other
    /// than -1.
    /// </summary>
    public int m_SavedSortingOrder = -1;

    public event Action<MenuGameObject> OnMenuOpenEvent;

    void Start()
    {
        m_Canvas = GetComponent<Canvas>();
        m_GraphicRaycaster = GetComponent<GraphicRaycaster>();

        // A menu marked open in the scene is closed at start, moved to x = 1024 and hidden. The
        // components are fetched first so Close can reset the raycaster.
        if (IsOpen)
        {
            Close(1024f);
        }
    }

    public void Open(float i_TargetPositionX)
    {
        IsOpen = true;

        transform.SetLocalX(i_TargetPositionX);
        // Listeners hear about the opening before the object is activated and its children are
        // told to enable.
        OnMenuOpenEvent.InvokeSafe(this);

        gameObject.SetActive(true);
        // The broadcast comes after SetActive(true) because Unity does not send messages to
        // inactive objects.
        BroadcastMessage(IMenuGameObjectMessages.OnMenuItemEnable.ToString(), SendMessageOptions.DontRequireReceiver);
        gameObject.SetLayerRecursively("UI");

        BringToFront();

        if (m_GraphicRaycaster != null)
        {
            m_GraphicRaycaster.enabled = true;
        }
    }

    public void Close(float i_TargetPositionX)
    {
        IsOpen = false;

        transform.SetLocalX(i_TargetPositionX);
        // The disable broadcast is sent while the object is still active, for the same reason as
        // in Open.
        BroadcastMessage(IMenuGameObjectMessages.OnMenuItemDisable.ToString(), SendMessageOptions.DontRequireReceiver);
        gameObject.SetActive(false);
        gameObject.SetLayerRecursively("Hidden");

        restoreSortingOrder();

        if (m_GraphicRaycaster != null)
        {
            m_GraphicRaycaster.enabled = false;
        }
    }

    public void BringToFront()
    {
        if (m_Canvas != null)
        {
            m_SavedSortingOrder = m_Canvas.sortingOrder;
            // For example, a saved order of 5 becomes 999 while the menu is open and returns to 5
            // on Close.
            m_Canvas.sortingOrder = 999;
        }
    }

    public void BringToBack()
    {
        if (m_Canvas != null)
        {
            // Each call lowers the order by 10, for example from 999 to 989.
            m_Canvas.sortingOrder = m_Canvas.sortingOrder - 10;
        }
    }

    private void restoreSortingOrder()
    {
        if (m_Canvas != null)
        {
            if (m_SavedSortingOrder != -1)
            {
                m_Canvas.sortingOrder = m_SavedSortingOrder;
                m_SavedSortingOrder = -1;
            }
        }
    }
}
