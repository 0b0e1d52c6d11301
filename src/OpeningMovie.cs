/*
 * Plays scripted camera sequences for dungeon and home maps through one shared MovieCamera object,
 * and turns player input off while a sequence is set up to run. StartOpeningMovie picks a per-map
 * builder by the current map ID. That builder appends shots to the shared object, and playback is
 * then started with AfterMovie as the callback. Each frame LateUpdate advances the object and
 * OnGUI draws it. AfterMovie gives control back and chains a short fade-in movie, whose callback
 * AfterFadeIn shows map tips and resets the sequence index. SetFixedCamera instead holds the
 * camera at one of two preset poses, with AfterFixedCamera as its callback.
 */
using UnityEngine;

/// <summary>
/// Needs a CUserControl component on the same GameObject, because SetFixedCamera, StartOpeningMovie
/// and all end callbacks toggle it through GetComponent. This component's transform is handed to
/// every StartMovie call and to one AddOneFixedShot call.
/// </summary>
public class OpeningMovie : MonoBehaviour
{
    /// <summary>
    /// Carries the requested sequence across the whole chain of callbacks. StartOpeningMovie stores
    /// its argument here, AfterMovie reads 1 or 2 to start a home mode, and AfterFadeIn reads 0
    /// before setting it back to 0. The 0xff written by SetFixedCamera matches none of the values
    /// 0, 1 and 2 tested elsewhere.
    /// </summary>
    byte m_bMovieIndex = 0; // 播放了的cg序列
    /// <summary>
    /// The single queue that every builder appends to and that every StartMovie, StopMovie and
    /// query call acts on. Builders only append and never stop or clear it. Within this file,
    /// SetFixedCamera is the only method that calls StopMovie before adding a shot.
    /// </summary>
    MovieCamera shots = new MovieCamera();

    //摄像机固定位置
    Vector3 m_fixedCamPos = Vector3.zero;
    /// <summary>
    /// Both fields are written only by GetFixedCameraPos. Each is then passed as both the start and
    /// the end value of the one fixed shot, so that shot has identical endpoints for position and
    /// for direction.
    /// </summary>
    Vector3 m_fixedCamDir = Vector3.zero;
    // Use this for initialization
    void Start()
    {

    }
    // Late update is called every frame, if the Behaviour is enabled.  
    void LateUpdate()
    {
        // The queued shot is advanced first, and then the UI manager updates its camera in the
        // same frame, so the UI camera step always sees this frame's camera move. Because this
        // runs in LateUpdate, it comes after every Update of the frame.
        shots.CameraMove();
        CUIManager.Inst().LateUpdate_camera();
    }

    /// <summary>
    /// OnGUI can be called several times per frame, once per GUI event. So Render may run more than
    /// once, while CameraMove advances only once per frame in LateUpdate.
    /// </summary>
    void OnGUI()
    {
        shots.Render();
    }

    /// <summary>
    /// Passes through the queue's own playing flag; EscToQuitMovie checks the same flag before
    /// stopping.
    /// </summary>
    public bool BeInMovie()
    {
        return shots.GetBeInMovie();
    }
    //固定摄像机播放
    public void SetFixedCamera(GameDefine.ECAMERA_FIX_POS pos)
    {
        m_bMovieIndex = 0xff; // 设置成当前没有动画播放
        // Stops whatever is playing before the hold is queued. StartOpeningMovie and AfterMovie
        // add and start shots without calling this first.
        shots.StopMovie();

        // Loads the two fields for the requested pose. Any value other than the two handled cases
        // leaves them as they were: Vector3.zero before the first handled call, or the last pose
        // chosen.
        GetFixedCameraPos(pos);
        {
            // Queues one Fixed shot whose length is float.MaxValue, with equal start and end
            // values and 60 for both values after the state. It is the only Add call in this file
            // that passes the full list, ending in 0, 1, 0, null and false.
            shots.Add(float.MaxValue, m_fixedCamPos, m_fixedCamPos, m_fixedCamDir, m_fixedCamDir, ShotState.EShotState_Fixed, 60f, 60f, 0f, 1f, 0f, null, false);
        }
        // Input is turned off at two levels: the CUserControl component here, and the player's own
        // control flag below. The flag is guarded because _MyPlayer can be null. AfterFixedCamera
        // turns both back on in the reverse order.
        GetComponent<CUserControl>().enabled = false;
        if (CUnitManager.Inst()._MyPlayer != null)
        {
            CUnitManager.Inst()._MyPlayer.SetCanControl(false);
        }
        // Starts playback on this GameObject's transform with AfterFixedCamera as the callback.
        // The final 60 is the same value StartOpeningMovie and AfterMovie pass.
        shots.StartMovie(transform, AfterFixedCamera, 60f);
    }

    /// <summary>
    /// Callback for the fixed hold. It restores player control, then the CUserControl component,
    /// then runs the same UI and unit-distance steps as AfterMovie. Unlike AfterMovie, it does not
    /// chain a fade-in movie, and it resets the index itself.
    /// </summary>
    void AfterFixedCamera()
    {
        if (CUnitManager.Inst()._MyPlayer != null)
        {
            CUnitManager.Inst()._MyPlayer.SetCanControl(true);
        }
        GetComponent<CUserControl>().enabled = true;
        CUIManager.Inst().AfterIniMasterShow();
        // Sets the model check distance to 50 and then reports the player as moved, so the
        // distance check runs once against the player's current position right after control
        // returns.
        CUnitManager.Inst().SetCheckDistance_model(50.0f);
        CUnitManager.Inst().WhenUnitMoved(CUnitManager.Inst()._MyPlayer);

        m_bMovieIndex = 0; // 电影播放完成
        Debug.Log("淡入结束！");
    }

