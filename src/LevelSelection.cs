/*
 * Runs the level select screen. It loads and shows an interstitial ad and reads the saved count of
 * unlocked levels from PlayerPrefs. Clicking a collider loads the scene named after that object.
 * Escape, or clicking the back button, loads the previous scene in build order.
 */
using UnityEngine;

public class LevelSelection : MonoBehaviour 
{
	public bool check;
	public GameObject backBtn,loading;
	RaycastHit hit;
	
	public GameObject[] levels;
	[Range(0,15)]
	public int levelOpen;

	public AudioClip bsound;


	// Use this for initialization
	void Awake() 
	{
		MoPubAds.loadAd(MoPubAds._interstitialOnSelectionId);
		Debug.Log (PlayerPrefs.GetInt ("LevelOpen"));
		// A missing key reads as 0, so the first run unlocks level 1. Stored values of 16 or more
		// are cut to 15, matching the Range on levelOpen.
		if (PlayerPrefs.GetInt ("LevelOpen") == 0)
		{
		
			PlayerPrefs.SetInt ("LevelOpen", 1);
		}
		if (PlayerPrefs.GetInt ("LevelOpen") >= 16)
		{
			PlayerPrefs.SetInt ("LevelOpen", 15);
		}
		levelOpen = PlayerPrefs.GetInt("LevelOpen");
	}
	
	void Start()
	{
		MoPubAds.showAd(MoPubAds._interstitialOnSelectionId);
	}

	// Update is called once per frame
	void Update() 
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			Application.LoadLevel(Application.loadedLevel-1);
		}

		// Every frame, the first levelOpen entries get their colliders enabled and their sprites
		// hidden. The levels array must hold at least levelOpen elements.
		for (int i = 0; i < levelOpen; ++i)
		{
			levels[i].GetComponent<BoxCollider>().enabled = true;
			levels[i].GetComponent<SpriteRenderer>().enabled = false;
			
		}
		check = Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition),out hit);
		if(check && Input.GetMouseButtonDown(0))
		{
			audio.PlayOneShot(bsound);
			if(hit.collider!=null&&hit.collider.gameObject!=backBtn)
			{
				loading.SetActive(true);
				// The clicked object's name must equal a scene name in the build.
				Application.LoadLevel(hit.collider.name);
			}
			else
			{
				Application.LoadLevel(Application.loadedLevel-1);
			}
		}
	}
}
