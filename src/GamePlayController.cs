/*
 * Reacts to in-game UI buttons by their tag. Pause and Resume switch between frozen time with the
 * pause layer shown and normal time with the controls shown. Main menu, restart and the car
 * buttons reset Time.timeScale to 1 before loading a scene; each car button stores a number in
 * Constants.carScene, which changeCarScene turns into a scene name after a delay. A click sound
 * plays only when the PlayerPrefs key SoundValue is 1.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class GamePlayController : MonoBehaviour {

	//Reference pause button UI game object
    public GameObject pauseLayer;
    public GameObject btnClickobj;
    public AudioSource btnClick;
    public AudioSource GPSound;
    public GameObject GPSoundObj;
	public GameObject pause;
	public GameObject loading;
	public GameObject currentCar;

    public GameObject mainCamera;
    public GameObject Controls;

    public GameObject cameraTarget;
    public GameObject cameraTarget2;
    public bool camCheck= false;
    public bool camCheck2 = false;

	void Awake () {

	}

    void Start()
    {
        // Time.timeScale is global and survives scene loads, so a scene entered while paused would
        // otherwise start frozen.
        Time.timeScale = 1.0f; 



    }

    void Update()
    {

     

    }

    public void ButtonController(Button button){
	
		// Tags are compared exactly, and a tag that matches no branch does nothing.
		if(button.tag == "Pause"){
            if (PlayerPrefs.GetInt("SoundValue") == 1)
            {
                btnClickobj.SetActive(true);
                btnClick.Play();
            }
            // A timeScale of 0 stops scaled time while Controls is hidden so driving input is off;
            // the Resume branch undoes both steps.
            Time.timeScale = 0;
            Controls.SetActive(false);
			pauseLayer.SetActive(true);
		}
		else if(button.tag == "MainMenu"){
            if (PlayerPrefs.GetInt("SoundValue") == 1)
            {
                btnClickobj.SetActive(true);
                btnClick.Play();
            }
            Time.timeScale = 1.0f;
            // Time is reset first so that leaving from the pause layer does not open the menu
            // frozen.
            Application.LoadLevel ("MainMenu");

		}
		else if(button.tag == "Restart"){
            if (PlayerPrefs.GetInt("SoundValue") == 1)
            {
                btnClickobj.SetActive(true);
                btnClick.Play();
            }
            Time.timeScale = 1.0f;

            // Application.loadedLevel is the index of the current scene, so this reloads the same
            // level from scratch.
            Application.LoadLevel (Application.loadedLevel);
			
		}
		else if(button.tag == "Resume"){
            if (PlayerPrefs.GetInt("SoundValue") == 1)
            {
                btnClickobj.SetActive(true);
                btnClick.Play();
            }
			Time.timeScale = 1.0f;
			pauseLayer.SetActive(false);
            Controls.SetActive(true);
		}
        else if (button.tag == "Hound")
        {
            if (PlayerPrefs.GetInt("SoundValue") == 1)
            {
                btnClickobj.SetActive(true);
                btnClick.Play();
            }
            // This must happen before StartCoroutine, because WaitForSeconds counts scaled time
            // and would never finish at a timeScale of 0.
            Time.timeScale = 1.0f;
            pauseLayer.SetActive(false);
			loading.SetActive(true);
			// The numbers map to scenes in changeCarScene: 1 Rhino, 2 Hound, 3 JuggerNaut, 4
			// Meister, 5 ForceZ.
			Constants.carScene = 2;
			StartCoroutine(changeCarScene(1.0f));
        }
        else if (button.tag == "Juggernaut")
        {
            if (PlayerPrefs.GetInt("SoundValue") == 1)
            {
                btnClickobj.SetActive(true);
                btnClick.Play();
            }
            Time.timeScale = 1.0f;
            pauseLayer.SetActive(false);
			loading.SetActive(true);
			Constants.carScene = 3;
			StartCoroutine(changeCarScene(1.0f));
        }
        else if (button.tag == "Meister")
        {
            if (PlayerPrefs.GetInt("SoundValue") == 1)
            {
                btnClickobj.SetActive(true);
                btnClick.Play();
            }
            Time.timeScale = 1.0f;
            pauseLayer.SetActive(false);
			loading.SetActive(true);
			Constants.carScene = 4;
			StartCoroutine(changeCarScene(1.0f));
        }
        else if (button.tag == "Rhino")
        {
            if (PlayerPrefs.GetInt("SoundValue") == 1)
            {
                btnClickobj.SetActive(true);
                btnClick.Play();
            }
            Time.timeScale = 1.0f;
            pauseLayer.SetActive(false);
			loading.SetActive(true);
			Constants.carScene = 1;
			StartCoroutine(changeCarScene(1.0f));
        }
        else if (button.tag == "ForceZ")
        {
            if (PlayerPrefs.GetInt("SoundValue") == 1)
            {
                btnClickobj.SetActive(true);
                btnClick.Play();
            }
            Time.timeScale = 1.0f;
            pauseLayer.SetActive(false);
			loading.SetActive(true);
			Constants.carScene = 5;
			StartCoroutine(changeCarScene(1.0f));
        }
        else if (button.tag == "Respawn")
        {
            if (PlayerPrefs.GetInt("SoundValue") == 1)
            {
                btnClickobj.SetActive(true);
                btnClick.Play();
            }
                // Resets the car upright and lifts it 3 units, keeping x and z; for example, (10,
                // 0.5, 4) becomes (10, 3.5, 4) with no rotation.
                currentCar.transform.rotation = Quaternion.identity; 
                currentCar.transform.position = new Vector3( currentCar.transform.position.x, currentCar.transform.position. y+3, currentCar.transform.position. z);
        }
	}

	/// <summary>
	/// Constants.carScene is read after the wait, so the last value stored wins, and any value
	/// outside 1 to 5 loads Rhino.
	/// </summary>
	IEnumerator changeCarScene( float time ){
		yield return new WaitForSeconds(time);
		switch(Constants.carScene){
		case 1:
			Application.LoadLevel("Rhino");
			break;
		case 2:
			Application.LoadLevel("Hound");
			break;
		case 3:
			Application.LoadLevel("JuggerNaut");
			break;
		case 4:
			Application.LoadLevel("Meister");
			break;
		case 5:
			Application.LoadLevel("ForceZ");
			break;
		default :
			Application.LoadLevel("Rhino");
			break;
		}
	}
}
