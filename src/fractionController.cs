/*
 * Shows faction standings and runs the timed faction reward. Each frame, Update counts
 * GameState.Player.Timer down and shows the reward button once it goes below zero. It also clamps
 * the three reputations, and through upload it refreshes the labels, sliders and faction emblem.
 * getReward pays out according to the leading faction and restarts the 600-second countdown.
 * fraction calls upload after each answer, and dateSaver shortens Timer by the time spent offline.
 * myFraction and myFractionObj use the same comparisons, so they must be changed together.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class fractionController : MonoBehaviour
{
    public Text myFractionT, NcrText, BosText, ReyText, timerT;
    public GameObject button;
    public GameObject[] objFraction;

    public Text[] translate;
    public Slider[] ncrSlider, bosSlider, reySlider;
    public Text NCRdesc, BOSdesc, REYdesc;

    // Start is called before the first frame update
    void Start()
    {
        // upload writes the Russian text first and then overwrites it when lang is "eng", so it
        // can run before the static labels below are translated.
        upload();

        if(GameState.lang == "eng")
        {
            // The translate entries match the reward labels by index, so the array needs at least
            // 11 elements for English.
            translate[0].text = "Every 10 minutes I will receive:";
            translate[1].text = "Get an award";
            translate[2].text = "[200] cups";
            translate[3].text = "[2] water bottle";
            translate[4].text = "[400] ammo";
            translate[5].text = "[50] cups";
            translate[6].text = "[3] canned";
            translate[7].text = "[3] Nuka-Cola";
            translate[8].text = "[300] cups";
            translate[9].text = "[200] cups";
            translate[10].text = "[4] beer";
            NCRdesc.text = "The New California Republic is a state of the federal system, a post-apocalyptic parliamentary republic located on the territories of the former Soth-West and North-West Commonwealth of the USA, and also in the part of the Peninsula Baja (Mexico). The capital of the NCR is a city of the same name, in the Middle Eastern part of the California (between Vault 13 and Vault 15).NCR has one of the largest armies in the wasteland. It was founded in 2186.";
            BOSdesc.text = "Brotherhood of Steel is a militarized technocratic organization, which sets as its main task the search and preservation of technologies. Thanks to the weary paladins of the Brotherhood, pre war force armor is easy to recognize and very difficult to overcome in battles.";
            REYdesc.text = "Raiders, sometimes referred to as bandits, are any group of wastelanders who pillage, plunder, murder, or otherwise ruin the day of anyone unfortunate enough to not be one of them. Raiders tend to organize into loose confederations of gangs in the post-apocalyptic wasteland and are a constant problem. Raiders typically prey upon travelers and very small towns, leaving more populous or larger areas alone.";
        }
    }

    string myFraction()
    {
        // NCR wins ties because its test uses >=, while the other two need a strict lead; a new
        // hero with every reputation at 0 therefore counts as NCR.
        if (GameState.Player.NcrReputation >= GameState.Player.BosReputation && GameState.Player.NcrReputation >= GameState.Player.ReyReputation)
            return "НКР";
        if (GameState.Player.BosReputation > GameState.Player.NcrReputation && GameState.Player.BosReputation > GameState.Player.ReyReputation)
            return "Братство стали";
        if (GameState.Player.ReyReputation > GameState.Player.NcrReputation && GameState.Player.ReyReputation > GameState.Player.BosReputation)
            return "Рейдеры";
        // Reached when the Brotherhood and the raiders tie ahead of NCR.
        return "НКР";
    }
    void myFractionObj()
    {
        // Hides all three emblems first so that only the leader's is turned back on; objFraction
        // needs at least three entries.
        for (int i = 0; i < 3; i++)
            objFraction[i].SetActive(false);

        if (GameState.Player.NcrReputation >= GameState.Player.BosReputation && GameState.Player.NcrReputation >= GameState.Player.ReyReputation)
            objFraction[0].SetActive(true);
        if (GameState.Player.BosReputation > GameState.Player.NcrReputation && GameState.Player.BosReputation > GameState.Player.ReyReputation)
            objFraction[1].SetActive(true);
        if (GameState.Player.ReyReputation > GameState.Player.NcrReputation && GameState.Player.ReyReputation > GameState.Player.BosReputation)
            objFraction[2].SetActive(true);
    }

    // Update is called once per frame
    void Update()
    {
        // Timer stops decreasing once it is negative, so it stays just below 0 until getReward
        // resets it, and the button stays visible. For example, Timer 0.01 with deltaTime 0.02
        // ends at -0.01.
        if (GameState.Player.Timer >= 0)
            GameState.Player.Timer -= Time.deltaTime;
        if (GameState.Player.Timer < 0)
            button.SetActive(true);
        clampReputation();

        // Formats the time as minutes:seconds and pads seconds under 10 with a zero: Timer 125.7
        // gives 2:05, and a slightly negative Timer shows 0:00.
        if (GameState.Player.Timer % 60 >= 10)
            timerT.text = "Осталось до награды: " + (int)(GameState.Player.Timer / 60) + ":" + (int)(GameState.Player.Timer % 60);
        else
            timerT.text = "Осталось до награды: " + (int)(GameState.Player.Timer / 60) + ":0" + (int)(GameState.Player.Timer % 60);

        // The Russian text is always built first and replaced here for English.
        if (GameState.lang == "eng")
        {
            if (GameState.Player.Timer % 60 >= 10)
                timerT.text = "Remained before the award: " + (int)(GameState.Player.Timer / 60) + ":" + (int)(GameState.Player.Timer % 60);
            else
                timerT.text = "Remained before the award: " + (int)(GameState.Player.Timer / 60) + ":0" + (int)(GameState.Player.Timer % 60);
        }
    }

    /// <summary>
    /// Clamps all reputations to 0..100 every frame, matching the slider range the thresholds in
    /// getReward assume, then refreshes the standing.
    /// </summary>
    void clampReputation()
    {
        if (GameState.Player.NcrReputation < 0)
            GameState.Player.NcrReputation = 0;
        if(GameState.Player.BosReputation < 0)
            GameState.Player.BosReputation = 0;
        if (GameState.Player.ReyReputation < 0)
            GameState.Player.ReyReputation = 0;
        if (GameState.Player.NcrReputation > 100)
            GameState.Player.NcrReputation = 100;
        if (GameState.Player.BosReputation > 100)
            GameState.Player.BosReputation = 100;
        if (GameState.Player.ReyReputation > 100)
            GameState.Player.ReyReputation = 100;
        // Because Update calls clampReputation, upload runs every frame as well.
        upload();
    }
    public void upload()
    {
        myFractionT.text = "Моя фракция: " + myFraction();
        NcrText.text = "НКР: " + GameState.Player.NcrReputation;
        BosText.text = "Братство: " + GameState.Player.BosReputation;
        ReyText.text = "Рейдеры: " + GameState.Player.ReyReputation;

        if (GameState.lang == "eng")
        {
            myFractionT.text = "My fraction: " + myFraction();
            NcrText.text = "NCR: " + GameState.Player.NcrReputation;
            BosText.text = "Brotherhood: " + GameState.Player.BosReputation;
            ReyText.text = "Raiders: " + GameState.Player.ReyReputation;
        }

        // Each faction has three sliders, and all three get the same value.
        ncrSlider[0].value = GameState.Player.NcrReputation;
        ncrSlider[1].value = GameState.Player.NcrReputation;
        ncrSlider[2].value = GameState.Player.NcrReputation;

        bosSlider[0].value = GameState.Player.BosReputation;
        bosSlider[1].value = GameState.Player.BosReputation;
        bosSlider[2].value = GameState.Player.BosReputation;

        reySlider[0].value = GameState.Player.ReyReputation;
        reySlider[1].value = GameState.Player.ReyReputation;
        reySlider[2].value = GameState.Player.ReyReputation;

        myFractionObj();
    }
    public void getReward()
    {
        // Only one branch runs, because the reputations do not change between the three myFraction
        // calls. NCR gives 200 cups, plus 2 water at 30 or more and 400 ammo at 80 or more.
        // Brotherhood gives 50 cups, 3 cola at 30 or more and 3 canned at 80 or more. Raiders give
        // 300 cups, 4 beer at 30 or more and another 200 cups at 80 or more. The bonuses add up,
        // so NCR at 85 gets both. Timer is not checked here; the hidden button is what controls
        // access to the reward.
        if (myFraction() == "НКР")
        {
            GameState.Player.cups += 200;
            if (GameState.Player.NcrReputation >= 80)
                GameState.Player.ammo += 400;
            if (GameState.Player.NcrReputation >= 30)
                GameState.Player.water += 2;
        }
        if (myFraction() == "Братство стали")
        {
            GameState.Player.cups += 50;
            if (GameState.Player.BosReputation >= 80)
                GameState.Player.canned += 3;
            if (GameState.Player.BosReputation >= 30)
                GameState.Player.cola += 3;
        }
        if (myFraction() == "Рейдеры")
        {
            GameState.Player.cups += 300;
            if (GameState.Player.ReyReputation >= 80)
                GameState.Player.cups += 200;
            if (GameState.Player.ReyReputation >= 30)
                GameState.Player.beer += 4;
        }
        // Restarts the countdown at 600 seconds, the same as a new hero's Timer, and hides the
        // button until Update shows it again.
        GameState.Player.Timer = 600;
        button.SetActive(false);
    }
}
