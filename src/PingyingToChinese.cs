/*
 * Static lookup tables that turn a string key, an int attribute code or a property enum into
 * display text in English, Korean or Chinese. The language comes from the global
 * GameDefine.LangueType, which is read on every call. Each switch method tests for ENGLISH, then
 * KOREAN, and runs that language's switch. In every such method but the last, a key the chosen
 * switch does not return falls through to a final Chinese switch, and a key unknown there too
 * comes back as string.Empty. The four unit helpers fetch a word from DataManager and, for English
 * only, pluralise and pad it; nothing is cached, so a changed LangueType affects the next lookup.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// The class declares no fields and every member is static, so nothing has to be constructed or
/// initialised before a lookup. Because a Chinese switch closes most methods, an entry present only
/// there already gives every language some text. An entry added only to the English or Korean
/// switch reaches just that language, and the others get string.Empty for it.
/// </summary>
public class PingyingToChinese
{
    /// <summary>
    /// Returns start-scene and login text for a key such as "StartGame", which yields "Play" in
    /// English. Matching is exact and case-sensitive, as in any C# string switch, so "startgame"
    /// matches nothing and the method returns string.Empty. The same key names appear in all three
    /// switches, so a caller passes one key whatever the language.
    /// </summary>
    public static string GetStartSceneLanguage(string code)
    {
        // Only the exact ENGLISH value enters this branch. Every other value, including any enum
        // member besides ENGLISH and KOREAN, skips to the Korean test and then on to the Chinese
        // switch, which therefore also acts as the default language.
        if (GameDefine.LangueType == GameDefine.ELANGUE_TYPE.ENGLISH)
        {
            // A key not listed here does not produce an empty result yet: control leaves this
            // switch, skips the Korean branch because it is an else-if, and continues to the
            // Chinese switch. A null code matches no case in a C# string switch, so null also
            // falls through instead of throwing.
            switch (code)
            {
                // Every case returns at once, so no case needs a break and none can run into the
                // next. The compiler rejects two identical labels in one switch, which guarantees
                // that a key has at most one text per language.
                case "lianjiezhong":
                    return "Connecting...";
                case "wufalianjiefuwuqi":
                    return "Can't connect to server";
                case "jiancegengxinzhong":
                    return "Checking...";
                case "gengxinyouxizhong":
                    return "Updating...";
                case "qingchongxinxiazaiyouxi":
                    return "Game has been updated, please re-download!";
                case "zhanghao":
                    return "Enter account";
                // The four leading spaces and the single trailing space belong to the value in all
                // three languages, so a caller that measures, trims or centres this text works on
                // the padded string.
                case "zhengzaijiazai":
                    return "    Loading, please wait... ";
                // StartLogin and LoginSDKing both return "Logging in..." in English, but their
                // Korean and Chinese texts differ. Merging the two keys would therefore change
                // what Korean and Chinese players see.
                case "StartLogin":
                    return "Logging in...";
                case "StartGame":
                    return "Play";
                case "Account":
                    return "Account";
                case "jianceyouxiziyuan":
                    return "Checking resources...";
                case "ReLoginSDK":
                    return "Re-login";
                case "LoginSDKing":
                    return "Logging in...";
                case "lianjieyichang":
                    return "Connection error, please re-login";
                case "InitMain_ziyuanjiazaiyichang":
                    return "Loading error, please re-login";
                case "sdkiniterror":
                    return "SDK initiation error, please re-login";
                case "accountcheckerror":
                    return "Account authentication error, please re-login";
                case "accountlogin":
                    return "Account Login";
                case "youkelogin":
                    return "Guest Login";
                case "qiehuanaccount":
                    return "Change Account";
                case "bangdingaccount":
                    return "Bind Account";
                // OnHttpLoginFail and OnHttpLoginError keep the short "g.w" wording in English,
                // while the Korean and Chinese texts give a longer message. The key names are
                // identical in every switch, so only the displayed wording changes with the
                // language.
                case "OnHttpLoginFail":
                    return "Connection g.w fail";
                case "OnHttpLoginError":
                    return "Connection g.w error";
                case "bindAccountOK":
                    return "Successfully connected!";
                case "InitMain_xiazaichaoshi":
                    return "Loading timed out, do you want to re-login?";
                // meiyouWIFI and startmeiyouWIFI differ only by the question appended to the
                // second ("Do you want to continue?"). That makes startmeiyouWIFI the text suited
                // to a yes/no prompt and meiyouWIFI the plain notice; both keys exist in all three
                // switches.
                case "meiyouWIFI":
                    return "You are not using a wifi connection, the game will consume your data.";
                case "startmeiyouWIFI":
                    return "You are not using a wifi connection, the game will consume your data. Do you want to continue?";
                case "FB_ChangeAccountRepeat":
                    return "Please open your Facebook app, switch account, and then re-login to the game.";
                case "toupdateGame":
                    return "Update";
            }
        }
        else if (GameDefine.LangueType == GameDefine.ELANGUE_TYPE.KOREAN)
        {
            // Reached only when LangueType is KOREAN. A key missing from this switch is not an
            // error either: it continues to the Chinese switch, so a Korean player would see the
            // Chinese text for that key rather than an empty string.
            switch (code)
            {
                case "lianjiezhong":
                    return "연결중";
                case "wufalianjiefuwuqi":
                    return "서버 연결 할 수 없다";
                case "jiancegengxinzhong":
                    return "검사 갱신 중...";
                case "gengxinyouxizhong":
                    return "게임 갱신 중...";
                case "qingchongxinxiazaiyouxi":
                    return "게임 갱신 완료, 다시 다운로드하세요!";
                case "zhanghao":
                    return "계정 입력하세요";
                case "zhengzaijiazai":
                    return "    로딩 중 잠시만 기다려 주세요 ";
                case "StartLogin":
                    return "등록 시작";
                case "StartGame":
                    return "게임 시작";
                case "Account":
                    return "계정";
                case "jianceyouxiziyuan":
                    return "게임 리서스 검사 중";
                case "ReLoginSDK":
                    return "다시 등록";
                case "LoginSDKing":
                    return "등록 중";
                case "lianjieyichang":
                    return "연결이 이상을 발생했다, 다시 로그인 하세요";
                case "InitMain_ziyuanjiazaiyichang":
                    return "리서스 로딩 착오, 다시 로그인 하세요";
                case "sdkiniterror":
                    return "S아 초시화 착오, 다시 로그인 하세요";
                case "accountcheckerror":
                    return "계정 검정 실퍠, 다시 로그인 하세요";
                case "accountlogin":
                    return "계정 등록";
                case "youkelogin":
                    return "유객 등록";
                case "qiehuanaccount":
                    return "계정 변환";
                case "bangdingaccount":
                    return "계정 고정";
                case "OnHttpLoginFail":
                    return "서버 주소를 획득할 수 없다";
                case "OnHttpLoginError":
                    return "획득 서버 주소 착오";
                case "bindAccountOK":
                    return "계정 고정 성공";
                case "InitMain_xiazaichaoshi":
                    return "게임 로딩 시간 초과, 다시 로그인 확인??";
                case "meiyouWIFI":
                    return "Wifi 네트워크 아니다，유료 데이터를 소모됩니다。";
                case "startmeiyouWIFI":
                    return "Wifi 네트워크 아니다，유료 데이터 상태로 게임을 진행하시겠습니까?";
                case "FB_ChangeAccountRepeat":
                    return "切换facebook帐号失败，您需要注销您的账户或登录FaceBook app切换帐号。";
                case "toupdateGame":
                    return "Update";
            }
        }
        // Chinese table and shared fallback. It answers when LangueType is neither ENGLISH nor
        // KOREAN, and also for any key the selected language's switch did not return. Here the key
        // set matches the two switches above, so only settings other than ENGLISH and KOREAN reach
        // these entries.
        switch (code)
        {
            case "lianjiezhong":
                return "连接中";
            case "wufalianjiefuwuqi":
                return "无法连接服务器";
            case "jiancegengxinzhong":
                return "检测更新中...";
            case "gengxinyouxizhong":
                return "更新游戏中...";
            case "qingchongxinxiazaiyouxi":
                return "游戏已更新，请重新下载游戏!";
            case "zhanghao":
                return "输入您的帐号";
            case "zhengzaijiazai":
                return "    正在加载,请耐心等待 ";
            case "StartLogin":
                return "开始登录";
            case "StartGame":
                return "开始游戏";
            case "Account":
                // The space between the two Chinese characters is part of the value and will be
                // displayed; it has no counterpart in the English or Korean text.
                return "账 号";
            case "jianceyouxiziyuan":
                return "检测游戏资源中";
            case "ReLoginSDK":
                return "重新登录";
            case "LoginSDKing":
                return "登录中";
            case "lianjieyichang":
                return "连接出现异常，请重新登录游戏";
            case "InitMain_ziyuanjiazaiyichang":
                return "资源加载出现错误，请重新登录游戏";
            case "sdkiniterror":
                return "SDK初始化错误，请重新登录游戏";
            case "accountcheckerror":
                return "帐号验证错误，请重新登录游戏";
            case "accountlogin":
                return "帐号登录";
            case "youkelogin":
                return "游客登录";
            case "qiehuanaccount":
                return "切换帐号";
            case "bangdingaccount":
                return "绑定帐号";
            case "OnHttpLoginFail":
                return "无法获取网关服务器地址";
            case "OnHttpLoginError":
                return "获取网关服务器地址错误";
            case "bindAccountOK":
                return "帐号绑定成功";
            case "InitMain_xiazaichaoshi":
                return "游戏加载超时，是否重新登录?";
            case "meiyouWIFI":
                return "您当前未处于Wifi网络下，游戏过程中会消耗流量。";
            case "startmeiyouWIFI":
                return "您当前未处于Wifi网络下，游戏过程中会消耗流量。是否继续游戏？";
            case "FB_ChangeAccountRepeat":
                return "切换facebook帐号失败，您需要注销您的账户或登录FaceBook app切换帐号。";
            case "toupdateGame":
                return "更新游戏";
        }
        // Reached only when no switch returned, meaning the key is unknown in the Chinese table as
        // well, or code is null. Returning string.Empty rather than null lets callers concatenate
        // or measure the result without a null check. The cost is that a mistyped key shows up
        // only as a blank label.
        return string.Empty;
    }

    /// <summary>
    /// Returns in-battle and rescue messages. Its key set is separate from the other methods, so a
    /// start-scene key such as "StartGame" passed here matches nothing and returns string.Empty.
    /// None of these texts contain {n} slots, so the result can be shown as it is, without
    /// formatting.
    /// </summary>
    public static string GetGameLanguage(string code)
    {
        if (GameDefine.LangueType == GameDefine.ELANGUE_TYPE.ENGLISH)
        {
            switch (code)
            {
                // pvpstart and bojistart both announce that a fight has begun. The pvpstart text
                // adds that players trigger their own skills, so the two keys are not
                // interchangeable.
                case "pvpstart":
                    return "Battle started! You control your own skills!";
                case "bojistart":
                    return "Battle started! Fight!";
                case "helpme":
                    return "Help!";
                // szTargetFarAway and treatTooFay both read "Target too far" in English, yet their
                // Korean and Chinese texts differ. Folding one key into the other would change
                // what non-English players see.
                case "szTargetFarAway":
                    return "Target too far";
                // homeFightStart1 and homeFightStart2 form a two-part warning in every language:
                // an alert first, then a call to prepare defences. Each half is fetched
                // separately, so the caller decides when and in what order they appear.
                case "homeFightStart1":
                    return "Alert: a wave of mutants is about to invade your Homestead!";
                case "homeFightStart2":
                    return "Ready your defenses!";
                case "treatTooFay":
                    return "Target too far";
                // The 10-second revival time is literal text in all three languages (10 seconds,
                // 10초, 10秒), not a {0} slot. Changing the revival duration therefore means editing
                // this string in each switch by hand.
                case "beginTreat":
                    return "Revival started, will complete in 10 seconds";
                case "treatStop":
                    return "Revival interrupted";
            }
        }
        else if (GameDefine.LangueType == GameDefine.ELANGUE_TYPE.KOREAN)
        {
            // Several Korean battle texts use full-width punctuation such as ！ and ， from the same
            // character set as the Chinese texts. These are ordinary characters in a C# string
            // literal and need no escaping.
            switch (code)
            {
                case "pvpstart":
                    return "PVP 전투 시작, 자기가 기능을 클릭해야 한다~";
                case "bojistart":
                    return "결투가 시작한다！전투를 시작한다!";
                case "helpme":
                    return "구해줘!";
                case "szTargetFarAway":
                    return "목표 거리가 멀다";
                case "homeFightStart1":
                    return "주의:괴물 군단이 홈스테드를 침입한다。";
                case "homeFightStart2":
                    return "방어 준비하세요！";
                case "treatTooFay":
                    return "구조한 목표 거리가 멀다";
                case "beginTreat":
                    return "구조하기 시작，10초 후레 구조하기 성공";
                case "treatStop":
                    return "구조 하기 중단";
            }
        }
        // Every known battle key maps to non-empty text in all three switches. A caller can
        // therefore compare the result with string.Empty to learn whether a key exists, whatever
        // the current language.
        switch (code)
        {
            case "pvpstart":
                return "PVP 战斗开始！要自己点技能哦~";
            case "bojistart":
                return "搏击已开始！开始战斗吧!";
            case "helpme":
                return "救我!";
            case "szTargetFarAway":
                return "目标距离过远";
            case "homeFightStart1":
                return "请注意: 你的家园即将遭到怪物军团入侵。";
            case "homeFightStart2":
                return "请立即做好防御准备！";
            case "treatTooFay":
                return "施救目标距离太远";
            case "beginTreat":
                return "开始施救，10秒后施救成功";
            case "treatStop":
                return "施救中断";
        }
        return string.Empty;
    }

    /// <summary>
    /// Returns tutorial step text. Keys combine a feature name with a step suffix, for example
    /// "WeaponGrow_3", and the suffix is part of the string, never parsed. Steps without an entry,
    /// such as "Baozang_7" or "Friends_3", return string.Empty even though neighbouring steps
    /// exist.
    /// </summary>
    public static string GetNewGuideText(string code)
    {
        if (GameDefine.LangueType == GameDefine.ELANGUE_TYPE.ENGLISH)
        {
            switch (code)
            {
                // Capitalisation differs between key families: EquipMentGrow_3_1 sits beside
                // EquipmentGrow_Dianchi_2, and EquipMentReset_2_1 beside EquipmentReset_Dianchi_2.
                // Matching is case-sensitive, so a caller must spell each key exactly as its case
                // label does, or the lookup returns string.Empty.
                case "Attribute_2":
                    return "Congrats! You've earned new attribute points. Tap + and - to allocate.";
                // AttributePoint_2 and WeaponGrow_5 carry the same instruction (allocate points
                // automatically), and their Korean and Chinese texts are identical word for word.
                // Keeping two keys means one guide step can be reworded without touching the
                // other.
                case "AttributePoint_2":
                    return "Tap 'Auto' to allocate all points automatically.";
                // Clothes_3 and WearClothes_7 return the same Chinese sentence, as do
                // WeaponShape_3 and WearWeaponShader_7, but their English texts differ. An edit
                // made to one member of a pair does not carry over to the other.
                case "Clothes_3":
                    return "Choose your character's Outfit";
                case "WeaponShape_3":
                    return "Choose your character's weapon";
                case "WeaponGrow_3":
                    return "Tapping 'Upgrade' will use upgrade materials to level your weapon up.";
                case "WeaponGrow_4":
                    return "Allocating weapon points bolsters your weapon attributes for tougher battles.";
                case "WeaponGrow_5":
                    return "Tap 'Auto' to automatically allocate all points.";
                // EquipMentGrow_3_1 and EquipMentReset_2_1 return the same sentence about the
                // inventory and worn-equipment list in all three languages, one under the upgrade
                // keys and one under the recast keys. Each must be edited on its own if the
                // wording changes.
                case "EquipMentGrow_3_1":
                    return "Your inventory items and worn equipment can all be viewed here.";
                case "EquipMentGrow_3_2":
                    return "Tap on a piece of equipment to access the upgrade area.";
                case "EquipMentGrow_4":
                    return "Here is your equipment info.";
                case "EquipMentGrow_5":
                    return "And its new attributes after being upgraded.";
                case "EquipMentGrow_6":
                    return "Here are the materials needed to complete the upgrade.";
                case "EquipMentGrow_7":
                    return "Once you have the required materials, tap 'Upgrade' to proceed.";
                // The Dianchi variants repeat several non-Dianchi texts. In English
                // EquipmentGrow_Dianchi_2 equals EquipMentGrow_3_2 and EquipmentGrow_Dianchi_3_1
                // equals EquipMentGrow_4. They remain separate keys, so each flow's guide can
                // change independently.
                case "EquipmentGrow_Dianchi_2":
                    return "Tap on a piece of equipment to access the upgrade area.";
                case "EquipmentGrow_Dianchi_3_1":
                    return "Here is your equipment info.";
                // EquipmentGrow_Dianchi_3_2 and EquipmentReset_Dianchi_3_2 state that no eligible
                // equipment is worn, while the matching _3_1 keys describe the selected item. Each
                // pair covers the with-item and without-item cases of one step.
                case "EquipmentGrow_Dianchi_3_2":
                    return "You are not wearing any upgradeable equipment at the moment.";
                // EquipmentBreak_Dianchi_2 and _3 are the only splitting keys in this table; no
                // EquipmentBreak key without Dianchi exists, so such a key returns string.Empty in
                // every language.
                case "EquipmentBreak_Dianchi_2":
                    return "Tap the equipment you want to split and it will appear in the splitting area.";
                case "EquipmentBreak_Dianchi_3":
                    return "Here you can see the materials you will receive for splitting.";
                case "EquipMentReset_2_1":
                    return "Your inventory items and worn equipment can all be viewed here.";
                case "EquipMentReset_2_2":
                    return "Tap the equipment you want to recast and it will appear in the recasting area.";
                case "EquipMentReset_3":
                    return "Here is the info of the equipment you want to recast.";
                case "EquipMentReset_4":
                    return "Select the attribute to be changed.";
                case "EquipMentReset_5":
                    return "These are the materials you need to complete the recasting.";
                case "EquipMentReset_6":
                    return "Once you have the required materials, tap 'Recast' to proceed.";
                case "EquipmentReset_Dianchi_2":
                    return "Tap the equipment you want to recast and it will appear in the recasting area.";
                case "EquipmentReset_Dianchi_3_1":
                    return "Here is the info of the equipment you want to recast.";
                case "EquipmentReset_Dianchi_3_2":
                    return "You are not wearing any recastable equipment at the moment.";
                case "EquipmentReset_Dianchi_4":
                    return "Select the attribute to be changed.";
                case "EquipmentReset_Dianchi_5":
                    return "These are the materials you need to complete the recasting.";
                case "EquipmentReset_Dianchi_6":
                    return "Once you have the required materials, tap 'Recast' to proceed.";
                // The count of 3 offered attributes is literal in each language (3, 3개, 三个), not a
                // placeholder. A change in how many attributes a recast offers therefore needs
                // this entry edited in all three switches.
                case "EquipmentReset_Dianchi_7":
                    return "After recasting, you will be presented with 3 attributes from which to choose a replacement. If you don't like any of them you can just keep the original attribute.";
                case "EquipmentReset_Dianchi_8":
                    return "When you have decided which attribute to keep, just tap 'Confirm'.";
                // "TT Beans" is a fixed term reused in Machine_2, HomeShangdian_3 and GetUiText's
                // vipTTdoufanhuan, written TT콩 and TT豆 in the other languages. Renaming it means
                // finding each of these strings by hand, since no shared constant supplies it.
                case "Machine_2":
                    return "The higher the level of your Workbench, the higher its Split Rate. Split Rate affects the amount of TT Beans you get from splitting equipment.";
                case "Machine_3":
                    return "Here you can see the new Fusion Formulas available at the next level. Scroll up and down to see them all.";
                case "Machine_4":
                    return "Tap 'Upgrade' to level up the Workbench.";
                case "FubenPass_1":
                    return "Tap the skull to claim your mission reward.";
                // The four skills and the ordinary attack are literal in each language (four, 4
                // 종류, 四种), like the other counts in these guide texts. Nothing is formatted into
                // the sentence.
                case "NewFubenOperate_2":
                    return "When in battle you can choose from four skills and an ordinary attack. Select targets by tapping on the bottom right button, or on the enemy itself.";
                case "NewFubenOperate_3":
                    return "This is the 'Auto-Battle' button. Tap it to automatically engage the enemy, and once again to turn it off.";
                case "NewFubenOperate_4":
                    return "Tap the video camera to change your camera angle.";
                // NewFubenOperate_5_1 and _5_2 return the same English sentence but different
                // Korean and Chinese ones. The two keys cannot be merged without changing those
                // languages.
                case "NewFubenOperate_5_1":
                    return "It's time to start your resistance!";
                case "NewFubenOperate_5_2":
                    return "It's time to start your resistance!";
                case "FangshouXunlian_4":
                    return "You can build defensive Turrets in your Homestead to protect against mutant attack. Let's have a practice!";
                case "Baozang_2":
                    return "This is the Cash Lockbox. You can sometimes open it for free, so pay attention to the timer!";
                case "Baozang_3":
                    return "You can open it for free now. Have a look at what's inside!";
                case "Baozang_4":
                    return "Wow, nice! You got a pretty good weapon upgrade material, you can use it to level up your weapon!";
                case "Baozang_5":
                    return "Let's look at the bigger Lockbox.";
                case "Baozang_6":
                    return "This is the Gold Lockbox, which has even better things inside. You can open it for free once a day, have a try now!";
                case "Baozang_8":
                    return "Lucky you, that's some high-quality equipment!";
                // The +1 max Stamina per level is literal in every language here. GetUiText's
                // tiantitishi expresses the same gain through a {0} slot, so only that template
                // follows a changed value without a text edit.
                case "HomeFangshouNo1_3":
                    return "Permanently add 1 point to max. Stamina for each Homestead Defense level you complete.";
                case "HomeFangshouNo1_4":
                    return "This is the highest level that you can challenge right now. The higher the level, the greater the rewards, and also the greater the Stamina cost.";
                case "HomeShangdian_3":
                    return "Buying items at the Homestead Store costs TT Beans, which can be obtained through Home Defense, making purchases in the main Store, and as rewards.";
                case "Tansuo_2":
                    return "There are Resource Levels you can complete each day. Taking on the Money Level can get you lots of Gold and Cash.";
                case "Tansuo_3":
                    return "Completing the Material Level and Equipment Level every day is a good way to get stronger quicker.";
                case "Tansuo_4":
                    return "You can challenge other players and mutants, win Honor, and spend it on rare items in the Honor Store.";
                case "Tansuo_5":
                    return "When exploring you may find fragments of journals, which you can read here. Piece the fragments together for an unexpected reward.";
                case "Tansuo_6":
                    return "If you want to see your current rankings and achievements they can both be found here. Your hard work is all recorded!";
                case "Tansuo_7":
                    return "Let's challenge the Money Level first. See how much we can earn!";
                case "WearClothes_7":
                    return "Here you can choose the Outfit you want to wear.";
                case "WearClothes_8":
                    return "Select the new Outfit you just obtained, let's see if it suits you.";
                case "WearWeaponShader_7":
                    return "Here you customize the appearance of your weapon.";
                case "WearWeaponShader_8":
                    return "Choose the Weapon Skin you just obtained, maybe it can make your weapon look a bit more menacing.";
                case "NewEquipment_1":
                    return "Tap 'Equip All' to equip all equipment that is better than what you currently have.";
                case "Friends_1":
                    return "If you want to add me as a friend, just tap on me.";
                case "Friends_2":
                    return "Choose 'Add Friend' from the pop-up menu and wait for confirmation.";
                case "Friends_4":
                    return "Tapping on your friend will bring up another menu, giving you the options to chat, invite to Squad, invite to Guild, and more.";
                case "Friends_5":
                    return "You can send your friends some extra Stamina every day, just tap the 'Gift' button.";
                case "Friends_6":
                    return "When your friends return the favor, tap 'Claim' to get extra Stamina of your own.";
                // The TansuoPvP keys run from 2 to 7 and then jump to 11. Keys 1 and 8 to 10 have
                // no entry and return string.Empty in every language.
                case "TansuoPvP_2":
                    return "To get this far you must have a bit of ability. It's time to go to the Arena to prove your mettle.";
                case "TansuoPvP_3":
                    return "If you defeat a player ranked higher than yourself, your ranks will swap. Lose, and they stay the same.";
                // TansuoPvP_4 explains a counter showing remaining challenges on the left of a +
                // sign and VIP extras on the right. No count is formatted into the text; it only
                // describes the layout.
                case "TansuoPvP_4":
                    return "You have a limited number of chances to fight in the Arena each day. The number to the left of the + sign is your remaining number of Challenges, while the figure on the right represents extra Challenges available to VIPs.";
                case "TansuoPvP_5":
                    return "You will receive Honor every day based on your Arena ranking. Honor can be spent on rare items in the Honor Store.";
                case "TansuoPvP_6":
                    return "Let's see what we can find in the Honor Store.";
                case "TansuoPvP_7":
                    return "These are the items on sale. With enough Honor, they can all be yours.";
                case "TansuoPvP_11":
                    return "Let's challenge another player and see if you can beat them.";
                // The sector numbers in the WorldMapLast texts are literal in all three languages
                // (Sector 1 and Sector 2 in English). WorldMapLast_3 states in its text that one
                // Showdown Card is used per clear, again as fixed wording.
                case "WorldMapLast_2_1":
                    return "The Secret Room is the final mission of Sector 1. The boss is extremely strong, you should enlist the help of some friends to take it down.";
                case "WorldMapLast_2_2":
                    return "Taking down the boss won't just get you rare, high-quality items, but will also open up the Sector 2 missions.";
                case "WorldMapLast_3":
                    return "This shows how many Sector 1 Showdown Cards you have. One will be consumed each time you complete The Secret Room.";
                case "WeaponChange_2":
                    return "Congratulations on unlocking the other three weapons! Tap on a weapon to equip it.";
                case "WeaponAttackType_3":
                    return "You can change the attack type of your ordinary attack to better deal with different types of mutants. Using different attack types may just bring about some unexpected results.";
                case "WeaponAttackType_4":
                    return "Here you can see your weapon's current skills. Tap on a skill's icon to read its description.";
                case "CreateTower_1":
                    return "Tap on a Turret base to build, upgrade, or destroy a Turret on that site.";
                case "CreateTower_2":
                    return "Here are the different Turrets that you can build.";
                // The Guild keys start at _2. "Guild_1" has no entry, so it returns string.Empty
                // like any other unknown step.
                case "Guild_2":
                    return "Tap 'Guild Skills' to see your current Guild attributes and choose Guild skills.";
                case "Guild_3":
                    return "You can use Guild Medals at the Guild Store to buy Guild-exclusive items.";
                case "Guild_4":
                    return "In the Guild War menu you can maintain relations - good or bad - with other Guilds by pillaging them or sending them gifts.";
                case "Guild_5":
                    return "Tap 'Guild Management' to see all of the things that are within your authority to change.";
                case "Guild_6":
                    return "Displayed here are all online Guild members. To invite someone to battle alongside you, just tap on their name.";
            }
        }
        else if (GameDefine.LangueType == GameDefine.ELANGUE_TYPE.KOREAN)
        {
            // Korean tutorial texts. Many end in the full-width stop 。 and wrap button names in
            // 【】, as the Chinese texts do. Both are ordinary characters that need no escaping in a
            // C# string literal.
            switch (code)
            {
                case "Attribute_2":
                    return "축하한다, 새로운 속성을 획득했다. 클릭 속성을 분재한다。";
                case "AttributePoint_2":
                    return "클릭 【포인트 추가】 시스템이 최우수 추가 방안을 실행한다。";
                case "Clothes_3":
                    return "여기에서 마음에 드는 복장을 선택할 수 있다。";
                case "WeaponShape_3":
                    return "여기에서 마음에 드는 무기 외형을 선택할 수 있다。";
                case "WeaponGrow_3":
                    return "클릭【진급】버튼，시스템이 저 품질 재료를 문저 소모하고 무기를 진급한다。";
                case "WeaponGrow_4":
                    return "신속히 속성을 분배하면 괴물을 더 쉽게 죽일 수 있다。";
                case "WeaponGrow_5":
                    return "클릭 【포인트 추가】 시스템이 최우수 추가 방안을 실행한다。";
                case "EquipMentGrow_3_1":
                    return "여기는 가방하고 몸에 있는 장비。";
                case "EquipMentGrow_3_2":
                    return "진급하고 싶은 장비를 클릭, 이 장비가 진급창에 나타난다";
                case "EquipMentGrow_4":
                    return "여기는 선택한 진급 장비의 기본 정보。";
                case "EquipMentGrow_5":
                    return " 여기 표시하는 것은 장비가 진급한 후 속성 증가하는 수치。";
                case "EquipMentGrow_6":
                    return "여기 표시하는 것은 장비 진급 필요하는 재료。";
                case "EquipMentGrow_7":
                    return "재료 충분하면 【진급】버튼이 밝아진다, 클릭하면 장지를 진급한다。";
                case "EquipmentGrow_Dianchi_2":
                    return "진급하고 싶은 장비를 클릭하면 진급장에 나타난다。";
                case "EquipmentGrow_Dianchi_3_1":
                    return "여기는 선택한 진급 장비의 기본 정보。";
                case "EquipmentGrow_Dianchi_3_2":
                    return "현재 진급할 수 있는 장비가 없다。";
                case "EquipmentBreak_Dianchi_2":
                    return "분해하고 싶은 장비를 클릭하면 분해 창에 나타난다。";
                case "EquipmentBreak_Dianchi_3":
                    return "여기느 분해해서 획득하는 재료다。";
                case "EquipMentReset_2_1":
                    return "여기는 가방하고 몸에 있는 장비。";
                case "EquipMentReset_2_2":
                    return "주조하고 싶은 장비를 클릭하면 주조 창에 나타난다。";
                case "EquipMentReset_3":
                    return "여기는 선택한 주조하는 장비의 기본 정보。";
                case "EquipMentReset_4":
                    return "변경하고 싶은 속성을 선택한다。";
                case "EquipMentReset_5":
                    return "여기에 표시하는 것은 장비 주조 필요하는 재료。";
                case "EquipMentReset_6":
                    return "제료 충분하면 ，【주조】버튼이 맑아 진다, 클릭 장비를 주조한다。";
                case "EquipmentReset_Dianchi_2":
                    return "주조하고 싶은 장비를 클릭하면 주조 창에 나타난다。";
                case "EquipmentReset_Dianchi_3_1":
                    return "여기는 선택한 주조 장비의 기본 정보다。";
                case "EquipmentReset_Dianchi_3_2":
                    return "현재 주조할 수 있는 장비가 없다。";
                case "EquipmentReset_Dianchi_4":
                    return "병경하고 싶은 속성을 선택한다。";
                case "EquipmentReset_Dianchi_5":
                    return "여기에 표시하는 것은 장비 주조할 때 필요한 재료。";
                case "EquipmentReset_Dianchi_6":
                    return "재료 충분하면 【주조】버튼이 맑아진다, 버튼을 클릭하면 장비를 다시 주조할 수 있다。";
                case "EquipmentReset_Dianchi_7":
                    return "주조 완성하면 시스템이 랜덤 3개 원래의 속성을 변경한다. 새로운 속성을 만족하지 않으면 원래의 속성을 보유해도 된다。";
                case "EquipmentReset_Dianchi_8":
                    return "모유하고 싶은 속성을 선택한다，클릭 【확인】버튼, 원래의 속성은 현재의 속성으로 변환한다。";
                case "Machine_2":
                    return "가공 기계 등급이 높을 수록 분해 성공률이 높아진다, 분해 성공률이 높을 수록 분해해서 획득하는 TT콩을 더 많이 획득할 수 있다。";
                case "Machine_3":
                    return "여기에 표시하는 것은 가공 기계 가 다음급을 진급하면 획득할 수 있는 새로운 처방이다, 여기에서 새로운 처방을 본다。";
                case "Machine_4":
                    return "클릭 【진급】버튼, 가공 기계를 진급할 수 있다。";
                case "FubenPass_1":
                    return "클릭, 던전 보상을 받으세요。";
                case "NewFubenOperate_2":
                    return "전투 중 보통 공격을 클릭할 수 있다, 4 종류 다른 기능, 그리고 전환 목표 버튼。";
                case "NewFubenOperate_3":
                    return "이 버튼은 자종 전투 버튼이다, 클릭하면 근처에 있는 괴물을 자동으로 찾아서 보통공격을 한다, 다시 클릭하면 자동 전투를 최소한다。";
                case "NewFubenOperate_4":
                    return "녹화 버전을 클릭해서 좋아하는 시각으로 전환한다。";
                case "NewFubenOperate_5_1":
                    return "이제 부터 종말 여행을 시작하라！";
                case "NewFubenOperate_5_2":
                    return "이제 너의 전투를 시작하라！";
                case "FangshouXunlian_4":
                    return "우리가 홈스테드에서 방어탑을 건설해서 괴물의 침입을 저항한다, 훈련을 한 번 합시다.！";
                case "Baozang_2":
                    return "이 것은 지폐 보물이다, 일정 시간에 무료 획득할 수 있다. 보물의 갱신 시간을 주의하세요！";
                case "Baozang_3":
                    return "지폐 보물을 무료로 획득할 수 있다, 열어서 어떤 좋은 것이 있는 지를 확인하세요.！";
                case "Baozang_4":
                    return "와！괜찮은 무기 진급 재료를 획득했다! 이를 사용해서 무기 진급할 수 있다！";
                case "Baozang_5":
                    return "다른 더 좋은 보물을 보러 갑시다！";
                case "Baozang_6":
                    return "이 것은 골드 보물이다, 더 좋은 물건을 받을 수 있다/ 매일 한번 무료 획득할 수 있다, 너의 운을 좀 보자！";
                case "Baozang_8":
                    return "와우！ 이 것은 극품 보석 메인 장비！";
                case "HomeFangshouNo1_3":
                    return "스텔게스 증수를 한 증을 높을 수록 체력 상한이 1점을 증가한다。";
                case "HomeFangshouNo1_4":
                    return "여기는 현재 방어할 수 있는 최고의 스텔게스 증수다, 증수가 높을 수록 더 많은 보상을 받을 수 있다, 동시 더 많은 채력을 소모한다。";
                case "HomeShangdian_3":
                    return "홈스테드에서 물건을 구매하면 TT콩을 소모한다. TT콩은 VIP보상, 획득할 수 있다,  상점 구매 시스템 보상 그리고 스텔게이스 보상을 통해 획득할 수 있다。";
                case "Tansuo_2":
                    return "매일 활동 던전 통관횟수가 고정한다. 금전 던전을 통관하면 풍부한 골드하고 지폐 보상을 획득할 수 있다。";
                case "Tansuo_3":
                    return "매일 재료 던전을 통관하면 자신을 빠르게 강하게 할 수 있다.";
                case "Tansuo_4":
                    return "다른 게이머나 괴물을 도전해서 명예점을 획득할 수 있다, 명예점을 사용해서 명예자 상점에서 희소한 물건을 구매할 수 있다。";
                case "Tansuo_5":
                    return "탐험할 때 역사를 기입하는 조각을 획득할 수 있다, 모두 소집하면 생각하지 못하는 보상을 받을 수 있다。";
                case "Tansuo_6":
                    return "자신의 순위하고 획득하는 명예를 주의해야한다, 여기에서 너는 매일 부지런히 일하는 것을 기록한다！";
                case "Tansuo_7":
                    return "그럼 금전 던전을 도전해 보자, 어떤 것을 획득할 수 있는 지를 보자！";
                case "WearClothes_7":
                    return "여기에서 마음에 드는 복장을 선택할 수 있다。";
                case "WearClothes_8":
                    return "획득하는 새로운 복장을 선택한다, 새로운 복장이 얼마나 예쁜지를 좀 보자。";
                case "WearWeaponShader_7":
                    return "여기에서 마음에 드는 복무기 외형을 선택할 수 있다。";
                case "WearWeaponShader_8":
                    return "획득하는 새로운 무기 외형을 선택한다, 새로운 무기 외형이 너를 더 위무하게 만드는 지를 좀 보자.";
                case "NewEquipment_1":
                    return "클릭【모든 장착】，자동으로 장비를 전환한다。";
                case "Friends_1":
                    return "나의 칙구가 되고 싶으면 나를 클릭하면 된다.";
                case "Friends_2":
                    return "팝업창에 【친구 추가】를 선택하고 상대상의 허락을 기다리면 된다.";
                case "Friends_4":
                    return "친구를 클릭하면 팝업 메뉴가 뜬다, 친구하고 채팅할 수 있고, 팀 요청을 할 수 있고 길드 요청할 수 있다。";
                case "Friends_5":
                    return "너는 매일 친구에게 체력을 한번 보내줄 있다，클릭【증정】버튼 후  상대방이 너는 발송하는 것을 받을 수있다。";
                case "Friends_6":
                    return "친구가 너에게 체력을 증정하면 대응하는 【수령】버튼이 맑아진다,클릭하면 치구가 증정하는 체력을 수령할 수 있다.";
                case "TansuoPvP_2":
                    return "경험으로 단련했으니까 너는 실력이 있다는 것으로 판단한다, 경기장에 가서 다른 게이머를 도전해서 자신의 실력을 증명할 때가 된다.";
                case "TansuoPvP_3":
                    return "만약에 게이머의 순위가 너의 순위보다 높은데 승리하면 둘이의 순위를 서로 교환한다. 실패하면 순위 변화가 없다.";
                case "TansuoPvP_4":
                    return "매일 한정한 도전 횟수가 있다, 외쪽은 오늘 남은 도전 횟수다, 오른 쪽은 남은 VIP 매일 증정하는 횟수다.";
                case "TansuoPvP_5":
                    return "시스템이 순위에 따라 대응하는 【명예점수】를 부여한다，이를 사용해서【명예자 상점】에서 희소한 물건이나 아니템을 구매할 수 있다。";
                case "TansuoPvP_6":
                    return "【명예자 상점】에서 어떤 것이 있는 지를 좀 보자.";
                case "TansuoPvP_7":
                    return "이 것은 상점에서 판매하는 물건이다, 충분한 【명예점수】가 있으면 마음에 드는 물건을 구매할 수 있다.";
                case "TansuoPvP_11":
                    return "한 게이머를 이길 수 있는 지를 도전해보자.";
                case "WorldMapLast_2_1":
                    return "괴뢰밀실은 제1 구역의 종극 던전이다,BOSS가 아주 강하다, 팀원하고 같이 그를 죽일 수 있다。";
                case "WorldMapLast_2_2":
                    return "종극 던전의BOSS를 죽이면 희소한 극품 장비를 획득할 뿐만 아니라 제2구역의 던전 잠금을 해제할 수 있다, 새로운 모험을 시작할 수 있다.";
                case "WorldMapLast_3":
                    return "여기에서 【제1구역 전투권】을 소유한다, 괴뢰밀실을 통관할 때마다 한장을 소모한다.";
                case "WeaponChange_2":
                    return "다른 3종류 무기 잠금 해제하기를 축하한다,  대응하는 무기 버튼을 클릭하면 대응하는 무기로 전환한다.";
                case "WeaponAttackType_3":
                    return "무기 공격 유형을 전환할 수 있다, 다른 괴물을 상대하면 대응하는 공격 유형을 사용하면 생각하지 못하는 효과가 있다.";
                case "WeaponAttackType_4":
                    return "여기는 무기가 선택하는 기능이다, 클릭 기능 설명을 볼 수 있다.";
                case "CreateTower_1":
                    return "포탑 좌대를 클릭하면 포탑을 만들수 있고, 진급하고 파괴할 수 있다.";
                case "CreateTower_2":
                    return "여기는 만들수 있는 방어탑이다.";
                case "Guild_2":
                    return "【길드 기능】을 클릭하면 길드 속성을 볼 수 있고 길드 기능을 선택할 수 있다.";
                case "Guild_3":
                    return "【길드 상점】에서 【긴드 훈장】을 사용하면 길드 전속 물건을 바꿀 수 있다.";
                case "Guild_4":
                    return "【길드 전쟁】에서 강탈하거나 선물 보내기를 통해서 다른 길드의 관게를 유지할 수 있다.";
                case "Guild_5":
                    return "【길드 관리】클릭하면 소유하는 길드 권한을 볼 수 있다.";
                case "Guild_6":
                    return "여기에 표시하는 것은 길드 온라인 성원이다, 요청해서 같이 모험을 하려면 이름을 클릭하면 조작할 수 있다.";
            }
        }
        // Chinese tutorial table and fallback. Each key here also appears in the English and
        // Korean switches above, so for this method these entries are reached only when LangueType
        // is neither ENGLISH nor KOREAN.
        switch (code)
        {
            case "Attribute_2":
                return "恭喜你，获得了新的属性点数。点击加减按钮分配自己的属性吧。";
            case "AttributePoint_2":
                return "点击【一键加点】系统会自动分配最优加点方案。";
            case "Clothes_3":
                return "在这里你可以选择自己中意的服装。";
            case "WeaponShape_3":
                return "在这里你可以选择自己中意的武器外形。";
            case "WeaponGrow_3":
                return "点击【升级】按钮，系统会优先消耗低品质的材料对武器进行升级。";
            case "WeaponGrow_4":
                return "及时分配武器点数可以让打怪变的更加畅快。";
            case "WeaponGrow_5":
                return "点击【一键加点】系统会自动分配最优加点方案。";
            case "EquipMentGrow_3_1":
                return "这里是你背包以及身上穿戴的装备。";
            case "EquipMentGrow_3_2":
                return "点击你想要升级的装备，该装备将会出现在升级框中。";
            case "EquipMentGrow_4":
                return "这里是你选择升级装备的基本信息。";
            case "EquipMentGrow_5":
                return "这里显示的是装备升级后属性增加值。";
            case "EquipMentGrow_6":
                return "这里显示的是装备升级所需要的材料。";
            case "EquipMentGrow_7":
                return "如果材料足够，【升级】按钮将会亮起，点击按钮便可升级装备。";
            case "EquipmentGrow_Dianchi_2":
                return "点击你想要升级的装备，该装备将会出现在升级框中。";
            case "EquipmentGrow_Dianchi_3_1":
                return "这里是你选择升级装备的基本信息。";
            case "EquipmentGrow_Dianchi_3_2":
                return "当前你身上还没有可以升级的装备。";
            case "EquipmentBreak_Dianchi_2":
                return "点击你想要分解的装备，该装备将会出现在分解框中。";
            case "EquipmentBreak_Dianchi_3":
                return "这里是分解装备后将会得到的材料。";
            case "EquipMentReset_2_1":
                return "这里是你背包以及身上穿戴的装备。";
            case "EquipMentReset_2_2":
                return "点击你想要重铸的装备，该装备将会出现在重铸框中。";
            case "EquipMentReset_3":
                return "这里是你选择重铸装备的基本信息。";
            case "EquipMentReset_4":
                return "选择你想要替换掉的属性。";
            case "EquipMentReset_5":
                return "这里显示的是装备重铸所需要的材料。";
            case "EquipMentReset_6":
                return "如果材料足够，【重铸】按钮将会亮起，点击按钮便可重铸装备。";
            case "EquipmentReset_Dianchi_2":
                return "点击你想要重铸的装备，该装备将会出现在重铸框中。";
            case "EquipmentReset_Dianchi_3_1":
                return "这里是你选择重铸装备的基本信息。";
            case "EquipmentReset_Dianchi_3_2":
                return "当前你身上还没有可以重铸的装备。";
            case "EquipmentReset_Dianchi_4":
                return "选择你想要替换掉的属性。";
            case "EquipmentReset_Dianchi_5":
                return "这里显示的是装备重铸所需要的材料。";
            case "EquipmentReset_Dianchi_6":
                return "如果材料足够，【重铸】按钮将会亮起，点击按钮便可重铸装备。";
            case "EquipmentReset_Dianchi_7":
                return "重铸完成后，系统随机三个属性来替换原来的属性。如果你对新的属性不满意，可以选择保留原始属性。";
            case "EquipmentReset_Dianchi_8":
                return "选择你要保留的属性，点击【确定】按钮后，原来的属性就会被替换成你选择的属性。";
            case "Machine_2":
                return "加工机器等级越高分解率就越高,分解率会提高分解装备所得TT豆。";
            case "Machine_3":
                return "这里显示的是加工机器升级到下一级可以获得的新配方,上下滑动这个区域来查看新增配方。";
            case "Machine_4":
                return "点击【升级】按钮，就可以升级加工机器。";
            case "FubenPass_1":
                return "点击图标，领取你的副本奖励。";
            case "NewFubenOperate_2":
                return "在战斗中你可以点击普通攻击，四种不同的技能，以及切换目标按钮。";
            case "NewFubenOperate_3":
                return "这个按键是自动战斗，点击后你将自动寻找附近的怪物进行普通攻击，再次点击则取消自动战斗。";
            case "NewFubenOperate_4":
                return "你可以点击摄像机按钮来切换自己喜欢的视角。";
            case "NewFubenOperate_5_1":
                return "现在开始你的末日之旅吧！";
            case "NewFubenOperate_5_2":
                return "现在开始你的战斗吧！";
            case "FangshouXunlian_4":
                return "我们在家园建造防御塔用来抵御怪物的入侵，先让我们来训练一次防守吧！";
            case "Baozang_2":
                return "这个是纸币宝藏，每隔一段时间可以免费开启一次。要多多注意宝藏的刷新时间哦！";
            case "Baozang_3":
                return "你可以免费开启一次纸币宝藏，打开它看看有什么好东西吧！";
            case "Baozang_4":
                return "哇！你得到一个不错的武器升级材料！可以用来提升武器等级哦！";
            case "Baozang_5":
                return "我们去看看另外一个更强大的宝藏吧！";
            case "Baozang_6":
                return "这个是金币宝藏，可以获得更好的东西。每天可以免费开启一次，让我们来看看你的运气吧！";
            case "Baozang_8":
                return "哇喔！这可是一件极品珠宝主板装备！";
            case "HomeFangshouNo1_3":
                return "每新进阶一层天梯层数，你的最大体能上限会永久增加1点。";
            case "HomeFangshouNo1_4":
                return "这是你目前能够防守的最高天梯层数，层数越高你获得的奖励越丰厚，同时消耗的体能也越多。";
            case "HomeShangdian_3":
                return "在家园商店中购买物品需要消耗TT豆。TT豆可以通过VIP奖励，商店购买物品系统奖励以及天梯防守奖励来获得。";
            case "Tansuo_2":
                return "你每天都会有固定的活动副本通关次数。通关金钱副本可以得到丰厚的金币和纸币奖励。";
            case "Tansuo_3":
                return "每天通关材料副本可以让自己快速的变强哦。";
            case "Tansuo_4":
                return "你可以挑战其他玩家和怪物,赢得荣誉点数，荣誉点数可以在荣誉者商店中购买稀有的物品。";
            case "Tansuo_5":
                return "在探险的时候你会获得记载史诗的残片，集齐它们将有意想不到的收获。";
            case "Tansuo_6":
                return "要随时关注自己的排名和获得的成就，这里记录了你每天辛勤劳作的点点滴滴哟！";
            case "Tansuo_7":
                return "让我们先来挑战一下金钱副本吧，看看能收获些什么！";
            case "WearClothes_7":
                return "在这里你可以选择自己中意的服装。";
            case "WearClothes_8":
                return "选择刚才得到的新时装，让我们来看看新时装是否漂亮。";
            case "WearWeaponShader_7":
                return "在这里你可以选择自己中意的武器外形。";
            case "WearWeaponShader_8":
                return "选择刚才得到的武器外形，让我们来看看新的武器外形是否让你更加威武。";
            case "NewEquipment_1":
                return "点击【全部装备】，则自动替换所有最好装备到相应的部位。";
            case "Friends_1":
                return "如果你想加我为好友，可以直接点击我。";
            case "Friends_2":
                return "在弹出的菜单中选择【添加好友】等待对方同意就可以成功添加好友了。";
            case "Friends_4":
                return "点击好友后，会弹出选择菜单，你可以与好友聊天，邀请组队，邀请公会等互动。";
            case "Friends_5":
                return "你每天都可以赠送所有好友一次体能值，点击【赠送】按钮后，对方就会收到你的馈赠。";
            case "Friends_6":
                return "当你的好友赠送你体能后，你好友对应的【领取】按钮就会亮起，点击就可以领取好友赠送的体能。";
            case "TansuoPvP_2":
                return "经过这么多历练，我相信你已经具备了一定的实力，是时候去竞技场挑战其他玩家来证明自己的实力了。";
            case "TansuoPvP_3":
                return "如果该玩家的排名高于你，战胜他后，你们的排名就会互换。如果挑战失败，你们的排名都不会发生变化。";
            case "TansuoPvP_4":
                return "你每天都有一定的挑战次数，加号左边的数字是今日剩余的挑战次数，加号右边是剩余的VIP每日赠送次数。";
            case "TansuoPvP_5":
                return "系统每日会根据你的排名发放相应的【荣誉点数】，你可以使用它在【荣誉者商店】里购买稀有的物品和道具。";
            case "TansuoPvP_6":
                return "让我们来看看【荣誉者商店】里有些什么东西吧。";
            case "TansuoPvP_7":
                return "这些都是商店里出售的物品，只要你拥有足够的【荣誉点数】，就可以购买自己中意的物品了。";
            case "TansuoPvP_11":
                return "让我们挑战一个玩家吧，看看你能否战胜他。";
            case "WorldMapLast_2_1":
                return "傀儡密室是一区的终极副本，BOSS非常强大，需要召集自己的同伴一起前往才能将其消灭。";
            case "WorldMapLast_2_2":
                return "消灭终极副本的BOSS不但可以获得稀有的极品装备，还可以解锁第二区的副本，开始新的冒险。";
            case "WorldMapLast_3":
                return "这里是你已经拥有的【第一区决战卡】数量，每通关一次傀儡密室都会消耗一张。";
            case "WeaponChange_2":
                return "恭喜你解锁了另外三种武器，点击对应的武器按钮即可切换到相应的武器。";
            case "WeaponAttackType_3":
                return "你可以切换自己武器的攻击类型，面对不同的怪物，使用对应的攻击类型可能会获得意想不到的效果哦。";
            case "WeaponAttackType_4":
                return "这里是你武器当前选中的技能，点击图标可以查看技能说明。";
            case "CreateTower_1":
                return "点击炮塔底座可以进行炮塔的建造，升级和拆毁。";
            case "CreateTower_2":
                return "这里是你可以建造的防御塔。";
            case "Guild_2":
                return "点击【公会技能】可以查看当前公会属性和选择公会技能。";
            case "Guild_3":
                return "在【公会商店】中可以使用【公会勋章】兑换公会专属物品。";
            case "Guild_4":
                return "在【公会战争】中，你可以通过掠夺或赠送礼物来维持和其他公会的关系。";
            case "Guild_5":
                return "点击【公会管理】可以查看当前所拥有的公会权限。";
            case "Guild_6":
                return "这里显示的是公会在线成员，你想邀请他们与你一同冒险的话就点击他们的名字来操作吧。";
        }
        // An unknown step name ends here with string.Empty. A caller can test for that value to
        // tell whether a guide step has any text before showing a tutorial bubble.
        return string.Empty;
    }

    /// <summary>
    /// Returns toast and prompt text. Several values are templates with {0}, {1} or {2} slots, for
    /// example "Reach Lv. {0} to equip!" for xuyaojuesedengjicainengpeidai. This method only
    /// returns the template, and filling the slots is up to the caller. Because a key's slots can
    /// differ between languages, an argument list must cover every slot the key uses in any
    /// language.
    /// </summary>
    public static string GetTipsStr(string code)
    {
        if (GameDefine.LangueType == GameDefine.ELANGUE_TYPE.ENGLISH)
        {
            switch (code)
            {
                case "lingqudiaoluo":
                    return "Claim dropped items!";
                case "lingqujiangli":
                    return "Claim your reward!";
                case "yijingyongyoupeifang":
                    return "Cannot continue to use, you already have this Formula!";
                case "yijingyongyouwaixing":
                    return "Cannot continue to use, you already have this Weapon Skin!";
                case "yijingyongyoushizhuang":
                    return "Cannot continue to use, you already have this Outfit!";
                case "yongyoubaoguozhongquanbuwuping":
                    return "Cannot continue to use, you already have all the items in this Pack!";
                case "wufachongfuhuoquwaixingheshizhuang":
                    return "You cannot claim Weapon Skins and Outfits that you already own!";
                // If a caller formats this template with 30, English reads "Reach Lv. 30 to
                // equip!". The Chinese template puts the same 30 before 级 in the middle of its
                // sentence. The argument is identical for every language; only its position in the
                // text changes.
                case "xuyaojuesedengjicainengpeidai":
                    return "Reach Lv. {0} to equip!";
                case "zaixian":
                    return "Online";
                // yigeyueqian and 1fenzhongnei are complete phrases. zhouqian, tianqian,
                // xiaoshiqian and fenzhongqian are suffixes that start with a space in English, so
                // "3" placed in front gives "3 week(s) ago". The Korean and Chinese suffixes carry
                // no leading space and attach directly to the number.
                case "yigeyueqian":
                    return "1 month ago";
                case "zhouqian":
                    return " week(s) ago";
                case "tianqian":
                    return " day(s) ago";
                case "xiaoshiqian":
                    return " hour(s) ago";
                case "fenzhongqian":
                    return " minute(s) ago";
                case "1fenzhongnei":
                    return "Last minute";
                case "quedingtuichuyouxi":
                    return "Are you sure you want to log out?";
                case "juliguoyuan":
                    return "Too far";
                case "yuyinchaoshi":
                    return "Voice message timed out, re-connecting...";
                case "zhengzaibofangluyin":
                    return "Playing recording, cannot send voice message!";
                // English reorders the slots, "{1} leveled up from Lv. {0} to Lv. {2}.", while
                // Chinese reads {0}, {1}, {2} in order. With the arguments (5, "Turret", 6),
                // English gives "Turret leveled up from Lv. 5 to Lv. 6.". The caller passes one
                // argument order, and each template places the values itself.
                case "jishengzhiji":
                    return "{1} leveled up from Lv. {0} to Lv. {2}.";
                // English values such as jianzaowancheng (" Building Complete!"), kaishishengzhang
                // (" planted"), kaishijianzao (" built"), yichengshu (" Ripe!") and
                // jianzaochenggong begin with a space. Any text placed in front of them therefore
                // stays separated by a space. The Korean and Chinese values begin without one.
                case "jianzaowancheng":
                    return " Building Complete!";
                case "zhuizongrenwushibai":
                    return "Following objective failed:";
                case "meiyouzhaodaoNPC":
                    return "No NPC found";
                case "wuwanjiaduixiang":
                    return "No player opponent";
                // duiyoushengji and duiyoushengjiweidengji return the same English text, with {0}
                // as the squadmate and {1} as the level. Either key formats with the same
                // arguments: ("X", 12) gives "Squadmate X has leveled up to Lv. 12!".
                case "duiyoushengji":
                    return "Squadmate {0} has leveled up to Lv. {1}!";
                case "jinruduiwu":
                    return "has joined the Squad";
                case "likaiduiwu":
                    return " has left the Squad";
                case "chengweiduizhang":
                    return "You are Squad leader";
                case "yijiaoduizhang":
                    return "You have ceded Squad leadership";
                case "beitichuduiwu":
                    return "You have been kicked from the Squad";
                case "tianjiahaoyoutongyi":
                    return "wants to add you as a friend. Accept request?";
                case "duifangshihaoyou":
                    return "Player is already your friend!";
                case "duifangbuzaixian":
                    return "Player offline!";
                case "haoyouyiman":
                    return "Friends list full, cannot add!";
                case "duifangjujuetianjiahaoyou":
                    return "Player has rejected your friend request!";
                case "gonghuijiesan":
                    return "Your Guild has been disbanded!";
                case "shangchenggenxin":
                    return "Store content has updated, there is more to buy!";
                case "wupinshouwan":
                    return "Sold out!";
                // goumaichenggongkouchu has a single {0} slot in every language. Any amount and
                // currency word must therefore be combined into one argument before formatting.
                case "goumaichenggongkouchu":
                    return "Purchase successful! {0} deducted";
                case "wuqimingchengbuhefa":
                    return "Name not allowed!";
                // The 7-character limit is literal in all three languages (7, 7개, 七个), and this
                // class enforces no limit itself. A changed rule needs both
                // wuqimingchengbuchaoguoqigezifu and jiayuanmingchengbunengchaoguoqigezifu edited
                // in each switch.
                case "wuqimingchengbuchaoguoqigezifu":
                    return "Name cannot exceed 7 characters!";
                case "genhuanwaixingshibai":
                    return "Weapon Skin change failed!";
                case "fenpeishuxingdianshuchenggong":
                    return "Attribute points allocated!";
                case "kaishishengzhang":
                    return " planted";
                case "kaishijianzao":
                    return " built";
                case "zhubanhexingjinhua":
                    return "Motherboard Core has reached Lv. {0}!";
                case "jiagongjiqishengjichenggong":
                    return "Workbench upgraded!";
                case "zhizuowupinchenggong":
                    return "Item crafted!";
                // xuexixinjineng uses two slots, with {0} before {1} in every language. In Korean
                // and Chinese each slot is wrapped in 【】; in English the second value simply
                // follows a colon, so the caller passes bare names in all cases.
                case "xuexixinjineng":
                    return "You learned a new {0} skill: {1}";
                case "genhuanjineng":
                    return "Skill changed!";
                // kaishishengji, dengjijianzaochenggong, shengjichenggong, dengjichexiaoshengji
                // and dengjiyibeichaihui all take the level as {0} and a name as {1}. The
                // arguments ("3", "Turret") through shengjichenggong give "Lv. 3 Turret upgraded!"
                // in English.
                case "kaishishengji":
                    return "Lv. {0} {1} has begun upgrading";
                case "dengjijianzaochenggong":
                    return "Lv. {0} {1} built!";
                case "shengjichenggong":
                    return "Lv. {0} {1} upgraded!";
                case "yichengshu":
                    return " Ripe!";
                case "jianzaochenggong":
                    return " successfully completed!";
                case "chexiaojianzao":
                    return "Cancel Build";
                case "dengjichexiaoshengji":
                    return "Lv. {0} {1} upgrade cancelled!";
                case "dengjiyibeichaihui":
                    return "Lv. {0} {1} destroyed!";
                case "yijianshouhuozhiwuchenggong":
                    return "Successfully harvested!";
                case "chushouwupingchenggong":
                    return "Sale successful!";
                case "zhiwuyibeinichanchu":
                    return "Plant dug up!";
                case "huodechenghao":
                    return "Rank Obtained";
                case "jiayuanmingchenggengaichenggong":
                    return "Homestead name changed!";
                case "jiayuanmingchengbunengchaoguoqigezifu":
                    return "Homestead name cannot exceed 7 characters!";
                case "jiayuanmingchengbuhefa":
                    return "Homestead name not allowed!";
                case "zhuangbeiyejihuochenggong":
                    return "Equipment page {0} unlocked!";
                // In English qiehuanzhizhuangbeiye ends with a space ("Equipment page "), which
                // separates whatever is appended after it. The Chinese value has no trailing
                // space.
                case "qiehuanzhizhuangbeiye":
                    return "Equipment page ";
                case "yijingshengjidaodengji":
                    return "{0} upgraded to Lv. {1}";
                case "zengjiadianwuqidianshu":
                    return "{0} gained {1} weapon points";
                case "chenggongjinjiedao":
                    return "successfully enhanced to: ";
                case "qiehuanputongshanghaichenggong":
                    return ": Normal attack type changed!";
                case "zijibeibierentiaozhan":
                    return "You have been challenged!";
                case "duifangbeibierentiaozhan":
                    return "Player has been challenged!";
                // The English template for this key has no slot, while the Korean and Chinese ones
                // use {0}. String.Format ignores surplus arguments, so formatting with the guild
                // level works in all three. Formatting with no argument at all would throw a
                // FormatException for Korean and Chinese.
                case "gonghuidengjibuzuwufashiyongjineng":
                    return "Guild level too low!";
                case "duiyoushengjiweidengji":
                    return "Squadmate {0} has leveled up to Lv. {1}!";
                case "fenpeidianshuchenggong":
                    return "Weapon points allocated!";
                case "shengjiweidengji":
                    return "{0} has leveled up to Lv. {1}!";
                case "meiyougonghuisaodang":
                    return "You didn't join the guild";
                case "shijiepingdaoliaotiandengjixianzhi":
                    return "Reach Lv.{0} to send World messages!";
                case "yijianbuqicishubuzutishi":
                    return "Daily Supplements depleted, cannot supplement more!";
                case "goumaizhuangbeixianzhi":
                    return "No more than {0} pieces of equipment per purchase!";
                case "goumaiwupingxianzhi":
                    return "No more than {0} items per purchase!";
                // Each stat label key pairs with a description key, usually formed by appending
                // miaoshu, as meimiaohuifuHP pairs with meimiaohuifuHPmiaoshu. For
                // shengmingzongzhi the description key ends in miaosu, so it has to be spelled
                // exactly as shown here.
                case "shengmingzongzhi":
                    return "Total Health";
                case "shengmingzongzhimiaosu":
                    return "Current max. HP.";
                case "meimiaohuifuHP":
                    return "Regen HP (per sec)";
                case "meimiaohuifuHPmiaoshu":
                    return "The amount of HP that can be restored every second.";
                case "nengliangzongzhi":
                    return "Total Energy";
                case "nengliangzongzhimiaoshu":
                    return "Current max. Energy.";
                case "meimiaohuifuMP":
                    return "Regen Energy (per sec)";
                case "meimiaohuifuMPmiaoshu":
                    return "The amount of Energy that can be restored every second.";
                case "gongjiqingxiang":
                    return "Attack Orientation";
                case "gongjiqingxiangmiaoshu":
                    return "The attack type with highest damage.";
                case "fangyunengli":
                    return "Defense";
                // The 60% ceiling is literal text in every language. It is only a description;
                // nothing in this class caps a defence value.
                case "fangyunenglimiaoshu":
                    return "The proportion of damage blocked. Physical, fire, ice, poison, and shock damage all have their own values. 60% max.";
                case "jijiuzhiliao":
                    return "Healing";
                case "jijiuzhiliaomiaoshu":
                    return "Current healing ability.";
                case "liaotiansiliaotishi":
                    return "PM has no recipient, tap on a player to bring up player menu and send message!";
                case "tiliyiman":
                    return "Stamina full!";
                case "wufafasongzhaomuxinxi":
                    return "Recruitment message not yet sent, cannot send again!";
                case "chaxunzhuangbeishibai":
                    return "Cannot see player equipment!";
                // zuduizhaomu takes one slot. Korean and Chinese wrap it in “ ” quotes and English
                // does not, so the caller passes the bare text in every case and the template adds
                // any quoting.
                case "zuduizhaomu":
                    return "Squad invite: {0}. Tap to join.";
                case "jichengchenggong":
                    return "Equipment level transferred!";
                case "jichengyubeijichengbufu":
                    return "Equipment quality or level incompatible!";
                case "qingxianshezhizuocezhuangbei":
                    return "First select equipment on the left side!";
                // meiyoukejichengzhuangbei and meiyoukebeijichengzhuangbei return the same English
                // sentence but distinct Korean and Chinese ones. The two keys must therefore stay
                // separate.
                case "meiyoukejichengzhuangbei":
                    return "No equipment can currently stat swap!";
                case "meiyoukebeijichengzhuangbei":
                    return "No equipment can currently stat swap!";
                case "jichengtishi1":
                    return "Tap the left box to select the original equipment.";
                case "jichengtishi2":
                    return "Tap the right box to select the target equipment.";
                case "zaixianshijianbuzu":
                    return "Online time must reach {0} to claim!";
                case "meiyouzhizuopeifang":
                    return "No crafting formula!";
                // In Korean and Chinese this text ends with a newline (\n) after the colon, while
                // English ends with ": ". Whatever a caller appends therefore starts on a new line
                // in Korean and Chinese but stays on the same line in English.
                case "fuwuqiguanbikaifushijian":
                    return "Server closed, estimated to come back online in: ";
                case "fuwuqiguanbi":
                    return "Server closed!";
                // guanfutishi has one {0} slot for a duration. Formatting it with this method's
                // English result for the key 半小时 gives "Warning! Server will close in: 30
                // minutes!". In Chinese the same duration lookup returns 半小时 itself.
                case "guanfutishi":
                    return "Warning! Server will close in: {0}!";
                // The duration keys are the Chinese display strings themselves, so the Chinese
                // switch returns each key unchanged. A caller holding a Chinese duration can
                // obtain the current language's text by passing it straight back in.
                case "半小时":
                    return "30 minutes";
                case "15分钟":
                    return "15 minutes";
                case "10分钟":
                    return "10 minutes";
                case "5分钟":
                    return "5 minutes";
                case "1分钟":
                    return "1 minute";
                case "30秒":
                    return "30 seconds";
                case "10秒":
                    return "10 seconds";
                // The five defence labels follow the same physical, fire, ice, poison and shock
                // order as the damage types named in fangyunenglimiaoshu. Each is a plain label
                // with no slot.
                case "wulifangyu":
                    return "Physical Defense";
                case "huoyanfangyu":
                    return "Fire Defense";
                case "bingdongfangyu":
                    return "Ice Defense";
                case "dusufangyu":
                    return "Poison Defense";
                case "dianjifangyu":
                    return "Shock Defense";
                case "jianyi1_1":
                    return "Re-allocate attributes and raise your HP.";
                case "jianyi1_2":
                    return "Purchase or upgrade accessories and PVP equipment.";
                // jianyi2 embeds its {0} in a sentence. Korean and Chinese wrap the slot in “ ”
                // quotes and English does not, so the caller passes only the bare name.
                case "jianyi2":
                    return "Improve your defensive attributes to increase your {0}.";
                case "jianyi3_1":
                    return "Put more points into Defense and Health to get the most out of close-combat.";
                case "jianyi3_2":
                    return "Upgrade your weapons to do more damage.";
                // As with the guild-level message, the English template here has no slot while
                // Korean and Chinese use {0}. An argument passed for it is simply unused in
                // English.
                case "goumaicishubuzu":
                    return "Cannot purchase more!";
                case "MaxTips":
                    return "Reached the maximum level!";
                // The recharge and purchase keys mix naming styles (rechargeBuyError, RechargeOk,
                // youkeCantRecharge). Matching is case-sensitive, so "RechargeOk" and "rechargeOk"
                // are different keys and only the first has an entry.
                case "rechargeBuyError":
                    return "Top-up error.";
                case "youkeCantRecharge":
                    return "Guest accounts cannot top up, please connect with Facebook.";
                case "RechargeOk":
                    return "Top-up successful, please check your balance.";
                case "rechargeIniting":
                    return "Initializing, please wait a moment.";
                // The PurchaseFail_ keys are looked up as whole strings. A failure reason must be
                // turned into the complete key, for example "PurchaseFail_UserCancelled", before
                // calling; a reason without an entry returns string.Empty.
                case "PurchaseFail_ExistingPurchasePending":
                    return "Purchase pending, please wait.";
                case "PurchaseFail_PaymentDeclined":
                    return "Payment error.";
                case "PurchaseFail_ProductUnavailable":
                    return "Product unavailable.";
                case "PurchaseFail_PurchasingUnavailable":
                    return "Purchase error.";
                case "PurchaseFail_SignatureInvalid":
                    return "Purchase failed, please try again.";
                case "PurchaseFail_UserCancelled":
                    return "Purchase cancelled.";
                case "PurchaseFail_Unknown":
                    return "Purchase failed: unknown error.";
                case "Billingdisabled_google":
                    return "Payment disabled, please check your Google account.";
            }
        }
        else if (GameDefine.LangueType == GameDefine.ELANGUE_TYPE.KOREAN)
        {
            // Korean tips. The Korean templates use the same slot numbers as the Chinese ones, for
            // example {0}급{1} in kaishishengji beside {0}级{1}, so one argument list suits both
            // languages.
            switch (code)
            {
                case "lingqudiaoluo":
                    return "드랍 물건을 수령하세요！";
                case "lingqujiangli":
                    return "보상을 수령하세요！";
                case "yijingyongyoupeifang":
                    return "처방을 획득했다,계속 사용할 수 없다。";
                case "yijingyongyouwaixing":
                    return "무기외형을 소유했다, 계속 사용할 수 없다。";
                case "yijingyongyoushizhuang":
                    return "복장을 소유했다, 계속 사용할 수 없다。";
                case "yongyoubaoguozhongquanbuwuping":
                    return "가방에 있는 모든 물건을 소유했다, 계속 사용 할 수 없다。";
                case "wufachongfuhuoquwaixingheshizhuang":
                    return "가방에서 소유하는 무기외형하고 복장을 다시 획득할 수 없다。";
                case "xuyaojuesedengjicainengpeidai":
                    return "캐릭터 등급이 {0}급 달성하면 장비를 장착할 수 있다。";
                case "zaixian":
                    return "온라인";
                case "yigeyueqian":
                    return "한 달전";
                case "zhouqian":
                    return "주 전";
                case "tianqian":
                    return "칠 전";
                case "xiaoshiqian":
                    return "시간 전";
                case "fenzhongqian":
                    return "분 전";
                case "1fenzhongnei":
                    return "1분 내";
                case "quedingtuichuyouxi":
                    return "게임 나기기 확인?";
                case "juliguoyuan":
                    return "거리가 멀다";
                case "yuyinchaoshi":
                    return "음성 접속 시간 초과, 다시 연결하는 중…";
                case "zhengzaibofangluyin":
                    return "음성을 방송하고 있어서 발송하수 없다。";
                // The Korean template keeps {0}, {1} and {2} in Chinese order. Only the English
                // jishengzhiji reorders them, and it still reads the same three arguments.
                case "jishengzhiji":
                    return "{0}{1}에서 {2}급까지 진급한다";
                case "jianzaowancheng":
                    return "건설한다";
                case "zhuizongrenwushibai":
                    return "쿠격 임무 실패:";
                case "meiyouzhaodaoNPC":
                    return "임무 목표를 찾지 못 했다";
                case "wuwanjiaduixiang":
                    return "게이머 대상이 없다";
                case "duiyoushengji":
                    return "팀원 {0} 이  {1} 급을 진급했다！";
                case "jinruduiwu":
                    return "팀에 참여한다";
                case "likaiduiwu":
                    return "팀을 떠난다";
                case "chengweiduizhang":
                    return "팀장이 되었다";
                case "yijiaoduizhang":
                    return "너를 팀장에게 이관했다";
                case "beitichuduiwu":
                    return "팀에 강퇴 당했다";
                case "tianjiahaoyoutongyi":
                    return "너를 친구 추가하려고 한다, 허락？";
                case "duifangshihaoyou":
                    return "상대방이 이미 친구 였다！";
                case "duifangbuzaixian":
                    return "상대방이 오프라인이다！";
                case "haoyouyiman":
                    return "친구 수량 상한이 된다。";
                case "duifangjujuetianjiahaoyou":
                    return "상대방이 친구 수락이 거절했다。";
                case "gonghuijiesan":
                    return "너의 길드가 해산했다。";
                case "shangchenggenxin":
                    return "상점 내용이 갱신했다, 다시 구매하세요。";
                case "wupinshouwan":
                    return "물건이 매진되었다。";
                case "goumaichenggongkouchu":
                    return "구매 성공, {0}공제한다";
                case "wuqimingchengbuhefa":
                    return "무기 이름이 합법하지 않다";
                case "wuqimingchengbuchaoguoqigezifu":
                    return "무기 이름이 7개 문자를 초과하면 안 된다";
                case "genhuanwaixingshibai":
                    return "무기 외형을 변경하기가 실패했다!";
                case "fenpeishuxingdianshuchenggong":
                    return "캐릭터 속성 포인트를 분배하기가 성공했다";
                case "kaishishengzhang":
                    return "성장 시작";
                case "kaishijianzao":
                    return "건설 시작";
                case "zhubanhexingjinhua":
                    return "메인 보드 핵심이  {0} 급을 진화했다！";
                case "jiagongjiqishengjichenggong":
                    return "가공 기계 진급 성공！";
                case "zhizuowupinchenggong":
                    return "물건 제작 성공";
                case "xuexixinjineng":
                    return "너의【{0}】 새로운 기능【{1}】 배웠다";
                case "genhuanjineng":
                    return "기능 변환 성공";
                case "kaishishengji":
                    return "{0}급{1} 진급 시작";
                case "dengjijianzaochenggong":
                    return "{0}급 {1}건설 성공";
                case "shengjichenggong":
                    return "{0}급{1} 진급 성공";
                case "yichengshu":
                    return "성숙했다";
                case "jianzaochenggong":
                    return "건설 성공";
                case "chexiaojianzao":
                    return "건설 취소";
                case "dengjichexiaoshengji":
                    return "{0}급{1} 진급 취소";
                case "dengjiyibeichaihui":
                    return "{0}급{1} 철거했다";
                case "yijianshouhuozhiwuchenggong":
                    return "클릭 식물 획득 성공";
                case "chushouwupingchenggong":
                    return "물건 판매 성공";
                case "zhiwuyibeinichanchu":
                    return "식물을 뿌리뽑았다";
                case "huodechenghao":
                    return "호칭 획득";
                case "jiayuanmingchenggengaichenggong":
                    return "홈스테드 이름 변경 성공";
                case "jiayuanmingchengbunengchaoguoqigezifu":
                    return "홈스테드 이름이 7개 문자를 초과하면 안 된다";
                case "jiayuanmingchengbuhefa":
                    return "홈스테드 이름이 합법하지 않다";
                case "zhuangbeiyejihuochenggong":
                    return "장비 페이지{0}활성화 성공";
                case "qiehuanzhizhuangbeiye":
                    return "장비 페이지로 변환";
                case "yijingshengjidaodengji":
                    return "{0} 이  {1} 에 진급했다。";
                case "zengjiadianwuqidianshu":
                    return "{0}이 {1}점 무기 속성을 증가한다";
                case "chenggongjinjiedao":
                    return "진급 성공: ";
                case "qiehuanputongshanghaichenggong":
                    return "보통 공격 데미지 유형 변환 성공。";
                case "zijibeibierentiaozhan":
                    return "다른 사람이 자기를 도전하고 있다";
                case "duifangbeibierentiaozhan":
                    return "상대방이 다른 사람에게 도전하고 있다";
                case "gonghuidengjibuzuwufashiyongjineng":
                    return "길드 등급이  {0} 급 부족해서 이 기능을 선택할 수 없다！";
                case "duiyoushengjiweidengji":
                    return "팀원{0}이 {1}급에 진급했다！";
                case "fenpeidianshuchenggong":
                    return "무기 점수 분재 성공！";
                case "shengjiweidengji":
                    return "{0}이  {1} 에 진급했다！";
                case "meiyougonghuisaodang":
                    return "길드가 없어서 소탕할 수 없다!";
                case "shijiepingdaoliaotiandengjixianzhi":
                    return "등급이 {0}급이 부족해서 세계 체널에서 메시지를 발송할 수 없다";
                case "yijianbuqicishubuzutishi":
                    return "오늘 클릭 보충 획수 완성 계속 보충할 수 없다。";
                case "goumaizhuangbeixianzhi":
                    return "한 번에 최대{0}개 장비를 구매할 수 있다";
                case "goumaiwupingxianzhi":
                    return "매번 최대 {0}개 물건을 구매할 수 있다";
                case "shengmingzongzhi":
                    return "생명 총 수치";
                case "shengmingzongzhimiaosu":
                    return "현재 최대 생명 수치。";
                case "meimiaohuifuHP":
                    return "매초 회복";
                case "meimiaohuifuHPmiaoshu":
                    return "매초 회복할 수 있는 생명 수치。";
                case "nengliangzongzhi":
                    return "에너지 총 수치";
                case "nengliangzongzhimiaoshu":
                    return "현재 최대 에너지 수치。";
                case "meimiaohuifuMP":
                    return "매초 회복";
                case "meimiaohuifuMPmiaoshu":
                    return "매초 회복할 수 있는 에너지 수치。";
                case "gongjiqingxiang":
                    return "공격 경향";
                case "gongjiqingxiangmiaoshu":
                    return "현재 최대 데미지의 공격 범위。";
                case "fangyunengli":
                    return "방어 능력";
                case "fangyunenglimiaoshu":
                    return "방어가 데미지 백문률을 감소한다,  각각은 물리 데미지 감소, 화염 데미지 감소, 빙 데미지 감소, 독소 데미지 감소, 전기 데미지 감소, 최대치60%。";
                case "jijiuzhiliao":
                    return "응급치료";
                case "jijiuzhiliaomiaoshu":
                    return "현재 치료 범위。";
                case "liaotiansiliaotishi":
                    return "현재 채팅 대상이 없다, 게이머 이름을 클릭하면 채팅할 수 있다。";
                case "tiliyiman":
                    return "체력이 가득한다！";
                case "wufafasongzhaomuxinxi":
                    return "현재 모집 정보를 발표하지 않았다, 다시 발송할 수 없다。";
                case "chaxunzhuangbeishibai":
                    return "게이머 장비 보기 실패！";
                case "zuduizhaomu":
                    return "팀 모집:“{0}”，클릭 던전에 진입한다。";
                case "jichengchenggong":
                    return "장비 상속 성공！";
                case "jichengyubeijichengbufu":
                    return "상속 장비 품질이나 요구 등급이 부합하지 않다！";
                case "qingxianshezhizuocezhuangbei":
                    return "왼 쪽 장비를 문저 설치한다！";
                case "meiyoukejichengzhuangbei":
                    return "현재 상속하기에 사용할 수 있는 장비가 없다！";
                case "meiyoukebeijichengzhuangbei":
                    return "현재 상속한 장비가 없다！";
                case "jichengtishi1":
                    return "왼쪽 버튼을 클릭해서 가방을 열다, 원시 장비를 선택한다。";
                case "jichengtishi2":
                    return "오른 쪽 버튼을 클릭해서 가방을 열다, 목표 장비를 선택한다。";
                case "zaixianshijianbuzu":
                    return "온라인 시간이 {0}부족한다, 보상을 획득할 수 없다!";
                case "meiyouzhizuopeifang":
                    return "현재 제작하는 처방이 없다!";
                case "fuwuqiguanbikaifushijian":
                    return "서버가 닫았다, 열기 예정 시간：\n";
                case "guanfutishi":
                    return "경보！경보！서버가 {0}후 닫다！";
                case "半小时":
                    return "30분";
                case "15分钟":
                    return "15분";
                case "10分钟":
                    return "10분";
                case "5分钟":
                    return "5분";
                case "1分钟":
                    return "1분";
                case "30秒":
                    return "30초";
                case "10秒":
                    return "10초";
                case "wulifangyu":
                    return "물리 방어";
                case "huoyanfangyu":
                    return "화염 방어";
                case "bingdongfangyu":
                    return "빙동 방어";
                case "dusufangyu":
                    return "독소 방어";
                case "dianjifangyu":
                    return "전기 방어";
                case "jianyi1_1":
                    return "조정하거나 속성 분배를 강화한다, 생명을 증가한다。";
                case "jianyi1_2":
                    return "구매하거나 장식품PVP장비를 강화한다。";
                case "jianyi2":
                    return "방어 속성을 강화한다, “{0}”증가해거 적대를 자제한다。";
                case "jianyi3_1":
                    return "방어하고 생명이 더 많은 속성을 분배해서 근신 작전의 우세를 발휘한다。";
                case "jianyi3_2":
                    return "무기 강화 공격력을 증가해서 더 많은 데미지를 입힌다。";
                case "goumaicishubuzu":
                    return "금일에 남은 물건 구매 횟수 {0}회 부족，구매할 수 업다!";
                case "MaxTips":
                    return "최대 등급 달성했다！";
                case "rechargeBuyError":
                    return "충전 과정에서 이상을 발생했다。";
                case "youkeCantRecharge":
                    return "유객 계정이 충전할 수 없다, 정식 계정으로 로그인 하세요。";
                case "RechargeOk":
                    return "충전 성공 확인하고 받으세요。";
                case "rechargeIniting":
                    return "초기화, 잠시만 기다 려 주세요。";
                case "PurchaseFail_ExistingPurchasePending":
                    return "구매 중 잠시만 기다려 주세요。";
                case "PurchaseFail_PaymentDeclined":
                    return "지불할 때 문제가 있다。";
                case "PurchaseFail_ProductUnavailable":
                    return "구매한 상품이 사용할 수 없다。";
                case "PurchaseFail_PurchasingUnavailable":
                    return "구매 과정에 이상이 있다。";
                case "PurchaseFail_SignatureInvalid":
                    return "구매 불가 다시 해보세요。";
                case "PurchaseFail_UserCancelled":
                    return "구매 취소했다。";
                case "PurchaseFail_Unknown":
                    return "구매 과정에서 모르는 착오가 있다。";
                case "Billingdisabled_google":
                    return "付费不可用，请检查您的Google账户是否正确。";
            }
        }
        // Chinese tips and final fallback. The templates here use the same slot numbers as the
        // Korean ones. An unknown key still ends with string.Empty after this switch.
        switch (code)
        {
            case "lingqudiaoluo":
                return "请领取掉落物品！";
            case "lingqujiangli":
                return "请领取奖励物品！";
            case "yijingyongyoupeifang":
                return "已拥有该配方，无法继续使用。";
            case "yijingyongyouwaixing":
                return "已拥有该武器外形，无法继续使用。";
            case "yijingyongyoushizhuang":
                return "已拥有该时装，无法继续使用。";
            case "yongyoubaoguozhongquanbuwuping":
                return "您已经拥有包裹中的全部物品，无法继续使用。";
            case "wufachongfuhuoquwaixingheshizhuang":
                return "您无法从包裹中重复获取已经拥有的武器外形和时装。";
            case "xuyaojuesedengjicainengpeidai":
                return "需要角色等级达到{0}级，才能佩戴此装备。";
            case "zaixian":
                return "在线";
            case "yigeyueqian":
                return "1个月前";
            case "zhouqian":
                return "周前";
            case "tianqian":
                return "天前";
            case "xiaoshiqian":
                return "小时前";
            case "fenzhongqian":
                return "分钟前";
            case "1fenzhongnei":
                return "1分钟内";
            case "quedingtuichuyouxi":
                return "确定退出游戏?";
            case "juliguoyuan":
                return "距离过远";
            case "yuyinchaoshi":
                return "语音连接超时，正在重新连接中…";
            case "zhengzaibofangluyin":
                return "正在播放语音，无法发送。";
            case "jishengzhiji":
                return "{0}级{1}升至{2}级";
            case "jianzaowancheng":
                return "建造完成";
            case "zhuizongrenwushibai":
                return "追踪任务失败:";
            case "meiyouzhaodaoNPC":
                return "没有找到任务目标";
            case "wuwanjiaduixiang":
                return "无玩家对象";
            case "duiyoushengji":
                return "队友 {0} 已升级为 {1} 级！";
            case "jinruduiwu":
                return "进入队伍";
            case "likaiduiwu":
                return "离开队伍";
            case "chengweiduizhang":
                return "你已成为队长";
            case "yijiaoduizhang":
                return "你已移交队长";
            case "beitichuduiwu":
                return "你已被踢出队伍";
            case "tianjiahaoyoutongyi":
                return "将你添加为好友，是否同意？";
            case "duifangshihaoyou":
                return "对方已经是你的好友！";
            case "duifangbuzaixian":
                return "对方不在线！";
            case "haoyouyiman":
                return "好友数量已达上限。";
            case "duifangjujuetianjiahaoyou":
                return "对方拒绝添加好友。";
            case "gonghuijiesan":
                return "你的公会已解散。";
            case "shangchenggenxin":
                return "商城内容有更新，请重新购买。";
            case "wupinshouwan":
                return "物品已售完。";
            case "goumaichenggongkouchu":
                return "购买成功,扣除{0}";
            case "wuqimingchengbuhefa":
                return "武器名称不合法";
            case "wuqimingchengbuchaoguoqigezifu":
                return "武器名称不能超过七个字符";
            case "genhuanwaixingshibai":
                return "更换武器外形失败！";
            case "fenpeishuxingdianshuchenggong":
                return "分配角色属性点数成功";
            case "kaishishengzhang":
                return "开始生长";
            case "kaishijianzao":
                return "开始建造";
            case "zhubanhexingjinhua":
                return "主板核心已进化为第 {0} 级！";
            case "jiagongjiqishengjichenggong":
                return "加工机器升级成功！";
            case "zhizuowupinchenggong":
                return "制作物品成功";
            case "xuexixinjineng":
                return "你的【{0}】学习了新技能【{1}】";
            case "genhuanjineng":
                return "更换技能成功";
            case "kaishishengji":
                return "{0}级{1}开始升级";
            case "dengjijianzaochenggong":
                return "{0}级{1}建造成功";
            case "shengjichenggong":
                return "{0}级{1}升级成功";
            case "yichengshu":
                return "已成熟";
            case "jianzaochenggong":
                return "建造成功";
            case "chexiaojianzao":
                return "撤销建造";
            case "dengjichexiaoshengji":
                return "{0}级{1}撤销升级";
            case "dengjiyibeichaihui":
                return "{0}级{1}已被你拆毁";
            case "yijianshouhuozhiwuchenggong":
                return "一键收获植物成功";
            case "chushouwupingchenggong":
                return "出售物品成功";
            case "zhiwuyibeinichanchu":
                return "植物已被你铲除";
            case "huodechenghao":
                return "获得称号";
            case "jiayuanmingchenggengaichenggong":
                return "家园名称更改成功";
            case "jiayuanmingchengbunengchaoguoqigezifu":
                return "家园名称不能超过七个字符";
            case "jiayuanmingchengbuhefa":
                return "家园名称不合法";
            case "zhuangbeiyejihuochenggong":
                return "装备页{0}激活成功";
            case "qiehuanzhizhuangbeiye":
                return "切换至装备页";
            case "yijingshengjidaodengji":
                return "{0} 已升到 {1} 级。";
            case "zengjiadianwuqidianshu":
                return "{0}增加{1}点武器点数";
            case "chenggongjinjiedao":
                return "成功进阶到";
            case "qiehuanputongshanghaichenggong":
                return "切换普攻伤害类型成功。";
            case "zijibeibierentiaozhan":
                return "自己正被别人挑战";
            case "duifangbeibierentiaozhan":
                return "对方正被别人挑战";
            case "gonghuidengjibuzuwufashiyongjineng":
                return "公会等级不足 {0} 级，无法选择该技能！";
            case "duiyoushengjiweidengji":
                return "队友{0}已升级为{1}级！";
            case "fenpeidianshuchenggong":
                return "武器点数分配成功！";
            case "shengjiweidengji":
                return "{0} 升级为 {1} 级！";
            case "meiyougonghuisaodang":
                return "你没有公会无法进行扫荡!";
            case "shijiepingdaoliaotiandengjixianzhi":
                return "您的等级不足{0}级，无法发送在世界频道发送消息";
            case "yijianbuqicishubuzutishi":
                return "今日一键补齐次数已用完，无法继续补齐。";
            case "goumaizhuangbeixianzhi":
                return "每次最多只能购买{0}个装备";
            case "goumaiwupingxianzhi":
                return "每次最多只能购买{0}个物品";
            case "shengmingzongzhi":
                return "生命总值";
            case "shengmingzongzhimiaosu":
                return "当前最大生命值。";
            case "meimiaohuifuHP":
                return "每秒恢复";
            case "meimiaohuifuHPmiaoshu":
                return "每秒钟可恢复的生命值。";
            case "nengliangzongzhi":
                return "能量总值";
            case "nengliangzongzhimiaoshu":
                return "当前最大能量值。";
            case "meimiaohuifuMP":
                return "每秒回复";
            case "meimiaohuifuMPmiaoshu":
                return "每秒钟可回复的能量值。";
            case "gongjiqingxiang":
                return "攻击倾向";
            case "gongjiqingxiangmiaoshu":
                return "当前最高伤害的攻击力范围。";
            case "fangyunengli":
                return "防御能力";
            case "fangyunenglimiaoshu":
                return "防御减免伤害百分比，分别为物伤减免，火伤减免，冰伤减免，毒伤减免，电伤减免。最大值60%。";
            case "jijiuzhiliao":
                return "急救治疗";
            case "jijiuzhiliaomiaoshu":
                return "当前治疗量的治疗范围。";
            case "liaotiansiliaotishi":
                return "当前无私聊对象，请通过点击玩家名字弹出的菜单中发送私聊进行聊天。";
            case "tiliyiman":
                return "体能已满！";
            case "wufafasongzhaomuxinxi":
                return "当前还未发布过招募信息，无法再次发送。";
            case "chaxunzhuangbeishibai":
                return "查看玩家装备失败！";
            case "zuduizhaomu":
                return "组队招募:“{0}”，点击打开副本进入界面。";
            case "jichengchenggong":
                return "装备继承成功！";
            case "jichengyubeijichengbufu":
                return "继承装备与被继承装备品质或需求等级不符合！";
            case "qingxianshezhizuocezhuangbei":
                return "请先设置左侧装备！";
            case "meiyoukejichengzhuangbei":
                return "当前没有可用于继承的装备！";
            case "meiyoukebeijichengzhuangbei":
                return "当前没有可用于被继承的装备！";
            case "jichengtishi1":
                return "点击左侧图标打开背包，然后选择原始装备。";
            case "jichengtishi2":
                return "点击右侧图标打开背包，然后选择目标装备。";
            case "zaixianshijianbuzu":
                return "您的在线时间不足 {0} ,无法领取奖励!";
            case "meiyouzhizuopeifang":
                return "当前没有制作配方!";
            case "fuwuqiguanbikaifushijian":
                return "服务器已关闭，预计开服时间：\n";
            case "fuwuqiguanbi":
                return "服务器已关闭！";
            case "guanfutishi":
                return "警报！警报！服务器将在{0}后关闭！";
            case "半小时":
                return "半小时";
            case "15分钟":
                return "15分钟";
            case "10分钟":
                return "10分钟";
            case "5分钟":
                return "5分钟";
            case "1分钟":
                return "1分钟";
            case "30秒":
                return "30秒";
            case "10秒":
                return "10秒";
            case "wulifangyu":
                return "物理防御";
            case "huoyanfangyu":
                return "火焰防御";
            case "bingdongfangyu":
                return "冰冻防御";
            case "dusufangyu":
                return "毒素防御";
            case "dianjifangyu":
                return "电击防御";
            case "jianyi1_1":
                return "调整或加强属性分配，提高生命值。";
            case "jianyi1_2":
                return "购买或提升饰品PVP装备。";
            case "jianyi2":
                return "增强防御属性，提高“{0}”克制对手。";
            case "jianyi3_1":
                return "为防御、生命分配更多的属性以发挥近身作战优势。";
            case "jianyi3_2":
                return "强化武器，增强攻击力制造更多的伤害。";
            case "goumaicishubuzu":
                return "当前剩余购可买物品不足{0}个，无法购买!";
            case "MaxTips":
                return "已达到最大等级！";
            case "rechargeBuyError":
                return "充值过程出现异常。";
            case "youkeCantRecharge":
                return "游客帐号不能充值，请绑定帐号。";
            case "RechargeOk":
                return "充值成功，请查收。";
            case "rechargeIniting":
                return "正在初始化，请稍等片刻后购买。";
            case "PurchaseFail_ExistingPurchasePending":
                return "正在购买中, 请耐心等待。";
            case "PurchaseFail_PaymentDeclined":
                return "付款时出现问题。";
            case "PurchaseFail_ProductUnavailable":
                return "购买的商品无效。";
            case "PurchaseFail_PurchasingUnavailable":
                return "购买过程出现异常。";
            case "PurchaseFail_SignatureInvalid":
                return "购买失效, 请重新尝试。";
            case "PurchaseFail_UserCancelled":
                return "您取消了此次购买。";
            case "PurchaseFail_Unknown":
                return "购买过程中出现未知的错误。";
            case "Billingdisabled_google":
                return "付费不可用，请检查您的Google账户是否正确。";
        }
        return string.Empty;
    }

    /// <summary>
    /// Returns format patterns and unit or currency words. nianyueri is written in .NET custom date
    /// and time format syntax: yyyy, MM, dd, HH and mm are specifiers, and any other character,
    /// such as 年 or 년, is copied literally. One DateTime therefore renders with dashes in English
    /// and with date marks in Chinese and Korean.
    /// </summary>
    public static string GetMathematicalStr(string code)
    {
        if (GameDefine.LangueType == GameDefine.ELANGUE_TYPE.ENGLISH)
        {
            switch (code)
            {
                // Two spaces separate the date from the time in all three patterns. HH is the
                // 24-hour specifier, so no AM/PM designator appears in any language.
                case "nianyueri":
                    return "yyyy-MM-dd  HH:mm";
                // yuan, meiyuan and hanyuan are currency names. English spells them out ("yuan",
                // "USD", "South Korean won"), while the Chinese switch returns single short words.
                case "yuan":
                    return "yuan";
                case "meiyuan":
                    return "USD";
                case "hanyuan":
                    return "South Korean won";
            }
        }
        else if (GameDefine.LangueType == GameDefine.ELANGUE_TYPE.KOREAN)
        {
            // fen, miao and zhong have entries only in this Korean switch. In English and Chinese
            // they match nothing, miss the final switch as well, and return string.Empty. GetMiao
            // and GetFen read their unit words from DataManager instead.
            switch (code)
            {
                case "fen":
                    return "분";
                case "miao":
                    return "초";
                case "zhong":
                    return "종";
                // The Korean pattern uses 년, 월 and 일 as literal marks between the same specifiers,
                // so it yields the same digits as the other patterns in a different frame.
                case "nianyueri":
                    return "yyyy년MM월dd일  HH:mm";
                case "yuan":
                    return "원";
                case "meiyuan":
                    return "달러";
                case "hanyuan":
                    return "원화";
            }
        }
        // Chinese patterns and currency names, which also serve as the fallback for any language
        // other than ENGLISH and KOREAN. Only the four shared keys are known here, so fen, miao
        // and zhong return string.Empty.
        switch (code)
        {
            case "nianyueri":
                return "yyyy年MM月dd日  HH:mm";
            case "yuan":
                return "元";
            case "meiyuan":
                return "美元";
            case "hanyuan":
                return "韩元";
        }
        return string.Empty;
    }

    /// <summary>
    /// Builds a unit word from system text 475, fetched through DataManager on every call. In
    /// English the word gains an "s" when secend is greater than 1 and is padded with one space on
    /// each side. With fetched text T, 1 gives " T ", 2 gives " Ts ", and 0 also gives the singular
    /// " T ", since only counts above 1 are plural. Other languages return the fetched text
    /// unpadded and ignore secend.
    /// </summary>
    public static string GetMiao(uint secend, bool toLowercase = true)
    {
        // The lookup runs before the language check, so every language depends on entry 475 being
        // available from DataManager. string.Empty is passed as the second argument.
        string str = DataManager.Inst().GetSystemTextByKey(475, string.Empty);

        if (GameDefine.LangueType == GameDefine.ELANGUE_TYPE.ENGLISH)
        {
            // The "s" is appended before lowercasing, so the suffix ends up lowercase like the
            // rest. The padding spaces keep a number written before or after the word separated
            // from it in English.
            str = " " + (secend > 1 ? str + "s" : str) + " ";
        }

        // ToLower follows the current culture's casing rules. toLowercase defaults to true, so
        // callers get lowercase unless they pass false. Hangul and Chinese characters have no
        // case, so the flag changes nothing for those languages.
        return toLowercase ? str.ToLower() : str;
    }

    /// <summary>
    /// Same steps as GetMiao, using system text 580 and the count min. The count is uint, so no
    /// negative value can reach the plural test: 0 and 1 give the singular form and 2 or more the
    /// plural.
    /// </summary>
    public static string GetFen(uint min, bool toLowercase = true)
    {
        string str = DataManager.Inst().GetSystemTextByKey(580, string.Empty);

        if (GameDefine.LangueType == GameDefine.ELANGUE_TYPE.ENGLISH)
        {
            // For min = 15 in English with fetched text T, the padded plural is " Ts ", which
            // becomes " ts " under the default toLowercase = true.
            str = " " + (min > 1 ? str + "s" : str) + " ";
        }

        return toLowercase ? str.ToLower() : str;
    }

    /// <summary>
    /// Same steps as GetMiao, using system text 579 and the count hour. An hour of 1 keeps the
    /// singular, and an hour of 24 adds the "s".
    /// </summary>
    public static string GetXiaoshi(uint hour, bool toLowercase = true)
    {
        string str = DataManager.Inst().GetSystemTextByKey(579, string.Empty);

        if (GameDefine.LangueType == GameDefine.ELANGUE_TYPE.ENGLISH)
        {
            str = " " + (hour > 1 ? str + "s" : str) + " ";
        }

        return toLowercase ? str.ToLower() : str;
    }

    /// <summary>
    /// Same steps as GetMiao, using system text 578 and the count day. None of the four helpers
    /// caches the fetched word, so each call repeats the DataManager lookup.
    /// </summary>
    public static string GetDay(uint day, bool toLowercase = true)
    {
        string str = DataManager.Inst().GetSystemTextByKey(578, string.Empty);

        if (GameDefine.LangueType == GameDefine.ELANGUE_TYPE.ENGLISH)
        {
            str = " " + (day > 1 ? str + "s" : str) + " ";
        }

        return toLowercase ? str.ToLower() : str;
    }

    /// <summary>
    /// Returns the two elevator messages. Any other key, in any language, ends with string.Empty.
    /// </summary>
    public static string GetSceneTipsStr(string code)
    {
        if (GameDefine.LangueType == GameDefine.ELANGUE_TYPE.ENGLISH)
        {
            switch (code)
            {
                case "diantidida":
                    return "Elevator arrived";
                case "dengdaidianti":
                    return "Wait for elevator";
            }
        }
        else if (GameDefine.LangueType == GameDefine.ELANGUE_TYPE.KOREAN)
        {
            switch (code)
            {
                case "diantidida":
                    return "엘리베이터 도착";
                case "dengdaidianti":
                    return "엘리베이터를 기다린다";
            }
        }
        switch (code)
        {
            case "diantidida":
                return "电梯已抵达";
            case "dengdaidianti":
                return "等待电梯";
        }
        return string.Empty;
    }

    /// <summary>
    /// Returns labels and short texts for UI screens, again by exact key. Several values are
    /// templates: dijiqu, shengyucishu, zhuangbeidengji, kaifangshijian and others hold {n} slots.
    /// A few values carry markup tags or padding spaces, and these belong to the text.
    /// </summary>
    public static string GetUiText(string code)
    {
        if (GameDefine.LangueType == GameDefine.ELANGUE_TYPE.ENGLISH)
        {
            switch (code)
            {
                case "huodechengjiu":
                    return "Achievement Completed";
                case "meirirenwu":
                    return "Daily Tasks";
                case "cunhuo":
                    return "Survive";
                case "beijisha":
                    return "has been killed";
                case "kaiqimianfeibaozangshibai":
                    return "Lockbox opening failed!";
                case "fuli":
                    return "Bounty";
                case "lixianshijian":
                    return "Last Online";
                case "wuqishuxing":
                    return "Weapon attributes";
                case "gongjishuxing":
                    return "Attack attributes";
                case "fangyushuxing":
                    return "Defense attributes";
                case "nengliangshuxing":
                    return "Energy attributes";
                case "qita":
                    return "Other";
                case "shijiu":
                    return "Revive";
                case "fubenzhandou":
                    return "Mission";
                case "huidaojiayuan":
                    return "Return to Homestead";
                case "morishijie":
                    return "Apocalyptic World";
                case "huidaozhucheng":
                    return "Return to Base";
                case "meiyourichangrenwu":
                    return "This sector has no Daily Tasks!";
                // dijiqu takes the sector number as {0}, so formatting with 2 gives "Sector 2" in
                // English. The Chinese and Korean templates put the number between a prefix and a
                // suffix character.
                case "dijiqu":
                    return "Sector {0}";
                case "yiwancheng":
                    return "Completed:";
                case "renwujiangli":
                    return "Task Reward: ";
                case "quanbuzhuangbei":
                    return "Equip All";
                case "yuyinxiaoxi":
                    return "[Voice Message] Open chat to listen";
                case "huodong":
                    return "Events";
                case "baozhang":
                    return "Lockbox";
                case "zhuangpei":
                    return "Equipment";
                case "diduigonghui":
                    return "Rival Guild";
                case "zhongligonghui":
                    return "Neutral Guilds";
                case "yousangonghui":
                    return "Friendly Guilds";
                case "gonghuiming":
                    return "Guild Name";
                case "gonghuiguanxi":
                    return "Guild Relations";
                case "huodongliebiao":
                    return "Event List";
                case "renwutiaojian":
                    return "Task Requirements:";
                case "wancheng":
                    return "Complete";
                case "jieshou":
                    return "Accept";
                case "zhuizong":
                    return "Pursue";
                case "shuxingzonglan":
                    return "Attribute Overview";
                case "gonghui":
                    return "Guild";
                case "zhizao":
                    return "Craft";
                case "zhuangbei":
                    return "Equipment";
                case "haoyou":
                    return "Friends";
                case "juese":
                    return "Character";
                case "beibao":
                    return "Inventory";
                case "moshi":
                    return "World";
                case "tansuo":
                    return "Explore";
                case "jiayuan":
                    return "Home";
                case "juesemingcheng":
                    return "Character Name";
                case "kaishiyouxi":
                    return "Start game";
                case "dianjiwangshangfanye":
                    return "Scroll up to turn page";
                case "dianjiwangxiafanye":
                    return "Scroll down to turn page";
                case "dianjifanyedaodibu":
                    return "Tap to scroll to bottom";
                case "fenjiefanhuansuoyoucailiao":
                    return "Split into constituent materials";
                case "saodangyici":
                    return "Sweep 1 Time";
                case "saodangshici":
                    return "Sweep 10 Times";
                // In English didui, zhongli and youshan end with a space, so a following word
                // stays separate. The Korean and Chinese values have no trailing space.
                case "didui":
                    return "Enemy ";
                case "zhongli":
                    return "Neutral ";
                case "youshan":
                    return "Friendly ";
                case "wuqigongji":
                    return "Weapon Damage";
                case "wuqizhuanjing":
                    return "Weapon Specialization";
                case "shengyufuhuocishu":
                    return "Remaining revivals:";
                // VIPjiashengyufuhuocishu returns the same "VIP + " in all three languages,
                // trailing space included. Text placed after it is therefore separated from the
                // plus sign.
                case "VIPjiashengyufuhuocishu":
                    return "VIP + ";
                case "fuhuocishuyongwan":
                    return "No More Revivals";
                // tiantitishi takes the Stamina gain as {0}. With 1, English reads "Each level
                // passed increases max. Stamina by 1 point."
                case "tiantitishi":
                    return "Each level passed increases max. Stamina by {0} point.";
                // shengyucishu and zhuangbeidengji take a current value and a maximum. The
                // arguments ("2", "5") give "Remaining Times: 2/5" in English and the same 2/5 in
                // Korean and Chinese.
                case "shengyucishu":
                    return "Remaining Times: {0}/{1}";
                case "zhuangbeidengji":
                    return "Equipment Level: {0}/{1}";
                case "chongzhucishu":
                    return "Times Recast: {0}";
                case "yibeilueduo":
                    return "Guild has already been pillaged today!";
                case "gonghuibucunzai":
                    return "Guild does not exist!";
                case "xiaohaodiantineng":
                    return "Consumed {0} Stamina";
                // These list items carry their numbers 7 to 11 as literal text. The switch order
                // here (7, 10, 11, 9, 8) has no effect on display, and a list built from them
                // shows the numbers in whatever order the caller requests the keys.
                case "lingquhaoyoutilicishu":
                    return "7. Claim Stamina gifted by friends {0} times";
                case "fubenfuhuocishu":
                    return "10. {0} revivals in missions";
                case "qiandaojianglibeilv":
                    return "11. Check-in rewards all double";
                case "viphuodongfubentequan":
                    return "9. Unlock VIP only Resource Levels";
                // vipTTdoufanhuan puts a literal % after {0}, and % has no special meaning to
                // string.Format. So 10 gives "8. 10% of Gold spent in the Store refunded in form
                // of TT Beans".
                case "vipTTdoufanhuan":
                    return "8. {0}% of Gold spent in the Store refunded in form of TT Beans";
                case "jishaguaiwu":
                    return "Kill the mutants and occupy the territory";
                case "gonghuijingyanshouji":
                    return "The Guild Ingurgitator can collect large amounts of Guild EXP";
                case "cuihuigonghuizhuangzhi":
                    return "Enemy Guilds can destroy your Ingurgitator.";
                // kaifangshijian takes four slots forming two time ranges. ("12:00", "14:00",
                // "19:00", "21:00") gives "Availability: 12:00-14:00, 19:00-21:00" in English;
                // Korean and Chinese put spaces around the dashes.
                case "kaifangshijian":
                    return "Availability: {0}-{1}, {2}-{3}";
                case "gonghuilingdiguanbi":
                    return "Guild territory closed!";
                case "gonghuilingdikaiqi":
                    return "Guild territory open!";
                // zhaomu and zhao both return "Join" in English but differ in Korean and Chinese,
                // where zhao is the shorter label.
                case "zhaomu":
                    return "Join";
                case "zhao":
                    return "Join";
                case "zaicifasong":
                    return "Send Again";
                case "dangqianditu":
                    return "Current mission";
                case "zhuangbeijicheng":
                    return "Equipment Stat Swap";
                case "zhuangbeijichengshuoming":
                    return "Move attributes from one piece of equipment to another.";
                // vipzengsongcishu takes the VIP level as {0} and the bonus count as {1}.
                // vipzengsongcishu0 has no slots and gives a generic note instead.
                case "vipzengsongcishu":
                    return "(VIP {0} players get {1} bonus claims)";
                case "vipzengsongcishu0":
                    return "(VIP players get bonus claims)";
                case "vipjianglifanbei":
                    return "VIP 5 and above get double rewards!";
                case "jicheng":
                    return "Stat Swap";
                case "jichengxiaoguo":
                    return "Stat Swap Outcome";
                case "zhuangbeidengji2":
                    return "Equipment Level";
                case "yijianzengsong":
                    return "Gift All";
                case "dianjizhizaojuezhanka":
                    return "Tap to craft Showdown Card";
                case "suoyouhaoyoudouzengsongletineng":
                    return "Gifted Stamina to all friends!";
                case "zongzhanji":
                    return "Record";
                case "chakanjiangli":
                    return "See Rewards";
                // Only paimingdijijiangli takes a rank, as {0}. The fixed-range keys cover 6-10,
                // 11-20, 21-50 and 51-100, so ranks below 6 can be labelled only through the {0}
                // form.
                case "paimingdijijiangli":
                    return "Rank {0} Reward";
                case "paimingliudaoshi":
                    return "Rank 6-10 Reward";
                case "paimingshiyidaoershi":
                    return "Rank 11-20 Reward";
                case "paimingeryidaowushi":
                    return "Rank 21-50 Reward";
                case "paimingwuyidaoyibai":
                    return "Rank 51-100 Reward";
                case "zanwuhaoyoukezengsong":
                    return "No friends to gift Stamina!";
                case "xianVIP":
                    return "VIP only";
                case "xuyaotineng":
                    return "Stamina needed";
                case "yujishuaxin":
                    return "Refresh in";
                // firsyfubengongluejiangli takes the reward amount as {0}. The key must be spelled
                // exactly as written here for the lookup to match.
                case "firsyfubengongluejiangli":
                    return "Strategy posting reward: {0} Cash";
                case "publicfbtilibuzu":
                    return "Insufficient Stamina, you won't be able to claim rewards, are you sure you want to start?";
                case "zaixianfuli":
                    return "Online Bounty";
                case "chongzhidingdandaozhangbiaoti":
                    return "Top-up completed!";
                // chongzhidingdandaozhangneirong and chongzhifanlineirong take {0} and {1} side by
                // side, with a space between them only in English. {2} follows as Gold and, in the
                // bonus text, {3} as the bonus Gold.
                case "chongzhidingdandaozhangneirong":
                    return "Topped up {0} {1}, {2} Gold has been added to your account, please check to confirm.";
                case "chongzhifanlibiaoti":
                    return "Top-up Bonus";
                case "chongzhifanlineirong":
                    return "Topped up {0} {1} for {2} Gold. Bonus: {3} Gold.";
                case "wanchengrichanghuodejingyan":
                    return "Complete Daily Tasks to get large amounts of EXP";
                case "gongxijianchi":
                    return "Congratulations! You lasted:";
                case "yihoumai":
                    return "Purchased";
                // In English xiangou begins with a space (" {0} Left"), so 3 gives " 3 Left". The
                // Korean and Chinese templates start with a word and place the number after it.
                case "xiangou":
                    return " {0} Left";
                case "pvpjianyi":
                    return "PVP Tips:";
                case "xianshiqianggouguanbi":
                    return "Limited-time offer ended!";
                case "goumaicishuyongwan":
                    return "Sold out, try again tomorrow!";
                case "xingcunzhe":
                    return "survivor";
                case "xiexia":
                    return "Remove";
                case "zhanlibang":
                    return "Power";
                // The <size> and <color> tags belong to the value in every language and are
                // interpreted by whatever displays it, not by this method. Wording edits must
                // leave each opening tag matched by its closing tag.
                case "shouchongdalibao":
                    return "<size=68>First Top-up</size> <color=#F4D039FF>Giftpack</color>";
                case "qingcongyoucexuanzhezhuangbei":
                    return "Choose the equipment on the right.";
                case "xianshiqianggou":
                    return "Limited Time";
                case "tuichu":
                    return "Exit";
                // fubennandu-putong and fubennandu-mori contain a hyphen, which is an ordinary
                // character in a string case label.
                case "fubennandu-putong":
                    return "Normal";
                case "fubennandu-mori":
                    return "Apocalypse";
                // In English jinqian, wuqicailiao and zhuangbeicailiao are one-word labels, while
                // the Korean and Chinese values are longer phrases. The same label therefore needs
                // more room outside English.
                case "jinqian":
                    return "Money";
                case "wuqicailiao":
                    return "Material";
                case "zhuangbeicailiao":
                    return "Equipment";
                case "shurubiaoqian":
                    return "Enter tag";
            }
        }
        else if (GameDefine.LangueType == GameDefine.ELANGUE_TYPE.KOREAN)
        {
            // Korean UI texts. The numbered VIP items put the enumeration comma 、 after the
            // number, as the Chinese texts do, where English uses "7. ".
            switch (code)
            {
                case "huodechengjiu":
                    return "명예 획득";
                case "meirirenwu":
                    return "매일 임무";
                case "cunhuo":
                    return "생존";
                case "beijisha":
                    return "피살";
                case "kaiqimianfeibaozangshibai":
                    return "무료 보물 열기 실패。";
                case "fuli":
                    return "복지";
                case "lixianshijian":
                    return "오프하인 시간";
                case "wuqishuxing":
                    return "무기속성";
                case "gongjishuxing":
                    return "공격속성";
                case "fangyushuxing":
                    return "방어속성";
                case "nengliangshuxing":
                    return "에너지속성";
                case "qita":
                    return "기타";
                case "shijiu":
                    return "구조";
                case "fubenzhandou":
                    return "던저 전투";
                case "huidaojiayuan":
                    return "홈스테드에 들어가기";
                case "morishijie":
                    return "세계종말";
                case "huidaozhucheng":
                    return "주성에 들어가기";
                case "meiyourichangrenwu":
                    return "이 구에 일상 임무가 없다。";
                case "dijiqu":
                    return "제{0}구";
                case "yiwancheng":
                    return "완성";
                case "renwujiangli":
                    return "임무보상：";
                case "quanbuzhuangbei":
                    return "전부장비";
                case "yuyinxiaoxi":
                    return "[음성]채팅창에 확인";
                case "huodong":
                    return "활동";
                case "baozhang":
                    return "보물";
                case "zhuangpei":
                    return "장착";
                case "diduigonghui":
                    return "적 길드";
                case "zhongligonghui":
                    return "중립 길드";
                case "yousangonghui":
                    return "우호 길드";
                case "gonghuiming":
                    return "길드이름";
                case "gonghuiguanxi":
                    return "길드관계";
                case "huodongliebiao":
                    return "활동리스트";
                case "renwutiaojian":
                    return "임무 조건:";
                case "wancheng":
                    return "완성";
                case "jieshou":
                    return "받기";
                case "zhuizong":
                    return "추격";
                case "shuxingzonglan":
                    return "속성종람";
                case "gonghui":
                    return "길드";
                case "zhizao":
                    return "제조";
                case "zhuangbei":
                    return "장비";
                case "haoyou":
                    return "친구";
                case "juese":
                    return "캐릭터";
                case "beibao":
                    return "가방";
                case "moshi":
                    return "종말";
                case "tansuo":
                    return "탐험";
                case "jiayuan":
                    return "홈스테드";
                case "juesemingcheng":
                    return "캐릭터 이름";
                case "kaishiyouxi":
                    return "게임시작";
                case "dianjiwangshangfanye":
                    return "클릭 뒤로 가기";
                case "dianjiwangxiafanye":
                    return "큭릭 다음 가기";
                case "dianjifanyedaodibu":
                    return "클릭 밑에 가기";
                case "fenjiefanhuansuoyoucailiao":
                    return "분해 모든 재료 반환(소모한 재료 포함)";
                case "saodangyici":
                    return "소탕 한 번";
                case "saodangshici":
                    return "소탕 열 번";
                case "didui":
                    return "적대";
                case "zhongli":
                    return "중립";
                case "youshan":
                    return "우호";
                case "wuqigongji":
                    return "무기데미지";
                case "wuqizhuanjing":
                    return "무기전문";
                case "shengyufuhuocishu":
                    return "남은 부활 횟수:";
                case "VIPjiashengyufuhuocishu":
                    return "VIP + ";
                case "fuhuocishuyongwan":
                    return "부활 횟수 없다";
                case "tiantitishi":
                    return "한급을 진급할 때마다{0}체력 최대상한을 증가한다。";
                case "shengyucishu":
                    return "남은 횟수: {0}/{1}";
                case "zhuangbeidengji":
                    return "장비 등급: {0}/{1}";
                case "chongzhucishu":
                    return "중조 횟수: {0}";
                case "yibeilueduo":
                    return "오늘 다른 길드가 목표 길드를 강탈했다";
                case "gonghuibucunzai":
                    return "목표 길드 존재하지 않다！";
                case "xiaohaodiantineng":
                    return "체력{0}소모";
                case "lingquhaoyoutilicishu":
                    return "7、매일 친구 보내는 체력 받기{0}회";
                case "fubenfuhuocishu":
                    return "10、던저 부활 횟수{0}";
                case "qiandaojianglibeilv":
                    return "11、모든 체크 보상 증가";
                case "viphuodongfubentequan":
                    return "9、오픈VIP전속 탐험 던전";
                case "vipTTdoufanhuan":
                    return "8、상점 구매하면 TT콩{0}%반환";
                case "jishaguaiwu":
                    return "괴물을 죽이고 영지를 점령";
                case "gonghuijingyanshouji":
                    return "긴드 경험 장치가 대량 길드 경험을 회수한다";
                case "cuihuigonghuizhuangzhi":
                    return "적대 길드가게이머의 길드장치를 격파할 수 있다";
                case "kaifangshijian":
                    return "오픈 시간: {0} - {1}  {2} - {3}";
                case "gonghuilingdiguanbi":
                    return "길드 영지 이미 닫았다！";
                case "gonghuilingdikaiqi":
                    return "길드 영지 이미 오픈했다！";
                case "zhaomu":
                    return "파티";
                case "zhao":
                    return "팀";
                case "zaicifasong":
                    return "다시 발송";
                case "dangqianditu":
                    return "현재 파티 던전";
                case "zhuangbeijicheng":
                    return "장비 상속";
                case "zhuangbeijichengshuoming":
                    return "장비속성을 새로운 장비에 장착한다";
                case "vipzengsongcishu":
                    return "(VIP{0}증정{1}회)";
                case "vipzengsongcishu0":
                    return "(VIP게이머 추가 획득 횟수)";
                case "vipjianglifanbei":
                    return "VIP5이상 보상 증가";
                case "jicheng":
                    return "상속";
                case "jichengxiaoguo":
                    return "상속효과";
                case "zhuangbeidengji2":
                    return "장비등급";
                case "yijianzengsong":
                    return "클릭 발송";
                case "dianjizhizaojuezhanka":
                    return "클릭 결투권 제조";
                case "suoyouhaoyoudouzengsongletineng":
                    return "모든친구에게 체력을 발송했다。";
                case "zongzhanji":
                    return "총 전적";
                case "chakanjiangli":
                    return "보상 보기]";
                case "paimingdijijiangli":
                    return "랭킹{0}등 보상";
                case "paimingliudaoshi":
                    return "랭킹6등에서10등까지 보상";
                case "paimingshiyidaoershi":
                    return "랭킹11등에서20등까지 보상";
                case "paimingeryidaowushi":
                    return "랭킹21등에서50등까지 보상";
                case "paimingwuyidaoyibai":
                    return "랭킹51등에서100등까지 보상";
                case "zanwuhaoyoukezengsong":
                    return "잠시 체력 증정할 친구 없다.";
                case "xianVIP":
                    return "한VIP";
                case "xuyaotineng":
                    return "체력 요망";
                case "yujishuaxin":
                    return "예정 갱신";
                case "firsyfubengongluejiangli":
                    return "공략 발표 보상: {0}지폐";
                case "publicfbtilibuzu":
                    return "현재 채력 부족, BOSS드랍한 보상을 받을 수 없다, 진입 확인?？";
                case "zaixianfuli":
                    return "온라인 보상";
                case "chongzhidingdandaozhangbiaoti":
                    return "충전 입금 됐다";
                case "chongzhidingdandaozhangneirong":
                    return "충전{0}{1}, {2}골드 입금됐다, 확인하세요。";
                case "chongzhifanlibiaoti":
                    return "충전 보상";
                case "chongzhifanlineirong":
                    return "충전 {0}{1}，{2}골드。 보상: {3}골드。 받으세요。";
                case "wanchengrichanghuodejingyan":
                    return "일상 임무 완성 시 대량 경험 획득할 수 있다";
                case "gongxijianchi":
                    return "축하한다 견지했다:";
                case "yihoumai":
                    return "구매";
                case "xiangou":
                    return "오늘 남은 {0}";
                case "pvpjianyi":
                    return "PVP건의:";
                case "xianshiqianggouguanbi":
                    return "시간 제한 구매 끝났다！";
                case "goumaicishuyongwan":
                    return "오늘 구매횟수 없어서 내일 오세요！";
                case "xingcunzhe":
                    return "생존자";
                case "xiexia":
                    return "해체";
                case "zhanlibang":
                    return "전력 랭킹";
                case "shouchongdalibao":
                    return "<size=68>첫음 충전 </size><color=#F4D039FF>보상</color>";
                case "qingcongyoucexuanzhezhuangbei":
                    return "오른쪽 가방에 장비를 선택하세요";
                case "xianshiqianggou":
                    return "시간 제한 구매";
                case "tuichu":
                    return "퇴출";
                case "fubennandu-putong":
                    return "보통";
                case "fubennandu-mori":
                    return "종말";
                case "jinqian":
                    return "금전 던전";
                case "wuqicailiao":
                    return "무기재료던전";
                case "zhuangbeicailiao":
                    return "장비재료 던전";
                case "shurubiaoqian":
                    return "상표를 입력하세요";
            }
        }
        // Chinese UI table and final fallback. Its templates use the same {n} slots as the Korean
        // ones, including the 7 to 11 numbering of the VIP items.
        switch (code)
        {
            case "huodechengjiu":
                return "获得成就";
            case "meirirenwu":
                return "每日任务";
            case "cunhuo":
                return "存活";
            case "beijisha":
                return "被击杀";
            case "kaiqimianfeibaozangshibai":
                return "开启免费宝藏失败。";
            case "fuli":
                return "福利";
            case "lixianshijian":
                return "离线时间";
            case "wuqishuxing":
                return "武器属性";
            case "gongjishuxing":
                return "攻击属性";
            case "fangyushuxing":
                return "防御属性";
            case "nengliangshuxing":
                return "能量属性";
            case "qita":
                return "其他";
            case "shijiu":
                return "施救";
            case "fubenzhandou":
                return "副本战斗";
            case "huidaojiayuan":
                return "回到家园";
            case "morishijie":
                return "末日世界";
            case "huidaozhucheng":
                return "回到主城";
            case "meiyourichangrenwu":
                return "该区暂时没有日常任务。";
            case "dijiqu":
                return "第{0}区";
            case "yiwancheng":
                return "已完成";
            case "renwujiangli":
                return "任务奖励：";
            case "quanbuzhuangbei":
                return "全部装备";
            case "yuyinxiaoxi":
                return "[语音消息]请打开聊天界面查看";
            case "huodong":
                return "活动";
            case "baozhang":
                return "宝藏";
            case "zhuangpei":
                return "装配";
            case "diduigonghui":
                return "敌对公会";
            case "zhongligonghui":
                return "中立公会";
            case "yousangonghui":
                return "友善公会";
            case "gonghuiming":
                return "公会名";
            case "gonghuiguanxi":
                return "公会关系";
            case "huodongliebiao":
                return "活动列表";
            case "renwutiaojian":
                return "任务条件:";
            case "wancheng":
                return "完成";
            case "jieshou":
                return "接受";
            case "zhuizong":
                return "追踪";
            case "shuxingzonglan":
                return "属性总览";
            case "gonghui":
                return "公会";
            case "zhizao":
                return "制造";
            case "zhuangbei":
                return "装备";
            case "haoyou":
                return "好友";
            case "juese":
                return "角色";
            case "beibao":
                return "背包";
            case "moshi":
                return "末世";
            case "tansuo":
                return "探索";
            case "jiayuan":
                return "家园";
            case "juesemingcheng":
                return "角色名称";
            case "kaishiyouxi":
                return "开始游戏";
            case "dianjiwangshangfanye":
                return "点击往上翻页";
            case "dianjiwangxiafanye":
                return "点击往下翻页";
            case "dianjifanyedaodibu":
                return "点击翻页到底部";
            case "fenjiefanhuansuoyoucailiao":
                return "分解返还所有材料(包括重铸消耗材料)";
            case "saodangyici":
                return "扫荡一次";
            case "saodangshici":
                return "扫荡十次";
            case "didui":
                return "敌对";
            case "zhongli":
                return "中立";
            case "youshan":
                return "友善";
            case "wuqigongji":
                return "武器伤害";
            case "wuqizhuanjing":
                return "武器专精";
            case "shengyufuhuocishu":
                return "剩余复活次数:";
            case "VIPjiashengyufuhuocishu":
                return "VIP + ";
            case "fuhuocishuyongwan":
                return "复活次数已耗尽";
            case "tiantitishi":
                return "每新进阶一层，增加{0}点体力最大上限。";
            case "shengyucishu":
                return "剩余次数: {0}/{1}";
            case "zhuangbeidengji":
                return "装备等级: {0}/{1}";
            case "chongzhucishu":
                return "重铸次数: {0}";
            case "yibeilueduo":
                return "目标公会今日已被其他公会成员掠夺";
            case "gonghuibucunzai":
                return "目标公会不存在！";
            case "xiaohaodiantineng":
                return "消耗{0}点体能";
            case "lingquhaoyoutilicishu":
                return "7、每日领取好友赠送的体能{0}次";
            case "fubenfuhuocishu":
                return "10、副本复活次数{0}";
            case "qiandaojianglibeilv":
                return "11、所有签到奖励翻倍";
            case "viphuodongfubentequan":
                return "9、开启VIP专属探索副本";
            case "vipTTdoufanhuan":
                return "8、商城购物返还TT豆{0}%";
            case "jishaguaiwu":
                return "击杀怪物占领领地";
            case "gonghuijingyanshouji":
                return "公会经验装置能够收集大量公会经验";
            case "cuihuigonghuizhuangzhi":
                return "敌对公会的玩家能够摧毁你的公会经验装置";
            case "kaifangshijian":
                return "开放时间: {0} - {1}  {2} - {3}";
            case "gonghuilingdiguanbi":
                return "公会领地已经关闭！";
            case "gonghuilingdikaiqi":
                return "公会领地已经开启！";
            case "zhaomu":
                return "组队";
            case "zhao":
                return "组";
            case "zaicifasong":
                return "再次发送";
            case "dangqianditu":
                return "当前组队副本";
            case "zhuangbeijicheng":
                return "装备继承";
            case "zhuangbeijichengshuoming":
                return "转移装备的属性至新的装备之上";
            case "vipzengsongcishu":
                return "(VIP{0}赠送{1}次)";
            case "vipzengsongcishu0":
                return "(VIP玩家有额外的领取次数)";
            case "vipjianglifanbei":
                return "VIP5以上奖励翻倍";
            case "jicheng":
                return "继承";
            case "jichengxiaoguo":
                return "继承效果";
            case "zhuangbeidengji2":
                return "装备等级";
            case "yijianzengsong":
                return "一键赠送";
            case "dianjizhizaojuezhanka":
                return "点击制造决战卡";
            case "suoyouhaoyoudouzengsongletineng":
                return "所有好友都赠送了体能。";
            case "zongzhanji":
                return "总战绩";
            case "chakanjiangli":
                return "查看奖励";
            case "paimingdijijiangli":
                return "排名第{0}奖励";
            case "paimingliudaoshi":
                return "排名第6到第10奖励";
            case "paimingshiyidaoershi":
                return "排名第11到第20奖励";
            case "paimingeryidaowushi":
                return "排名第21到第50奖励";
            case "paimingwuyidaoyibai":
                return "排名第51到第100奖励";
            case "zanwuhaoyoukezengsong":
                return "暂时没有好友可以赠送体能.";
            case "xianVIP":
                return "限VIP";
            case "xuyaotineng":
                return "需要体能";
            case "yujishuaxin":
                return "预计刷新";
            case "firsyfubengongluejiangli":
                return "发表攻略奖励: {0}纸币";
            case "publicfbtilibuzu":
                return "当前体能不足，可能无法领取BOSS的掉落奖励，是否进入？";
            case "zaixianfuli":
                return "在线福利";
            case "chongzhidingdandaozhangbiaoti":
                return "充值订单已到账";
            case "chongzhidingdandaozhangneirong":
                return "充值 {0}{1}, {2}金币 已到账，请查收。";
            case "chongzhifanlibiaoti":
                return "充值返利";
            case "chongzhifanlineirong":
                return "充值 {0}{1}，{2}金币。 返利: {3}金币。 请接收。";
            case "wanchengrichanghuodejingyan":
                return "完成日常任务可获得大量经验";
            case "gongxijianchi":
                return "恭喜您坚持了:";
            case "yihoumai":
                return "已购买";
            case "xiangou":
                return "今日剩余 {0}";
            case "pvpjianyi":
                return "PVP建议:";
            case "xianshiqianggouguanbi":
                return "限时抢购已关闭！";
            case "goumaicishuyongwan":
                return "今日购买次数已用完，请明日再来！";
            case "xingcunzhe":
                return "幸存者";
            case "xiexia":
                return "卸\u3000下";
            case "zhanlibang":
                return "战力榜";
            case "shouchongdalibao":
                return "<size=68>首充 </size><color=#F4D039FF>大礼包</color>";
            case "qingcongyoucexuanzhezhuangbei":
                return "请从右侧背包选择装备";
            case "xianshiqianggou":
                return "限时抢购";
            case "tuichu":
                return "退   出";
            case "fubennandu-putong":
                return "普通";
            case "fubennandu-mori":
                return "末日";
            case "jinqian":
                return "金钱副本";
            case "wuqicailiao":
                return "武器材料副本";
            case "zhuangbeicailiao":
                return "装备材料副本";
            case "shurubiaoqian":
                return "请输入标签";
        }
        return string.Empty;
    }

    /// <summary>
    /// Returns subtitle lines whose keys are full Chinese sentences. A lookup succeeds only for the
    /// exact sentence, punctuation and spacing included, so a key differing by one character, such
    /// as ! in place of the full-width ！, returns string.Empty.
    /// </summary>
    public static string GetSubtitleStr(string code)
    {
        if (GameDefine.LangueType == GameDefine.ELANGUE_TYPE.ENGLISH)
        {
            switch (code)
            {
                case "这是属于你自己的家园":
                    return "This is your Homestead.";
                case "在这里你可以种植资源，兑换材料，加工制造等":
                    return "Here you can plant seeds, buy items, use the Workbench, and more!";
                case "你可以在你的管家处了解家园的主要功能":
                    return "You can learn more about the Homestead by talking to your Homestead Manager.";
                case "在你的加工机器处进行装备制造，属性重铸，材料合成等":
                    return "You can upgrade equipment, recast attributes, and fuse materials at the Workbench.";
                case "在你的农地里种植植物":
                    return "You can plant seeds in the growing area.";
                // This key contains a full-width colon followed by an ASCII space. Both are part
                // of the key and must appear in the caller's string for the match to succeed.
                case "要注意的是： 怪物会从这条路入侵你的家园":
                    return "Beware: this is the route through which mutants will attack.";
                case "你需要在这些底座上建造防御塔来抵御一波又一波的怪物入侵":
                    return "You can build towers on these bases to defend against the endless waves of mutants.";
                case "这就是你的家园":
                    return "Enjoy your new home.";
                case "一直在等待着你的来临":
                    return "I'll be waiting here for you!";
                case "这是一条警戒线！":
                    return "This is the alert line.";
                case "如果怪物冲过界限，防守就会失败":
                    return "If the mutants get past here, your Homestead Defense has failed.";
                case "怪物会从这里进入你的家园":
                    return "The mutants will enter from here.";
                case "赶快去阻止它们吧":
                    return "Stop them as quickly as possible!";
                case "你已来到人类最后的营地":
                    return "You have arrived at The Last Camp.";
                case "怪物正在入侵这里":
                    return "The mutants are attacking!";
                case "立刻拿起你的武器，消灭这些入侵的怪物":
                    return "Ready your weapon and wipe them out.";
                case "如果我们失败，人类将没有未来":
                    return "If we fail it means the end of the human race.";
            }
        }
        else if (GameDefine.LangueType == GameDefine.ELANGUE_TYPE.KOREAN)
        {
            // The Korean lines are keyed by the same Chinese sentences. Changing a sentence means
            // changing its key in all three switches at once; any switch that keeps the old key
            // stops matching the new one.
            switch (code)
            {
                case "这是属于你自己的家园":
                    return "여기는 너 만의 홈스테드다";
                case "在这里你可以种植资源，兑换材料，加工制造等":
                    return "여기에서 너는 식물을 재배할 수 있고 재료를 교환할 수 있고 가공 제조할 수 있다";
                case "你可以在你的管家处了解家园的主要功能":
                    return "집사에게 홈스테드의 주요기능을 알아낼 수 있다";
                case "在你的加工机器处进行装备制造，属性重铸，材料合成等":
                    return "기계를 가공하는 곳에서 장비를 제조하고, 속성을 주조하고 재료를 합성할 수 있다";
                case "在你的农地里种植植物":
                    return "너의 농장에서 식물을 재배한다";
                case "要注意的是： 怪物会从这条路入侵你的家园":
                    return "주의할 것은:괴물들이 이길을 통해서 너의 홈스테드를 공격할 수 있다";
                case "你需要在这些底座上建造防御塔来抵御一波又一波的怪物入侵":
                    return "너는 이 페허에 방어탑을 건설하고 괴물 여러 번의 공격을 막아야 한다.";
                case "这就是你的家园":
                    return "여기는 너의 홈스테드다";
                case "一直在等待着你的来临":
                    return "너는 오는 것을 기다리고 있다";
                case "这是一条警戒线！":
                    return "여기는 한 경계선이다！";
                case "如果怪物冲过界限，防守就会失败":
                    return "만약에 괴물들이 경계선을 넘으면 방수는 실패다";
                case "怪物会从这里进入你的家园":
                    return "괴물은 여기를 통해서 너의 홈스테드에 진입한다";
                case "赶快去阻止它们吧":
                    return "빨리 그들을 막아라";
                case "你已来到人类最后的营地":
                    return "너는 인류 최후의 영지에 왔다";
                case "怪物正在入侵这里":
                    return "괴물들이 여기를 침입하고 있다";
                case "立刻拿起你的武器，消灭这些入侵的怪物":
                    return "무기를 들고 침입하는 괴물을 죽여라";
                case "如果我们失败，人类将没有未来":
                    return "실패하면 인류는 미래가 없다";
            }
        }
        // Every case here returns its own key, so for Chinese this switch only confirms that the
        // sentence is known. An unknown sentence yields string.Empty, not the sentence itself.
        switch (code)
        {
            case "这是属于你自己的家园":
                return "这是属于你自己的家园";
            case "在这里你可以种植资源，兑换材料，加工制造等":
                return "在这里你可以种植资源，兑换材料，加工制造等";
            case "你可以在你的管家处了解家园的主要功能":
                return "你可以在你的管家处了解家园的主要功能";
            case "在你的加工机器处进行装备制造，属性重铸，材料合成等":
                return "在你的加工机器处进行装备制造，属性重铸，材料合成等";
            case "在你的农地里种植植物":
                return "在你的农地里种植植物";
            case "要注意的是： 怪物会从这条路入侵你的家园":
                return "要注意的是： 怪物会从这条路入侵你的家园";
            case "你需要在这些底座上建造防御塔来抵御一波又一波的怪物入侵":
                return "你需要在这些底座上建造防御塔来抵御一波又一波的怪物入侵";
            case "这就是你的家园":
                return "这就是你的家园";
            case "一直在等待着你的来临":
                return "一直在等待着你的来临";
            case "这是一条警戒线！":
                return "这是一条警戒线！";
            case "如果怪物冲过界限，防守就会失败":
                return "如果怪物冲过界限，防守就会失败";
            case "怪物会从这里进入你的家园":
                return "怪物会从这里进入你的家园";
            case "赶快去阻止它们吧":
                return "赶快去阻止它们吧";
            case "你已来到人类最后的营地":
                return "你已来到人类最后的营地";
            case "怪物正在入侵这里":
                return "怪物正在入侵这里";
            case "立刻拿起你的武器，消灭这些入侵的怪物":
                return "立刻拿起你的武器，消灭这些入侵的怪物";
            case "如果我们失败，人类将没有未来":
                return "如果我们失败，人类将没有未来";
        }
        return string.Empty;
    }

    /// <summary>
    /// Returns a short label for an attribute given as an int. The int is compared with
    /// GameDefine.EATTRIBUTE_TYPE members cast to int, so a caller holding the enum casts it before
    /// calling. Any int without a case, negative or out of range, returns string.Empty.
    /// </summary>
    public static string GetAttributeAbbreviateString(int type)
    {
        if (GameDefine.LangueType == GameDefine.ELANGUE_TYPE.ENGLISH)
        {
            switch (type)
            {
                // Casting enum members to int keeps each case label a constant, which a switch
                // label requires. If two members ever shared a value, the duplicate labels would
                // stop this switch compiling.
                case (int)GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_ATTACK:
                    return "Attack";
                case (int)GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_DEFENSE:
                    return "Defense";
                case (int)GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_ENERGY:
                    return "Energy";
                case (int)GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_MASTERY:
                    return "Special";
                // English separates ATTRIBUTE_MIN_DAMAGE ("Damage") from ATTRIBUTE_MAX_DAMAGE
                // ("Max Dmg"), while the Korean and Chinese switches give both the same label. In
                // those languages the two cannot be told apart by label alone.
                case (int)GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_MIN_DAMAGE:
                    return "Damage";
                case (int)GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_MAX_DAMAGE:
                    return "Max Dmg";
                case (int)GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_PRECISION:
                    return "Accuracy";
                case (int)GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_ANGER:
                    return "Crit. Rate";
                case (int)GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_ANGER_PER:
                    return "Crit. Bonus";
                case (int)GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_ELEMENT:
                    return "Elemental";
                // ATTUIBUTE_ is how these enum members are actually named, and the case labels
                // must use that spelling to compile.
                case (int)GameDefine.EATTRIBUTE_TYPE.ATTUIBUTE_CONVERSION:
                    return "Transfer";
                case (int)GameDefine.EATTRIBUTE_TYPE.ATTUIBUTE_FUSION:
                    return "Combine";
                case (int)GameDefine.EATTRIBUTE_TYPE.ATTUIBUTE_PENETRATE:
                    return "Pierce";
                case (int)GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_PHY_DAMAGE:
                    return "Physical Damage";
                case (int)GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_FIRE_DAMAGE:
                    return "Fire Damage";
                case (int)GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_ICE_DAMAGE:
                    return "Ice Damage";
                case (int)GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_POISON_DAMAGE:
                    return "Poison Damage";
                case (int)GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_ELECTRIC_DAMAGE:
                    return "Shock Damage";
                case (int)GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_PHY_RESISTANCE:
                    return "Physical Resistance";
                case (int)GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_FIRE_RESISTANCE:
                    return "Fire Resistance";
                case (int)GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_ICE_RESISTANCE:
                    return "Ice Resistance";
                case (int)GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_POISON_RESISTANCE:
                    return "Poison Resistance";
                case (int)GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_ELECTRIC_RESISTANCE:
                    return "Shock Resistance";
                case (int)GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_HP:
                    return "Health";
                case (int)GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_HP_RECOVERY:
                    return "Health Regen";
                // ATTRIBUTE_ENERGY and ATTRIBUTE_MP both return "Energy" in English. Their Korean
                // and Chinese labels differ from each other.
                case (int)GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_MP:
                    return "Energy";
                case (int)GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_MP_RECOVERY:
                    return "Energy Regen";
                case (int)GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_FIRST_AID:
                    return "Healing";
                // The team attributes take the prefix "Sq." in English, 팀 in Korean and 队伍 in
                // Chinese, and each is a separate enum member with its own case.
                case (int)GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_TEAM_PHY_DAMAGE:
                    return "Sq. Physical Damage";
                case (int)GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_TEAM_FIRE_DAMAGE:
                    return "Sq. Fire Damage";
                case (int)GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_TEAM_ICE_DAMAGE:
                    return "Sq. Ice Damage";
                case (int)GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_TEAM_POISON_DAMAGE:
                    return "Sq. Poison Damage";
                case (int)GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_TEAM_ELECTRIC_DAMAGE:
                    return "Sq. Shock Damage";
                case (int)GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_TEAM_PHY_RESISTANCE:
                    return "Sq. Physical Resistance";
                case (int)GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_TEAM_FIRE_RESISTANCE:
                    return "Sq. Fire Resistance";
                case (int)GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_TEAM_ICE_RESISTANCE:
                    return "Sq. Ice Resistance";
                case (int)GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_TEAM_POISON_RESISTANCE:
                    return "Sq. Poison Resistance";
                case (int)GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_TEAM_ELECTRIC_RESISTANCE:
                    return "Sq. Shock Resistance";
                case (int)GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_TEAM_HP:
                    return "Sq. Health";
                case (int)GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_TEAM_HP_RECOVERY:
                    return "Sq. Health Regen";
                case (int)GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_TEAM_MP:
                    return "Sq. Energy";
                case (int)GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_TEAM_MP_RECOVERY:
                    return "Sq. Energy Regen";
                case (int)GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_TEAM_FIRST_AID:
                    return "Sq. Healing";
                case (int)GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_DIPLOMACY:
                    return "Diplomacy";
                case (int)GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_LUCKY:
                    return "Luck";
                case (int)GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_VITALITY:
                    return "Vitality";
                case (int)GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_KNOWLEDGE:
                    return "Intelligence";
            }
        }
        else if (GameDefine.LangueType == GameDefine.ELANGUE_TYPE.KOREAN)
        {
            // Korean attribute labels. A value missing here would continue to the Chinese switch,
            // which lists the same members.
            switch (type)
            {
                case (int)GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_ATTACK:
                    return "공격";
                case (int)GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_DEFENSE:
                    return "방어";
                case (int)GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_ENERGY:
                    return "에너지";
                case (int)GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_MASTERY:
                    return "무기전문";
                case (int)GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_MIN_DAMAGE:
                    return "무기데미지";
                case (int)GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_MAX_DAMAGE:
                    return "무기데미지";
                case (int)GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_PRECISION:
                    return "정밀도";
                case (int)GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_ANGER:
                    return "폭격확률";
                case (int)GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_ANGER_PER:
                    return "폭격배률";
                case (int)GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_ELEMENT:
                    return "원소효과";
                case (int)GameDefine.EATTRIBUTE_TYPE.ATTUIBUTE_CONVERSION:
                    return "데미지전환";
                case (int)GameDefine.EATTRIBUTE_TYPE.ATTUIBUTE_FUSION:
                    return "데미지용합";
                case (int)GameDefine.EATTRIBUTE_TYPE.ATTUIBUTE_PENETRATE:
                    return "데미지관통";
                case (int)GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_PHY_DAMAGE:
                    return "물리데미지";
                case (int)GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_FIRE_DAMAGE:
                    return "화염데미지";
                case (int)GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_ICE_DAMAGE:
                    return "빙동데미지";
                case (int)GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_POISON_DAMAGE:
                    return "독소데미지";
                case (int)GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_ELECTRIC_DAMAGE:
                    return "전기데미지";
                case (int)GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_PHY_RESISTANCE:
                    return "물리저항";
                case (int)GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_FIRE_RESISTANCE:
                    return "화염저항";
                case (int)GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_ICE_RESISTANCE:
                    return "빙동저항";
                case (int)GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_POISON_RESISTANCE:
                    return "독소저항";
                case (int)GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_ELECTRIC_RESISTANCE:
                    return "전기저항";
                case (int)GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_HP:
                    return "생명";
                case (int)GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_HP_RECOVERY:
                    return "생명회복";
                case (int)GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_MP:
                    return "에너지수치";
                case (int)GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_MP_RECOVERY:
                    return "에너지회복";
                case (int)GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_FIRST_AID:
                    return "응급술";
                case (int)GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_TEAM_PHY_DAMAGE:
                    return "팀물리데미지";
                case (int)GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_TEAM_FIRE_DAMAGE:
                    return "팀화상";
                case (int)GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_TEAM_ICE_DAMAGE:
                    return "팀빙상";
                case (int)GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_TEAM_POISON_DAMAGE:
                    return "팀독상";
                case (int)GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_TEAM_ELECTRIC_DAMAGE:
                    return "팀전기데이지";
                case (int)GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_TEAM_PHY_RESISTANCE:
                    return "팀 물리저항";
                case (int)GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_TEAM_FIRE_RESISTANCE:
                    return "팀화염저항";
                case (int)GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_TEAM_ICE_RESISTANCE:
                    return "팀빙저항";
                case (int)GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_TEAM_POISON_RESISTANCE:
                    return "팀독저항";
                case (int)GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_TEAM_ELECTRIC_RESISTANCE:
                    return "팀전기저항";
                case (int)GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_TEAM_HP:
                    return "팀생명";
                case (int)GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_TEAM_HP_RECOVERY:
                    return "팀회복";
                case (int)GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_TEAM_MP:
                    return "팀에너지";
                case (int)GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_TEAM_MP_RECOVERY:
                    return "팀회복";
                case (int)GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_TEAM_FIRST_AID:
                    return "팀응급";
                case (int)GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_DIPLOMACY:
                    return "외교";
                case (int)GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_LUCKY:
                    return "행운";
                case (int)GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_VITALITY:
                    return "활력";
                case (int)GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_KNOWLEDGE:
                    return "학식";
            }
        }
        // Chinese attribute labels and fallback. This switch lists the same EATTRIBUTE_TYPE
        // members as the two above, so an int that misses the English or Korean switch also misses
        // here and ends as string.Empty.
        switch (type)
        {
            case (int)GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_ATTACK:
                return "攻击";
            case (int)GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_DEFENSE:
                return "防御";
            case (int)GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_ENERGY:
                return "能量";
            case (int)GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_MASTERY:
                return "武器专精";
            case (int)GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_MIN_DAMAGE:
                return "武器伤害";
            case (int)GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_MAX_DAMAGE:
                return "武器伤害";
            case (int)GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_PRECISION:
                return "精准度";
            case (int)GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_ANGER:
                return "暴击几率";
            case (int)GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_ANGER_PER:
                return "暴击倍率";
            case (int)GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_ELEMENT:
                return "元素效果";
            case (int)GameDefine.EATTRIBUTE_TYPE.ATTUIBUTE_CONVERSION:
                return "伤害转化";
            case (int)GameDefine.EATTRIBUTE_TYPE.ATTUIBUTE_FUSION:
                return "伤害融合";
            case (int)GameDefine.EATTRIBUTE_TYPE.ATTUIBUTE_PENETRATE:
                return "伤害穿透";
            case (int)GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_PHY_DAMAGE:
                return "物理伤害";
            case (int)GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_FIRE_DAMAGE:
                return "火焰伤害";
            case (int)GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_ICE_DAMAGE:
                return "冰冻伤害";
            case (int)GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_POISON_DAMAGE:
                return "毒素伤害";
            case (int)GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_ELECTRIC_DAMAGE:
                return "电击伤害";
            case (int)GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_PHY_RESISTANCE:
                return "物理抗性";
            case (int)GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_FIRE_RESISTANCE:
                return "火焰抗性";
            case (int)GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_ICE_RESISTANCE:
                return "冰冻抗性";
            case (int)GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_POISON_RESISTANCE:
                return "毒素抗性";
            case (int)GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_ELECTRIC_RESISTANCE:
                return "电击抗性";
            case (int)GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_HP:
                return "生命值";
            case (int)GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_HP_RECOVERY:
                return "生命恢复";
            case (int)GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_MP:
                return "能量值";
            case (int)GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_MP_RECOVERY:
                return "能量回复";
            case (int)GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_FIRST_AID:
                return "急救术";
            case (int)GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_TEAM_PHY_DAMAGE:
                return "队伍物伤";
            case (int)GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_TEAM_FIRE_DAMAGE:
                return "队伍火伤";
            case (int)GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_TEAM_ICE_DAMAGE:
                return "队伍冰伤";
            case (int)GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_TEAM_POISON_DAMAGE:
                return "队伍毒伤";
            case (int)GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_TEAM_ELECTRIC_DAMAGE:
                return "队伍电伤";
            case (int)GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_TEAM_PHY_RESISTANCE:
                return "队伍物抗";
            case (int)GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_TEAM_FIRE_RESISTANCE:
                return "队伍火抗";
            case (int)GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_TEAM_ICE_RESISTANCE:
                return "队伍冰抗";
            case (int)GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_TEAM_POISON_RESISTANCE:
                return "队伍毒抗";
            case (int)GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_TEAM_ELECTRIC_RESISTANCE:
                return "队伍电抗";
            case (int)GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_TEAM_HP:
                return "队伍生命";
            case (int)GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_TEAM_HP_RECOVERY:
                return "队伍恢复";
            case (int)GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_TEAM_MP:
                return "队伍能量";
            case (int)GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_TEAM_MP_RECOVERY:
                return "队伍回复";
            case (int)GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_TEAM_FIRST_AID:
                return "队伍急救";
            case (int)GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_DIPLOMACY:
                return "外交";
            case (int)GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_LUCKY:
                return "幸运";
            case (int)GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_VITALITY:
                return "活力";
            case (int)GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_KNOWLEDGE:
                return "学识";
        }
        return string.Empty;
    }

    /// <summary>
    /// Returns overview labels, switching directly on CProperty.EPropertyOverview rather than an
    /// int. Unlike the other lookups it has no final Chinese switch. For any language other than
    /// ENGLISH and KOREAN, and for any enum value without a case, it returns string.Empty.
    /// </summary>
    public static string GetPropertyOverviewAbbreviateString(CProperty.EPropertyOverview type)
    {
        if (GameDefine.LangueType == GameDefine.ELANGUE_TYPE.ENGLISH)
        {
            switch (type)
            {
                // The English labels are abbreviated (NRG, Att). Matching uses the enum member, so
                // the label text can be shortened or reworded without affecting the lookup.
                case CProperty.EPropertyOverview.TotalHP:
                    return "Max HP";
                case CProperty.EPropertyOverview.HPReply:
                    return "HP Regen";
                case CProperty.EPropertyOverview.TotalMP:
                    return "Max NRG";
                case CProperty.EPropertyOverview.MPReply:
                    return "NRG Regen";
                case CProperty.EPropertyOverview.WeaponLevel:
                    return "Weapon Level";
                case CProperty.EPropertyOverview.WeaponGrade:
                    return "Weapon Grade";
                case CProperty.EPropertyOverview.AttackTendency:
                    return "Att Orientation";
                case CProperty.EPropertyOverview.DefensiveCapability:
                    return "Defense";
                case CProperty.EPropertyOverview.FirstAid:
                    return "Healing";
            }
        }
        else if (GameDefine.LangueType == GameDefine.ELANGUE_TYPE.KOREAN)
        {
            switch (type)
            {
                case CProperty.EPropertyOverview.TotalHP:
                    return "생명총수치";
                case CProperty.EPropertyOverview.HPReply:
                    return "매초회복";
                case CProperty.EPropertyOverview.TotalMP:
                    return "에너지 총수치";
                case CProperty.EPropertyOverview.MPReply:
                    return "매초회복";
                case CProperty.EPropertyOverview.WeaponLevel:
                    return "무기등급";
                case CProperty.EPropertyOverview.WeaponGrade:
                    return "무기계급";
                case CProperty.EPropertyOverview.AttackTendency:
                    return "공격성향";
                case CProperty.EPropertyOverview.DefensiveCapability:
                    return "방어능력";
                case CProperty.EPropertyOverview.FirstAid:
                    return "응급치료";
            }
        }
        // Reached for a language other than ENGLISH or KOREAN, or for a value neither switch
        // handles. Callers get string.Empty rather than null.
        return string.Empty;
    }
}
