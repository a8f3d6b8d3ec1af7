/*
 * Forces the attached camera to a 2:3 width-to-height aspect once at Start.
 */
using UnityEngine;

public class CameraController : MonoBehaviour {
    public float targetRatio = 2f/3f;

    void Start() {
        Camera cam = GetComponent<Camera>();
        cam.aspect = targetRatio;
    }
}
