using UnityEngine;

/// <summary>
/// Hides the hero while a panel covers the screen and brings it back when the trader panel closes.
/// </summary>
public class SceneController : MonoBehaviour
{
    public GameObject hero, traderPanel;

    public void closeHero()
    {
        hero.SetActive(false);
    }
    public void offTrader()
    {
        traderPanel.SetActive(false);
        hero.SetActive(true);
    }
}