    //初始化摄像机固定的
    void GetFixedCameraPos(GameDefine.ECAMERA_FIX_POS pos)
    {
        // Only CAM_POS_FRIENDSHIP and CAM_POS_TOWER are handled, and there is no default. Both
        // fields are therefore written together or not at all.
        switch (pos)
        {
            case GameDefine.ECAMERA_FIX_POS.CAM_POS_FRIENDSHIP:
                m_fixedCamPos = new Vector3(62.17953f, 11.6751f, 62.30761f);
                m_fixedCamDir = new Vector3(355.8059f, 176.8721f, 0);
                break;
            case GameDefine.ECAMERA_FIX_POS.CAM_POS_TOWER:
                m_fixedCamPos = new Vector3(120.4847f, 17.18928f, 52.93809f);
                m_fixedCamDir = new Vector3(18.49489f, 32.83051f, 0);
                break;
        }
    }
    /// <summary>
    /// 开场动画的开始
    /// </summary>
    /// <param name="movieIndex">动画序列号</param>
    public bool StartOpeningMovie(byte movieIndex = 0)
    {
        // Rejects the call unless the current map passes IsInMap_fb and is not a guild-challenge
        // map. On this path nothing is queued, input stays as it was and m_bMovieIndex is not
        // touched.
        if (!GameMap.IsInMap_fb() || GameMap.IsInMap_GuildChallenge() )
        {
            Debug.Log("开场动画场景错误！");
            return false;
        }
        // 副本没开启且不是第一次进副本，播放cg，且设置第一次进本cg播放
        if ((!GameGlobal.config.IsFirstInFuben(GameGlobal.g_userData.m_iMapID)) && movieIndex == 0)
        {
            // Whirl-sight tips appear only for map IDs 103 and 104, only outside home maps, only
            // inside a dungeon map and only while the normal-difficulty area dungeon is not
            // active. AfterFadeIn repeats the same test for index 0, so these maps reach the tips
            // either on this skipped path or after a played opening.
            if(!GameMap.IsInMap_home() && GameMap.IsInMap_fb() && !GameApi.OneAreaFubenIsActive(GameDefine.COPY_DIFFICULTY_TYPE.NORMAL))
            {
                if(GameGlobal.g_userData.m_iMapID == 103 || GameGlobal.g_userData.m_iMapID == 104)
                {
                    CSimpleTask.Inst().ShowWhirlSightTips();
                }
            }
            // Returning here skips queuing and input locking entirely. Only movieIndex 0 can take
            // this path, so a nonzero index plays its sequence whatever IsFirstInFuben reports.
            return false;
        }

        // Stored before the map switch. The default branch that returns false therefore still
        // leaves the new index in the field.
        m_bMovieIndex = movieIndex;
        // Map IDs are grouped so that IDs with the same last two digits share one builder; for
        // example, 103, 203 and 303 all call InitScene13Opening. The exceptions are 414, which
        // joins the 114 group, 127 and 133, which stand alone, and 230, 231 and 232, whose groups
        // extend to 430, 431 and 432.
        switch (GameGlobal.g_userData.m_iMapID)
        {
            case 103:
            case 203:
            case 303:
                InitScene13Opening();//东部峡谷
                Debug.Log("副本103开场动画！东部峡谷");
                break;
            case 104:
            case 204:
            case 304:
                InitScene14Opening();
                Debug.Log("副本104开场动画！废砖矿井");
                break;
            case 105:
            case 205:
            case 305:
                InitScene15Opening();
                Debug.Log("副本105开场动画！恶棍巢穴");
                break;
            case 106:
            case 206:
            case 306:
                InitScene16Opening();
                Debug.Log("副本106开场动画！时光站台");
                break;
            case 107:
            case 207:
            case 307:
                InitScene17Opening();
                Debug.Log("副本107开场动画！城镇郊区");
                break;
            case 108:
            case 208:
            case 308:
                InitScene18Opening();
                Debug.Log("副本108开场动画！油污通道");
                break;
            case 109:
            case 209:
            case 309:
                InitScene19Opening();
                Debug.Log("副本109开场动画！回收站");
                break;

            case 110:
            case 210:
            case 310:
                InitScene20Opening();
                Debug.Log("副本110开场动画！枪手小镇");
                break;
            case 111:
            case 211:
            case 311:
                InitScene21Opening();
                Debug.Log("副本111开场动画！地铁");
                break;
            case 112:
            case 212:
            case 312:
                InitScene22Opening();
                Debug.Log("副本112开场动画！五米战线");
                break;
            case 113:
            case 213:
            case 313:
                InitScene23Opening();
                Debug.Log("副本113开场动画！傀儡密室");
                break;
            case 114:
            case 214:
            case 314:
            case 414:
                InitScene24_0Opening();
                Debug.Log("副本114开场动画！二号小路");
                break;
            case 115:
            case 215:
            case 315:
                InitScene24_1Opening();
                Debug.Log("副本115开场动画！熔炉地带");
                break;
            case 116:
            case 216:
            case 316:
                InitScene25_0Opening();
                Debug.Log("副本116开场动画！贝壳浅滩");
                break;
            case 117:
            case 217:
            case 317:
                InitScene26Opening();

                Debug.Log("副本117开场动画！沼泽实验室");
                break;
            case 118:
            case 218:
            case 318:
                InitScene27Opening();
                Debug.Log("副本118开场动画！实验室底层");
                break;
            case 119:
            case 219:
            case 319:
                InitScene28_0Opening();
                Debug.Log("副本119开场动画！狮子城");
                break;
            case 120:
            case 220:
            case 320:
                InitScene29_0Opening();
                Debug.Log("副本120开场动画！赌徒的乐园");
                break;
            case 121:
            case 221:
            case 321:
                InitScene29_1Opening();
                Debug.Log("副本121开场动画！马戏团入口");
                break;
            case 122:
            case 222:
            case 322:
                InitScene29_2Opening();
                Debug.Log("副本122开场动画！欢乐马戏团");
                break;
            case 123:
            case 223:
            case 323:
                InitScene30_0Opening();
                Debug.Log("副本123开场动画！沙尘暴赛道");
                break;
            case 124:
            case 224:
            case 324:
                InitScene30_1Opening();
                Debug.Log("副本124开场动画！赛道遗址");
                break;
            case 125:
            case 225:
            case 325:
                InitScene31Opening();
                Debug.Log("副本125开场动画！两栖工厂");
                break;
            case 126:
            case 226:
            case 326:
                InitScene32Opening();
                Debug.Log("副本126开场动画！研究所");
                break;
            
			// 127 is the only ID routed to InitScene33Opening.
			case 127:
				InitScene33Opening();
				Debug.Log("副本127开场动画！星之源");
				break;

            case 230:
			case 330:
			case 430:
                InitScene25_1Opening();
                Debug.Log("副本230开场动画！枯草平原");
                break;
            case 231:
			case 331:
			case 431:
                InitScene28_1Opening();
                Debug.Log("副本231开场动画！圆木村");
                break;
            case 232:
			case 332:
			case 432:
                InitScene30_2Opening();
                Debug.Log("副本232开场动画！页岩广场");
                break;


			case 133:
				InitScene34Opening();
				Debug.Log("副本133开场动画！炉火要塞");
				break;

            // 家园1
            case 9001:
                // For home map 9001 the index chooses the builder. 0 plays the tutorial opening,
                // and any other value, not only 1 or 2, plays the defensive introduction. For
                // example, index 2 queues InitScene9001Defensive, and AfterMovie then calls
                // StartHomeTrain if the current map is a home map.
                if(0 == m_bMovieIndex)
                {
                    // 家园1教程
                    InitScene9001Opening();
                    Debug.Log("家园1开场动画！");
                }
                else
                {
                    // 家园1防守点介绍教程
                    InitScene9001Defensive();
                    Debug.Log("家园1防守介绍动画！");
                }
                break;


            // Unlisted IDs log and return false before any input is locked or any shot is queued,
            // so a false result means no playback was started by this call.
            default:
				Debug.Log(GameGlobal.g_userData.m_iMapID + "号副本没有设置开场动画！");
                return false;
        }
        // These steps mirror the lock in SetFixedCamera, with one addition: the UI manager's
        // movie-time flag is set. In this file only AfterMovie sets that flag back to false.
        CUIManager.Inst().SetMovieTime(true);
		GetComponent<CUserControl>().enabled = false;
		if (CUnitManager.Inst()._MyPlayer != null)
		{
			CUnitManager.Inst()._MyPlayer.SetCanControl(false);
		}
		// AfterMovie is passed as the callback, and it starts the second movie of the chain. True
		// is returned as soon as playback is started, not when it finishes.
		shots.StartMovie(transform, AfterMovie, 60f);

        return true;
    }
    #region 每个场景的开场动画
    /// <summary>
    /// Each builder only appends shots; starting playback is left to StartOpeningMovie. Add takes,
    /// in order: a first value this file treats as a length (InitScene21Opening computes it as
    /// distance over a rate), the start and end position, the start and end direction, a ShotState,
    /// two values that are 60 in most shots, and optional trailing values. This builder queues five
    /// Move shots, the last taking its second value from 60 down to 40, and ends on a 1000-long
    /// FadeOut.
    /// </summary>
    void InitScene13Opening()
    {
        shots.Add(1500f, new Vector3(20.78575f, 10.76312f, 22.77607f), new Vector3(19.60104f, 12.87083f, 22.57811f), new Vector3(-6.085003f, 170.2363f, 0), new Vector3(4.400102f, 163.8765f, 0.00001525879f), ShotState.EShotState_Move, 60f, 60f);

        shots.Add(1500f, new Vector3(19.27606f, 18.34505f, 36.54502f), new Vector3(14.92585f, 18.34505f, 35.30439f), new Vector3(15.57285f, 164.3921f, 0), new Vector3(15.57285f, 164.3921f, 0), ShotState.EShotState_Move, 60f, 60f);

        // Start and end position are equal here, and only the direction changes, with its second
        // component going from 128.124 to 71.40127.
        shots.Add(2000f, new Vector3(5.251663f, 19.12259f, 32.24484f), new Vector3(5.251663f, 19.12259f, 32.24484f), new Vector3(20.5576f, 128.124f, 0.00007629395f), new Vector3(31.55843f, 71.40127f, 0.00009155273f), ShotState.EShotState_Move, 60f, 60f);

        shots.Add(1500f, new Vector3(16.56062f, 17.26302f, 25.90528f), new Vector3(16.46684f, 12.73752f, 25.20475f), new Vector3(12.869308f, 7.631065f, 0.00009819167f), new Vector3(8.869308f, 7.631065f, 0.00009819167f), ShotState.EShotState_Move, 60f, 60f);

        shots.Add(1500f, new Vector3(10.16712f, 11.40984f, 29.47106f), new Vector3(10.16712f, 11.40984f, 29.47106f), new Vector3(5.2749376f, 28.08564f, 0.00009347114f), new Vector3(0.2749376f, 30.08564f, 0.00009347114f), ShotState.EShotState_Move, 60f, 40f);

        // Shots whose state needs no pose, such as FadeOut, Black and FadeIn, pass Vector3.zero
        // for all four vectors.
        shots.Add(1000f, Vector3.zero, Vector3.zero, Vector3.zero, Vector3.zero, ShotState.EShotState_FadeOut, 60f, 60f);
    }
    /// <summary>
    /// Queues the same 200-long Fixed shot three times. Each copy is wrapped as a 500 FadeIn, the
    /// shot, a 1000 FadeOut and a 100 Black, and the copies differ only in the paired value: 18,
    /// 38, then 58, a step of 20. Four Move shots and AddOneFixedShot(200) follow.
    /// </summary>
    void InitScene14Opening()
    {
        shots.Add(500f, Vector3.zero, Vector3.zero, Vector3.zero, Vector3.zero, ShotState.EShotState_FadeIn, 60f, 60f);
        shots.Add(200f, new Vector3(9.397381f, 12.92478f, 35.26772f), new Vector3(9.397381f, 12.92478f, 35.26772f), new Vector3(1.306183f, 4.811737f, 0f), new Vector3(1.306183f, 4.811737f, 0f), ShotState.EShotState_Fixed, 18f, 18f);
        shots.Add(1000f, Vector3.zero, Vector3.zero, Vector3.zero, Vector3.zero, ShotState.EShotState_FadeOut, 60f, 60f);
        shots.Add(100f, Vector3.zero, Vector3.zero, Vector3.zero, Vector3.zero, ShotState.EShotState_Black, 60f, 60f);
        shots.Add(500f, Vector3.zero, Vector3.zero, Vector3.zero, Vector3.zero, ShotState.EShotState_FadeIn, 60f, 60f);
        shots.Add(200f, new Vector3(9.397381f, 12.92478f, 35.26772f), new Vector3(9.397381f, 12.92478f, 35.26772f), new Vector3(1.306183f, 4.811737f, 0f), new Vector3(1.306183f, 4.811737f, 0f), ShotState.EShotState_Fixed, 38f, 38f);
        shots.Add(1000f, Vector3.zero, Vector3.zero, Vector3.zero, Vector3.zero, ShotState.EShotState_FadeOut, 60f, 60f);
        shots.Add(100f, Vector3.zero, Vector3.zero, Vector3.zero, Vector3.zero, ShotState.EShotState_Black, 60f, 60f);
        shots.Add(500f, Vector3.zero, Vector3.zero, Vector3.zero, Vector3.zero, ShotState.EShotState_FadeIn, 60f, 60f);
        shots.Add(200f, new Vector3(9.397381f, 12.92478f, 35.26772f), new Vector3(9.397381f, 12.92478f, 35.26772f), new Vector3(1.306183f, 4.811737f, 0f), new Vector3(1.306183f, 4.811737f, 0f), ShotState.EShotState_Fixed, 58f, 58f);
        shots.Add(1000f, Vector3.zero, Vector3.zero, Vector3.zero, Vector3.zero, ShotState.EShotState_FadeOut, 60f, 60f);
        shots.Add(100f, Vector3.zero, Vector3.zero, Vector3.zero, Vector3.zero, ShotState.EShotState_Black, 60f, 60f);
        // Direction keeps its first and third components, while the second goes from 172.1265 to
        // 192.1265, a difference of 20. Position moves about 5.03 along x, from 7.616512 to
        // 12.65092.
        shots.Add(1500f, new Vector3(7.616512f, 12.37085f, 64.673f), new Vector3(12.65092f, 12.37085f, 65.36919f), new Vector3(2.990934f, 172.1265f, 0f), new Vector3(2.990934f, 192.1265f, 0f), ShotState.EShotState_Move, 60f, 60f);
        shots.Add(1700f, new Vector3(7.263992f, 11.64395f, 44.05665f), new Vector3(7.263992f, 11.64395f, 44.05665f), new Vector3(6.463f, 96.15196f, 0f), new Vector3(-7.803663f, 146.6868f, 0f), ShotState.EShotState_Move, 60f, 60f);
        shots.Add(1500f, new Vector3(12.37701f, 11.45179f, 38.9886f), new Vector3(20.73064f, 11.45984f, 37.28477f), new Vector3(353.2277f, 181.7519f, 0f), new Vector3(350.6494f, 208.3944f, 0f), ShotState.EShotState_Move, 60f, 60f);
        shots.Add(1500f, new Vector3(14.89092f, 17.57169f, 36.67632f), new Vector3(9.955116f, 12.43641f, 24.37927f), new Vector3(23.99551f, 166.4538f, 0f), new Vector3(6.634974f, 151.3277f, 0f), ShotState.EShotState_Move, 60f, 60f);
        // AddOneFixedShot is given only a length. Several builders end with it, either before a
        // fade or in place of one.
        shots.AddOneFixedShot(200f);
    }
    /// <summary>
    /// Starts with an 800 FadeIn and ends with an 800 FadeOut. The 400-long Fixed shot and the
    /// 1200-long Move after it have identical endpoints, so that pose is queued first as a hold and
    /// then as a move.
    /// </summary>
    void InitScene15Opening()
    {
        shots.Add(800f, Vector3.zero, Vector3.zero, Vector3.zero, Vector3.zero, ShotState.EShotState_FadeIn, 60f, 60f);
        // Direction (90, 180, 0) is used at both ends, and the position changes only in z, from 16
        // to 16.5.
        shots.Add(1500f, new Vector3(17.68f, 16f, 16f), new Vector3(17.68f, 16f, 16.5f), new Vector3(90f, 180f, 0f), new Vector3(90f, 180f, 0f), ShotState.EShotState_Move, 60f, 60f);
        shots.Add(400f, new Vector3(18.69986f, 13.10556f, 17f), new Vector3(18.69885f, 12.34365f, 16.94728f), new Vector3(0.2792762f, 220.5312f, 0f), new Vector3(3.988865f, 217.0935f, 0f), ShotState.EShotState_Fixed, 60f, 60f);
        shots.Add(1200f, new Vector3(18.69986f, 13.10556f, 17f), new Vector3(18.69885f, 12.34365f, 16.94728f), new Vector3(0.2792762f, 220.5312f, 0f), new Vector3(3.988865f, 217.0935f, 0f), ShotState.EShotState_Move, 60f, 60f);
        shots.AddOneFixedShot(200f);
        shots.Add(1500f, new Vector3(17.17543f, 10.13042f, 18.21744f), new Vector3(17.08438f, 11.2592f, 18.11435f), new Vector3(4.676472f, 221.7344f, 0f), new Vector3(-14.23100f, 224.3129f, 0f), ShotState.EShotState_Move, 60f, 60f);
        shots.AddOneFixedShot(200f);
        shots.Add(200f, new Vector3(18.25176f, 14.86891f, 19.59874f), new Vector3(18.32408f, 11.82761f, 20.32024f), new Vector3(44.27810f, 187.3572f, 0f), new Vector3(-1.24080f, 188.5605f, 0f), ShotState.EShotState_Move, 60f, 60f);
        shots.Add(1000f, new Vector3(18.32408f, 11.82761f, 20.32024f), new Vector3(18.32408f, 11.20000f, 20.32024f), new Vector3(-1.24080f, 188.5605f, 0f), new Vector3(-9.2408f, 188.5605f, 0f), ShotState.EShotState_Move, 60f, 60f);
        // AddMoveToShot takes a length, a target position and a target direction, with no start
        // values. Its 3000 length is the longest in this builder.
        shots.AddMoveToShot(3000f, new Vector3(23.97738f, 11.12951f, 47.27091f), new Vector3(-3.57500f, 187.5293f, 0f));
        shots.Add(800f, Vector3.zero, Vector3.zero, Vector3.zero, Vector3.zero, ShotState.EShotState_FadeOut, 60f, 60f);
    }
    /// <summary>
    /// Opens with FadeInWithMoving whose eleventh argument, 2200, is below the shot's 3000 length.
    /// After two AddMoveToShot calls, a run of Fixed cuts shortens step by step: 300, 280, 260,
    /// 240, 220, 200, 180, 180, 160, 160, 140, 120, 100, 100. A 1000 Fixed hold and a 1000 Black
    /// shot end the sequence.
    /// </summary>
    void InitScene16Opening()
    {
        shots.Add(3000f, new Vector3(408.0686f, 21.25056f, 226.2446f), new Vector3(408.0892f, 21.25056f, 234.9562f), new Vector3(5.58429f, 90.13667f, 0f), new Vector3(5.58429f, 90.13667f, 0f), ShotState.EShotState_FadeInWithMoving, 60f, 60f, 0f, 1f, 2200);
        shots.Add(1500f, new Vector3(478.7906f, 15.14928f, 205.9911f), new Vector3(478.7906f, 18.14928f, 205.9911f), new Vector3(0.1029672f, 288.7705f, 0f), new Vector3(0.1029672f, 288.7705f, 0f), ShotState.EShotState_Move, 60f, 60f);
        shots.Add(1500f, new Vector3(468.3537f, 13.51107f, 251.2611f), new Vector3(464.1907f, 13.51107f, 259.1183f), new Vector3(354.9464f, 242.0851f, 0f), new Vector3(354.9464f, 242.0851f, 0f), ShotState.EShotState_Move, 60f, 60f);
        shots.Add(1500f, new Vector3(475.6719f, 16.32601f, 246.737f), new Vector3(17.08438f, 11.2592f, 18.11435f), new Vector3(3.884494f, 308.5377f, 0f), new Vector3(14.231f, 224.3129f, 0f), ShotState.EShotState_Fixed, 60f, 40f);
        // The trailing 0 and 0.7 are the same kind of range pair that other builders use to split
        // one path across several shots.
        shots.Add(1500f, new Vector3(457.7016f, 13.61455f, 262.2874f), new Vector3(456.7116f, 13.67115f, 262.8712f), new Vector3(-2.8191f, 300.5268f, 0f), new Vector3(-2.8191f, 300.1864f, 0f), ShotState.EShotState_Move, 60f, 60f, 0f, 0.7f);

        // Both AddMoveToShot calls pass null as a fourth argument. The second target is 0.2 lower
        // in x and 1 higher in z than the first, reached over 1200 with the same direction.
        shots.AddMoveToShot(300f, new Vector3(451.7071f, 14.71005f, 268.7784f), new Vector3(6.634702f, 142.8383f, 0f), null);
        shots.AddMoveToShot(1200f, new Vector3(451.5071f, 14.71005f, 269.7784f), new Vector3(6.634702f, 142.8383f, 0f), null);
        shots.Add(300f, new Vector3(487.9559f, 11.57619f, 244.0993f), new Vector3(18.32408f, 11.2f, 20.32024f), new Vector3(6.978477f, 186.8414f, 0f), new Vector3(-9.2408f, 188.5605f, 0f), ShotState.EShotState_Fixed, 60f, 60f);
        shots.Add(280f, new Vector3(493.1385f, 11.01386f, 241.946f), new Vector3(23.97738f, 11.12951f, 47.27091f), new Vector3(359.0717f, 187.8728f, 0f), new Vector3(356.4257f, 187.5293f, 0f), ShotState.EShotState_Fixed, 60f, 60f);
        shots.Add(260f, new Vector3(484.4273f, 11.31925f, 225.9894f), new Vector3(23.97738f, 11.12951f, 47.27091f), new Vector3(359.2449f, 185.4658f, 0f), new Vector3(356.4257f, 187.5293f, 0f), ShotState.EShotState_Fixed, 60f, 60f);
        shots.Add(240f, new Vector3(489.4294f, 10.56832f, 184.8628f), new Vector3(23.97738f, 11.12951f, 47.27091f), new Vector3(355.9778f, 74.94253f, 0f), new Vector3(356.4257f, 187.5293f, 0f), ShotState.EShotState_Fixed, 60f, 60f);
        shots.Add(220f, new Vector3(484.1129f, 11.6904f, 176.5723f), new Vector3(484.1129f, 11.69036f, 176.5725f), new Vector3(13.33819f, 310.9442f, 0f), new Vector3(0.2748941f, 348.9312f, 0f), ShotState.EShotState_Fixed, 60f, 60f);
        shots.Add(200f, new Vector3(496.4958f, 15.86632f, 179.9007f), new Vector3(502.2023f, 11.75547f, 175.8627f), new Vector3(16.43234f, 75.04623f, 0f), new Vector3(8.869308f, 163.2245f, 0f), ShotState.EShotState_Fixed, 60f, 60f);
        shots.Add(180f, new Vector3(500.915f, 12.04832f, 174.7559f), new Vector3(502.2023f, 11.75547f, 175.8627f), new Vector3(22.27878f, 254.9122f, 0f), new Vector3(8.869308f, 163.2245f, 0f), ShotState.EShotState_Fixed, 60f, 60f);
        shots.Add(180f, new Vector3(495.6796f, 11.13648f, 183.2844f), new Vector3(502.2023f, 11.75547f, 175.8627f), new Vector3(10.59036f, 4.576406f, 0f), new Vector3(8.869308f, 163.2245f, 0f), ShotState.EShotState_Fixed, 60f, 60f);
        shots.Add(160f, new Vector3(483.5918f, 11.02568f, 183.6711f), new Vector3(502.2023f, 11.75547f, 175.8627f), new Vector3(26.74777f, 219.4355f, 0f), new Vector3(8.869308f, 163.2245f, 0f), ShotState.EShotState_Fixed, 60f, 60f);
        shots.Add(160f, new Vector3(501.065f, 14.46122f, 180.0912f), new Vector3(502.2023f, 11.75547f, 175.8627f), new Vector3(17.46588f, 44.62617f, 0f), new Vector3(8.869308f, 163.2245f, 0f), ShotState.EShotState_Fixed, 60f, 60f);
        shots.Add(140f, new Vector3(506.3635f, 15.32423f, 178.5782f), new Vector3(502.2023f, 11.75547f, 175.8627f), new Vector3(7.84013f, 90.10842f, 0f), new Vector3(8.869308f, 163.2245f, 0f), ShotState.EShotState_Fixed, 60f, 60f);
        shots.Add(120f, new Vector3(499.1801f, 14.62504f, 171.6262f), new Vector3(502.2023f, 11.75547f, 175.8627f), new Vector3(9.902768f, 209.3983f, 0f), new Vector3(8.869308f, 163.2245f, 0f), ShotState.EShotState_Fixed, 60f, 60f);
        shots.Add(100f, new Vector3(482.9551f, 14.23285f, 177.329f), new Vector3(502.2023f, 11.75547f, 175.8627f), new Vector3(11.44986f, 285.6123f, 0f), new Vector3(8.869308f, 163.2245f, 0f), ShotState.EShotState_Fixed, 60f, 60f);
        shots.Add(100f, new Vector3(490.9276f, 15.44372f, 186.1872f), new Vector3(21.41927f, 11.75547f, 175.8627f), new Vector3(21.41927f, 40.32893f, 0f), new Vector3(8.869308f, 163.2245f, 0f), ShotState.EShotState_Fixed, 60f, 60f);
        shots.Add(1000f, new Vector3(502.2023f, 11.75547f, 175.8627f), new Vector3(502.2023f, 11.75547f, 175.8627f), new Vector3(8.869308f, 163.2245f, 0f), new Vector3(8.869308f, 163.2245f, 0f), ShotState.EShotState_Fixed, 60f, 60f);
        shots.Add(1000f, Vector3.zero, Vector3.zero, Vector3.zero, Vector3.zero, ShotState.EShotState_Black, 60f, 60f);
    }
    /// <summary>
    /// One 5000-long Move path is queued four times, with trailing ranges 0 to 0.2, 0.2 to 0.4, 0.4
    /// to 0.6 and 0.6 to 0.8. Each range starts where the previous one stopped, and each piece is
    /// followed by four 200-long cuts. The sequence ends with AddOneFixedShot(1000) and an 800
    /// FadeOut.
    /// </summary>
    void InitScene17Opening()
    {
        shots.Add(300f, Vector3.zero, Vector3.zero, Vector3.zero, Vector3.zero, ShotState.EShotState_FadeIn, 60f, 60f);
        shots.Add(5000f, new Vector3(343.8889f, 11.44805f, 350.4803f), new Vector3(342.0355f, 21.51843f, 350.1992f), new Vector3(3.541353f, 253.2216f, 0f), new Vector3(15.74536f, 260.2692f, 0f), ShotState.EShotState_Move, 60f, 60f, 0f, 0.2f);
        shots.Add(200f, new Vector3(319.1594f, 10.83551f, 349.0504f), new Vector3(478.7906f, 18.14928f, 205.9911f), new Vector3(353.9156f, 265.4258f, 0f), new Vector3(0.1029672f, 288.7705f, 0f), ShotState.EShotState_Fixed, 60f, 60f);
        shots.Add(200f, new Vector3(338.4383f, 14.01809f, 333.7886f), new Vector3(18.32408f, 11.2f, 20.32024f), new Vector3(14.8859f, 222.5579f, 0f), new Vector3(-9.2408f, 188.5605f, 0f), ShotState.EShotState_Fixed, 60f, 60f);
        shots.Add(200f, new Vector3(328.3028f, 11.28912f, 353.405f), new Vector3(456.7116f, 13.67115f, 262.8712f), new Vector3(351.1654f, 51.87382f, 0f), new Vector3(-2.8191f, 300.1864f, 0f), ShotState.EShotState_Fixed, 60f, 60f);
        shots.Add(200f, new Vector3(316.1624f, 10.68198f, 349.1736f), new Vector3(17.08438f, 11.2592f, 18.11435f), new Vector3(0.7910932f, 22.82483f, 0f), new Vector3(14.231f, 224.3129f, 0f), ShotState.EShotState_Fixed, 60f, 60f);
        shots.Add(5000f, new Vector3(343.8889f, 11.44805f, 350.4803f), new Vector3(342.0355f, 21.51843f, 350.1992f), new Vector3(3.541353f, 253.2216f, 0f), new Vector3(15.74536f, 260.2692f, 0f), ShotState.EShotState_Move, 60f, 60f, 0.2f, 0.4f);
        shots.Add(200f, new Vector3(318.4892f, 11.3398f, 323.7266f), new Vector3(18.32408f, 11.2f, 20.32024f), new Vector3(359.5878f, 112.7224f, 0f), new Vector3(-9.2408f, 188.5605f, 0f), ShotState.EShotState_Fixed, 60f, 60f);
        shots.Add(200f, new Vector3(309.6764f, 12.2824f, 342.4312f), new Vector3(308.5531f, 12.28093f, 347.3207f), new Vector3(9.385494f, 277.5618f, 0f), new Vector3(11.96381f, 236.6528f, 0f), ShotState.EShotState_Move, 60f, 60f);
        shots.Add(200f, new Vector3(319.5793f, 10.67681f, 347.7444f), new Vector3(464.1907f, 13.51107f, 259.1183f), new Vector3(2.338125f, 225.548f, 0f), new Vector3(354.9464f, 242.0851f, 0f), ShotState.EShotState_Fixed, 60f, 60f);
        shots.Add(200f, new Vector3(338.9042f, 13.52826f, 345.2759f), new Vector3(18.32408f, 11.2f, 20.32024f), new Vector3(347.8996f, 45.51396f, 0f), new Vector3(-9.2408f, 188.5605f, 0f), ShotState.EShotState_Fixed, 60f, 60f);
        shots.Add(5000f, new Vector3(343.8889f, 11.44805f, 350.4803f), new Vector3(342.0355f, 21.51843f, 350.1992f), new Vector3(3.541353f, 253.2216f, 0f), new Vector3(15.74536f, 260.2692f, 0f), ShotState.EShotState_Move, 60f, 60f, 0.4f, 0.6f);
        shots.Add(200f, new Vector3(311.1418f, 11.29191f, 319.4555f), new Vector3(18.32408f, 11.2f, 20.32024f), new Vector3(2.681544f, 170.4761f, 0f), new Vector3(-9.2408f, 188.5605f, 0f), ShotState.EShotState_Fixed, 60f, 60f);
        shots.Add(200f, new Vector3(298.672f, 10.89727f, 318.9401f), new Vector3(298.2885f, 10.73879f, 321.2754f), new Vector3(356.3221f, 181.1329f, 0f), new Vector3(356.494f, 178.5541f, 0f), ShotState.EShotState_Move, 60f, 60f);
        shots.Add(200f, new Vector3(352.3986f, 12.76395f, 343.3861f), new Vector3(18.32408f, 11.2f, 20.32024f), new Vector3(12.82324f, 135.9268f, 0f), new Vector3(-9.2408f, 188.5605f, 0f), ShotState.EShotState_Fixed, 60f, 60f);
        shots.Add(200f, new Vector3(295.188f, 11.80106f, 317.5758f), new Vector3(298.2885f, 10.73879f, 321.2754f), new Vector3(356.8377f, 247.1378f, 0f), new Vector3(356.494f, 178.5541f, 0f), ShotState.EShotState_Fixed, 60f, 60f);
        shots.Add(5000f, new Vector3(343.8889f, 11.44805f, 350.4803f), new Vector3(342.0355f, 21.51843f, 350.1992f), new Vector3(3.541353f, 253.2216f, 0f), new Vector3(15.74536f, 260.2692f, 0f), ShotState.EShotState_Move, 60f, 60f, 0.6f, 0.8f);
        shots.Add(200f, new Vector3(300.195f, 10.70945f, 353.3128f), new Vector3(298.2885f, 10.73879f, 321.2754f), new Vector3(4.228894f, 34.61725f, 0f), new Vector3(356.494f, 178.5541f, 0f), ShotState.EShotState_Fixed, 60f, 60f);
        shots.Add(200f, new Vector3(301.5657f, 21.09489f, 358.3276f), new Vector3(301.5657f, 12.64065f, 358.3276f), new Vector3(359.0725f, 304.3086f, 0f), new Vector3(359.0725f, 304.3086f, 0f), ShotState.EShotState_Move, 60f, 60f);
        shots.Add(200f, new Vector3(289.9868f, 12.63569f, 345.2079f), new Vector3(289.9868f, 12.63569f, 345.2079f), new Vector3(45.99768f, 317.8875f, 0f), new Vector3(45.99768f, 317.8875f, 0f), ShotState.EShotState_Fixed, 60f, 60f);
        shots.Add(200f, new Vector3(288.4152f, 12.0387f, 339.1409f), new Vector3(288.4152f, 12.0387f, 339.1409f), new Vector3(348.7592f, 314.6217f, 0f), new Vector3(348.7592f, 314.6217f, 0f), ShotState.EShotState_Fixed, 60f, 60f);
        shots.AddOneFixedShot(1000f);
        shots.Add(800f, Vector3.zero, Vector3.zero, Vector3.zero, Vector3.zero, ShotState.EShotState_FadeOut, 60f, 60f);
    }
    /// <summary>
    /// Mixes Move shots with one AddTrackingShot whose second argument is 0.8. It ends with
    /// AddOneFixedShot(800), then a 500 FadeOut and a 500 Black.
    /// </summary>
    void InitScene18Opening()
    {
        shots.Add(2000f, new Vector3(93.51505f, 11.37082f, 121.2375f), new Vector3(88.31153f, 15.66192f, 129.4635f), new Vector3(4.40108f, 188.9041f, 0f), new Vector3(7.667066f, 189.3154f, 0f), ShotState.EShotState_Move, 60f, 60f);
        shots.Add(2000f, new Vector3(53.46556f, 15.84392f, 88.56738f), new Vector3(65.91709f, 15.84382f, 93.63977f), new Vector3(-1.6148987f, 140.9473f, 0f), new Vector3(0.9634889f, 177.9031f, 0f), ShotState.EShotState_Move, 60f, 60f);
        // AddTrackingShot takes a length, a signed value, and a target position and direction.
        // Across these builders the signed value ranges from -3 to 3.
        shots.AddTrackingShot(2000f, 0.8f, new Vector3(71.00616f, 17.20903f, 64.12785f), new Vector3(-20.178986f, 139.056f, 0f));
        shots.Add(300f, new Vector3(89.32961f, 17.11053f, 100.4642f), new Vector3(89.53983f, 12.79305f, 94.96678f), new Vector3(11.96412f, 176.1842f, 0f), new Vector3(1.307171f, 174.9808f, 0f), ShotState.EShotState_Move, 60f, 60f);
        shots.AddOneFixedShot(800f);
        shots.Add(500f, Vector3.zero, Vector3.zero, Vector3.zero, Vector3.zero, ShotState.EShotState_FadeOut, 60f, 60f);
        shots.Add(500f, Vector3.zero, Vector3.zero, Vector3.zero, Vector3.zero, ShotState.EShotState_Black, 60f, 60f);
    }
    /// <summary>
    /// Three Around shots share the same four vectors and split a range as 0 to 0.2, 0.2 to 0.8 and
    /// 0.8 to 1, with lengths 7000, 800 and 7000. Per unit of length, the middle piece covers 0.6 /
    /// 800 = 0.00075 of the range, against 0.2 / 7000 ≈ 0.0000286 for each outer piece, about 26
    /// times as much.
    /// </summary>
    void InitScene19Opening()
    {
        shots.Add(800f, Vector3.zero, Vector3.zero, Vector3.zero, Vector3.zero, ShotState.EShotState_FadeIn, 60f, 60f);
        shots.Add(7000f, new Vector3(99.27226f, 11.14051f, 110.2271f), new Vector3(84.18454f, 44.31007f, 110.7008f), new Vector3(107.29f, 11.41f, 110.57f), new Vector3(58.029870f, 88.932419f, 0), ShotState.EShotState_Around, 60f, 60f, 0f, 0.2f);
        shots.Add(800f, new Vector3(99.27226f, 11.14051f, 110.2271f), new Vector3(84.18454f, 44.31007f, 110.7008f), new Vector3(107.29f, 11.41f, 110.57f), new Vector3(58.029870f, 88.932419f, 0), ShotState.EShotState_Around, 60f, 60f, 0.2f, 0.8f);
        shots.Add(7000f, new Vector3(99.27226f, 11.14051f, 110.2271f), new Vector3(84.18454f, 44.31007f, 110.7008f), new Vector3(107.29f, 11.41f, 110.57f), new Vector3(58.029870f, 88.932419f, 0), ShotState.EShotState_Around, 60f, 60f, 0.8f, 1f);
        shots.AddTrackingShot(2000f, 1f, new Vector3(109.0303f, 14.99835f, 110.817f), new Vector3(9.729423f, 350.098f, 0f));
        shots.Add(2000f, new Vector3(107.5045f, 11.39548f, 125.1176f), new Vector3(107.0728f, 11.39548f, 125.231f), new Vector3(20.72968f, 194.7119f, 0), new Vector3(20.72968f, 194.7119f, 0), ShotState.EShotState_Move, 60f, 60f);
        // Position and the first two direction components are equal at both ends; only the third
        // component changes, from 8.04 to -8.04.
        shots.Add(2500f, new Vector3(108.3521f, 12.17267f, 125.5017f), new Vector3(108.3521f, 12.17267f, 125.5017f), new Vector3(359.5882f, 227.1979f, 8.04f), new Vector3(359.5882f, 227.1979f, -8.04f), ShotState.EShotState_Move, 60f, 60f);
        shots.Add(1200f, Vector3.zero, Vector3.zero, Vector3.zero, Vector3.zero, ShotState.EShotState_Black, 60f, 60f);
    }
    /// <summary>
    /// One of three openings is chosen at random. The same four shots then follow whichever was
    /// chosen, ending with a FadeOutWithMoving whose last argument is 1000.
    /// </summary>
    void InitScene20Opening()
    {
        int nRand;
        // Random.Range with int arguments excludes the upper bound, so nRand is 0, 1 or 2 and one
        // of the three numbered cases always runs.
        nRand = Random.Range(0, 3);
        switch (nRand)
        {
            case 0:
                // Case 0 queues a separate 1200 FadeIn followed by a Move. Cases 1 and 2 fold both
                // into one FadeInWithMoving with 1200 as the last argument, and case 2 also limits
                // its 10000-long shot to the range 0.3 to 0.5.
                shots.Add(1200, Vector3.zero, Vector3.zero, Vector3.zero, Vector3.zero, ShotState.EShotState_FadeIn, 60f, 60f);
                shots.Add(2200, new Vector3(170.68140f, 24.69480f, 93.54482f), new Vector3(178.53120f, 33.91703f, 112.45560f), new Vector3(4.401663f, 327.5121f, 0f), new Vector3(16.09049f, 311.8702f, 0), ShotState.EShotState_Move, 60f, 60f);
                break;
            case 1:
                shots.Add(2000, new Vector3(197.2924f, 13.91913f, 131.2325f), new Vector3(195.1153f, 24.22665f, 137.3714f), new Vector3(-1.9580994f, 298.2914f, 0f), new Vector3(6.120548f, 294.166f, 0), ShotState.EShotState_FadeInWithMoving, 60f, 60f, 0f, 1f, 1200);
                break;
            case 2:
                shots.Add(10000, new Vector3(191.11600f, 47.78185f, 83.73795f), new Vector3(162.08960f, 47.78185f, 119.8738f), new Vector3(38.77883f, 315.8921f, 0f), new Vector3(38.77883f, 315.8921f, 0), ShotState.EShotState_FadeInWithMoving, 60f, 60f, 0.3f, 0.5f, 1200);
                break;
            default:
                Debug.Log("逻辑错误！！！");
                break;
        }
        // A negative second value, -3 here, goes in the same slot as the positive 2 used later in
        // this builder.
        shots.AddTrackingShot(1500, -3f, new Vector3(126.7910f, 15.70389f, 141.219f), new Vector3(4.917039f, 123.5503f, 0f));
        shots.Add(1800f, new Vector3(161.8047f, 13.01433f, 149.332f), new Vector3(161.9245f, 12.95455f, 145.3369f), new Vector3(2.682534f, 88.93311f, 0f), new Vector3(1.651211f, 78.27613f, 0), ShotState.EShotState_Move, 60f, 60f);
        shots.Add(1500f, new Vector3(147.0621f, 11.52609f, 150.1653f), new Vector3(147.0621f, 11.52639f, 150.1665f), new Vector3(346.8691f, 276.29f, 0), new Vector3(346.0095f, 303.6198f, 0), ShotState.EShotState_Move, 60f, 60f);
        shots.AddTrackingShot(1500f, 2f, new Vector3(128.9726f, 24.1559f, 179.8281f), new Vector3(19.35559f, 199.8002f, 0f));
        shots.Add(2200f, new Vector3(148.3675f, 24.06328f, 181.1952f), new Vector3(153.2825f, 13.34963f, 167.8187f), new Vector3(31.38774f, 340.9196f, 0), new Vector3(4.917057f, 339.5446f, 0), ShotState.EShotState_FadeOutWithMoving, 60f, 60f, 0, 1, 1000);
    }

