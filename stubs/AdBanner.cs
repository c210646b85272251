// Stand-in for the ad banner service behind MenuScript.Commercial (an ad service, not rebuilt):
// no ad is fetched; HideBanner and UnHideBanner hide and show a box labelled as an ad.
using UnityEngine;

public class AdBanner : MonoBehaviour {
    public bool Shown = true;
    public virtual void HideBanner() => Shown = false;
    public virtual void UnHideBanner() => Shown = true;
    public virtual void OnGUI() {
        if (Shown) {
            GUI.Box(new Rect(Screen.width * .3f, 0, Screen.width * .4f, Screen.height * .08f), "Ad");
        }
    }
}
