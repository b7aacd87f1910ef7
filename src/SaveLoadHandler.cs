/*
 * Loads the save at Start, or uses a new Data if there is none, and writes it back on quit; Awake
 * sets the save path first.
 */
using UnityEngine;

public class SaveLoadHandler : MonoBehaviour {
	public static SaveLoadHandler instance;
	public static string path;
	public Data data;

	void Awake() {
		path = Application.persistentDataPath;
		instance = this;
	}

	void Start() {
		data = SaveLoad.LoadData();
		if (data == null) { data = new Data(); }		
	}

	void OnApplicationQuit() {
		SaveLoad.SaveData(data);
	}
}