    /// <summary>
    /// Shot lengths are computed from distance and a fixed rate rather than written as constants.
    /// Each shot starts where the previous one ends along z, at 199.4205 and then 239.4205, and the
    /// last ends at 279.4205.
    /// </summary>
    void InitScene21Opening()
    {

        // fSpeed is the z distance covered per unit of length, and fDelta is the z span of each of
        // the last two shots.
        float fSpeed = 0.035f;
        float fDelta = 40.0f;
        // (239.4205 - 40 - 110) / 0.035 = 89.4205 / 0.035 ≈ 2554.9. That is this shot's z span,
        // from 110 to 199.4205, divided by the rate.
        shots.Add((239.4205f - fDelta - 110.0f) / fSpeed, new Vector3(46.383f, 13.01433f, 110f), new Vector3(46.383f, 13.01433f, 239.4205f - fDelta), new Vector3(0, 0, 0), new Vector3(0, 0, 0), ShotState.EShotState_Move, 60f, 60f);
        // 40 / 0.035 ≈ 1142.9, plus 500, gives about 1642.9, so this shot is longer than its 40 of
        // travel alone needs at that rate. Its second direction component goes from 0 to -90.
        shots.Add(fDelta / fSpeed + 500, new Vector3(46.383f, 13.01433f, 239.4205f - fDelta), new Vector3(46.383f, 13.01433f, 239.4205f), new Vector3(0, 0, 0), new Vector3(0, -90, 0), ShotState.EShotState_Move, 60f, 60f);
        // Same 40 span: about 1142.9 plus 200 gives about 1342.9. The second direction component
        // goes back from -90 to 0, since the integer -0 is simply 0.
        shots.Add(fDelta / fSpeed + 200, new Vector3(46.383f, 13.01433f, 239.4205f), new Vector3(46.383f, 13.01433f, 239.4205f + fDelta), new Vector3(0, -90, 0), new Vector3(0, -0, 0), ShotState.EShotState_Move, 60f, 60f);
    }
    /// <summary>
    /// A 500 Fixed shot and a 3000 Move share the same endpoints, so the pose is held before the
    /// move over range 0 to 0.7. Later Moves use ranges 0.1 to 0.8 and 0 to 0.7. The last shot is a
    /// FadeOutWithMoving with 500 as its final argument.
    /// </summary>
    void InitScene22Opening()
    {
        shots.Add(500f, new Vector3(320.2646f, 9.699039f, 204.4749f), new Vector3(323.1953f, 16.66233f, 204.9205f), new Vector3(354.9471f, 338.2383f, 0), new Vector3(357.3531f, 334.8005f, 0), ShotState.EShotState_Fixed, 60f, 60f);
        shots.Add(3000f, new Vector3(320.2646f, 9.699039f, 204.4749f), new Vector3(323.1953f, 16.66233f, 204.9205f), new Vector3(354.9471f, 338.2383f, 0), new Vector3(357.3531f, 334.8005f, 0), ShotState.EShotState_Move, 60f, 60f, 0f, 0.7f);
        shots.Add(3000f, new Vector3(320.403f, 13.10765f, 245.1496f), new Vector3(317.6434f, 13.32289f, 242.0262f), new Vector3(356.8375f, 340.3006f, 0), new Vector3(356.4259f, 343.6024f, 0), ShotState.EShotState_Move, 60f, 60f, 0.1f, 0.8f);
        shots.Add(3000f, new Vector3(308.8477f, 13.05998f, 272.6639f), new Vector3(312.5898f, 13.05998f, 273.3879f), new Vector3(357.1134f, 356.3219f, 0), new Vector3(353.6759f, 357.0094f, 0), ShotState.EShotState_Move, 60f, 60f, 0f, 0.7f);
        shots.Add(3200f, new Vector3(314.6025f, 16.28804f, 288.4301f), new Vector3(312.4172f, 15.27904f, 286.8292f), new Vector3(13.95837f, -46.134003f, 0), new Vector3(0.7230738f, 0.2753191f, 0), ShotState.EShotState_FadeOutWithMoving, 60f, 60f, 0, 1, 500);
    }
    /// <summary>
    /// Starts with a 10-long Black and then a FadeIn that carries a real pose instead of zeros.
    /// Later comes a 10500 FadeOutWithMoving over range 0.8 to 1, followed by a Move,
    /// AddOneFixedShot(1000) and a 500 Black.
    /// </summary>
    void InitScene23Opening()
    {
        shots.Add(10f, Vector3.zero, Vector3.zero, Vector3.zero, Vector3.zero, ShotState.EShotState_Black, 60f, 60f);
        shots.Add(1500f, new Vector3(0.5740993f, 10.36403f, 34.45654f), new Vector3(0.5740993f, 10.36403f, 34.45654f), new Vector3(0.2073954f, 184.2627f, 0f), new Vector3(0.2073954f, 184.2627f, 0f), ShotState.EShotState_FadeIn, 60f, 60f);
        shots.AddMoveToShot(2500f, new Vector3(0.5482167f, 14.54608f, 34.09482f), new Vector3(17.73987f, 184.0908f, 0f));
        shots.Add(5500f, new Vector3(-3.022935f, 12.43491f, 33.9966f), new Vector3(-3.022935f, 12.43491f, 25.99f), new Vector3(22.72464f, 149.7133f, 0f), new Vector3(22.72464f, 149.7133f, 0f), ShotState.EShotState_Move, 60f, 60f, 0.3f, 0.9f);
        shots.Add(10500f, new Vector3(-2.838641f, 0.9399164f, 2.726286f), new Vector3(-0.02279615f, 0.8761568f, 3.766888f), new Vector3(355.5665f, 168.9648f, 0f), new Vector3(351.0974f, 177.9028f, 0f), ShotState.EShotState_FadeOutWithMoving, 60f, 60f, 0.8f, 1f, 500);
        shots.Add(2500f, new Vector3(-0.06956661f, 3.668198f, 5.520327f), new Vector3(-0.1194488f, 4.220666f, 8.717501f), new Vector3(10.52068f, 179.1055f, 0f), new Vector3(8.458348f, 179.1061f, 0f), ShotState.EShotState_Move, 60f, 60f);
        shots.AddOneFixedShot(1000f);
        shots.Add(500f, Vector3.zero, Vector3.zero, Vector3.zero, Vector3.zero, ShotState.EShotState_Black, 60f, 60f);
    }
    /// <summary>
    /// The opening Black shot carries the same pose that the second AddTrackingShot targets. The
    /// two tracking shots use opposite signed values, -1 then 1.
    /// </summary>
    void InitScene24_0Opening()
    {
        shots.Add(500f, new Vector3(291.2954f, 13.54519f, 355.297f), new Vector3(291.2954f, 13.54519f, 355.297f), new Vector3(2.098497f, 196.1231f, 0), new Vector3(2.098497f, 196.1231f, 0), ShotState.EShotState_Black, 60f, 60f);
        shots.AddTrackingShot(2800f, -1f, new Vector3(297.7006f, 11.37516f, 352.8505f), new Vector3(356.5978f, 59.1287f, 0f));
        shots.AddTrackingShot(2500f, 1f, new Vector3(291.2954f, 13.54519f, 355.297f), new Vector3(2.098497f, 196.1231f, 0f));
        shots.Add(2500f, new Vector3(284.7298f, 15.91936f, 332.41f), new Vector3(287.4554f, 12.31597f, 327.5133f), new Vector3(15.16168f, 223.9688f, 0), new Vector3(-1.8551941f, 248.7206f, 0), ShotState.EShotState_Move, 60f, 60f);
        shots.Add(3000f, new Vector3(242.4599f, 10.85345f, 324.6229f), new Vector3(241.8147f, 10.9052f, 323.5523f), new Vector3(357.6292f, 211.0773f, 0), new Vector3(357.6292f, 211.0773f, 0), ShotState.EShotState_Move, 60f, 60f);
    }
    /// <summary>
    /// Four 2000 Moves and AddOneFixedShot(500) come first. Then three 200-long Fixed cuts share
    /// their end values, while the start position steps from about (159.9, 16.4, 240.3) to (163.3,
    /// 17.2, 234.9) to (167.2, 17.9, 228.9).
    /// </summary>
    void InitScene24_1Opening()
    {
        shots.Add(2000f, new Vector3(214.9516f, 10.74881f, 311.7383f), new Vector3(215.7138f, 10.74881f, 311.7462f), new Vector3(358.1448f, 180.3096f, 0), new Vector3(347.6597f, 180.6533f, 0), ShotState.EShotState_Move, 60f, 60f);
        shots.Add(2000f, new Vector3(220.6675f, 15.69538f, 294.5998f), new Vector3(219.6884f, 10.79333f, 291.2417f), new Vector3(2.957617f, 219.3281f, 0f), new Vector3(-15.950012f, 236.5168f, 0), ShotState.EShotState_Move, 60f, 60f);
        shots.Add(2000f, new Vector3(164.4227f, 11.80029f, 264.8418f), new Vector3(159.1818f, 11.19191f, 260.527f), new Vector3(354.8802f, 50.53469f, 0f), new Vector3(355.3946f, 50.53468f, 0), ShotState.EShotState_Move, 60f, 60f);
        shots.Add(2000f, new Vector3(174.8593f, 13.17051f, 269.288f), new Vector3(155.0137f, 19.32652f, 258.9172f), new Vector3(355.0508f, 201.108f, 0f), new Vector3(359.1759f, 154.2f, 0), ShotState.EShotState_Move, 60f, 60f);
        shots.AddOneFixedShot(500f);
        shots.Add(200f, new Vector3(159.9106f, 16.39885f, 240.2544f), new Vector3(155.0137f, 19.32652f, 258.9172f), new Vector3(353.1778f, 147.3764f, 0), new Vector3(359.1759f, 359.1759f, 0), ShotState.EShotState_Fixed, 60f, 60f);
        shots.Add(200f, new Vector3(163.33f, 17.16f, 234.90f), new Vector3(155.0137f, 19.32652f, 258.9172f), new Vector3(353.1778f, 147.3764f, 0), new Vector3(359.1759f, 359.1759f, 0), ShotState.EShotState_Fixed, 60f, 60f);
        shots.Add(200f, new Vector3(167.23f, 17.85f, 228.85f), new Vector3(155.0137f, 19.32652f, 258.9172f), new Vector3(358.00f, 147.3763f, 0), new Vector3(359.1759f, 359.1759f, 0), ShotState.EShotState_Fixed, 60f, 60f);
    }
    /// <summary>
    /// The FadeInWithMoving has 2800 as its last argument inside a 3000 length. A tracking shot
    /// with value 3 comes mid-sequence, and the sequence ends on AddOneFixedShot(1000) with no fade
    /// shot after it.
    /// </summary>
    void InitScene25_0Opening()
    {
        shots.Add(3000f, new Vector3(279.8693f, 10.5954f, 315.7333f), new Vector3(284.136f, 16.88256f, 311.2255f), new Vector3(-15.2438965f, 209.4276f, 0.00f), new Vector3(4.522295f, 214.5843f, 0.00f), ShotState.EShotState_FadeInWithMoving, 60f, 60f, 0, 1, 2800);
        shots.Add(2500f, new Vector3(274.2362f, 15.63758f, 285.7925f), new Vector3(268.516f, 15.63758f, 289.2794f), new Vector3(15.69465f, 229.195f, 0f), new Vector3(14.32003f, 196.7083f, 0), ShotState.EShotState_Move, 60f, 60f);
        shots.AddTrackingShot(2300f, 3f, new Vector3(205.1783f, 17.03139f, 271.7098f), new Vector3(5.210009f, 116.7807f, 0f));
        shots.Add(2000f, new Vector3(262.012f, 18.4314f, 237.7479f), new Vector3(263.8243f, 15.23935f, 234.3426f), new Vector3(9.163436f, 199.8025f, 0), new Vector3(1.084622f, 203.412f, 0), ShotState.EShotState_Move, 60f, 60f);
        shots.Add(2000f, new Vector3(243.2317f, 19.91258f, 208.1407f), new Vector3(241.9209f, 14.46612f, 207.5874f), new Vector3(10.53857f, 225.7574f, 0f), new Vector3(-20.401093f, 214.5849f, 0), ShotState.EShotState_Move, 60f, 60f);
        shots.AddOneFixedShot(1000f);
    }
    /// <summary>
    /// Every position here has a negative z. The last two shots share endpoints and split the range
    /// as 0 to 0.8 over 500 and 0.85 to 1 over 14000.
    /// </summary>
    void InitScene25_1Opening()
    {
        shots.Add(2000f, new Vector3(266.9742f, 11.43208f, -173.6581f), new Vector3(267.9822f, 11.43208f, -174.125f), new Vector3(1.307255f, 24.85556f, 0), new Vector3(2.16516f, 25.02722f, 0), ShotState.EShotState_Move, 60f, 60f);
        shots.AddTrackingShot(1300f, 1f, new Vector3(280.5679f, 13.44677f, -188.7095f), new Vector3(18.15197f, 316.4444f, 0f));
        shots.Add(1300f, new Vector3(268.9432f, 10.49012f, -184.4758f), new Vector3(268.9512f, 10.49011f, -184.3316f), new Vector3(357.8692f, 251.471f, 0), new Vector3(358.0411f, 249.9244f, 0), ShotState.EShotState_Move, 60f, 60f);
        shots.Add(1300f, new Vector3(266.2994f, 12.98087f, -191.6219f), new Vector3(266.8516f, 12.4852f, -191.5654f), new Vector3(22.10539f, 195.7796f, 0), new Vector3(13.16729f, 205.5771f, 0), ShotState.EShotState_Move, 60f, 60f);
        shots.Add(1300f, new Vector3(259.1711f, 12.11954f, -228.6403f), new Vector3(259.7744f, 12.11954f, -228.8921f), new Vector3(0.791459f, 202.3113f, 0), new Vector3(-0.23989868f, 211.4213f, 0), ShotState.EShotState_Move, 60f, 60f);
        shots.Add(500f, new Vector3(260.0899f, 17.18377f, -245.0805f), new Vector3(259.4983f, 13.15712f, -243.6362f), new Vector3(29.66858f, 157.2769f, 0), new Vector3(-2.1307068f, 156.7613f, 0), ShotState.EShotState_Move, 60f, 60f, 0f, 0.8f);
        shots.Add(14000f, new Vector3(260.0899f, 17.18377f, -245.0805f), new Vector3(259.4983f, 13.15712f, -243.6362f), new Vector3(29.66858f, 157.2769f, 0), new Vector3(-2.1307068f, 156.7613f, 0), ShotState.EShotState_Move, 60f, 60f, 0.85f, 1f);
    }
    /// <summary>
    /// The FadeInWithMoving passes 2000f as its last argument, equal to its length. The sequence
    /// ends with a FadeOutWithMoving whose last argument is 500.
    /// </summary>
    void InitScene26Opening()
    {
        shots.Add(2000f, new Vector3(86.56488f, 24.07664f, 43.72047f), new Vector3(86.56488f, 24.07664f, 43.72047f), new Vector3(33.74337f, 223.6949f, 0), new Vector3(26.3522f, 232.4612f, 0), ShotState.EShotState_FadeInWithMoving, 60f, 60f, 0f, 1f, 2000f);
        shots.Add(2200f, new Vector3(45.99817f, 9.805057f, 37.29914f), new Vector3(45.99817f, 9.805057f, 37.29914f), new Vector3(11.9137f, 119.8751f, 0f), new Vector3(10.06077f, 152.4291f, 0), ShotState.EShotState_Move, 60f, 60f);
        shots.Add(3000f, new Vector3(8.863365f, 33.01628f, 31.30758f), new Vector3(8.863365f, 33.01628f, 31.30758f), new Vector3(26.0083f, 86.35643f, 0), new Vector3(54.36971f, 85.497f, 0), ShotState.EShotState_Move, 60f, 60f);
        shots.Add(2000f, new Vector3(37.10326f, 13.24845f, 54.08221f), new Vector3(33.75382f, 13.22279f, 54.88358f), new Vector3(1.638614f, 193.4426f, 0), new Vector3(1.638614f, 193.4426f, 0), ShotState.EShotState_Move, 60f, 60f);
        shots.Add(2000f, new Vector3(25.03718f, 10.23217f, 37.43928f), new Vector3(25.082f, 10.447f, 36.687f), new Vector3(344.1061f, 176.5975f, 0), new Vector3(344.1061f, 176.5975f, 0), ShotState.EShotState_FadeOutWithMoving, 60f, 60f, 0, 1, 500);
    }
    /// <summary>
    /// The 5000, 300 and 7000 shots split one path as 0 to 0.2, 0.2 to 0.8 and 0.8 to 1. This is
    /// the same pattern InitScene19Opening uses with Around shots, applied here to Move shots.
    /// </summary>
    void InitScene27Opening()
    {
        shots.Add(1500f, new Vector3(51.078470f, 12.30638f, 13.89442f), new Vector3(50.98705f, 13.16973f, 13.88617f), new Vector3(6.06937f, 264.8427f, 0), new Vector3(6.06937f, 264.8427f, 0), ShotState.EShotState_Move, 60f, 60f);
        shots.Add(2000f, new Vector3(39.7952f, 12.57803f, 15.06459f), new Vector3(39.7952f, 12.57803f, 15.0646f), new Vector3(356.0999f, 217.0589f, 0), new Vector3(356.9593f, 196.2605f, 0), ShotState.EShotState_Move, 60f, 60f);
        shots.Add(5000f, new Vector3(36.70567f, 12.96526f, 12.83709f), new Vector3(23.7271f, 13.3361f, 12.38267f), new Vector3(357.3028f, 269.8283f, 0), new Vector3(349.5681f, 269.4845f, 0), ShotState.EShotState_Move, 60f, 60f, 0f, 0.2f);
        shots.Add(300, new Vector3(36.70567f, 12.96526f, 12.83709f), new Vector3(23.7271f, 13.3361f, 12.38267f), new Vector3(357.3028f, 269.8283f, 0), new Vector3(349.5681f, 269.4845f, 0), ShotState.EShotState_Move, 60f, 60f, 0.2f, 0.8f);
        shots.Add(7000, new Vector3(36.70567f, 12.96526f, 12.83709f), new Vector3(23.7271f, 13.3361f, 12.38267f), new Vector3(357.3028f, 269.8283f, 0), new Vector3(349.5681f, 269.4845f, 0), ShotState.EShotState_Move, 60f, 60f, 0.8f, 1f);
        shots.Add(2300f, new Vector3(4.892035f, 18.46386f, 12.1817f), new Vector3(3.471493f, 15.23435f, 12.10019f), new Vector3(6.413155f, 87.17995f, 0), new Vector3(-5.618805f, 87.18022f, 0), ShotState.EShotState_Move, 60f, 60f);
        shots.Add(2500f, new Vector3(14.94347f, 15.20703f, 14.37012f), new Vector3(14.42873f, 17.5421f, 9.548309f), new Vector3(6.756954f, 224.862f, 0), new Vector3(11.22603f, 316.3061f, 0), ShotState.EShotState_FadeOutWithMoving, 60f, 60f, 0, 1, 1000);
    }
    /// <summary>
    /// An 800 Fixed shot and an 800 Move with identical endpoints queue the same pose as a hold and
    /// then as a move. AddOneFixedShot(1000) ends the sequence.
    /// </summary>
    void InitScene28_0Opening()
    {
        shots.Add(2500f, new Vector3(152.1754f, 10.68905f, 143.1499f), new Vector3(152.1754f, 10.68905f, 143.1499f), new Vector3(329.9731f, 251.8485f, 0f), new Vector3(349.9119f, 245.6605f, 0f), ShotState.EShotState_FadeInWithMoving, 60f, 60f, 0, 1, 1000);
        shots.Add(2500f, new Vector3(147.2613f, 21.18649f, 136.0793f), new Vector3(147.2613f, 21.18649f, 136.0793f), new Vector3(12.94489f, 259.4114f, 0), new Vector3(25.66454f, 278.4908f, 0), ShotState.EShotState_Move, 60f, 60f);
        shots.Add(2500f, new Vector3(137.635f, 16.85925f, 144.9082f), new Vector3(136.5619f, 16.85925f, 146.1734f), new Vector3(19.82039f, 230.8781f, 0f), new Vector3(21.19526f, 229.6751f, 0), ShotState.EShotState_Move, 60f, 60f);
        shots.Add(800f, new Vector3(121.8042f, 11.73586f, 133.9199f), new Vector3(113.7585f, 14.33446f, 137.1486f), new Vector3(8.991527f, 291.0387f, 0f), new Vector3(19.13285f, 294.3045f, 0), ShotState.EShotState_Fixed, 60f, 60f);
        shots.Add(800f, new Vector3(121.8042f, 11.73586f, 133.9199f), new Vector3(113.7585f, 14.33446f, 137.1486f), new Vector3(8.991527f, 291.0387f, 0f), new Vector3(19.13285f, 294.3045f, 0), ShotState.EShotState_Move, 60f, 60f);
        shots.Add(1600f, new Vector3(105.6756f, 16.25171f, 128.4361f), new Vector3(103.7118f, 10.50172f, 137.6733f), new Vector3(20.85166f, 293.1011f, 0f), new Vector3(-18.510406f, 265.943f, 0), ShotState.EShotState_Move, 60f, 60f);
        shots.AddOneFixedShot(1000f);
    }
    /// <summary>
    /// A 1-long Black shot carries the pose that the first tracking shot targets. Four 1300 Moves
    /// then sit between two tracking shots, both with value 1.
    /// </summary>
    void InitScene28_1Opening()
    {
        shots.Add(1, new Vector3(200.2566f, 11.14796f, 436.3611f), new Vector3(200.2566f, 11.14796f, 436.3611f), new Vector3(347.3841f, 254.3932f, 0), new Vector3(347.3841f, 254.3932f, 0), ShotState.EShotState_Black, 60f, 60f);
        shots.AddTrackingShot(1600f, 1f, new Vector3(200.2566f, 11.14796f, 436.3611f), new Vector3(347.3841f, 254.3932f, 0f));
        shots.Add(1300f, new Vector3(183.1796f, 13.87891f, 431.3584f), new Vector3(182.9653f, 13.87891f, 434.0311f), new Vector3(3.369624f, 266.4254f, 0f), new Vector3(2.682092f, 261.6126f, 0), ShotState.EShotState_Move, 60f, 60f);
        shots.Add(1300f, new Vector3(161.0783f, 14.94049f, 421.5488f), new Vector3(159.8056f, 15.52004f, 423.601f), new Vector3(30.01216f, 312.1474f, 0), new Vector3(42.55999f, 308.5377f, 0), ShotState.EShotState_Move, 60f, 60f);
        shots.Add(1300f, new Vector3(155.1404f, 13.26157f, 437.0856f), new Vector3(155.1422f, 12.9909f, 437.9052f), new Vector3(25.88691f, 313.0067f, 0), new Vector3(20.73451f, 312.491f, 0), ShotState.EShotState_Move, 60f, 60f);
        shots.Add(1300f, new Vector3(137.9764f, 10.92515f, 428.8225f), new Vector3(138.0614f, 10.92515f, 427.9343f), new Vector3(4.916662f, 264.5345f, 0), new Vector3(3.025928f, 272.0974f, 0), ShotState.EShotState_Move, 60f, 60f);
        shots.AddTrackingShot(2000f, 1f, new Vector3(132.4586f, 13.60263f, 425.387f), new Vector3(15.40232f, 282.9267f, 0f));
    }
    /// <summary>
    /// Several positions here have negative y, down to about -4.4. The closing FadeOut repeats the
    /// vectors of the Fixed shot before it instead of passing zeros.
    /// </summary>
    void InitScene29_0Opening()
    {
        shots.Add(2000f, new Vector3(180.4444f, 5.384871f, 225.1195f), new Vector3(182.5693f, 0.5249288f, 218.3027f), new Vector3(12.0855f, 337.4481f, 0), new Vector3(-5.962494f, 338.1356f, 0), ShotState.EShotState_Move, 60f, 60f);
        shots.Add(2000f, new Vector3(172.4627f, -4.42869f, 249.7485f), new Vector3(173.1161f, -1.870695f, 248.2551f), new Vector3(3.491361f, 171.0611f, 0f), new Vector3(6.757039f, 166.592f, 0), ShotState.EShotState_Move, 60f, 60f);
        shots.Add(2000f, new Vector3(179.1612f, -4.29819f, 225.0874f), new Vector3(179.2359f, -4.304537f, 223.6608f), new Vector3(0.7409294f, 177.2491f, 0), new Vector3(1.084729f, 178.968f, 0), ShotState.EShotState_Move, 60f, 60f);
        shots.AddTrackingShot(2000f, 3f, new Vector3(176.4763f, 7.162792f, 182.288f), new Vector3(23.77384f, 221.4241f, 0f));
        shots.Add(1800f, new Vector3(154.398f, -3.89175f, 162.2955f), new Vector3(179.2359f, -4.304537f, 223.6608f), new Vector3(351.459f, 71.88227f, 0), new Vector3(1.084729f, 178.968f, 0), ShotState.EShotState_Fixed, 60f, 60f);
        shots.Add(1000f, new Vector3(154.398f, -3.89175f, 162.2955f), new Vector3(179.2359f, -4.304537f, 223.6608f), new Vector3(351.459f, 71.88227f, 0), new Vector3(1.084729f, 178.968f, 0), ShotState.EShotState_FadeOut, 60f, 60f);
    }
    /// <summary>
    /// A 4000 Move path is split into quarters: 0 to 0.25, 0.25 to 0.5, 0.5 to 0.75 and 0.75 to 1.
    /// Two 100-long Fixed cuts sit between each pair of quarters. Calling the cut near x 53.3 A and
    /// the one near x 59.4 B, their order goes A then B, B then A, A then B.
    /// </summary>
    void InitScene29_1Opening()
    {
        shots.Add(1200f, new Vector3(165.4795f, 17.6515f, 79.62053f), new Vector3(170.4389f, 15.66194f, 77.21039f), new Vector3(20.04185f, 16.67285f, 0f), new Vector3(-1.4440002f, -0.34399414f, 0), ShotState.EShotState_Move, 60f, 60f);
        shots.Add(1200f, new Vector3(160.238f, 13.06502f, 71.08669f), new Vector3(169.5391f, 14.12611f, 69.45334f), new Vector3(1.994806f, 161.5739f, 0), new Vector3(3.025341f, 205.1292f, 0), ShotState.EShotState_Move, 60f, 60f);
        shots.AddTrackingShot(1000f, 2f, new Vector3(159.1078f, 15.11243f, 70.0528f), new Vector3(331.5707f, 225.0004f, 0f));
        shots.Add(800f, new Vector3(142.5577f, 12.34565f, 70.73144f), new Vector3(142.5577f, 12.34565f, 70.73144f), new Vector3(17.98027f, 240.8819f, 0), new Vector3(11.79247f, 241.0538f, 0), ShotState.EShotState_Move, 60f, 60f);
        shots.Add(1000f, new Vector3(103.8148f, 12.21694f, 65.05086f), new Vector3(103.6571f, 12.21694f, 68.06855f), new Vector3(357.1819f, 267.009f, 0), new Vector3(357.1819f, 267.009f, 0), ShotState.EShotState_Move, 60f, 60f);
        shots.Add(4000f, new Vector3(67.04699f, 12.73178f, 67.52731f), new Vector3(65.40359f, 13.00417f, 67.33713f), new Vector3(350.6503f, 263.3992f, 0), new Vector3(350.6503f, 263.3992f, 0), ShotState.EShotState_Move, 60f, 60f, 0f, 0.25f);
        shots.Add(100f, new Vector3(53.28696f, 12.69299f, 66.18576f), new Vector3(65.40359f, 13.00417f, 67.33713f), new Vector3(328.1319f, 79.58401f, 0), new Vector3(350.6503f, 263.3992f, 0), ShotState.EShotState_Fixed, 60f, 60f);
        // The third direction component 35.11552 appears only in this cut pose; every other shot
        // in this builder uses 0 there.
        shots.Add(100f, new Vector3(59.43769f, 13.61719f, 69.60313f), new Vector3(65.40359f, 13.00417f, 67.33713f), new Vector3(341.2636f, 169.5406f, 35.11552f), new Vector3(350.6503f, 263.3992f, 0), ShotState.EShotState_Fixed, 60f, 60f);
        shots.Add(4000f, new Vector3(67.04699f, 12.73178f, 67.52731f), new Vector3(65.40359f, 13.00417f, 67.33713f), new Vector3(350.6503f, 263.3992f, 0), new Vector3(350.6503f, 263.3992f, 0), ShotState.EShotState_Move, 60f, 60f, 0.25f, 0.5f);
        shots.Add(100f, new Vector3(59.43769f, 13.61719f, 69.60313f), new Vector3(65.40359f, 13.00417f, 67.33713f), new Vector3(341.2636f, 169.5406f, 35.11552f), new Vector3(350.6503f, 263.3992f, 0), ShotState.EShotState_Fixed, 60f, 60f);
        shots.Add(100f, new Vector3(53.28696f, 12.69299f, 66.18576f), new Vector3(65.40359f, 13.00417f, 67.33713f), new Vector3(328.1319f, 79.58401f, 0), new Vector3(350.6503f, 263.3992f, 0), ShotState.EShotState_Fixed, 60f, 60f);
        shots.Add(4000f, new Vector3(67.04699f, 12.73178f, 67.52731f), new Vector3(65.40359f, 13.00417f, 67.33713f), new Vector3(350.6503f, 263.3992f, 0), new Vector3(350.6503f, 263.3992f, 0), ShotState.EShotState_Move, 60f, 60f, 0.5f, 0.75f);
        shots.Add(100f, new Vector3(53.28696f, 12.69299f, 66.18576f), new Vector3(65.40359f, 13.00417f, 67.33713f), new Vector3(328.1319f, 79.58401f, 0), new Vector3(350.6503f, 263.3992f, 0), ShotState.EShotState_Fixed, 60f, 60f);
        shots.Add(100f, new Vector3(59.43769f, 13.61719f, 69.60313f), new Vector3(65.40359f, 13.00417f, 67.33713f), new Vector3(341.2636f, 169.5406f, 35.11552f), new Vector3(350.6503f, 263.3992f, 0), ShotState.EShotState_Fixed, 60f, 60f);
        shots.Add(4000f, new Vector3(67.04699f, 12.73178f, 67.52731f), new Vector3(65.40359f, 13.00417f, 67.33713f), new Vector3(350.6503f, 263.3992f, 0), new Vector3(350.6503f, 263.3992f, 0), ShotState.EShotState_Move, 60f, 60f, 0.75f, 1);
    }
    /// <summary>
    /// Five Moves come first, then a loop that queues four shots per pass, then two closing shots.
    /// The loop moves the third direction component between -5, 0 and 5 while position stays fixed.
    /// </summary>
    void InitScene29_2Opening()
    {
        shots.Add(1500f, new Vector3(63.64999f, 19.09788f, 61.40074f), new Vector3(69.60807f, 19.09788f, 55.4673f), new Vector3(357.4217f, 222.8357f, 0), new Vector3(358.4531f, 227.3049f, 0), ShotState.EShotState_Move, 60f, 60f);
        shots.Add(1500f, new Vector3(44.76344f, 11.3923f, 37.86902f), new Vector3(43.88023f, 11.3923f, 38.22346f), new Vector3(-0.34368896f, 201.8655f, 0), new Vector3(0.5156777f, 195.5059f, 0), ShotState.EShotState_Move, 60f, 60f);
        shots.Add(1500f, new Vector3(65.9881f, 12.0067f, 78.04951f), new Vector3(61.06394f, 12.03604f, 76.17902f), new Vector3(-1.890686f, 272.2354f, 0), new Vector3(0.8591688f, 273.6104f, 0), ShotState.EShotState_Move, 60f, 60f);
        shots.Add(1500f, new Vector3(51.14196f, 18.92317f, 91.42393f), new Vector3(46.14014f, 11.04355f, 88.68791f), new Vector3(16.32933f, 318.3011f, 0), new Vector3(-12.7196045f, 332.224f, 0f), ShotState.EShotState_Move, 60f, 60f);
        shots.Add(1000f, new Vector3(45.402f, 15.025f, 104.022f), new Vector3(44.07991f, 15.07889f, 105.2319f), new Vector3(358.2811f, 312.4568f, 0), new Vector3(358.2811f, 312.4568f, -5.0f), ShotState.EShotState_Move, 60f, 60f);
        // Two passes add 8 shots. Each pass is a Fixed 100 (-5 to 0), a Move 400 (-5 to 5), a
        // Fixed 100 (5 to 0) and a Move 400 (5 to -5), so each pass spans 1000 and both passes
        // 2000. With 7000 from the five Moves before and 600 from the two shots after, the lengths
        // queued here total 9600.
        for (int i = 0; i < 2; ++i)
        {
            shots.Add(100f, new Vector3(44.07991f, 15.07889f, 105.2319f), new Vector3(44.07991f, 15.07889f, 105.2319f), new Vector3(358.2811f, 312.4568f, -5), new Vector3(358.2811f, 312.4568f, 0), ShotState.EShotState_Fixed, 60f, 60f);
            shots.Add(400f, new Vector3(44.07991f, 15.07889f, 105.2319f), new Vector3(44.07991f, 15.07889f, 105.2319f), new Vector3(358.2811f, 312.4568f, -5), new Vector3(358.2811f, 312.4568f, 5f), ShotState.EShotState_Move, 60f, 60f);
            shots.Add(100f, new Vector3(44.07991f, 15.07889f, 105.2319f), new Vector3(44.07991f, 15.07889f, 105.2319f), new Vector3(358.2811f, 312.4568f, 5),  new Vector3(358.2811f, 312.4568f, 0f), ShotState.EShotState_Fixed, 60f, 60f);
            shots.Add(400f, new Vector3(44.07991f, 15.07889f, 105.2319f), new Vector3(44.07991f, 15.07889f, 105.2319f), new Vector3(358.2811f, 312.4568f, 5), new Vector3(358.2811f, 312.4568f, -5), ShotState.EShotState_Move, 60f, 60f);
        }
        shots.Add(100f, new Vector3(44.07991f, 15.07889f, 105.2319f), new Vector3(44.07991f, 15.07889f, 105.2319f), new Vector3(358.2811f, 312.4568f, -5), new Vector3(358.2811f, 312.4568f, 0f), ShotState.EShotState_Fixed, 60f, 60f);
        shots.Add(500f, new Vector3(44.07991f, 15.07889f, 105.2319f), new Vector3(44.07991f, 15.07889f, 105.2319f), new Vector3(358.2811f, 312.4568f, -5), new Vector3(358.2811f, 312.4568f, 5f), ShotState.EShotState_FadeOutWithMoving, 60f, 60f, 0, 1, 500);
        // Logs GetMovieTotalTime once all shots for this map are queued. No other builder logs it.
        Debug.Log(shots.GetMovieTotalTime());
    }
    /// <summary>
    /// The final 800 FadeOut repeats the end pose of the shot before it rather than passing zeros.
    /// </summary>
    void InitScene30_0Opening()
    {
        shots.Add(1800f, new Vector3(241.647f, 1.942868f, 577.2026f), new Vector3(241.647f, 1.942868f, 577.2026f), new Vector3(-14.610107f, 248.619f, 0), new Vector3(2.578716f, 235.7269f, 0), ShotState.EShotState_Move, 60f, 60f);
        shots.Add(2000f, new Vector3(230.4605f, 9.545088f, 543.2841f), new Vector3(227.1978f, 9.545088f, 538.0077f), new Vector3(9.110391f, 301.7324f, 0f), new Vector3(9.110391f, 301.7324f, 0f), ShotState.EShotState_Move, 60f, 60f);
        shots.Add(1800f, new Vector3(206.6979f, 14.63672f, 559.8243f), new Vector3(206.6979f, 14.63672f, 559.8243f), new Vector3(14.61086f, 234.5243f, 0), new Vector3(15.98594f, 265.4641f, 0), ShotState.EShotState_Move, 60f, 60f);
        shots.AddTrackingShot(1800f, -2.8f, new Vector3(175.9618f, 11.33677f, 584.7458f), new Vector3(8.422933f, 52.94339f, 0f));
        shots.Add(1700f, new Vector3(242.5229f, 19.97036f, 599.3127f), new Vector3(249.106f, 19.97036f, 617.4828f), new Vector3(23.37719f, 304.6542f, 0), new Vector3(24.58043f, 275.0895f, 0), ShotState.EShotState_Move, 60f, 60f);
        shots.Add(800f, new Vector3(249.106f, 19.97036f, 617.4828f), new Vector3(249.106f, 19.97036f, 617.4828f), new Vector3(24.58043f, 275.0895f, 0), new Vector3(24.58043f, 275.0895f, 0), ShotState.EShotState_FadeOut, 60f, 60f);
    }
    /// <summary>
    /// Four poses are each queued twice: as a FadeInWithMoving over range 0 to 0.5, then as a
    /// FadeOutWithMoving over 0.5 to 1. Each pose gets 2 × 2500 = 5000, and the builder 20000 in
    /// total.
    /// </summary>
    void InitScene30_1Opening()
    {
        // The three int locals are passed into Add's numeric parameters. nFadeIn is the length of
        // every shot, nMoving is the last argument of each fade-in, and nFadeOut is the last
        // argument of each fade-out; nMoving and nFadeOut are both 1100.
        int nFadeIn = 2500;
        int nMoving = 1100;
        int nFadeOut = 1100;
        shots.Add(nFadeIn, new Vector3(198.6104f, 11.62979f, 266.003f), new Vector3(198.7179f, 17.30145f, 263.2023f), new Vector3(26.29878f, 177.8013f, 0), new Vector3(26.29878f, 177.8013f, 0), ShotState.EShotState_FadeInWithMoving, 60f, 60f, 0f, 0.5f, nMoving);
        shots.Add(nFadeIn, new Vector3(198.6104f, 11.62979f, 266.003f), new Vector3(198.7179f, 17.30145f, 263.2023f), new Vector3(26.29878f, 177.8013f, 0), new Vector3(26.29878f, 177.8013f, 0), ShotState.EShotState_FadeOutWithMoving, 60f, 60f, 0.5f, 1f, nFadeOut);

        shots.Add(nFadeIn, new Vector3(226.9085f, 22.67568f, 248.6895f), new Vector3(238.3166f, 22.67567f, 242.3029f), new Vector3(31.97142f, 202.8967f, 0), new Vector3(31.28379f, 216.476f, 0), ShotState.EShotState_FadeInWithMoving, 60f, 60f, 0f, 0.5f, nMoving);
        shots.Add(nFadeIn, new Vector3(226.9085f, 22.67568f, 248.6895f), new Vector3(238.3166f, 22.67567f, 242.3029f), new Vector3(31.97142f, 202.8967f, 0), new Vector3(31.28379f, 216.476f, 0), ShotState.EShotState_FadeOutWithMoving, 60f, 60f, 0.5f, 1f, nFadeOut);

        shots.Add(nFadeIn, new Vector3(254.0416f, 30.38943f, 177.83f), new Vector3(241.5388f, 30.38943f, 159.2433f), new Vector3(42.62852f, 288.6685f, 0), new Vector3(38.1594f, 312.5608f, 0), ShotState.EShotState_FadeInWithMoving, 60f, 60f, 0f, 0.5f, nMoving);
        shots.Add(nFadeIn, new Vector3(254.0416f, 30.38943f, 177.83f), new Vector3(241.5388f, 30.38943f, 159.2433f), new Vector3(42.62852f, 288.6685f, 0), new Vector3(38.1594f, 312.5608f, 0), ShotState.EShotState_FadeOutWithMoving, 60f, 60f, 0.5f, 1f, nFadeOut);

        shots.Add(nFadeIn, new Vector3(179.6168f, 31.0682f, 233.8559f), new Vector3(188.6245f, 31.93103f, 238.1333f), new Vector3(30.76794f, 152.0181f, 0), new Vector3(30.76796f, 165.2534f, 0), ShotState.EShotState_FadeInWithMoving, 60f, 60f, 0f, 0.5f, nMoving);
        shots.Add(nFadeIn, new Vector3(179.6168f, 31.0682f, 233.8559f), new Vector3(188.6245f, 31.93103f, 238.1333f), new Vector3(30.76794f, 152.0181f, 0), new Vector3(30.76796f, 165.2534f, 0), ShotState.EShotState_FadeOutWithMoving, 60f, 60f, 0.5f, 1f, nFadeOut);
    }
    /// <summary>
    /// The 4000, 600 and 5500 trio splits one path as 0 to 0.2, 0.2 to 0.8 and 0.8 to 1. A tracking
    /// shot with value 1 ends the sequence.
    /// </summary>
    void InitScene30_2Opening()
    {
        shots.Add(1500f, new Vector3(712.0266f, 6.050787f, 156.1062f), new Vector3(712.0266f, 6.050787f, 157.9382f), new Vector3(11.27649f, 265.9098f, 0), new Vector3(11.27649f, 265.9098f, 0), ShotState.EShotState_Move, 60f, 60f);
        shots.Add(1200f, new Vector3(699.4507f, 6.598103f, 165.383f), new Vector3(697.9257f, 5.868584f, 164.3027f), new Vector3(28.29335f, 326.5858f, 0),  new Vector3(17.29255f, 347.0404f, 0), ShotState.EShotState_Move, 60f, 60f);
        shots.Add(1400f, new Vector3(699.8593f, 4.808031f, 176.4531f), new Vector3(703.0441f, 4.808031f, 175.4469f), new Vector3(3.197789f, 33.79391f, 0f), new Vector3(0.7913653f, -0.41171265f, 0f), ShotState.EShotState_Move, 60f, 60f);
        shots.Add(4000f, new Vector3(674.5426f, 4.079822f, 176.3248f), new Vector3(668.099f, 4.946463f, 176.0435f), new Vector3(-7.459198f, 263.1595f, 0f), new Vector3(5.26038f, 259.2061f, 0f), ShotState.EShotState_Move, 60f, 60f, 0f, 0.2f);
        shots.Add(600f, new Vector3(674.5426f, 4.079822f, 176.3248f), new Vector3(668.099f, 4.946463f, 176.0435f), new Vector3(-7.459198f, 263.1595f, 0f), new Vector3(5.26038f, 259.2061f, 0f), ShotState.EShotState_Move, 60f, 60f, 0.2f, 0.8f);
        shots.Add(5500f, new Vector3(674.5426f, 4.079822f, 176.3248f), new Vector3(668.099f, 4.946463f, 176.0435f), new Vector3(-7.459198f, 263.1595f, 0f), new Vector3(5.26038f, 259.2061f, 0f), ShotState.EShotState_Move, 60f, 60f, 0.8f, 1f);
        shots.Add(1800f, new Vector3(626.4501f, 16.47847f, 147.9595f), new Vector3(636.6973f, 13.06985f, 147.6659f), new Vector3(35.34085f, 39.53429f, 0), new Vector3(28.46533f, 18.2203f, 0), ShotState.EShotState_Move, 60f, 60f);
        shots.AddTrackingShot(1800f, 1f, new Vector3(659.6997f, 8.175407f, 175.9086f), new Vector3(21.41796f, 251.1956f, 0f));
    }
    /// <summary>
    /// Six Moves, then a 1500-long tracking shot with value 1. There is no fade or black shot in
    /// this builder.
    /// </summary>
    void InitScene31Opening()
    {
        shots.Add(1500f, new Vector3(80.11128f, 16.18432f, 20.09636f), new Vector3(79.577f, 15.866f, 21.244f), new Vector3(14.09481f, 335.0419f, 0), new Vector3(14.09481f, 335.0418f, 0), ShotState.EShotState_Move, 60f, 60f);
        shots.Add(1500f, new Vector3(70.77023f, 15.60021f, 30.4048f), new Vector3(70.76768f, 13.52334f, 30.4546f), new Vector3(358.6249f, 357.0435f, 0), new Vector3(358.6249f, 357.0435f, 0), ShotState.EShotState_Move, 60f, 60f);
        shots.Add(2200f, new Vector3(81.82098f, 17.35546f, 66.60831f), new Vector3(81.82098f, 17.35546f, 66.60831f), new Vector3(17.18888f, 211.6269f, 0f), new Vector3(11.51675f, 235.6911f, 0), ShotState.EShotState_Move, 60f, 60f);
        shots.Add(1000f, new Vector3(22.675f, 16.28764f, 50.17939f), new Vector3(21.90097f, 16.28764f, 50.39812f), new Vector3(3.953367f, 15.77832f, 0), new Vector3(3.953544f, 18.52919f, 0), ShotState.EShotState_Move, 60f, 60f);
        shots.Add(1000f, new Vector3(21.65578f, 17.27119f, 61.03862f), new Vector3(20.89697f, 17.27119f, 60.5732f), new Vector3(10.82905f, 148.4764f, 0), new Vector3(10.31341f, 144.8669f, 0), ShotState.EShotState_Move, 60f, 60f);
        shots.Add(1000f, new Vector3(34.4333f, 12.17987f, 48.22538f), new Vector3(32.0255f, 12.17987f, 45.21272f), new Vector3(344.7021f, 296.1276f, 0), new Vector3(343.6707f, 319.8481f, 0), ShotState.EShotState_Move, 60f, 60f);
        shots.AddTrackingShot(1500, 1f, new Vector3(17.40886f, 17.3448f, 54.92533f), new Vector3(11.17282f, 88.24804f, 0f));
    }
    /// <summary>
    /// The 3500, 500 and 4000 trio splits one path as 0 to 0.2, 0.2 to 0.8 and 0.8 to 1. A
    /// 2000-long tracking shot with value -1 closes the sequence.
    /// </summary>
    void InitScene32Opening()
    {
        shots.Add(1500f, new Vector3(2.214668f, 11.53738f, 15.30518f), new Vector3(5.651947f, 12.03403f, 19.22528f), new Vector3(6.875398f, 59.78218f, 0), new Vector3(2.750148f, 95.53467f, 0), ShotState.EShotState_Move, 60f, 60f);
        shots.Add(1500f, new Vector3(7.763777f, 12.60749f, 18.25263f), new Vector3(4.793453f, 12.60749f, 15.19797f), new Vector3(5.500295f, 152.9451f, 0), new Vector3(5.500298f, 123.5524f, 0), ShotState.EShotState_Move, 60f, 60f);
        shots.Add(3500f, new Vector3(24.7645f, 11.6847f, 16.60395f), new Vector3(32.42976f, 11.37051f, 16.44609f), new Vector3(355.0153f, 88.48753f, 0), new Vector3(355.3589f, 87.62759f, 0), ShotState.EShotState_Move, 60f, 60f, 0f, 0.2f);
        shots.Add(500f, new Vector3(24.7645f, 11.6847f, 16.60395f), new Vector3(32.42976f, 11.37051f, 16.44609f), new Vector3(355.0153f, 88.48753f, 0), new Vector3(355.3589f, 87.62759f, 0), ShotState.EShotState_Move, 60f, 60f, 0.2f, 0.8f);
        shots.Add(4000f, new Vector3(24.7645f, 11.6847f, 16.60395f), new Vector3(32.42976f, 11.37051f, 16.44609f), new Vector3(355.0153f, 88.48753f, 0), new Vector3(355.3589f, 87.62759f, 0), ShotState.EShotState_Move, 60f, 60f, 0.8f, 1f);
        shots.Add(1500f, new Vector3(70.39084f, 12.97955f, 1.254839f), new Vector3(70.39084f, 12.97955f, 1.254839f), new Vector3(18.22009f, 300.1487f, 0), new Vector3(9.110082f, 321.2908f, 0), ShotState.EShotState_Move, 60f, 60f);
        shots.AddTrackingShot(2000f, -1f, new Vector3(79.77054f, 13.20269f, 15.49855f), new Vector3(34.89316f, 38.8121f, 0));
    }

