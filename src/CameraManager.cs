/*
 * Keeps one scene camera enabled at a time. Two seconds after Start it finds each camera object by
 * name, disables them all and turns on the Back camera. NextCam then cycles through the types, and
 * ActivateCam enables only the chosen one.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

public class CameraManager : MonoBehaviour {
    public static CameraManager cameraManager;

    /// <summary>
    /// Stays false until the two-second setup wait ends, so NextCam does nothing before then.
    /// </summary>
    [HideInInspector]
    public bool canChangeCamera = false;

    CameraType CameraID = CameraType.Back;

    //Dictionary for holding the cameras by their type
    [HideInInspector]
    public Dictionary<CameraType, Camera> Cams = new Dictionary<CameraType, Camera>();

    void Start()
    {
        // Set in Start rather than Awake, so other scripts' Awake methods still see null.
        cameraManager = this;
        StartCoroutine(OnAwake());
    }

    // Use this for initialization
    private IEnumerator OnAwake() {
        yield return new WaitForSeconds(2f);
        canChangeCamera = true;

        yield return new WaitForEndOfFrame();

        List<CameraType> enums = new List<CameraType>();
        enums.Add(CameraType.Back);
        enums.Add(CameraType.Forward);
        enums.Add(CameraType.Center);
        enums.Add(CameraType.Left);
        enums.Add(CameraType.Right);

        for (int i = 0; i < enums.Count; i++) {
            // The object name is "Camera" plus the enum name, for example CameraLeft for Left.
            Camera cam = GameObject.Find("Camera" + enums[i]).GetComponent<Camera>();
            Cams.Add(enums[i], cam);
        }

        foreach (KeyValuePair<CameraType, Camera> pair in Cams) {
            pair.Value.enabled = false;
        }

        ActivateCam (CameraType.Back);
    }

    public void NextCam () {
        if (canChangeCamera) {
            // Forward wraps to Left; any other value advances by one enum step.
            if (CameraID == CameraType.Forward) {
                CameraID = CameraType.Left;
            } else {
                CameraID += 1;
            }

            ActivateCam (CameraID);
        }
    }

    public void ActivateCam (CameraType camType) {
        foreach (KeyValuePair<CameraType, Camera> pair in Cams) {
            // Enables the camera whose key matches and disables every other one.
            pair.Value.enabled = pair.Key == camType;
        }
    }

    void OnDestroy() {
        cameraManager = null;
    }

}
