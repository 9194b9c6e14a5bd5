/*
 * Serializable UnityEvent taking four strings, so handlers assigned in the Inspector can be
 * serialized.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

[Serializable]
public class UnityEventString4Delegate : UnityEvent<string, string, string, string> { }
