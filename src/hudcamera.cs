/*
 * Sets up and runs a driving level. Start applies the saved control mode, activates the vehicle
 * chosen on the selection screen, places it and the end marker for the saved level, and sets the
 * time limit and lives. Every frame, gameCalculation counts the timer down and updates the reward
 * tier. It loads the Game Over scene with the result in PlayerPrefs once it sees the end flag,
 * zero lives or an expired timer. RayCastScript sets endPosition and lifes from the vehicle, and
 * the pause, restart and menu buttons reset timeScale before leaving.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class hudcamera : MonoBehaviour {

    public GameObject Loading;
    public GameObject buttons;
	public GameObject steeringbtn;
    public GameObject[] car;
	public GameObject Vehicle;
    public GameObject selectedvehicle;
    public GameObject[] patches;
    public Transform[] carposition;
    public Transform[] endpositions;
    public GameObject endpositionparent;

    public GameObject pausebutton;
    public GameObject pauseDialouge;
    [HideInInspector]
    public float levelTime;
    [HideInInspector]
    public int lifes;
    public Text timeText;

    public int earning;
    [HideInInspector]
    public bool endPosition;
    
    void Awake()
    {
        AdmobAd.Instance().LoadInterstitialAd(true);
    }

	// Use this for initialization
	void Start () {

        //Initialise google analytics
        GoogleAnalytics.instance.LogScreen("Level1");

		// Controls 0, also the default, turns off the steering-wheel setting in RCC_Settings and
		// shows steeringbtn; 1 turns it on and shows buttons. SteeringFun and BubttonsFun switch
		// the same way and save the choice.
		if (PlayerPrefs.GetInt ("Controls") == 0) {
			RCC_Settings.instance.useSteeringWheelForSteering = false;
			buttons.SetActive(false);
			steeringbtn.SetActive(true);
		}
        
        if(PlayerPrefs.GetInt("Controls") == 1)
        {
            RCC_Settings.instance.useSteeringWheelForSteering = true;
            buttons.SetActive(true);
            steeringbtn.SetActive(false);
        }

        // Vehicle is 1-based, as written by the selection screen: value n activates car[n-1] and
        // hides the other three, so car needs four entries. Any other value leaves selectedvehicle
        // as assigned in the Inspector.
        if(PlayerPrefs.GetInt("Vehicle") == 1)
        {
            car[0].SetActive(true);
            car[1].SetActive(false);
            car[2].SetActive(false);
            car[3].SetActive(false);
            selectedvehicle = car[0];
        }

        if (PlayerPrefs.GetInt("Vehicle") == 2)
        {
            car[0].SetActive(false);
            car[1].SetActive(true);
            car[2].SetActive(false);
            car[3].SetActive(false);
            selectedvehicle = car[1];
        }

        if (PlayerPrefs.GetInt("Vehicle") == 3)
        {
            car[0].SetActive(false);
            car[1].SetActive(false);
            car[2].SetActive(true);
            car[3].SetActive(false);
            selectedvehicle = car[2];
        }
        if (PlayerPrefs.GetInt("Vehicle") == 4)
        {
            car[0].SetActive(false);
            car[1].SetActive(false);
            car[2].SetActive(false);
            car[3].SetActive(true);
            selectedvehicle = car[3];
        }

        // Level is read as 1-based here, so level 1 uses element 0 of patches, carposition and
        // endpositions. Each array needs an entry for every level that can be chosen.
        patches [PlayerPrefs.GetInt("Level")-1].SetActive (true);

        selectedvehicle.transform.position = carposition[PlayerPrefs.GetInt("Level") - 1].position;
        selectedvehicle.transform.rotation = carposition[PlayerPrefs.GetInt("Level") - 1].rotation;
        endpositionparent.transform.position = endpositions[PlayerPrefs.GetInt("Level") - 1].position;

        setLevelValues ();
	}

    

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKey(KeyCode.Escape))
        {
            MainMenu();
        }
        gameCalculation();
    }

	public void SteeringFun(){
		RCC_Settings.instance.useSteeringWheelForSteering = true;
		buttons.SetActive(true);
		steeringbtn.SetActive(false);
		PlayerPrefs.SetInt ("Controls", 1);
	}

	public void BubttonsFun(){
		RCC_Settings.instance.useSteeringWheelForSteering = false;
		buttons.SetActive(false);
		steeringbtn.SetActive(true);
		PlayerPrefs.SetInt ("Controls", 0);
	}

    public void headlightfun()
    {
    }

    public void Pausefunction()
    {
        // Slows time to 0.0001 rather than 0; Resume, Restart and MainMenu put it back to 1.
        Time.timeScale = 0.0001f;
        pauseDialouge.SetActive(true);
    }

    public void Resume()
    {
        Time.timeScale = 1f;
        pauseDialouge.SetActive(false);
    }
    public void Restart()
    {
        Time.timeScale = 1f;
        // A Purchasing value of 1 skips the interstitial. Otherwise the ad is shown before the
        // reload, and a new one is requested.
        if (PlayerPrefs.GetInt("Purchasing") == 1)
        {
            Loading.SetActive(true);
            pauseDialouge.SetActive(false);
            SceneManager.LoadScene("Level1");
        }
        else
        {
            Loading.SetActive(true);
            pauseDialouge.SetActive(false);
            AdmobAd.Instance().ShowInterstitialAd();
            SceneManager.LoadScene("Level1");
            AdsHandler.Instance.LoadAd();
        }
    }
    public void MainMenu()
    {
        Time.timeScale = 1f;
        pauseDialouge.SetActive(false);
        SceneManager.LoadScene("Bus Selection");
    }


    public void gameCalculation()
    {
        // The timer uses scaled deltaTime, so the pause and jump slowdowns also slow the
        // countdown. The display truncates, so 149.7 shows as 149 sec.
        levelTime = levelTime - Time.deltaTime;
        timeText.text = " " + (int)levelTime + " sec";
        // This runs before the tier update, so the saved earning is the tier from the previous
        // frame; with 120 seconds left, that is 100.
        if (endPosition)
        {
            PlayerPrefs.SetInt("Earning", earning);
            PlayerPrefs.SetInt("Time", (int)levelTime);
            PlayerPrefs.SetString("GameOver", "LevelComplete");
            Application.LoadLevel("Game Over");
            return;
        }

        // More than 150 seconds left earns 150, more than 50 up to 150 earns 100, and more than 0
        // up to 50 earns 75. For example, exactly 150 seconds earns 100.
        if(levelTime > 150)
        {
            earning = 150;
        }

        if(levelTime > 50 && levelTime <= 150)
        {
            earning = 100;
        }
        if(levelTime > 0 && levelTime <= 50)
        {
            earning = 75;
        }

        // Reached only when the level was not completed this frame, so a completed result stays.
        if (lifes < 1)
        {
            PlayerPrefs.SetInt("Earning", 0);
            PlayerPrefs.SetInt("Time", 0);
            PlayerPrefs.SetString("GameOver", "Crash");
            Application.LoadLevel("Game Over");
        }

        // Both loss checks can pass in one frame; the later writes then replace the Crash result
        // with TimeUp.
        if(levelTime < 0)
        {
            PlayerPrefs.SetInt("Earning", 0);
            PlayerPrefs.SetInt("Time", 0);
            PlayerPrefs.SetString("GameOver", "TimeUp");
            Application.LoadLevel("Game Over");
        }
    }


    void setLevelValues()
    {
        // Level 0 gets 10 seconds and 10 lives, level 1 gets 180 seconds and 5 lives, and levels 2
        // to 20 each get 200 seconds and one life. Any other value leaves both fields unchanged.
        switch (PlayerPrefs.GetInt("Level"))
        {
            case 0:
                levelTime = 10;
                lifes = 10;
                break;
            case 1:
                levelTime = 180;
                lifes = 5;
                break;
            case 2:
                levelTime = 200;
                lifes = 1;
                break;
            case 3:
                levelTime = 200;
                lifes = 1;
                break;
            case 4:
                levelTime = 200;
                lifes = 1;
                break;
            case 5:
                levelTime = 200;
                lifes = 1;
                break;
            case 6:
                levelTime = 200;
                lifes = 1;
                break;
            case 7:
                levelTime = 200;
                lifes = 1;
                break;
            case 8:
                levelTime = 200;
                lifes = 1;
                break;
            case 9:
                levelTime = 200;
                lifes = 1;
                break;
            case 10:
                levelTime = 200;
                lifes = 1;
                break;
            case 11:
                levelTime = 200;
                lifes = 1;
                break;
            case 12:
                levelTime = 200;
                lifes = 1;
                break;
            case 13:
                levelTime = 200;
                lifes = 1;
                break;
            case 14:
                levelTime = 200;
                lifes = 1;
                break;
            case 15:
                levelTime = 200;
                lifes = 1;
                break;
            case 16:
                levelTime = 200;
                lifes = 1;
                break;
            case 17:
                levelTime = 200;
                lifes = 1;
                break;
            case 18:
                levelTime = 200;
                lifes = 1;
                break;
            case 19:
                levelTime = 200;
                lifes = 1;
                break;
            case 20:
                levelTime = 200;
                lifes = 1;
                break;
        }
    }
}
