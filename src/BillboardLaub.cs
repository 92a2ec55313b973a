/*
 * Each frame, turns this object to face the camera found at Start, yawing only, while the object
 * is in front of it.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using TouchScript.Gestures;


public class BillboardLaub: MonoBehaviour
{
    public Transform mainCamTransform;
    private Transform cachedTransform;
    // Use this for initialization
    void Start()
    {
        cachedTransform = transform;
        mainCamTransform = GameObject.Find("In Game Camera").transform;
    }

    // Update is called once per frame

    void Update()
    {
        var trans = mainCamTransform.InverseTransformPoint(cachedTransform.position);
        if (trans.z >= 0f)
        {
            Vector3 diff = mainCamTransform.position - cachedTransform.position;
            // Keeping only the height gap aims at the camera lowered to this object's height, e.g.
            // camera (0,5,-10), object at origin gives target (0,0,-10), so no pitch.
            diff.x = diff.z = 0.0f; 
            cachedTransform.LookAt(mainCamTransform.position - diff);
        }
        else
        {
        }
        
    }
}
