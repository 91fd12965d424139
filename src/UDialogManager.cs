using UnityEngine;

/// <summary>
/// Dialog manager component with empty lifecycle methods and an empty Init(level, episode).
/// </summary>
public class UDialogManager : MonoBehaviour {
	
	void Start () {
	}
	
	void Update () {
	}
	
	public void Init(int level, int episode){
	}
}
