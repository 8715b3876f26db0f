/*
 * Runs the vehicle selection screen. It eases the camera toward the vehicle at activeObjectIdx and
 * shows one vehicle with its spec panel at a time as the arrow buttons cycle. Purchase state lives
 * in PlayerPrefs: the balance in TotalEarning and ownership in keys Vehicle2 to Vehicle4. Update
 * reads these every frame through setLocks, so the buy button, lock image and isLocked follow the
 * stored values. BuyFun opens the unlock or insufficient-cash dialog, and UnlockYesFun spends the
 * money. NextBtnFun writes the 1-based choice to the Vehicle key and loads the level selection
 * scene, and the quality buttons store and apply a graphics level.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class CarChange : MonoBehaviour
{

    public GameObject lockeddialouge;

    public GameObject lowimage;
    public GameObject mediumimage;
    public GameObject highimage;
    public GameObject settingpannel;
    GameObject[] objects;
    GameObject activeObject;
    Camera mainCamera;

    private bool selectScreen = true;
    private bool isLocked;
    public Text totalEarningTxt;

    public Vector3 cameraOffset;


    public GameObject lockedImage;

    public int activeObjectIdx = 0;
    public GameObject rightButton;
    public GameObject leftButton;
    public GameObject[] vehicleList;

    public int Vehicle2Price;
    public int Vehicle3Price;
    public int Vehicle4Price;

    public GameObject unlockDialog;
    public GameObject insuficientCash;

    public Transform[] Car_Specs;

    public GameObject buyBtn;

    public GameObject loading;

	void Awake(){

        // Keeps the display from dimming while this screen is open, and loads the interstitial now
        // so wait() can show it later.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        AdmobAd.Instance().LoadInterstitialAd(true);
        mainCamera = Camera.main;
       
	}

	public void ChangeSettings(int i){

	}


    // Use this for initialization
    void Start()
    {
        // PlayerPrefs.GetInt returns 0 for a missing key. On first launch the settings panel
        // therefore opens once, and the flag is then set to 1 so it stays closed on later visits.
        if(PlayerPrefs.GetInt("settingpannel") == 0)
        {
            settingpannel.SetActive(true);
            PlayerPrefs.SetInt("settingpannel", 1);
        }

        // A quality value of 0, which is also the default when the key is unset, selects level 6;
        // 1 selects level 3 and 2 selects level 2. Each branch lights only the matching marker
        // image, as QualityHigh, QualityMedium and QualityLow do when pressed.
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

        isLocked = false;
        totalEarningTxt.text = " $ " + PlayerPrefs.GetInt("TotalEarning");

        // Marks the first vehicle as owned on every visit, so setLocks treats index 0 as owned.
        PlayerPrefs.SetInt("Vehicle1", 1);
        GoogleAnalytics.instance.LogScreen("Bus Selection");       
    }



    // Update is called once per frame
    void Update()
    {
        totalEarningTxt.text = " $ " + PlayerPrefs.GetInt("TotalEarning");
        // Arrow visibility depends only on whether the index sits at 0 or at the last position.
        setLeftRightButtons(activeObjectIdx, 0, vehicleList.Length-1);
        setLocks();
        

        // Moves the camera part of the way toward a point 15 units behind the vehicle, plus
        // cameraOffset. With t = deltaTime * 5, at 60 fps t is about 0.083, so each frame closes
        // roughly 8% of the remaining gap. -transform.forward uses the camera's own facing, which
        // the next line copies from the vehicle.
        transform.position = Vector3.Lerp(transform.position, vehicleList[activeObjectIdx].transform.position + -transform.forward * 15 + cameraOffset, Time.deltaTime * 5);
        transform.rotation = vehicleList[activeObjectIdx].transform.rotation;

        if (Input.GetKey(KeyCode.Escape))
        {
            Application.Quit();
        }
    }



    //left button function
    public void LeftFun()
    {

        // Wraps around, so with four vehicles stepping left from 0 gives 3. Every vehicle and spec
        // panel is then hidden, and only the chosen pair is shown.
        activeObjectIdx--;

        if (activeObjectIdx < 0)
        {
            activeObjectIdx = vehicleList.Length - 1;
        }

        setAllGameObjectFalse(vehicleList);
        setGameObjectActive(vehicleList, activeObjectIdx);
    }

    //right button function
    public void RightFun()
    {
        // Mirrors LeftFun: with four vehicles, stepping right from 3 gives 0.
        activeObjectIdx++;


        if (activeObjectIdx >= vehicleList.Length)
        {
            activeObjectIdx = 0;
        }
        setAllGameObjectFalse(vehicleList);
        setGameObjectActive(vehicleList, activeObjectIdx);
    }

    /// <summary>
    /// Hides the left arrow at min and the right arrow at max. With one vehicle, min equals max,
    /// and the last check leaves only the left arrow visible.
    /// </summary>
    void setLeftRightButtons(int number, int min, int max)
    {
        if (number != min && number != max)
        {
            rightButton.SetActive(true);
            leftButton.SetActive(true);
        }
        if (number == min)
        {
            leftButton.SetActive(false);
            rightButton.SetActive(true);
        }
        if (number == max)
        {
            rightButton.SetActive(false);
            leftButton.SetActive(true);
        }
    }

    //show unlock or insufficient dialogs
    void showDialogs()
    {
        // The unlock dialog appears only for indices 1 to 3, when the balance covers that
        // vehicle's price and the vehicle is not yet owned. Any other case, including an owned
        // vehicle or index 0, opens the insufficient-cash panel.
        if (activeObjectIdx == 1 && PlayerPrefs.GetInt("TotalEarning") >= Vehicle2Price && PlayerPrefs.GetInt("Vehicle2") == 0)
        {
            unlockDialog.SetActive(true);
        }
        else if (activeObjectIdx == 2 && PlayerPrefs.GetInt("TotalEarning") >= Vehicle3Price && PlayerPrefs.GetInt("Vehicle3") == 0)
        {
            unlockDialog.SetActive(true);
        }
        else if (activeObjectIdx == 3 && PlayerPrefs.GetInt("TotalEarning") >= Vehicle4Price && PlayerPrefs.GetInt("Vehicle4") == 0)
        {
            unlockDialog.SetActive(true);
        }
        else
        {
            insuficientCash.SetActive(true);
        }
    }

    /// <summary>
    /// Deducts the price and stores ownership for the current index. For example, TotalEarning 500
    /// with Vehicle2Price 300 leaves 200 and sets Vehicle2 to 1. Nothing changes when the balance
    /// is below the price. The button and flag changes made here are replaced by setLocks on the
    /// next Update.
    /// </summary>
    void unlockFunction()
    {
        if (activeObjectIdx == 1 && PlayerPrefs.GetInt("TotalEarning") >= Vehicle2Price)
        {
            PlayerPrefs.SetInt("TotalEarning", PlayerPrefs.GetInt("TotalEarning") - Vehicle2Price);
            PlayerPrefs.SetInt("Vehicle2", 1);

            buyBtn.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0.5f);

            lockedImage.SetActive(false);
            buyBtn.SetActive(false);
            isLocked = true;
        }

        if (activeObjectIdx == 2 && PlayerPrefs.GetInt("TotalEarning") >= Vehicle3Price)
        {
            PlayerPrefs.SetInt("TotalEarning", PlayerPrefs.GetInt("TotalEarning") - Vehicle3Price);
            
            buyBtn.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0.5f);
            buyBtn.SetActive(false);
            lockedImage.SetActive(false);

            PlayerPrefs.SetInt("Vehicle3", 1);
            isLocked = true;
        }

        if (activeObjectIdx == 3 && PlayerPrefs.GetInt("TotalEarning") >= Vehicle4Price)
        {
            PlayerPrefs.SetInt("TotalEarning", PlayerPrefs.GetInt("TotalEarning") - Vehicle4Price);
            
            buyBtn.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0.5f);
            buyBtn.SetActive(false);
            lockedImage.SetActive(false);

            PlayerPrefs.SetInt("Vehicle4", 1);
            isLocked = true;
        }
    }





    //lock or unlock
    void setLocks()
    {
        // Starts from the owned state each frame. It then shows the buy button, and the lock image
        // for indices 1 to 3, only when the current vehicle's key is 0. Because this runs every
        // Update, any isLocked or button state set elsewhere lasts at most until the next frame.
        buyBtn.SetActive(false);
        lockedImage.SetActive(false);
        buyBtn.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0.5f);
        isLocked = false;

        if (activeObjectIdx == 0 && PlayerPrefs.GetInt("Vehicle1") == 0)
        {
            buyBtn.GetComponent<Image>().color = Color.white;
            buyBtn.SetActive(true);
            isLocked = true;
        }

        if (activeObjectIdx == 1 && PlayerPrefs.GetInt("Vehicle2") == 0)
        {
            buyBtn.GetComponent<Image>().color = Color.white;
            lockedImage.SetActive(true);
            buyBtn.SetActive(true);
            isLocked = true;
        }

        if (activeObjectIdx == 2 && PlayerPrefs.GetInt("Vehicle3") == 0)
        {
            buyBtn.GetComponent<Image>().color = Color.white;
            lockedImage.SetActive(true);
            buyBtn.SetActive(true);
            isLocked = true;
        }

        if (activeObjectIdx == 3 && PlayerPrefs.GetInt("Vehicle4") == 0)
        {
            buyBtn.GetComponent<Image>().color = Color.white;
            lockedImage.SetActive(true);
            buyBtn.SetActive(true);
            isLocked = true;
        }
    }



    /// <summary>
    /// Car_Specs is indexed with the same i, so it needs at least as many entries as the list
    /// passed in, or this throws.
    /// </summary>
    void setAllGameObjectFalse(GameObject[] mlist)
    {
        for (int i = 0; i < mlist.Length; i++)
        {
            mlist[i].gameObject.SetActive(false);
            Car_Specs[i].gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// n must be a valid index in both vehicleList and Car_Specs.
    /// </summary>
    void setGameObjectActive(GameObject[] mlist,int n)
    {
        Car_Specs[n].gameObject.SetActive(true);
		mlist[n].gameObject.SetActive(true);
    }


	public void BackButtonFun(){
						SceneManager.LoadScene ("Main Menu");
				}


	public void CashOKBtnFun(){
		insuficientCash.SetActive(false);
	}

    public void buslockfun()
    {
        lockeddialouge.SetActive(false);
    }
	/// <summary>
	/// Acts only when setLocks marked the current vehicle as not owned during this frame.
	/// </summary>
	public void BuyFun(){

        if (isLocked)
        {
            showDialogs();
        }
	}


	public void UnlockYesFun(){
        unlockFunction();
        unlockDialog.SetActive(false);
    }

    public void UnlockNoBtn()
    {
        unlockDialog.SetActive(false);
    }

    /// <summary>
    /// A locked vehicle only opens the lock dialog. Otherwise the selection is stored as
    /// activeObjectIdx + 1, so the first vehicle is 1, which hudcamera.Start maps back to car[0]. A
    /// Purchasing value of 1 loads at once; any other value goes through wait() and its ad.
    /// </summary>
    public void NextBtnFun()
    {
        if (isLocked)
        {
            lockeddialouge.SetActive(true);
        }

        if (!isLocked)
        {
            loading.SetActive(true);
            PlayerPrefs.SetInt("Vehicle", activeObjectIdx+1);
            if (PlayerPrefs.GetInt("Purchasing") == 1)
            {
                SceneManager.LoadScene("Level Selection");
            }
            else
            {
                StartCoroutine(wait());
            }
            
        }
    }

    /// <summary>
    /// WaitForSeconds uses scaled time, so a changed Time.timeScale stretches the two-second delay.
    /// After the delay it shows the interstitial loaded in Awake, then loads the scene.
    /// </summary>
    private IEnumerator wait()
    {
        yield return new WaitForSeconds(2f);
        AdmobAd.Instance().ShowInterstitialAd();
        SceneManager.LoadScene("Level Selection");
        AdsHandler.Instance.LoadAd();
        StopCoroutine(wait());
    }

    public void QualityHigh()
    {
        // The stored 0, 1 or 2 is what Start reads back to restore the level on the next visit.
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
