/*
 * A static collection of client-side helpers for the game: per-platform screen setup, terrain
 * height sampling by raycast, hostility and unit-type tests, toon-shader material tweaks, currency
 * and item checks, map and dungeon entry requests, equipment and weapon scoring formulas,
 * guide-tip refreshes, and time, color and string formatting. Most methods read shared singletons
 * such as GameGlobal.g_userData, CUserItemData and CUnitManager instead of taking state as
 * parameters, so they assume login data is already loaded. Each network request builds a
 * MsgPacket, gives it a command, pushes typed fields in the order the server reads them and passes
 * it to GameGlobal.SendMsg. The lookup tables at the bottom must be filled by InitAttrQMap and
 * InitAttrRecastQMap before the scoring and attribute formulas that read them give table-based
 * results.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Text;

public class GameApi
{
    //GetCheckTerrianPos 的检测次数: Down 为从高处向下检测一次
    public enum CheckTerrianType
    {
        /// <summary>
        /// The only member. Its value equals the maxCount that makes GetCheckTerrianPos cast a
        /// single ray from h above the point instead of stepping upward.
        /// </summary>
        Down = 1,
    }

    /// <summary>
    /// SetScreenAbout sets this on Android, iOS and Windows Phone, and nothing in this class clears
    /// it. It makes GetMousePosition return the stored touch point and makes IsWifi look at network
    /// reachability.
    /// </summary>
    static bool _bOnPhone = false;                  //手机标志
    const float   EquipScale     = 0.5f;
    /// <summary>
    /// Cache for the result of Shader.Find, filled lazily by ChangeShader_toonBasic. It stays null
    /// after a failed lookup, so later calls try the lookup again.
    /// </summary>
    static Shader _shader_toonBasic = null;     
	/// <summary>
	/// Set by input code outside this class. On a phone GetMousePosition returns it in place of
	/// Input.mousePosition, and IsHurtRect flips its y against Screen.height in the same way as a
	/// mouse position.
	/// </summary>
	static public Vector3 _touchPoition=Vector3.zero;			  //触点坐标

    static public bool IsOnPhone() { return _bOnPhone; }
    static public void SetOnPhone() { _bOnPhone = true; }

    /// <summary>
    /// Picks frame rate, fullscreen mode and quality level for the running platform, then applies
    /// all of them together. Defaults are 60 fps, fullscreen and quality level 0. The editor and
    /// the web player raise quality to 1, the web player keeps its current fullscreen state, and
    /// the three phone platforms drop to 30 fps and set the phone flag.
    /// </summary>
    static public void SetScreenAbout()
    {
        int iTargetFrameRate = 60;
        bool bFullScreen = true;
        int iQualityLevel = 0;
        if (Application.platform == RuntimePlatform.WindowsEditor)        //Windows编辑器
        {
            iQualityLevel = 1;
        }
        else if (Application.platform == RuntimePlatform.WindowsWebPlayer)      //网页平台
        {
            bFullScreen = Screen.fullScreen;
            iQualityLevel = 1;
        }
        else if (Application.platform == RuntimePlatform.Android)      //安卓平台
        {
            iTargetFrameRate = 30;
            SetOnPhone();
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)      //苹果平台
        {
            iTargetFrameRate = 30;
            SetOnPhone();
        }
        else if (Application.platform == RuntimePlatform.WP8Player)      //winphone平台
        {
            iTargetFrameRate = 30;
            SetOnPhone();
        }

        QualitySettings.SetQualityLevel(iQualityLevel);
        Application.targetFrameRate = iTargetFrameRate;
		// The fourth argument of Screen.SetResolution is the preferred refresh rate, so phones ask
		// for 30 Hz and other platforms for 60 Hz, matching the target frame rate chosen above.
		Screen.SetResolution(GameGlobal.RESOLUTION_X, GameGlobal.RESOLUTION_Y, bFullScreen, iTargetFrameRate);
        // NeverSleep stops the device from dimming or locking the screen while the player is not
        // touching it.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        Application.runInBackground = true;				                //失去焦点保持后台运行

        // Logging through Debug stays on only in the editor. In every other build the many
        // Debug.Log calls in this class print nothing.
        if (Application.platform != RuntimePlatform.WindowsEditor)
            Debug.logger.logEnabled = false;                //不允许打印log					
    }

    /// <summary>
    /// Desktop and web clients always count as being on Wi-Fi. On a phone only
    /// ReachableViaLocalAreaNetwork counts, so both a carrier connection and no connection give
    /// false. The result depends on SetScreenAbout having set the phone flag first.
    /// </summary>
    static public bool IsWifi()
    {
        if (IsOnPhone() && Application.internetReachability != NetworkReachability.ReachableViaLocalAreaNetwork)
            return false;
        return true;        
    }

	/// <summary>
	/// Forwards the scene change to the main game object. When that object is null, nothing can
	/// load the scene, so the application quits instead.
	/// </summary>
	static public void ChangeMap(string sceneName) 
    {
        if (GameGlobal.g_main != null)
        {
            GameGlobal.g_main.ChangeMap(sceneName);
        }
        else
        {
            Application.Quit();
        }
    }	

    /// <summary>
    /// Asks the server for the data of the map being joined. The move-map command is used when
    /// GameMap reports a free-move map, otherwise the game-map command. Both carry the user ID as
    /// 'I' and the last map ID as 'i', following the convention in this class: 'I' for unsigned
    /// IDs, 'i' for ints, 'f' for floats and 'b' for signed bytes. Nothing is sent before user data
    /// exists.
    /// </summary>
    static public void JoinScene()
    {
        if (GameGlobal.g_userData == null) return;
        MsgPacket vMsgPacket = new MsgPacket();		
        if (GameMap.IsInMap_move())
            vMsgPacket.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_MOVE_REQUEST_DATA);
        else
            vMsgPacket.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_GAME_REQUEST_DATA);
        vMsgPacket.Push('I', GameGlobal.g_userData._userID);        
        vMsgPacket.Push('i', GameMap.GetLastMapID() );
        GameGlobal.SendMsg(vMsgPacket);
    }

	//取当前坐标上的地形y轴(一般单位都应该调用,包括自己)
	static public Vector3 GetCheckTerrianPos(Vector3 pos,float h=1.5f,int maxCount = 100)
	{
		// newPos is the moving ray origin. result starts as the input, so when no ray ever hits,
		// the caller gets pos back unchanged.
		Vector3 newPos = pos;
		Vector3 result = pos;
		bool recordPass = false;
		string lastFindName = string.Empty; 
        // Casts rays downward from higher and higher starting points above pos. It stops at the
        // first collider that is hit twice in a row, or at the first miss after a hit. This lets
        // the search rise over low objects until one surface is found again and again.
        for (int i = 0; i < maxCount; i++)
		{
            // With the defaults, rays start 0.1, 1.6, 3.1 and so on above pos. When maxCount is 1,
            // a single ray starts h above pos.
            float perh = maxCount == 1 ? h : (0.1f + i * h);
            newPos.y = pos.y + perh; 
            RaycastHit hit = new RaycastHit();
            // The ray length is twice the start height, so every ray reaches as far below pos as
            // it started above it. The layer mask 4097 limits which colliders count.
            if (Physics.Raycast(newPos, Vector3.down, out hit, perh * 2f, 4097))
			{
				//记录最后一次获得的y值
				if(lastFindName == hit.collider.gameObject.name)
				{
					// The same object name as the last recorded hit means the surface is stable,
					// so the earlier recorded point is kept as the answer.
					break;
				}
				else
				{
					// A new object name replaces the candidate surface, and the loop keeps going
					// to see whether the next, higher ray confirms it.
					lastFindName = hit.collider.gameObject.name;
					// The hit point is lifted by 0.05 so the unit stands slightly above the
					// surface and not inside it.
					result = new Vector3(hit.point.x, hit.point.y+0.05f, hit.point.z);
					recordPass = true;
				}
            }
			else
			{
				// A miss after at least one hit ends the search with the last recorded point. A
				// miss before any hit just tries the next, higher origin.
				if (recordPass) break;
			}
		}

		return result;
	}

	//修正单位矫正位置
	static public void ModifiUnitPos(CUnit unit,Vector3 pos,float maxDis,bool bSmoothDisplace = false)
	{
		// Compares client and server positions on the horizontal plane only. Both copies have y
		// set to 0, so a height difference alone never triggers a correction.
		Vector3 cPos = unit.GetPosition();
		Vector3 sPos = pos;sPos.y = 0;cPos.y = 0;
		if (Vector3.Distance(cPos,sPos) > maxDis)
		{
			Debug.Log(("单位位置检测修正 : " + unit.m_iUnitID+ "," +unit.GetPosition()+ "," +pos +" , "+ maxDis +" , "+cPos.magnitude +" , "+ bSmoothDisplace));
			// Puts back the unit's own height, so the terrain search starts where the unit stands
			// and ignores the height in pos.
			sPos.y = unit.GetPosition().y;
			// A hard correction snaps the unit onto the terrain under the server's x and z. A
			// smooth correction needs a ranger component and otherwise falls back to the same
			// snap.
			if(!bSmoothDisplace)
			{
				unit.ModifiPosition(GameApi.GetCheckTerrianPos(sPos));
			}
			else
			{
				CRanger ranger = unit.GetSelf_ranger();
				if(ranger == null)
				{
					unit.ModifiPosition(GameApi.GetCheckTerrianPos(sPos));
				}
				else
				{
					// The smooth move gets the full server position, including its y, and a
					// deadline 100 ahead of the self time kept by CUnitManager.
					ranger.BeginSmoothDisplace(CUnitManager.Inst().GetSelfTime() + 100,pos);
				}
			}
		}
	}

    /// <summary>
    /// The rect is treated as having its origin at the top left, while mouse and touch positions
    /// grow upward. So y is flipped before a strict inside test, and a point exactly on an edge
    /// counts as outside.
    /// </summary>
    static public bool IsHurtRect(Rect m_rect)
    {
        Vector3 vMousePosition = GetMousePosition();
        vMousePosition.y = Screen.height - vMousePosition.y;
        if (vMousePosition.x > m_rect.x && vMousePosition.x < m_rect.x + m_rect.width &&
            vMousePosition.y > m_rect.y && vMousePosition.y< m_rect.y + m_rect.height)
        {
            return true;
        }

        return false;
    }


	//判断是否敌人
	static public bool IsEnemy(CMyPlayer pSelfUnit,CUnitBase pTargetUnit)
	{
        // A missing unit on either side, or a target that is a pet or a mine, is never hostile,
        // whatever the camps.
        if (pSelfUnit == null || pTargetUnit == null) return false;
		if (pTargetUnit.m_iUnitType == (int)GameDefine.EUNIT_TYPE.UNIT_TYPE_PET || pTargetUnit.m_iUnitType == (int)GameDefine.EUNIT_TYPE.UNIT_TYPE_MINE) return false;

		int nSelfCamp = pSelfUnit.GetCamp();
		int nTargetCamp = pTargetUnit.GetCamp();

        // A non-null enemy-guild list switches to guild-war rules. When both units have a guild,
        // only that list decides.
        if (pSelfUnit.m_enemyGuilds != null) //有PK对战的情况下，走此逻辑
        {
            if (pSelfUnit.GetGuildID() > 0 && pTargetUnit.GetGuildID() > 0)
            {
                // List.Find returns the matching guild ID itself, or 0 when nothing matches. The
                // target's guild ID is already known to be above 0, so a non-zero result means the
                // target's guild is listed.
                int index = pSelfUnit.m_enemyGuilds.Find(gid => { return gid == pTargetUnit.GetGuildID(); });
                if (index != 0) //在敌对公会列表中
                {
                    return true;
                }
                return false;
            }
            else
            {
                // When at least one unit has no guild during a war: same camp is friendly, two
                // camps of 101 or more are friendly, and camp 1 on either side is hostile.
                // Anything else counts as not hostile.
                if (nSelfCamp == nTargetCamp) //相同阵营非敌人
                {
                    return false;
                }
                if (nSelfCamp >= 101 && nTargetCamp >= 101) //阵营中属性设定为 >101的数字就是非敌人属性
                {
                    return false;
                }
                if (nSelfCamp == 1 || nTargetCamp == 1) //竞技场，为敌人
                {
                    return true;
                }
                return false;       
            }           
        }

        //正常逻辑
        if (nSelfCamp >= 101 && nTargetCamp >= 101)//阵营中属性设定为 >101的数字就是非敌人属性
        {
            return false;
        }
        if (nSelfCamp != nTargetCamp)
            return true;
		return false;
	}

    // 判断是否是PLAYER
    static public bool IsPlayer(CUnit unit)
    {
        return unit.m_iUnitType == (int)GameDefine.EUNIT_TYPE.UNIT_TYPE_PLAYER;
    }

    /// <summary>
    /// Tests whether segments ua-ub and va-vb cross on the x/z plane, ignoring y. It first checks
    /// that their bounding boxes overlap, then checks that each segment's ends lie on opposite
    /// sides of the other. The &gt;= tests let touching ends and collinear overlap count as
    /// crossing. For example, (0,0)-(2,2) and (0,2)-(2,0) give products 16 and 16, so the result is
    /// true.
    /// </summary>
    static public bool Intersect(Vector3 ua, Vector3 ub, Vector3 va, Vector3 vb)
    {
        return Mathf.Max(ua.x, ub.x) >= Mathf.Min(va.x, vb.x) && Mathf.Max(va.x, vb.x) >= Mathf.Min(ua.x, ub.x)
        && Mathf.Max(ua.z, ub.z) >= Mathf.Min(va.z, vb.z) && Mathf.Max(va.z, vb.z) >= Mathf.Min(ua.z, ub.z)
        && multiply(va, ub, ua) * multiply(ub, vb, ua) >= 0
        && multiply(ua, vb, va) * multiply(vb, ub, va) >= 0;
    }

    static public float multiply( Vector3 v1, Vector3 v2, Vector3 v0)
    {
        // This is the 2D cross product of v1-v0 and v2-v0 on x and z. Its sign tells which side of
        // the line from v0 through v1 the point v2 lies on, and it is 0 when the three points are
        // collinear.
        return (v1.x - v0.x) * (v2.z - v0.z) - (v2.x - v0.x) * (v1.z - v0.z);
    }

    //判断怪物是否为敌人
    static public bool IsMonster(CUnit unit)
    {
        // True only for a monster-type unit whose NPC monster type is one of the three listed
        // kinds and that IsEnemy rates hostile to the own player. Because && short-circuits,
        // GetSelf_npc is only reached for monster-type units.
        return unit.m_iUnitType == (int)GameDefine.EUNIT_TYPE.UNIT_TYPE_MONSTER &&
               (unit.GetSelf_npc().m_iMonsterType == (int)GameDefine.EMONSTER_TYPE.MANNERISM          //玩法怪
             || unit.GetSelf_npc().m_iMonsterType == (int)GameDefine.EMONSTER_TYPE.MONSTER            //普通怪物
             || unit.GetSelf_npc().m_iMonsterType == (int)GameDefine.EMONSTER_TYPE.ELITE) &&
               IsEnemy(CUnitManager.Inst()._MyPlayer, unit);
    }

    //半个描线
    static public void ToonShader_Outline(Transform obj, float perLight = 1.0f,float fOutline = 0.002f)
    {
        // Same as the Ex version with a black outline.
        ToonShader_OutlineEx(obj, Color.black, perLight, fOutline);
    }
    //自定义描线颜色
    static public void ToonShader_OutlineEx(Transform obj, Color cl, float perLight = 1.0f, float fOutline = 0.002f)
    {
        // A null transform, a missing renderer or a missing material leaves everything untouched.
        // The edits themselves are written to the renderer's sharedMaterial.
        if (obj == null) return;
        Renderer ren = obj.GetComponent<Renderer>();
        if (ren == null || ren.material == null)
            return;
        ToonShader_OutlineMaterial(ren.sharedMaterial, cl, perLight, fOutline);
    }

    //自定义材质描线
    static public void ToonShader_OutlineMaterial(Material mm, Color cl, float perLight = 1.0f, float fOutline = 0.002f)
    {
        // Multiplying by Color.white leaves the sky ambient light unchanged. perLight then scales
        // all four channels including alpha, so 0.5 halves both brightness and alpha.
        Color cAmbient = CSkyManager.Inst().GetJustMapSkyAmbientLight() * Color.white * perLight;
        mm.SetColor("_Color", cAmbient);
        mm.SetColor("_OutlineColor", cl);
        mm.SetFloat("_Outline", fOutline);
    }

    //卡通渲染
    static public void ToonShader(Transform obj, float perLight = 1.0f)
    {
        // Like the outline version, but only the main color is tinted and there is no null check
        // on obj.
        Renderer ren = obj.GetComponent<Renderer>();
        if (ren == null || ren.material == null)
            return;
        ToonShader_material(ren.sharedMaterial, perLight);
    }

    static public void ToonShader_material(Material mm, float perLight = 1.0f)
    {
        Color cAmbient = CSkyManager.Inst().GetJustMapSkyAmbientLight() * Color.white * perLight;
        mm.SetColor("_Color", cAmbient);
    }

    //根据当前材质，判断是否需要卡通渲染
    static public void ToonShader_check(Transform obj, float perLight = 1.0f,float fOutline = 0.002f)
    {
        // Only the two toon shaders are handled, matched by exact shader name. The outline variant
        // gets a black outline, and any other shader is left alone.
        Renderer ren = obj.GetComponent<Renderer>();
        if (ren == null || ren.material == null || ren.material.shader == null)
            return;

        if("Toon/Basic Outline" == obj.GetComponent<Renderer>().material.shader.name)
        {
            ToonShader_Outline(obj, perLight, fOutline);
        }
        else if("Toon/Basic" == obj.GetComponent<Renderer>().material.shader.name)
        {
            ToonShader(obj, perLight);
        }       
    }

	/// <summary>
	/// Swaps the renderer's shared material to the basic toon shader and tints it with c.
	/// </summary>
	static public void ChangeShader_toonBasic(Transform obj, Color c) {
        Renderer ren = obj.GetComponent<Renderer>();
        if (ren == null || ren.material == null || ren.material.shader == null)
            return;
        if (_shader_toonBasic == null)
        {
            _shader_toonBasic = new Shader();
            _shader_toonBasic = Shader.Find("Toon/Basic");
        }
        // If the shader cannot be found, the material keeps its current shader and color.
        if (_shader_toonBasic == null)
            return;

        ren.sharedMaterial.shader = _shader_toonBasic;
		ren.sharedMaterial.SetColor("_Color" ,c);
	}

    //检测金币是否足够
    static public void IsGameMoneyEnough(uint costMoney, MoneyEnoughMsgBox.MsgBoxBack func)
    {
        // This has three outcomes. With enough coins the callback runs at once with _OK. Without
        // enough coins but with enough diamonds for the converted full cost, a confirm box gets
        // the cost, its diamond price and func. Otherwise only a notice is shown and func is never
        // called. It is also never called when user data is missing.
        if (GameGlobal.g_userData == null) return;
        if (GameGlobal.g_userData.GetGameMoney() >= costMoney )
        {
            func(MoneyEnoughMsgBox._Mark._OK);
        }
        else 
        {
            //判断钻石
            if (GameGlobal.g_userData.GetRMB() >= GameMoneyToRMB(costMoney) )
            {
                MoneyEnoughMsgBox.Inst().ShowMsgBox(costMoney, GameMoneyToRMB(costMoney), MoneyEnoughMsgBox._Mark._OK_Cancel, func);
            }
            else
            {
                MsgBox.Inst().ShowMsgBox(ChineseCharacter.GetGameMoney() + DataManager.Inst().GetSystemTextByKey(398,string.Empty), MsgBox._Mark._OK);
            }
        }
    }

    /// <summary>
    /// The same coin-then-diamond test with no UI, for callers that only need a yes or no.
    /// </summary>
    static public bool IsGameMoneyEnough(uint costMoney)
    {
        if (GameGlobal.g_userData == null) return false;
        if (GameGlobal.g_userData.GetGameMoney() >= costMoney)
        {
            return true;
        }
        else
        {
            //判断钻石
            if (GameGlobal.g_userData.GetRMB() >= GameMoneyToRMB(costMoney))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }
    /// <summary>
    /// Only coins count here. A diamond balance never makes the cost affordable.
    /// </summary>
    static public bool IsGameMoneyEnoughNoToGold(uint costMoney)
    {
        if (GameGlobal.g_userData == null) return false;
        if (GameGlobal.g_userData.GetGameMoney() >= costMoney)
        {
            return true;
        }
        else {
            return false;
        }
    }

    //将游戏币转换为元
    static public uint GameMoneyToRMB(uint gameMoney)
    {
        // A zero ratio is logged and gives a price of 0, so the diamond checks above then pass for
        // any balance.
        if (GameGlobal.g_userData.GameMoneyToGold == 0)
        {
            Debug.Log("转换系数错误：" + GameGlobal.g_userData.GameMoneyToGold);
            return 0;
        }
        // This rounds up without adding to gameMoney first: 1 coin → 1, 100 coins → 1, 101 coins →
        // 2 at a ratio of 100. The gameMoney <= 0 test on a uint is only true for 0, so 0 costs
        // nothing.
        return (uint)(gameMoney <= 0 ? 0 : ((gameMoney - 1) / GameGlobal.g_userData.GameMoneyToGold + 1));
    }

    //将元转换为游戏币
    static public uint GameRMBToMoney(uint rmb)
    {
        // This is the plain inverse with no rounding: 3 diamonds at a ratio of 100 give 300 coins.
        return rmb * GameGlobal.g_userData.GameMoneyToGold;
    }

    //副本是否开启
    static public bool FubenIsActive(GameDefine.FubenType type, GameDefine.COPY_DIFFICULTY_TYPE nandu)
    {
        // Looks up the map ID for the requested difficulty of a dungeon type. A map ID of 0 means
        // that difficulty has no gate and counts as active. Otherwise the result is whether the
        // user has passed that map. A missing mapping, missing user data or any other difficulty
        // value gives false.
        if (GameGlobal.g_userData == null) return false;
        FubenModeMapID fubenModeMapID = GameMap.GetFubenModeMapId(type);
        if (fubenModeMapID == null) return false;


        switch (nandu)
        {
            case GameDefine.COPY_DIFFICULTY_TYPE.NORMAL:
                {
                    if (fubenModeMapID.commonMapId == 0) return true;
                    return GameGlobal.g_userData.IsPassFuben(fubenModeMapID.commonMapId);
                }
            case GameDefine.COPY_DIFFICULTY_TYPE.DIFFICULT:
                {
                    if (fubenModeMapID.hardMapId == 0) return true;
                    return GameGlobal.g_userData.IsPassFuben(fubenModeMapID.hardMapId);
                }
            case GameDefine.COPY_DIFFICULTY_TYPE.END:
                {
                    if (fubenModeMapID.hardEndMapId == 0) return true;
                    return GameGlobal.g_userData.IsPassFuben(fubenModeMapID.hardEndMapId);
                }
        }

        return false;
        
    }

    //判断第一个区域副本类型是否开启
    static public bool OneAreaFubenIsActive(GameDefine.COPY_DIFFICULTY_TYPE type)
    {
        // The loop steps through every integer from EAST_CANYON up to 11, whether the enum names
        // it or not. So the bound must follow the enum layout, and one inactive dungeon fails the
        // whole area.
        for (GameDefine.FubenType i= GameDefine.FubenType.EAST_CANYON; (int)i < 12; i+=1)
        {
            if (!FubenIsActive(i,type))
            {
                return false;
            }
        }
        return true;
    }

    //判定第二个区域是否开启
    static public bool TwoAreaFubenIsActive(GameDefine.COPY_DIFFICULTY_TYPE type)
    {
        // Same scan over the second area, from ER_HAO_XIAO_LU up to 26.
        for (GameDefine.FubenType i = GameDefine.FubenType.ER_HAO_XIAO_LU; (int)i < 27; i += 1)
        {
            if (!FubenIsActive(i, type))
            {
                return false;
            }
        }
        return true;
    }

    //判定第三个区域是否开启
    static public bool ThreeAreaFubenIsActive(GameDefine.COPY_DIFFICULTY_TYPE type)
    {
        // Same scan over the third area, from KU_CAO_PING_YUAN up to 33.
        for (GameDefine.FubenType i = GameDefine.FubenType.KU_CAO_PING_YUAN; (int)i < 34; i += 1)
        {
            if (!FubenIsActive(i, type))
            {
                return false;
            }
        }
        return true;
    }

    //返回关卡进度副本
    static public GameDefine.EDAY_TASK_AREA GetFubenProgress()
    {
        // Checks from the highest area down, so a player who qualifies for area 3 is never
        // reported as area 2. Area 2 needs either difficulty of PUPPET_CLOSET, and everyone else
        // falls back to area 1.
        if(FubenIsActive(GameDefine.FubenType.XING_ZHI_YUAN, GameDefine.COPY_DIFFICULTY_TYPE.NORMAL))
        {
            return GameDefine.EDAY_TASK_AREA.DAY_TASK_AREA_3;
        }

        if(FubenIsActive(GameDefine.FubenType.PUPPET_CLOSET, GameDefine.COPY_DIFFICULTY_TYPE.NORMAL) ||
            FubenIsActive(GameDefine.FubenType.PUPPET_CLOSET, GameDefine.COPY_DIFFICULTY_TYPE.DIFFICULT))
        {
            return GameDefine.EDAY_TASK_AREA.DAY_TASK_AREA_2;
        }

        return GameDefine.EDAY_TASK_AREA.DAY_TASK_AREA_1;
    }

    //是否显示复活按钮
    static public bool IsShowRevival()
    {
        // The revive button is hidden in activity, PvP and BJC maps and shown everywhere else.
        if (GameMap.IsInMap_activities() || GameMap.IsInMap_pvp() || GameMap.IsInMap_BJC()) return false;
        return true;
    }

    //是否允许复活
    static public bool IsCanRevival()
    {
        // Reviving is refused in public dungeons and guild maps, separately from whether the
        // button is shown.
        if (GameMap.IsInMap_publicFB() || GameMap.IsInMap_Guild()) return false;
        return true;
    }

    //是否退出队伍
    static public bool OutFubenIsOutTeam()
    {
        // Leaving the dungeon also leaves the team only when there are teammates, the map is none
        // of the listed kinds, and the dungeon result window is neither visible nor flagged open.
        if (CTeam.Inst().TeammateNumbers() == 0 || GameMap.IsInMap_activities() || GameMap.IsInMap_BJC() || GameMap.IsInMap_pvp() || 
            GameMap.IsInMap_Guild() || GameMap.IsInMap_publicFB() || CFubenOver.Inst().IsVisible() || CFubenOver.Inst().m_bIsOpen)
            return false;
        return true;
    }

    /// <summary>
    /// Leaves the current dungeon for targetMapID, at the given position and facing. The checks run
    /// in order: unclaimed drops block the exit; an open result window with unclaimed rewards is
    /// sent back and blocks; a claimed one is reported to the SDK; and a home battle result that
    /// may not close yet blocks. Only after all of them is the leave packet sent.
    /// </summary>
    static public void RequestOutFuben(int targetMapID = 0 , Vector3 targetPos = new Vector3() , Vector3 targetDir = new Vector3(), bool makeAteam = false)
    {
        //判断如果掉落物品未领取，则不允许离开副本
        if (CFlopItemWindow.Inst().HasFlopItem())
        {
            MsgBox.Inst().ShowMsgBox(PingyingToChinese.GetTipsStr("lingqudiaoluo"), MsgBox._Mark._OK);
            return;
        }
        //判断是否领取了副本奖励
        if (CFubenOver.Inst().IsVisible())
        {
            if (!CFubenOver.Inst().GetIsGot())
            {
                // ClickBack runs before the notice, so the player is returned to the reward window
                // and also told to claim.
                CFubenOver.Inst().ClickBack();
                MsgBox.Inst().ShowMsgBox(PingyingToChinese.GetTipsStr("lingqujiangli"), MsgBox._Mark._OK);
                return;
            }
            else
            {
                CFubenOver.Inst().FubenOverOnSDK();
            }
        }
        //判断副本结算是否领取了副本奖励
        if (HomeBattleResult.Inst().IsVisible())
        {
            if (!HomeBattleResult.Inst().m_bIsAllowClose)
            {
                MsgBox.Inst().ShowMsgBox(PingyingToChinese.GetTipsStr("lingqujiangli"), MsgBox._Mark._OK);
                return;
            }
            else
            {
                // A home battle result that may close is cleared and closed here, so it does not
                // stay on screen after the leave request.
                HomeBattleResult.Inst().Clear();
                HomeBattleResult.Inst().Close();
            }
        }
        //发送退出消息
        MsgPacket vMsgPacket = new MsgPacket();
        vMsgPacket.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_GAME_LEAVE_GAME);
        vMsgPacket.Push('I', GameGlobal.g_userData._userID);
        vMsgPacket.Push('i', targetMapID);
        vMsgPacket.Push('f', targetPos.x);
        vMsgPacket.Push('f', targetPos.y);
        vMsgPacket.Push('f', targetPos.z);
        vMsgPacket.Push('f', targetDir.x);
        vMsgPacket.Push('f', targetDir.y);
        vMsgPacket.Push('f', targetDir.z);
        // The team flag is sent as a signed byte, 1 or 0, after the position and direction floats.
        vMsgPacket.Push('b' , (sbyte)(makeAteam ? 1 : 0 ));
        GameGlobal.SendMsg(vMsgPacket);
        //退出副本时关闭引导跳转副本详细提示
        CSystemPrompt.Inst().ClosePrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_SYSTEM);
        CBeStrong.Inst().InitInfo();
    }

    /// <summary>
    /// Teleports the own player inside the current map locally, without any server message. The
    /// order matters: control is restored before the move starts, and auto-pathing is cancelled
    /// last.
    /// </summary>
    static public void RequestSameMapChange(Vector3 targetPos)
    {
        if (null == CUnitManager.Inst()._MyPlayer) return;
        CTaskDetailt.Inst().Close();
        CUnitManager.Inst()._MyPlayer.ModifiPosition(targetPos);
        //解除金箍棒技能硬直导致角色无法自动寻路的问题
        CUnitManager.Inst()._MyPlayer.SetCanControl(true);
        // Starts a move to the spot just set, so movement begins from the new position.
        CUnitManager.Inst()._MyPlayer.Control_BeginMove(CUnitManager.Inst()._MyPlayer.GetPosition());
        //关闭自动寻路
        if (CMyPlayerAutoPath.g_bInAutoPath)
        {
            CUnitManager.Inst()._MyPlayer.Control_autoMoveClose();
        }
    }

    static public void RequestMapChange(int targetMapID, Vector3 targetPos, Vector3 targetDir, bool makeAteam = false)
	{
        // The own player is missing when the connection is lost, and the rest of this method uses
        // it.
        if (CUnitManager.Inst()._MyPlayer == null) return;      //修复在断开连接的情况下点按钮闪退的情况

        //家园地图特殊处理
        if (GameMap.IsInMap_home())
        {
            // From the home map every destination goes through the leave request, which carries
            // the target map, position and direction.
            RequestOutFuben(targetMapID, targetPos, targetDir, makeAteam);
            return;
        }

        // The player is stopped and locked before the request. Only the same-map branch unlocks
        // again. The other branches leave the player locked until the map changes, and an unknown
        // map kind leaves the player locked as well.
        CUnitManager.Inst()._MyPlayer.StopAndCantControl();

        // A target on the current map is handled locally with the same steps as
        // RequestSameMapChange, and nothing is sent.
        if (targetMapID == GameMap.GetMapID() )
        {
            CTaskDetailt.Inst().Close();
            CUnitManager.Inst()._MyPlayer.ModifiPosition(targetPos);
            //解除金箍棒技能硬直导致角色无法自动寻路的问题
            CUnitManager.Inst()._MyPlayer.SetCanControl(true);
            CUnitManager.Inst()._MyPlayer.Control_BeginMove(CUnitManager.Inst()._MyPlayer.GetPosition());

            //关闭自动寻路
            if (CMyPlayerAutoPath.g_bInAutoPath)
            {
                CUnitManager.Inst()._MyPlayer.Control_autoMoveClose();
            }
            return;
        }

		MsgPacket vMsgPacket = new MsgPacket();
        // The user ID is pushed before the command is chosen, so every branch's packet starts with
        // it.
        vMsgPacket.Push('I', GameGlobal.g_userData._userID);

        // Free-move maps send the full position and direction. The guild-challenge test comes
        // before the general dungeon test, so a guild-challenge map always takes the join path
        // with only its ID.
        if (GameMap.IsInMapByID_move(targetMapID))
        {
            vMsgPacket.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_WORLD_CHANGE_MAP);
            vMsgPacket.Push('i', targetMapID);
            vMsgPacket.Push('f', targetPos.x);
            vMsgPacket.Push('f', targetPos.y);
            vMsgPacket.Push('f', targetPos.z);
            vMsgPacket.Push('f', targetDir.x);
            vMsgPacket.Push('f', targetDir.y);
            vMsgPacket.Push('f', targetDir.z);
            Debug.Log(string.Format("请求切换至{0}号地图！位置：{1} 方向：{2}", targetMapID, targetPos, targetDir));
        }
        else if (GameMap.IsInMapByID_GuildChallenge(targetMapID))
        {
            vMsgPacket.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_WORLD_REQUEST_JOIN_FBGAME);
            vMsgPacket.Push('i', targetMapID);
            Debug.Log(string.Format("请求切换至{0}号公会挑战副本！", targetMapID));
        }
        else if (GameMap.IsInMapByID_fb(targetMapID))
        {
            // When makeAteam is set, the auto-join command is used instead of a plain join.
            if (makeAteam)
                vMsgPacket.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_WORLD_REQUEST_AUTO_JOIN_FBGAME);
            else
                vMsgPacket.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_WORLD_REQUEST_JOIN_FBGAME);

            vMsgPacket.Push('i', targetMapID);
            Debug.Log(string.Format("请求切换至{0}号副本！", targetMapID));
        }
        else
        {
            // An unknown map kind is logged and nothing is sent.
            Debug.Log(string.Format("地图请求切换时错误。"));
            return;
        }
                
		GameGlobal.SendMsg(vMsgPacket);
	}

    static public void RequestMapChange(int targetMapID, bool makeAteam = false , int guildZoneIndexOrUserID = 1 , bool needCard = false)
    {
        // A public dungeon checks stamina first. Its group key is targetMapID / 10000, so map
        // 30012 uses key 3. The tili of every boss on every map of that group is summed; for
        // example, bosses costing 10, 20 and 15 give 45. If the sum is more than current stamina,
        // the player is asked whether to enter anyway.
        if (GameMap.IsInMapByID_publicFB(targetMapID))
        {
            int sumTili = 0;
            Dictionary<int, PublicFubenData> allPublicFubenData = DataManager.Inst().GetPublicFubenDataList();
            if (allPublicFubenData != null && allPublicFubenData.ContainsKey(targetMapID / 10000))
            {
                var allFbmapData = allPublicFubenData[targetMapID / 10000].mapInfo.Values;
                foreach(var fbmapData in allFbmapData)
                {
                    var bosses = fbmapData.bossInfo.Values;
                    foreach(var boss in bosses)
                    {
                        sumTili += boss.tili;
                    }
                }
                if(sumTili > GameGlobal.g_userData.GetCurTili())
                {
                    // The target is stored for the callback. The confirm path later enters with
                    // default arguments, so makeAteam, the zone index and needCard given here are
                    // not passed on.
                    m_iTargetMapID = targetMapID;
                    MsgBox.Inst().ShowMsgBox(PingyingToChinese.GetUiText("publicfbtilibuzu"), MsgBox._Mark._OK_Cancel, ConfirmTinengToPublic);
                    return;
                }
            }
        }
        // Dungeons that are not public, groups without data and affordable entries go straight on.
        EnterSpecialMap(targetMapID, makeAteam, guildZoneIndexOrUserID, needCard);
    }
    /// <summary>
    /// Holds the pending public-dungeon target between the stamina prompt and its answer. A second
    /// prompt before the first is answered overwrites it.
    /// </summary>
    static int m_iTargetMapID = 0;
    /// <summary>
    /// Only an OK answer enters. Cancel leaves the player where they are.
    /// </summary>
    static private void ConfirmTinengToPublic(MsgBox._Mark mark)
    {
        if(mark == MsgBox._Mark._OK)
        {
            EnterSpecialMap(m_iTargetMapID, false, 1, false);
        }
    }
    //加入特殊地图
    static private void EnterSpecialMap(int targetMapID, bool makeAteam = false, int guildZoneIndexOrUserID = 1, bool needCard = false)
    {
        if (GameMap.IsInMap_home() && (GameMap.IsInMapByID_publicFB(targetMapID) ||
            GameMap.IsInMapByID_Guild(targetMapID) || GameMap.IsInMapByID_GuildChallenge(targetMapID) ||
            GameMap.IsInMapByID_home(targetMapID)))
        {
            MsgPacket vMsgPacket = new MsgPacket();
            vMsgPacket.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_WORLD_REQUEST_CHECK_JOIN_FB);
            vMsgPacket.Push('I', GameGlobal.g_userData._userID);
            vMsgPacket.Push('i', targetMapID);
            // Guild maps add the zone index and the card flag. A home target reuses the same
            // parameter as the owner's user ID, sent unsigned.
            if (GameMap.IsInMapByID_Guild(targetMapID))
            {
                vMsgPacket.Push('i', guildZoneIndexOrUserID);
                vMsgPacket.Push('b', (sbyte)(needCard ? 1 : 0));
            }
            else if(GameMap.IsInMapByID_home(targetMapID))
            {
                vMsgPacket.Push('I', (uint)guildZoneIndexOrUserID);
            }
            GameGlobal.SendMsg(vMsgPacket);
            Debug.Log("向服务器验证副本是否可以进入：" + targetMapID);
            return;
        }
        if(GameMap.IsInMapByID_Guild(targetMapID))
        {
            CGuildTerritory.Inst().RequestEnterGuildZone(targetMapID);
        }
        else
        {
            RequestMapChange(targetMapID, Vector3.zero, Vector3.zero, makeAteam);
        }
    }

    //请求进入活动副本
    static public void RequestHuodongFuben(int mapID)
    {
        // Joins an activity dungeon. From the home map the request goes through the leave path
        // with zero position and direction; otherwise the player is stopped and locked, then the
        // join is sent.
        if (CUnitManager.Inst()._MyPlayer == null) return;

        //家园地图特殊处理
        if (GameMap.IsInMap_home())
        {
            RequestOutFuben(mapID, new Vector3(), new Vector3(), false);
            Debug.Log(string.Format("在家园请求进入活动副本！", mapID));
            return;
        }

        CUnitManager.Inst()._MyPlayer.StopAndCantControl();

        MsgPacket vMsgPacket = new MsgPacket();
        vMsgPacket.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_WORLD_REQUEST_JOIN_ACTIONGAME);
        vMsgPacket.Push('I', GameGlobal.g_userData._userID);
        vMsgPacket.Push('i', mapID);
        GameGlobal.SendMsg(vMsgPacket);
        Debug.Log(string.Format("请求进入活动副本！", mapID));
    }

    //请求进入家园
    static public void RequestMapChange_Home(uint targetUserID)
    {
        // Visits the home of targetUserID. The own user ID is pushed before the command is set,
        // and the target user ID follows it.
        if (CUnitManager.Inst()._MyPlayer == null) return;

        CUnitManager.Inst()._MyPlayer.StopAndCantControl();

        MsgPacket vMsgPacket = new MsgPacket();
        vMsgPacket.Push('I', GameGlobal.g_userData._userID);
        vMsgPacket.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_WORLD_REQUEST_JOIN_HOMEGAME);
        vMsgPacket.Push('I', targetUserID);

        Debug.Log(string.Format("请求进入家园！", targetUserID));
        GameGlobal.SendMsg(vMsgPacket);
    }

    //请求进入PvP
    static public void RequestMapChange_PvPGame()
    {
        // PvP uses the fixed map ID 5001. This method does not check for the own player and does
        // not stop or lock it before sending.
        int vTargetMapID = 5001;

        //家园地图特殊处理
        if (GameMap.IsInMap_home())
        {
            RequestOutFuben(vTargetMapID, new Vector3(), new Vector3());
            Debug.Log(string.Format("在家园请求进入PVP！", vTargetMapID));
            return;
        }

        MsgPacket vMsgPacket = new MsgPacket();
        vMsgPacket.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_WORLD_REQUEST_JOIN_PVPGAME);
        vMsgPacket.Push('I', GameGlobal.g_userData._userID);
        vMsgPacket.Push('i', vTargetMapID);
        GameGlobal.SendMsg(vMsgPacket);
    }

    //请求进入搏击场
    static public void RequestMapChange_BoxGame()
    {
        // The boxing arena uses the fixed map ID 6001 and otherwise follows the PvP request
        // exactly.
        int vTargetMapID = 6001;

        //家园地图特殊处理
        if (GameMap.IsInMap_home())
        {
            RequestOutFuben(vTargetMapID, new Vector3(), new Vector3());
            Debug.Log(string.Format("在家园请求进入搏击场！", vTargetMapID));
            return;
        }

        MsgPacket vMsgPacket = new MsgPacket();
        vMsgPacket.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_WORLD_REQUEST_JOIN_BOXERGAME);
        vMsgPacket.Push('I', GameGlobal.g_userData._userID);
        vMsgPacket.Push('i', vTargetMapID);
        GameGlobal.SendMsg(vMsgPacket);

    }

    //消耗第一个传送轮
    static public void DepletionConveyReel()
    {
        // The local count is lowered before the server is told, so the display updates at once. A
        // count of 0 sends nothing.
        if (GameGlobal.g_userData.GetConveyReel() == 0) return;
        GameGlobal.g_userData.SetConveyReel(GameGlobal.g_userData.GetConveyReel()-1);
        MsgPacket vMsgPacket = new MsgPacket();
        vMsgPacket.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_WORLD_USE_TRANSMITCARD);
        vMsgPacket.Push('I' , GameGlobal.g_userData._userID);
        GameGlobal.SendMsg(vMsgPacket);
    }

    //使用物品
    static public void UseWare(int instID , bool isUseAll = false , int sum = 0)
    {
        // Checks that an item can be used, then sends the use request. A missing item or template
        // is ignored without any message.
        CWare ware = CUserItemData.Inst().GetWareByInstID(instID);
        if(null == ware || null == ware.template)
        {
            return;
        }


        // Recipes, weapon appearances and clothes that are already owned are refused with a
        // message. These three checks return before anything is sent.
        if(ware.template.m_iType == (int)GameDefine.EITEM_TYPE.ITEM_TYPE_FORMULA)
        {
            if(GameGlobal.g_userData.IsHaveFormulaByID(ware.template.m_iSkillID))
            {
                MsgBox.Inst().ShowMsgBox(PingyingToChinese.GetTipsStr("yijingyongyoupeifang"), MsgBox._Mark._OK);
                return;
            }
        }
        else if(ware.template.m_iType == (int)GameDefine.EITEM_TYPE.ITEM_TYPE_WEAPON_ITEM)
        {
            if(CUserItemData.Inst().IsHasWeaponShape(ware.template.m_iSkillID))
            {
                MsgBox.Inst().ShowMsgBox(PingyingToChinese.GetTipsStr("yijingyongyouwaixing"), MsgBox._Mark._OK);
                return;
            }
        }
        else if (ware.template.m_iType == (int)GameDefine.EITEM_TYPE.ITEM_TYPE_CLOTHES_ITEM)
        {
            if (CUserItemData.Inst().GetClothes(ware.template.m_iSkillID) != null)
            {
                MsgBox.Inst().ShowMsgBox(PingyingToChinese.GetTipsStr("yijingyongyoushizhuang"), MsgBox._Mark._OK);
                return;
            }
        }
        else if(ware.template.m_iType == (int)GameDefine.EITEM_TYPE.ITEM_TYPE_PACKAGE)
        {
            if(!CheckPackageCanUse(ware))
            {
                MsgBox.Inst().ShowMsgBox(PingyingToChinese.GetTipsStr("yongyoubaoguozhongquanbuwuping"), MsgBox._Mark._OK);
                return;
            }
            // For packages this only warns: the request is still sent when a package holds an
            // appearance or clothes the player already owns, or holds any such reward and more
            // than one is being used.
            if(CheckIsHavePackageContour(ware) || (CheckPackageIsHaveContour(ware) && sum > 1))
            {
                MsgBox.Inst().ShowMsgBox(PingyingToChinese.GetTipsStr("wufachongfuhuoquwaixingheshizhuang"), MsgBox._Mark._OK);
            }
        }
        else if(ware.template.m_iType == (int)GameDefine.EITEM_TYPE.ITEM_TYPE_PROP)
        {
            // A prop with skill ID 23 is refused while stamina is full.
            if(ware.template.m_iSkillID == 23)
            {
                if(GameGlobal.g_userData.GetCurTili() >= GameGlobal.g_userData.GetMaxTili())
                {
                    MsgBox.Inst().ShowMsgBox(PingyingToChinese.GetTipsStr("tiliyiman"), MsgBox._Mark._OK);
                    return;
                }
            }
        }
        MsgPacket vMsgPacket = new MsgPacket();
        // Using all sends the count as well. A single use sends only the instance ID.
        if (isUseAll)
        {
            vMsgPacket.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_WORLD_REQUEST_ALL_USE_ITEM);
            vMsgPacket.Push('I', GameGlobal.g_userData._userID);
            vMsgPacket.Push('i', instID);
            vMsgPacket.Push('i', sum);
        }
        else
        {
            vMsgPacket.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_WORLD_USE_ITEM);
            vMsgPacket.Push('I', GameGlobal.g_userData._userID);
            vMsgPacket.Push('i', instID);
        }
        GameGlobal.SendMsg(vMsgPacket);
    }

    //计算复活所需元宝
    static public uint CaculationResurrectionNeedRMB(float deadValue , uint deadNum)
    {
        // Reviving is free only when the current map's difficulty index is below 2, it is not the
        // final dungeon, and this is the first death. Otherwise the cost is deadValue times
        // deaths, truncated: 10.5 and 3 deaths give 31.
        if (((int)GameMap.GetFubenDifficulty(GameGlobal.g_userData.m_iMapID) < 2) && !GameMap.IsInMap_FinalFB() && deadNum <= 1)
            return 0;
        return (uint)((deadValue) * (float)deadNum);
    }

    //计算武器评分
    static public uint GetWeaponScore(CWeapon weapon)
    {
        if (null == weapon) return 0;
        // The score is level × 100 plus 1000 × phase squared: level 20 at phase 3 scores 2000 +
        // 9000 = 11000. A null weapon scores 0.
        return (uint)weapon.m_HLevel * 100 + (uint)(1000 * (weapon.m_iWeaponPhase * weapon.m_iWeaponPhase));
    }

    //获取武器技能加点属性
    static public int GetWeaponAddPointAttribute(int type , int num)
    {
        int result = 0;
        if (num <= 0) return 0;
        // This is points times the per-point value from GetWeaponPointAttribute. Four points in
        // mastery give 4 × 21 = 84, and zero or negative points give 0.
        result = num * GetWeaponPointAttribute(type);
        return result;
    }

    //转换技能
    static public int GetWeaponPointAttribute(int attrID)
    {
        GameDefine.EATTRIBUTE_TYPE type = (GameDefine.EATTRIBUTE_TYPE)attrID;
        int result = 0;
        // This is a fixed per-point table. An attribute ID outside the five listed is logged and
        // gives 0.
        switch (type)
        {
            case GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_MIN_DAMAGE://最小攻击
                result = 16;
                break;
            case GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_MASTERY://攻击熟练度
                result = 21;
                break;
            case GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_ANGER://怒气值
                result = 14;
                break;
            case GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_ANGER_PER://怒气增益
                result = 28;
                break;
            case GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_ELEMENT://元素穿透
                result = 23;
                break;
            default:
                Debug.Log("获取武器点数属性加成错误");
                break;
        }
        return result;
    }

    //重置武器加点所需游戏币
    static public uint ResetWeaponPointNeedGold(uint point)
    {
        if (point < 0) return 0;
            // The reset costs 10 coins per point, so 7 points cost 70.
            return point * 10;
    }

    //武器技能激活技能按钮
    static public void WeaponSkillActive(CWeapon weapon , CSkill skill)
    {
        // The learn request is only sent for a skill that is not yet learned, has a template, and
        // whose required weapon level the weapon has reached. Every other case returns without a
        // message.
        if (weapon == null || skill == null || skill.m_bIsStudy || skill.GetSkillTemp() == null)
        {
            return;
        }
        else
        {
            if (weapon.m_HLevel >= skill.GetSkillTemp().m_NeedWeaponLv)
            {
                MsgPacket vMsgPacket = new MsgPacket();
                vMsgPacket.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_WORLD_LEARN_WEAPON_SKILL);
                vMsgPacket.Push('I', GameGlobal.g_userData._userID);
                vMsgPacket.Push('i', weapon.GetItemType());
                vMsgPacket.Push('i', skill.GetSkillID());
                GameGlobal.SendMsg(vMsgPacket);
            }
        }
    }

    static public Vector3 GetMousePosition()
    {
        // On phones the last stored touch point stands in for the mouse, so callers can use one
        // position source.
        if (_bOnPhone)
        {
            return _touchPoition;
        }
        else
        {
            return Input.mousePosition;
        }
    }

    /// <summary>
    /// Passes a strength between 0 and 9 to the own player's controller; below 0 or above 9 becomes
    /// 0. Nothing happens without a player or a controller.
    /// </summary>
    static public void ShakeCamera(int strength)
    {
        CMyPlayer player = CUnitManager.Inst()._MyPlayer;
        if (null == player) return;
        CUserControl cuc = player.GetMyController();
        if (null == cuc) return;

        if (strength < 0)
            strength = 0;
        else if (strength > 9)
            strength = 0;

        strength = Mathf.Clamp(strength, 0, 9);
        cuc.ShakeTheCamera(strength);
    }

    //计算重置属性点所需元宝
    static public uint CalcRestPropertyGold(int point, int lvl)
    {
        // The cost is point × 10 × the level band, where each band covers ten levels: levels 1–10
        // give factor 1, so level 25 with 4 points costs 4 × 3 × 10 = 120.
        if (point < 0) return 0u;
        return (uint)(point * ((lvl - 1) / 10 + 1) * 10);
    }

    static public void GetVipData()
    {
        MsgPacket vMsgPacket = new MsgPacket();
        vMsgPacket.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_WORLD_REQUEST_ALL_VIP_DATA);
        vMsgPacket.Push('I', GameGlobal.g_userData._userID);
        GameGlobal.SendMsg(vMsgPacket);

    }

    static public bool IsHasEnoughTili(int CostTili)
    {
        // Shows the shortage message itself, so callers only need to stop when it returns false.
        if (GameGlobal.g_userData.GetCurTili() < CostTili)
        {
            MsgBox.Inst().ShowMsgBox(DataManager.Inst().GetSystemTextByKey(1100, string.Empty), MsgBox._Mark._OK);
            return false;
        }
        return true;
    }


    //计算武器分解的游戏币和材料
    static public Dictionary<int, int> ResolveItemNum(CWare ware, int breakDown, out int TTsum, bool isCut = true)
    {
        // Computes what breaking down a growable piece of equipment returns: item ID → count, and
        // the TT amount through TTsum. TTsum is set to 0 first, so the early null return below
        // leaves it at 0.
        TTsum = 0;
        int cut = 0;
        if(isCut)
        {
            cut = 1;
        }

        // Non-growable items, missing templates or missing growth data give null.
        if (ware == null || ware.template == null || !ware.IsFightPowerGrow() || ware.fpgTmp == null) return null;

        int precent = 100;
        int nowLvl = ware.m_iNowLevel;
        // Levels below 2 count as level 2, so the nowLvl × (nowLvl - 1) factor below never falls
        // to 0.
        if (nowLvl < 2)  //级别小于2级按照2级计算
        {
            nowLvl = 2;
        }

        // This is the requirement band in steps of 20 levels: needLvl 1–20 → 1, 45 → 3.
        int sum = (ware.fpgTmp.needLvl - 1) / 20 + 1;
        FightPowerGrowLvlData lvlData = DataManager.Inst().GetFightPowerGrowLvlData(ware.fpgTmp.type, ware.template.m_iQuality);
        if (lvlData == null) return null;
        Dictionary<int, int> baseData = lvlData._dataList;
        Dictionary<int, int> reData = new Dictionary<int, int>();
        foreach (var baseItem in baseData)
        {
            // All factors are ints, so the division is done in integers before the value becomes a
            // float. For example, a base value of 3, band 3 and level 5 give 3 × 3 × 5 × 4 × 100 /
            // 200 = 90, minus 1 when isCut is set, which gives 89. The result is never below 1.
            float baseNum = baseItem.Value * sum * nowLvl * (nowLvl - 1) * precent / 200 - cut;
            if (baseNum < 1)
            {
                baseNum = 1;
            }
            if (!reData.ContainsKey(baseItem.Key))
                reData.Add(baseItem.Key, (int)baseNum);
        }

        // A growth skill on the item adds one of its item, unless that item ID is already in the
        // result.
        if (ware.m_iSkillID != 0)
        {
            FightPowerGrowSkill skillData = DataManager.Inst().GetFightPowerGrowSkillData(ware.m_iSkillID);
            if (skillData != null)
            {
                if (!reData.ContainsKey(skillData.m_itemId))
                    reData.Add(skillData.m_itemId, 1);
            }
        }
     
        //处理可拆解材料
        foreach (var recastData in ware.m_recastData)
        {
            if (!reData.ContainsKey(recastData.Key))
            {
                reData.Add(recastData.Key, recastData.Value);
            }
        }

        // This is the TT rate per quality, built on first use. Qualities 0 to 5 give 30, 60, 90,
        // 120, 160 and 200. Any other quality makes the indexer below throw KeyNotFoundException.
        if (TTResolve == null)
        {
            TTResolve = new Dictionary<int, int>();
            TTResolve.Add(0, 30);
            TTResolve.Add(1, 60);
            TTResolve.Add(2, 90);
            TTResolve.Add(3, 120);
            TTResolve.Add(4, 160);
            TTResolve.Add(5, 200);
        }
        // TT is (needLvl + level) × rate × breakDown / 10000. For example, needLvl 45, level 5,
        // quality 2 and breakDown 100 give 50 × 90 × 100 / 10000 = 45. It is never below 1.
        double t = ((double)(ware.fpgTmp.needLvl + nowLvl) * TTResolve[ware.template.m_iQuality] * breakDown * 1.0f) / 100.0f / 100.0f;
        TTsum = (int)t;
        if (TTsum < 1)
        {
            TTsum = 1;
        }
        return reData;
    }

    /// <summary>
    /// This adds up breakdown results over many items. ResolveItemNum can return null for items
    /// that cannot be broken down, and such items are skipped.
    /// </summary>
    static public Dictionary<int, int> ResolveItemNumForList(Dictionary<int, CWare> wareList, int breakDown,out int TTsum)
    {
        TTsum = 0;
        Dictionary<int, int> ret = new Dictionary<int, int>();
        foreach (var ware in wareList.Values)
        {
            int sum = 0;
            Dictionary<int, int> temp = ResolveItemNum(ware, breakDown, out sum);
            // TTsum is added before the null check. A skipped item adds 0 here, because
            // ResolveItemNum sets it to 0 before returning null.
            TTsum = TTsum + sum;
            if (temp == null) continue;
            foreach (var kv in temp)
            {
                // Counts for the same item ID from different pieces are added together.
                if (ret.ContainsKey(kv.Key))
                {
                    ret[kv.Key] = ret[kv.Key] + kv.Value;
                }
                else
                {
                    ret[kv.Key] = kv.Value;
                }
            }
        }
        return ret;
    }


    //传入物品品质，获得对应颜色
    static public Color GetWareQualityColor(int type)
    {
        GameDefine.EITEM_QUALITY_TYPE itemType = (GameDefine.EITEM_QUALITY_TYPE)type;
        switch (itemType)
        {
            case GameDefine.EITEM_QUALITY_TYPE.ITEM_QUALITY_WHITE:
                return Color.white;
            case GameDefine.EITEM_QUALITY_TYPE.ITEM_QUALITY_GREEN:
                return Color.green;
            case GameDefine.EITEM_QUALITY_TYPE.ITEM_QUALITY_BLUE:
                return new Color(0.01960784f, 0.3647059f, 0.7764706f, 1);
            case GameDefine.EITEM_QUALITY_TYPE.ITEM_QUALITY_PURPLE:
                return new Color(0.46666667f, 0.11764706f, 0.7764706f, 1);
            case GameDefine.EITEM_QUALITY_TYPE.ITEM_QUALITY_ORANGE:
                return new Color(0.73333335f, 0.33333334f, 0, 1);
            case GameDefine.EITEM_QUALITY_TYPE.ITEM_QUALITY_RED:
                return new Color(0.8784314f, 0, 0, 1); 
        }
        // A quality outside the six listed is logged and gives an all-zero color, which is fully
        // transparent black.
        Debug.Log("传入品质错误");
        return new Color();
    }

    static public string GetColorToSixteen(Color color)
    {
        // Each channel is scaled to 0–255, truncated and written as two lowercase hex digits, and
        // alpha is always written as ff. For example, (1, 0.5, 0) gives #ff7f00ff.
        string tempColor = "#";
        tempColor += ((int)(color.r * 255)).ToString("x").PadLeft(2, '0');
        tempColor += ((int)(color.g * 255)).ToString("x").PadLeft(2, '0');
        tempColor += ((int)(color.b * 255)).ToString("x").PadLeft(2, '0');
        tempColor += "ff";
        return tempColor;
    }

    static public string GetColorToSixteenWithStr(Color color , object obj)
    {
        // Wraps the text in a rich-text color tag, giving <color=#rrggbbff>text</color>.
        StringBuilder strBud = new StringBuilder();
        strBud.Append("<color=");
        strBud.Append(GetColorToSixteen(color));
        strBud.Append(">");
        strBud.Append(obj.ToString());
        strBud.Append("</color>");
        return strBud.ToString();
    }


    //武器进化颜色策划定的没有，暂时用其他策划定的关卡怪物名称的颜色
    static public Color GetWeaponAdvancedColor(int phase)
    {
        // Phases 1 to 10 each have a fixed color. Any other phase gives white.
        Color color = Color.white;
        switch(phase)
        {
            case 1:
                color = new Color(1f, 1f, 1f);
	            break;
            case 2:
                color = new Color(0.9137255f, 0.8039216f, 0.3019608f);
	            break;
            case 3:
                color = new Color(0.7686275f, 0.945098f, 0.05882353f);
	            break;
            case 4:
                color = new Color(0.05882353f, 0.945098f, 0.4862745f);
	            break;
            case 5:
                color = new Color(0.09411765f, 0.6039216f, 0.8156863f);
	            break;
            case 6:
                color = new Color(0.4901961f, 0.1529412f, 0.9921569f);
	            break;
            case 7:
                color = new Color(0.8117647f, 0.1568628f, 1f);
	            break;
            case 8:
                color = new Color(1f, 0.1568628f, 0.7529412f);
	            break;
            case 9:
                color = new Color(0.9882353f, 0.08235294f, 0.08235294f);
	            break;
            case 10:
                color = new Color(1f,0.5176471f, 0.003921569f);
	            break;
        }
        return color;
    }

    //计算武器技能增加属性
    static public float CalcEquipSkillAttr(int baseNum , int growNum , int wareLvl)
    {
        // The integer sum is divided by 100 as a float, so base 150, growth 25 and level 4 give
        // 250 / 100 = 2.5.
        return (baseNum + growNum * wareLvl) / 100f;
    }

    //计算装备属性
    static public int CalcItemAttr(int type, int quality, int lvl, int attrId, int attrVal)
    {
        // The quality factors come from the table that InitAttrQMap fills. Before that table is
        // filled, or for an unknown quality, the value passes through unchanged.
        float n1 = m_attrQMap.q1.ContainsKey(quality) ? m_attrQMap.q1[quality] : 0;
        float n2 = m_attrQMap.q2.ContainsKey(quality) ? m_attrQMap.q2[quality] : 0;
        if (n1 == 0 || n2 == 0)
        {
            return attrVal;
        }

        // k is the value divided by the table's n, with a floor of 1. It scales how much each
        // level adds, so small base values still grow.
        float k = (float)attrVal / m_attrQMap.n;
        if (k < 1)
        {
            k = 1;
        }

        // The value is attrVal × q1 + k × (level - 1) × q2, and never below 1. For example,
        // quality 2, value 50 and level 11 give 50 × 1.2 + 5 × 10 × 1.12 = 116.
        float n = (float)attrVal * n1 + k * (lvl - 1) * n2;
        if (n < 1)
        {
            n = 1;
        }

        return (int)n;
    }

    //计算装备属性
    static public int CalcItemAttr(int type, int quality, int lvl, int attrId, int attrVal, int precent)
    {
        //改装100%后对属性影响
        float r = GameApi.CalcItemAttr(type, quality, lvl, attrId, attrVal) * precent / 1000f;
        if (r < 1f)
        {
            r = 1f;
        }
        return (int)r;
    }

    //计算武器强化系数
    static public float CalcAttrRate(int oldAttrID, int newAttrID)
    {
        // This is the ratio of the two recast coefficients. Old ID 12 (coefficient 10) to new ID
        // 27 (coefficient 5) gives 2. An ID missing from the table throws.
        return (m_attrRecastQMap[oldAttrID] * 1f) / m_attrRecastQMap[newAttrID];
    }

    //计算武器下级属性
    static public List<CWare.Attr> CalcWareNextAttr(CWare ware)
    {
        List<CWare.Attr> result = new List<CWare.Attr>();
        if (ware == null || ware.template == null) return result;
        if (!ware.IsFightPowerGrow()) return result;
        if (ware.fpgTmp == null) return result;
        // The current forging data is used one level higher, giving a preview of the next level's
        // attributes.
        result = CalcWareAttr(ware.fpgTmp.m_attr, ware.m_forgingAttr, ware.m_forgingAttrprecent, ware.template, ware.m_iNowLevel + 1);

        return result;
    }

    //根据等级差和基础属性计算升级所需属性
    static public Dictionary<int, int> CalcFightDataOverride(Dictionary<int, int> date, int needLvl, int nowLvl, int lvlSum)
    {
        Dictionary<int, int> consumeData = new Dictionary<int, int>();
        // Any zero input, or a level count below 1, gives an empty result.
        if (needLvl == 0 || nowLvl == 0 || lvlSum <= 0) return consumeData;
        // The levels from nowLvl to nowLvl + lvlSum - 1 add up to (2 × nowLvl + lvlSum - 1) ×
        // lvlSum / 2, and that sum is multiplied by the band. One of the two factors is always
        // even, so the integer halving is exact. For example, band 3, level 5 and 3 levels give 3
        // × 18 = 54 times each base amount.
        int q = (needLvl - 1) / 20 + 1;
        q = q * (2 * nowLvl + lvlSum - 1) * lvlSum / 2;
        foreach (var item in date)
        {
            consumeData[item.Key] = item.Value * q;
        }
        return consumeData;
    }

    //计算强化最大可进行次数
    static public ushort CalcEquipmentUpgradeMaxSum(Dictionary<int, int> baseData, int needLvl, int nowLvl, int maxLvl, bool isInHaveData = false, Dictionary<int, int> haveData = null)
    {
        // Finds the largest number of levels the owned materials pay for, using a binary search.
        // l1 always holds an affordable level, starting with the current one, and l2 holds the
        // upper candidate. The search relies on the total cost growing as more levels are added.
        ushort ret = 0;
        int l1 = 0, l2 = 0, k = 0;
        l1 = nowLvl;
        l2 = maxLvl;

        // At max level, or with no base materials, the result is 0.
        if (l2 - l1 <= 0 || baseData == null || baseData.Count == 0)
        {
            //已满级
            return ret;
        }
        //取得当前材料拥有量
        if (isInHaveData)
        {
            //已有拥有量
        }
        else
        {
            // Without amounts from the caller, the owned count of each needed material is read
            // from the inventory.
            haveData = new Dictionary<int, int>();
            foreach (var kv in baseData)
            {
                int sum = CUserItemData.Inst().GetAllWareSum(kv.Key, false);
                haveData[kv.Key] = sum;
            }
        }
        Dictionary<int, int> consumeData = new Dictionary<int, int>();
        bool isEnough = false;
        //二分法查找
        while (true)
        {
            k = (l2 - l1) / 2;
            // When the gap is at most one level, only l2 is left to test, and it decides between
            // l2 and l1.
            if (k <= 0)
            {
                //最后一次验证
                consumeData = CalcFightDataOverride(baseData, needLvl, nowLvl, l2 - nowLvl);
                isEnough = CalcDataIsEnough(haveData, consumeData);
                if (isEnough)
                {
                    ret = (ushort)(l2 - nowLvl);
                }
                else
                {
                    ret = (ushort)(l1 - nowLvl);
                }
                break;
            }
            // For example, level 5, max 12, with 4 levels affordable: test 8, yes; test 10, no;
            // test 9, yes; then l2 = 10, no. The result is 9 - 5 = 4.
            k = l1 + k;
            consumeData = CalcFightDataOverride(baseData, needLvl, nowLvl, k - nowLvl);
            isEnough = CalcDataIsEnough(haveData, consumeData);
            if (isEnough)
            {
                l1 = k;
            }
            else
            {
                l2 = k;
            }
        }
        return ret;
    }

    //计算装备传承最大可传承次数
    static public ushort CalcEquipInheritLv(CWare oldWare, CWare targetWare)
    {
        if (oldWare == null || targetWare == null || targetWare.fpgTmp == null || targetWare.template == null) return 0;
        int reTTSum = 0;
        // The materials from breaking down the old item at 100%, with no cut, count as the stock
        // for leveling the target. The TT amount is not used.
        Dictionary<int, int> haveData = ResolveItemNum(oldWare, 100, out reTTSum, false);
        FightPowerGrowLvlData targetData = DataManager.Inst().GetFightPowerGrowLvlData(targetWare.fpgTmp.type, targetWare.template.m_iQuality);
        if (haveData == null || targetData == null) return 0;
        // The result is how many levels the target can gain from that stock, up to its own maximum
        // level.
        return CalcEquipmentUpgradeMaxSum(targetData._dataList, targetWare.fpgTmp.needLvl, targetWare.m_iNowLevel, targetWare.fpgTmp.maxlv, true, haveData);
    }

    static public uint CaculationInheritMoney(int q, int dstlv, int attrNum, int reNum)
    {
        // N is the per-quality rate. White and any unlisted quality keep 500.
        int N = 500;
        switch ((GameDefine.EITEM_QUALITY_TYPE)q)
        {
            case GameDefine.EITEM_QUALITY_TYPE.ITEM_QUALITY_RED:
                N = 2000;
                break;
            case GameDefine.EITEM_QUALITY_TYPE.ITEM_QUALITY_ORANGE:
                N = 1700;
                break;
            case GameDefine.EITEM_QUALITY_TYPE.ITEM_QUALITY_PURPLE:
                N = 1400;
                break;
            case GameDefine.EITEM_QUALITY_TYPE.ITEM_QUALITY_BLUE:
                N = 1100;
                break;
            case GameDefine.EITEM_QUALITY_TYPE.ITEM_QUALITY_GREEN:
                N = 800;
                break;
        }
        // The second term uses integer division before the float. For example, level 20, 3
        // attributes, 2 recasts and purple quality give 600 + 2 × 20 × 1400 / 1000 = 656.
        float M = dstlv * 10 * attrNum + reNum * dstlv * N / 1000;
        return (uint)M;
    }

    //计算装备传承属性
    static public List<CWare.Attr> GetEquipInheritAttr(CWare oldWare, CWare targetWare ,int nowLv)
    {
        List<CWare.Attr> targetAttrList = new List<CWare.Attr>();
        if (oldWare == null || targetWare == null) return targetAttrList;

        Dictionary<int, int> tempForgingAttr = new Dictionary<int, int>();
        Dictionary<int, int> tempForgingAttrprecent = new Dictionary<int, int>();

        //计算出改装属性键值表
        foreach(var item in oldWare.m_forgingAttr)
        {
            // A forged attribute carries over only when its slot is in both items' forging tables
            // and the old item has a percent for it. The value and percent are taken from the old
            // item.
            if(targetWare.m_forgingAttr.ContainsKey(item.Key) && targetWare.m_forgingAttrprecent.ContainsKey(item.Key) && oldWare.m_forgingAttrprecent.ContainsKey(item.Key))
            {
                tempForgingAttr[item.Key] = item.Value;
                tempForgingAttrprecent[item.Key] = oldWare.m_forgingAttrprecent[item.Key];
            }
        }

        //计算属性
        targetAttrList = CalcWareAttr(targetWare.fpgTmp.m_attr, tempForgingAttr, tempForgingAttrprecent, targetWare.template, nowLv);

        return targetAttrList;
    }

    //计算装备加载的属性
    static public List<CWare.Attr> CalcWareAttr(Dictionary<int, int> tempAttr, Dictionary<int, int> forgingAttr, Dictionary<int, int> forgingAttrprecent, BaseGoodsTemplate template, int nowLevel)
    {
        List<CWare.Attr> result = new List<CWare.Attr>();
        // Each template slot gives one attribute. A forged slot reports the forged attribute ID,
        // but its value still starts from the template's base value for that slot, scaled by the
        // forging percent.
        foreach (var attr in tempAttr)
        {
            if (forgingAttr.ContainsKey(attr.Key) && forgingAttrprecent.ContainsKey(attr.Key))
            {
                CWare.Attr baseAttr;
                baseAttr = new CWare.Attr();
                baseAttr.id = forgingAttr[attr.Key];
                baseAttr.value = CalcItemAttr(template.m_iType, template.m_iQuality, nowLevel, attr.Key, attr.Value, forgingAttrprecent[attr.Key]);
                result.Add(baseAttr);
            }
            else
            {
                CWare.Attr baseAttr;
                baseAttr = new CWare.Attr();
                baseAttr.id = attr.Key;
                baseAttr.value = CalcItemAttr(template.m_iType, template.m_iQuality, nowLevel, attr.Key, attr.Value);
                result.Add(baseAttr);
            }
        }
        return result;
    }

    //判断材料是否充足
    static private bool CalcDataIsEnough(Dictionary<int, int> haveData, Dictionary<int, int> needData)
    {
        // An item ID missing from the owned amounts counts as too few, even when the need is 0. An
        // empty need list is always enough.
        foreach (var item in needData)
        {
            if (haveData.ContainsKey(item.Key))
            {
                if (item.Value > haveData[item.Key])
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }
        return true;
    }

    //强化材料转换系数表
    static public void InitAttrRecastQMap()
    {
        // These coefficients are divisors: GetEquipmentScore divides an attribute's value by its
        // coefficient, and CalcAttrRate divides one coefficient by another. Attribute IDs not
        // listed here add nothing to the equipment score.
        m_attrRecastQMap[12] = 10;
        m_attrRecastQMap[13] = 10;
        m_attrRecastQMap[14] = 10;
        m_attrRecastQMap[15] = 10;
        m_attrRecastQMap[16] = 10;
        m_attrRecastQMap[17] = 10;
        m_attrRecastQMap[18] = 10;
        m_attrRecastQMap[19] = 10;
        m_attrRecastQMap[20] = 10;
        m_attrRecastQMap[21] = 10;
        m_attrRecastQMap[22] = 100;
        m_attrRecastQMap[23] = 10;
        m_attrRecastQMap[24] = 20;
        m_attrRecastQMap[25] = 10;
        m_attrRecastQMap[26] = 10;
        m_attrRecastQMap[27] = 5;
        m_attrRecastQMap[28] = 5;
        m_attrRecastQMap[29] = 5;
        m_attrRecastQMap[30] = 5;
        m_attrRecastQMap[31] = 5;
        m_attrRecastQMap[32] = 5;
        m_attrRecastQMap[33] = 5;
        m_attrRecastQMap[34] = 5;
        m_attrRecastQMap[35] = 5;
        m_attrRecastQMap[36] = 5;
        m_attrRecastQMap[37] = 50;
        m_attrRecastQMap[38] = 5;
        m_attrRecastQMap[39] = 10;
        m_attrRecastQMap[40] = 5;
        m_attrRecastQMap[41] = 5;
    }

    //属性转换系数表
    static public void InitAttrQMap()
    {
        // A new table replaces the old one in a single assignment. n = 10 sets the divisor for k
        // in CalcItemAttr. q1 raises the base value by 10% per quality step from quality 0 to 5,
        // and q2 raises the per-level growth by 6% per step.
        SAttrData data = new SAttrData();
        data.n = 10;
        data.q1[0] = 1.0f;
        data.q1[1] = 1.1f;
        data.q1[2] = 1.2f;
        data.q1[3] = 1.3f;
        data.q1[4] = 1.4f;
        data.q1[5] = 1.5f;

        data.q2[0] = 1.0f;
        data.q2[1] = 1.06f;
        data.q2[2] = 1.12f;
        data.q2[3] = 1.18f;
        data.q2[4] = 1.24f;
        data.q2[5] = 1.3f;

        m_attrQMap = data;
    }

    //判断并显示新装备弹出框
    static public int ShowNewEquipBox(CWare NewWare, bool isAll = false)
    {
        // Returns the equipment slot the new item would go into, or -1. Types 0 to 6 use the slot
        // with the same number, type 8 uses slot 11, and type 7 picks among ring slots 7 to 10.
        // Unless isAll is set, the slot is returned only when the comparison says the new item is
        // worth offering.
        int result = -1;
        if (NewWare == null) return result;
        if (!NewWare.IsPlayerLevelEnough()) return result;
        if (NewWare.fpgTmp == null) return result;
        bool showBox = false;
        CWare oldware = null;
        switch (NewWare.fpgTmp.type)
        {
            case 3://胸甲
                oldware = CUserItemData.Inst().GetFightPowerGrowItemByIndex(3);
                showBox = IsShowNewEquipBox(oldware, NewWare);
                result = 3;
                break;
            case 4://裤
                oldware = CUserItemData.Inst().GetFightPowerGrowItemByIndex(4);
                showBox = IsShowNewEquipBox(oldware, NewWare);
                result = 4;
                break;
            case 2://靴子
                oldware = CUserItemData.Inst().GetFightPowerGrowItemByIndex(2);
                showBox = IsShowNewEquipBox(oldware, NewWare);
                result = 2;
                break;
            case 1://护腕
                oldware = CUserItemData.Inst().GetFightPowerGrowItemByIndex(1);
                showBox = IsShowNewEquipBox(oldware, NewWare);
                result = 1;
                break;
            case 6://护颈
                oldware = CUserItemData.Inst().GetFightPowerGrowItemByIndex(6);
                showBox = IsShowNewEquipBox(oldware, NewWare);
                result = 6;
                break;
            case 5://项链
                oldware = CUserItemData.Inst().GetFightPowerGrowItemByIndex(5);
                showBox = IsShowNewEquipBox(oldware, NewWare);
                result = 5;
                break;
            case 0://头冠
                oldware = CUserItemData.Inst().GetFightPowerGrowItemByIndex(0);
                showBox = IsShowNewEquipBox(oldware, NewWare);
                result = 0;
                break;
            case 7://右手
                // Each empty ring slot overwrites result, so when several are empty the highest
                // empty index wins. For example, with 7 and 9 empty the slot is 9.
                bool rightFlag = false;
                oldware = CUserItemData.Inst().GetFightPowerGrowItemByIndex(7);
                if (null == oldware)
                {
                    rightFlag = true;
                    result = 7;
                }
                oldware = CUserItemData.Inst().GetFightPowerGrowItemByIndex(8);
                if (null == oldware)
                {
                    rightFlag = true;
                    result = 8;
                }
                oldware = CUserItemData.Inst().GetFightPowerGrowItemByIndex(9);
                if (null == oldware)
                {
                    rightFlag = true;
                    result = 9;
                }
                oldware = CUserItemData.Inst().GetFightPowerGrowItemByIndex(10);
                if(null == oldware)
                {
                    rightFlag = true;
                    result = 10;
                }
                if (rightFlag)
                {
                    showBox = true;
                }
                else
                {
                    // When all four ring slots are filled, the rings are compared pairwise. The
                    // candidate moves to the next ring unless that ring rates better, so it ends
                    // on the weakest ring, and only that ring is compared with the new item.
                    result = 7;
                    oldware = CUserItemData.Inst().GetFightPowerGrowItemByIndex(7);
                    CWare oldware2 = CUserItemData.Inst().GetFightPowerGrowItemByIndex(8);
                    bool nextRingBetter = IsShowNewEquipBox(oldware, oldware2);
                    if (!nextRingBetter)//装备戒指1和戒指2做对比
                    {
                        oldware = CUserItemData.Inst().GetFightPowerGrowItemByIndex(8);
                        result = 8;
                    }
                    oldware2 = CUserItemData.Inst().GetFightPowerGrowItemByIndex(9);
                    nextRingBetter = IsShowNewEquipBox(oldware, oldware2);
                    if (!nextRingBetter)//装备戒指2和戒指3做对比
                    {
                        oldware = CUserItemData.Inst().GetFightPowerGrowItemByIndex(9);
                        result = 9;
                    }
                    oldware2 = CUserItemData.Inst().GetFightPowerGrowItemByIndex(10);
                    nextRingBetter = IsShowNewEquipBox(oldware, oldware2);
                    if (!nextRingBetter)//装备戒指3和戒指4做对比
                    {
                        oldware = CUserItemData.Inst().GetFightPowerGrowItemByIndex(10);
                        result = 10;
                    }
                    showBox = IsShowNewEquipBox(oldware, NewWare);
                }
                break;
            case 8://左手
                oldware = CUserItemData.Inst().GetFightPowerGrowItemByIndex(11);
                showBox = IsShowNewEquipBox(oldware, NewWare);
                result = 11;
                break;
            default:
                    break;
        }
        // With isAll, a slot is returned even when the box would not be shown. Unknown types still
        // give -1.
        if (!showBox && !isAll)
        {
            result = -1;
        }
        return result;
    }

    //判断是否显示弹出装备弹出框
    static public bool IsShowNewEquipBox(CWare NowWare,CWare NewWare)
    {
        // An empty slot always invites the new item. Across quality steps the score gets a 50%
        // margin: a higher-quality new item wins unless the current one scores more than 1.5 times
        // as much, and a lower-quality one must score more than 1.5 times the current one. For
        // example, 160 beats a better-quality 100, but 140 does not.
        if (null == NowWare) return true;
        float NowScore = GetEquipmentScore(NowWare);        //计算当前装备评分
        float NewScore = GetEquipmentScore(NewWare);     //计算新装备评分
        if (NowWare.template.m_iQuality < NewWare.template.m_iQuality && NowScore <= NewScore * 0.5f + NewScore)
        {
            return true;
        }
        if (NowWare.template.m_iQuality > NewWare.template.m_iQuality && NewScore > NowScore *0.5f+ NowScore)
        {
            return true;
        }
        // At equal quality the higher score wins. An exact tie goes to the item with the higher
        // level requirement.
        if (NowWare.template.m_iQuality == NewWare.template.m_iQuality)
        {
            if (NowScore < NewScore)
            {
                return true;
            }
            else if (NowScore == NewScore)
            {
                if(NowWare.fpgTmp != null && NewWare.fpgTmp != null && NowWare.fpgTmp.needLvl < NewWare.fpgTmp.needLvl)
                {
                    return true;
                }
            }
        }

        return false;
    }

    //计算装备属性对比
    static public Dictionary<int,int> CalcEquipContrastAttr(CWare nowWare , CWare NewWare)
    {
        
        // Both items must be valid growable equipment. Otherwise the failure is logged and null is
        // returned.
        if (nowWare == null || nowWare.template == null || nowWare.fpgTmp == null || !nowWare.IsFightPowerGrow() || NewWare == null || NewWare.template == null || NewWare.fpgTmp == null || !NewWare.IsFightPowerGrow())
        {
            Debug.Log("计算属性差值错误，传入参数有误");
            return null;
        }
        Dictionary<int, int> result = new Dictionary<int, int>();//返回值
        Dictionary<int, int> nowDic = new Dictionary<int, int>();
        Dictionary<int, int> newDic = new Dictionary<int, int>();
        List<int> Keys = new List<int>();
        // The same attribute ID can appear more than once on one item, so values are added up per
        // ID before comparing.
        foreach (var item in nowWare.m_NowAttr)
        {
            if(!Keys.Contains(item.id))
            {
                Keys.Add(item.id);
            }
            if(!nowDic.ContainsKey(item.id))
            {
                nowDic.Add(item.id, item.value);
            }
            else
            {
                nowDic[item.id] += item.value;
            }
        }
        foreach (var item in NewWare.m_NowAttr)
        {
            if (!Keys.Contains(item.id))
            {
                Keys.Add(item.id);
            }
            if (!newDic.ContainsKey(item.id))
            {
                newDic.Add(item.id, item.value);
            }
            else
            {
                newDic[item.id] += item.value;
            }
        }
        foreach (var item in Keys)
        {
            int nowNum = 0;
            int newNum = 0;
            if (nowDic.ContainsKey(item))
            {
                nowNum = nowDic[item];
            }
            if (newDic.ContainsKey(item))
            {
                newNum = newDic[item];
            }
            // Only non-zero differences (new minus current) are kept. For example, current attack
            // 10 + 5 and defense 3 against new attack 20 give attack +5 and defense -3.
            int cut = newNum - nowNum;
            if (cut != 0 && !result.ContainsKey(item))
            {
                result.Add(item, cut);
            }
        }
        return result;
    }

    //计算武器战力
    static public float GetEquipmentScore(CWare ware)
    {
        // The score is the sum of attribute values, each divided by its recast coefficient, plus
        // needLvl × level / 2 for items with a skill. It is truncated, not rounded, to one
        // decimal. For example, 55 in an attribute with coefficient 10 gives 5.5, and 120.46
        // becomes 120.4.
        float reNum = 0;
        if (ware == null || !ware.IsFightPowerGrow()) return reNum;
        foreach (var item in ware.m_NowAttr)
        {
            if (!m_attrRecastQMap.ContainsKey(item.id)) { continue; }
            reNum += item.value * 1f / m_attrRecastQMap[item.id];
        }
        if (ware.fpgTmp != null && ware.fpgTmp.skillType != 0)
        {
            reNum += ware.fpgTmp.needLvl * ware.m_iNowLevel/2.0f;
        }
        return ((int)(reNum * 10)) / 10f;
    }

    //获取主板战力（not include weapon）
    static public float GetMainboardEquipScore()
    {
        int[] wearEquipment = CUserItemData.Inst().GetFightPowerGrowList();
        List<CWare> wareList = new List<CWare>();
        foreach (int instID in wearEquipment)
        {
            // Each worn slot is turned back into an item. Null entries score 0 in
            // GetEquipmentScore, so they add nothing.
            wareList.Add(CUserItemData.Inst().GetWareByInstID(instID));
        }
        return GetMainboardEquipScore(wareList, GameGlobal.g_userData.GetDNALevel());
    }

    //获取传入主板的评分（not include weapon）
    static public float GetMainboardEquipScore(List<CWare> wareList,ushort dnaLvl)
    {
        float score = 0;
        foreach (CWare ware in wareList)
        {
            score += GameApi.GetEquipmentScore(ware);
        }
        DNALvl lvlInfo = DataManager.Inst().GetDnaLvlByKey(dnaLvl);
        if (lvlInfo != null)
        {
            // m_precent is in thousandths, so 50 raises the equipment total by 5%.
            score = score * (1 + lvlInfo.m_precent / 1000f);
        }
        return score;
    }

    //获取人物属性评分
    static public uint GetPropertyScore()
    {
        // Attack, defense and energy are added together and scored at 30 each.
        int sum = GameGlobal.g_userData.attribute.GetAttack() + GameGlobal.g_userData.attribute.GetDefense() + GameGlobal.g_userData.attribute.GetEnergy();
        return GetPropertyScore(sum);
    }
    //获取自定义属性评分
    static public uint GetPropertyScore(int attrValue)
    {
        int score = attrValue * 30;
        return (uint)score;
    }

    //获取综合战力评分（include weapon）
    static public uint GetGeneralAbilityScore()
    {
        // Equipment, weapon and attribute scores are added as floats, then truncated to a whole
        // number.
        float result = GetMainboardEquipScore() + GetWeaponScore(CUserItemData.Inst().GetWearWeapon()) + GetPropertyScore();
        return (uint)result;
    }

    //获取综合战力评分（include weapon by param）
    static public uint GetGeneralAbilityScore(List<CWare> wareList, CWeapon weapon, ushort dnaLvl, int attrValue)
    {
        float result = GetMainboardEquipScore(wareList, dnaLvl) + GetWeaponScore(weapon) + GetPropertyScore(attrValue);
        return (uint)result;
    }

    //发送穿装备
    static public bool WearEquipMent(int instID, uint chooseITemIndex)
    {
        // Returns true once the wear request is sent. Items that cannot grow, or a level the
        // player does not yet meet, return false; the second case also shows the required level.
        CWare ware = CUserItemData.Inst().GetWareByInstID(instID);
        if (ware == null || !ware.IsFightPowerGrow()) return false;
        if(!ware.IsPlayerLevelEnough())
        {
            MsgBox.Inst().ShowMsgBox(string.Format(PingyingToChinese.GetTipsStr("xuyaojuesedengjicainengpeidai"), ware.fpgTmp.needLvl), MsgBox._Mark._OK);
            return false;
        }
        MsgPacket vMsgPacket = new MsgPacket();
        vMsgPacket.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_WORLD_WEAR_FILGHTEQUIPMENT);
        vMsgPacket.Push('I', GameGlobal.g_userData._userID);
        vMsgPacket.Push('i', instID);
        vMsgPacket.Push('I', chooseITemIndex);
        GameGlobal.SendMsg(vMsgPacket);
        Debug.Log("发送穿戴装备:" + instID + "," + chooseITemIndex);
        return true;
    }

    //连续签到多倍
    static public float YesterdaySignMultiple(int sum)
    {
        // sum / 200, not sum * 0.005f: 0.005f is a little short, so 20 gave 0.099999994 and showed x9%
        return sum / 200f;
    }

    //昨日签到多倍
    static public float ContinuousSignMultiple(int day)
    {
        // Each day adds 5%, so 4 days give 0.2.
        return day * 0.05f;
    }

    //在线多倍
    static public float OnlineMultiple(int second)
    {
        // Integer division counts only whole 15-minute blocks, each adding 5%. For example, 1799
        // seconds give 29 minutes, 1 block, so 0.05.
        return second / 60 /15 * 0.05f ;
    }

    static public float VIPMultiple(int VipLevel)
    {
        // Each VIP level adds 10%.
        return VipLevel * 0.1f;
    }

    //格式化时间字符串
    static public string TimeStampToString(uint time)
    {
        // The timestamp is in seconds, converted to local time by UTCTimeToLocalTime before
        // formatting.
        System.DateTime sTime = UTCTimeToLocalTime(time);
        return sTime.ToString("yyyy.MM.dd  HH:mm");
    }

    static public string TimeStampToStringWithOutYMD(uint time)
    {
        System.DateTime sTime = UTCTimeToLocalTime(time);
        return sTime.ToString("HH:mm");
    }

    static public string TimeStampToChineseString(uint time)
    {
        System.DateTime sTime = UTCTimeToLocalTime(time);
        // The format string comes from the localized text table, so the date layout follows the
        // language.
        return sTime.ToString(PingyingToChinese.GetMathematicalStr("nianyueri"));
    }

    //格式化时间字符串
    static public string TimeToString(uint time)
    {
        // The input is in milliseconds. Minutes are not capped at 60, so 3,725,000 ms shows as
        // 62:05.
        time /= 1000;
        uint miao = time % 60;
        uint fen = time / 60;
        string strMin = fen.ToString();
        string strMiao = miao.ToString();
        if (fen < 10)
            strMin = "0" + fen.ToString();
        if (miao < 10)
            strMiao = "0" + miao.ToString();
        string result = strMin + ":" + strMiao;
        return result;
    }
    static public string ConstTimeToString(uint time)
    {
        time /= 1000;
        uint miao = time % 60;
        uint fen = time / 60;
        // The input is in milliseconds. Seconds appear only when non-zero: 90,000 ms gives 1
        // minute 30 seconds, and 60,000 ms gives just 1 minute, with localized unit words.
        string result = fen + PingyingToChinese.GetFen(fen) + ((miao > 0) ? (miao + PingyingToChinese.GetMiao(miao)) : string.Empty);
        return result;
    }

    static public string CountTimeToString(uint time,bool hasSec = true)
    {
        // The input is in seconds. 3725 gives 01:02:05, or 01:02 without seconds. Hours are not
        // capped, so 100 hours shows as 100.
        uint hour = time / 3600U;
        uint min = time % 3600 / 60U;
        uint sec = time % 3600 % 60U;
        if (hasSec)
        {
            return string.Format("{0}:{1}:{2}", hour < 10 ? "0" + hour: hour.ToString()
                , min < 10 ? "0" + min : min.ToString(), sec < 10 ? "0" + sec : sec.ToString());
        }
        else
        {
            return string.Format("{0}:{1}", hour < 10 ? "0" + hour : hour.ToString(),min < 10 ? "0" + min : min.ToString());
        }
    }

    //获取从0点开始经过的时间
    static public uint GetNowTimeSecendFromZero(bool withServerTimeZone=true)
    {
        // Seconds since local midnight are the server's UTC time plus an offset, modulo 86400. The
        // offset is either the server's time zone or the device's. For example, 1000 seconds past
        // midnight UTC with a +3600 offset gives 4600. Before the main object exists the result is
        // 0.
        if(GameGlobal.g_main == null)
            return 0;
        if (withServerTimeZone)
        {
            return (uint)((GameGlobal.g_main.GetServerUTCTime() + GameGlobal.g_main._serverTimeZone) % (24 * 3600));
        }
        else
        {
            return (uint)((GameGlobal.g_main.GetServerUTCTime() + TimeZone.CurrentTimeZone.GetUtcOffset(DateTime.Now).TotalSeconds) % (24 * 3600));
        }
    }
    static public string UTCTimeToString(uint time)
    {
        System.DateTime sTime = UTCTimeToLocalTime(time);
        return string.Format("{0:HH:mm}", sTime);
    }

    //判断是否全为中文
    static public bool IsChinese(string CString)
    {
        // Every character must be in the CJK ideograph range U+4E00 to U+9FA5. An empty string
        // fails because of the +, and so do digits and punctuation.
        return System.Text.RegularExpressions.Regex.IsMatch(CString, "^[\u4e00-\u9fa5]+$");
    }

    //判断是否全为英文
    static public bool IsEnglish(string CString)
    {
        // Only ASCII letters count. Accented letters, spaces and digits fail.
        return System.Text.RegularExpressions.Regex.IsMatch(CString, "^[a-zA-Z]+$");
    }

    //判断是否全为韩语
    static public bool IsKorean(string CString)
    {
        // Every character must lie in U+AC00 to U+D7FF, which holds the Hangul syllables.
        return System.Text.RegularExpressions.Regex.IsMatch(CString, "^[\uac00-\ud7ff]+$");
    }

    //是否是合法的GM名称
    static public bool IsRightInput(string inputStr, bool IsPop)
    {
        // Checks run in a fixed order, and the first failure decides which message key appears:
        // any digit, including non-ASCII digits that \d matches in .NET, gives 5, and so does a
        // newline.
        if (System.Text.RegularExpressions.Regex.IsMatch(inputStr, @"[\d]+"))
        {
            if (IsPop)
                OpenErrorBox(5);
            return false;
        }

        if (inputStr.IndexOf('\n') != -1)
        {
            if (IsPop)
                OpenErrorBox(5);
            return false;
        }

        //判断其它符号
        if (IsEnglish(inputStr))
        {
            if (inputStr.Length < 3 || inputStr.Length > 12)
            {
                if (IsPop)
                    OpenErrorBox(7);
                return false;
            }
        }
        else
        {
            if (inputStr.Length < 2 || inputStr.Length > 7)
            {
                if (IsPop)
                    OpenErrorBox(6);
                return false;
            }
        }

        //非法字符过滤
        if (FilterHelper.CheckIllegalWord(inputStr))
        {
            if (IsPop)
                OpenErrorBox(5);
            return false;
        }

        // A name that matches an NPC is refused with no message, even when IsPop is set.
        if (FilterHelper.CheckNpcName(inputStr))
            return false;
        return true;
    }

    //打开错误提示框
    static private void OpenErrorBox(int code)
    {
        // The code is a key into the system text table. When no text comes back, nothing is shown.
        string text = DataManager.Inst().GetSystemTextByKey(code, string.Empty);
        if (text != null)
            MsgBox.Inst().ShowMsgBox(text,MsgBox._Mark._OK);
    }

    //查找某字符串在另一字符串中的个数
    static public int RepeatStringCount(string oriStr, string repeatSr)
    {
        // Counts non-overlapping matches by removing them all and dividing the lost length by the
        // pattern length. For example, "aaaa" with "aa" gives 4 / 2 = 2. An empty pattern makes
        // String.Replace throw ArgumentException.
        if (oriStr.Contains(repeatSr))
        {
            string tempStr = oriStr.Replace(repeatSr, string.Empty);
            return (oriStr.Length - tempStr.Length) / repeatSr.Length;
        }
        else
        {
            return 0;
        }
    }

    //计算金币秘宝十倍总消耗
    static public uint GetGameMoneyTreasureTenExpend(uint GameMoney)
    {
        // Ten draws cost nine times the single price given.
        return GameMoney * 9;
    }

    //计算元祖秘宝十倍总消耗
    static public uint GetRMBTreasureTenExpend(uint rmb)
    {
        // Same nine-for-ten rule as the coin version.
        return rmb * 9;
    }

    //新手引导提示
    static public void CheckNewGuide(bool isCheckEquip = true)
    {
        //判断当前界面打开状态是否允许显示
        if (CUIManager.Inst().IsNormalUIState() == false)
        {
            return;
        }
        if (GameGlobal.config.GetIsOpenNewGuide())
        {
            if(CheckWearWeaponWouldUpgrade())
            {
                CNewFunctionTips.Inst().AddFunctionInfo(CNewFunctionTips.EJACKAROO_GUIDE_TYPE.WEAPON_UPGRADE, 0);
            }
            // An instance ID of 0 means no worn item qualifies, so no tip is added.
            int objID = CheckWearEquipWouldRecast();
            if(objID != 0)
            {
                CNewFunctionTips.Inst().AddFunctionInfo(CNewFunctionTips.EJACKAROO_GUIDE_TYPE.EQUIP_RECAST, objID);
            }
            objID = CheckWearEquipWouldUpgrade();
            if(objID != 0)
            {
                CNewFunctionTips.Inst().AddFunctionInfo(CNewFunctionTips.EJACKAROO_GUIDE_TYPE.EQUIP_UPGRADE, objID);
            }
            if(CheckMachineWouldUpgrade())
            {
                CNewFunctionTips.Inst().AddFunctionInfo(CNewFunctionTips.EJACKAROO_GUIDE_TYPE.MACHINE_UPGRADE, 0);
            }
            if(CheckAttributeWouldUpgrade())
            {
                CNewFunctionTips.Inst().AddFunctionInfo(CNewFunctionTips.EJACKAROO_GUIDE_TYPE.ATTRIBUTE_STRENGTHEN, 0);
            }
            if (GameGlobal.g_userData != null && GameGlobal.g_userData.m_ILastAttributePoint > 0)
            {
                CNewFunctionTips.Inst().AddFunctionInfo(CNewFunctionTips.EJACKAROO_GUIDE_TYPE.ROLE_POINT, 0);
            }

			if(CUserItemData.Inst().GetWearWeapon() != null && CUserItemData.Inst().GetWearWeapon().m_IWeaponPoint > 0)
            {
                CNewFunctionTips.Inst().AddFunctionInfo(CNewFunctionTips.EJACKAROO_GUIDE_TYPE.WEAPON_POINT, 0);
            }

            // The daily-task tip is both added and removed there, unlike the other tips, which are
            // only added here.
            CheckDailyTask();
        }
        //判断是否需要检查装备对比
        if(GameGlobal.config.GetEquipmentContrast() && isCheckEquip)
        {
            CheckEquipContrast();
        }
    }

    static public void CheckDailyTask()
    {
        if (!DailyTask.Inst().IsAllTaskDone())
        {
            CNewFunctionTips.Inst().AddFunctionInfo(CNewFunctionTips.EJACKAROO_GUIDE_TYPE.Daily_Task, 0);
        }
        else
        {
            CNewFunctionTips.Inst().DeleteFunctionInfo(CNewFunctionTips.EJACKAROO_GUIDE_TYPE.Daily_Task);
        }
    }
    
    //检测移除新手引导提示
    static public void CheckDelNewGuide()
    {
        //判断当前界面打开状态是否允许显示
        if (CUIManager.Inst().IsNormalUIState() == false)
        {
            return;
        }

        if (GameGlobal.config.GetIsOpenNewGuide())
        {
            if (!CheckWearWeaponWouldUpgrade())
            {
                CNewFunctionTips.Inst().DeleteFunctionInfo(CNewFunctionTips.EJACKAROO_GUIDE_TYPE.WEAPON_UPGRADE);
            }
            int objID = CheckWearEquipWouldRecast();
            // The recast and upgrade tips are always removed and then added again with the current
            // item. This keeps each tip pointing at whichever worn item qualifies now.
            CNewFunctionTips.Inst().DeleteFunctionInfo(CNewFunctionTips.EJACKAROO_GUIDE_TYPE.EQUIP_RECAST);
            if (objID != 0)
            {
                CNewFunctionTips.Inst().AddFunctionInfo(CNewFunctionTips.EJACKAROO_GUIDE_TYPE.EQUIP_RECAST, objID);
            }
            objID = CheckWearEquipWouldUpgrade();
            CNewFunctionTips.Inst().DeleteFunctionInfo(CNewFunctionTips.EJACKAROO_GUIDE_TYPE.EQUIP_UPGRADE);
            if (objID!= 0)
            {
                CNewFunctionTips.Inst().AddFunctionInfo(CNewFunctionTips.EJACKAROO_GUIDE_TYPE.EQUIP_UPGRADE, objID);
            }
            // The add check needs coins for two upgrades, but this removal check keeps the tip
            // while coins cover one. So the tip does not flicker near the limit.
            if (!CheckMachineWouldUpgrade(true))
            {
                CNewFunctionTips.Inst().DeleteFunctionInfo(CNewFunctionTips.EJACKAROO_GUIDE_TYPE.MACHINE_UPGRADE);
            }
            if (!CheckAttributeWouldUpgrade())
            {
                CNewFunctionTips.Inst().DeleteFunctionInfo(CNewFunctionTips.EJACKAROO_GUIDE_TYPE.ATTRIBUTE_STRENGTHEN);
            }
        }
    }

    //reset NewEquipBox
    static public void CheckEquipContrast()
    {
        // Every matching item in the returned list is queued in NewEquipBox for comparison. Each
        // entry is cast to CWare, so the list must hold only CWare.
        ArrayList wareList = CUserItemData.Inst().GetWareList(14, false, true, 9, 6, 0);       //穿上的其他装备
        foreach (var item in wareList)
        {
            CWare temp = (CWare)item;
            NewEquipBox.Inst().AddNewWare(temp.m_iInstID);
        }
    }

    //判断武器是否可以升级
    static public bool CheckWearWeaponWouldUpgrade()
    {
        // Uses the exp still missing, m_iExp minus m_icurExp. Each upgrade material's owned count
        // × its exp is subtracted until the gap is covered. For example, 300 missing, 10 × 20 and
        // 5 × 50 give 350, so the result is true.
        CWeapon weapon = CUserItemData.Inst().GetWearWeapon();
        if (weapon == null) return false;
        if (weapon.m_iExp <= 0) return false;
        int costMoney = weapon.m_iExp - weapon.m_icurExp;
        List<CWeapon.UpgradeData> data = weapon.GetWeaponUpgradeData();
        foreach (var item in data)
        {
            int sum = CUserItemData.Inst().GetAllWareSum(item.m_iItemID, false);
            costMoney -= (sum * item.m_iItemExp);
            if (costMoney <= 0) return true;
        }
        return false;
    }

    //判断武器是否可以进化
    static public bool CheckWearWeaponWouldAdvanced()
    {
        CWeapon weapon = CUserItemData.Inst().GetWearWeapon();
        if (weapon == null) return false;
        // Phase 10 is the last. The next phase needs its material count and its diamond cost to be
        // covered together.
        if (weapon.m_iWeaponPhase >= 10)return false;
        WeaponAdvanceData nextAdvance = DataManager.Inst().GetWeaponAdvanceData(weapon.GetItemType(), weapon.m_iWeaponPhase + 1);
        if (nextAdvance == null) return false;
        int sum = CUserItemData.Inst().GetAllWareSum(nextAdvance.m_iNeedItemID, true);
        if (sum >= nextAdvance.m_iNeedItemNum && GameGlobal.g_userData.GetRMB() >= nextAdvance.m_iNeedGold)
        {
            return true;
        }
        return false;
    }

    //判断是否有装备可以重铸
    static public int CheckWearEquipWouldRecast()
    {
        // Returns the instance ID of the first worn item that can be recast, or 0 when none can.
        int[] wearEquipment = CUserItemData.Inst().GetFightPowerGrowList();
        if (wearEquipment == null) return 0;
        foreach (int instID in wearEquipment)
        {
            CWare ware = CUserItemData.Inst().GetWareByInstID(instID);
            if (CheckEquipWouldRecast(ware))
            {
                return ware.m_iInstID;
            }
        }
        return 0;
    }

    //判断装备是否可以重铸
    static public bool CheckEquipWouldRecast(CWare ware)
    {
        if (ware == null || !ware.IsFightPowerGrow() || ware.fpgTmp == null || ware.template == null)
        {
            return false;
        }
        FightPowerGrowRecastData recastData = CProcessingMachine.Inst().GetFightPowerGrowRecastData(ware);
        if (recastData == null)
        {
            return false;
        }
        // Every recast material must be covered by the owned count. One shortage is enough to
        // fail.
        foreach (var item in recastData._dataList)
        {
            int sum = CUserItemData.Inst().GetAllWareSum(item.Key, true);
            if (item.Value > sum)
            {
                return false;
            }
        }
        return true;
    }

    //判断是否有装备可以升级
    static public int CheckWearEquipWouldUpgrade()
    {
        // Returns the instance ID of the first worn item that can be upgraded, or 0 when none can.
        int[] wearEquipment = CUserItemData.Inst().GetFightPowerGrowList();
        if (wearEquipment == null) return 0;
        foreach (int instID in wearEquipment)
        {
            CWare ware = CUserItemData.Inst().GetWareByInstID(instID);
            if (CheckEquipWouldUpgrade(ware))
            {
                return ware.m_iInstID;
            }
        }
        return 0;
    }

    //判断装备是否可以进行强化
    static public bool CheckEquipWouldUpgrade(CWare ware)
    {
        if (ware == null || !ware.IsFightPowerGrow() || ware.fpgTmp == null || ware.template == null)
        {
            return false;
        }
        // An item cannot level past the player's level or its own maximum. It also needs the
        // materials for exactly one more level.
        if(ware.m_iNowLevel >= GameGlobal.g_userData.m_HLevel)
        {
            return false;
        }
        int Maxlevel = ware.fpgTmp.maxlv;
        if(ware.m_iNowLevel >= Maxlevel)
        {
            return false;
        }
        FightPowerGrowLvlData lvlData = CProcessingMachine.Inst().GetFightPowerGrowLvlData(ware);
        if (lvlData == null)
        {
            return false;
        }
        Dictionary<int, int> nextData = CProcessingMachine.Inst().GetDataByLvl(ware.fpgTmp.needLvl, ware.m_iNowLevel, lvlData._dataList, 1);
        foreach (var item in nextData)
        {
            int sum = CUserItemData.Inst().GetAllWareSum(item.Key, true);
            if (sum < item.Value)
            {
                return false;
            }
        }
        return true;
    }

    //判断机甲是否可以升级
    static public bool CheckMachineWouldUpgrade(bool isOne = false)
    {
        MachineData machineData = DataManager.Inst().GetMachineData(GameGlobal.g_userData.GetMachineLv());
        if (DataManager.Inst().GetMachineMaxLvl() <= GameGlobal.g_userData.GetMachineLv())
        {
            return false;
        }
        if (machineData == null)
        {
            return false;
        }
        // By default the tip needs coins for two upgrades. With isOne, coins for one are enough.
        int tempNum = isOne == true ? 1 : 2;
        if(machineData.m_iCostGameMoney * tempNum <= GameGlobal.g_userData.GetGameMoney())
        {
            return true;
        }
        return false;
    }

    //判断属性是否可以提升
    static public bool CheckAttributeWouldUpgrade()
    {
        List<AttrGrowInfo> attrGrowInfo = GameGlobal.g_userData.GetAttrGrowInfoList();
        if (attrGrowInfo.Count == 0)
        {
            return false;
        }
        foreach (var item in attrGrowInfo)
        {
            if (item == null || item.ware == null) continue;
            int sum = CUserItemData.Inst().GetAllWareSum(item.ware.m_iItemID, true);
            // Only what is still missing (needed minus already spent) must be owned. For example,
            // need 10, spent 6, own 4 gives true.
            if (sum >= item.m_iNeedSum - item.m_iCostSum)
            {
                return true;
            }
        }
        return false;
    }

    //取得活动副本最大次数
    static public int GetActionDuplicateMaxSum(GameDefine.FubenType type)
    {
        // Adds up the daily runs of each difficulty the player has unlocked. Normal needs level
        // 15, hard 30, hard-end 45, and the VIP map VIP level 1.
        FubenModeMapID mapIDs = GameMap.GetFubenModeMapId(type);
        if (mapIDs == null) return 0;
        int reNum = 0;

        //各副本次数
        if (mapIDs.commonMapId != 0)
        {
            ActionDuplicateData common = DataManager.Inst().GetActionDuplicateData(mapIDs.commonMapId);
            if (common != null && GameGlobal.g_userData.m_HLevel >= 15)
            {
                reNum += common.m_iCount;
            }
        }
        if (mapIDs.hardMapId != 0)
        {
            ActionDuplicateData hard = DataManager.Inst().GetActionDuplicateData(mapIDs.hardMapId);
            if (hard != null && GameGlobal.g_userData.m_HLevel >= 30)
            {
                reNum += hard.m_iCount;
            }
        }
        if (mapIDs.hardEndMapId != 0)
        {
            ActionDuplicateData hardEnd = DataManager.Inst().GetActionDuplicateData(mapIDs.hardEndMapId);
            if (hardEnd != null && GameGlobal.g_userData.m_HLevel >= 45)
            {
                reNum += hardEnd.m_iCount;
            }
        }
        if (mapIDs.vipActivityMapId != 0)
        {
            ActionDuplicateData vipActivity = DataManager.Inst().GetActionDuplicateData(mapIDs.vipActivityMapId);
            if (vipActivity != null && GameGlobal.g_userData.GetVipLevel() >= 1)
            {
                reNum += vipActivity.m_iCount;
            }
        }

        return reNum;
    }

    //取得活动副本剩余次数
    static public int GetActionDuplicateNowSum(GameDefine.FubenType type)
    {
        FubenModeMapID mapIDs = GameMap.GetFubenModeMapId(type);
        if (mapIDs == null) return 0;
        int reNum = 0;

        //各副本次数
        if (mapIDs.commonMapId != 0&& GameGlobal.g_userData.m_HLevel >= 15)
        {
            // Completed runs are counted under the same unlock rules as the maximum, so locked
            // difficulties add nothing to either side.
            reNum += GameGlobal.g_userData.GetHuodongFubenPassNum(mapIDs.commonMapId);
        }
        if (mapIDs.hardMapId != 0 && GameGlobal.g_userData.m_HLevel >= 30)
        {
            reNum += GameGlobal.g_userData.GetHuodongFubenPassNum(mapIDs.hardMapId);
        }
        if (mapIDs.hardEndMapId != 0 && GameGlobal.g_userData.m_HLevel >= 45)
        {
            reNum += GameGlobal.g_userData.GetHuodongFubenPassNum(mapIDs.hardEndMapId);
        }
        if (mapIDs.vipActivityMapId != 0 && GameGlobal.g_userData.GetVipLevel() >= 1)
        {
            reNum += GameGlobal.g_userData.GetHuodongFubenPassNum(mapIDs.vipActivityMapId);
        }

        return GetActionDuplicateMaxSum(type) - reNum;
    }

    //判断是否有副本次数可以进行消耗
    static public bool GetIsHaveActionDuplicateSum(GameDefine.FubenType type)
    {
        // Any result other than 0 from GetActionDuplicateNowSum counts as runs available.
        if (GetActionDuplicateNowSum(type) == 0)
            return false;
        return true;
    }

    //是否有竞技场次数
    static public bool GetIsHavePvpSum()
    {
        if (GameGlobal.g_userData.m_HLevel < 18) return false;
        // The allowance is one purchase per VIP level plus bought runs. For example, VIP 3 plus 5
        // bought gives 8, and 8 finished means none are left. Players below level 18 never have
        // runs.
        int maxNum = GetVipToPvpSum((int)GameGlobal.g_userData.GetVipLevel()) + GameGlobal.g_userData.GetJingjiNum();
        if ((maxNum - GameGlobal.g_userData.GetFinshJingjiNum()) <= 0)
            return false;
        return true;
    }

    //是否有日常任务完成
    static public bool GetIsHaveRiChangSum()
    {
        int dayTaskMaxSum = DataManager.Inst().GetEveryDayTasjCount();
        // Needs level 20 and fewer daily tasks finished than the configured total.
        if (GameGlobal.g_userData.m_HLevel < 20 || dayTaskMaxSum - UserAchievement.Inst().GetDayFinishCount()<= 0)
            return false;
        return true;
    }

    //是否有搏击场次数
    static public bool GetIsHaveBojiSum()
    {
        if (GameGlobal.g_userData.m_HLevel < 18) return false;
        // Same rules as the PvP count, with the boxing arena's own counters.
        int maxNum = GetVipToBoxSum((int)GameGlobal.g_userData.GetVipLevel()) + GameGlobal.g_userData.GetBojiNum();
        if ((maxNum - GameGlobal.g_userData.GetFinshBojiNum()) <= 0)
            return false;
        return true;
    }

    //VIP等级到竞技场可购买次数
    static public int GetVipToPvpSum(int vipLvl)
    {
        return vipLvl * 1;
    }

    //VIP等级到搏击场可购买次数
    static public int GetVipToBoxSum(int vipLvl)
    {
        return vipLvl * 1;
    }

    //检测是否有探索可入
    static public bool GetIsHaveTanSuoSum()
    {
        // Checks stop at the first activity with runs left.
        if (GetIsHavePvpSum()) return true;
        if (GetIsHaveBojiSum()) return true;
        if (GetIsHaveActionDuplicateSum(GameDefine.FubenType.GAME_MONEY_FB)) return true;
        if (GetIsHaveActionDuplicateSum(GameDefine.FubenType.GAME_WEAPONCAILIAO_FB)) return true;
        if (GetIsHaveActionDuplicateSum(GameDefine.FubenType.GAME_EQUIPCAILIAO_FB)) return true;
        return false;
    }

    //计算配方可制作数量
    static public int CalcFormulaMakeSum(int formulaID)
    {
        FormulaData formulaData = DataManager.Inst().GetFormulaData(formulaID);
        if(formulaData == null) return 0;
        // The result is the smallest owned / needed across all materials, skipping materials with
        // a need of 0, then capped by how many coin costs the player can pay. For example, 10/3 →
        // 3, 5/2 → 2 and 1000 coins at 300 each → 3 give 2. The material scan stops early once the
        // result reaches 0.
        int needSum = int.MaxValue;
        foreach (var item in formulaData._dataList)
        {
            int sum = CUserItemData.Inst().GetAllWareSum(item.Key, false);
            if (item.Value == 0) continue;
            int curSum = sum / item.Value;
            if (curSum < needSum)
            {
                needSum = curSum;
            }
            if (needSum == 0)
            {
                break;
            }
        }
        long gameMoney = GameGlobal.g_userData.GetGameMoney() / formulaData._rmb;
        if (gameMoney < needSum)
        {
            needSum = (int)gameMoney;
        }
        return needSum;
    }

    //获取活力额外奖励
    static public float GetVitalityAdd()
    {
        // Each vitality point adds 1%, so 25 gives 0.25.
        return GameGlobal.g_userData.attribute.GetVitality() * 0.01f;
    }

    //获取财富额外奖励
    static public float GetWealthAdd()
    {
        return GameGlobal.g_userData.attribute.GetDiplomacy() * 0.01f;
    }

    /// <summary>
    /// The last fight value and clothes ID that were sent. A send is skipped when both are
    /// unchanged, so a first call with a score of 0 and no clothes worn sends nothing.
    /// </summary>
    static private int _lastFightValue = 0;
    static private int _lastClothesID = 0;
    //发送战力到后台
    static public void SendFightValueToSever()
    {
        //计算战力
        int AbilityScore = (int)GetGeneralAbilityScore();
        //穿戴的时装ID
        CClothes clo = CUserItemData.Inst().GetWearClothes();
        int wareID = 0;
        if(clo != null)
        {
            wareID = clo.m_iItemID;
        }
        //判断战力是否已经发送
        if(_lastFightValue == AbilityScore && _lastClothesID == wareID)
        {
            //不重复发送
            return;
        }
        //保存数据
        _lastFightValue = AbilityScore;
        _lastClothesID = wareID;
        //发送战力和时装数据
        MsgPacket vMsgPacket = new MsgPacket();
        vMsgPacket.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_DATABASE_FIGHT_VALUE_CHANGE);
        vMsgPacket.Push('I', GameGlobal.g_userData._userID);
        vMsgPacket.Push('i', _lastFightValue);            //战力
        vMsgPacket.Push('i', _lastClothesID);             //时装ID
        GameGlobal.SendMsg(vMsgPacket);
    }

    //获取竞技场一次性增加次数上限
    static public uint GetAthleticsVipSum()
    {
        if(GameGlobal.g_userData != null)
        {
            return GameGlobal.g_userData.GetVipLevel() * 1;
        }
        return 0;
    }

    //检测成就达成
    static public void CheckGeneralAbilityScoreAchievement()
    {
        // The same total is passed to each score achievement check.
        float GeneralAbilityScore = GetGeneralAbilityScore();
        UserAchievement.Inst().Achievement14(GeneralAbilityScore);
        UserAchievement.Inst().Achievement15(GeneralAbilityScore);
        UserAchievement.Inst().Achievement16(GeneralAbilityScore);
        UserAchievement.Inst().Achievement17(GeneralAbilityScore);
        UserAchievement.Inst().Achievement18(GeneralAbilityScore);
        UserAchievement.Inst().Achievement58(GeneralAbilityScore);
        UserAchievement.Inst().Achievement59(GeneralAbilityScore);
        UserAchievement.Inst().Achievement60(GeneralAbilityScore);
        UserAchievement.Inst().Achievement61(GeneralAbilityScore);
    }

    //滑动响应
    static public void SetSlideResponse(Rect slideRect,bool isAxisX, CUserControl.SlideResponseFunc func)
    {
        if (CUnitManager.Inst()._MyPlayer == null)
        {
            return;
        }
        // Registers the slide handler on the own player's controller. Without a player or a
        // controller the call is dropped.
        CUserControl control = CUnitManager.Inst()._MyPlayer.GetMyController();
        if (control != null)
        {
            control.SetSlideResponse(slideRect, isAxisX, func);
        }
    }

    //取消滑动响应
    static public void QuitSlideResponse(CUserControl.SlideResponseFunc func)
    {
        if (CUnitManager.Inst()._MyPlayer == null)
        {
            return;
        }
        CUserControl control = CUnitManager.Inst()._MyPlayer.GetMyController();
        if (control != null)
        {
            control.QuitSlideResponse(func);
        }
    }

    //设置固定镜头
    static public void SetFixedCamera(bool beFixed, GameDefine.ECAMERA_FIX_POS pos)
    {
        // The OpeningMovie component is added to the main camera only when fixing the camera.
        // Releasing without one does nothing.
        OpeningMovie openingmovie = Camera.main.GetComponent<OpeningMovie>();
        if (openingmovie == null)
        {
            if (beFixed == true)
            {
                openingmovie = Camera.main.gameObject.AddComponent<OpeningMovie>();
            }
            if (openingmovie == null)
            {
                return;
            }
        }

        if (beFixed == true)
        {
            openingmovie.SetFixedCamera(pos);
        }
        else
        {
            openingmovie.EscToQuitMovie();
        }
    }

    /// <summary>
    /// Recommends where to spend the next attribute point. The target split of all points, spent
    /// and unspent, is 3:1:2 for attack, defense and energy in sixths. With no unspent points the
    /// result is NONE.
    /// </summary>
    static public CProperty.EADVANCED GetNextRecommendPoint(bool isUseParameter = false, int lastAttrPoint = 0, int attackPoint = 0, int defensePoint = 0, int energyPoint = 0)
    {
        if (!isUseParameter)
        {
            lastAttrPoint = (int)GameGlobal.g_userData.m_ILastAttributePoint;
            attackPoint = GameGlobal.g_userData.m_iAttackPoint;
            defensePoint = GameGlobal.g_userData.m_iDefensePoint;
            energyPoint = GameGlobal.g_userData.m_iEnergyPoint;
        }

        if (lastAttrPoint <= 0) return CProperty.EADVANCED.NONE;
        int sumPoint = attackPoint + defensePoint + energyPoint + lastAttrPoint;
        // For example, 60 points give pieces of 10, so the targets are 30, 10 and 20.
        int pieceSum = sumPoint / 6;
        int attackRe = pieceSum * 3;
        int defenseRe = pieceSum * 1;
        int energyRe = pieceSum * 2;

        //攻击、防御、智力均未达到推荐值
        if (attackRe > attackPoint && defenseRe > defensePoint && energyRe > energyPoint)
        {
            return GetMinPropertyType(attackPoint, defensePoint, energyPoint);
        }
        //攻击、防御未达到推荐值
        if (attackRe > attackPoint && defenseRe > defensePoint && energyRe <= energyPoint)
        {
            //攻击更小
            if (attackPoint == defensePoint ||  attackPoint < defensePoint)
            {
                return CProperty.EADVANCED.ATTACK;
            }
            //防御更小
            else
            {
                return CProperty.EADVANCED.DEFENSE;
            }
        }
        //攻击、智力未达到推荐值
        if (attackRe > attackPoint && defenseRe <= defensePoint && energyRe > energyPoint)
        {
            //攻击更小
            if (attackPoint == energyPoint || attackPoint < energyPoint)
            {
                return CProperty.EADVANCED.ATTACK;
            }
            //智力更小
            else
            {
                return CProperty.EADVANCED.ENERGY;
            }
        }
        //仅攻击未达到推荐值
        if (attackRe > attackPoint && defenseRe <= defensePoint && energyRe <= energyPoint)
        {
            return CProperty.EADVANCED.ATTACK;
        }
        //防御、智力未达到推荐值
        if (attackRe <= attackPoint && defenseRe > defensePoint && energyRe > energyPoint)
        {
            //防御更小
            if (defensePoint == energyPoint || defensePoint < energyPoint)
            {
                return CProperty.EADVANCED.DEFENSE;
            }
            //智力更小
            else
            {
                return CProperty.EADVANCED.ENERGY;
            }
        }
        //仅防御未达到推荐值
        if (attackRe <= attackPoint && defenseRe > defensePoint && energyRe <= energyPoint)
        {
            return CProperty.EADVANCED.DEFENSE;
        }
        //仅智力未达到推荐值
        if (attackRe <= attackPoint && defenseRe <= defensePoint && energyRe > energyPoint)
        {
            return CProperty.EADVANCED.ENERGY;
        }
        //均已达到推荐值时按超出部分判断
        if (attackRe <= attackPoint && defenseRe <= defensePoint && energyRe <= energyPoint && sumPoint % 6 != 0)
        {
            return GetMinPropertyType(attackPoint - attackRe, defensePoint - defenseRe, energyPoint - energyRe);
        }

        return CProperty.EADVANCED.NONE;
    }

    static private CProperty.EADVANCED GetMinPropertyType(int attack, int defense, int energy)
    {
        // On a tie, attack beats defense and defense beats energy.
        int minPropertyValue = Mathf.Min(attack, defense, energy);
        if (minPropertyValue == attack)
        {
            return CProperty.EADVANCED.ATTACK;
        }
        if (minPropertyValue == defense)
        {
            return CProperty.EADVANCED.DEFENSE;
        }
        if (minPropertyValue == energy)
        {
            return CProperty.EADVANCED.ENERGY;
        }
        return CProperty.EADVANCED.NONE;
    }

    //计算全部属性推荐点
    static public Dictionary<int , int> GetAllPropertyPoint()
    {
        Dictionary<int, int> result = new Dictionary<int, int>();
        int lastAttrPoint = (int)GameGlobal.g_userData.m_ILastAttributePoint;
        int attackPoint = GameGlobal.g_userData.m_iAttackPoint;
        int defensePoint = GameGlobal.g_userData.m_iDefensePoint;
        int energyPoint = GameGlobal.g_userData.m_iEnergyPoint;
        if (lastAttrPoint > 0)
        {
            // Simulates spending every unspent point one at a time. Passing i as the remaining
            // count keeps the total fixed while one point moves into the chosen stat each step. A
            // NONE step skips counting that point.
            for (int i = lastAttrPoint; i > 0; i--)
            {
                CProperty.EADVANCED type = GetNextRecommendPoint(true, i, attackPoint, defensePoint, energyPoint);
                switch (type)
                {
                    case CProperty.EADVANCED.ATTACK:
                        attackPoint += 1;
                        break;
                    case CProperty.EADVANCED.DEFENSE:
                        defensePoint += 1;
                        break;
                    case CProperty.EADVANCED.ENERGY:
                        energyPoint += 1;
                        break;
                    default:
                        continue;
                }
                if (result.ContainsKey((int)type))
                {
                    result[(int)type] += 1;
                }
                else
                {
                    result[(int)type] = 1;
                }
            }
        }
        return result;
    }

    //获取武器战力推荐点
    static public GameDefine.EATTRIBUTE_TYPE GetNextRecommendWeaponPoint(CWeapon weapon , bool isUseParameter = false , uint lastWeaponPoint = 0 , Dictionary<int , int> wenponPoint = null)
    {
        // Without isUseParameter, the weapon's own unspent points and attribute map are used.
        if (weapon != null)
        {
            if (!isUseParameter)
            {
                lastWeaponPoint = weapon.m_IWeaponPoint;
                wenponPoint = GetWeaponMapFormHashTable(weapon);
            }
            if (lastWeaponPoint > 0)
            {
                int attack = 0, mastery = 0;
                if (wenponPoint.ContainsKey(46))
                {
                    attack = wenponPoint[46];
                }
                if (wenponPoint.ContainsKey(3))
                {
                    mastery = wenponPoint[3];
                }
                // Compares the map values under keys 3 and 46. MIN_DAMAGE is chosen when the key-3
                // value is not above the key-46 value, otherwise MASTERY. With no weapon or no
                // points the result is ATTRIBUTE_ATTACK.
                if (attack == mastery || mastery < attack)
                {
                    return GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_MIN_DAMAGE;
                }
                else
                {
                    return GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_MASTERY;
                }
            }
        }
        return GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_ATTACK;    
    }
    
    //将武器属性转换成字典
    static private Dictionary<int, int> GetWeaponMapFormHashTable(CWeapon weapon)
    {
        Dictionary<int, int> result = new Dictionary<int, int>();
        if (weapon != null)
        {
            // Keys and values are parsed from their string forms. Entries that do not parse as
            // ints are skipped, and the first value for a key is kept.
            foreach (DictionaryEntry item in weapon.weaponReviseAttribute)
            {
                int key = 0;
                int val = 0;
                if (!int.TryParse(item.Key.ToString(), out key))
                {
                    continue;
                }
                if (!int.TryParse(item.Value.ToString(), out val))
                {
                    continue;
                }
                if (!result.ContainsKey(key))
                {
                    result[key] = val;
                }
            }
        }
        return result;
    }

    //获取全部武器战力推荐点
    static public Dictionary<int , int> GetAllRecommendWeaponPoint(CWeapon weapon)
    {
        Dictionary<int, int> result = new Dictionary<int, int>();
        uint lastWeaponPoint = weapon != null ? weapon.m_IWeaponPoint : 0;
        if (lastWeaponPoint > 0 && weapon != null)
        {
            Dictionary<int, int> temp = GetWeaponMapFormHashTable(weapon);   
            // Each simulated point is added to temp under the chosen type's value before the next
            // recommendation is made. The counts per type are gathered in result.
            for (uint i = lastWeaponPoint; i > 0; i--)
            {
                GameDefine.EATTRIBUTE_TYPE type = GetNextRecommendWeaponPoint(weapon,true, i, temp);
                if (temp.ContainsKey((int)type))
                {
                    temp[(int)type] += 1;
                }
                else
                {
                    temp[(int)type] = 1;
                }

                if (result.ContainsKey((int)type))
                {
                    result[(int)type] += 1;
                }
                else
                {
                    result[(int)type] = 1;
                }
            }
        }
        return result;
    }

    //取得副本奖励名字
    static public string GetFubenJiangliName(int ItemID)
    {
        // Special reward IDs: 0 is exp, 1 coins, -1 transport card, -2 sweep card, -3 guild medal.
        // Any other ID gives an empty name.
        string name = string.Empty;
        switch (ItemID)
        {
            case 0:
                name = ChineseCharacter.GetExp();
                break;
            case 1:
                name = ChineseCharacter.GetGameMoney();
                break;
            case -1:
                name = ChineseCharacter.GetConveyCard();
                break;
            case -2:
                name = ChineseCharacter.GetSweepCard();
                break;
            case -3:
                name = ChineseCharacter.GetGuildMedal();
                break;
        }
        return name;
    }


    //取得副本奖励Icon
    static public Sprite GetFubenJiangliIcon(int ItemID)
    {
        // Uses the same special IDs as the name lookup. Unknown IDs give null.
        Sprite icon = null;
        switch (ItemID)
        {
            case 0:
                icon = GameGlobal.g_res.Load_ExpIcon();
                break;
            case 1:
                icon = GameGlobal.g_res.Load_GameMoneyIcon();
                break;
            case -1:
                icon = GameGlobal.g_res.Load_ChuansongIcon();
                break;
            case -2:
                icon = GameGlobal.g_res.Load_SaodangIcon();
                break;
            case -3:
                icon = GameGlobal.g_res.Load_OrganizationContributionIcon();
                break;
        };
        return icon;
    }

    //取得副本奖励提示
    static public void GetFubenJiangliTip(int itemID)
    {
        // Shows the tip for the same special IDs. Unknown IDs show nothing.
        switch (itemID)
        {
            case 0:
                SimpleTips.Inst().ShowTips(ChineseCharacter.GetExp(), ChineseCharacter.GetExplainExp());
                break;
            case 1:
                SimpleTips.Inst().ShowTips(ChineseCharacter.GetGameMoney(), ChineseCharacter.GetGameMoneyDescription());
                break;
            case -1:
                SimpleTips.Inst().ShowTips(ChineseCharacter.GetConveyCard(), ChineseCharacter.GetConveyCardDescription());
                break;
            case -2:
                SimpleTips.Inst().ShowTips(ChineseCharacter.GetSweepCard(), ChineseCharacter.GetSweepCardDescription());
                break;
            case -3:
                SimpleTips.Inst().ShowTips(ChineseCharacter.GetGuildMedal(), ChineseCharacter.GetGuildMedalDescription());
                break;
        }
    }

    //是否第一次挂售
    static public bool IsFirstFangshou(bool isTianti)
    {
        // The ladder case is the first sale when the recorded maximum is 0. The other case is the
        // first sale while achievement 5 is not finished.
        switch(isTianti)
        {
            case true:
                return GameGlobal.g_userData.GetCurTTFsMax() == 0;
            case false:
                return !UserAchievement.Inst().IsFinish(5);
        }
        return false;
    }

    //设置当前任务[测试使用]
    static public void SetCurrentTask_TEST(int taskID)
    {
        // Task IDs below 2 are refused. Otherwise the local task list is cleared before the server
        // is asked to switch, so stale entries do not show while waiting.
        if (taskID < 2)
        {
            MsgBox.Inst().ShowMsgBox("自己的判断自己搞定！", MsgBox._Mark._Cancel);
        }
        else
        {
            UserTask.Inst().ClearTaskList_TEST();
            MsgPacket vMsgPacket = new MsgPacket();
            vMsgPacket.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_WORLD_TASK_UPDATE_CHANGE);
            vMsgPacket.Push('I', GameGlobal.g_userData._userID);
            vMsgPacket.Push('i', taskID);
            GameGlobal.SendMsg(vMsgPacket);
            Debug.Log("请求服务器切换至第" + taskID + "号任务！");
        }
    }

    /// <summary>
    /// 一些只有主城移动地图才会触发的UI显示(比如签到界面,首冲界面)
    /// </summary>
    /// <param name="isGoOn">是否触发</param>
    static public void MoveSceneSelfShowUi(bool isGoOn = true)
    {
        // Works only on free-move maps and while the new-player guide is not running.
        if (GameMap.IsInMap_move() == false)
            return;
        if (CNewGuide.Inst().IsUse() == false)
        {
            // The first-charge window opens once per session, while the reward state is 0.
            if (GameGlobal.g_userData.GetChongzhijiangliState() == 0 && !CFirstCharge.Inst().m_bHasOpen) //首冲界面
            {
                CFirstCharge.Inst().Show();
            }
            //等级到1级就显示签到界面,每日首次领取奖励之后不再显示
            if (GameGlobal.g_userData.m_HLevel == 1 && CCheckIn.Inst().GetCanGet() == true && !CCheckIn.Inst().m_bHasOpen)
            {
                CCheckIn.Inst().Show();
            }
            else if (CBeStrong.Inst().m_bIsOpen)//引导窗口
            {
                CBeStrong.Inst().ShowWindow(CBeStrong.ETAB_TYPE.Exp);
                CBeStrong.Inst().m_bIsOpen = false;
            }

        }

    }

    //副本类型对应副本进度
    static public GameDefine.EDAY_TASK_AREA GetAreaByFubenType(GameDefine.FubenType type)
    {
        // The AREA markers are exclusive bounds: a type strictly between two markers belongs to
        // that area. The markers themselves, and anything past the last marker, fall back to area
        // 1.
        if (type > GameDefine.FubenType.AREA_ONE && type < GameDefine.FubenType.AREA_TWO)
        {
            return GameDefine.EDAY_TASK_AREA.DAY_TASK_AREA_1;
        }
        else if (type > GameDefine.FubenType.AREA_TWO && type < GameDefine.FubenType.AREA_Three)
        {
            return GameDefine.EDAY_TASK_AREA.DAY_TASK_AREA_2;
        }
        else if (type > GameDefine.FubenType.AREA_Three && type < GameDefine.FubenType.AREA_Four)
        {
            return GameDefine.EDAY_TASK_AREA.DAY_TASK_AREA_3;
        }
        else if (type > GameDefine.FubenType.AREA_Four && type < GameDefine.FubenType.AREA_Five)
        {
            return GameDefine.EDAY_TASK_AREA.DAY_TASK_AREA_4;
        }
        else
        {
            return GameDefine.EDAY_TASK_AREA.DAY_TASK_AREA_1;
        }
    }

    //取得我的头像Sprite
    static public Sprite GetMyHeadIconSprite()
    {
        if (GameGlobal.g_res == null || GameGlobal.g_userData == null) return null;
        // With no clothes worn (template ID 0), head 1 is used. Otherwise the worn clothes decide
        // the head.
        return GetHeadIconSpriteBySexAndID(GameGlobal.g_userData._sex, CUserItemData.Inst().GetWearClothesTempID() == 0 ? 1 : CUserItemData.Inst().GetWearClothes().clothesTemp.m_iHeadID);
    }

    //通过性别和ID取得头像Sprite
    static public Sprite GetHeadIconSpriteBySexAndID(int sex, int headID)
    {
        StringBuilder strBuid = new StringBuilder();
        strBuid.Length = 0;
        // Sex 0 gives the boy prefix and any other value the girl prefix. A head ID of 0 becomes
        // 1, so sex 1 with head 3 loads "head_girl3".
        if (sex == 0)
        {
            strBuid.Append("head_boy");
        }
        else
        {
            strBuid.Append("head_girl");
        }

        if (headID == 0)
        {
            strBuid.Append(1);
        }
        else
        {
            strBuid.Append(headID);
        }
        return GameGlobal.g_res.Load_HeadSprite(strBuid.ToString());
    }

    static public Sprite GetSystemHeadIconSprite()
    {
        return GameGlobal.g_res.Load_HeadSprite("head_system");
    }

    //判断是否有界面已经打开
    static public bool IsHasOpenUi(CUIObject ui = null)
    {
        CUIObject obj = CUIManager.Inst().GetOpenUi();
        // && binds tighter than ||, so the ui argument only exempts the window CUIManager reports.
        // Any of the listed windows being visible gives true regardless.
        if (null != obj && obj != ui && obj.IsVisible() || CHistoryBookContent.Inst().IsVisible()
            || CLookPlayerWindow.Inst().IsVisible() || CRole.Inst().IsVisible() || HomeBattleResult.Inst().IsVisible()
            || CChat.Inst().BIsChatPanelOpen || NewEquipBox.Inst().IsVisible() || COrganization.Inst().IsVisible())
           return true;
        return false;
    }

    /// <summary>
    /// 由关系值计算公会关系类型
    /// </summary>
    /// <param name="value">关系值</param>
    /// <returns>关系类型</returns>
    static public GameDefine.EGUILD_RELATIONSHIP CalcGuildRelationship(int value)
    {
        // Below 1 is enemy, above 100 is friend, and 1 to 100 is neutral.
        if (value < 1)
        {
            return GameDefine.EGUILD_RELATIONSHIP.GUILD_EMENY;
        }
        else if (value > 100)
        {
            return GameDefine.EGUILD_RELATIONSHIP.GUILD_FRIEND;
        }
        else
        {
            return GameDefine.EGUILD_RELATIONSHIP.GUILD_NEUTRAL;
        }
    }

    /// <summary>
    /// 由勋章换算为公会贡献
    /// </summary>
    /// <param name="medal">勋章</param>
    /// <returns>公会贡献</returns>
    static public int CalcGuildMedalToGuildExp(int medal)
    {
        //基础获得：基础勋章获得*10*（1+福利号战斗经验加成）;
        float guildExp = medal * 10 * (1 + 0.01f * GameGlobal.g_userData.attribute.GetDiplomacy());
        return (int)guildExp;
    }

    //请求活动数据
    static public void RequestActive(GameDefine.EACTIVITY_TYPE type)
    {
        MsgPacket vMsgPacket = new MsgPacket();
        vMsgPacket.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_WORLD_REQUEST_ACTIVITY_DATA);
        vMsgPacket.Push('I', GameGlobal.g_userData._userID);
        vMsgPacket.Push('i', (int)type);
        GameGlobal.SendMsg(vMsgPacket);
    }

    //请求进入副本
    static public bool RequestEnterFuben(int mapID, bool isTeam)
    {
        // Returns true once entry is requested, not when entry succeeds. The public-dungeon
        // stamina prompt in RequestMapChange can still follow. Map 0, missing dungeon data, guild
        // challenges without a guild, and too little stamina all return false, the last two with a
        // message.
        if (mapID != 0)
        {
            FubenInfoData fubenInfo = DataManager.Inst().GetFubenInfoDataByKey(mapID);
            if (fubenInfo != null)
            {
                if (GameMap.IsInMapByID_GuildChallenge(mapID) && GameGlobal.g_userData.IGuildID == 0)
                {
                    MsgBox.Inst().ShowMsgBox(DataManager.Inst().GetSystemTextByKey(1289 , string.Empty), MsgBox._Mark._OK);
                    return false;
                }
                if(GameGlobal.g_userData.GetCurTili() < fubenInfo.m_iCostNum)
                {
                    MsgBox.Inst().ShowMsgBox(DataManager.Inst().GetSystemTextByKey(1034, string.Empty), MsgBox._Mark._OK);
                    return false;
                } 
                RequestMapChange(mapID, isTeam);
                return true;
            }
            else
            {
                Debug.Log("获取副本信息失败");
                return false;
            }
        }
        else
        {
            Debug.Log("副本ID为0无法进入");
            return false;
        }
    }

    //判断礼包是否可使用
    static public bool CheckPackageCanUse(CWare ware)
    {
        // True if any reward is clothes or an appearance the player lacks, or any of the listed
        // currency or item kinds. A package holding only owned clothes and appearances gives
        // false, as does any non-package item.
        if(ware != null && ware.template != null && ware.template.m_iType == (int)GameDefine.EITEM_TYPE.ITEM_TYPE_PACKAGE)
        {
            List<PackageAward> packageList = DataManager.Inst().GetPacketAwardData(ware.template.m_iSkillID);
            foreach(var item in packageList)
            {
                switch((GameDefine.EPACKAGE_REWARD_TYPE)item.m_iType)
                {
                    case GameDefine.EPACKAGE_REWARD_TYPE.PACKAGE_REWARD_CLOTHES:
                        if (CUserItemData.Inst().GetClothes(item.m_iItemId) == null)
                        {
                            return true;
                        }
                        break;
                    case GameDefine.EPACKAGE_REWARD_TYPE.PACKAGE_REWARD_WEAPONSHAPE:
                        if (!CUserItemData.Inst().IsHasWeaponShape(item.m_iItemId))
                        {
                            return true;
                        }
                        break;
                    case GameDefine.EPACKAGE_REWARD_TYPE.PACKAGE_REWARD_GOLD:
                    case GameDefine.EPACKAGE_REWARD_TYPE.PACKAGE_REWARD_RMB:
                    case GameDefine.EPACKAGE_REWARD_TYPE.PACKAGE_REWARD_TRANSMITCARD:
                    case GameDefine.EPACKAGE_REWARD_TYPE.PACKAGE_REWARD_CLEAROUTCARD:
                    case GameDefine.EPACKAGE_REWARD_TYPE.PACKAGE_REWARD_ITEM:
                    case GameDefine.EPACKAGE_REWARD_TYPE.PACKAGE_REWARD_TTBEAN:
                    case GameDefine.EPACKAGE_REWARD_TYPE.PACKAGE_REWARD_MEDAL:
                        return true;
                }
            }
        }
        return false;
    }

    //礼包内是否有重复的外形和时装
    static public bool CheckIsHavePackageContour(CWare ware)
    {
        // True as soon as one clothes or appearance reward is already owned.
        if (ware != null && ware.template != null && ware.template.m_iType == (int)GameDefine.EITEM_TYPE.ITEM_TYPE_PACKAGE)
        {
            List<PackageAward> packageList = DataManager.Inst().GetPacketAwardData(ware.template.m_iSkillID);
            foreach (var item in packageList)
            {
                switch ((GameDefine.EPACKAGE_REWARD_TYPE)item.m_iType)
                {
                    case GameDefine.EPACKAGE_REWARD_TYPE.PACKAGE_REWARD_CLOTHES:
                        if (CUserItemData.Inst().GetClothes(item.m_iItemId) != null)
                        {
                            return true;
                        }
                        break;
                    case GameDefine.EPACKAGE_REWARD_TYPE.PACKAGE_REWARD_WEAPONSHAPE:
                        if (CUserItemData.Inst().IsHasWeaponShape(item.m_iItemId))
                        {
                            return true;
                        }
                        break;
                }
            }
        }
        return false;
    }

    //礼包中是否有外形和时装
    static public bool CheckPackageIsHaveContour(CWare ware)
    {
        // True when the package holds any clothes or appearance reward, owned or not.
        if (ware != null && ware.template != null && ware.template.m_iType == (int)GameDefine.EITEM_TYPE.ITEM_TYPE_PACKAGE)
        {
            List<PackageAward> packageList = DataManager.Inst().GetPacketAwardData(ware.template.m_iSkillID);
            foreach (var item in packageList)
            {
                switch ((GameDefine.EPACKAGE_REWARD_TYPE)item.m_iType)
                {
                    case GameDefine.EPACKAGE_REWARD_TYPE.PACKAGE_REWARD_CLOTHES:
                    case GameDefine.EPACKAGE_REWARD_TYPE.PACKAGE_REWARD_WEAPONSHAPE:
                        return true;
                }
            }
        }
        return false;
    }

    static public string CalcPlayerOffOnlineTime(uint offOnlineTime, uint loginTime = 0)
    {
        string time = string.Empty;
        // A login at or after the logout time means the player is online now, and so does a logout
        // time not yet in the past on the server clock.
        if(loginTime >= offOnlineTime)
        {
            time = PingyingToChinese.GetTipsStr("zaixian");
        }
        else
        {
            long cur = (long)(GameGlobal.g_main.GetServerUTCTime()) - (long)(offOnlineTime);
            if(cur <= 0)
            {
                time = PingyingToChinese.GetTipsStr("zaixian");
                return time;
            }
            TimeSpan ts = new TimeSpan(0 , 0 , (int)cur);
            // Elapsed time is placed in the largest bucket that applies: 31 days or more is "a
            // month ago", then whole weeks, days, hours, minutes, and finally "within a minute".
            // For example, 200,000 seconds gives 2 days.
            if(ts.Days / 31 > 0)
            {
                time = PingyingToChinese.GetTipsStr("yigeyueqian");
            }
            else if(ts.Days / 7 > 0)
            {
                time = ts.Days / 7 + PingyingToChinese.GetTipsStr("zhouqian");
            }
            else if(ts.Days > 0)
            {
                time = ts.Days + PingyingToChinese.GetTipsStr("tianqian");
            }
            else if(ts.Hours > 0)
            {
                time = ts.Hours + PingyingToChinese.GetTipsStr("xiaoshiqian");
            }
            else if(ts.Minutes > 0)
            {
                time = ts.Minutes + PingyingToChinese.GetTipsStr("fenzhongqian");
            }
            else
            {
                time = PingyingToChinese.GetTipsStr("1fenzhongnei");
            }
        }

        return time;
    }

    static public uint CalcPlayserOffOnlineTime(uint offOnlineTime, uint loginTime)
    {
        // Returns the seconds since logout, or 0 when the player is online or the logout time is
        // not yet in the past.
        uint time = 0;
        if (loginTime < offOnlineTime)
        {
            long cur = (long)(GameGlobal.g_main.GetServerUTCTime()) - (long)(offOnlineTime);
            if (cur <= 0)
            {
                time = 0;
            }
            else
            {
                time = (uint)cur;
            }
        }
        return time;
    }

    //是否显示福利标志
    static public bool GetIsHaveFuli()
    {
        //福利一
        List<GameReward> rewardList = DataManager.Inst().GetGameRewardByType(GameDefine.EGAME_REWARD_TYPE.GAME_REWARD_TYPE_LEVEL);
        foreach(var item in rewardList)
        {
            int lvl = 0;
            if(int.TryParse(item.condition, out lvl))
            {
                if(lvl > GameGlobal.g_userData.m_HLevel)
                {
                    continue;
                }
            }
            else
            {
                continue;
            }
            if(GameGlobal.g_userData.GetGameRewardCanReceive(item.tmpId, item.perDay))
            {
                return true;
            }
        }
        //福利二
        rewardList = DataManager.Inst().GetGameRewardByType(GameDefine.EGAME_REWARD_TYPE.GAME_REWARD_TYPE_DAY_ACHIEVEMENT);
        foreach (var item in rewardList)
        {
            int finishNum = 0;
            if (int.TryParse(item.condition, out finishNum))
            {
                if (finishNum > UserAchievement.Inst().GetDayFinishCount())
                {
                    continue;
                }
            }
            else
            {
                continue;
            }
            if (GameGlobal.g_userData.GetGameRewardCanReceive(item.tmpId, item.perDay))
            {
                return true;
            }
        }
        //福利三
        rewardList = DataManager.Inst().GetGameRewardByType(GameDefine.EGAME_REWARD_TYPE.GAME_REWARD_TYPE_ONLINE);
        foreach (var item in rewardList)
        {
            int online = 0;
            if (int.TryParse(item.condition, out online))
            {
                // The online condition is in minutes. It is compared with this session's online
                // time plus today's earlier login time.
                if (online * 60 > GameGlobal.g_main.GetOnlineTime() + GameGlobal.g_userData.GetTotalLoginTimeToday())
                {
                    continue;
                }
            }
            else
            {
                continue;
            }
            if (GameGlobal.g_userData.GetGameRewardCanReceive(item.tmpId, item.perDay))
            {
                return true;
            }
        }
        //福利四
        rewardList = DataManager.Inst().GetGameRewardByType(GameDefine.EGAME_REWARD_TYPE.GAME_REWARD_TYPE_LOGIN);
        foreach (var item in rewardList)
        {
            int loginNum = 0;
            if (int.TryParse(item.condition, out loginNum))
            {
                // The login condition is compared with the count of login reward days.
                if (loginNum > GameGlobal.g_userData.ILoginFuliDay)
                {
                    continue;
                }
            }
            else
            {
                continue;
            }
            if (GameGlobal.g_userData.GetGameRewardCanReceive(item.tmpId, item.perDay))
            {
                return true;
            }
        }

        return false;
    }

    //物品类型提示
    static public void GetShowItemTypeTip(GameDefine.EITEM_TYPE type)
    {
        // Only coins, diamonds and TT show a tip. Other types show nothing.
        switch (type)
        {
            case GameDefine.EITEM_TYPE.ITEM_TYPE_MONEY:
                SimpleTips.Inst().ShowTips(ChineseCharacter.GetGameMoney(), ChineseCharacter.GetGameMoneyDescription());
                break;
            case GameDefine.EITEM_TYPE.ITEM_TYPE_RMB:
                SimpleTips.Inst().ShowTips(ChineseCharacter.GetGlod(), ChineseCharacter.GetGlodDescription());
                break;
            case GameDefine.EITEM_TYPE.ITEM_TYPE_TT:
                SimpleTips.Inst().ShowTips(ChineseCharacter.GetTT(), ChineseCharacter.GetTTDescription());
                break;
        }
    }

    //取得物品类型对应Icon
    static public Sprite GetShowItemIcon(GameDefine.EITEM_TYPE type)
    {
        // Only coins, diamonds and TT have an icon. Other types give null.
        Sprite icon = null;
        switch (type)
        {
            case GameDefine.EITEM_TYPE.ITEM_TYPE_MONEY:
                icon = GameGlobal.g_res.Load_GameMoneyIcon();
                break;
            case GameDefine.EITEM_TYPE.ITEM_TYPE_RMB:
                icon = GameGlobal.g_res.Load_GoldIcon();
                break;
            case GameDefine.EITEM_TYPE.ITEM_TYPE_TT:
                icon = GameGlobal.g_res.Load_TTbeIcon();
                break;
        }
        return icon;
    }

    //取得装备技能描述
    static public String GetEquipSkillDescription(int skillID , int wareLvl)
    {
        FightPowerGrowSkill temp = DataManager.Inst().GetFightPowerGrowSkillData(skillID);
        if (temp == null) return string.Empty;
        // The description's {0} is filled with the colored value. Level 0 shows system text 1445
        // instead of a number. For example, base 150, growth 25 and level 4 show 2.5.
        return string.Format(temp.m_sDescription, GetColorToSixteenWithStr(CUiApi.ValueColor, (wareLvl == 0 ? DataManager.Inst().GetSystemTextByKey(1445, string.Empty) : CalcEquipSkillAttr(temp.m_baseNum, temp.m_growNum, wareLvl).ToString())));
    }

    //取得装备技能所需游戏币
    static public uint GetEquipSkillNeedGold(int equipNeedLv, int qulity)
    {
        // Quality picks a factor from 0.8 to 3.0. Any other quality gives 0 and so a cost of 0.
        float lvQ = 0;
        if (qulity == 0)
            lvQ = 0.8f;
        else if (qulity == 1)
            lvQ = 1.0f;
        else if (qulity == 2)
            lvQ = 1.2f;
        else if (qulity == 3)
            lvQ = 1.5f;
        else if (qulity == 4)
            lvQ = 2.0f;
        else if (qulity == 5)
            lvQ = 3.0f;

        // The cost is the level requirement squared × 1.5 × the factor. For example, level 40 at
        // quality 3 gives 1600 × 1.5 × 1.5 = 3600.
        float N = equipNeedLv * equipNeedLv * 1.5f * lvQ;
        return (uint)N;
    }

    public static System.DateTime UTCTimeToLocalTime(uint utcTime)
    {
        // The device's offset in effect now is applied to every timestamp. The result is built
        // from the Unix epoch, so a timestamp of 0 with a +3600 offset gives 01:00 on the epoch
        // day.
        double utcOffsetSeconds = System.TimeZone.CurrentTimeZone.GetUtcOffset(DateTime.Now).TotalSeconds;
        System.DateTime sTime = new System.DateTime(1970, 1, 1, 0, 0, 0);

        sTime = sTime.AddSeconds(utcTime + utcOffsetSeconds);
        return sTime;
    }

    //复活最大次数
    static public uint GetFbResurrectionMaxNum()
    {
        // Revives allowed equal the VIP level, with VIP 0 still getting one.
        uint result = GameGlobal.g_userData.GetVipLevel();
        if (result <= 0)
        {
            return result + 1;
        }
        return result;
    }

    static public float GetStorePayBackTTBean(int vipLv)
    {
        // VIP 1–6 gives 10%, 7–10 15%, 11–13 20%, and 14–16 25%. Level 0 and levels above 16 give
        // nothing.
        if (vipLv >0 && vipLv <= 6)
        {
            return 0.1f;
        }
        else if (vipLv > 6 && vipLv <= 10)
        {
            return 0.15f;
        }
        else if (vipLv >10 && vipLv <=13)
        {
            return 0.20f;
        }
        else if (vipLv >13 && vipLv <=16)
        {
            return 0.25f;
        }
        else return 0.00f;
    }

    static public string GetDataLangue()
    {
        // English and Korean add a lowercase suffix such as "_english" to data names. Every other
        // language uses the base name.
        switch(GameDefine.LangueType)
        {
            case GameDefine.ELANGUE_TYPE.ENGLISH:
                return "_" + GameDefine.ELANGUE_TYPE.ENGLISH.ToString().ToLower();
            case GameDefine.ELANGUE_TYPE.KOREAN:
                return "_" + GameDefine.ELANGUE_TYPE.KOREAN.ToString().ToLower();
        }
        return string.Empty;
    }

    static public int WeaponActualDamage(Dictionary<int, int> weaponAttributeMap, int value)
    {
        if (weaponAttributeMap == null)
        {
            return 0;
        }
        int hp = 0;
        if (weaponAttributeMap.ContainsKey(3))
        {
            hp = weaponAttributeMap[3];
        }
        // This simplifies to hp + fusion × (hp + conversion × value). For example, hp 100, key 9 =
        // 5000 (conversion 1.0), key 10 = 2000 (fusion 0.2) and value 100 give 100 + 0.2 × 200 =
        // 140.
        float damage = (hp * 1.0f / (hp + GameApi.WeaponConversionPer(weaponAttributeMap) * value) + WeaponFusionPer(weaponAttributeMap)) * (hp + GameApi.WeaponConversionPer(weaponAttributeMap) * value);
        return (int)damage;
    }

    static public float WeaponConversionPer(Dictionary<int, int> weaponAttributeMap)
    {
        if (weaponAttributeMap == null)
        {
            return 0;
        }
        int val = 0;
        if (weaponAttributeMap.ContainsKey(9))
        {
            val = weaponAttributeMap[9];
        }
        // Key 9 adds in ten-thousandths to a base of 0.5, so 5000 gives 1.0.
        return 0.5f + val * 0.0001f;
    }

    static public float WeaponFusionPer(Dictionary<int, int> weaponAttributeMap)
    { 
        if (weaponAttributeMap == null)
        {
            return 0;
        }
        int val = 0;
        if (weaponAttributeMap.ContainsKey(10))
        {
            val = weaponAttributeMap[10];
        }
        // Key 10 in ten-thousandths, so 2000 gives 0.2.
        return val * 0.0001f;
    }

    static public int WeaponTheoryDamage(Dictionary<int, int> weaponAttributeMap, int value)
    {
        if (weaponAttributeMap == null)
        {
            return 0;
        }
        int hp = 0;
        if (weaponAttributeMap.ContainsKey(4))
        {
            hp = weaponAttributeMap[4];
        }
        // This has the same shape as the actual damage, with key 4 as the base and no conversion:
        // hp + fusion × (hp + value).
        float defaultDamage = (hp * 1.0f / (hp + value) + GameApi.WeaponFusionPer(weaponAttributeMap)) * (hp + value);
        return (int)defaultDamage;
    }

    static public void WeaponDamage(int value, Dictionary<int, int> weaponAttributeMap, out int min, out int max)
    {
        min = 0;
        max = 0;
        if (weaponAttributeMap == null)
        {
            return;
        }
        int hit = 0;
        if (weaponAttributeMap.ContainsKey(5))
        {
            hit = weaponAttributeMap[5];
        }
        // The lower bound adds the converted value to the actual damage, and the upper reference
        // adds the raw value to the theoretical damage.
        int truthDamage = GameApi.WeaponActualDamage(weaponAttributeMap, value) + (int)(GameApi.WeaponConversionPer(weaponAttributeMap) * value);
        int defaultDamage = GameApi.WeaponTheoryDamage(weaponAttributeMap, value) + value;
        // This puts the max halfway between the two. For example, truth 240 and default 480 give
        // 240 + 120 = 360. The max is never below truth.
        int maxDamage = truthDamage + (int)(defaultDamage * ((1 - truthDamage * 1.0f / defaultDamage) * 0.5f));
        if (maxDamage < truthDamage)
        {
            maxDamage = truthDamage;
        }
        // Key 5 in ten-thousandths of the gap is added to both ends. 5000 adds 120 in the example,
        // giving 360 to 480. The ends are swapped if needed so min ≤ max.
        int halfDamage = (int)(hit * 0.0001f * (defaultDamage - truthDamage));
        truthDamage += halfDamage;
        maxDamage += halfDamage;
        if (truthDamage <= maxDamage)
        {
            min = truthDamage;
            max = maxDamage;
        }
        else 
        {
            min = maxDamage;
            max = truthDamage;
        }
    }

    static public float DefenseProperty(int value, int level)
    {
        // The reduction is value / (value + 160 × level), capped at 60% before the weapon bonus.
        // For example, 1600 at level 10 gives 0.5.
        float reNum = value * 1.0f / (value + 160 * level) * 1.0f;
        if (reNum > 0.6f)
        {
            reNum = 0.6f;
        }
        CWeapon weapon = CUserItemData.Inst().GetWearWeapon();
        // A worn weapon of item type 0 adds 0.005% per point of its attribute 46. The total is
        // capped just above 95% and returned as a percentage.
        if (weapon != null && weapon.GetItemType() == 0)
        {
            reNum += weapon.GetWeaponAttribute(46) * 0.005f * 0.01f;
        }
        if (reNum > 0.9500001f)
        {
            reNum = 0.9500001f;
        }
        return reNum * 100;
    }

    //获取公会据点属性数据
    static public void GetAttributeByGuildMachineLv(ushort guildMachineLv, out int hp, out int hpr, out int occupyTime)
    {
        // Level 0 is treated as 1. Each level adds 1,000,000 hp, 100,000 recovery and 3 hours
        // (10,800 seconds) of occupation time.
        if (guildMachineLv <= 0)
        {
            guildMachineLv = 1;
        }
        hp = guildMachineLv * 1000000;
        hpr = guildMachineLv * 100000;
        occupyTime = guildMachineLv * 3 * 3600;
    }

    static public int GetGuildGoldByGuildMachineLv(ushort guildMachineLv)
    {
        // Level 0 is treated as 1, and each level is worth 100 guild gold.
        if (guildMachineLv <= 0)
        {
            guildMachineLv = 1;
        }
        int gold = guildMachineLv * 100;
        return gold;
    }

    //匹配并格式化字符串中的http、url为可点击的超链接
    static public string MatchHttpURl(string content)
    {
        // Turns every [a]text[/a] span into <a href=text>text</a>. Replace rewrites all identical
        // spans at once, and the search then restarts from the beginning. The loop ends when no
        // [a] remains or no [/a] follows it.
        string regStart = "[a]";
        string regEnd = "[/a]";
        int indexStart = content.IndexOf(regStart);
        if (indexStart == -1) return content;
        int indexEnd = content.IndexOf(regEnd, indexStart);
        while (indexStart != -1 && indexEnd != -1 && indexEnd > indexStart)
        {
            string str = content.Substring(indexStart, indexEnd - indexStart + regEnd.Length);
            string matchStr = str.Replace(regStart, string.Empty).Replace(regEnd, string.Empty); 
            content = content.Replace(str, "<a href=" + matchStr + ">" + matchStr + "</a>");
            indexStart = content.IndexOf(regStart);
            if (indexStart == -1) break;
            indexEnd = content.IndexOf(regEnd, indexStart);
        }

        return content;
    }

    static public string ModifyString(string sz)
    {
        // Trims surrounding whitespace and removes every single and double quote, so "'x'" becomes
        // x.
        if (sz.Length == 0)
            return string.Empty;
        return sz.Trim().Replace("'", string.Empty).Replace("\"", string.Empty);
    }

    //请求充值数据
    static public void RequestRechargeData()
    {
        MsgPacket vMsgPacket = new MsgPacket();
        vMsgPacket.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_WORLD_RECHARGE_DATA);
        vMsgPacket.Push('I', GameGlobal.g_userData._userID);
        GameGlobal.SendMsg(vMsgPacket);
        Debug.Log("请求充值数据");
    }

    /// <summary>
    /// Holds the attribute growth table that InitAttrQMap builds: n is the divisor for k in
    /// CalcItemAttr, q1 is the base multiplier per quality, and q2 is the per-level growth
    /// multiplier per quality.
    /// </summary>
    class SAttrData
    {
        public int n;
        public Dictionary<int, float> q1 = new Dictionary<int, float>();
        public Dictionary<int, float> q2 = new Dictionary<int, float>();
        public SAttrData()
        { }
        /// <summary>
        /// The copy fills new dictionaries, so later changes to the source do not reach the copy.
        /// </summary>
        public SAttrData(SAttrData s)
        {
            n = s.n;
            foreach (KeyValuePair<int, float> kv in s.q1)
            {
                q1.Add(kv.Key, kv.Value);
            }

            foreach (KeyValuePair<int, float> kv in s.q2)
            {
                q2.Add(kv.Key, kv.Value);
            }
        }
    }

    /// <summary>
    /// The per-quality TT rate table, built on first use by ResolveItemNum.
    /// </summary>
    static private Dictionary<int, int> TTResolve = null;
    /// <summary>
    /// Coefficients per attribute ID, empty until InitAttrRecastQMap fills them.
    /// </summary>
    static private Dictionary<int, float> m_attrRecastQMap = new Dictionary<int, float>();
    /// <summary>
    /// Starts as an empty table, so CalcItemAttr returns values unchanged until InitAttrQMap
    /// replaces it.
    /// </summary>
    static private SAttrData m_attrQMap = new SAttrData();
}
