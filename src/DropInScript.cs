/*
 * Turns the root of anything entering this trigger to face straight down.
 */
using System;
using UnityEngine;

[Serializable]
public class DropInScript : MonoBehaviour
{
    public virtual void OnTriggerEnter(Collider col)
    {
        Debug.Log("Collided");
        Transform root = col.transform.root;

        // A point 10 units below aims forward downward, and world forward becomes the up
        // direction.
        root.LookAt(root.position + Vector3.up * -10, Vector3.forward);
    }

    public virtual void Update()
    {
    }
}
