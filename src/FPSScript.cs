using UnityEngine;

[System.Serializable]
public class FPSScript : MonoBehaviour {
	//Update freq
	public float updateInterval = 0.5f;
	
	//accum holds the summed frame rates
	float accum = 0.0f;
	//frames keeps track of the number of frames so far
	int frames = 0;
	//timeleft keeps track of the time for the update
	float timeleft;

	public virtual void Start() {
		//Ensure that we have a GUIText - if not disable and print an error
		if(!GetComponent<GUIText>())
		{
			print("FramesPerSecond needs a GUIText component!");
			enabled = false;
			return;
		}
		//Set the time left to be the updateInterval
		timeleft = updateInterval;
		
	}

	public virtual void Update() {
		//Count down the timeleft
		timeleft -= Time.deltaTime;
		//Increment accum by taking into account timeScale
		accum += Time.timeScale/Time.deltaTime;
		//up the counter for frames
		++frames;
		
		//Update when the interval has elapsed
		if( timeleft <= 0.0f ) {
			//Output the average frame rate
			GetComponent<GUIText>().text = "" + (accum/frames).ToString("f2");
			//Restore time interval
			timeleft = updateInterval;
			//Reset accum
			accum = 0.0f;
			//Reset frame count
			frames = 0;
		}
	}
}
