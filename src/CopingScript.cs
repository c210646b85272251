/*
 * On every scene but build index 0, it spawns a transition prefab one unit behind and three above
 * this coping, parents it beside the coping and gives it the coping's collider width. It then
 * sends player trigger contacts to PlayerScript: vert air, a slide, or a stop on exit.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

[System.Serializable]
public class CopingScript : MonoBehaviour {
	public bool AmICorner = false;
	public float CornerAngle;

	public virtual IEnumerator Start () {
		if (SceneManager.GetActiveScene().buildIndex==0) {
			yield break;
			}
		yield return null;
		
		Vector3 pos = transform.position;
		pos += transform.forward*-1; pos.y+=3;
		
		
		Transform MyTranny = Instantiate(GameObject.Find("MenuToMapPfb(Clone)").GetComponent<MenuToMap>().TrannyPfb, pos, transform.rotation).transform;
		
		float width = GetComponent<BoxCollider>().size.x;
		Vector3 size = MyTranny.GetComponent<BoxCollider>().size;
		// Only x is copied, so the transition spans the coping's width but keeps its own depth and
		// height.
		size.x = width;
		MyTranny.GetComponent<BoxCollider>().size = size;
		MyTranny.parent = transform.parent;
		
		}

	public virtual void OnTriggerEnter(Collider col) {
		Vector3 colP = col.transform.root.position;
		colP += col.transform.root.forward*-1;
		// A player whose root, stepped one unit backward, is at or below the coping goes to air;
		// otherwise it slides, unless a transition was touched within the last second.
		if (colP.y<=transform.position.y) {
				col.transform.root.GetComponent<PlayerScript>().VertAir(transform);
			}
		else 
			if (col.transform.root.GetComponent<PlayerScript>().LastTranny+1<Time.time)
				col.transform.root.GetComponent<PlayerScript>().VertSlide(transform, false, 0);
		
		}
	public virtual void OnTriggerExit(Collider col) {
		col.transform.root.GetComponent<PlayerScript>().StopSlide(transform);
	}
}
