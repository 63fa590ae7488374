using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the message panel with the given text.
/// </summary>
public class messager : MonoBehaviour
{
    public GameObject messagePanel;
    public Text messageText;

    public void mf(string m)
    {
        messageText.text = m;
        messagePanel.SetActive(true);
    }
}
