/*
 * Spins the object every frame about its initial forward axis, in the reverse direction when
 * isShunshizhen is set.
 */
using UnityEngine;

public class rotateSelf : MonoBehaviour {
    
    public bool isShunshizhen = false;
    public float speed = 5f;
    private Vector3 axis = Vector3.zero;

    // Use this for initialization
    void Start () {
        // Captured once, so the axis stays fixed in world space.
        axis = transform.forward;
	}
	
	// Update is called once per frame
	void Update () {
        if(isShunshizhen)
        {
            transform.Rotate(axis*Time.deltaTime*-speed, Space.World);
        }
        else
        {
            transform.Rotate(axis * Time.deltaTime * speed, Space.World);
        }
	}
}
