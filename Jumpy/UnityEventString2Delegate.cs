/*
 * Serializable UnityEvent taking two strings, so handlers assigned in the Inspector can be
 * serialized.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

[Serializable]
public class UnityEventString2Delegate : UnityEvent<string, string> { }