    /// <summary>
    /// A 10-long Black carries the same pose the following fade-in starts from. The third shot uses
    /// the pair 97 and 93 instead of 60. The fifth keeps its position and first two direction
    /// components while the third goes from 80 to 100, and one random final shot follows.
    /// </summary>
    void InitScene33Opening()
    {
        shots.Add(10f, new Vector3(48.9137f,23.28731f,23.76131f), new Vector3(48.9137f,23.28731f,23.76131f), new Vector3(38.5551f,240.9525f,0f), new Vector3(38.5551f,240.9525f,0),ShotState.EShotState_Black, 60f, 60f);
        shots.Add(3000f, new Vector3(48.9137f,23.28731f,23.76131f), new Vector3(48.26f,22.69f,23.4f), new Vector3(38.5551f,240.9525f,0f), new Vector3(38.5551f,240.9525f,0),ShotState.EShotState_FadeInWithMoving, 60f, 60f, 0f, 1f, 2800);
        shots.Add(3000f,new Vector3(18.74f,17.41f,17.8f),new Vector3(18.74f,15.78f,17.8f), new Vector3(270f,270f,0f),new Vector3(270f,270f,0f),ShotState.EShotState_Move, 97f, 93f);
        shots.Add(3000f,new Vector3(19.97771f,21.29895f,2.497869f),new Vector3(18.93152f,16.98512f,4.841669f), new Vector3(61.0732f,-1.9931946f,0f),new Vector3(57.97934f,28.25897f,0),ShotState.EShotState_Move, 60f, 60f);
        shots.Add(3000f, new Vector3(18.51996f,31.5f,19.07001f), new Vector3(18.51996f,31.5f,19.07001f), new Vector3(90f,0f,80f) ,new Vector3(90f,0f,100f),ShotState.EShotState_Move, 60f, 60f);

        // Random.Range(0, 2) with ints returns 0 or 1, so exactly one of the two cases runs,
        // adding either a tracking shot or a Move of the same 3000 length.
        switch (Random.Range(0, 2))
        {
            case 0:
                shots.AddTrackingShot(3000f, 1f, new Vector3(24.19733f, 14.80809f, 18.95053f), new Vector3(11.22506f, 269.8276f, 0));
                break;
            case 1:
                // 360f + -11.9f gives 348.1 and 360f - 6.23f gives 353.77, so the first direction
                // component goes from 348.1 to 353.77, a change of 5.67.
                shots.Add(3000f, new Vector3(23.2f, 12.72f, 19.07001f), new Vector3(22.38f,12.89f, 19.07001f), new Vector3(360f + -11.9f, 270f,0f), new Vector3(360f -6.23f, 270f,0f) ,ShotState.EShotState_Move, 60f, 60f);
                break;
        }
    }

