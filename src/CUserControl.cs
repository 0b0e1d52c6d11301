using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 玩家控制: on the main camera of a map scene. It turns the keys (W/A/S/D) or the joystick into
/// moves of the player, follows the player with the camera at the map's sight (GameMap
/// .GetFbCameraSight) and the chosen distance, shakes the camera, and passes swipes inside a
/// window's rectangle to that window.
/// </summary>
public class CUserControl : MonoBehaviour
{
	public struct SCameraSight
	{
		public float m_fCameraDistance;		// 加在视角距离上
		public float m_fCameraRotate;		// 俯角
		public float m_fCameraX;			// 水平朝向
	}

	public delegate void SlideResponseFunc(bool b);

	// Camera distance of each sight, in CUserButton.CAMERATYPE order (near, middle, far).
	static readonly float[] SIGHT_DISTANCE = { 8f, 11f, 14f };
	const float SLIDE_MIN = 50f;		// 最短滑动 (1360x768 GUI units)
	const float SHAKE_TIME = 0.3f;		// 震屏秒数
	const float SHAKE_POWER = 0.05f;	// 每级震屏幅度

	class SlideResponse
	{
		public Rect m_rect;
		public bool m_bAxisX;
		public SlideResponseFunc m_func;
	}

	CMyPlayer m_player;
	SCameraSight m_sight;
	int m_iSight = 1;
	Vector3 m_lastMoveDir = Vector3.zero;	// 上次交给玩家的移动方向
	List<SlideResponse> m_slideList = new List<SlideResponse>();
	SlideResponse m_slideNow;
	Vector2 m_slideBegin;
	float m_fShakeTime;
	float m_fShakePower;

	public void InstUserPlayer(CMyPlayer player)
	{
		m_player = player;
		GameMap.GetFbCameraSight(GameMap.GetMapID(), ref m_sight);
		if (GameGlobal.config != null)
		{
			m_iSight = Mathf.Clamp(GameGlobal.config.GetCamera(), 0, SIGHT_DISTANCE.Length - 1);
		}
		ClearUserLastMove();
	}

	public void ClearPlayer()
	{
		m_player = null;
	}

	// The next input goes to the player even when it has not changed.
	public void ClearUserLastMove()
	{
		m_lastMoveDir = Vector3.zero;
	}

	void Update()
	{
		if (m_player == null)
		{
			return;
		}
		OnSlide();

		// 输入方向 in camera space, turned to the world by the camera's facing
		Vector2 input = Vector2.zero;
		JoystickC stick = GameGlobal.g_main != null ? GameGlobal.g_main.GetJoystick() : null;
		if (stick != null && stick.gameObject.activeSelf)
		{
			input = stick.GetPosition();
		}
		if (Input.GetKey(KeyCode.W)) input.y += 1f;
		if (Input.GetKey(KeyCode.S)) input.y -= 1f;
		if (Input.GetKey(KeyCode.D)) input.x += 1f;
		if (Input.GetKey(KeyCode.A)) input.x -= 1f;
		Vector3 dir = Vector3.zero;
		if (input != Vector2.zero)
		{
			dir = Quaternion.Euler(0f, m_sight.m_fCameraX, 0f) * new Vector3(input.x, 0f, input.y);
			dir.Normalize();
		}
		// A held direction is given again once the player has stopped at the end of its move.
		if (dir != m_lastMoveDir || (dir != Vector3.zero && m_player.IsState_stand()))
		{
			m_lastMoveDir = dir;
			m_player.Control_Move(dir);
		}
	}

	void LateUpdate()
	{
		if (m_player != null)
		{
			Quaternion rot = Quaternion.Euler(m_sight.m_fCameraRotate, m_sight.m_fCameraX, 0f);
			Vector3 pos = m_player.GetPosition_Centor() - rot * Vector3.forward * (SIGHT_DISTANCE[m_iSight] + m_sight.m_fCameraDistance);
			if (m_fShakeTime > 0f)
			{
				m_fShakeTime -= Time.deltaTime;
				pos += rot * new Vector3(Random.value - 0.5f, Random.value - 0.5f, 0f) * m_fShakePower;
			}
			transform.position = pos;
			transform.rotation = rot;
		}
		CUIManager.Inst().LateUpdate_camera();
	}

	// 切换视角: near, middle, far in turn; the choice is kept per scene in the config
	public void ChangeCameraSight()
	{
		m_iSight = (m_iSight + 1) % SIGHT_DISTANCE.Length;
		if (GameGlobal.config != null)
		{
			GameGlobal.config.SetCamera(m_iSight);
		}
		CUserButton.Inst().SetCameraState((CUserButton.CAMERATYPE)m_iSight);
	}

	// 震屏, strength 0-9
	public void ShakeTheCamera(int strength)
	{
		m_fShakeTime = SHAKE_TIME;
		m_fShakePower = strength * SHAKE_POWER;
	}

	#region 滑动响应
	/// <summary>
	/// A swipe that starts inside slideRect (1360x768 GUI space) along x (isAxisX) or y calls func:
	/// true for a swipe left or up (next page), false for right or down.
	/// </summary>
	public void SetSlideResponse(Rect slideRect, bool isAxisX, SlideResponseFunc func)
	{
		QuitSlideResponse(func);
		SlideResponse slide = new SlideResponse();
		slide.m_rect = slideRect;
		slide.m_bAxisX = isAxisX;
		slide.m_func = func;
		m_slideList.Add(slide);
	}

	public void QuitSlideResponse(SlideResponseFunc func)
	{
		m_slideList.RemoveAll(s => s.m_func == func);
		if (m_slideNow != null && m_slideNow.m_func == func)
		{
			m_slideNow = null;
		}
	}

	void OnSlide()
	{
		Vector3 mouse = Input.mousePosition;
		Vector2 pos = new Vector2(mouse.x * GameGlobal.RESOLUTION_X / Screen.width, (Screen.height - mouse.y) * GameGlobal.RESOLUTION_Y / Screen.height);
		if (Input.GetMouseButtonDown(0))
		{
			m_slideNow = null;
			foreach (SlideResponse slide in m_slideList)
			{
				if (pos.x >= slide.m_rect.x && pos.x <= slide.m_rect.xMax && pos.y >= slide.m_rect.y && pos.y <= slide.m_rect.yMax)
				{
					m_slideNow = slide;
					m_slideBegin = pos;
					break;
				}
			}
		}
		else if (Input.GetMouseButtonUp(0) && m_slideNow != null)
		{
			float d = m_slideNow.m_bAxisX ? pos.x - m_slideBegin.x : pos.y - m_slideBegin.y;
			SlideResponseFunc func = m_slideNow.m_func;
			m_slideNow = null;
			if (Mathf.Abs(d) >= SLIDE_MIN)
			{
				func(d < 0f);
			}
		}
	}
	#endregion
}
