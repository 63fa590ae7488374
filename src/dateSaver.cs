/*
 * Keeps the reward countdown going while the game is closed. Every physics step saves the current
 * time as JSON. On Start, the gap since the last saved time is subtracted from the hero's Timer,
 * which cannot go below 0.
 */
using UnityEngine;
using System;

public class dateSaver : MonoBehaviour
{
    [System.Serializable]
    public class dateSave
    {
        public static DateTime newDate = System.DateTime.Now;
        public string data = System.DateTime.Now + string.Empty;
    }

    void Start()
    {
        dateSave newDate = new dateSave();

        // On a first launch the key is empty and oldDate is null: there is no offline time to
        // subtract.
        dateSave oldDate = JsonUtility.FromJson<dateSave>(PlayerPrefs.GetString("dateSave"));
        if (oldDate == null)
            return;

        // The time is saved as DateTime's default string and read back with Convert.ToDateTime, so
        // both steps depend on the current culture's date format.
        TimeSpan ts = Convert.ToDateTime(newDate.data) - Convert.ToDateTime(oldDate.data);

        int days = ts.Days;
        int hours = ts.Hours;
        int minutes = ts.Minutes;
        int seconds = ts.Seconds;

        // Example: 1 day, 2 h, 3 min and 4 s gives 86400 + 7200 + 180 + 4 = 93784 seconds;
        // milliseconds are dropped.
        int offlineSeconds = days * 86400 + hours * 3600 + minutes * 60 + seconds;
        GameState.Player.Timer -= offlineSeconds;
        if (GameState.Player.Timer < 0)
            GameState.Player.Timer = 0;
    }
    void FixedUpdate()
    {
        dateSave newDate = new dateSave();

        PlayerPrefs.SetString("dateSave", JsonUtility.ToJson(newDate));
    }
}
