using UnityEngine;

public partial class CreateCostumMapScript {
    /// <summary>
    /// Builds slot val in the editor as LoadParkForPlay builds it for play, which also sets IDPark
    /// and the current choices, so that Save writes the same slot back.
    /// </summary>
    public virtual void LoadParkForEdit(int val) {
        // LoadParkForPlay moves the scene's "SpawnPos", so the new spawn marker stands in for it.
        GameObject marker = Instantiate(StartPosObj, Vector3.zero, Quaternion.identity);
        string markerName = marker.name;
        marker.name = "SpawnPos";
        LoadParkForPlay(val);
        marker.name = markerName;
        // Spawned again so that the park is on the edit layer.
        DeleteAndSpawnPark(CurrentPark, ParkInside);
    }

    /// <summary>
    /// Replaces a held ramp with Ramps[id], on the ground where the middle of the view meets it, and
    /// holds it.
    /// </summary>
    public virtual void DeleteAndSpawnRamp(int id) {
        DeleteRamp();
        Ray ray = Camera.main.ScreenPointToRay(new Vector3(Screen.width * .5f, Screen.height * .5f, 0));
        Vector3 position = ray.origin + ray.direction * (-ray.origin.y / ray.direction.y);
        ReselectRamp(Instantiate(Ramps[id], position, Quaternion.identity));
    }
}
