/*
 * Holds the whole game state in static fields that the other scripts read and change directly.
 * Start loads it from PlayerPrefs JSON, and FixedUpdate writes it back on every physics step while
 * the hero is alive. Hero, Gun, Bag and Outfit are serializable so JsonUtility can convert them to
 * and from JSON. The static initial values are the new-game values, and DeathHandler repeats them
 * when it resets a run.
 */
using UnityEngine;

public class GameState : MonoBehaviour
{
    [System.Serializable]
    public class Hero
    {
        public string name = "Pocketer";
        public int Level = 1;
        public int all = 8;
        public int Strength = 1;
        public int Intellect = 1;
        public int Charisma = 1;
        public int Agility = 1;

        /// <summary>
        /// Both start at 0 in a new Hero, and FixedUpdate only saves once something raises Health
        /// above 0.
        /// </summary>
        public float Health;
        public float MaxHealth;
        public int Radiation;
        public int hung = 0;
        public int thirst = 0;
        public int Weight = 0;
        public int MaxWeight;
        public int cups = 0;
        public int ammo;
        public int exp = 0;
        public int canned;
        public int meat = 0;
        public int water = 0;
        public int Medkits;
        public int cola = 0;
        public int beer = 0;
        public int trash = 0;
        public int NcrReputation;
        public int BosReputation;
        public int ReyReputation;

        public int day = 1;
        /// <summary>
        /// Seconds left until the faction reward. fractionController counts it down and resets it
        /// to 600, and dateSaver subtracts the time spent offline.
        /// </summary>
        public float Timer = 600f;

        public string perk = "Отсутствует";
        public int AdCount;
        public int Location;
    }
    [System.Serializable]
    public class Gun
    {
        public string name;
        public int damage;
        public int weight;
        public int price;
        public int num;

        public Gun(string n, int d, int w, int p, int n_)
        {
            name = n;
            damage = d;
            weight = w;
            price = p;
            num = n_;
        }
    }
    [System.Serializable]
    public class Bag
    {
        public string name;
        public int slots;
        public int price;
        public int num;

        /// <summary>
        /// The second argument fills slots; this constructor does not set price, so it stays 0.
        /// </summary>
        public Bag(string n, int w, int n_)
        {
            name = n;
            slots = w;
            num = n_;
        }
    }
    [System.Serializable]
    public class Outfit
    {
        public string name;
        /// <summary>
        /// Index into armController.Outfits that picks which outfit object is shown.
        /// </summary>
        public int n;
        public int slots;
        public int armor;

        public Outfit(string na, int n_, int w, int a)
        {
            name = na;
            n = n_;
            slots = w;
            armor = a;
        }
    }
    public static Hero Player = new Hero();
    public static Gun myGun = new Gun("Помповый дробовик", 5, 2, 0, 0);
    public static Bag myBag = new Bag("Потёртая сумка", 2, 0);
    public static Outfit myArm = new Outfit("Комбез", 0, 0, 0);
    public static float timerRate = 20f;
    public static string haveAds = "Yes";
    public static string lang = "eng";

    void Start()
    {
        // FromJson on the empty string returned for a missing key gives null, so each default is
        // replaced only when its key holds a save.
        if (JsonUtility.FromJson<Hero>(PlayerPrefs.GetString("iSave")) != null)
            Player = JsonUtility.FromJson<Hero>(PlayerPrefs.GetString("iSave"));
        if (JsonUtility.FromJson<Gun>(PlayerPrefs.GetString("gunSave")) != null)
            myGun = JsonUtility.FromJson<Gun>(PlayerPrefs.GetString("gunSave"));
        if (JsonUtility.FromJson<Bag>(PlayerPrefs.GetString("bagSave")) != null)
            myBag = JsonUtility.FromJson<Bag>(PlayerPrefs.GetString("bagSave"));
        if (JsonUtility.FromJson<Outfit>(PlayerPrefs.GetString("armSave")) != null)
            myArm = JsonUtility.FromJson<Outfit>(PlayerPrefs.GetString("armSave"));
        // GetFloat returns 0 for a missing key, so 0 means no save and the default 20 is kept;
        // DeathHandler stores -2 so the reset value survives reloading.
        if(PlayerPrefs.GetFloat("timerRate") != 0)
            timerRate = PlayerPrefs.GetFloat("timerRate");
        // GetString returns an empty string for a missing key.
        if(PlayerPrefs.GetString("haveAds") != "")
            haveAds = PlayerPrefs.GetString("haveAds");
    }
    void FixedUpdate()
    {
        // When Health is 0 or below nothing is saved, so the keys DeathHandler deleted stay
        // deleted after death.
        if (Player.Health > 0)
        {
            PlayerPrefs.SetString("iSave", JsonUtility.ToJson(Player));
            PlayerPrefs.SetString("gunSave", JsonUtility.ToJson(myGun));
            PlayerPrefs.SetString("bagSave", JsonUtility.ToJson(myBag));
            PlayerPrefs.SetString("armSave", JsonUtility.ToJson(myArm));
            PlayerPrefs.SetFloat("timerRate", timerRate);
            PlayerPrefs.SetString("haveAds", haveAds);
        }
    }
}
