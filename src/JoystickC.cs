using UnityEngine;

public class JoystickC : MonoBehaviour
{	
	// The screen area in which a touch can grab the joystick
	public Rect clickRect;
	
	private float deadZone = 0;
	private bool normalize = false;
	
	// This will return a position where X and Y are within the bounds of -1 to 1
	// The position is calculated realtive to the starting position of the touch
	private Vector2 position = new Vector2();
	
	// Cache this game object's GUITexture
	private GUITexture gui;
	
	// This is the initial position and size of the joystick
	private Rect defaultRect;
	
	// We make an offset from the touch, such as 1/2 the width and height, as the default
	// This saves us from doing the calculation ourselves when checking boundries
	// Instead of checking greater than half, we check greater than zero this way
	private Vector2 guiTouchOffset;
	
	// We cache the center of the joystick - this will become the position of the thumb when center
	private Vector2 guiCenter;
	
	// This finger id is used to prevent multiple joysticks using the same touch event 
	// Without this, you can use one finger to steer and accelerate for example
	private int leftFingerId = -1;
	private int lastFingerId = -1;
	
	// 当enable配置无效时,设置此bool位,用来阻止手指点击无效控制frame的触发,以免出现手指抬起后控制出现bug的情况.使架构安全工程量降低
	private bool _bEnable = true;
	
	private float _fShow = 0.25f;

	void Awake ()
	{		
		DontDestroyOnLoad(transform.gameObject);
		gui = GetComponent<GUITexture>();
		
		// Starts inactive, so Update does not run until something activates it.
		gameObject.SetActive(false);
		_bEnable = true;
	}
	
	// Cache the defaultRect, 
	void Start ()
	{
		defaultRect = gui.pixelInset;
		// Convert the transform's viewport position into pixels and fold it into the inset, then
		// zero the transform so the inset alone places the texture; e.g. x 0.1 on a 1000 px screen
		// adds 100.
		defaultRect.x += transform.position.x * Screen.width;
		defaultRect.y += transform.position.y * Screen.height;
		transform.position = new Vector3(0, 0, transform.position.z);
		
		// Offset x and y so that the true center is the center of the default touch area
		guiTouchOffset.x = defaultRect.width * 0.5f;
		guiTouchOffset.y = defaultRect.height * 0.5f;
		
		// Cache the center point of the joystick
		guiCenter.x = defaultRect.x + guiTouchOffset.x;
		guiCenter.y = defaultRect.y + guiTouchOffset.y;
		
		_fShow = 0.25f;
	}

	
	// Return the vector2 position, allowing anyone (typically a controller component) to read the joysticks value at any time
	public Vector2 GetPosition()
	{
		return position;
	}
	
	public void SetShow(bool bShow)
	{
		if(bShow == true)
		{
			_fShow = 0.25f;
		}
		else
		{
			_fShow = 0.01f;
		}

		Color col = gui.color;
		col.a = _fShow;
		gui.color = col;
	}
	
	// Deactivate this script to allow the other joystick to take over until you touch the screen again
	void Disable()
	{
		gameObject.SetActive(false);
	}
	
	// Reset the joystick when you stop touching it
	void ResetJoystick()
	{
		// Release the finger control and set the joystick back to the default position
		gui.pixelInset = defaultRect;
		lastFingerId = leftFingerId = -1;
		position = Vector2.zero;
		
		// Restore the initial center
		guiCenter.x = defaultRect.x + guiTouchOffset.x;
		guiCenter.y = defaultRect.y + guiTouchOffset.y;
		
		Color col = gui.color;
		col.a = _fShow;
		gui.color = col;
	}

	public int GetLastFinger()
	{
		return lastFingerId;
	}
	public bool IsFingerDown()
	{
		return (lastFingerId != -1);
	}
	
	public void SetEnable(bool bEnable)
	{
		_bEnable = bEnable;
		
		if(_bEnable == false)
		{
			leftFingerId = -1;
		}
		
		gui.enabled = _bEnable;
	}
	
	void Update ()
	{
		// Count how many fingers are on the screen
		int count = Input.touchCount;
		
		if(count == 0)
		{			
			ResetJoystick();
		}
		
		else
		{
			// Rebuilt every frame; it ends up holding the last touch the stick does not own, so
			// IsFingerDown reports whether any other finger is down.
			lastFingerId = -1;
				
			for(int i=0; i<count; i++)
			{
				Touch touch = Input.GetTouch(i);
	
				if(_bEnable)
				{
					if(leftFingerId == -1)
					{
						if(!CUIManager.Inst().IsClickUI(touch.fingerId))
						{
							if(clickRect.x <= touch.position.x && touch.position.x <= clickRect.xMax)
							{
								if(clickRect.y <= touch.position.y && touch.position.y <= clickRect.yMax)
								{
									leftFingerId = touch.fingerId;
									guiCenter.x = touch.position.x;
									guiCenter.y = touch.position.y;
									
									Color col = gui.color;
									// Holding the stick doubles the alpha, from 0.25 to 0.5.
									col.a = (_fShow*2);
									gui.color = col;
								}
							}
						}
					}
				}


	
				// Use the lock to check for only the correct finger before we set the position of the joystick
				// Using lastFingerId is not ideal here as TouchPhase.Canceled does not actually mean the finger wont go up yet
				if(leftFingerId != -1 && leftFingerId == touch.fingerId)
				{
				
				// We have calculated these Offsets for the top left corner of the display, but now we need to calculate from the touch position
				position.x = (touch.position.x - guiCenter.x) / guiTouchOffset.x;
				// Dividing by half the size maps the drag to -1..1; with width 100, a drag 25 px
				// right of the grab point gives 0.5.
				position.y = (touch.position.y - guiCenter.y) / guiTouchOffset.y;


				// Reset after reading the touch, so a released stick reports zero.
				if(touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
					{
						ResetJoystick();
					}
				}
				else
				{
					lastFingerId = touch.fingerId;
				}
			}
		}

		// Compensate for the deadzone
		float mag = position.magnitude;
		// Inside the dead zone the output is zero; beyond magnitude 1 it is scaled back to unit
		// length.
		if(mag < deadZone)
			position = new Vector2(0,0);
		else if(mag > 1)
			position = position / mag;
		else if(normalize)
			position = position / mag * Mathf.InverseLerp(mag, deadZone, 1);
		
	
		// While disabled the position is still computed, but the texture stays where it is.
		if(_bEnable == false)
		{
			return;
		}

		// Finaly update the joystick to show user touch
		// We clamp so the joystick does not appear outside the desired area
		float x = (position.x - 1) * guiTouchOffset.x + guiCenter.x;
		// Subtracting 1 and scaling by half the size puts the texture's centre on guiCenter when
		// the position is zero.
		float y = (position.y - 1) * guiTouchOffset.y + guiCenter.y;
		
		gui.pixelInset = new Rect(x, y, gui.pixelInset.width, gui.pixelInset.height);
	}
}
