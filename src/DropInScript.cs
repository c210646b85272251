using System;

[Serializable]
public class DropInScript : UnityEngine.MonoBehaviour
{
    public DropInScript()
    {
    }

    public virtual void OnTriggerEnter(UnityEngine.Collider col)
    {
        UnityEngine.Debug.Log((object)"Collided");
        // Rotates the topmost ancestor, not the collider itself.
        UnityEngine.Transform a = col.transform.root;

        // Looks along world down from the root's position, with world forward as the up hint, so
        // the whole object faces straight downward.
        a.LookAt(a.position + UnityEngine.Vector3.up * -10, UnityEngine.Vector3.forward);
    }

    public virtual void Update()
    {
    }

    public virtual void Main()
    {
    }
}
