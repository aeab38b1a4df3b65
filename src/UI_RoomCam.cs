/*
 * Turns drags on the room frame into camera rotation. The horizontal drag shifts the camera's
 * forward x, clamped to ±RoomCam_Max, and the camera is re-aimed along that vector. setCam must be
 * called first.
 */
using UnityEngine;

public class UI_RoomCam : MonoBehaviour {
    private Camera _roomCam;

    // Use this for initialization
    public void setCam(Camera cam)
    {
        _roomCam = cam;
    }

    void OnDrag(Vector2 delta)
    {
        Vector3 _camVector = _roomCam.transform.forward;

        _camVector.x = _camVector.x + (delta.x * Time.deltaTime * INI.RoomCam_Speed);
        if (_camVector.x > INI.RoomCam_Max) _camVector.x = INI.RoomCam_Max;
        else if (_camVector.x < -INI.RoomCam_Max) _camVector.x = -INI.RoomCam_Max;

        _roomCam.transform.rotation = Quaternion.LookRotation(_camVector, Vector3.up);
    }
}
