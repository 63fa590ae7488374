// The start's scenes: the game's three scenes built in code as the scene files would hold them,
// with blank objects in place of art, and the player loop that the engine runs over them.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Objects get each message in the order make added them. Components on one object get it in the
/// order they were added, so on "Main" GameState's methods run before dateSaver's and the rest.
/// </summary>
public class Scene
{
    public string name;
    public List<GameObject> objects = new List<GameObject>();

    /// <summary>
    /// Builds the scene of that name, matched without regard to case as the engine does.
    /// </summary>
    public static Scene Load(string name)
    {
        Scene scene = new Scene();
        switch (name.ToLowerInvariant())
        {
            case "loading": scene.loading(); break;
            case "startscene": scene.startScene(); break;
            case "main": scene.main(); break;
            // An unknown name throws rather than giving an empty scene, so a wrong LoadScene stops
            // the host.
            default: throw new ArgumentException("no scene " + name);
        }
        return scene;
    }

    /// <summary>
    /// Calls the method on every component of the scene, in the order they were added.
    /// </summary>
    public void Send(string method)
    {
        foreach (GameObject o in objects)
            o.SendMessage(method);
    }

    /// <summary>
    /// One frame of 0.02 s: FixedUpdate, then Update.
    /// </summary>
    public void Frame()
    {
        // This is set every frame, so the scripts always see one fixed step.
        Time.deltaTime = 0.02f;
        // Every object gets FixedUpdate before any object gets Update.
        Send("FixedUpdate");
        Send("Update");
    }

    void loading()
    {
        name = "Loading";
        make("Loading").AddComponent<LoadingScript>().res = text("res");
    }

    void startScene()
    {
        name = "StartScene";
        helperController helper = make("StartScene").AddComponent<helperController>();
        // Only page0 starts shown, and the array order is the page order.
        helper.obj = new[] { make("page0"), make("page1", false), make("page2", false), make("page3", false) };
    }

    void main()
    {
        name = "Main";
        GameObject game = make("Main");
        game.AddComponent<GameState>();
        game.AddComponent<dateSaver>();
        inventory inv = game.AddComponent<inventory>();
        game.AddComponent<AudioSource>();
        inv.Counters = texts("canned", "meat", "water", "medkits", "cola", "beer");
        // There is one clip per item in the order of Counters, with "no" last. The tests compare
        // these names with the printed sound lines.
        inv.Sounds = new AudioClip[7];
        string[] sounds = { "canned", "meat", "water", "medkit", "cola", "beer", "no" };
        for (int i = 0; i < 7; i++)
            inv.Sounds[i] = new AudioClip { name = sounds[i] };

        levelUP lvl = game.AddComponent<levelUP>();
        lvl.lvlPanel = make("levelUpPanel", false);
        lvl.lvlText = text("levelUpText");
        messager msg = game.AddComponent<messager>();
        msg.messagePanel = make("messagePanel", false);
        msg.messageText = text("messageText");

        // SceneController and DeathHandler get the same hero object, so either can hide or show
        // it.
        GameObject hero = make("hero");
        SceneController sc = game.AddComponent<SceneController>();
        sc.hero = hero;
        sc.traderPanel = make("traderPanel", false);

        fraction f = game.AddComponent<fraction>();
        f.fractionPanel = make("fractionPanel", false);
        f.desc = text("desc");
        f.YesButtonText = text("yesButton");
        f.NoButtonText = text("noButton");

        fractionController fc = game.AddComponent<fractionController>();
        fc.myFractionT = text("myFraction");
        fc.NcrText = text("ncr");
        fc.BosText = text("bos");
        fc.ReyText = text("rey");
        fc.timerT = text("timer");
        fc.button = make("rewardButton", false);
        fc.objFraction = new[] { make("ncrEmblem"), make("bosEmblem"), make("reyEmblem") };
        fc.translate = new Text[11];
        for (int i = 0; i < 11; i++)
            fc.translate[i] = text("translate" + i);
        fc.ncrSlider = sliders("ncrSlider");
        fc.bosSlider = sliders("bosSlider");
        fc.reySlider = sliders("reySlider");
        fc.NCRdesc = text("ncrDesc");
        fc.BOSdesc = text("bosDesc");
        fc.REYdesc = text("reyDesc");

        game.AddComponent<armController>().Outfits = new[] { make("outfit0"), make("outfit1"), make("outfit2") };
        game.AddComponent<locationController>().Locations = new[] { make("location0"), make("location1"), make("location2") };

        DeathHandler death = game.AddComponent<DeathHandler>();
        death.hero = hero;
        death.diePanel = make("diePanel", false);
    }

    GameObject make(string name, bool on = true)
    {
        GameObject o = new GameObject(name);
        o.SetActive(on);
        // Every object made here is in objects, so it gets the messages and the host prints its
        // changes.
        objects.Add(o);
        return o;
    }

    Text text(string name)
    {
        return make(name).AddComponent<Text>();
    }

    Text[] texts(params string[] names)
    {
        return Array.ConvertAll(names, text);
    }

    Slider[] sliders(string name)
    {
        // The names end in 0, 1 and 2, for example ncrSlider0 to ncrSlider2.
        return new[] { make(name + 0).AddComponent<Slider>(), make(name + 1).AddComponent<Slider>(), make(name + 2).AddComponent<Slider>() };
    }
}
