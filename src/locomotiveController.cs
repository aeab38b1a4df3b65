/*
 * Animates a locomotive model each frame: four wheel children spin about their local z axis at
 * speed degrees per second, and when a lodL1 child exists, six lod children on both sides move
 * along circular or sliding paths driven by the same angle, keeping them in step with the wheels.
 * Start must find wheelL1, wheelL2, wheelR1 and wheelR2 or it throws.
 */
using UnityEngine;

public class locomotiveController : MonoBehaviour
{ 
    /// <summary>
    /// Shared phase angle in degrees; it keeps decreasing as frames pass.
    /// </summary>
    private float deg=0;
    private GameObject[] lods_right = new GameObject[3];
    private GameObject[] lods_left = new GameObject[3];
    private GameObject[] wheels = new GameObject[4];
    public float speed=500f;
    /// <summary>
    /// Rest local positions captured in Start; Update offsets from these, so motion never
    /// accumulates.
    /// </summary>
    private Vector3[] rr = new Vector3[3];
    private Vector3[] ll = new Vector3[3];
    private bool useLod = true;

    void Start() {
        // If lodL1 exists, the other five lod children must exist too.
        if (!this.transform.FindChild("lodL1"))
        {
            this.useLod = false;
        }

        if (this.useLod)
        {
            this.lods_left[0] = this.transform.FindChild("lodL1").gameObject;
            this.lods_left[1] = this.transform.FindChild("lodL2").gameObject;
            this.lods_left[2] = this.transform.FindChild("lodL3").gameObject;

            this.lods_right[0] = this.transform.FindChild("lodR1").gameObject;
            this.lods_right[1] = this.transform.FindChild("lodR2").gameObject;
            this.lods_right[2] = this.transform.FindChild("lodR3").gameObject;

            this.rr[0] = this.lods_right[0].transform.localPosition;
            this.rr[1] = this.lods_right[1].transform.localPosition;
            this.rr[2] = this.lods_right[2].transform.localPosition;

            this.ll[0] = this.lods_left[0].transform.localPosition;
            this.ll[1] = this.lods_left[1].transform.localPosition;
            this.ll[2] = this.lods_left[2].transform.localPosition;
        }
        

        this.wheels[0] = this.transform.FindChild("wheelL1").gameObject;
        this.wheels[1] = this.transform.FindChild("wheelL2").gameObject;
        this.wheels[2] = this.transform.FindChild("wheelR1").gameObject;
        this.wheels[3] = this.transform.FindChild("wheelR2").gameObject;
    }

    void Update() {
        float distance = this.speed * Time.deltaTime;
        // At the default speed of 500 and 60 fps each frame adds about 8.3 degrees, roughly 1.4
        // turns per second.
        this.deg = this.deg - distance;

        // Left wheels turn negatively and right wheels positively about z, mirroring each other.
        this.wheels[0].transform.Rotate(0, 0, -distance);
        this.wheels[1].transform.Rotate(0, 0, -distance);
        this.wheels[2].transform.Rotate(0, 0, distance);
        this.wheels[3].transform.Rotate(0, 0, distance);

        if (!this.useLod)
        {
            return;
        }

        // Points 0 and 1 circle with radius 0.3 around a centre 0.3 above their rest position: at
        // deg -90 cos is 0 and sin is -1, putting them exactly at rest, and at deg 0 they sit 0.3
        // right and 0.3 up. Their z is kept as it is.
        this.lods_left[0].transform.localPosition = new Vector3(this.ll[0].x + 0.3f * Mathf.Cos(this.deg * Mathf.Deg2Rad),
        this.ll[0].y + 0.3f + 0.3f * Mathf.Sin(this.deg * Mathf.Deg2Rad), this.lods_left[0].transform.localPosition.z);
        // Tilt about x swings between 344 and 362 degrees with the same phase.
        this.lods_left[0].transform.localRotation = Quaternion.Euler(353f + 9f * Mathf.Sin(this.deg * Mathf.Deg2Rad), 90f, 90f);
        this.lods_left[1].transform.localPosition = new Vector3(this.ll[1].x + 0.3f * Mathf.Cos(this.deg * Mathf.Deg2Rad),
        this.ll[1].y + 0.3f + 0.3f * Mathf.Sin(this.deg * Mathf.Deg2Rad), this.lods_left[1].transform.localPosition.z);
        // sin(deg-90) equals -cos(deg), so point 2 slides along x in step with the others' x while
        // its y stays at rest.
        this.lods_left[2].transform.localPosition = new Vector3(this.ll[2].x - 0.3f * Mathf.Sin((this.deg - 90f) * Mathf.Deg2Rad),
            this.ll[2].y, this.lods_left[2].transform.localPosition.z);

        // The right side uses the same phase as the left, so both sides move together.
        this.lods_right[0].transform.localPosition = new Vector3(this.rr[0].x + 0.3f * Mathf.Cos(this.deg * Mathf.Deg2Rad),
        this.rr[0].y + 0.3f + 0.3f * Mathf.Sin(this.deg * Mathf.Deg2Rad), this.lods_right[0].transform.localPosition.z);
        this.lods_right[0].transform.localRotation = Quaternion.Euler(353f + 9f * Mathf.Sin(this.deg * Mathf.Deg2Rad), 90f, 90f);
        this.lods_right[1].transform.localPosition = new Vector3(this.rr[1].x + 0.3f * Mathf.Cos(this.deg * Mathf.Deg2Rad),
        this.rr[1].y + 0.3f + 0.3f * Mathf.Sin(this.deg * Mathf.Deg2Rad), this.lods_right[1].transform.localPosition.z);
        this.lods_right[2].transform.localPosition = new Vector3(this.rr[2].x - 0.3f * Mathf.Sin((this.deg - 90f) * Mathf.Deg2Rad),
            this.rr[2].y, this.lods_right[2].transform.localPosition.z);
    }
    

}
