/*
 * Serializable UnityEvent carrying a Collider, so handlers assigned in the Inspector receive it.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

[Serializable]
public class TriggerColliderEvent : UnityEvent<Collider> { }
