/*
 * Message handlers on the partial WorldMsg class that decode server packets for the player's own
 * data, items, clothes, team and friends. Each handler pops fields from a MsgPacket strictly in
 * the order the server wrote them, and pushes the values into GameGlobal.g_userData and various
 * singletons such as CUserItemData, CTeam and CFriendsList. Login runs as a sequence: UserBaseData
 * clears m_bIsAllDataFinish, the item, weapon and clothes packets fill the inventory, and
 * UserDataOk sets the flag, equips gear and sends the ready confirmation. The team handlers keep
 * the local captain flag, CTeam.UCaptainID, the head icon and world units in step.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using UnityEngine;
using System.Collections;

partial class WorldMsg
{

    // User基本数据
    void  UserBaseData(MsgPacket msg )
    {
        // Cleared at the start of login so that UserTiliData shows no stamina-gain popup until
        // UserDataOk sets the flag back to true.
        m_bIsAllDataFinish = false;
        // The UserData object is created only on the first base-data packet. Later packets
        // overwrite fields on the existing object, so any field this method does not set keeps its
        // earlier value.
        if(GameGlobal.g_userData==null)
        {
            GameGlobal.g_userData = new UserData();
        }
        // Each Pop consumes the next field. The letter passed to Pop matches the cast that follows
        // it. Reordering, adding or removing any read here shifts every later field out of
        // alignment with the server's layout.
        GameGlobal.g_userData._userID = (UInt32)msg.Pop('I');
        GameGlobal.g_userData._name = msg.Pop('s').ToString();
        GameGlobal.g_userData._sex = (sbyte)msg.Pop('b');
        GameGlobal.g_userData._isAdult = (byte)msg.Pop('B');
        // Called on every base-data packet, whatever it contains.
        CSkyManager.Inst().SetIsDayTime(true);
        // A signed byte above zero means captain. Zero or a negative value means not captain. The
        // team handlers below decode the same flag the same way.
        GameGlobal.g_userData.m_bIsCaptain =  (sbyte)msg.Pop('b') > 0 ? true : false; ;
        if (GameGlobal.g_userData.m_bIsCaptain)
        {
            // UCaptainID is written only when the player is captain. Otherwise it keeps whatever
            // value it had before.
            CTeam.Inst().UCaptainID = GameGlobal.g_userData._userID;
        }
        CHead.Inst().SetHeadCaptain(GameGlobal.g_userData.m_bIsCaptain);
        // During login the local player unit may not have been spawned yet, so it is only updated
        // when it already exists.
        if(CUnitManager.Inst()._MyPlayer != null)
        {
            CUnitManager.Inst()._MyPlayer.SetIsCaptain(GameGlobal.g_userData.m_bIsCaptain);
        }
        byte teamNum = (byte)msg.Pop('B');
        CTeam.Inst().SetTeammateNum(teamNum);
        // The guild values are held in locals and stored in the update block near the end, once
        // the whole packet has been read.
        int guildId = (int)msg.Pop('i');
        int guildJob = (int)msg.Pop('i');
        Debug.Log("公会ID "+guildId);

        //虚拟货币数量
        UInt32 m_iGameMoney = (UInt32)msg.Pop('I');
        UInt32 m_iRMB = (UInt32)msg.Pop('I');
        UInt32 m_iTT = (UInt32)msg.Pop('I');
        UInt32 m_iRongyudian = (UInt32)msg.Pop('I');
        byte m_iVipLevel = (byte)msg.Pop('B');
        UInt32 iChongzhiGold = (uint)msg.Pop('I');
        UInt32 iConveyReel = (uint)msg.Pop('I');
        UInt32 iSweepReel = (uint)msg.Pop('I');

        //人物数据
        UInt32 exp = (uint)msg.Pop('I');
        UInt16 level = (UInt16)msg.Pop('H');
        UInt32 iCurExp = (uint)msg.Pop('I');
        UInt32 iMaxExp = (uint)msg.Pop('I');
        UInt32 attributePoint = (uint)msg.Pop('I');
        GameGlobal.g_userData.m_ILastAttributePoint = attributePoint;

        //属性成长加入普通属性
        GameGlobal.g_userData.SetAttributeGrowLv((ushort)msg.Pop('H'));
        //战斗力装备购买开启状态信息
        CUserItemData.Inst().m_iNowBuyFightPowerToggle = (int)msg.Pop('i');
        CUserItemData.Inst().m_iNowActiveFightPowerToggle = (int)msg.Pop('i');
        // The outer count comes from the packet. The inner loop reads one int per part type, from
        // the WEAPON value up to but not including NUMBER. For example, if that range covers 5
        // parts and tongleNum is 2, exactly 10 ints are consumed.
        int tongleNum = (int)msg.Pop('i');
        for (int i = 0; i < tongleNum; ++i)
        {
            for (UInt32 j = (int)PUBLIC_CONST.FIGHTPOWERGROW_PART_TYPE.FIGHTPOWERGROW_PART_TYPE_WEAPON; j < (int)PUBLIC_CONST.FIGHTPOWERGROW_PART_TYPE.FIGHTPOWERGROW_PART_TYPE_NUMBER; j++)
            {
                CUserItemData.Inst().SetFightPowerGorwItem(i, j, (int)msg.Pop('i'));
            }
        }
        GameGlobal.g_userData.SetDNALevel((UInt16)msg.Pop('H'));
        GameGlobal.g_userData.SetDNACostItemSum((int)msg.Pop('i'));
        GameGlobal.g_userData.SetMachineLv((UInt16)msg.Pop('H'));
        // The maximum machine level comes from local table data, not from the packet, so no field
        // is popped here.
        GameGlobal.g_userData.SetMachineMaxLv((UInt16)DataManager.Inst().GetMachineMaxLvl());
        GameGlobal.g_userData.SetBreakDown((int)msg.Pop('i'));

        //天赋
        sbyte attCount = (sbyte)msg.Pop('b');
        for (int i = 0; i < attCount; ++i)
        {
            int att = (int)msg.Pop('i');
            int num = (int)msg.Pop('i');
            GameGlobal.g_userData.SetAttributePoint(att, num);
        }
        // Exactly three main values, at indexes 0, 1 and 2, always follow the talent list.
        GameGlobal.g_userData.attribute.SetMainValue(0, (int)msg.Pop('i'));
        GameGlobal.g_userData.attribute.SetMainValue(1, (int)msg.Pop('i'));
        GameGlobal.g_userData.attribute.SetMainValue(2, (int)msg.Pop('i'));

        //爵位
        GameGlobal.g_userData.SetNowDesignationId((int)msg.Pop('i'));
        // The title list is preceded by an unsigned 16-bit count, with one int per owned title ID.
        UInt16 count = (UInt16)msg.Pop('H');
        for (int i = 0; i < count; i++)
        {
            GameGlobal.g_userData.AddDesignationId((int)msg.Pop('i'));
        }

        //家族党
        GameGlobal.g_userData.SetHomeTerrainID((int)msg.Pop('i'));
        GameGlobal.g_userData.SetHomeName((string)msg.Pop('s'));
        GameGlobal.g_userData.SetCurTTFsMax((int)msg.Pop('i'));
        // The VIP-claim flag is read here to keep its place in the sequence, but it is only handed
        // to CVip after all the remaining fields have been read.
        bool isCanReceiveVip = msg.ReadBool();

        //宝箱数据
        UInt32 gmt = (uint)msg.Pop('I');
        UInt32 rmt = (uint)msg.Pop('I');
        GameGlobal.g_userData.SetGameMoneyLotteryNum((Byte)msg.Pop('B'));
        GameGlobal.g_userData.SetLotteryNum((Byte)msg.Pop('B'));

        // 活动副本
        Byte jucount = (Byte)msg.Pop('B');
        for (int i = 0; i < jucount; i++)
        {
            int mapID = (int)msg.Pop('i');
            int passNum = (int)msg.Pop('i');
            GameGlobal.g_userData.AddHuodongFuben(mapID, passNum);
        }

        // 成就数据
        GameGlobal.g_userData.SetFinshJingjiNum((int)msg.Pop('i'));
        GameGlobal.g_userData.SetFinshBojiNum((int)msg.Pop('i'));
        GameGlobal.g_userData.SetAchievementPoint((UInt32)msg.Pop('I'));
        GameGlobal.g_userData.SetChongzhijiangliState((int)msg.Pop('i'));

        //vip数据
        GameGlobal.g_userData.SetNowGetVIPRewardType((int)msg.Pop('i'));

        //地图数据
        GameGlobal.g_userData.m_iMapID = (int)msg.Pop('i');

        //收集数据
        GameGlobal.g_userData.m_iTime_roleCreate = (uint)msg.Pop('I');
        GameGlobal.g_userData.m_iTime_lvlChange = (uint)msg.Pop('I');

        //竞技波击
        GameGlobal.g_userData.SetJingjiTotal((uint)msg.Pop('I'));
        GameGlobal.g_userData.SetJingjiWin((uint)msg.Pop('I'));
        GameGlobal.g_userData.SetBojiTotal((uint)msg.Pop('I'));
        GameGlobal.g_userData.SetBojiWin((uint)msg.Pop('I'));

        //VIP奖励
        GameGlobal.g_userData.ILoginFuliDay = (int)msg.Pop('i');

        CVip.Inst().SetCanReceive(isCanReceiveVip);

        // A maximum experience of zero is stored as 1. For example, a packet value of 0 becomes 1,
        // while 250 is kept as it is.
        if (iMaxExp==0)
        {
            iMaxExp = 1;
        }

        // update 数据
        GameGlobal.g_userData.IGuildID = guildId;
        GameGlobal.g_userData.m_iGuildJob = guildJob;
        GameGlobal.g_userData.SetGameMoney(m_iGameMoney);
        GameGlobal.g_userData.SetRMB(m_iRMB);
        GameGlobal.g_userData.SetTT(m_iTT);
        GameGlobal.g_userData.SetVipLevel(m_iVipLevel);
        GameGlobal.g_userData.SetChongzhiGold(iChongzhiGold);
        GameGlobal.g_userData.SetConveyReel(iConveyReel);
        GameGlobal.g_userData.SetSweepReel(iSweepReel);
        GameGlobal.g_userData.m_IEXP = exp;
        GameGlobal.g_userData.m_HLevel = level;
        GameGlobal.g_userData.m_ICurExp = iCurExp;
        GameGlobal.g_userData.m_IMaxExp = iMaxExp;
        GameGlobal.g_userData.SetRongyudian(m_iRongyudian);      
        Chests.Inst().SetChestsRMBTime(rmt);
        Chests.Inst().SetChestsGMTime(gmt);

      

        Debug.Log("World服用户数据");
        // The heartbeat starts only once the base data has been applied, and it is started again
        // on every base-data packet.
        GameGlobal.g_main.StartHeartBeat();
        EffectManager.Inst().LoadSomeEffect();

        // The SDK may be absent, so each of these hooks is skipped when g_sdk is null. First-login
        // tracking runs before the player-initialisation calls.
        if (GameGlobal.g_sdk != null)  //TalkingData记录首次登陆人
        {
            GameGlobal.g_sdk.TalkingData_InitUser();
        }
        if (GameGlobal.g_sdk != null)  //设置角色信息
        {
            GameGlobal.g_sdk.YunWa_Init();
            GameGlobal.g_sdk.OnInitPlayer();
        }      

    }

    //  消耗玄晶数据
    void  UserCostTiliData( MsgPacket msg )
    {
        // Five values in a fixed order. They are stored directly, with no UI refresh or prompt.
        GameGlobal.g_userData.SetHomeTrain((int)msg.Pop('i'));
        GameGlobal.g_userData.SetHomeTianTi((int)msg.Pop('i'));
        GameGlobal.g_userData.SetTiliGap((uint)msg.Pop('I'));
        GameGlobal.g_userData.SetJingjiNum((int)msg.Pop('i'));
        GameGlobal.g_userData.SetBojiNum((int)msg.Pop('i'));

        Debug.Log("体力消耗数据");
    }

    // 体力数据
    void UserTiliData(MsgPacket msg)
    {
        // The stamina before the update is captured so the gain can be measured. For example, old
        // 40 and new 55 gives addTili 15. A drop or no change gives a value of 0 or less, and no
        // popup is shown.
        int oldTiliNumber = GameGlobal.g_userData.GetCurTili();

        GameGlobal.g_userData.SetCurTili((int)msg.Pop('i'));
        GameGlobal.g_userData.SetMaxTili((int)msg.Pop('i'));

        int addTili = GameGlobal.g_userData.GetCurTili() - oldTiliNumber;
        // The gain popup also waits until m_bIsAllDataFinish is true, so the stamina value set
        // during login is not shown as a reward.
        if (addTili > 0 && m_bIsAllDataFinish)
        {
            if (GameGlobal.g_res != null)
            {
                // If g_res is null, the popup is skipped, but the new stamina values are already
                // stored.
                UnityEngine.Sprite tili_Icon = GameGlobal.g_res.Load_TinengIcon();
                CGainItemManager.Inst().Add(ChineseCharacter.GetTili(), addTili, false, 0, tili_Icon);
            }

        }

        // The trailing timestamp is present only when this flag is true. The flag must therefore
        // be read before deciding whether to pop the uint.
        bool istotal = msg.ReadBool();
        if (istotal)
        {
            GameGlobal.g_userData.SetTiliLastTime((uint)msg.Pop('I')); 
        }
        // The flag is stored in both cases. When it is false, the last recorded time is left
        // unchanged.
        GameGlobal.g_userData.SetTiliTotalTime(istotal);       
    }

    // 用户武器数据
    void  UserWeaponData(MsgPacket msg )
    {
        // Each packet describes one weapon, which is built fresh and then added to CUserItemData.
        CWeapon weapon = new CWeapon();

        weapon.SetItemType((int)msg.Pop('i'));
        weapon.SetShapeId((int)msg.Pop('i'));

        weapon.m_HLevel = (UInt16)msg.Pop('H');

        weapon.m_sName = (string)msg.Pop('s');
        // An empty name from the server is replaced by the localized name of the weapon type.
        if (weapon.m_sName == string.Empty)
        {
            weapon.m_sName = ChineseCharacter.GetWeaponTypeName(weapon.GetItemType(), true);
        }
        weapon.m_IWeaponPoint =(uint)msg.Pop('I');      //神力？
        weapon.m_iWeaponPhase =(int)msg.Pop('i');        //进阶次数
        weapon.m_iAttackType = (int)msg.Pop('i');
        weapon.m_icurExp = (int)msg.Pop('i');
        // Three lists follow, each preceded by an unsigned 16-bit count of ints: skills, shapes
        // and studied skills. Two byte-counted lists of int pairs come after them.
        UInt16 hasSkillCount =(UInt16)msg.Pop('H');
        
        for (int i = 0; i < hasSkillCount; ++i)
        {
            weapon.AddSkill((int)msg.Pop('i'));
        }

        UInt16 hasShapeCount =(UInt16) msg.Pop('H');

        for (int i = 0; i < hasShapeCount; ++i)
        {
            weapon.AddShape((int)msg.Pop('i'));
        }

        UInt16 hasSkillStudyCount = (UInt16)msg.Pop('H');

        for (int i = 0; i < hasSkillStudyCount; ++i)
        {
            weapon.SetWeaponSkillStudy((int)msg.Pop('i'));
        }

        Byte attrNum = (Byte)msg.Pop('B');
        for (int i = 0; i < attrNum; ++i)
        {
            int attr = (int)msg.Pop('i');
            int num = (int)msg.Pop('i');
            weapon.AddWeaponReviseAttribute(attr, num);
        }

        Byte infoNum = (Byte)msg.Pop('B');
        for (int i = 0; i < infoNum; ++i)
        {
            int temid = (int)msg.Pop('i');
            int num = (int)msg.Pop('i');
            weapon.AddUpgradeData(temid, num);
        }


        // Attributes are calculated only after the revise attributes and upgrade data have been
        // added. The skill-study check and the add to inventory come after that, so both see the
        // finished weapon.
        weapon.CalculateAttribute();
        weapon.WeaponSkillStudyCheak();
        CUserItemData.Inst().AddWeapon(weapon);

        Debug.Log("武器数据:" + weapon.GetItemType() + "," + weapon.GetModeID() + "," + weapon.m_sName+","+weapon.m_iWeaponPhase);
    }

    // 用户服装数据
    void UserClothesData(MsgPacket msg)
    {
        // The count is an unsigned 32-bit value, and each entry is a single clothes pattern ID.
        uint count = (uint)msg.Pop('I');
        for (int i = 0; i < count; ++i)
        {
            int clothesPatternID = (int)msg.Pop('i');
            CUserItemData.Inst().AddClothes(clothesPatternID);
            Debug.Log("服装数据:" + clothesPatternID);
        }
    }

    // 物品数据
    void  ItemData( MsgPacket msg )
    {

        // The growth flag comes first, but it is only acted on after every ware in the batch has
        // been added.
        bool is_fp_grow = (sbyte)msg.Pop('b') > 0 ? true : false;
        UInt16 count = (UInt16)msg.Pop('H');
        for (int i = 0; i < count; ++i)
        {
            CWare ware =new CWare();
            ware.m_iInstID =(int)msg.Pop('i');
            ware.m_iItemID =(int)msg.Pop('i');
            ware.m_iNum = (int)msg.Pop('i');
            // The template is resolved as soon as the item ID and level are known, before the
            // forged attributes are attached.
            ware.m_iNowLevel =(UInt16)msg.Pop('H');
            ware.UpdateTemplate();
            byte attrCount = (byte)msg.Pop('B');
            for (int j = 0; j < attrCount; ++j)
            {
                int attUID = (int)msg.Pop('i');
                int attr = (int)msg.Pop('i');
                // Writing through the indexer means that if a UID appears twice, its later value
                // replaces the earlier one.
                ware.m_forgingAttr[attUID] = attr;
            }
            attrCount = (byte)msg.Pop('B');
            for (int j = 0; j < attrCount; ++j)
            {
                int attUID = (int)msg.Pop('i');
                int attr = (int)msg.Pop('i');
                ware.m_forgingAttrprecent[attUID] = attr;
            }
            ware.m_iSkillID = (int)msg.Pop('i');
            int CurRecastSum =(int)msg.Pop('i');
            // The recast count is sent as a single byte.
            int CountRecast = (byte)msg.Pop('B');
            // A new dictionary is built for each ware and replaces m_recastData as a whole, so no
            // recast entries carry over between wares.
            Dictionary<int, int> recastData = new Dictionary<int, int>();
            for (int j = 0; j < CountRecast; ++j)
            {
                int attUID = (int)msg.Pop('i');
                int attr = (int)msg.Pop('i');
                recastData[attUID]= attr;
            }
            ware.m_iRecastSum = CurRecastSum;
            ware.m_recastData = recastData;
            // UpdateAttr runs only once the forging, percentage and recast data are all in place.
            ware.UpdateAttr();
            CUserItemData.Inst().AddWare(ware);

        }

        // The growth attributes are recalculated once for the whole batch, and only when the
        // server asked for it.
        if (is_fp_grow)
        {
            GameGlobal.g_userData.UpdateAttributeGrowCWare();
        }
    }

    // 玩家数据OK
    void  UserDataOk( MsgPacket msg )
    {
        
        // Gear is equipped only here, after the weapon, clothes and item packets have filled the
        // inventory that these calls look up.
        CUserItemData.Inst().OnMasterChangeWeapon((int)msg.Pop('i'));
        CUserItemData.Inst().OnMasterChangeClothes((int)msg.Pop('i'));
        CUserItemData.Inst().SetFightPowerGrowItemWear();

        //战斗力装备开启价格
        CFightEquipment.Inst().BuyToggleCostMoney[1] = (uint)msg.Pop('I');
        CFightEquipment.Inst().BuyToggleCostMoney[2] = (uint)msg.Pop('I');
        CFightEquipment.Inst().BuyToggleCostMoney[3] = (uint)msg.Pop('I');
        CFightEquipment.Inst().BuyToggleCostMoney[4] = (uint)msg.Pop('I');
        CFightEquipment.Inst().BuyToggleCostMoney[5] = (uint)msg.Pop('I');

        //游戏币兑换元宝价格
        GameGlobal.g_userData.GameMoneyToGold = (uint)msg.Pop('I');  

        //免费时间
        GameGlobal.g_userData.SetGamemoneyFreeTotleTime((uint)msg.Pop('I'));
        GameGlobal.g_userData.SetRMBFreeTotleTime((uint)msg.Pop('I'));
        GameGlobal.g_userData.SetGameMoneyChestsPrice((uint)msg.Pop('I'));
        GameGlobal.g_userData.SetRMBChestsPrice((uint)msg.Pop('I'));
        GameGlobal.g_userData.SetBiZhong((uint)msg.Pop('I'));
        GameGlobal.g_userData.SetGameMoneyBiZhong((uint)msg.Pop('I'));
        GameGlobal.g_userData.SetTotalLoginTimeToday((uint)msg.Pop('I'));

        // The login-time snapshot is taken from the current server time at the moment all data has
        // arrived.
        GameGlobal.g_main.SetLoginServerUTCTime(GameGlobal.g_main.GetServerUTCTime());

        // 发送确认消息
        MsgPacket msgSend = new MsgPacket();
        // The ready confirmation carries the player's ID. It is sent before the teammate data is
        // requested.
        msgSend.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_WORLD_USER_READY_OK);
        msgSend.Push('I', GameGlobal.g_userData._userID);
        GameGlobal.SendMsg(msgSend);

        Debug.Log("玩家所有数据OK");


        CTeam.Inst().RequestTeamateDatas();


        // Attributes are recounted after equipment and growth data are final.
        GameGlobal.g_userData.attribute.Count();

        //请求vip数据
        GameApi.GetVipData();

        //所有数据OK，做成就检测
        UserAchievement.Inst().Achievement6();

        UserTask.Inst().CheakTask();

        CUserItemData.Inst().SortWareKey();

        // From this point on, UserTiliData shows stamina gains as popups.
        m_bIsAllDataFinish = true;

        //请求充值信息
        GameApi.RequestRechargeData();
    }

    // 新增物品
    void  AddItem( MsgPacket msg )
    {
        // Only the instance ID, item ID, amount and show flag are sent. The level and forged
        // attributes that ItemData reads are not part of this packet.
        CWare ware =new CWare();
        ware.m_iInstID =(int)msg.Pop('i');
        ware.m_iItemID =(int)msg.Pop('i');
        ware.m_iNum = (int)msg.Pop('i');
        bool isShow = msg.ReadBool();

        // The ware is flagged as new, and the bag tip is raised before the ware joins the
        // inventory.
        ware.m_bIsNew = true;

        CUserButton.Inst().SetBeibaoTips();

        ware.UpdateTemplate();
        CUserItemData.Inst().AddWare(ware);
        //更新背包
        CBag.Inst().UpDateBag();
        // The bag, processing machine and tower upgrade views are refreshed right after the add,
        // so they list the new ware.
        CProcessingMachine.Inst().UpdateDate();
        CTowerUpgrade.Inst().UpdateData();

        // The gain popup needs both the server's show flag and a resolved template, because it
        // reads the template's name, quality and icon.
        if (isShow && ware.template != null)
        {
            CGainItemManager.Inst().Add(DataManager.Inst().GetSystemTextByKey(1026) +": "+ware.template.m_sName,ware.m_iNum,false,ware.template.m_iQuality,ware.icoTexture);
        }

        // Unlike ItemData, this recalculates the growth attributes on every added item, with no
        // flag to gate it.
        GameGlobal.g_userData.UpdateAttributeGrowCWare();

        // 通知新装备框
        if (ware.IsFightPowerGrow())
        {
            // The new-equipment box is only offered for fight-power-grow chest pieces, and only
            // when the equipment comparison setting is on.
            if (ware.fpgTmp != null)
            {
                if (ware.fpgTmp.type == (int)PUBLIC_CONST.FIGHTPOWERGROW_PART_TYPE.FIGHTPOWERGROW_PART_TYPE_CHEST)
                {
                    // 及时位置
                    if (GameGlobal.config.GetEquipmentContrast() == true)
                    {
                        NewEquipBox.Inst().AddNewWare(ware.m_iInstID);
                    }
                }
            }
        }


        if (ware.template!=null)
        {
            // The guide tip is chosen by ware type. Blueprint and tower-data items only trigger
            // the guide check while the UI is in its normal state.
            if (ware.template.m_iType==(Int32)PUBLIC_CONST.WARE_TYPE.WARE_TYPE_CLOSING_CHEST)
            {
                CNewFunctionTips.Inst().AddFunctionInfo(CNewFunctionTips.EJACKAROO_GUIDE_TYPE.BAG_PACKAGE);
            }
            else if (ware.template.m_iType == (int)PUBLIC_CONST.WARE_TYPE.WARE_TYPE_TOWER_NADA)
            {
                CNewFunctionTips.Inst().AddFunctionInfo(CNewFunctionTips.EJACKAROO_GUIDE_TYPE.ShiJi);
            }
            else if (ware.template.m_iType == (int)PUBLIC_CONST.WARE_TYPE.WARE_TYPE_BLUEPRINTS
                || ware.template.m_iType == (int)PUBLIC_CONST.WARE_TYPE.WARE_TYPE_TOWERDATA_ITEM)
            {
                if (CUIManager.Inst().IsNormalUIState())
                {
                    GameApi.CheckNewGuide();
                }
            }
        }

        
        Debug.Log("添加物品:" + ware.m_iItemID);
    }

    // 删除物品
    void  DelItem( MsgPacket msg )
    {
        int InstId =(int)msg.Pop('i');
        // The ware is removed from user data before the bag, machine and tower views refresh. It
        // is then also dropped from CommonBag.
        CUserItemData.Inst().DeleWare(InstId);
        //更新背包
        CBag.Inst().UpDateBag();
        CProcessingMachine.Inst().UpdateDate();
        CTowerUpgrade.Inst().UpdateData();
        CommonBag.Inst().DeleItem(InstId);

        // The growth recalculation is skipped if no user data exists.
        if (GameGlobal.g_userData != null)
        {
            GameGlobal.g_userData.UpdateAttributeGrowCWare();
        }
    }

    //队伍，收到组队邀请
    void OnRecieveTeamInvitation(MsgPacket msg)
    {
        uint inviterId = (uint)msg.Pop('I');
        String inviterName = (String)msg.Pop('s');

        // The inviter's ID and name are handed straight to the invitation dialog.
        CTeamInvitation.Inst().ShowInvitationBox(inviterId, inviterName);
    }

    //队伍，邀请失败
    void OnInvitationFail(MsgPacket msg)
    {
        int errorCode = (int)msg.Pop('i');
        String errorString = String.Empty;

        // Codes 0 to 5 each pick a system text that is shown as a prompt after the switch. Code 6
        // and unknown codes return early, so no prompt is shown for them.
        switch (errorCode)
        {
            //目标已经在队伍中
            case 0:
                errorString = DataManager.Inst().GetSystemTextByKey(179);
                break;
            //目标正在组队邀请中
            case 1:
                errorString = DataManager.Inst().GetSystemTextByKey(1340);
                break;
            //目标队伍人数已满
            case 2:
                errorString = DataManager.Inst().GetSystemTextByKey(104);
                break;
            //目标类型错误
            case 3:
                errorString = DataManager.Inst().GetSystemTextByKey(1341);
                break;
            //目标不在线
            case 4:
                errorString = DataManager.Inst().GetSystemTextByKey(1342);
                break;
            //邀请的玩家不存在
            case 5:
                errorString = DataManager.Inst().GetSystemTextByKey(1343);
                break;
            //等级差距大，无法组队
            case 6:
                // Only code 6 carries two extra level fields, so they are popped inside this case.
                // If both are 0, the second branch runs, because the invitee level is checked
                // first.
                int inviteeLevel = (int)msg.Pop('i');
                int inviterLevel = (int)msg.Pop('i');
                if (inviteeLevel != 0 && inviterLevel != 0)
                {
                    MsgBox.Inst().ShowMsgBox(DataManager.Inst().GetSystemTextByKey(1330) + "，" + DataManager.Inst().GetSystemTextByKey(1332), MsgBox._Mark._OK);
                }
                else if(inviteeLevel == 0)
                {
                    MsgBox.Inst().ShowMsgBox(DataManager.Inst().GetSystemTextByKey(1330) + "，" + DataManager.Inst().GetSystemTextByKey(1331), MsgBox._Mark._OK);
                }
                else if (inviterLevel == 0)
                {
                    MsgBox.Inst().ShowMsgBox(DataManager.Inst().GetSystemTextByKey(1330) + "，" + DataManager.Inst().GetSystemTextByKey(1333), MsgBox._Mark._OK);
                }
                
                return;

            default:
                Debug.Log("服务器下发组队失败枚举错误！");
                return;
        }

        CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, errorString, new UnityEngine.Color());
    }

    //队伍，收到队伍成员信息
    void RecieveTeammates(MsgPacket msg)
    {

        // The count is a byte, and each record holds six fields. Records are appended with
        // AddTeammate, and this handler does not clear any existing entries.
        byte teammateNum = (byte)msg.Pop('B');
        for (byte i = 0; i < teammateNum; ++i)
        {
            CTeammatePlayer teammate = new CTeammatePlayer();

            teammate.m_uUserID = (uint)msg.Pop('I');
            bool isCaptain = (sbyte)msg.Pop('b') > 0 ? true : false;
            String name = (String)msg.Pop('s');
            ushort level = (ushort)msg.Pop('H');
            int mapID = (int)msg.Pop('i');
            bool isOnline = (sbyte)msg.Pop('b') > 0 ? true : false;

            teammate.SetIsCaptain(isCaptain);
            teammate.SetName(name);
            teammate.SetCurLevel(level);
            teammate.m_iMapID = mapID;
            // The packet carries an online flag, while the teammate stores the inverse as an
            // offline flag.
            teammate.SetIsOffline(!isOnline);

            Debug.Log("teammate:" + name);

            CTeam.Inst().AddTeammate(teammate);
        }
    }

    //队伍，收到队伍中队员升级信息
    void OnTeammatesLevelChange(MsgPacket msg)
    {
        uint userID = (uint)msg.Pop('I');
        ushort curLevel = (ushort)msg.Pop('H');

        // When the team panel is hidden, the level change is dropped: the fields are already
        // popped but nothing is stored.
        if (CTeam.Inst().IsVisible())
        {
            CSystemPrompt.Inst().TeammateTips(CSystemPrompt.ETEAM_PROMPT_TYPE.PLAYER_LEVEL_UP, (int)userID, curLevel);

            CTeammatePlayer teammate = CTeam.Inst().GetTeammate(userID);
            if (teammate != null)
            {
                teammate.SetCurLevel(curLevel);

                CTeam.Inst().TeammateChange(teammate);

                CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, string.Format(PingyingToChinese.GetTipsStr("duiyoushengji"), teammate.GetName(), curLevel));
            }
            else
            {
                Debug.Log("服务器发送升级的队友ID错误！");
            }
        }
    }

    //队伍，收到队伍邀请
    void OnInvitationOK(MsgPacket msg)
    {
        // The first field is the player's own captain flag, applied the same way as in
        // UserBaseData. The new member's record follows, in the same layout as RecieveTeammates.
        GameGlobal.g_userData.m_bIsCaptain = (sbyte)msg.Pop('b') > 0 ? true : false;
        if (GameGlobal.g_userData.m_bIsCaptain)
        {
            CTeam.Inst().UCaptainID = GameGlobal.g_userData._userID;
        }
        CHead.Inst().SetHeadCaptain(GameGlobal.g_userData.m_bIsCaptain);
        if (CUnitManager.Inst()._MyPlayer != null)
        {
            CUnitManager.Inst()._MyPlayer.SetIsCaptain(GameGlobal.g_userData.m_bIsCaptain);
        }
        uint userID = (uint)msg.Pop('I');
        bool isCaptain = (sbyte)msg.Pop('b') > 0 ? true : false;
        String name = (String)msg.Pop('s');
        ushort level = (ushort)msg.Pop('H');
        int mapID = (int)msg.Pop('i');
        bool isOnline = (sbyte)msg.Pop('b') > 0 ? true : false;

        CTeammatePlayer newTeammate = new CTeammatePlayer();

        newTeammate.m_uUserID = userID;
        newTeammate.SetIsCaptain(isCaptain);
        newTeammate.SetName(name);
        newTeammate.SetCurLevel(level);
        newTeammate.m_iMapID = mapID;
        newTeammate.SetIsOffline(!isOnline);

        CTeam.Inst().AddTeammate(newTeammate);

        CTeam.Inst().Show();

        // The head panel is destroyed and shown again so that it is rebuilt with the changed team.
        CHead.Inst().Destroy();
        CHead.Inst().Show();

        CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, name + " " + PingyingToChinese.GetTipsStr("jinruduiwu"));

        // The world unit is updated only if the new member is currently spawned nearby.
        CUnit unit = CUnitManager.Inst().GetUnitByUserID(userID);
        if (unit != null)
        {
            unit.SetIsCaptain(isCaptain);
        }

        Debug.Log("添加新队友成功！userID:" + userID + "level:" + level);
    }

    //队伍，队伍成员离开队伍
    void OnPlayerLeaveTeam(MsgPacket msg)
    {
        // This applies the player's own captain flag first, then reads the ID of the leaving
        // member.
        GameGlobal.g_userData.m_bIsCaptain = (sbyte)msg.Pop('b') > 0 ? true : false;
        if (GameGlobal.g_userData.m_bIsCaptain)
        {
            CTeam.Inst().UCaptainID = GameGlobal.g_userData._userID;
        }
        CHead.Inst().SetHeadCaptain(GameGlobal.g_userData.m_bIsCaptain);
        if (CUnitManager.Inst()._MyPlayer != null)
        {
            CUnitManager.Inst()._MyPlayer.SetIsCaptain(GameGlobal.g_userData.m_bIsCaptain);
        }
        uint userID = (uint)msg.Pop('I');

        // The name is looked up before DeleteTeammate runs, because after deletion the lookup
        // would find nothing and the prompt would have no name.
        CTeammatePlayer teammate = CTeam.Inst().GetTeammate(userID);
        if (teammate != null)
        {
            CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, teammate.GetName() + PingyingToChinese.GetTipsStr("likaiduiwu"));
        }

        CTeam.Inst().DeleteTeammate(userID);

        CUnit unit = CUnitManager.Inst().GetUnitByUserID(userID);
        if (unit != null)
        {
            unit.SetIsCaptain(false);
        }

        Debug.Log("队友离开！userID:" + userID);
    }

    // 队伍，成员退出队伍
    void OnClearTeam(MsgPacket msg)
    {
        // The packet body is not read. UCaptainID is not reset here.
        GameGlobal.g_userData.m_bIsCaptain = false;
        CHead.Inst().SetHeadCaptain(false);
        if (CUnitManager.Inst()._MyPlayer != null)
        {
            CUnitManager.Inst()._MyPlayer.SetIsCaptain(false);
        }
        CTeam.Inst().Clear();

        CTeam.Inst().Close();
        CHead.Inst().Destroy();
        CHead.Inst().Show();

        Debug.Log("清空队友！");
    }

    //队伍，队长切换
    void OnChangeCaptain(MsgPacket msg)
    {
        uint newCaptainID = (uint)msg.Pop('I');

        // The new captain's world unit is marked if present. Nothing is cleared on the previous
        // captain's unit here.
        CUnit newCaptain = CUnitManager.Inst().GetUnitByUserID(newCaptainID);
        if (newCaptain != null)
        {
            newCaptain.SetIsCaptain(true);
        }

        // A player who becomes captain gets one prompt. A player who was captain and is not the
        // new captain gets the hand-over prompt. In every other case the flag is just set to
        // false.
        if (CUnitManager.Inst()._MyPlayer != null && newCaptainID == CUnitManager.Inst()._MyPlayer.m_uUserID)
        {
            GameGlobal.g_userData.m_bIsCaptain = true;
            CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, PingyingToChinese.GetTipsStr("chengweiduizhang"));
        }
        else
        {
            if (GameGlobal.g_userData.m_bIsCaptain)
            {
                CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, PingyingToChinese.GetTipsStr("yijiaoduizhang"));
            }
            GameGlobal.g_userData.m_bIsCaptain = false;
        }
        CHead.Inst().SetHeadCaptain(GameGlobal.g_userData.m_bIsCaptain);

        if (CTeam.Inst().IsVisible())
        {
            uint oldCaptainID = CTeam.Inst().UCaptainID;
            CTeammatePlayer oldCaptain = CTeam.Inst().GetTeammate(oldCaptainID);
            if (oldCaptain != null)
            {
                oldCaptain.SetIsCaptain(false);
                CTeam.Inst().TeammateChange(oldCaptain);
            }

            CTeammatePlayer newCaptainPlayer = CTeam.Inst().GetTeammate(newCaptainID);
            if (newCaptainPlayer != null)
            {
                newCaptainPlayer.SetIsCaptain(true);
                CTeam.Inst().TeammateChange(newCaptainPlayer);
            }

        }
        // UCaptainID is updated whether or not the team panel is visible.
        CTeam.Inst().UCaptainID = newCaptainID;

        Debug.Log("切换队长！" + GameGlobal.g_userData.m_bIsCaptain);
    }

    //队伍，队员上下线状态改变
    void OnTeammateOnline(MsgPacket msg)
    {
        uint userID = (uint)msg.Pop('I');
        bool isOnline = (sbyte)msg.Pop('b') > 0 ? true : false;
        // Status changes for IDs not in the team list are ignored.
        CTeammatePlayer teammate = CTeam.Inst().GetTeammate(userID);
        if (teammate != null)
        {
            teammate.SetIsOffline(!isOnline);
            CTeam.Inst().TeammateChange(teammate);
        }
    }

    //队伍，队长踢出队员
    void OnKickedByCaptain(MsgPacket msg)
    {
        CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, PingyingToChinese.GetTipsStr("beitichuduiwu"));
        // The captain ID is reset to 0. The teammate list is not cleared by this handler.
        CTeam.Inst().UCaptainID = 0;
    }

    // 换武器
    void ChangeWeapon(MsgPacket msg)
    {
        int weaponType = (int)msg.Pop('i');

        // After the weapon switch, life attributes are recounted and the role view is refreshed
        // with the new weapon type.
        CUserItemData.Inst().OnMasterChangeWeapon(weaponType);
        GameGlobal.g_userData.attribute.LifeAttrCount();
        CRole.Inst().UpdateWearWeapon(weaponType);
        Debug.Log("武器换:" + weaponType);
    }

    // 换衣服
    void ChangeClothes(MsgPacket msg)
    {
        int clothesInstanceID = (int)msg.Pop('i');
        int equipTpye = (int)msg.Pop('i');

        // The clothes list is only rebuilt while the skin panel is open. The model, head icon and
        // life attributes are refreshed every time.
        CUserItemData.Inst().OnMasterChangeClothes(clothesInstanceID);
        Debug.Log("衣服换:" + clothesInstanceID + "," + equipTpye);
        if (RoleClothesSkin.Inst().IsVisible())
        {
            RoleClothesSkin.Inst().UpdateClothesList();
        }
        CRole.Inst().UpdateModel();
        CHead.Inst().UpdateHeadIcon(); 
        GameGlobal.g_userData.attribute.LifeAttrCount();
    }

    // 添加服装
    void AddClothes(MsgPacket msg)
    {
        int clothesPatternID = (int)msg.Pop('i');
        // AddClothes can return null, so the new flag and the gain popup depend on a non-null
        // result. The guide tip is added in either case.
        CClothes clothes = CUserItemData.Inst().AddClothes(clothesPatternID);
        if (clothes != null)
        {
            clothes.m_bIsNew = true;
        }
        if (RoleClothesSkin.Inst().IsVisible())
        {
            RoleClothesSkin.Inst().UpdateClothesList();
        }
        
       // AddClothes's result is checked for null both where m_bIsNew is set and here.
       if (clothes != null)
       {
            CGainItemManager.Inst().Add(ChineseCharacter.GetClothes()+": " + clothes.clothesTemp.m_sName, 1,false);
       }

       CNewFunctionTips.Inst().AddFunctionInfo(CNewFunctionTips.EJACKAROO_GUIDE_TYPE.CLOTHES_CONTOUR);

        Debug.Log("添加服装:" + clothesPatternID);
    }

    // 删除服装
    void DeleClothes(MsgPacket msg)
    {
        int clothesInstanceID = (int)msg.Pop('i');

        // Only the instance ID is sent, and it is passed on for removal.
        CUserItemData.Inst().DeleClothes(clothesInstanceID);
    }

    // 好友列表更新
    void UpdateFriendList(MsgPacket msg)
    {
        // A fresh list is built on every update and replaces the friend list together with the
        // daily give flag. The count is a byte, so at most 255 friends.
        ArrayList friendsList = new ArrayList();
        bool isCanGiveToday = (sbyte)msg.Pop('b') > 0 ? true : false;

        byte friendCount = (byte)msg.Pop('B');
        for (int i = 0; i < friendCount; ++i)
        {
             CFriendInfo friendInfo = new CFriendInfo();
             friendInfo.m_uUserID = (uint)msg.Pop('I');
             friendInfo.m_sName = (string)msg.Pop('s');
             friendInfo.m_iLevel = (UInt16)msg.Pop('H');
             friendInfo.m_bIsOnline = (sbyte)msg.Pop('b') > 0 ? true : false;
             friendInfo.m_sGuild = (string)msg.Pop('s');
             friendInfo.m_bGive = (sbyte)msg.Pop('b') > 0 ? true : false;
             friendInfo.m_iGet = (int)msg.Pop('i');
             friendInfo.m_iAttributeGrow = (UInt16)msg.Pop('H');
             friendInfo.m_iOfflineTime = (uint)msg.Pop('I');
             friendsList.Add(friendInfo);
        }

        CFriendsList.Inst().UpdateFriendsList(friendsList, isCanGiveToday);
    }

    void FriendBaseData(MsgPacket msg)
    {
        int getTiliNum = (int)msg.Pop('i');
        int maxTiliNum = (int)msg.Pop('i');
        int whilePowerNum = (int)msg.Pop('i');

        // Only the received and maximum stamina counts are passed on to the friends list.
        CFriendsList.Inst().SetTiliGetCount(getTiliNum);
        CFriendsList.Inst().SetTiliMaxGetCount(maxTiliNum);
    }

    // 赠送体力
    void GiveFriendTiliOk(MsgPacket msg)
    {
        // Each entry is a friend ID and that friend's give-today flag. The current page is redrawn
        // once, after all entries have been applied.
        int count = (int)msg.Pop('i');
        for (int i = 0; i < count; ++i)
        {
            uint friendID = (uint)msg.Pop('I');
            bool isGiveToday = (sbyte)msg.Pop('b') > 0 ? true : false;

            CFriendsList.Inst().UpdateFriendGiveTiliInfo(friendID,isGiveToday);
        }

        CFriendsList.Inst().ClickPage(CFriendsList.EPAGE_TYPE.EPAGE_TYPE_NOW);

        //赠送玄晶成功！
        CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, DataManager.Inst().GetSystemTextByKey(1012));

    }
}
