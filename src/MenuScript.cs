using UnityEngine;
using UnityEngine.SceneManagement;

[System.Serializable]
public class MenuScript : MonoBehaviour {
	/// <summary>
	/// The ad banner; the park editor hides it while a park is edited.
	/// </summary>
	public GameObject Commercial;
	public GameObject MenuToMapPfb;

	/// <summary>
	/// Carries a MenuToMap copy through the load, where CopingScript looks it up, then loads the map.
	/// </summary>
	public virtual void LoadMap(int map) {
		DontDestroyOnLoad(Instantiate(MenuToMapPfb, Vector3.zero, Quaternion.identity));
		SceneManager.LoadScene(map);
		}

	public virtual void OnGUI() {
		// Opens the custom park screen, which hands control back through its Back button and Escape.
		if (GUI.Button(new Rect(Screen.width*.4f, Screen.height*.4f, Screen.width*.2f, Screen.height*.1f), "Custom Parks")) {
			((CreateCostumMapScript) GetComponent(typeof(CreateCostumMapScript))).enabled = true;
			enabled = false;
			}
		}
}
