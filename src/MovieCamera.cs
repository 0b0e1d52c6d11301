/*
 * Plays a scripted camera movie from a queue of shots. Each ShootingInfo holds a start and end
 * pose, a field of view, a clipped window of its timeline and a state that decides how the shot is
 * driven. Callers fill the queue with Add, AddSpeedChangeShot or the helper adders, optionally
 * queue subtitles against those shots, then call StartMovie with the camera's Transform. Each
 * frame CameraMove poses the camera for pose-driven states, and Render draws the mask, the black
 * and fade overlays and the subtitles; either one may call CutToNextShot, which runs the shot's
 * callback, restarts the shared timer and advances the index. Running past the last shot calls
 * StopMovie, which clears the queue, restores the field of view and runs the movie callback, while
 * the MovieSubtitle singleton shows queued subtitles one after another.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One queued shot. Times are in the milliseconds the timer reports, and the clip window is a
/// fraction of m_castTime, so a shot actually plays for m_castTime * (m_clipEnd - m_clipBegin).
/// </summary>
public struct ShootingInfo
{
    public float m_castTime;//此组摄像机轨迹的单位持续时间

    public Vector3 m_beginPos; //开始时间摄像机的位置
    /// <summary>
    /// For Around shots this field holds the orbit centre point rather than Euler angles;
    /// AroundShot and UpdateFadeIn read it that way.
    /// </summary>
    public Vector3 m_beginRotate;//开始时间摄像机的朝向

    public Vector3 m_endPos;//结束时摄像机的位置
    public Vector3 m_endRotate;//结束时间摄像机的朝向

    public ShotState m_shotState; //镜头状态
    public float m_clipBegin;//一个镜头的开始位置
    public float m_clipEnd;//一个镜头的结束位置

    public float m_beginFieldOfView;     //摄像机开始时刻的视角值
    public float m_endFieldOfView;  //摄像机结束时刻的视角值

    public float m_fadeTime;    //淡出和淡入的过渡时间

    public MovieCamera.AfterShots _func;     //一个镜头结束之后执行的操作

    //是否渲染默认的黑框。镜头渐隐或渐出时需要去掉。
    public bool m_bDrawMask;


    //跟随类镜头需要
    public CUnit target;


    /// <summary>
    /// Clip values are clamped into 0..1 and both fields of view into
    /// MIN_FIELD_OF_VIEW..MAX_FIELD_OF_VIEW, which are 10..100 as initialised, so a requested 120
    /// is stored as 100.
    /// </summary>
    public ShootingInfo(float castTime, Vector3 beginPos, Vector3 endPos, Vector3 beginRotate, Vector3 endRotate, ShotState isFixedShot = ShotState.EShotState_Fixed,
        float beginFieldOfView = MovieCamera.DEFAULT_FIELD_OF_VIEW,
        float endFieldOfView = MovieCamera.DEFAULT_FIELD_OF_VIEW,
        float clipBegin = 0,
        float clipEnd = 1,
        float fadeTime = 0,
        MovieCamera.AfterShots func = null,
        bool drawMask = true,
        CUnit targetUnit = null)
    {
        this.m_castTime = castTime;
        this.m_beginPos = beginPos;
        this.m_endPos = endPos;
        this.m_beginRotate = beginRotate;
        this.m_endRotate = endRotate;
        this.m_shotState = isFixedShot;
        // The log only flags bad input; the value still passes through the clamp below, so a
        // clipBegin of 1.2 is stored as 1.
        if (clipBegin >= 1 || clipBegin < 0 || clipEnd > 1 || clipEnd <= 0)
        {
            Debug.Log("请通知张三检查此处，谢谢！");
        }
        this.m_clipBegin = Mathf.Clamp01(clipBegin);
        this.m_clipEnd = Mathf.Clamp01(clipEnd);
        this.m_beginFieldOfView = Mathf.Clamp(beginFieldOfView, MovieCamera.MIN_FIELD_OF_VIEW, MovieCamera.MAX_FIELD_OF_VIEW);
        this.m_endFieldOfView = Mathf.Clamp(endFieldOfView, MovieCamera.MIN_FIELD_OF_VIEW, MovieCamera.MAX_FIELD_OF_VIEW);
        this.m_fadeTime = fadeTime;
        this._func = func;
        this.m_bDrawMask = drawMask;
        target = targetUnit;
    }
}

/// <summary>
/// 使用分镜头来进行电影摄像头拍摄
/// </summary>
public class MovieCamera
{
    public delegate void AfterShots(); //镜头结束后执行的操作

    public const float DEFAULT_FIELD_OF_VIEW = 60;//摄像机默认视角

    /// <summary>
    /// These limits are static and writable, unlike the default; ShootingInfo reads them when it is
    /// constructed, so changing them only affects shots created afterwards.
    /// </summary>
    public static float MIN_FIELD_OF_VIEW = 10;
    public static float MAX_FIELD_OF_VIEW = 100;

    private Texture2D _blackTexture = null;//黑场
    private Texture2D _fadeTexture = null; //淡入淡出遮罩
    /// <summary>
    /// Overlay opacity computed by the fade methods each frame; StartMovie resets it to 1.
    /// </summary>
    private float _currentAlpha;   //黑场淡入淡出
    private bool m_bStartMovieMode;   //电影模式开启
    /// <summary>
    /// Restarted by StartMovie and by every CutToNextShot, so its reading is the time elapsed
    /// inside the current shot.
    /// </summary>
    private CTimer m_bCameraTimer = new CTimer();//摄像机时间
    /// <summary>
    /// Index into m_shotList; reaching Count ends the movie.
    /// </summary>
    private int m_iSceneIndex;                  //当前场景序号
    private List<ShootingInfo> m_shotList = new List<ShootingInfo>();        //待拍摄镜头列表

    private float m_defaultFieldOfView = DEFAULT_FIELD_OF_VIEW;   //初始脚本的摄像机默认视角
    /// <summary>
    /// Bookkeeping for AddSubtitle: the offset, within the shot at m_lastSubtitleShotIndex, where
    /// the last queued subtitle ends.
    /// </summary>
    private float m_lastSubtitleTime = 0; //最后存储的字幕时间
    private int m_lastSubtitleShotIndex = 0;  //最后添加字幕的镜头位置

    private AfterShots _func;    //电影结束后执行的操作

    private Color mycolor = new Color();
    /// <summary>
    /// Fixed 1360 by 768 rectangle from the screen origin that every black and fade overlay is
    /// drawn into.
    /// </summary>
    private Rect m_blackRect = new Rect(0, 0, 1360, 768);

    /// <summary>
    /// Set by StartMovie and nulled by StopMovie; CameraMove does nothing while it is null.
    /// </summary>
    private Transform transform;    //镜头添加，需要摄像机的相关参数脚本

    private Camera camera;

    /// <summary>
    /// 是否处于电影模式
    /// </summary>
    public bool GetBeInMovie()
    {
        return m_bStartMovieMode;
    }

    #region 摄像机的轨迹

    /// <summary>
    /// 设置分镜
    /// </summary>
    /// <param name="beginPos">起始位置</param>
    /// <param name="endPos">结束位置</param>
    /// <param name="beginRotate"> 起始朝向，前向向量</param>
    /// <param name="endRotate">结束朝向，前向向量</param>
    /// <param name="isFixedShot">一个分镜头是否维持固定的机位</param>
    /// <param name="beginFieldOfView">视角开始值，数值见MIN_FIELD_OF_VIEW和MAX_FIELD_OF_VIEW所例举的取值</param>
    /// <param name="endFieldOfView">视角结束值，如果等于DEFAULT_FIELD_OF_VIEW,则表示未对视角进行变焦处理。取值范围同上一参数</param>
    /// <param name="clipBegin">裁剪开始时间</param>
    /// <param name="clipEnd">裁剪结束时间</param>
    /// <param name="fadeTime">渐入渐出过渡时间</param>
    /// <param name="func">一个分镜头结束之后执行的函数</param>
    /// <param name="drawMask">是否开启电影遮罩条，闪光渐出特写时要设置为false</param>
    public void Add(float castTime, Vector3 beginPos, Vector3 endPos
        , Vector3 beginRotate, Vector3 endRotate
        , ShotState isFixedShot = ShotState.EShotState_Fixed
        , float beginFieldOfView = DEFAULT_FIELD_OF_VIEW
        , float endFieldOfView = DEFAULT_FIELD_OF_VIEW
        , float clipBegin = 0
        , float clipEnd = 1
        , float fadeTime = 0
        , AfterShots _func = null
        , bool drawMask = true
        , CUnit targetUnit = null)
    {
        // Shots that fade without the black bars force drawMask off whatever the caller passed, so
        // Render skips CStroyBlack for them.
        if (isFixedShot == ShotState.EShotState_FadeInWithoutBlank ||
            isFixedShot == ShotState.EShotState_FadeOutWithoutBlank)
        {
            drawMask = false;
        }
        m_shotList.Add(new ShootingInfo(castTime, beginPos, endPos, beginRotate, endRotate, isFixedShot, beginFieldOfView, endFieldOfView, clipBegin, clipEnd, fadeTime, _func, drawMask, targetUnit));
    }

    /// <summary>
    /// 添加字幕
    /// </summary>
    /// <param name="s"></param>
    /// <param name="duration"></param>
    /// <param name="delayTime"></param>
    public void AddSubtitle(string s, long duration, long delayTime = 0)
    {
        // Subtitle timing is measured against shots, so at least one shot must already be queued.
        if (m_shotList.Count <= 0)
        {
            Debug.Log("请在添加分镜头后再添加字幕！");
            return;
        }

        // Converts a delay measured from the newest shot's start into the gap after the previous
        // subtitle ends, which is what MovieSubtitle expects. Example: with shot A of 3000 ms
        // queued, AddSubtitle(x, 1000, 500) gives a gap of 500 and a last time of 1500; after shot
        // B is added, AddSubtitle(y, 800, 200) sums A's played length of 3000, so the gap is 200 +
        // 3000 - 1500 = 1700 and y appears at 3200 ms, which is 200 ms into B.
        long realInterval = 0;
        if (m_lastSubtitleShotIndex != m_shotList.Count - 1)
        {
            //做延迟时间的处理, 本次镜头加减本次显示的持续时间，对之前本镜头之前的镜头进行叠加减。
            for (int i = m_lastSubtitleShotIndex; i < m_shotList.Count - 1; i++)
            {
                //处理运镜慢速播放的情况
                realInterval += (long)(m_shotList[i].m_castTime * (m_shotList[i].m_clipEnd - m_shotList[i].m_clipBegin));
            }
            realInterval = (delayTime) + realInterval - (long)m_lastSubtitleTime;
            m_lastSubtitleTime = duration + (delayTime);
        }
        else
        {
            // This subtitle belongs to the same shot as the previous one, so its delay already
            // counts from where that subtitle ended, and the running end offset grows by this
            // delay plus this duration.
            realInterval = delayTime;
            m_lastSubtitleTime = m_lastSubtitleTime + duration + (delayTime);
        }
        // A negative gap, meaning a subtitle that would start before the previous one ends, is
        // rejected there with a log.
        MovieSubtitle.Inst().AddSubtitle(s, duration, realInterval);

        m_lastSubtitleShotIndex = m_shotList.Count - 1;
    }

    /// <summary>
    /// 设置视频拍摄的摄像机
    /// </summary>
    /// <param name="cameraTransform"></param>
    public void StartMovie(Transform cameraTransform, MovieCamera.AfterShots func, float defaultFieldOfView = DEFAULT_FIELD_OF_VIEW)
    {
        // Needs queued shots and a Transform that carries a Camera; each failed check logs and
        // returns before movie mode is switched on, although the default field of view has already
        // been stored by then.
        if (m_shotList.Count == 0)
        {
            Debug.Log("StartMovie no shots");
            return;
        }

        m_defaultFieldOfView = defaultFieldOfView;

        if (cameraTransform == null)
        {
            Debug.Log("MovieCamera.StartMovie 参数错误！");
            return;
        }
        camera = cameraTransform.GetComponent<Camera>();

        if (camera == null)
        {
            Debug.Log("MovieCamera.StartMovie 参数camera错误！");
            return;
        }
        transform = cameraTransform;

        m_iSceneIndex = 0;

        //设置摄像机的位置

        if (m_iSceneIndex < m_shotList.Count)
        {
            if (m_shotList[m_iSceneIndex].m_shotState != ShotState.EShotState_FadeOutWithoutBlank)
            {
                int shotCount = m_shotList.Count;
                for (int i = 0; i < shotCount; i++)
                {
                    if (m_iSceneIndex < m_shotList.Count)
                    {
                        if (m_shotList[m_iSceneIndex].m_shotState == ShotState.EShotState_Around
                            || m_shotList[m_iSceneIndex].m_shotState == ShotState.EShotState_Fixed
                            || m_shotList[m_iSceneIndex].m_shotState == ShotState.EShotState_Move)
                        {
                            transform.position = m_shotList[m_iSceneIndex].m_beginPos;
                            transform.rotation = Quaternion.Euler(m_shotList[m_iSceneIndex].m_beginRotate);
                            camera.fieldOfView = m_shotList[m_iSceneIndex].m_beginFieldOfView;
                            break;
                        }
                    }
                }
            }
        }
        _func = func;
        m_bStartMovieMode = true;

        m_iSceneIndex = 0;

        _currentAlpha = 1.0f;

        // Resets the subtitle bookkeeping for the next round of AddSubtitle calls; subtitles
        // already handed to MovieSubtitle are not affected.
        m_lastSubtitleTime = 0;
        m_lastSubtitleShotIndex = 0;

        CStroyBlack.Inst().Show();
        //字幕相关
        m_bCameraTimer.StartTimer();
        MovieSubtitle.Inst().StartSubtitle();

        // Textures load only once per MovieCamera, and later starts return here. If the resource
        // manager is missing or BlackFade fails to load, _blackTexture stays null and the next
        // start tries again.
        if (_blackTexture != null)
            return;

        if (GameGlobal.g_res == null)
            return;

        _blackTexture = GameGlobal.g_res.Load_UIImage("BlackFade", string.Empty) as Texture2D;

        if (_blackTexture == null)
        {
            Debug.Log("摄像机黑场 BlackFade 加载失败！");
            return;
        }

        _fadeTexture = GameGlobal.g_res.Load_UIImage("cameraFade", string.Empty) as Texture2D;
        if (_fadeTexture == null)
        {
            Debug.Log("摄像机淡入 cameraFade 加载失败！");
            return;
        }
    }

    /// <summary>
    /// 停止电影拍摄。
    /// </summary>
    public void StopMovie()
    {
        // An empty queue means the movie has already stopped or never had shots, so a repeated
        // call does nothing and does not run the callback again.
        if (m_shotList.Count == 0)
        {
            return;
        }

        m_bStartMovieMode = false;

        MovieSubtitle.Inst().StopSubtitle();

        transform = null;

        // Because the queue is cleared, shots must be added again before the next StartMovie.
        m_shotList.Clear();

        m_bCameraTimer.StopTimer();

        // Restores the field of view given to StartMovie; the camera reference is kept so this
        // works even after transform was nulled.
        if (camera != null && camera.fieldOfView != m_defaultFieldOfView)
        {
            camera.fieldOfView = m_defaultFieldOfView;
        }
        m_defaultFieldOfView = MovieCamera.DEFAULT_FIELD_OF_VIEW;
        m_iSceneIndex = 0;
        m_lastSubtitleTime = 0;
        m_lastSubtitleShotIndex = 0;
        if (_func != null)
        {
            _func();    //执行回调函数
        }
        else
        {
            Debug.Log("播放完电影镜头，没有回调函数！");
        }
        // Forces GUI alpha back to opaque in case a fade left it lowered.
        mycolor = GUI.color;
        mycolor.a = 1;
        GUI.color = mycolor;
    }

    /// <summary>
    /// 清除镜头
    /// </summary>
    public void ClearShots()
    {
        // While the movie is playing, StopMovie does the clearing and also runs the movie
        // callback; otherwise only the queue, the subtitles and the bookkeeping are reset.
        if (m_bStartMovieMode)
        {
            StopMovie();
            return;
        }
        m_shotList.Clear();
        MovieSubtitle.Inst().StopSubtitle();
        m_lastSubtitleTime = 0;
        m_lastSubtitleShotIndex = 0;
    }

    /// <summary>
    /// 电影摄像机移动
    /// </summary>
    public void CameraMove()
    {
        // Drives the pose-based states: Fixed, Move and the two WithMoving fades, Around and
        // Follow. Black, plain FadeIn and FadeOut, and the WithoutBlank fades do nothing here
        // because Render times them.
        if (m_bStartMovieMode == false)
            return;

        if (transform == null)
        {
            Debug.Log("没有摄像机对象！");
            return;
        }

        if (m_iSceneIndex < 0)
        {
            Debug.Log("分镜头序号错误！" + m_iSceneIndex);
            return;
        }

        if (m_shotList[m_iSceneIndex].m_shotState == ShotState.EShotState_Fixed)
        {
            FixedShot();
        }
        else if (m_shotList[m_iSceneIndex].m_shotState == ShotState.EShotState_Move
            || m_shotList[m_iSceneIndex].m_shotState == ShotState.EShotState_FadeInWithMoving
            || m_shotList[m_iSceneIndex].m_shotState == ShotState.EShotState_FadeOutWithMoving)
        {
            MovingShot();
        }
        else if (m_shotList[m_iSceneIndex].m_shotState == ShotState.EShotState_Around)
        {
            AroundShot();
        }
        else if (m_shotList[m_iSceneIndex].m_shotState == ShotState.EShotState_Follow)
        {
            FollowShot();
        }

        // CutToNextShot may have stepped past the last shot; in that case StopMovie has already
        // emptied the list, so this call sees Count 0 and returns at once.
        if (m_iSceneIndex >= m_shotList.Count)
        {
            StopMovie();
        }
    }


    /// <summary>
    /// 第二遍渲染入口，否则移动摄像机会影响镜头，而且GUI.DrawTexture方法在CameraMove方法中会失效。
    /// </summary>
    public void Render()
    {
        if (!m_bStartMovieMode)
        {
            return;
        }

        if (m_iSceneIndex < 0)
        {
            Debug.Log("分镜头序号错误！" + m_iSceneIndex);
            return;
        }

        // An index past the end stops the movie before any of the indexing below runs.
        if (m_iSceneIndex >= m_shotList.Count)
        {
            StopMovie();
            return;
        }


        // Starts each frame from full opacity, whatever a previous fade left in GUI.color.
        mycolor = GUI.color;
        mycolor.a = 1;
        GUI.color = mycolor;
        if (m_iSceneIndex < m_shotList.Count)
        {
            // The mask bars are drawn before the overlays below.
            if (m_shotList[m_iSceneIndex].m_bDrawMask)
            {
                CStroyBlack.Inst().RenderBlack();
            }
        }

        //此处为避免玩家逻辑的Ondraw方法绘制到电影里面去
        if (m_iSceneIndex < m_shotList.Count)
        {
            // Black, FadeIn, FadeOut and their WithoutBlank variants are timed and advanced here.
            // The WithMoving fades only draw their overlay here, while MovingShot in CameraMove
            // advances them.
            if (m_shotList[m_iSceneIndex].m_shotState == ShotState.EShotState_Black)
            {
                BlackScene();
            }
            else if (m_shotList[m_iSceneIndex].m_shotState == ShotState.EShotState_FadeIn)
            {
                UpdateFadeIn();
            }
            else if (m_shotList[m_iSceneIndex].m_shotState == ShotState.EShotState_FadeOut)
            {
                UpdateFadeOut();
            }
            else if (m_shotList[m_iSceneIndex].m_shotState == ShotState.EShotState_FadeInWithoutBlank)
            {
                UpdateFadeIn();
            }
            else if (m_shotList[m_iSceneIndex].m_shotState == ShotState.EShotState_FadeOutWithoutBlank)
            {
                UpdateFadeOut();
            }
            else if (m_shotList[m_iSceneIndex].m_shotState == ShotState.EShotState_FadeInWithMoving)
            {
                Fade();
            }
            else if (m_shotList[m_iSceneIndex].m_shotState == ShotState.EShotState_FadeOutWithMoving)
            {
                Fade();
            }
        }

        // Subtitles are drawn last, after the overlays.
        MovieSubtitle.Inst().Render();

        if (m_iSceneIndex >= m_shotList.Count)
        {
            StopMovie();
        }
    }

    /// <summary>
    /// 获取电影的总播放时间，包括慢播
    /// </summary>
    /// <returns></returns>
    public float GetMovieTotalTime()
    {
        float movieTime = 0;
        foreach (ShootingInfo i in m_shotList)
        {
            // Example: a shot of 4000 ms clipped to 0.25..0.75 adds 2000; the log shows the total
            // in seconds.
            movieTime += (i.m_castTime * (i.m_clipEnd - i.m_clipBegin));
        }
        Debug.Log("<color=red>此短片持续时间： " + movieTime / 1000 + " 秒</color>");
        return movieTime;
    }

    /// <summary>
    /// 切换到下一个镜头
    /// </summary>
    private void CutToNextShot()
    {
        // The finishing shot's callback runs before the index moves, so it still sees this shot as
        // current. Restarting the timer makes the next shot's elapsed time start from zero.
        if (m_shotList[m_iSceneIndex]._func != null)
        {
            m_shotList[m_iSceneIndex]._func();
        }
        m_bCameraTimer.StartTimer();
        m_iSceneIndex++;

        if (m_iSceneIndex >= m_shotList.Count)
        {
            StopMovie();
        }
    }

    #endregion

    #region 镜头类型

        /// <summary>
        /// 在视频移动中，摄像机渐出到黑场
        /// </summary>
        private void Fade()
        {
            // FadeInWithMoving: alpha falls from 1 to 0 over the first m_fadeTime ms, counting
            // clipBegin * castTime as already elapsed. With castTime 3000, fadeTime 1000 and
            // clipBegin 0, alpha is 0.5 at 500 ms and the screen is clear from 1000 ms.
            if (m_shotList[m_iSceneIndex].m_shotState == ShotState.EShotState_FadeInWithMoving)
            {
                _currentAlpha = Mathf.Clamp01(1 - ((m_shotList[m_iSceneIndex].m_clipBegin * (m_shotList[m_iSceneIndex].m_castTime) 
                    + m_bCameraTimer.GetTime_ms()) / m_shotList[m_iSceneIndex].m_fadeTime));
            }
            else if (m_shotList[m_iSceneIndex].m_shotState == ShotState.EShotState_FadeOutWithMoving)
            {
                // FadeOutWithMoving: alpha rises from 0 to 1 over the last m_fadeTime ms of
                // castTime. With the same numbers it starts at 2000 ms, is 0.5 at 2500 and fully
                // black at 3000.
                _currentAlpha = Mathf.Clamp01(((m_shotList[m_iSceneIndex].m_clipBegin * (m_shotList[m_iSceneIndex].m_castTime) 
                    + m_bCameraTimer.GetTime_ms()) - (m_shotList[m_iSceneIndex].m_castTime - m_shotList[m_iSceneIndex].m_fadeTime)) 
                    / m_shotList[m_iSceneIndex].m_fadeTime);
            }

            if (_currentAlpha < 0)
                return;
            if (_currentAlpha > 1)
            {
                _currentAlpha = 1;
            }
            // The alpha is applied for this one draw, then put back to 1.
            mycolor = GUI.color;
            mycolor.a = _currentAlpha;
            GUI.color = mycolor;
            GUI.depth = -1000;
            GUI.DrawTexture(m_blackRect, _blackTexture);
            mycolor.a = 1;
            GUI.color = mycolor;
        }
        /// <summary>
        /// 更新渐隐过程中
        /// </summary>
        private void UpdateFadeOut()
        {
            // Alpha follows the same clipped progress as FixedShot, so the screen darkens linearly
            // and the shot ends once alpha reaches clipEnd; with clip 0..1 and castTime 2000,
            // alpha is 0.5 at 1000 ms. GUI.color keeps this alpha after the draw until Render
            // resets it on the next frame.
            _currentAlpha = Mathf.Clamp01(m_bCameraTimer.GetTime_ms() / m_shotList[m_iSceneIndex].m_castTime + m_shotList[m_iSceneIndex].m_clipBegin);
            mycolor = GUI.color;
            mycolor.a = _currentAlpha;
            GUI.color = mycolor;
            GUI.depth = -1000;
            GUI.DrawTexture(m_blackRect, _blackTexture);

            if (_currentAlpha >= m_shotList[m_iSceneIndex].m_clipEnd)
            {
                CutToNextShot();
            }
        }


        /// <summary>
        /// 添加一组变速播放的移动镜头
        /// </summary>
        /// <param name="beginPos"></param>
        /// <param name="endPos"></param>
        /// <param name="beginRotate"></param>
        /// <param name="endRotate"></param>
        /// <param name="startPoint"></param>
        /// <param name="value"></param>
        public void AddSpeedChangeShot(Vector3 beginPos, Vector3 endPos, Vector3 beginRotate, Vector3 endRotate,float startPoint,params float[] value)
        {
            // An odd or too short array is logged and ignored. Otherwise value holds pairs of
            // castTime and clipEnd, and each pair becomes a Move shot on the same path whose clip
            // starts where the previous pair's clip ended. Example: startPoint 0 with values 2000,
            // 0.5, 6000, 1 plays the first half of the path in 1000 ms and the second half in 3000
            // ms.
            if (value.Length < 2 || value.Length % 2 != 0)
            {
                Debug.Log("<color=red><size=28>请参考方法传参说明！</size></color>");
                return;
            }

            m_shotList.Add(new ShootingInfo(value[0], beginPos, endPos, beginRotate, endRotate, ShotState.EShotState_Move, DEFAULT_FIELD_OF_VIEW, DEFAULT_FIELD_OF_VIEW, startPoint, value[1]));

            // i indexes each later castTime, and i - 1 holds the previous clipEnd, which becomes
            // this shot's clipBegin.
            for (int i = 2; i < value.Length; i+=2)
            {
                m_shotList.Add(new ShootingInfo(value[i], beginPos, endPos, beginRotate, endRotate, ShotState.EShotState_Move, DEFAULT_FIELD_OF_VIEW, DEFAULT_FIELD_OF_VIEW, value[i - 1], value[i+1]));
            }
        }


    /// <summary>
    /// 更新渐入镜头
    /// </summary>
    private void UpdateFadeIn()
    {
        // Opacity is 1 minus the clipped progress, so the black clears linearly; ending when alpha
        // drops to 1 - clipEnd is the same moment that progress reaches clipEnd.
        _currentAlpha = Mathf.Clamp01(m_bCameraTimer.GetTime_ms() / m_shotList[m_iSceneIndex].m_castTime + m_shotList[m_iSceneIndex].m_clipBegin);
        _currentAlpha = 1 - _currentAlpha;
        mycolor = GUI.color;
        mycolor.a = _currentAlpha;
        GUI.color = mycolor;
        GUI.depth = -1000;
        GUI.DrawTexture(m_blackRect, _blackTexture);

        if (_currentAlpha <= 1 - m_shotList[m_iSceneIndex].m_clipEnd)
        {
            CutToNextShot();
        }
        else if (m_iSceneIndex + 1 < m_shotList.Count)
        {
            // While the screen is still partly covered, the camera is moved to the next shot's
            // start pose. An Around shot is instead aimed at its centre point, which that state
            // keeps in m_beginRotate.
            if (transform.position != m_shotList[m_iSceneIndex + 1].m_beginPos ||
                transform.rotation != Quaternion.Euler(m_shotList[m_iSceneIndex + 1].m_beginRotate) ||
                camera.fieldOfView != m_shotList[m_iSceneIndex + 1].m_beginFieldOfView)
            {
                transform.position = m_shotList[m_iSceneIndex + 1].m_beginPos;
                if (m_shotList[m_iSceneIndex + 1].m_shotState == ShotState.EShotState_Around)
                {
                    transform.LookAt(m_shotList[m_iSceneIndex + 1].m_beginRotate);
                }
                else
                {
                    transform.rotation = Quaternion.Euler(m_shotList[m_iSceneIndex + 1].m_beginRotate);
                }
                camera.fieldOfView = m_shotList[m_iSceneIndex + 1].m_beginFieldOfView;
                Debug.Log(transform.position + " " + transform.rotation);
            }
        }
    }

    /// <summary>
    /// 画面全黑
    /// </summary>
    private void BlackScene()
    {
        // The screen stays covered for castTime ms, ignoring the clip window. Meanwhile the camera
        // is preset to the next shot's start pose, using an Euler rotation for every state.
        if (m_bCameraTimer.GetTime_ms() > m_shotList[m_iSceneIndex].m_castTime)
        {
            CutToNextShot();
        }
        else if (m_iSceneIndex + 1 < m_shotList.Count)
        {
            if (transform.position != m_shotList[m_iSceneIndex + 1].m_beginPos ||
                transform.rotation != Quaternion.Euler(m_shotList[m_iSceneIndex + 1].m_beginRotate) ||
                camera.fieldOfView != m_shotList[m_iSceneIndex + 1].m_beginFieldOfView)
            {
                transform.position = m_shotList[m_iSceneIndex + 1].m_beginPos;
                transform.rotation = Quaternion.Euler(m_shotList[m_iSceneIndex + 1].m_beginRotate);
                camera.fieldOfView = m_shotList[m_iSceneIndex + 1].m_beginFieldOfView;
            }

        }
        // Drawn with the current GUI.color, which Render has set to opaque.
        GUI.DrawTexture(m_blackRect, _blackTexture);

    }

    /// <summary>
    /// 固定镜头执行
    /// </summary>
    private void FixedShot()
    {
        // Progress is elapsed / castTime offset by clipBegin: with castTime 4000 and clip
        // 0.25..0.75, progress is 0.5 at 1000 ms and the shot ends at 2000 ms. Position and
        // rotation stay at the start pose, and only the field of view zooms.
        float progress = Mathf.Clamp01(m_bCameraTimer.GetTime_ms() / m_shotList[m_iSceneIndex].m_castTime + m_shotList[m_iSceneIndex].m_clipBegin);
        transform.position = m_shotList[m_iSceneIndex].m_beginPos;
        transform.rotation = Quaternion.Euler(m_shotList[m_iSceneIndex].m_beginRotate);
        camera.fieldOfView = Mathf.Lerp(m_shotList[m_iSceneIndex].m_beginFieldOfView, m_shotList[m_iSceneIndex].m_endFieldOfView, progress);
        if (progress >= m_shotList[m_iSceneIndex].m_clipEnd)
        {
            CutToNextShot();
        }
    }

    /// <summary>
    /// 移动镜头执行
    /// </summary>
    private void MovingShot()
    {
        float progress = Mathf.Clamp01(m_bCameraTimer.GetTime_ms() / m_shotList[m_iSceneIndex].m_castTime + m_shotList[m_iSceneIndex].m_clipBegin);
        // Position, Euler angles and field of view all interpolate linearly with progress. The
        // Euler angles are lerped component by component, so going from 350 to 10 degrees turns
        // the long way round through 180.
        transform.position = Vector3.Lerp(m_shotList[m_iSceneIndex].m_beginPos, m_shotList[m_iSceneIndex].m_endPos, progress);
        transform.rotation = Quaternion.Euler(Vector3.Lerp(m_shotList[m_iSceneIndex].m_beginRotate, m_shotList[m_iSceneIndex].m_endRotate, progress));
        camera.fieldOfView = Mathf.Lerp(m_shotList[m_iSceneIndex].m_beginFieldOfView, m_shotList[m_iSceneIndex].m_endFieldOfView, progress);
        if (progress >= m_shotList[m_iSceneIndex].m_clipEnd)
        {
            CutToNextShot();
        }
    }

    /// <summary>
    /// 围绕目标
    /// </summary>
    private void AroundShot()
    {
        // m_beginRotate is the orbit centre here. The start and end positions are taken relative
        // to it and spherically interpolated, so the camera swings around the centre, with its
        // distance moving between the two radii, and keeps looking at it.
        Vector3 pos = m_shotList[m_iSceneIndex].m_beginRotate;
        float progress = Mathf.Clamp01(m_bCameraTimer.GetTime_ms() / m_shotList[m_iSceneIndex].m_castTime + m_shotList[m_iSceneIndex].m_clipBegin);
        Vector3 beginPos = m_shotList[m_iSceneIndex].m_beginPos - pos;
        Vector3 endPos = m_shotList[m_iSceneIndex].m_endPos - pos;
        transform.position = Vector3.Slerp(beginPos, endPos, progress);
        transform.position += pos;
        transform.LookAt(pos);
        if (progress >= m_shotList[m_iSceneIndex].m_clipEnd)
        {
            CutToNextShot();
        }
    }
    /// <summary>
    /// 跟随镜头执行
    /// </summary>
    private void FollowShot()
    {
        // m_fadeTime serves as the period of a back-and-forth swing: with 2000, progress is 0.5 at
        // 1000 ms, 1 at 2000 ms and back to 0.5 at 3000 ms.
        float progress = Mathf.PingPong(m_bCameraTimer.GetTime_ms() / m_shotList[m_iSceneIndex].m_fadeTime, 1.0f);
        if (m_shotList[m_iSceneIndex].target != null)
        {
            // The begin and end positions are offsets in the followed unit's look frame. The
            // lerped offset is rotated by the unit's look direction and added to its position, and
            // the lerped Euler angles are applied on top of that facing.
            transform.position =
            Quaternion.LookRotation(m_shotList[m_iSceneIndex].target.GetLookDirection()) *
                Vector3.Lerp(m_shotList[m_iSceneIndex].m_beginPos, m_shotList[m_iSceneIndex].m_endPos, progress)
                    + m_shotList[m_iSceneIndex].target.GetPosition();
            transform.rotation =
                Quaternion.LookRotation(m_shotList[m_iSceneIndex].target.GetLookDirection())
                    * Quaternion.Euler(Vector3.Lerp(m_shotList[m_iSceneIndex].m_beginRotate, m_shotList[m_iSceneIndex].m_endRotate, progress));

        }
        else if (CUnitManager.Inst()._MyPlayer != null)
        {
            transform.position =
            Quaternion.LookRotation(CUnitManager.Inst()._MyPlayer.GetLookDirection()) *
                Vector3.Lerp(m_shotList[m_iSceneIndex].m_beginPos, m_shotList[m_iSceneIndex].m_endPos, progress)
                    + CUnitManager.Inst()._MyPlayer.GetPosition();
            transform.rotation =
                Quaternion.LookRotation(CUnitManager.Inst()._MyPlayer.GetLookDirection())
                    * Quaternion.Euler(Vector3.Lerp(m_shotList[m_iSceneIndex].m_beginRotate, m_shotList[m_iSceneIndex].m_endRotate, progress));

        }


        camera.fieldOfView = Mathf.Lerp(m_shotList[m_iSceneIndex].m_beginFieldOfView, m_shotList[m_iSceneIndex].m_endFieldOfView, progress);

        // Unlike the other states, the end test compares raw elapsed time with the clipped length:
        // castTime 5000 with clip 0..0.6 ends at 3000 ms.
        if (m_bCameraTimer.GetTime_ms() >= (m_shotList[m_iSceneIndex].m_clipEnd - m_shotList[m_iSceneIndex].m_clipBegin) * m_shotList[m_iSceneIndex].m_castTime)
        {
            CutToNextShot();
        }
    }

    #region 方便的镜头类

    /// <summary>
    /// 添加一个固定机位，镜头起始点为上一个镜头的结束信息；如果镜头池为空，则必须传入摄像机，以其当前位置和朝向作为机位。
    ///推 、拉、 俯视等镜头，建议直接使用此方法添加镜头。然后再使用AddMoveToShot等方法添加移动镜头。
    /// </summary>
    /// <param name="castTime">此镜头持续时间</param>
    /// <param name="camera">可以传入场景中的摄像机的Transform组件</param>
    public void AddOneFixedShot(float castTime, Transform camera = null)
    {
        //如果镜头池为空
        if (m_shotList.Count == 0)
        {
            // With an empty queue the camera Transform supplies the pose; without one, the call
            // only logs and adds nothing.
            if (camera == null)
            {
                Debug.Log("传参错误！请参考方法注释。");
            }
            else
            {
                m_shotList.Add(new ShootingInfo(castTime, camera.position, camera.position,
                    camera.localRotation.eulerAngles, camera.localRotation.eulerAngles, ShotState.EShotState_Fixed,
                    DEFAULT_FIELD_OF_VIEW, DEFAULT_FIELD_OF_VIEW, 0, 1, 0, null, true));
            }
        }
        else
        {
            // Otherwise the new shot holds the previous shot's end pose and end field of view for
            // castTime ms.
            ShootingInfo temp = m_shotList[m_shotList.Count - 1];

            m_shotList.Add(new ShootingInfo(castTime, temp.m_endPos, temp.m_endPos,
                temp.m_endRotate, temp.m_endRotate, ShotState.EShotState_Fixed,
                temp.m_endFieldOfView, temp.m_endFieldOfView, 0, 1, 0));
        }
    }

    /// <summary>
    /// 添加一个移动镜头，镜头起始点为上一个镜头或当前游戏角色摄像机的坐标。
    /// </summary>
    /// <param name="castTime"></param>
    /// <param name="endPos"></param>
    /// <param name="endRotation"></param>
    /// <param name="camera"></param>
    public void AddMoveToShot(float castTime, Vector3 endPos, Vector3 endRotation, Transform camera = null)
    {
        if (m_shotList.Count == 0)
        {
            if (camera == null)
            {
                Debug.Log("传参错误！请参考方法注释。");
            }
            else
            {
                m_shotList.Add(new ShootingInfo(castTime,
                    camera.position, endPos,
                    camera.localRotation.eulerAngles, endRotation,
                    ShotState.EShotState_Move,
                    DEFAULT_FIELD_OF_VIEW, DEFAULT_FIELD_OF_VIEW));
            }
        }
        else
        {
            // The move starts from the previous shot's end pose, but both fields of view reset to
            // the default instead of being inherited.
            ShootingInfo temp = m_shotList[m_shotList.Count - 1];
            m_shotList.Add(new ShootingInfo(castTime,
                temp.m_endPos, endPos,
                temp.m_endRotate, endRotation,
                ShotState.EShotState_Move,
                DEFAULT_FIELD_OF_VIEW, DEFAULT_FIELD_OF_VIEW));
        }
    }


    /// <summary>
    /// 添加的移动镜头沿摄像机朝向前进，偏移值为参数offsetDis.
    /// 如果除了摄像机对象，其他参数为默认值，则新增镜头使用上一个镜头的终点信息为起始点和朝向。
    ///</summary>
    /// <param name="castTime">此镜头的持续时间</param>
    /// <param name="startPos">传入本镜头开始坐标</param>
    /// <param name="startRotate">传入本镜头开始朝向</param>
    /// <param name="camera">可以传入本场中的摄像机的Transform组件</param>
    public void AddTrackingShot(float castTime, float offsetDis, Vector3 startPos = default(Vector3), Vector3 startRotate = default(Vector3),
        Transform camera = null)
    {
        if (m_shotList.Count == 0)
        {
            if (camera == null)
                Debug.Log("传参错误！请参考方法注释。");
            else
                m_shotList.Add(new ShootingInfo(castTime,
                    camera.position,
                    camera.position + camera.forward * offsetDis,
                    camera.localRotation.eulerAngles, camera.localRotation.eulerAngles,
                    ShotState.EShotState_Move,
                    DEFAULT_FIELD_OF_VIEW, DEFAULT_FIELD_OF_VIEW));
        }
        else
        {
            ShootingInfo temp = m_shotList[m_shotList.Count - 1];

            // Zero vectors mean "not given", so an explicit start at the origin or a zero rotation
            // is also replaced by the previous shot's end values.
            if (startPos == Vector3.zero)
            {
                startPos = temp.m_endPos;
            }

            if (startRotate == Vector3.zero)
            {
                startRotate = temp.m_endRotate;
            }

            // The end point lies offsetDis along the start rotation's forward axis: startRotate
            // (0, 90, 0) with offsetDis 5 moves the camera by (5, 0, 0).
            m_shotList.Add(new ShootingInfo(castTime,
                 startPos,
                 startPos + (Quaternion.Euler(startRotate) * Vector3.forward * offsetDis),
                 startRotate, startRotate,
                 ShotState.EShotState_Move,
                DEFAULT_FIELD_OF_VIEW, DEFAULT_FIELD_OF_VIEW));
        }
    }

    #endregion


    #endregion
}

/// <summary>
/// 电影字幕
/// </summary>
public class MovieSubtitle
{
    /// <summary>
    /// Duration and delay are in milliseconds, and the delay counts from the end of the previous
    /// subtitle or from StartSubtitle.
    /// </summary>
    private struct SSubtile
    {
        public string m_subtitle;
        public long m_duration;
        public long m_delayTime;
        /// <summary>
        /// 构造字幕
        /// </summary>
        /// <param name="s">字幕内容</param>
        /// <param name="time">整体显示时间</param>
        public SSubtile(string s, long time, long delayTime = 0)
        {
            m_subtitle = s;
            m_duration = time;
            m_delayTime = delayTime;
        }
    }

    /// <summary>
    /// -1 means idle, and Render then draws nothing.
    /// </summary>
    private int m_curIndex = -1;
    private List<SSubtile> m_subtitles = new List<SSubtile>();
    private CTimer m_timer = new CTimer();
    private GUIStyle m_sytle = new GUIStyle();
    private static MovieSubtitle _self = null;

    /// <summary>
    /// Created on first use and then shared.
    /// </summary>
    public static MovieSubtitle Inst()
    {
        if (_self == null)
        {
            _self = new MovieSubtitle();
        }
        return _self;
    }

    /// <summary>
    /// 添加一段字幕
    /// </summary>
    /// <param name="s"></param>
    /// <param name="time">字幕显示时间</param>
    public void AddSubtitle(string s, long time, long delayTime = 0)
    {
        // A negative delay is rejected, and the log prints its magnitude.
        if (delayTime < 0)
        {
            Debug.Log("添加字幕时间不正确，请检查！应该在" + delayTime * -1 + "毫秒之后添加字幕。");
            return;
        }
        SSubtile temp = new SSubtile(s, time, delayTime);
        m_subtitles.Add(temp);
    }

    /// <summary>
    /// 开始字幕
    /// </summary>
    public void StartSubtitle()
    {
        // With nothing queued it returns early, leaving the index at -1.
        if (m_subtitles.Count <= 0)
        {
            return;
        }
        m_curIndex = 0;
        m_timer.StartTimer();

        //字幕样式
        m_sytle.normal.textColor = Color.white;
        m_sytle.alignment = TextAnchor.MiddleCenter;
        m_sytle.fontSize = 35;
    }

    /// <summary>
    /// 渲染字幕
    /// </summary>
    public void Render()
    {
        if (m_curIndex < 0 || m_curIndex >= m_subtitles.Count)
        {
            return;
        }

        // The timer restarts for each subtitle: with delay 500 and duration 1000, the text shows
        // from 500 to 1500 ms, and the first frame at or past 1500 moves on to the next one.
        long timeNow = m_timer.GetTime_ms();
        if (timeNow >= m_subtitles[m_curIndex].m_delayTime && timeNow < m_subtitles[m_curIndex].m_duration + m_subtitles[m_curIndex].m_delayTime)
        {
            GUI.Label(CStroyBlack.Inst().GetBottomRect(), m_subtitles[m_curIndex].m_subtitle, m_sytle);
        }
        else if (timeNow >= m_subtitles[m_curIndex].m_duration + m_subtitles[m_curIndex].m_delayTime)
        {
            CutToNextSubtitle();
        }
    }

    public void CutToNextSubtitle()
    {
        // Restarting the timer makes the next subtitle's delay count from this moment; past the
        // last subtitle, StopSubtitle clears the list.
        ++m_curIndex;
        if (m_curIndex >= m_subtitles.Count)
        {
            StopSubtitle();
        }
        else
        {
            m_timer.StartTimer();
        }
    }

    /// <summary>
    /// 停止字幕
    /// </summary>
    public void StopSubtitle()
    {
        // Because the list is cleared, subtitles must be queued again before the next movie.
        m_subtitles.Clear();
        m_timer.StopTimer();
        m_curIndex = -1;
    }
}
