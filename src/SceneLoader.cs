using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class SceneLoader : MonoBehaviour {
	bool loadScene = false;
	
	// Index of the scene to load
	[SerializeField]
	int scene;
	
	// Text to display "Loading..."
	[SerializeField]
	Text loadingText;
	void Start() {
		// WaitForSeconds counts scaled time, so a timeScale of 0 here would stall the load.
		Time.timeScale = 1;
		loadScene = true;
		loadingText.text = "Loading...";
		// Start async operation to load new scene
		StartCoroutine(LoadNewScene());
		
	}

	void Update() {
		
		if (loadScene == true)
			// Make the loading text flash on the screen
			loadingText.color = new Color(loadingText.color.r, loadingText.color.g, loadingText.color.b, Mathf.PingPong (Time.time, 1));
		
	}
	
	IEnumerator LoadNewScene() {
		// Shows the message for 3 seconds before loading.
		yield return new WaitForSeconds(3);
		AsyncOperation async = Application.LoadLevelAsync(scene);
		while (!async.isDone){
			yield return null;
		}
	}

}
