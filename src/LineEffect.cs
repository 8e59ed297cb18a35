/*
 * While a drag is allowed, moves this object each frame to the pointer's world position, so it
 * follows the pointer.
 */
using UnityEngine;
using UnityEngine.UI;

public class LineEffect : MonoBehaviour
{
    public Camera Cam;
	void Start () {

    }

    void Update()
    {
        if (GameManager.DragInfo.bPossibilityDrag)
        {
            transform.position = Cam.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
        }
    }
}
