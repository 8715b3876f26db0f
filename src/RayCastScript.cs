/*
 * Watches what lies under the vehicle and turns it into level events for hudcamera. Standing over
 * an end marker fills a progress image and then sets endPosition. Hitting a hurdle sets lifes to
 * zero, and jump triggers slow time. Start must find the Game Manager object with hudcamera before
 * any of these run.
 */
using UnityEngine;
using UnityEngine.UI;

public class RayCastScript : MonoBehaviour {

	RaycastHit hit;
	Ray myRay;
	public GameObject hudCameraObj;
	public hudcamera hudScript;

	public GameObject dropdoneImage;

	void Start () {
		hudCameraObj = GameObject.Find("Game Manager");
		hudScript = (hudcamera) hudCameraObj.GetComponent("hudcamera");

	}
	
	// Update is called once per frame
	void Update () {
        rayCastFunction();	
	}

    public void rayCastFunction()
    {
        Vector3 up = transform.TransformDirection(Vector3.up);
        // Casts along the object's local down axis. Over an Endposition collider, the child image
        // fills by 0.02 per frame and Image clamps it at 1, so about fifty frames complete the
        // drop. Moving off the marker resets the fill.
        if (Physics.Raycast(transform.position, -up, out hit))
        {
            Debug.DrawLine(transform.position, hit.point, Color.red);

            if (hit.collider.gameObject.tag == "Endposition")
            {
                dropdoneImage.SetActive(true);
				dropdoneImage.transform.GetChild(0).GetComponent<Image>().fillAmount += 0.02f;

                if(dropdoneImage.transform.GetChild (0).GetComponent<Image>().fillAmount == 1)
                {
                    dropdoneImage.SetActive(false);
                    hit.collider.gameObject.SetActive(false);
                    dropdoneImage.transform.GetChild(0).GetComponent<Image>().fillAmount = 0;
                    hudScript.endPosition = true;
                }

                
            }
            else
            {
                dropdoneImage.transform.GetChild(0).GetComponent<Image>().fillAmount = 0;
                dropdoneImage.SetActive(false);
            }

        }
    }

    void OnCollisionEnter (Collision other)
	{

        if (other.collider.tag == "hardle")
        {
            hudScript.lifes = 0;
        }

    }
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "jump")
        {
            // The slowdown also slows hudcamera's countdown, which uses scaled deltaTime.
            Time.timeScale = 0.3f;
        }
    }
    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "jump")
        {
            Time.timeScale = 1f;
        }
    }
}