    /// <summary>
    /// A 1-long Black comes first, then four tracking shots whose signed values are 0.3, -0.3, 0.4
    /// and -0.5, then a 2500 Move to finish.
    /// </summary>
    void InitScene34Opening()
    {
        shots.Add(1f, new Vector3(14.26065f,7.071894f,3.758191f), new Vector3(15.47969f,9.674372f,4.104864f), new Vector3(6.635678f,346.2494f,0f), new Vector3(6.635678f,346.2494f,0f), ShotState.EShotState_Black, 60f, 60f);
        shots.AddTrackingShot(1800f, 0.3f, new Vector3(16.5726f,5.686768f,5.203302f), new Vector3(350.822f,335.4562f,0f));
        shots.AddTrackingShot(1600f, -0.3f, new Vector3(9.334696f,12.1004f,7.022571f), new Vector3(27.26213f,19.42361f,0f));
        shots.AddTrackingShot(1500f, 0.4f, new Vector3(15.03111f,9.119079f,13.41401f), new Vector3(16.43438f,300.5273f,0f));
        shots.AddTrackingShot(1500f, -0.5f, new Vector3(14.24037f,14.70628f,29.49054f), new Vector3(40.49748f,73.74007f,0f));
        shots.Add(2500f, new Vector3(13.47383f,10.61174f,28.21611f), new Vector3(12.94586f,11.35107f,30.67605f), new Vector3(343.4315f,347.1093f,0f), new Vector3(346.6967f,353.1247f,0f), ShotState.EShotState_Move, 60f, 60f);
    }

