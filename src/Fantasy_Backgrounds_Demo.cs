/*
 * Demo viewer that treats each child of this object as a model and shows one at a time. The player
 * switches models with the arrow keys or the on-screen buttons. Both inputs move a wrapping index,
 * and then RecreateModel activates only the child at that index.
 */
using UnityEngine;
using System.Collections.Generic;

public class Fantasy_Backgrounds_Demo : MonoBehaviour 
{
	private int currentModelIndex = 0;
	private GameObject currentModel;
	private List<GameObject> models = new List<GameObject>();
	
	private float buttonSize = 60;
	
	void Start () 
	{
		// Collects only direct children, once, in hierarchy order.
		foreach(Transform child in transform)
		{
			models.Add(child.gameObject);
		}
		RecreateModel();
	}

	void Update () 
	{
		KeyboardController();
	}
	
	void KeyboardController()
	{
		if(Input.GetKeyDown(KeyCode.UpArrow) || Input.GetKeyDown(KeyCode.RightArrow))
		{
			SafeIncCurrectModelIndex();
			RecreateModel();
		}
		if(Input.GetKeyDown(KeyCode.DownArrow) || Input.GetKeyDown(KeyCode.LeftArrow))
		{
			SafeDecCurrectModelIndex();
			RecreateModel();
		}
	}
	
	void OnGUI () 
	{
		GUILayout.BeginHorizontal();
		if(GUILayout.Button(" < ",GUILayout.Width(buttonSize),GUILayout.Height(buttonSize)))
		{
			SafeDecCurrectModelIndex();
			RecreateModel();
		}
	
		GUIStyle style = new GUIStyle(GUI.skin.label);
		style.fontSize = 30;
		style.alignment = TextAnchor.MiddleCenter;
		style.normal.textColor = Color.red;
	
		// The label width leaves room for the two buttons: with 60-pixel buttons it is the screen
		// width minus 129.
		GUILayout.Label(models[currentModelIndex].name,style,GUILayout.Width(Screen.width - buttonSize * 2.15f),GUILayout.Height(buttonSize));
		
		if(GUILayout.Button(" > ",GUILayout.Width(buttonSize),GUILayout.Height(buttonSize)))
		{
			SafeIncCurrectModelIndex();
			RecreateModel();
		}
		GUILayout.EndHorizontal();
	}

	void SafeIncCurrectModelIndex()
	{
		currentModelIndex++;
		// Wraps past the end: with 3 models, index 2 moves to 0.
		if(currentModelIndex >= models.Count)
		{
			currentModelIndex = 0;
		}
	}
	
	void SafeDecCurrectModelIndex()
	{
		currentModelIndex--;
		// Wraps below zero to the last model.
		if(currentModelIndex < 0)
		{
			currentModelIndex = models.Count - 1;
		}
	}
	
	void RecreateModel()
	{
		for(int i = 0; i < models.Count; i++)
		{
			models[i].SetActive(i == currentModelIndex);
		}
	}	
}
