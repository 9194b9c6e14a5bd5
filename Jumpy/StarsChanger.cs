/*
 * Shows a count of stars by choosing one sprite for the left, middle and right stars and by
 * playing or stopping a particle system for each star. ShowStars maps a count from 0 to 3 to a
 * star pattern, and EnableStars turns that pattern into a sprite and particle state. When bound to
 * ScoreManager, star updates feed ShowStars directly and each level start resets to zero stars.
 */
using UnityEngine;
using UnityEngine.UI;


[RequireComponent(typeof(Image))]
public class StarsChanger : MonoBehaviour
{
    public bool IsBoundToScoreManager;
    public Image StarsImage;
    public Sprite StarsNormal;
    public Sprite StarsLeft;
    public Sprite StarsMiddle;
    public Sprite StarsRight;
    public Sprite StarsLeftRight;
    public Sprite StarsFull;

    public ParticleSystem StarsLeftParticle;
    public ParticleSystem StarsMiddleParticle;
    public ParticleSystem StarsRightParticle;

    void Start()
    {
        if (IsBoundToScoreManager)
        {
            // Subscriptions are made only for bound instances; other instances are driven by
            // callers such as StarsUpdater.
            ScoreManager.Instance.OnStarsUpdateEvent += ShowStars;
            GameManager.Instance.OnLevelGameStartEvent += initStars;
        }
    }

    private void initStars(LevelData i_LevelData)
    {
        ShowStars(0);
    }

    public void ShowStars(int i_StarsNumber)
    {
        // Counts outside 0 to 3 match no branch and leave the stars unchanged. Two stars lights
        // the left and right stars, not the middle.
        if (i_StarsNumber == 0)
        {
            EnableStars(false, false, false);
        }

        if (i_StarsNumber == 1)
        {
            EnableStars(true, false, false);
        }

        if (i_StarsNumber == 2)
        {
            EnableStars(true, false, true);
        }

        if (i_StarsNumber == 3)
        {
            EnableStars(true, true, true);
        }
    }

    public void EnableStars(bool i_LeftStarState, bool i_MiddleStarState, bool i_RightStarState)
    {
        // Particles are updated before the early returns, so they follow the pattern in every
        // case.
        EnableStarsParticles(i_LeftStarState, i_MiddleStarState, i_RightStarState);

        if (i_LeftStarState == false && i_MiddleStarState == false && i_RightStarState == false)
        {
            StarsImage.sprite = StarsNormal;
            return;
        }

        if (i_LeftStarState && i_MiddleStarState && i_RightStarState)
        {
            StarsImage.sprite = StarsFull;
            return;
        }

        // Cases are checked in order: none, all, then left and right together. Any other pair
        // falls through to the single-star checks, for example left and middle shows StarsLeft.
        if (i_LeftStarState == true && i_RightStarState == true)
        {
            StarsImage.sprite = StarsLeftRight;
            return;
        }
        if (i_LeftStarState)
        {
            StarsImage.sprite = StarsLeft;
        }
        else if (i_MiddleStarState)
        {
            StarsImage.sprite = StarsMiddle;
        }
        else if (i_RightStarState)
        {
            StarsImage.sprite = StarsRight;
        }
    }

    public void EnableStarsParticles(bool i_LeftStarState, bool i_MiddleStarState, bool i_RightStarState)
    {
        // A missing particle system is skipped; the other stars still update.
        if (StarsLeftParticle != null)
        {
            if (i_LeftStarState)
            {
                StarsLeftParticle.Play();
            }
            else
            {
                StarsLeftParticle.Stop();
            }
        }

        if (StarsMiddleParticle != null)
        {
            if (i_MiddleStarState)
            {
                StarsMiddleParticle.Play();
            }
            else
            {
                StarsMiddleParticle.Stop();
            }
        }

        if (StarsRightParticle != null)
        {
            if (i_RightStarState)
            {
                StarsRightParticle.Play();
            }
            else
            {
                StarsRightParticle.Stop();
            }
        }
    }
}
