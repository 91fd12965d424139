using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Dialog stack of the scene: the dialog on top is shown, the ones beneath it are hidden.
/// </summary>
public class InGameDialogsManager : MonoBehaviour {
	
	public List<BaseGUIElement> listOfDialogs = new List<BaseGUIElement>();
	
	/// <summary>
	/// The manager lives in the scene, so a newly loaded scene starts with an empty stack.
	/// </summary>
	public static InGameDialogsManager Instance() {
		InGameDialogsManager manager = (InGameDialogsManager)FindObjectOfType(typeof(InGameDialogsManager));
		if (manager == null) {
			manager = new GameObject("InGameDialogsManager").AddComponent<InGameDialogsManager>();
		}
		return manager;
	}
	
	void Start () {
	}
	
	void Update () {
	}
	
	public void Init(int level, int episode){
	}
	
	public void PushDialog(BaseGUIElement dialog) {
		if (listOfDialogs.Count > 0) {
			listOfDialogs[listOfDialogs.Count - 1].Hide();
		}
		listOfDialogs.Add(dialog);
		dialog.Show();
	}
	
	/// <summary>
	/// Takes the top dialog off and shows the one beneath; the caller destroys the popped one.
	/// </summary>
	public void PopDialog() {
		listOfDialogs.RemoveAt(listOfDialogs.Count - 1);
		if (listOfDialogs.Count > 0) {
			listOfDialogs[listOfDialogs.Count - 1].Show();
		}
	}
}
