using UnityEngine;

/// <summary>
/// Rides on the held ramp. Each frame it tells the editor, the ramp's parent, through RampSet
/// whether the ramp's box is clear of the other ramps and the spawn marker; the park floor and the
/// terrain do not count.
/// </summary>
[System.Serializable]
public class TriggerColRamp : MonoBehaviour {
	public virtual void Update() {
		bool free = true;
		BoxCollider box = GetComponent<BoxCollider>();
		foreach (Collider col in Physics.OverlapBox(transform.position + transform.rotation * box.center, box.size * .5f, transform.rotation)) {
			if (col.transform.root != transform.root && !col.name.Contains("Park") && !col.name.Contains("Terrain"))
				free = false;
			}
		transform.parent.gameObject.SendMessage("RampSet", free);
		}
}
