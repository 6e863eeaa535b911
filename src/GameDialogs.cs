using UnityEngine;

/// <summary>
/// Shows the level's dialogs and acts on their buttons. Every dialog stops play through
/// TimeController.isGamePaused.
/// </summary>
public class GameDialogs : MonoBehaviour {

	public GameObject paused, success, failed, gameOver, timesUp;
	public GameObject vehControls;
	public Camera cam;

	private RaycastHit hit;

	void Update () {
		if (Input.GetMouseButtonDown(0) && Physics.Raycast(cam.ScreenPointToRay(Input.mousePosition), out hit)) {
			switch (hit.collider.name) {
			case "Resume": Dia_Paused(false); break;
			case "Retry": Load(Application.loadedLevel); break;
			case "Next": Load(Application.loadedLevel + 1); break;
			case "Menu": Load(1); break;
			}
		}
	}

	void Load (int level) {
		Time.timeScale = 1;
		Application.LoadLevel(level);
	}

	void Show (GameObject dialog) {
		dialog.SetActive(true);
		TimeController.isGamePaused = true;
	}

	public void Dia_Paused (bool value) {
		paused.SetActive(value);
		TimeController.isGamePaused = value;
		Time.timeScale = value ? 0 : 1;
	}

	/// <summary>
	/// Level N is build index N+1, so the next level's number is this level's build index.
	/// </summary>
	public void Dia_Success () {
		Show(success);
		if (Application.loadedLevel > PlayerPrefs.GetInt("LevelOpen"))
			PlayerPrefs.SetInt("LevelOpen", Application.loadedLevel);
	}

	public void Dia_Failed () {
		Show(failed);
	}

	public void Dia_GameOver () {
		Show(gameOver);
	}

	public void Dia_TimesUp () {
		Show(timesUp);
	}

	public void DisableVehControls (bool show) {
		vehControls.SetActive(show);
	}
}
