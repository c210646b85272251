using UnityEngine;

/// <summary>
/// One ramp category of the park editor: its ramp prefabs and, at the same index, their pictures.
/// </summary>
[System.Serializable]
public class RampCats {
	public GameObject[] RampsInCat;
	public Texture2D[] PicsInCat;
}
