using UnityEngine;

/// <summary>
/// The rider, as far as the copings drive it: State is "Riding", "VertAir" or "VertSlide", and Edge
/// is the coping that set it.
/// </summary>
[System.Serializable]
public class PlayerScript : MonoBehaviour {
	/// <summary>
	/// Time of the last VertAir. CopingScript starts no slide within a second of it.
	/// </summary>
	public float LastTranny;
	public string State = "Riding";
	public Transform Edge;

	public virtual void VertAir(Transform edge) {
		State = "VertAir";
		Edge = edge;
		LastTranny = Time.time;
		}
	public virtual void VertSlide(Transform edge, bool corner, int cornerAngle) {
		State = "VertSlide";
		Edge = edge;
		}
	/// <summary>
	/// Ends a slide on this edge only.
	/// </summary>
	public virtual void StopSlide(Transform edge) {
		if (State == "VertSlide" && Edge == edge) {
			State = "Riding";
			Edge = null;
			}
		}
}
