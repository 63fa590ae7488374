/*
 * Runs a random moral-choice event for one of three factions. fractionEvent opens the panel, picks
 * a faction index k, and shows one of that faction's three texts in the current language. Yes or
 * No later reads the same k to change reputations. Either answer closes the panel, calls
 * SceneController.offTrader, and makes fractionController redraw the standings. k is kept as a
 * field so it lasts from the event until the button press; an answer given before any event uses
 * k's default of 0.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class fraction : MonoBehaviour
{
    public GameObject fractionPanel;
    public Text desc, YesButtonText, NoButtonText;

    /// <summary>
    /// 0, 1 and 2 select the ncr, bos and rey texts and the reputation that Yes raises.
    /// </summary>
    int k;

    string[] ncr = { "Ты увидел, как солдаты НКР продают взятых заложников в рабство. Одобрить действия бойцов НКР?",
    "Выходя из лагеря, ты заприметил как боец НКР отобрал у ребёнка целый пак Ядер-Колы. Одобрить действия бойцов НКР?",
    "На твоих глазах, два бойца НКР потребовали неприлично большую плату за проход каравана в город. Ты явно понимаешь, что для торговцев это плата слишком велика. Одобрить действия бойцов НКР?"};

string[] bos = { "Ты заметил рыцарей братства издевающихся над бродягой из-за шести пальцев на руке. Одобрить действия Братства?",
    "Братство стали решило решило бахнуть по мирному населению разумных гулей. Одобрить действия Братства?",
    "Ты заприметил бойцов Братства, которые перетаскивали всю технику из жилого дома в свой винтокрыл. Эти вещи явно принадлежали жителем этого дома. Одобрить действия Братства?"};

string[] rey = { "Рейдеры Гадюки решили сделать из собаки ходячую мину. Одобрить действия рейдеров?",
    "Ты встретил рейдера, но кажется он принял тебя за своего. Одобрить?",
    "Выходя с торговой площади, ты заметил, как рейдер грозится отрезать ноги мародёру, если тот не скажет местоположение схрона с ПСИХО. Одобрить действия рейдеров?"};
    string[] ncrENG = { "You saw how the soldiers of the NKR sell the taken hostages into slavery. Would you approve the actions of NKR fighters?",
    "Exiting the camp, you noticed how the NKR soldier took away a whole pack of Nuka-Cola from the child. Would you approve the actions of the NKR fighters?",
    "Before your eyes, two NKR fighters demanded an indecently large fee for the passage of the caravan into the city. You clearly understand that for traders this fee is too high. Would you approve the actions of the NKR fighters?"};

string[] bosENG = { "You noticed the knights of the brotherhood scoffing at the tramp because of six fingers on his hand. Would you approve the actions of the Brotherhood?",
    "Brotherhood of Steel decided to 'bang' on the peaceful population of sensible ghouls. Would you approve the actions of the Brotherhood?",
    "You spotted the Brotherhood fighters, who dragged all the equipment from the house to their rotorcraft. These things clearly belonged to residents of this house. Would you approve the actions of the Brotherhood?"};

string[] reyENG = { "Viper raiders decided to make a walking mine out of the dog. Would you endorse the actions of the raiders? ",
    " You met the raider, but it seems he took you for his. Would you approve this? ",
    " Leaving the trading area, you noticed how the raider threatens to cut off the legs of the marauder, if he does not tell the location of the cache with PSYCHO. Would you endorse the actions of the raiders?"};

    // Start is called before the first frame update
    void Start()
    {
        // Only "rus" and "eng" are handled; for any other lang the button labels keep the text set
        // in the scene.
        if (GameState.lang == "rus")
        {
            YesButtonText.text = "Да";
            NoButtonText.text = "Нет";
        }
        if (GameState.lang == "eng")
        {
            YesButtonText.text = "Yes";
            NoButtonText.text = "No";
        }
    }

    public void fractionEvent()
    {
        fractionPanel.SetActive(true);
        gameObject.GetComponent<SceneController>().closeHero();

        // Random.Range with ints leaves out the upper bound, so r(0, 3) gives 0, 1 or 2.
        k = r(0, 3);

        // Every text array has three entries, so the same random index range works for both
        // languages.
        if (GameState.lang == "rus")
        {
            if (k == 0)
                desc.text = ncr[r(0, ncr.Length)];
            if (k == 1)
                desc.text = bos[r(0, bos.Length)];
            if (k == 2)
                desc.text = rey[r(0, rey.Length)];
        }
        if (GameState.lang == "eng")
        {
            if (k == 0)
                desc.text = ncrENG[r(0, ncr.Length)];
            if (k == 1)
                desc.text = bosENG[r(0, bos.Length)];
            if (k == 2)
                desc.text = reyENG[r(0, rey.Length)];
        }
    }

    public void Yes()
    {
        // Approving raises the chosen faction by 1 to 3 and lowers each of the other two by a
        // separate roll of 1 to 3, for example NCR +2, Brotherhood -3, raiders -1.
        // fractionController clamps the results to 0..100 on its next frame.
        if (k == 0)
        {
            GameState.Player.NcrReputation += r(1, 4);
            GameState.Player.BosReputation -= r(1, 4);
            GameState.Player.ReyReputation -= r(1, 4);
        }
        if (k == 1)
        {
            GameState.Player.NcrReputation -= r(1, 4);
            GameState.Player.BosReputation += r(1, 4);
            GameState.Player.ReyReputation -= r(1, 4);
        }
        if (k == 2)
        {
            GameState.Player.NcrReputation -= r(1, 4);
            GameState.Player.BosReputation -= r(1, 4);
            GameState.Player.ReyReputation += r(1, 4);
        }

        fractionPanel.SetActive(false);
        gameObject.GetComponent<SceneController>().offTrader();
        // Redraws the labels, sliders and emblem at once instead of waiting for
        // fractionController's next Update.
        gameObject.GetComponent<fractionController>().upload();
    }

    public void No()
    {
        // Refusing lowers only the chosen faction, by 1 or 2, because r(1, 3) leaves out 3; the
        // other two are unchanged.
        if (k == 0)
        {
            GameState.Player.NcrReputation -= r(1, 3);
        }
        if (k == 1)
        {
            GameState.Player.BosReputation -= r(1, 3);
        }
        if (k == 2)
        {
            GameState.Player.ReyReputation -= r(1, 3);
        }

        fractionPanel.SetActive(false);
        gameObject.GetComponent<SceneController>().offTrader();
        gameObject.GetComponent<fractionController>().upload();
    }

    /// <summary>
    /// Integer Random.Range, so b is exclusive: r(1, 4) returns 1, 2 or 3.
    /// </summary>
    int r(int a, int b)
    {
        return Random.Range(a, b);
    }
}
