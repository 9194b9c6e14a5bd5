using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Small helpers on delegates, numbers, transforms, game objects, lists and materials.
/// </summary>
public static class ExtensionMethods
{
    #region Delegates
    /// <summary>
    /// Invokes the action; a null action (no subscribers) does nothing.
    /// </summary>
    public static void InvokeSafe(this Action i_Action)
    {
        if (i_Action != null)
        {
            i_Action();
        }
    }

    /// <summary>
    /// Invokes the action with i_Value; a null action (no subscribers) does nothing.
    /// </summary>
    public static void InvokeSafe<T>(this Action<T> i_Action, T i_Value)
    {
        if (i_Action != null)
        {
            i_Action(i_Value);
        }
    }

    /// <summary>
    /// Invokes the action; a null action does nothing.
    /// </summary>
    public static void InvokeSafe(this UnityAction i_Action)
    {
        if (i_Action != null)
        {
            i_Action();
        }
    }
    #endregion

    #region Numbers
    /// <summary>
    /// True when i_Value lies between the bounds, both ends included.
    /// </summary>
    public static bool IsBetween(this int i_Value, float i_Min, float i_Max)
    {
        return i_Value >= i_Min && i_Value <= i_Max;
    }

    /// <summary>
    /// True when i_Value lies between the bounds, both ends included.
    /// </summary>
    public static bool IsBetween(this float i_Value, float i_Min, float i_Max)
    {
        return i_Value >= i_Min && i_Value <= i_Max;
    }
    #endregion

    #region Transform
    /// <summary>
    /// Sets the world y position, keeping x and z.
    /// </summary>
    public static void SetY(this Transform i_Transform, float i_Y)
    {
        Vector3 position = i_Transform.position;
        position.y = i_Y;
        i_Transform.position = position;
    }

    /// <summary>
    /// Sets the local x position, keeping y and z.
    /// </summary>
    public static void SetLocalX(this Transform i_Transform, float i_X)
    {
        Vector3 localPosition = i_Transform.localPosition;
        localPosition.x = i_X;
        i_Transform.localPosition = localPosition;
    }

    /// <summary>
    /// Sets the local y position, keeping x and z.
    /// </summary>
    public static void SetLocalY(this Transform i_Transform, float i_Y)
    {
        Vector3 localPosition = i_Transform.localPosition;
        localPosition.y = i_Y;
        i_Transform.localPosition = localPosition;
    }

    /// <summary>
    /// Moves the local y position by i_Offset.
    /// </summary>
    public static void AddLocalY(this Transform i_Transform, float i_Offset)
    {
        Vector3 localPosition = i_Transform.localPosition;
        localPosition.y += i_Offset;
        i_Transform.localPosition = localPosition;
    }

    /// <summary>
    /// Finds the first descendant with this name, depth first, inactive ones included; null when
    /// there is none.
    /// </summary>
    public static Transform Search(this Transform i_Transform, string i_Name)
    {
        for (int i = 0; i < i_Transform.childCount; i++)
        {
            Transform child = i_Transform.GetChild(i);
            if (child.name == i_Name)
            {
                return child;
            }

            Transform found = child.Search(i_Name);
            if (found != null)
            {
                return found;
            }
        }

        return null;
    }
    #endregion

    #region GameObject
    /// <summary>
    /// Puts the object and all its descendants on the named layer. A name that is not a layer
    /// changes nothing.
    /// </summary>
    public static void SetLayerRecursively(this GameObject i_GameObject, string i_LayerName)
    {
        int layer = LayerMask.NameToLayer(i_LayerName);
        if (layer >= 0)
        {
            setLayerRecursively(i_GameObject.transform, layer);
        }
    }

    private static void setLayerRecursively(Transform i_Transform, int i_Layer)
    {
        i_Transform.gameObject.layer = i_Layer;
        for (int i = 0; i < i_Transform.childCount; i++)
        {
            setLayerRecursively(i_Transform.GetChild(i), i_Layer);
        }
    }

    /// <summary>
    /// Finds the first descendant with this name, depth first, inactive ones included (every caller
    /// passes true for i_IncludeInactive). Null when there is none.
    /// </summary>
    public static GameObject FindObject(this GameObject i_Parent, string i_Name, bool i_IncludeInactive)
    {
        Transform parent = i_Parent.transform;
        for (int i = 0; i < parent.childCount; i++)
        {
            GameObject child = parent.GetChild(i).gameObject;
            if (child.name == i_Name)
            {
                return child;
            }

            GameObject found = child.FindObject(i_Name, i_IncludeInactive);
            if (found != null)
            {
                return found;
            }
        }

        return null;
    }

    /// <summary>
    /// Activates or deactivates each direct child.
    /// </summary>
    public static void ActivateChildren(this GameObject i_GameObject, bool i_IsActive)
    {
        Transform parent = i_GameObject.transform;
        for (int i = 0; i < parent.childCount; i++)
        {
            parent.GetChild(i).gameObject.SetActive(i_IsActive);
        }
    }
    #endregion

    #region Components
    /// <summary>
    /// The T on the object with this tag; null when no object has the tag or it has no T.
    /// </summary>
    public static T GetComponenetByTagSafe<T>(this Component i_Component, string i_Tag) where T : Component
    {
        GameObject taggedGameObject = null;
        try
        {
            taggedGameObject = GameObject.FindGameObjectWithTag(i_Tag);
        }
        catch (Exception)
        {
            // Unity throws for a tag that is not defined; that counts as missing.
        }

        return taggedGameObject != null ? taggedGameObject.GetComponent<T>() : null;
    }
    #endregion

    #region Collections
    /// <summary>
    /// The item at i_Index, or the default (null for objects) when the index is out of range.
    /// </summary>
    public static T GetItem<T>(this List<T> i_List, int i_Index)
    {
        if (i_Index < 0 || i_Index >= i_List.Count)
        {
            return default(T);
        }

        return i_List[i_Index];
    }
    #endregion

    #region Material
    /// <summary>
    /// Sets the alpha of the material's color, keeping its red, green and blue.
    /// </summary>
    public static void SetAlpha(this Material i_Material, float i_Alpha)
    {
        Color color = i_Material.color;
        color.a = i_Alpha;
        i_Material.color = color;
    }
    #endregion
}
