/*
 * Runs the language screen: it shows the display resolution, and each language button sets
 * GameState.lang and then loads Main if the intro marker is stored, or the intro scene if not.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LoadingScript : MonoBehaviour
{
    public Text res;
    string start = string.Empty;
    // Start is called before the first frame update
    void Start()
    {
        // helperController writes this key when the intro slides end; it is empty on first launch.
        start = PlayerPrefs.GetString("start");
        res.text = Screen.currentResolution.width + "x" + Screen.currentResolution.height;
    }

    public void rus()
    {
        GameState.lang = "rus";
        if (start == "Уже играл")
            SceneManager.LoadScene("Main");
        if (start != "Уже играл")
            SceneManager.LoadScene("StartScene");
    }
    public void eng()
    {
        GameState.lang = "eng";
        if (start == "Уже играл")
            SceneManager.LoadScene("Main");
        if (start != "Уже играл")
            SceneManager.LoadScene("StartScene");
    }

    void Sec()
    {
        if (start == "Уже играл")
            SceneManager.LoadScene("Main");
        if (start != "Уже играл")
            SceneManager.LoadScene("StartScene");
    }
}
