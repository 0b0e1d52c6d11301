using UnityEngine;
/// <summary>
/// 世界交互逻辑
/// </summary>
partial class WorldMsg
{
	/// <summary>
	/// Starts false on every new instance. Because the instance is created once, the flag lives as
	/// long as the singleton does.
	/// </summary>
	bool m_bIsAllDataFinish = false;
	/// <summary>
	/// The constructor is private, so the only way in is through Inst(). Every Bind below therefore
	/// runs once, when the first caller asks for the instance. Nothing here unbinds, so a second
	/// WorldMsg built from inside this class would register every handler a second time.
	/// </summary>
	WorldMsg()
	{
		// Each id is cast to ushort first and then to PUBLIC_AGREEMENT. The value must fit in 16
		// bits; a literal above 65535 would not compile here. The enum value is taken from the
		// number itself, so the handler is keyed by the raw id even if no enum member with that
		// name exists.
		EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21002, UserBaseData);
		// Stamina has two separate ids, one for a cost and one for the current data. Each goes to
		// its own handler, so a change to one handler does not cover the other.
		EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21088, UserCostTiliData);
		EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21090, UserTiliData);
		EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21003, UserWeaponData);
		EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21004, UserClothesData);
		EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21005, ItemData);
		// Sits in the same block as the base, weapon, clothes and item data ids. The order of the
		// Bind calls does not decide the order handlers run; that follows the order the server
		// sends messages in.
		EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21006, UserDataOk);
		// Teammate data and teammate level changes use separate ids. A team update may come in as
		// either message.
		EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21030, RecieveTeammates);
		EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21032, OnTeammatesLevelChange);
		EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21007, AddItem);
		EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21008, DelItem);
		EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21014, OnRecieveTeamInvitation);
		EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21013, OnInvitationFail);
		EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21015, OnInvitationOK);
		EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21016, OnPlayerLeaveTeam);
		EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21017, OnClearTeam);
		EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21018, OnChangeCaptain);
		EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21179, OnTeammateOnline);
		EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21047, OnKickedByCaptain);
		EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21009, ChangeWeapon);
		EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21010, ChangeClothes);
		EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21011, AddClothes);
		EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21012, DeleClothes);
		EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21019, FriendInvitationFailed);
		EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21020, FriendInvitation);
		EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21021, AddFriend);
		EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21022, DelFriend);
		EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21026, UpdateFriendList);
        // Friend base data and the two friend stamina results are bound next to the friend list
        // ids. Their numbers are not in sequence with them, so search by id, not by neighbouring
        // lines, when tracing a message.
        EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21124, FriendBaseData);
        EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21122, GiveFriendTiliOk);
        EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21123, GetFriendTiliOk);
        EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21023, FinishTaskData);
		EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21024, ReceiveTaskData);
		EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21025, NewTaskJoin);
        EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21038, FinishTask);
        // This guild-dismissed id is bound among the task ids, far from the other guild ids
        // further down. Look here too when changing guild handling.
        EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21138, GuildDismissed);
		EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21027, OnReceiveShopData);
		EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21028, OnUpdateShopDate);
		EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21029, OnBuySuccess);
		EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21031, UserExpLevelData);
		EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21036, FubenComplete);
		EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21033, OnUpdateWeaponName);
		// Ids in the 25000 range sit beside the 21000 range but are bound the same way. Several of
		// them carry page or list data: strategy, ranking, PvP and guild member lists.
		EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)25003, GetCopyStrategyPersonal);
		EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)25002, GetCopyStrategyWholePage);
		EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21040, GetPublishStategyResult);
        // Weapon facade has an older id and a newer id, each with its own handler. Both stay
        // bound, so either message from the server is still handled.
        EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21034, OnUpdateWeaponFacade);
        EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21041, OnUpdateWeaponFacadeNew);
		EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21039, PropertyPointChange);
		EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21037, ItemNumChange);
		EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21042, GameOverOpenCount);
		EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21043, ReceiveFubenJiangli);
		EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21035, RemouldResult);
		EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21044, OnChangeMoney);
		EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21045, OnChangeCards);
        EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21077, CleanOut);
        EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21048, OnUserJoinHomeFail);
        EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21052, AddBuilding);
        EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21051, GeneEvolve);
        EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21050, GeneEquipmentChange);
        EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21049, AttributeLevelResult);
		EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21053, UserAchievementData);
		EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21073, UserAchievementFinish);
		EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21113, AchievementDay);
		EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21112, FinishAchievementDay);
		
		EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21054, UserMachineData);
		EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21057, UserAddComposeData);
		EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21058, UserAllComposeData);
		EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21060, UserAttr);
		EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21063, UserAttrResulte);
		EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21059, UserItemLvlResulte);
		EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21055, UserResolveResulte);
		EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21056, UserComposeResulte);
		EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21061, UserSdutySkill);
		EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21062, UserSelectSkill);
		EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21064, CheckInInfo);
		EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21065, CheckInResult);
		EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21067, UpgradeTowerResult);
		EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21068, FinishTowerCreate);
		EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21069, FinishTowerUpgrade);
		EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21074, FinishPlantCreate);
		EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21071, CreateTowerNowFinishResult);
		EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21072, UpgradeTowerNowFinishResult);
		EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21066, CancelTowerOperate);
		EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21070, DestroyTower);
		EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21076, HarvestPlantResult);

		// Harvesting a single plant and harvesting all plants are separate messages with separate
		// handlers.
		EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21085, AllHarvestPlantResult);

		EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21078, SaleResult);
		EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21075, CancelPlantResult);
		
		// Ranking data comes in on a 25000-range id, unlike the nearby home and designation
		// results.
		EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)25004, UserRankingData);
		EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21080, NewDesignation);
		EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21079, ChangeDesignation);
		EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21083, ChangeHomeNameResult);
		EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21081, GetRandomItemFail);
		EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21082, GetExpFail);
		EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21046, ShopRecord);
		EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21084, HomeRewardOk);
		EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21087, OnReceiveHomeShopData);
		EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21092, UpdateEveryDay);
		EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21089, AllVipData);
		EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21091, GetVipSuccess);
		EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21086, UpdateVipData);
		EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21093, EquipActiveSuccess);
		EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21094, EquipChangeSuccess);
		EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21095, WeaponExpAddResult);
		EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21096, WeaponPointChanged);
		EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21097, WeaponAdvancedSuccessed);
		EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21098, WeaponChangedDamageType);
        EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21099, FlopItem);
		EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21101, ChestsGameMoneyResult);
		EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21103, ChestsRMBResult);

		EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21104, AddChannelFuben);
		EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21105, ChannelFubenInfo);
		EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21106, ChannelFubenFull);

		EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21110, ActionFBSumChanged);
		EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21111, OpenActionReward);

		EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21107, SetDiscountPrict);
		EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21108, DiscountSuccess);
		EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21109, LookPlayer);
        // Looking at another player is split across two ids: one for the player and one for their
        // equipment. The two can arrive as separate messages.
        EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21177, LookPlayerEquipMent);

		EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21114, TellTeammateTips);

		EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)25005, RequestPVPData);
		EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21115, PVPIng);
		EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21116, PVPDataOk);
		EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21117, UpdateRongyudian);

		EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21118, OpenPVPCount);

		EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21119, BoxDataOk);
		EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21120, OpenBoxerCount);

        EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21125, IceBreakRewardData);
		EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21121, IceBreakChange);

		EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21127, EmailData);
		EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21128, EmailContent);
		EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21126, HaveEmail);
		EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21129, DeleteEmail);

		EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21130, UserStateChange);

		// These two ids are in the 31000 range, outside the other two ranges used in this file.
		// They still go through the same EventManager binding.
		EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)31002, SendNotice);
		EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)31003, SendWorldPrompt);

		EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21131, MedalResult);
		
		EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21132, RequestGuildBaseData);
		EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21133, RequestGuildAttributeData);
		EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21134, RequestGuildShopData);
		EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21135, ReceiveGuildList);
		EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21136, OnCreateGuildResult);
		EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21137, JoinGuild);
		EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21139, ExitGuild);
		EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21140, ExpelGuild);
		EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21141, ApplyJoinGuild);
		EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21142, CancelApplyJoinGuild);
		EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21143, ApplyJoinGuildAgree);
		EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21144, ApplyJoinGuildRefuse);
		EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21145, InviteJoinGuild);
		EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21146, InviteJoinGuildFeedback);
		EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21147, AmendGuildName);
		EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21148, AmendGuildBoard);
		EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21149, AmendGuildMemberPosition);
		EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21150, PresesMakeWay);
		EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21151, PresesImpeach);
		EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21152, GuildContrubution);
		EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21153, GuildChangeAttribute);
		EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21154, GuildChangeGuildSkill);
		EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21155, BuyGuildItem);
		EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21156, GuildGiftResult);
		EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21157, GuildPlunderResult);
		// Guild member, record, relationship and apply data use 25000-range ids. The guild action
		// results above them use 21000-range ids.
		EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)25006, GuildMemberData);
		EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)25007, GuildRecordData);
		EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)25009, GuildRelationshipData);
		EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)25008, GuildApplyData);
		

		EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21158, GuildTax);
		EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)25010, GuildRankingData);
		EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21159, GuildExpChange);
		EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21160, GuildOccupiedData);
		// This guild zone id is bound apart from the guild block, after tax, ranking, experience
		// and occupied data.
		EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21164, GuildZoneEnterFailed);

		
		EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21161, ActiveData);
		EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21162, ActiveResult);
		EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21163, ActiveChange);
		EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21165, GETActiveJiangli);
		EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21166, GetCodeResult);
		EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21167, OnJoinGuildDekaronFialed);
		EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21168, CheckJoinFbResult);
		// The chest timer updates are bound well after the chest results, with ids 21100 and
		// 21102. The results are 21101 and 21103, so result and timer ids alternate.
		EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21100, UpdateGameMoneyChestsTime);
		EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21102, UpdateRMBChestsTime);
		EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21169, OnJoinPublicFbFail);
		EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21170, GetMedal);
		EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21171, AddPlant);
		EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21172, PublicFubenBoss);
		EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21173, GetGameReward);
		EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21174, AllGameRewardData);
        EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21175, AddEquipSkill);
        EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21176, TenDirectCleanout);
        EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21178, EquipInherit);

        //充值数据
        EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21180, RechargEData);
		
        // 调查问卷
        EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21182, SurveyData);

        // 时空视界
        EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21185, ShijiData);
        // The list data id, 21186, is bound before the add and success ids even though they have
        // lower numbers. The order of Bind calls carries no meaning here.
        EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21186, ShijiAllData);
		EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21183, AddShijiData);
        EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21184, GetShijiSuccess);
        // 通行证
        EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21187, OpenBpxReward);

		// 工会机关
		EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21188, GuildMachineUpLv);
		// 购买订单
		EventManager.Inst().Bind((PUBLIC_AGREEMENT)(ushort)21189, OnPurchaseOrderOK);
	}

	/// <summary>
	/// Holds the single instance created lazily by Inst(). It stays null until the first call.
	/// </summary>
	private static WorldMsg _self = null;
	public static WorldMsg Inst()
	{
		// The null check is what keeps the Bind calls from running more than once through this
		// path.
		if (_self == null)
		{
			// Creating the instance is what subscribes all the handlers. Until some code calls
			// Inst(), server messages with these ids reach no method of this class. Call it early
			// enough that the first player data message is not missed.
			_self = new WorldMsg();
		}
		return _self;
	}
}
