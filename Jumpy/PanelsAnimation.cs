/*
 * Plays an opening transition the first time a level loads: it pauses the game, slides and fades
 * two panels and a text box, resumes the game, then deactivates itself. On later loads it
 * deactivates at once.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class PanelsAnimation : MonoBehaviour
{
    public float PanelAnimationDelay = 0.6f;
    public GameObject LeftPanel;
    public GameObject RightPanel;
    public GameObject TextContainer;
    public float PanelFoldingSpeed = 1.6f;
    public float PanelFadingSpeed = 3;
    public float TextFadingSpeed = 0.7f;
    public float GameStartDelay = 0.8f;

    private void Awake()
    {
        gameObject.GetComponent<Canvas>().worldCamera = Camera.main;
    }

    private void Start()
    {
        if (GameManager.Instance.IsLevelFirstTimeLoaded)
        {
            for (int i = 0; i < transform.childCount; i++)
            {
                transform.GetChild(i).gameObject.SetActive(true);
            }

            PauseLevel();
            // The true argument makes these calls ignore time scale, so they still fire while the
            // game is paused. With the defaults the panels start moving at 0.6 s, play resumes at
            // 0.8 s and the object turns off at 2.5 s.
            DOVirtual.DelayedCall(PanelAnimationDelay, DoPanelsAnimation, true);
            DOVirtual.DelayedCall(GameStartDelay, ContinueLevel, true);
            DOVirtual.DelayedCall(2.5f, () =>
            {
                gameObject.SetActive(false);
            },true);
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    public void DoPanelsAnimation()
    {
        // The left panel moves to the negation of its world x and the right panel to its own world
        // x, both as local targets, while their images fade over PanelFadingSpeed seconds.
        LeftPanel.transform.DOLocalMoveX(-LeftPanel.transform.position.x, PanelFoldingSpeed).SetUpdate(true).SetEase(Ease.InSine);
        LeftPanel.GetComponent<Image>().DOFade(0, PanelFadingSpeed).SetUpdate(true);

        RightPanel.transform.DOLocalMoveX(RightPanel.transform.position.x, PanelFoldingSpeed).SetUpdate(true).SetEase(Ease.InSine);
        RightPanel.GetComponent<Image>().DOFade(0, PanelFadingSpeed).SetUpdate(true);

        // The text box image and its label start fading 0.3 s after the panels, while the shadow
        // effect's alpha fades with no delay.
        TextContainer.GetComponent<Image>().DOFade(0, TextFadingSpeed).SetUpdate(true).SetEase(Ease.InSine).SetDelay(0.3f);
        TextContainer.GetComponentInChildren<Text>().DOFade(0, TextFadingSpeed).SetUpdate(true).SetEase(Ease.InSine).SetDelay(0.3f);
        DOTween.ToAlpha(() => { return TextContainer.GetComponent<Gamestrap.ShadowEffect>().effectColor; },
            x => TextContainer.GetComponent<Gamestrap.ShadowEffect>().effectColor = x, 0f, TextFadingSpeed).SetUpdate(true);
    }

    public void PauseLevel()
    {
        GameManager.Instance.SetPauseGame(true);
    }

    public void ContinueLevel()
    {
        GameManager.Instance.SetPauseGameAndSound(false);
    }

}
