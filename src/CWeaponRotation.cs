/*
 * While bRotationY is set, spins this object about its local Y axis at 90 degrees per second, a
 * quarter turn, added to the local angles captured at Start.
 */
using UnityEngine;

public class CWeaponRotation : MonoBehaviour {
    public bool bRotationY = false;

    Vector3 _localAngle;
    float fRotation_y = 0f;

	// Use this for initialization
	void Start ()
    {
        this._localAngle = this.transform.localEulerAngles;
	}
	
	// Update is called once per frame
	void Update ()
    {
        if (bRotationY == true)
        {
            this.fRotation_y += UnityEngine.Time.deltaTime * 360f * 0.25f;
            if (fRotation_y > 360f)
            {
                // Wrapping keeps the accumulated angle within 0 to 360 degrees, so it does not
                // grow without bound.
                fRotation_y = fRotation_y - 360f;
            }
            this.transform.localRotation = Quaternion.Euler(new Vector3(_localAngle.x, _localAngle.y + fRotation_y, _localAngle.z));
        }
	}
}
