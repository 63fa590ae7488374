using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the level-up panel with the new level.
/// </summary>
public class levelUP : MonoBehaviour
{
    public GameObject lvlPanel;
    public Text lvlText;

    public void lvlup()
    {
        lvlPanel.SetActive(true);
        lvlText.text = GameState.Player.Level + string.Empty;
    }
}
