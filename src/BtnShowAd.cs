/*
 * Drives a button that plays a Unity rewarded video ad and keeps two daily counters in
 * PlayerPrefs. Start initializes the ad service and runs two separate 23-hour checks: one clears
 * the saved ad-charge count, and the other refills SweetsLeft to 10. UpState restores the pressed
 * scale and requests the ad. The result arrives in HandleShowResult, which on a finished view adds
 * 2 sweets through MenuDat, increments Charges and restamps LastEnergyTime. Timestamps are written
 * with Convert.ToString and read back with Convert.ToDateTime, so both sides depend on the current
 * culture's date format.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using System;
public class BtnShowAd : MonoBehaviour
{
    /// <summary>
    /// The x scale is captured in Start, and both press states rebuild all three axes from it, so a
    /// non-uniform starting scale becomes uniform.
    /// </summary>
    float StartScale;
    public string gameId;
    public MenuData MenuDat;
    public int Charges;
    private void Start()
    {
        Advertisement.Initialize(gameId, false);
        StartScale = transform.localScale.x;
        Charges = PlayerPrefs.GetInt("AdCharges");
        // The energy timer is checked only when charges exist; with zero charges nothing is reset
        // or stamped.
        if (PlayerPrefs.GetInt("AdCharges") > 0)
        {
            DateTime DefUt = System.DateTime.Now;
            string Ut = "";

            if (PlayerPrefs.GetString("LastEnergyTime") != "")
            {
                Ut = PlayerPrefs.GetString("LastEnergyTime");

                TimeSpan Diff = DefUt - Convert.ToDateTime(Ut);
                #region hours
                // Example: charges earned at 20:00 and the app started at 19:30 the next day gives
                // 23.5 hours, so charges drop to 0 and the clock restarts now.
                if (Diff.TotalHours >= 23)
                {

                    PlayerPrefs.SetInt("AdCharges", 0);
                    PlayerPrefs.SetString("LastEnergyTime", Convert.ToString(System.DateTime.Now));
                    Charges = 0;
                }
                #endregion
            }
            else
            {

                PlayerPrefs.SetString("LastEnergyTime", Convert.ToString(System.DateTime.Now));
                PlayerPrefs.SetInt("AdCharges", 0);
                Charges = 0;
            }
        }


        DateTime DefUt1 = System.DateTime.Now;
        string Ut1 = "";

        if (PlayerPrefs.GetString("LastLoginTime") != "")
        {
            Ut1 = PlayerPrefs.GetString("LastLoginTime");

            TimeSpan Diff = DefUt1 - Convert.ToDateTime(Ut1);
            #region hours
            // This check is independent of the ad charges. On first run, or 23 or more hours after
            // the last refill, SweetsLeft is set to 10 and the time is restamped; earlier starts
            // leave it unchanged.
            if (Diff.TotalHours >= 23)
            {
                PlayerPrefs.SetInt("SweetsLeft", 10);
                PlayerPrefs.SetString("LastLoginTime", Convert.ToString(System.DateTime.Now));
            }
            #endregion
        }
        else
        {

            PlayerPrefs.SetString("LastLoginTime", Convert.ToString(System.DateTime.Now));
            PlayerPrefs.SetInt("SweetsLeft", 10);

        }

    }
    public void DownState()
    {
        transform.localScale = new Vector3(StartScale * 0.95f, StartScale * 0.95f, StartScale * 0.95f);
    }
    public void UpState()
    {
        transform.localScale = new Vector3(StartScale, StartScale, StartScale);
        ShowRewardedAd();
    }
    public void ShowRewardedAd()
    {
        if (Advertisement.IsReady("rewardedVideo"))
        {
            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show("rewardedVideo", options);
        }
    }
    private void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");
                MenuDat.ChangeSweets(2);
                PlayerPrefs.SetString("LastEnergyTime", Convert.ToString(System.DateTime.Now));
                Charges = Charges + 1;
                PlayerPrefs.SetInt("AdCharges", Charges);
                break;
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                break;
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                break;
        }
    }
}
