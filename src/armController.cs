/*
 * Shows only the outfit object at index GameState.myArm.n and hides the others; checkArm is public
 * so it can run again after the outfit changes.
 */
using UnityEngine;

public class armController : MonoBehaviour
{
    public GameObject[] Outfits;
    int i;

    void closeAll()
    {
        for (i = 0; i < Outfits.Length; i++)
            Outfits[i].SetActive(false);
    }
    public void checkArm()
    {
        closeAll();
        Outfits[GameState.myArm.n].SetActive(true);
    }
    void Start()
    {
        checkArm();
    }
}
