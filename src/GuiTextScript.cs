/*
 * Animates a GUIText once a mode is chosen: StartMoving drifts it upward while fading, and SizeUp
 * grows the font, then shrinks and fades it. Both end by destroying the object, and until one is
 * called, Do is 0 and Update does nothing.
 */
using UnityEngine;

[System.Serializable]
public class GuiTextScript : MonoBehaviour {
	
	public float scroll = 0.05f;
	public float duration = 1.5f;
	
	
	public float alpha;
	int Do;
	
	public virtual void Start() {
		alpha = 1;
		_transform = transform;
		}
	public virtual void StartMoving() {
		Do = 1;
		}
	float Size = 39;
	
	public virtual void SizeUp() {
		Do = 2;
		Size = Screen.width*0.04f;
		GetComponent<GUIText>().anchor = TextAnchor.UpperCenter; 
		
		}
	bool SizeTurned = false;
	
	
	Transform _transform; 
	
	public virtual void Update() {
		if (Do==0)
			return;
		else if (Do==1) {
			if (alpha>0) {
				Vector3 pos = _transform.position;
				pos.y += scroll*Time.deltaTime;
				_transform.position = pos;
				// With duration 1.5, alpha falls from 1 to 0 in 1.5 seconds, and the next frame
				// destroys the object.
				alpha-= Time.deltaTime/duration;
				Color color = GetComponent<GUIText>().material.color;
				color.a = alpha;
				GetComponent<GUIText>().material.color = color;
				} 
			else Destroy(gameObject);
			}
		else if (Do==2) {
				
			if (!SizeTurned) {
				Size+=Time.deltaTime*40; GetComponent<GUIText>().fontSize=(int)Size;
				// On an 800-pixel-wide screen, Size starts at 32, grows until it passes 40, then
				// shrinks at 50 per second until it is below 16.
				if (Size>Screen.width*0.05f)
					SizeTurned = true;
				}
			if (SizeTurned)
				if (Size<Screen.width*0.02f)
					Destroy(gameObject);
				else {
					Size-=Time.deltaTime*50; GetComponent<GUIText>().fontSize=(int)Size;
					alpha-=Time.deltaTime*3;
					Color color = GetComponent<GUIText>().material.color;
					color.a = alpha;
					GetComponent<GUIText>().material.color = color;
					}
			}
		}
}
