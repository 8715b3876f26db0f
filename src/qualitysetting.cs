/*
 * Keeps a three-way graphics quality choice in PlayerPrefs and mirrors it on screen. Start and the
 * three quality handlers each show just the image for the current choice and call
 * QualitySettings.SetQualityLevel: code 0 gives level 6, 1 gives 3 and 2 gives 2. The handlers
 * also store the new code, which Start reads on the next load.
 */
using UnityEngine;

public class qualitysetting : MonoBehaviour
{
    public GameObject lowimage;
    public GameObject mediumimage;
    public GameObject highimage;
    public GameObject settingpannel;
    // Use this for initialization
    void Start()
    {
        // GetInt yields 0 for a missing key, so the panel opens on the first run only, after which
        // the flag stays 1.
        if (PlayerPrefs.GetInt("settingpannel") == 0)
        {
            settingpannel.SetActive(true);
            PlayerPrefs.SetInt("settingpannel", 1);
        }
        // A missing key reads 0 too, so the high setting is the default; stored codes outside 0 to
        // 2 change nothing.
        if (PlayerPrefs.GetInt("quality") == 0)
        {
            highimage.SetActive(true);
            lowimage.SetActive(false);
            mediumimage.SetActive(false);
            QualitySettings.SetQualityLevel(6);
        }
        if (PlayerPrefs.GetInt("quality") == 1)
        {
            mediumimage.SetActive(true);
            lowimage.SetActive(false);
            highimage.SetActive(false);
            QualitySettings.SetQualityLevel(3);
        }
        if (PlayerPrefs.GetInt("quality") == 2)
        {
            lowimage.SetActive(true);
            mediumimage.SetActive(false);
            highimage.SetActive(false);
            QualitySettings.SetQualityLevel(2);
        }
    }

    public void QualityHigh()
    {
        PlayerPrefs.SetInt("quality", 0);
        highimage.SetActive(true);
        lowimage.SetActive(false);
        mediumimage.SetActive(false);
        QualitySettings.SetQualityLevel(6);
    }
    public void QualityMedium()
    {
        PlayerPrefs.SetInt("quality", 1);
        mediumimage.SetActive(true);
        lowimage.SetActive(false);
        highimage.SetActive(false);
        QualitySettings.SetQualityLevel(3);
    }
    public void QualityLow()
    {
        PlayerPrefs.SetInt("quality", 2);
        lowimage.SetActive(true);
        mediumimage.SetActive(false);
        highimage.SetActive(false);
        QualitySettings.SetQualityLevel(2);
    }
    
    public void settingButton()
    {
        settingpannel.SetActive(true);
    }
    public void settingcross()
    {
        settingpannel.SetActive(false);
    }
}
