/*
 * On start, writes the game manager's reward video coin value into a UI text.
 */
using UnityEngine;
using UnityEngine.UI;


public class RewardVideo : MonoBehaviour
{
    public Text RewardValue;

    /// <summary>
    /// Takes the second Text among the children, so fewer than two throws.
    /// </summary>
    private void Reset()
    {

        //in case we forgot to set Text
        RewardValue = GetComponentsInChildren<Text>()[1];
    }

    private void Start()
    {
        if (RewardValue != null)
        {
            RewardValue.text = GameManager.Instance.RewardVideoCoinsValue.ToString();
        }
    }
}
