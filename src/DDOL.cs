/*
 * Survives scene loads to track restarts and scaled time since the last ad, then shows a video ad
 * and pauses the game until it ends.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class DDOL : MonoBehaviour
{
    public int restartCounter;

    float adTime;

    // Start is called before the first frame update
    void Start()
    {
        DontDestroyOnLoad(gameObject);
    }

    // Update is called once per frame
    void Update()
    {
        adTime += Time.deltaTime;
    }

    public void ShowAd()
    {
        // Needs over 30 s on the first restart, 20 s on the second, and 15 s after that; a count
        // of 0 never shows an ad.
        if ((restartCounter == 1 && adTime > 30f) || (restartCounter == 2 && adTime > 20f) || (restartCounter > 2 && adTime > 15))
        {
            if (Advertisement.IsReady("video"))
            {
                ShowOptions options = new ShowOptions();
                options.resultCallback = HandleShowResult;

                Advertisement.Show("video", options);

                adTime = 0;
                restartCounter = 0;

                // HandleShowResult restores the time scale.
                Time.timeScale = 0;
            }
        }
    }

    void HandleShowResult(ShowResult result)
    {
        if (result == ShowResult.Finished || result == ShowResult.Skipped || result == ShowResult.Failed)
        {
            Time.timeScale = 1;
        }
    }
}
