/*
 * Declares menu item enable and disable callbacks, plus an enum naming each one.
 */
using UnityEngine;


public interface IMenuGameObject
{
    void OnMenuItemEnable();
    void OnMenuItemDisable();
}


public enum IMenuGameObjectMessages
{
    OnMenuItemEnable,
    OnMenuItemDisable
}
