/*
 * Handles the hero's death: it hides the hero, shows the death panel, puts every GameState save
 * field back to its starting value and deletes the saved keys, and restart then loads the opening
 * scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class DeathHandler : MonoBehaviour
{
    public GameObject hero, diePanel;

    public void ResetProgress()
    {
        hero.SetActive(false);
        diePanel.SetActive(true);

        // A new Hero has Health 0, so GameState.FixedUpdate stops saving and the keys deleted
        // below are not written again.
        GameState.Player = new GameState.Hero();
        
        GameState.myGun = new GameState.Gun("Помповый дробовик", 5, 2, 0, 0);
        
        GameState.myBag = new GameState.Bag("Потёртая сумка", 2, 0);
        
        GameState.myArm = new GameState.Outfit("Комбез", 0, 0, 0);

        PlayerPrefs.DeleteKey("iSave");
        PlayerPrefs.DeleteKey("gunSave");
        PlayerPrefs.DeleteKey("bagSave");
        PlayerPrefs.DeleteKey("armSave");

        GameState.timerRate = -2f;
        PlayerPrefs.SetFloat("timerRate", GameState.timerRate);
    }
    public void restart()
    {
        SceneManager.LoadScene("startScene");
    }
}
