/*
 * Steps through the intro slides: each dalee call shows the next object in obj, and on the last
 * one it stores the marker that LoadingScript checks and loads Main.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class helperController : MonoBehaviour
{
    public GameObject[] obj;
    int k, i;

    public void dalee()
    {
        k++;
        closeAll();
        obj[k].SetActive(true);
        print(k);
        // With 5 objects, the fourth call sets k to 4, which is greater than 3, so the last slide
        // is shown and the scene loads at once.
        if (k > obj.Length - 2)
        {
            PlayerPrefs.SetString("start", "Уже играл");
            SceneManager.LoadScene("Main");
        }

    }

    void closeAll()
    {
        for (i = 0; i < obj.Length; i++)
            obj[i].SetActive(false);
    }

}
