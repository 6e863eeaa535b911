/*
 * Counts down the current scene's time limit and shows it in a TextMesh as remaining/limit. When
 * the time runs out, it opens the times-up dialog once. Clicking buttonPaused opens the pause
 * dialog, sets the static isGamePaused and freezes timeScale.
 */
using UnityEngine;
using System.Collections;

public class TimeController : MonoBehaviour
{
	public TextMesh timeTM;
	public float timeToCompleteLevel;
	public static bool isTimeOver;
	public static bool isGamePaused;
	public GameObject buttonPaused;
	public Camera cam;
	RaycastHit hit;
	Ray ray;
	bool checkIt;
	/// <summary>
	/// Time limits in seconds, indexed by the scene's build index. A scene past the last entry
	/// makes Start and Update throw.
	/// </summary>
	int[] timeToCompleteLevels = {0,0,280,100,
		280,100,280,180,180,180,
		280,180,180,180,180,180,180,180,180,180,180,180};

	// Use this for initialization
	void Start()
	{
		GetComponent<AudioSource> ().loop = true;
		timeToCompleteLevel = timeToCompleteLevels [Application.loadedLevel];

		checkIt = false;
		isTimeOver = false;
		isGamePaused = false;
	}
	
	// Update is called once per frame
	void Update()
	{
		

		ray = cam.ScreenPointToRay (Input.mousePosition);
		if (Input.GetMouseButtonDown (0))
		{
			if (Physics.Raycast (ray, out hit)) 
			{
				if (hit.collider.gameObject == buttonPaused)
				{
					GetComponent <GameDialogs>().Dia_Paused(true);
					isGamePaused = true;
					Time.timeScale = 0f;
				}
			}
		}
		if (timeToCompleteLevel >= 0 && isGamePaused == false) 
		{
			timeToCompleteLevel -= Time.deltaTime;
		}
		// isTimeOver latches, so the dialog opens once per scene start.
		if (timeToCompleteLevel < 0 && isTimeOver == false) 
		{
			GameObject.FindWithTag("MainCamera").GetComponent<GameDialogs>().Dia_TimesUp();
			isTimeOver = true;
		}
		// Casting truncates the remaining time: 99.7 seconds left of 100 shows "99/100". Because
		// the countdown stops just below zero, a value of -0.4 shows "0/100".
		timeTM.text = ((int)timeToCompleteLevel).ToString()+"/"+timeToCompleteLevels[Application.loadedLevel].ToString();
	}

	IEnumerator Delay(float t) 
	{
		yield return new WaitForSeconds(t);
		GameObject.FindWithTag("MainCamera").GetComponent<GameDialogs>().Dia_TimesUp();

	}

}