    /// <summary>
    /// Until the first-join-home task is received, the whole tour is replaced by a single 100-long
    /// Black shot. StartOpeningMovie still locks input and starts playback, and AfterMovie runs as
    /// its callback as usual. Once the task is received, the full subtitled tour below is queued
    /// instead.
    /// </summary>
    void InitScene9001Opening()
    {
        if ( !UserTask.Inst().IsTaskReceive( TaskApi.GetFirstJoinHomeTask() ) )
        {
            // 首次进入家园直接显示开始的画面
            shots.Add(100f, Vector3.zero, Vector3.zero, Vector3.zero, Vector3.zero, ShotState.EShotState_Black, 60f, 60f);
            return;
        }
        

        shots.Add(1000f, Vector3.zero, Vector3.zero, Vector3.zero, Vector3.zero, ShotState.EShotState_Black, 60f, 60f);

        // AddSubtitle takes a string from PingyingToChinese.GetSubtitleStr and two numbers, 4000
        // and 500 here. Subtitles go into the same queue object between shot calls, and later in
        // this builder some are added two in a row.
        shots.AddSubtitle(PingyingToChinese.GetSubtitleStr("这是属于你自己的家园"), 4000, 500);

        // opening
        shots.Add(4000f, new Vector3(150.2146f, 34.09419f, 53.61707f), new Vector3(139.2305f, 37.43495f, 56.79703f), new Vector3(33.45068f, 243.9088f, 0), new Vector3(38.54041f, 230.4658f, 0), ShotState.EShotState_FadeInWithMoving, 60f, 60f, 0f, 1f, 1500);
        // 强制角度不动两秒钟给提示做时间
        shots.Add(3000f, new Vector3(116.6786f, 20.89486f, 54.95123f), new Vector3(116.6774f, 20.89328f, 54.94869f), new Vector3(8.80211f, 244.0431f, 0), new Vector3(16.02127f, 228.4018f, 0), ShotState.EShotState_Move, 60f, 60f);
        shots.AddSubtitle(PingyingToChinese.GetSubtitleStr("在这里你可以种植资源，兑换材料，加工制造等"), 5000, 500);
        
        // 在各种设施附近
        Vector3 v3FarmCamera = Vector3.zero;
        // Building a vector one component at a time from Vector3.zero gives the same value as new
        // Vector3(x, y, z). The six points built this way are reused below as start and end
        // positions.
        v3FarmCamera.x = 118.5428f;
        v3FarmCamera.y = 19.58571f;
        v3FarmCamera.z = 33.73965f;

        Vector3 v3FarmPos = Vector3.zero;
        v3FarmPos.x = 98.99286f;
        v3FarmPos.y = 15.48726f;
        v3FarmPos.z = 52.12411f;

        Vector3 v3JiagongCamera = Vector3.zero;
        v3JiagongCamera.x = 99.21522f;
        v3JiagongCamera.y = 16.94658f;
        v3JiagongCamera.z = 44.10327f;
        Vector3 v3JiagongCreate = Vector3.zero;
        v3JiagongCreate.x = 98.54854f;
        v3JiagongCreate.y = 16.11752f;
        v3JiagongCreate.z = 42.81194f;

        Vector3 v3GuajiCamera = Vector3.zero;
        v3GuajiCamera.x = 95.5f;
        v3GuajiCamera.y = 21.26f;
        v3GuajiCamera.z = 51.28f;
        Vector3 v3GuajiPos = Vector3.zero;
        v3GuajiPos.x = 97.11808f;
        v3GuajiPos.y = 17.12256f;
        v3GuajiPos.z = 50.77f;
        // 管家
        shots.Add(20000f, v3FarmCamera, v3FarmPos, new Vector3(28.39694f, 306.3027f, 0),  new Vector3(2.957384f, 274.8476f, 0), ShotState.EShotState_Move, 60f, 60f, 0f, 0.05f);
        shots.Add(500f, v3FarmCamera, v3FarmPos, new Vector3(28.39694f, 306.3027f, 0),  new Vector3(2.957384f, 274.8476f, 0), ShotState.EShotState_Move, 60f, 60f, 0.05f, 0.95f);
        shots.Add(30000f, v3FarmCamera, v3FarmPos, new Vector3(28.39694f, 306.3027f, 0),  new Vector3(2.957384f, 274.8476f, 0), ShotState.EShotState_Move, 60f, 60f, 0.96f, 1.0f);

        // 加工厂
        shots.Add(3500f, v3JiagongCamera, v3JiagongCreate, new Vector3(24.95912f, 257.6587f, 0),  new Vector3(10.17686f, 296.5051f, 0), ShotState.EShotState_Move, 60f, 60f);
        shots.AddSubtitle(PingyingToChinese.GetSubtitleStr("你可以在你的管家处了解家园的主要功能"), 3300, 100);
        // 挂机
        shots.Add(4000f, v3GuajiCamera, v3GuajiPos, new Vector3(35.85591f, 294.063f, 0),  new Vector3(10.07279f, 293.8911f, 0), ShotState.EShotState_Move, 60f, 60f);
        shots.AddSubtitle(PingyingToChinese.GetSubtitleStr("在你的加工机器处进行装备制造，属性重铸，材料合成等"), 3000, 500);
        shots.AddTrackingShot(3000f, 2f, new Vector3(101.0622f, 22.38544f, 34.82486f), new Vector3(35.10064f, 60.91556f, 0));
        shots.AddSubtitle(PingyingToChinese.GetSubtitleStr("在你的农地里种植植物"), 3000, 0);

        // The second direction component stays at 269.9619, and position moves about 28 in z, from
        // 56.41559 to 28.22302.
        shots.Add(7000f, new Vector3(139.9814f, 29.00459f, 56.41559f), new Vector3(140.0002f, 29.0174f, 28.22302f),new Vector3(37.67887f, 269.9619f, 0f), new Vector3(37.67887f, 269.9619f, 0f), ShotState.EShotState_Move, 60f, 60f);
        shots.AddSubtitle(PingyingToChinese.GetSubtitleStr("要注意的是： 怪物会从这条路入侵你的家园"), 5000, 500);
        shots.AddSubtitle(PingyingToChinese.GetSubtitleStr("你需要在这些底座上建造防御塔来抵御一波又一波的怪物入侵"), 6200, 200);
        // 会变形的路
        shots.Add(5000f, new Vector3(127.5642f, 19.31776f, 34.40900f), new Vector3(130.0891f, 19.31277f, 32.30551f),new Vector3(41.0129f, 57.03022f, 0), new Vector3(39.98158f, 14.40223f, 0), ShotState.EShotState_Move, 60f, 60f);
        // 怪物的来源
        shots.Add(4000f, new Vector3(100.8704f, 16.43812f, 34.61792f), new Vector3(103.6555f, 16.47374f, 34.36946f),new Vector3(9.041472f, 38.33089f, 0), new Vector3(6.291283f, -42.628113f, 0), ShotState.EShotState_Move, 60f, 60f);
        shots.AddSubtitle(PingyingToChinese.GetSubtitleStr("这就是你的家园"), 2800, 500);
        shots.AddSubtitle(PingyingToChinese.GetSubtitleStr("一直在等待着你的来临"), 3000, 500);
        // 镜头结束
        shots.Add(800f,  new Vector3(102.7989f, 16.28312f, 44.04344f), new Vector3(102.5191f, 15.68536f, 39.65002f),new Vector3(358.3845f, 183.6436f, 0), new Vector3(356.6659f, 185.0184f, 0), ShotState.EShotState_Move, 60f, 60f);
        shots.AddOneFixedShot(2000f);
        // The closing FadeOut passes a real start pose with a zero end position and direction.
        shots.Add(1500f, new Vector3(102.5191f, 15.68536f, 39.65002f), new Vector3(0.0f, 0.0f, 0.0f), new Vector3(356.6659f, 185.0184f, 0), new Vector3(0.0f, 0.0f, 0.0f), ShotState.EShotState_FadeOut, 60f, 60f);
    }

