/*
 * Rotates a door between two Euler poses. OpenTheDoor and CloseTheDoor set a target rotation and
 * raise bMoving. Update then eases the transform toward the target each frame and sets bIsClosed
 * once the rotation matches. bMoveToClose holds the direction of the latest request, while
 * bIsClosed changes only when a move completes. WhenInPvpFight either animates through these
 * methods or snaps straight to a pose.
 */
using UnityEngine;

public class CPVP_Doors : MonoBehaviour 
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
        // Starts the direction in agreement with the inspector's bIsClosed so the first Open or
        // Close guard works.
        bMoveToClose = bIsClosed;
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
            // The Lerp fraction speed*deltaTime covers a share of the remaining angle each frame,
            // so speed 3 at 60 fps moves about 5% per frame. Unity's quaternion == is an
            // approximate comparison, so the move ends once the rotation is close enough.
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
        // Opening starts only from a finished closed state. It is ignored while the door is
        // opening, already open, or still closing, because bIsClosed stays false until a close
        // completes.
        if (!bIsClosed || !bMoveToClose) return;

        bMoveToClose = false;
        bMoving = true;

        vDestRotation = Quaternion.Euler(vRotationOpen);

        // Only a started open plays this sound; closing plays none.
        PlaySound.Play_pos(130, transform.position);
    }

    public void CloseTheDoor()
    {
        // Closing starts only from a finished open state. It is ignored during an open because
        // bIsClosed stays true until that open completes.
        if (bIsClosed || bMoveToClose) return;

        bMoveToClose = true;
        bMoving = true;

        vDestRotation = Quaternion.Euler(vRotationClose);
    }

    public void WhenInPvpFight(bool openOrNot, bool bJustNow)
    {
        // OnDestroy sets this flag, so calls that arrive after destruction do nothing.
        if (_bDestroyed) return;

        // Snaps the rotation at once, stops any movement in progress and sets bIsClosed and
        // bMoveToClose to match, so later Open or Close calls use the new state.
        if (bJustNow)
        {
            bMoving = false;
            bIsClosed = !openOrNot;
            bMoveToClose = !openOrNot;
            if (openOrNot)
            {
                transform.rotation = Quaternion.Euler(vRotationOpen);
            }
            else
            {
                transform.rotation = Quaternion.Euler(vRotationClose);
            }
        }
        else
        {
            if (openOrNot)
            {
                OpenTheDoor();
            }
            else
            {
                CloseTheDoor();
            }
        }

    }
}
