/*
 * Shows only the location object at index GameState.Player.Location and hides the rest, on Start
 * and each time changeLoc is called after Location changes.
 */
using UnityEngine;

public class locationController : MonoBehaviour
{
    public GameObject[] Locations;
    int i;

    void closeAll()
    {
        for (i = 0; i < Locations.Length; i++)
            Locations[i].SetActive(false);
    }

    void Start()
    {
        changeLoc();
    }
    public void changeLoc()
    {
        closeAll();
        Locations[GameState.Player.Location].SetActive(true);
    }
}
