/*
 * Handles the consumable inventory. Each Use method spends one item if any are held, plays that
 * item's sound and changes hunger, thirst, health, radiation or experience. With none held it
 * plays the refusal sound instead. FixedUpdate refreshes the six counters and clamps the stats
 * afterwards, so a Use can push a value out of range until the next physics step.
 */
using UnityEngine;
using UnityEngine.UI;

public class inventory : MonoBehaviour
{
    public Text[] Counters;
    /// <summary>
    /// Indices 0 to 5 follow the Use methods in order (canned, meat, water, medkit, cola, beer),
    /// and index 6 is the refusal sound.
    /// </summary>
    public AudioClip[] Sounds;

    private void FixedUpdate()
    {
        Counters[0].text = "x" + GameState.Player.canned;
        Counters[1].text = "x" + GameState.Player.meat;
        Counters[2].text = "x" + GameState.Player.water;
        Counters[3].text = "x" + GameState.Player.Medkits;
        Counters[4].text = "x" + GameState.Player.cola;
        Counters[5].text = "x" + GameState.Player.beer;

        // hung and thirst are kept within 0..100; Health is only capped at MaxHealth, and
        // Radiation is only kept from going below 0.
        if (GameState.Player.Health > GameState.Player.MaxHealth)
            GameState.Player.Health = GameState.Player.MaxHealth;
        if (GameState.Player.hung < 0)
            GameState.Player.hung = 0;
        if (GameState.Player.hung > 100)
            GameState.Player.hung = 100;
        if (GameState.Player.thirst < 0)
            GameState.Player.thirst = 0;
        if (GameState.Player.thirst > 100)
            GameState.Player.thirst = 100;
        if (GameState.Player.Radiation < 0)
            GameState.Player.Radiation = 0;
    }

    //-----------------------------USE ITEM----------------------------------------

    public void UseCanned()
    {
        if (GameState.Player.canned > 0)
        {
            gameObject.GetComponent<AudioSource>().clip = Sounds[0];
            gameObject.GetComponent<AudioSource>().Play();
            GameState.Player.canned -= 1;
            GameState.Player.hung += 15;
            GameState.Player.Health += 8;
            GameState.Player.thirst -= 5;
        }
        else
            no();
    }
    public void UseMeat()
    {
        if (GameState.Player.meat > 0)
        {
            gameObject.GetComponent<AudioSource>().clip = Sounds[1];
            gameObject.GetComponent<AudioSource>().Play();
            GameState.Player.meat -= 1;
            GameState.Player.hung += 10;
            GameState.Player.Radiation += 5;
        }
        else
            no();
    }
    public void UseWater()
    {
        if (GameState.Player.water > 0)
        {
            gameObject.GetComponent<AudioSource>().clip = Sounds[2];
            gameObject.GetComponent<AudioSource>().Play();
            GameState.Player.water -= 1;
            GameState.Player.Health += 5;
            GameState.Player.Radiation -= 5;
            GameState.Player.thirst += 15;
        }
        else
            no();
    }
    public void UseMedkit()
    {
        if (GameState.Player.Medkits > 0)
        {
            gameObject.GetComponent<AudioSource>().clip = Sounds[3];
            gameObject.GetComponent<AudioSource>().Play();
            GameState.Player.Medkits -= 1;
            GameState.Player.hung -= 15;
            GameState.Player.thirst -= 10;
            // Healing grows with Intellect: at Intellect 3 it gives 20 + 21 = 41 Health and
            // removes 8 Radiation, and Health is then capped at MaxHealth.
            GameState.Player.Health += 20 + (GameState.Player.Intellect * 7);
            GameState.Player.Radiation -= (5 + GameState.Player.Intellect);
        }
        else
            no();
    }
    public void UseNukaCola()
    {
        if (GameState.Player.cola > 0)
        {
            gameObject.GetComponent<AudioSource>().clip = Sounds[4];
            gameObject.GetComponent<AudioSource>().Play();
            GameState.Player.cola -= 1;
            // Raises MaxHealth for good, which also raises the cap FixedUpdate applies to Health.
            GameState.Player.MaxHealth += 2;
            GameState.Player.hung += 5;
            GameState.Player.thirst += 5;
            GameState.Player.Radiation += 5;
        }
        else
            no();
    }
    public void UseBeer()
    {
        if (GameState.Player.beer > 0)
        {
            gameObject.GetComponent<AudioSource>().clip = Sounds[5];
            gameObject.GetComponent<AudioSource>().Play();
            GameState.Player.beer -= 1;
            GameState.Player.thirst += 5;
            // The upper bound is exclusive: at Level 1 this is Range(15, 20), which gives 15 to 19
            // exp; at Level 2 it gives 15 to 39.
            GameState.Player.exp += Random.Range(15, (20 * GameState.Player.Level));
            // A level-up needs more than Level * 600 exp (601 at Level 1) and stops at Level 38.
            // At most one level is gained per beer, and any leftover exp is lost when exp is reset
            // to 0.
            if (GameState.Player.exp > (GameState.Player.Level * 600) && GameState.Player.Level < 38)
            {
                GameState.Player.Level++;
                GameState.Player.exp = 0;
                GameState.Player.all++;
                GameState.Player.Health = GameState.Player.MaxHealth;
                gameObject.GetComponent<levelUP>().lvlup();
                gameObject.GetComponent<messager>().mf("Получен новый уровень");
            }
        }
        else
            no();
    }
    /// <summary>
    /// Plays Sounds[6] when the chosen item's count is 0 or less.
    /// </summary>
    void no()
    {
        gameObject.GetComponent<AudioSource>().clip = Sounds[6];
        gameObject.GetComponent<AudioSource>().Play();
    }
}