    /// <summary>
    /// Used for every nonzero index on map 9001. AddOneFixedShot receives this component's
    /// transform as a second argument here, the only call that does so. Four subtitles are queued
    /// in a row before AddTrackingShot(1200, -1.1f), which is given no target pose.
    /// </summary>
    void InitScene9001Defensive()
    {
        shots.AddOneFixedShot(800, transform);
        shots.AddMoveToShot(700f, new Vector3(127.1739f, 32.09412f, 58.76861f), new Vector3(44.55437f, 245.6265f, 0.0f) );

        shots.AddSubtitle(PingyingToChinese.GetSubtitleStr("这是一条警戒线！"), 3000, 200 );
        shots.AddSubtitle(PingyingToChinese.GetSubtitleStr("如果怪物冲过界限，防守就会失败"), 5000, 100 );
        shots.AddSubtitle(PingyingToChinese.GetSubtitleStr("怪物会从这里进入你的家园"), 3500, 1000);
        shots.AddSubtitle(PingyingToChinese.GetSubtitleStr("赶快去阻止它们吧"), 3000, 0);
        shots.AddTrackingShot(1200, -1.1f);

        // These two 300-long Fixed shots pass Vector3.zero for both end values.
        shots.Add(300, new Vector3(123.8018f, 30.2433f, 56.56653f), Vector3.zero, new Vector3(48.67963f, 250.9551f, 0.0f), Vector3.zero, ShotState.EShotState_Fixed, 60f, 60f);
        shots.Add(300, new Vector3(119.3696f, 25.04104f, 54.9617f), Vector3.zero, new Vector3(47.82006f, 250.0955f, 0.0f), Vector3.zero, ShotState.EShotState_Fixed, 60f, 60f);
        // A 1900 FadeOutWithMoving with 500 is followed directly by a 3000 FadeInWithMoving, also
        // with 500, that starts from a different pose.
        shots.Add(1900, new Vector3(115.4736f, 20.46811f, 53.55104f), new Vector3(113.93f, 18.61f, 53.02f), new Vector3(48.67963f, 250.9551f, 0.0f), new Vector3(48.67964f, 250.9551f, 0.0f), ShotState.EShotState_FadeOutWithMoving, 60f, 60f, 0f, 1f, 500);

        shots.Add(3000, new Vector3(117.1859f, 20.39939f, 18.44092f), new Vector3(117.1859f, 20.39939f, 18.44092f),new Vector3(19.69814f, 3.437982f, 0.0f), new Vector3(22.62022f, 51.22263f, 0.0f),ShotState.EShotState_FadeInWithMoving, 60f, 60f, 0f, 1f, 500);
        shots.Add(3000, new Vector3(143.3818f, 20.98076f, 17.60385f), new Vector3(143.3818f, 20.98076f, 17.60385f),new Vector3(37.91824f, 313.7625f, 0.0f), new Vector3(19.01056f, 313.7625f, 0.0f), ShotState.EShotState_Move, 60f, 60f);
        shots.Add(3000, new Vector3(129.8175f, 19.63242f, 67.24115f), new Vector3(129.8175f, 19.63242f, 67.24115f),new Vector3(13.16654f, 196.3635f, 0.0f), new Vector3(6.462883f, 249.4768f, 0.0f), ShotState.EShotState_Move, 60f, 60f);
        shots.Add(1000, new Vector3(133.9325f, 25.48079f, 52.1406f), new Vector3(133.9325f, 25.48079f, 52.1406f),new Vector3(27.70961f, -90.24161f, 0.0f), new Vector3(27.70961f, -90.24161f, 0.0f), ShotState.EShotState_Fixed, 60f, 60f);
        // Moves over 150 to a point about 0.8 higher in x than the Fixed shot before it, keeping
        // the same direction. AddOneFixedShot(400) then holds before the final fade.
        shots.AddMoveToShot(150, new Vector3(134.766f, 25.918f, 52.144f), new Vector3(27.70961f, -90.24161f, 0.0f));
        shots.AddOneFixedShot(400);
        shots.Add(500, new Vector3(134.766f, 25.918f, 52.144f), new Vector3(115.6001f, 16.85682f, 52.16045f), new Vector3(27.70961f, 269.7584f, 0.0f), new Vector3(22.55298f, 269.9305f, 0), ShotState.EShotState_FadeOutWithMoving, 60f, 60f, 0f, 1f, 500);
        shots.Add(500, Vector3.zero, Vector3.zero, Vector3.zero, Vector3.zero, ShotState.EShotState_Black, 60f, 60f);
    }
    #endregion
    /// <summary>
    /// Callback passed by StartOpeningMovie. It restores input and clears the UI movie-time flag,
    /// then queues a 1500 FadeInWithoutBlank and starts it with AfterFadeIn as a second movie.
    /// m_bMovieIndex is left unchanged so that AfterFadeIn can still read it.
    /// </summary>
    void AfterMovie()
    {
        if (CUnitManager.Inst()._MyPlayer != null)
        {
            CUnitManager.Inst()._MyPlayer.SetCanControl(true);
        }
        GetComponent<CUserControl>().enabled = true;
        CUIManager.Inst().SetMovieTime(false);
        CUIManager.Inst().AfterIniMasterShow();

        // No StopMovie comes before this Add, unlike in SetFixedCamera.
        shots.Add(1500, Vector3.zero, Vector3.zero, Vector3.zero, Vector3.zero, ShotState.EShotState_FadeInWithoutBlank, 60f, 60f);
        shots.StartMovie(transform, AfterFadeIn, 60f);
        // These are the same distance-50 setting and moved notice for the player as in
        // AfterFixedCamera, made after the fade-in movie has been started.
        CUnitManager.Inst().SetCheckDistance_model(50.0f);
        CUnitManager.Inst().WhenUnitMoved(CUnitManager.Inst()._MyPlayer);
        // Index 1 calls StartHomeTianTiMode(1) and index 2 calls StartHomeTrain, each only on a
        // home map. Index 0 and any other value start nothing here. Both calls come after the
        // fade-in movie has already been started.
        if (m_bMovieIndex == 1)
        {
            if (GameMap.IsInMap_home())
            {
                // 开始天梯玩法的浮现
                CHomeManager.Inst().StartHomeTianTiMode(1);
            }
        }
        else if (m_bMovieIndex == 2)
        {
            if (GameMap.IsInMap_home())
            {
                //进入击破时光机
                CHomeManager.Inst().StartHomeTrain();
            }
        }
        Debug.Log("开场动画结束！");
    }
    /// <summary>
    /// Callback of the fade-in movie chained by AfterMovie. Only index 0 gets the whirl-sight check
    /// and the CFadeTips display, so runs with index 1 or 2 skip both before the index is reset.
    /// </summary>
    void AfterFadeIn()
    {
        if (0 == m_bMovieIndex)
        {
            if (!GameMap.IsInMap_home() && GameMap.IsInMap_fb() && !GameApi.OneAreaFubenIsActive(GameDefine.COPY_DIFFICULTY_TYPE.NORMAL))
            {
                if (GameGlobal.g_userData.m_iMapID == 103 || GameGlobal.g_userData.m_iMapID == 104)
                {
                    CSimpleTask.Inst().ShowWhirlSightTips();
                }
            }
            // Shown for every index-0 run after the whirl-sight check, keyed by GameMap.GetMapID()
            // rather than the m_iMapID field that StartOpeningMovie switches on.
            CFadeTips.Inst().Show(GameMap.GetMapID());
        }
        m_bMovieIndex = 0; // 电影播放完成
        Debug.Log("淡入结束！");
    }
    /// <summary>
    /// Checks the playing flag first, so StopMovie is called only while a movie is running.
    /// </summary>
    public void EscToQuitMovie()
    {
        if (shots.GetBeInMovie())
        {
            shots.StopMovie();
        }
    }
}
