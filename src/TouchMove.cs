/*
 * Each touch that begins or moves and whose main-camera ray hits a collider within 100 units sets
 * the object's position under the touch, at the hit's camera-space depth.
 */
using System;
using UnityEngine;

[Serializable]
public class TouchMove : MonoBehaviour
{
    public GameObject @object;

    public virtual void Update()
    {
        Touch[] touches = Input.touches;
        
        for (int i = 0; i < touches.Length; ++i)
        {
            Ray ray = Camera.main.ScreenPointToRay(touches[i].position);
            RaycastHit hit;
            // With several touches, the last qualifying one in the loop sets the final position
            // for the frame.
            if (Physics.Raycast(ray, out hit, 100))
                if (touches[i].phase == TouchPhase.Began || touches[i].phase == TouchPhase.Moved)
                {
                    // The object goes half a unit in front of the point that the touch hit.
                    Vector3 cameraPoint = Camera.main.transform.InverseTransformPoint(hit.point);
                    @object.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(touches[i].position.x, touches[i].position.y, cameraPoint.z - 0.5f));
                }
        }
    }
    
    public virtual void Main()
    {
    }
}
