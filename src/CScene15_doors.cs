/*
 * Uses the same easing door mechanism, but the door responds to boss fights. Start registers
 * WhenInBossFight with CBossFight. That handler closes the door when a fight begins and opens it
 * when the fight ends. Update eases toward the target set by OpenTheDoor or CloseTheDoor and
 * records bIsClosed on arrival.
 */
using UnityEngine;

public class CScene15_doors : MonoBehaviour 
{
    public bool bIsClosed = true;
    public Vector3 vRotationOpen = Vector3.zero;
    public Vector3 vRotationClose = Vector3.zero;
    public float fRotationToSpeed = 3f;

    private bool bMoveToClose = true;
    private bool bMoving = false;
    private Quaternion vDestRotation;

    private bool _bDestroyed = false;

	// Use this for initialization
	void Start () 
    {
        bMoveToClose = bIsClosed;
        CBossFight.Inst().AddEvent_whenInBossFight(WhenInBossFight);
	}

    void OnDestroy()
    {
        _bDestroyed = true;
    }
	
	// Update is called once per frame
	void Update () 
    {
        if (bMoving)
        {
            transform.rotation = Quaternion.Lerp(transform.rotation, vDestRotation, fRotationToSpeed * Time.deltaTime);
            if (transform.rotation == vDestRotation)
            {
                bMoving = false;
                if (bMoveToClose)
                {
                    bIsClosed = true;
                }
                else
                {
                    bIsClosed = false;
                }
            }
        }
	}

    public void OpenTheDoor()
    {
        // Unlike closing, opening checks only the direction, so it can reverse a close still in
        // progress. bIsClosed stays unchanged until the open completes.
        if (!bMoveToClose) return;

        bMoveToClose = false;
        bMoving = true;

        vDestRotation = Quaternion.Euler(vRotationOpen);
    }

    public void CloseTheDoor()
    {
        // A close request during an unfinished open is dropped, because bIsClosed is still true
        // then.
        if (bIsClosed || bMoveToClose) return;

        bMoveToClose = true;
        bMoving = true;

        vDestRotation = Quaternion.Euler(vRotationClose);
    }

    private void WhenInBossFight(bool bInFight)
    {
        // This guard keeps boss-fight events raised after OnDestroy from touching the destroyed
        // transform.
        if (_bDestroyed) return;

        if (bInFight)
        {
            CloseTheDoor();
        }
        else
        {
            OpenTheDoor();
        }
    }
}
