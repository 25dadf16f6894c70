using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Spins the object around each enabled axis at RotateFactor degrees per second. With 90, one axis
/// makes a quarter turn in a second.
/// </summary>
public class RotateObject : MonoBehaviour
{
    List<GameObject> listgo = new List<GameObject>();

    [SerializeField]
    float RotateFactor;
    

    public bool rotx;
    public bool roty;
    public bool rotz;

    // Use this for initialization
    void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
        // The speed is scaled by deltaTime, so it doesn't depend on frame rate. Two or three
        // enabled axes each add their own rate.
        // x turns by Rotate: its Euler angle reads back between -90 and 90, so adding to it sticks at 90.
        if (rotx) { transform.Rotate(Vector3.right * Time.deltaTime * RotateFactor); }
        if (roty) { transform.eulerAngles += Vector3.up * Time.deltaTime * RotateFactor; }
        if (rotz) { transform.eulerAngles += Vector3.forward * Time.deltaTime * RotateFactor; }
        

    }
}
