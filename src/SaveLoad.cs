/*
 * Serializes a Data object with BinaryFormatter to saveGame.zharrt under SaveLoadHandler.path and
 * reads it back, keeping the last saved or loaded object in autoSave. LoadData returns null when
 * the file is absent.
 */
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

public static class SaveLoad {
	public static Data autoSave;

	public static void SaveData(Data current) {
		autoSave = current;		
		BinaryFormatter bf = new BinaryFormatter();
		FileStream file = File.Create(SaveLoadHandler.path + "/saveGame.zharrt");
		bf.Serialize(file, SaveLoad.autoSave);
		file.Close();
	}

	public static Data LoadData() {
		if (File.Exists(Application.persistentDataPath + "/saveGame.zharrt")) {
			BinaryFormatter bf = new BinaryFormatter();
			using (FileStream file = File.Open(SaveLoadHandler.path + "/saveGame.zharrt", FileMode.Open)) {
				SaveLoad.autoSave = (Data)bf.Deserialize(file);
			}
			return SaveLoad.autoSave;
		} else {
			return null;
		}
	}
}
