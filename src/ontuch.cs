/*
 * Drags whatever the first moving touch hits, along x and z, keeping its height. The grab is held
 * in @object until touch 0 ends or is cancelled.
 */
using System;
using UnityEngine;

[Serializable]
public class ontuch : MonoBehaviour
{
    private Transform @object;
    private Vector3 offSet;

    public virtual void Update()
    {
        Touch[] touches = Input.touches;
        
        for (int i = 0; i < touches.Length; ++i)
        {
            // Needs a Camera on this object; grab, drag and release follow touch 0.
            Ray ray = GetComponent<Camera>().ScreenPointToRay(touches[0].position);
			// HOLD 
            if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Moved)
            {
                // A new object is picked only when none is held, so a drag stays on the first hit
                // until release.
                if (!@object)
                {
                    RaycastHit hit;
                    if (Physics.Raycast(ray, out hit, float.PositiveInfinity))
                    {
                        @object = hit.transform;
                        // Keeping the offset from the ray origin keeps the grabbed point where it
                        // was relative to the finger; only its x and z are used.
                        offSet = @object.position - ray.origin;
                    }
                }
            }
			//RELEASE                 
            else if (Input.touchCount > 0 && (Input.GetTouch(0).phase == TouchPhase.Ended || Input.GetTouch(0).phase == TouchPhase.Canceled))
                @object = null;
            // The loop runs once per touch but always reads touch 0, so with several touches the
            // same move repeats.
            if (@object)
                @object.position = new Vector3(ray.origin.x + offSet.x, @object.position.y, ray.origin.z + offSet.z);
        }
    }
    
    public virtual void Main()
    {
    }
}
