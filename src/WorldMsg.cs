/*
 * Routes server-to-client world messages to handler methods on a single shared WorldMsg instance.
 * The private constructor registers each handler with EventManager.Inst() under a PUBLIC_AGREEMENT
 * message code, covering player data, items, teams, friends, tasks, shops, home buildings, guilds,
 * mail, PvP and more. Inst() creates that instance lazily on its first call, so the registrations
 * happen then and at no other time. A message that arrives before the first Inst() call has no
 * handler from this class. Later calls return the cached instance, so the Bind sequence does not
 * repeat.
 */
using UnityEngine;
/// <summary>
/// 世界交互逻辑
/// </summary>
partial class WorldMsg
{
	/// <summary>
	/// Per-instance flag that is false when Inst() first builds the object; neither the constructor
	/// nor Inst() assigns it afterwards.
	/// </summary>
	bool m_bIsAllDataFinish = false;
	/// <summary>
	/// Implicitly private, so outside this class Inst() is the only route to construction, and
	/// every Bind below runs during that first construction. To handle a new server message, add
	/// one Bind line pairing its PUBLIC_AGREEMENT code with a WorldMsg method; the method must
	/// match the delegate type Bind takes, or the build fails.
	/// </summary>
	WorldMsg()
	{
		// Player-state codes: base data, tili spent, current tili, and the full weapon, cloth and
		// item lists each map to their own handler, so each category is dispatched independently
		// of the others.
		EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_BASE_DATA, UserBaseData);
		EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_TILI_EXPEND_DATA, UserCostTiliData);
		EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_CUR_TILI_DATA, UserTiliData);
		EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_ALL_WEAPON_DATA, UserWeaponData);
		EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_ALL_CLOTH_DATA, UserClothesData);
		EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_ALL_ITEM_DATA, ItemData);
		// UserDataOk listens on a code of its own rather than being called from the per-category
		// handlers above, so it runs only when that code arrives and not as a side effect of any
		// single data message.
		EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_ALL_DATA_OK, UserDataOk);
		// Team list and teammate level changes; the remaining team codes follow after the two item
		// codes.
		EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_REQUEST_TEAM_DATA, RecieveTeammates);
		EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_TEAM_USER_LEVEL_CHANGE, OnTeammatesLevelChange);
		// AddItem and DelItem handle the per-item add and delete messages, while ItemData handles
		// the all-item message bound earlier.
		EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_ADD_ITEM, AddItem);
		EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_DEL_ITEM, DelItem);
		// Invitation received, failed and accepted, then leaving, clearing, captain change,
		// teammate online and kick by captain; each team event has its own code and handler.
		EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_JOIN_TEAM, OnRecieveTeamInvitation);
		EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_JOIN_TEAM_FIAL, OnInvitationFail);
		EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_JOIN_TEAM_OK, OnInvitationOK);
		EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_LEAVE_TEAM, OnPlayerLeaveTeam);
		EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_CLEAR_TEAM, OnClearTeam);
		EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_CHANGE_CAPTAIN, OnChangeCaptain);
		EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_TEAMER_ONLINE, OnTeammateOnline);
		EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_KICK_TEAM, OnKickedByCaptain);
		// Weapon and cloth change codes, plus cloth add and delete; these are per-change messages
		// distinct from the all-weapon and all-cloth lists bound at the top.
		EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_CHANGE_WEAPON, ChangeWeapon);
		EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_CHANGE_CLOTH, ChangeClothes);
		EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_ADD_CLOTH, AddClothes);
		EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_DEL_CLOTH, DeleClothes);
		// Friend codes: invitation failure, incoming invitation, acceptance (bound to AddFriend),
		// deletion, list update, friend base data, and the two tili confirmations for giving to
		// and drawing from a friend.
		EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_JOIN_FRIEND_FIAL, FriendInvitationFailed);
		EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_JOIN_FRIEND, FriendInvitation);
		EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_JOIN_FRIEND_OK, AddFriend);
		EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_DELETE_FRIEND, DelFriend);
		EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_FRIEND_DATA, UpdateFriendList);
        EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_FRIEND_BASE_DATA, FriendBaseData);
        EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_GIVE_FRIEND_TILI_OK, GiveFriendTiliOk);
        EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_DRAW_FRIEND_TILI_OK, GetFriendTiliOk);
        // The completed-task list and the current-task list come as two separate full-data
        // messages, followed by per-event codes for a newly accepted task and a completed one.
        EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_ALL_COMPLETE_TASK_DATA, FinishTaskData);
		EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_ALL_CUR_TASK_DATA, ReceiveTaskData);
		EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_NEW_TASK_OK, NewTaskJoin);
        EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_COMPLETE_TASK, FinishTask);
        // GuildDismissed is bound here, outside the main guild block further down, so a search for
        // guild handlers has to cover both places.
        EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_DISBAND_GUILD, GuildDismissed);
		// Shop data, shop refresh and purchase success each get a handler.
		EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_STORE_DATA, OnReceiveShopData);
		EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_REFRESH_STORE_DATA, OnUpdateShopDate);
		EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_BUY_SHOP_ITEM_OK, OnBuySuccess);
		// Experience and level data, then the completed-fuben list and the weapon-rename result.
		EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_EXP_LEVEL_DATA, UserExpLevelData);
		EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_ALL_COMPLETE_FB_DATA, FubenComplete);
		EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_CHANGE_WEAPON_NAME_RESULT, OnUpdateWeaponName);
		// Strategy data arrives on two SC_DATABASE_TO_CLIENT codes, one personal and one per page,
		// while the result of publishing a strategy comes on a SC_WORLD_TO_CLIENT code; all three
		// are handled by WorldMsg whichever sending side the code names.
		EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_DATABASE_TO_CLIENT_USER_STRATEGY_DATA, GetCopyStrategyPersonal);
		EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_DATABASE_TO_CLIENT_PAGE_STRATEGY_DATA, GetCopyStrategyWholePage);
		EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_PUBLISH_STRATEGY, GetPublishStategyResult);
        // The two weapon-appearance codes, the mode-change result and the new-shape message, go to
        // two different handlers, OnUpdateWeaponFacade and OnUpdateWeaponFacadeNew.
        EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_CHANGE_WEAPON_MODE_RESULT, OnUpdateWeaponFacade);
        EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_WEAPON_SHAPE_NEW, OnUpdateWeaponFacadeNew);
		// ItemNumChange handles the ITEMNUM code, which is separate from the item add, delete and
		// full-list codes; property-point changes come just before it.
		EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_ADD_POINT_CHANGE, PropertyPointChange);
		EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_ITEMNUM, ItemNumChange);
		// Fuben reward info and reward receipt, then the result of the change-extra operation,
		// which goes to RemouldResult.
		EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_FB_REWARD_INFO, GameOverOpenCount);
		EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_RECEIVE_FB_REWARD, ReceiveFubenJiangli);
		EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_CHANGE_EXTRA_RESULT, RemouldResult);
		// Money and card changes each have their own code, so a currency update does not pass
		// through the item handlers.
		EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_CHANGE_MONEY, OnChangeMoney);
		EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_CHANGE_CARD, OnChangeCards);
        // Direct cleanout, a failed home join and a new building. The ten-times cleanout code is
        // bound further down to a different handler, TenDirectCleanout.
        EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_DIRECT_CLEANOUT, CleanOut);
        EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_JOIN_HOME_FIAL, OnUserJoinHomeFail);
        EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_ADD_BUILD, AddBuilding);
        // Gene evolution, gene equipment change and the attribute-level result.
        EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_EVOLVE_GENE, GeneEvolve);
        EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_CHANGE_EQUIPMENT, GeneEquipmentChange);
        EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_ATTIBUTE_LEVEL_RESULT, AttributeLevelResult);
		// Achievement codes: the full achievement list and per-achievement results, then the daily
		// achievement list and a new daily achievement, four handlers in all.
		EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_ALL_ACHIEVEMENT_DATA, UserAchievementData);
		EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_ACHIEVEMENT_RESULT, UserAchievementFinish);
		EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_ALL_DAY_ACHIEVEMENT, AchievementDay);
		EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_NEW_DAY_ACHIEVEMENT, FinishAchievementDay);
		
		// Machine and compose data: machine data, one added compose entry and the full compose
		// list, then item attribute data and its result, item level, resolve and compose results.
		EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_MACHINE_DATA, UserMachineData);
		EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_ADDCOMPOSE, UserAddComposeData);
		EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_ALLCOMPOSE, UserAllComposeData);
		EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_ITEM_ATTR, UserAttr);
		EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_ITEM_ATTR_RESULTE, UserAttrResulte);
		EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_ITEM_LVL, UserItemLvlResulte);
		EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_RESOLVE, UserResolveResulte);
		EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_COMPOSE, UserComposeResulte);
		// Weapon skill learning and weapon skill selection, followed by sign-in info and the
		// sign-in result.
		EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_LEARN_NEW_WEAPON_SKILL, UserSdutySkill);
		EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_CHANGE_WEAPON_SKILL, UserSelectSkill);
		EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_SIGNIN_INFO, CheckInInfo);
		EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_SIGNIN_RESULT, CheckInResult);
		// Home tower and plant flow: upgrade result, tower and upgrade completion, plant
		// completion, the immediate-finish results for building and upgrading, cancel, destroy and
		// single harvest each report on a separate code.
		EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_UPGRAGE_TOWER_RESULT, UpgradeTowerResult);
		EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_COMPLETE_TOWER_RESULT, FinishTowerCreate);
		EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_COMPLETE_TOWER_UPGRAGE, FinishTowerUpgrade);
		EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_COMPLETE_PLANT_RESULT, FinishPlantCreate);
		EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_BUILD_TOWER_NOW_RESULT, CreateTowerNowFinishResult);
		EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_UPGRAGE_TOWER_NOW_RESULT, UpgradeTowerNowFinishResult);
		EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_CANCEL_TOWER, CancelTowerOperate);
		EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_DESTORY_TOWER, DestroyTower);
		EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_HARVEST_PLANT_RESULT, HarvestPlantResult);

		// Harvesting all plants at once uses a code distinct from the single harvest result above,
		// and it goes to AllHarvestPlantResult.
		EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_HOME_ALL_HANVEST_PALNT, AllHarvestPlantResult);

		// Sale result and plant-cancel result.
		EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLT_TO_CLIENT_SALE_GOODS, SaleResult);
		EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_CANCEL_PLANT_RESULT, CancelPlantResult);
		
		// Database-side ranking data, title gain and title change, home-name change result, then
		// failure codes for the random-item and red-paper uses.
		EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_DATABASE_TO_CLIENT_USER_RANKING_DATA, UserRankingData);
		EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_NEW_TITTLE, NewDesignation);
		EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_CHANGE_TITTLE, ChangeDesignation);
		EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_CHANGE_HOME_NAME_RESULT, ChangeHomeNameResult);
		EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_GET_RADOM_FAIL, GetRandomItemFail);
		EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_USE_REDPAPER_FAIL, GetExpFail);
		// Shop record, home reward, store first-page data (bound to OnReceiveHomeShopData) and the
		// daily update message.
		EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_STORE_RECORD, ShopRecord);
		EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_HOME_REWARD_OK, HomeRewardOk);
		EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_STORE_FIRST_PAGE_DATA, OnReceiveHomeShopData);
		EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_UPDATE_EVERY_DAY, UpdateEveryDay);
		// VIP codes: the full VIP data, the VIP reward claim and the VIP update.
		EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_ALL_VIP_DATA, AllVipData);
		EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_GET_VIP_REWARD, GetVipSuccess);
		EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_UPDATE_VIP, UpdateVipData);
		// Equipment page activation and current-page change, then weapon experience, weapon
		// points, advancement and damage-type change results.
		EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_EQUIP_PAGE, EquipActiveSuccess);
		EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_CUR_EQUIP_PAGE, EquipChangeSuccess);
		EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_WEAPON_EXP_ADD, WeaponExpAddResult);
		EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_WEAPON_POINT, WeaponPointChanged);
		EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_WEAPON_ADVANCED_SUCCESS, WeaponAdvancedSuccessed);
		EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_WEAPON_DAMAGE_TYPE_OK, WeaponChangedDamageType);
        // The special reward goes to FlopItem, and the gold and RMB treasure results go to
        // separate chest handlers.
        EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_SPECIAL_REWARD, FlopItem);
		EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_GOLD_TREASURE_OK, ChestsGameMoneyResult);
		EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_RMB_TREASURE_OK, ChestsRMBResult);

		// Public fuben list, its count info and the full-capacity notice, then action fuben count
		// changes and the action reward.
		EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_ALL_PUBLIC_FB, AddChannelFuben);
		EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_PUBLIC_FB_NUM_INFO, ChannelFubenInfo);
		EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_PUBLIC_FB_NUM_MAX, ChannelFubenFull);

		EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_ACTION_FB_NUM_CHANGE, ActionFBSumChanged);
		EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_OPEN_ACTION_REWARD, OpenActionReward);

		// Material discount price and discount success, then the two halves of viewing another
		// player: their user info and their equipment.
		EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_MATERIAL_DISCOUNT_PRICE, SetDiscountPrict);
		EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_MATERIAL_DISCOUNT_SUCCESS, DiscountSuccess);
		EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_FIND_USER_INFO, LookPlayer);
        EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_TARGET_EQUIP, LookPlayerEquipMent);

		// Handler for the request to tell teammate info.
		EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_REQUEST_TELL_TEAMER_INFO, TellTeammateTips);

		// PvP codes: database-side PvP data, the in-progress notice, the data-ready notice, honour
		// points handled by UpdateRongyudian, and the PvP open count.
		EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_DATABASE_TO_CLIENT_USER_PVP_DATA, RequestPVPData);
		EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_PVPING, PVPIng);
		EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_PVP_DATA_OK, PVPDataOk);
		EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_HONOR, UpdateRongyudian);

		EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_OPEN_PVP_COUNT, OpenPVPCount);

		// Boxer data ready and boxer open count.
		EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_BOXER_DATA_OK, BoxDataOk);
		EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_OPEN_BOXER_COUNT, OpenBoxerCount);

        // Ice-break reward data and ice-break changes.
        EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_REQUEST_ICE_BREAK_REWARD, IceBreakRewardData);
		EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_ICE_BREAK_CHANGE, IceBreakChange);

		// Mail codes: the mail list, the content of one mail, a new-mail flag and deletion, four
		// codes mapped to four handlers.
		EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_EMAIL_DATA, EmailData);
		EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_EMAIL_CONTENT, EmailContent);
		EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_IS_HAVE_NEW_EMAIL, HaveEmail);
		EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_DEL_EMAIL, DeleteEmail);

		// User state changes, then the two SC_BROADCAST codes for world notices and prompts.
		EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_USER_STATE, UserStateChange);

		EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_BROADCAST_WORLD_TO_CLIENT_NOTICE, SendNotice);
		EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_BROADCAST_WORLD_TO_CLIENT_PROMPT, SendWorldPrompt);

		// Medal result. The medal-show code near the end of the constructor goes to GetMedal
		// instead.
		EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_MEDAL, MedalResult);
		
		// Main guild block: base, attribute and shop data, the guild list, creation, joining, exit
		// and expulsion, applications and their cancellation, approval or refusal, invitations and
		// feedback, name, board and position edits, leader handover and impeachment, contribution,
		// attribute and skill changes, item purchase, and gift and plunder results.
		EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_REQUEST_GUILD_BASE_DATA, RequestGuildBaseData);
		EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_REQUEST_GUILD_ATTRIBUTE_DATA, RequestGuildAttributeData);
		EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_REQUEST_GUILD_SHOP_DATA, RequestGuildShopData);
		EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_REQUEST_GUILD_DATA, ReceiveGuildList);
		EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_CREATE_GUILD, OnCreateGuildResult);
		EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_JOIN_GUILD, JoinGuild);
		EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_EXIT_GUILD, ExitGuild);
		EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_EXPEL_GUILD, ExpelGuild);
		EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_APPLY_JOIN_GUILD, ApplyJoinGuild);
		EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_CANACEL_APPLY_JOIN_GUILD, CancelApplyJoinGuild);
		EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_APPLY_JOIN_GUILD_AGREE, ApplyJoinGuildAgree);
		EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_APPLY_JOIN_GUILD_REFUSE, ApplyJoinGuildRefuse);
		EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_INVITE_JOIN_GUILD, InviteJoinGuild);
		EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_INVITE_JOIN_GUILD_FEEDBACK, InviteJoinGuildFeedback);
		EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_AMEND_GUILD_NAME, AmendGuildName);
		EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_AMEND_GUILD_BOARD, AmendGuildBoard);
		EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_AMEND_GUILD_MEMBER_POSITION, AmendGuildMemberPosition);
		EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_PRESES_MAKE_WAY, PresesMakeWay);
		EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_PRESES_IMPEACH, PresesImpeach);
		EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_GUILD_CONTRIBUTION, GuildContrubution);
		EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_GUILD_CHANGE_ATTRIBUTE, GuildChangeAttribute);
		EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_GUILD_CHANGE_GUILD_SKILL, GuildChangeGuildSkill);
		EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_BUY_GUILD_ITEM, BuyGuildItem);
		EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_GUILD_GIFT_RESULT, GuildGiftResult);
		EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_GUILD_PLUNDER_RESULT, GuildPlunderResult);
		// Guild member, record, relationship and application lists come on SC_DATABASE_TO_CLIENT
		// codes, unlike the world-side guild codes above.
		EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_DATABASE_TO_CLIENT_GUILD_MEMBER_DATA, GuildMemberData);
		EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_DATABASE_TO_CLIENT_GUILD_RECORD_DATA, GuildRecordData);
		EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_DATABASE_TO_CLIENT_GUILD_RELATIONSHIP_DATA, GuildRelationshipData);
		EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_DATABASE_TO_CLIENT_GUILD_APPLY_DATA, GuildApplyData);
		

		// Guild tax, database-side guild ranking, guild experience change, occupied data, and
		// failure to enter the guild fuben.
		EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_GUILD_TAX, GuildTax);
		EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_DATABASE_TO_CLIENT_GUILD_RANKING_DATA, GuildRankingData);
		EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_GUILD_EXP_CHANGE, GuildExpChange);
		EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_GUILD_RETURN_OCCUPIED_DATA, GuildOccupiedData);
		EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_JOIN_GUILD_FB_FAIL, GuildZoneEnterFailed);

		
		// Activity data, per-user activity data and its changes, and the activity completion
		// reward.
		EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_ACTIVITY_DATA, ActiveData);
		EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_USER_ACTIVITY_DATA, ActiveResult);
		EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_USER_CHANGE_ACTIVITY_DATA, ActiveChange);
		EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_COMPLATE_ACTIVITY, GETActiveJiangli);
		// Miscellaneous results: code check, guild dekaron join failure, fuben join check, timer
		// updates for the gold and RMB chests, public fuben join failure, medal show, another
		// home's plant, public fuben boss search, a game reward and the full game reward data.
		EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_CHECK_CODE, GetCodeResult);
		EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_JOIN_GUILD_DEKARON_FAIL, OnJoinGuildDekaronFialed);
		EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_CHECK_JOIN_FB_RESULT, CheckJoinFbResult);
		EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_AMEND_GOLD_TREASURE_TIME, UpdateGameMoneyChestsTime);
		EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_AMEND_RMB_TREASURE_TIME, UpdateRMBChestsTime);
		EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_JOIN_PUBLIC_FB_FAIL, OnJoinPublicFbFail);
		EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_MEDAL_SHOW, GetMedal);
		EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_OTHER_HOME_PLANT, AddPlant);
		EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_FIND_FB_BOSS_RESULT, PublicFubenBoss);
		EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_GET_GAME_REWARD, GetGameReward);
		EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_ALL_GAME_REWARD_DATA, AllGameRewardData);
        // Equipment skill add, ten-times cleanout and equipment inheritance.
        EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_ADDEQUIP_SKILL, AddEquipSkill);
        EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_TEN_DIRECT_CLEANOUT, TenDirectCleanout);
        EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_EQUIP_INHERIT, EquipInherit);

        //充值数据
        EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_RECHARGE_DATA, RechargEData);
		
        // 调查问卷
        EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_RETURN_PAPER_DATA, SurveyData);

        // 时空视界
        EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_ALL_SHIJI_NUM_DATA, ShijiData);
        // ShijiData takes the Shiji count message while ShijiAllData takes the full Shiji list;
        // adding and collecting Shiji each have their own code.
        EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_ALL_SHIJI_DATA, ShijiAllData);
		EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_ADD_SHIJI, AddShijiData);
        EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_COLLECT_SHIJI, GetShijiSuccess);
        // 通行证
        EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_OPEN_BOX_REWARD, OpenBpxReward);

		// 工会机关
		EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_GUILD_MACHINE_UP_LV, GuildMachineUpLv);
		// 购买订单
		EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_WORLD_TO_CLIENT_PURCHASE_ORDEROK, OnPurchaseOrderOK);
	}

	/// <summary>
	/// The single shared instance. It is null until the first Inst() call, and neither Inst() nor
	/// the constructor resets it.
	/// </summary>
	private static WorldMsg _self = null;
	/// <summary>
	/// Lazy accessor: the first call builds the instance, which runs every Bind in the constructor.
	/// Each later call returns that same object, so the bindings are made once.
	/// </summary>
	public static WorldMsg Inst()
	{
		// This null check is what keeps the Bind sequence from running again on repeat calls.
		if (_self == null)
		{
			_self = new WorldMsg();
		}
		return _self;
	}
}
