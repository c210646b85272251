using UnityEngine;

/// <summary>
/// Goes from the menu to a map, where each coping looks it up for its transition piece.
/// </summary>
[System.Serializable]
public class MenuToMap : MonoBehaviour {
	public GameObject TrannyPfb;
}
