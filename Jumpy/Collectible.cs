using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Collectible object is a game item object that can be collected by the player or destoryed.
/// </summary>
[RequireComponent(typeof(Collider),
    typeof(CollisionHandler),
    typeof(LabelsHandler))]
public class Collectible : GameItem, IColliderable, ICollectible
{
    /// <summary>
    /// Inspector devlopers.
    /// </summary>
    public GameObject[] Parts;

    [HideInInspector]
    public Collider Collider;
    [HideInInspector]
    public CollisionHandler ActivateOnCollision;
    [HideInInspector]
    public LabelsHandler ShowLabelOnCollision;
    [HideInInspector]
    public ParticleSystem Particle;

    public bool IsVisible = true;
    public bool IsSoundEnabled = true;

    /// <summary>
    /// Protected Members
    /// </summary>
    protected bool HideOnIntersection = true;
    protected bool AreParticlesEnabled = true;

    /// <summary>
    /// Public and not virtual. A subclass that declares its own Awake hides this one and must call
    /// it explicitly.
    /// </summary>
    public void Awake()
    {
        HideOnIntersection = true;
        AreParticlesEnabled = true;

        Collider = this.GetComponent<Collider>();
        ActivateOnCollision = this.GetComponent<CollisionHandler>();
        ShowLabelOnCollision = this.GetComponent<LabelsHandler>();

        // Each collectible gets its own particle instance, parented at its center so it moves with
        // the item.
        Particle = Instantiate(Resources.Load<ParticleSystem>("Prefabs/Collectibles/CollectibleParticle"));
        Particle.enableEmission = true;
        Particle.transform.SetParent(transform);
        Particle.transform.localPosition = Vector3.zero;

        // Items set invisible in the inspector start hidden. Hide also schedules the invisible
        // event.
        if (!IsVisible)
        {
            Hide();
        }
    }

    /// <summary>
    /// On Player sees collectable collider.
    /// </summary>
    /// <param name="i_Collider">What the player is colliding with.</param>
    /// <param name="i_PlayerController">The player collides.</param>
    public virtual void OnIntersectionEnter(Collider i_Collider, PlayerController i_PlayerController)
    {
        if (Particle != null && AreParticlesEnabled)
        {
            Particle.Play();
        }

        if (IsSoundEnabled)
        {
            SoundManager.Instance.PlayCollectibleSound();
        }

        // Labels are kept here so the pickup feedback stays visible. Only the other parts move to
        // the Hidden layer.
        if (HideOnIntersection)
        {
            Hide(false);
        }

        // Both components are required on this object, so they are present.
        ActivateOnCollision.ProcessCollision();
        ShowLabelOnCollision.ProcessCollision();
    }

    /// <summary>
    /// Called from game item base class, when it is added to the level.
    /// </summary>
    public override void OnGameItemAdded()
    {
        // A re-added item is made collectible again before the base broadcasts and raises the
        // visible event.
        Show();

        base.OnGameItemAdded();
    }

    /// <summary>
    /// Enable collectible visiablity, collider and so on.
    /// </summary>
    public void Show()
    {
        // Sets every child, including parts that Hide moved to Hidden, back to the Collectible
        // layer.
        gameObject.SetLayerRecursively("Collectible");

        if (Collider != null)
        {
            Collider.enabled = true;
        }

        IsVisible = true;
    }

    /// <summary>
    /// Disable collectible visiablity, collider and so on.
    /// </summary>
    public void Hide(bool i_HideLabels = true)
    {
        // Hide collectible parts.
        for (int index = 0; index < Parts.Length; index++)
        {
            // Parts whose name contains "Label" are skipped unless i_HideLabels is true.
            if (!Parts[index].name.Contains("Label") || i_HideLabels)
            {
                Parts[index].SetLayerRecursively("Hidden");
            }
        }

        IsVisible = false;

        // The invisible event is raised 2 seconds later, not at once. The delay still fires if the
        // item is shown again meanwhile.
        DOVirtual.DelayedCall(2f, () =>
        {
            OnGameItemBecameInvisible.InvokeSafe(this);
        });
    }
}
