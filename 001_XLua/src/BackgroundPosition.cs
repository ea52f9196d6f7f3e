/*
 * Moves this object along its local z axis so a background of backgroundSize fills the 3D camera's
 * vertical view at the screen's aspect ratio.
 */
using UnityEngine;

[ExecuteInEditMode]
public class BackgroundPosition : MonoBehaviour {


    public Vector2   backgroundSize;
    public Camera camera3d;
    void Start () {
        RepositionBackground();
    }

    public void RepositionBackground()
    {
        if(camera3d)
        {
            Vector2 screenSize = new Vector2(Screen.width,Screen.height);
            float maxHeight = screenSize.y * backgroundSize.x / screenSize.x;
            float height = backgroundSize.y > maxHeight ? maxHeight : backgroundSize.y;
            // This is the distance at which half the height spans half the vertical field of view.
            float z = height * 0.5f / Mathf.Tan(camera3d.fieldOfView * 0.5f * Mathf.Deg2Rad);
            transform.localPosition = new Vector3(0, 0, z);
        }
    }
}
