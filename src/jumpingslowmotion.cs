/*
 * Scales game time from trigger contacts: a "jump" trigger slows time to 0.3 until this object
 * leaves it, and an "Endposition" trigger ends the level after a delay by storing a result in
 * PlayerPrefs and loading the "Game Over" scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class jumpingslowmotion : MonoBehaviour {
    public GameObject OutSideCamera;
	// Use this for initialization
	void Start () 
    {
	    
	}
	
	// Update is called once per frame
	void Update () 
    {
	    
	}
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "jump")
        {
            Time.timeScale = 0.3f;
        }
        if (other.gameObject.tag == "Endposition")
        {
            StartCoroutine("wait");
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "jump")
        {
            Time.timeScale = 1f;
        }
    }

     IEnumerator wait()
     {
         // This wait counts scaled time, so if time is still at 0.3, five seconds take about 16.7
         // real seconds.
         yield return new WaitForSeconds(5f);
         PlayerPrefs.SetString("GameOver", "LevelComplete");
         SceneManager.LoadScene("Game Over");
         StopCoroutine("wait");
     }
}
