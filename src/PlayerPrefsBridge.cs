/*
 * Holds the client's copy of the logged-in player's state and keeps it in step with the server.
 * CreateInstance builds the one shared bridge, and Init registers one handler per SnapshotEnum
 * code with GameClient. Each handler decodes its packet through MessageBridge and then does one of
 * three things: it overwrites fields on the cached accessors, replaces an accessor object
 * wholesale, or merges entries into the per-category InventoryMap stores. Many handlers pass
 * counter updates through the achievement accessor's CheckAchieveFinish and then notify listeners
 * registered per PrefsSnapShotEventType. The remaining public methods read and check that cached
 * state, for example inventory lookups that return live objects or copies, unlock lists built from
 * bit sets, and resource checks made before spending.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;
using static SymmetricPacket;


/// <summary>
/// Single client-side store of player data: server snapshot handlers fill it, and UI code reads it
/// through the accessor properties and helper methods below.
/// </summary>
public class PlayerPrefsBridge{
	/// <summary>
	/// Stays null until CreateInstance runs; every caller that goes through Instance depends on
	/// that call having been made first.
	/// </summary>
	private static PlayerPrefsBridge mInstance = null;
	public static PlayerPrefsBridge Instance{
		get{
			return mInstance;
		}
	}
	
	/// <summary>
	/// Private, so the only way to get a bridge is CreateInstance, which also registers the
	/// snapshot handlers.
	/// </summary>
	private PlayerPrefsBridge(){
	}
	
	//-------------------------自动登陆------------------------//
	public string PlayerPassportAccount = string.Empty;
	public Estring PlayerAccount = string.Empty;
	/// <summary>
	/// Init resets this to false, and SnapshotEnterBotting sets it to true once all entry data has
	/// been stored.
	/// </summary>
	public bool IsEnterBotFinish = false;
	public bool IsRuneInventoryInit = false;
	public bool IsRuneWaterInventoryInit = false;
	public bool IsInResourcesMap = false;
	public bool IsInPVPResourcesMap = false;
	public int PassPortId = 0;    //验证信息
	//---------------------------------------------------//

	#region 不需要持久化数据
	public int CurServerId = 0;
	/// <summary>
	/// Becomes true when a SnapshotAddItem packet of the SpellBook loot type arrives with IsAll
	/// set.
	/// </summary>
	public bool IsSpellBookInvenInit = false;
	/// <summary>
	/// Becomes true when a SnapshotAddItem packet of the FoodSeed loot type arrives with IsAll set.
	/// </summary>
	public bool IsFoodSeedInvenInit = false;
	#endregion

	//将所有数据Accessor进行缓存	
	#region 数据Accessor
	private GamePlayer mPlayerData = new GamePlayer();
	private GuideAccessor mGuideAccessor = new GuideAccessor();
	private MailAccessor mMailAccessor = new MailAccessor();
	private BattleRecordAccessor mBattleRecordAccessor = new BattleRecordAccessor();
	
	/// <summary>
	/// The hero inventory is keyed by hero position, not by config Idx, and AddHero keeps each
	/// hero's HeroPos equal to its key.
	/// </summary>
	private InventoryMap mHerosInventory = new InventoryMap(InventoryMap.InventoryType.Heros);                 //英雄背包
	/// <summary>
	/// Keyed by the food's config Idx, like the item, fruit, seed and spell book inventories, so
	/// each Idx has one entry holding its CurNum.
	/// </summary>
	private InventoryMap mFoodsInventory = new InventoryMap(InventoryMap.InventoryType.Foods);                 //Food背包
	private InventoryMap mSpellBooksInventory = new InventoryMap(InventoryMap.InventoryType.SpellBooks);              //SpellBook背包
	private InventoryMap mItemsInventory = new InventoryMap(InventoryMap.InventoryType.Items);                 //道具背包
	private InventoryMap mFoodFruitsInventory = new InventoryMap(InventoryMap.InventoryType.FoodFruits);        //食材背包
	private InventoryMap mFoodSeedsInventory = new InventoryMap(InventoryMap.InventoryType.FoodSeeds);  			//食材种子背包
	
	/// <summary>
	/// SnapshotEnterBotting replaces this object with the one from the packet, so code that keeps a
	/// reference instead of reading DevelopAccessor again will hold the old instance.
	/// </summary>
	private DevelopAccessor mDevelopAccessor = new DevelopAccessor();          //培养相关
	/// <summary>
	/// Replaced wholesale by SnapshotEnterBotting; kitchen and plant attribute snapshots then edit
	/// whichever instance is current.
	/// </summary>
	private FoodProduceAccessor mFoodProduceAccessor = new FoodProduceAccessor();   //伙食相关
	private CupRaceAccessor mCupRaceAccessor = new CupRaceAccessor();               //杯赛相关
	private GradeRaceAccessor mGradeRaceAccessor = new GradeRaceAccessor();         //定级赛
	/// <summary>
	/// Replaced wholesale by SnapshotDevelopRace; the format and self handlers edit whichever
	/// instance is current when they run.
	/// </summary>
	private DevelopRaceAccessor mDevelopRaceAccessor = new DevelopRaceAccessor();   //培养赛
	private DoubleRaceAccessor mDoubleRaceAccessor = new DoubleRaceAccessor();      //双人赛
	/// <summary>
	/// SnapshotEnterBotting and SnapshotWork copy fields into this instance rather than swapping
	/// it, so fields set by other snapshots, such as SpellBookRecover, survive.
	/// </summary>
	private TrainAccessor mTrainAccessor = new TrainAccessor();						//训练相关	
	private PrestigeAccessor mPrestigeAccessor = new PrestigeAccessor();			//声望相关
	/// <summary>
	/// Replaced by SnapshotExpedition; the format and step snapshots patch the current instance.
	/// </summary>
	private ExpeditionAccessor mExpeditionAccessor = new ExpeditionAccessor();		//远征相关
	/// <summary>
	/// The accessor itself is kept, but SnapshotMysteryStore replaces its MysteryStore child
	/// object.
	/// </summary>
	private StoreAccessor mStoreAccessor = new StoreAccessor();          			//商店相关
	/// <summary>
	/// Replaced by SnapshotRaceGuess; SnapshotRaceGuessSelfChange merges into whichever instance is
	/// current.
	/// </summary>
	private RaceGuessAccessor mRaceGuessAccessor = new RaceGuessAccessor();			//竞猜相关
	/// <summary>
	/// Replaced wholesale by SnapshotRaceList.
	/// </summary>
	private RaceProgressAccessor mRaceProgressAccessor = new RaceProgressAccessor();//进度相关	
	/// <summary>
	/// Replaced wholesale by SnapshotMixAccessor.
	/// </summary>
	private MixAccessor mMixAccessor = new MixAccessor();							//交融相关
	/// <summary>
	/// Replaced wholesale by SnapshotEnterBotting and SnapshotAchieve. SnapshotAchieveSimple and
	/// the CheckAchieveFinish calls in this class use the field, so they act on whichever instance
	/// is current at that moment.
	/// </summary>
	private AchieveAccessor mAchieveAccessor = new AchieveAccessor();				//成就相关
	private RaceHistoryAccessor mRaceHistoryAccessor = new RaceHistoryAccessor();	//赛事集锦相关
	private DungeonMapAccessor mDungeonMapAccessor = new DungeonMapAccessor();	//地下城地图相关
	private TowerAccessor mTowerAccessor = new TowerAccessor();					//通天塔相关
	private SpTrainAccessor mSpTrainAccessor = new SpTrainAccessor();				//特殊训练相关
	private SeasonPassAccessor mSeasonPassAccessor = new SeasonPassAccessor();		//赛季通行证相关
	private AttrAccessor mAttrAccessor = new AttrAccessor();						//属性加成相关
	#endregion

	#region 数据访问
	/// <summary>
	/// Each property returns the current field, so after a snapshot replaces an accessor the next
	/// read gives the new object. SnapshotPlayer only recreates the player object when it is null;
	/// otherwise it overwrites its fields, so references to it stay valid.
	/// </summary>
	public GamePlayer PlayerData{get{return mPlayerData;}}
	public GuideAccessor GuideData{get{return mGuideAccessor;}}
	public MailAccessor MailData{get{return mMailAccessor;}}
	public BattleRecordAccessor BattleRecordAcc{get{return mBattleRecordAccessor;}}	
	public DevelopAccessor DevelopAccessor{get{return mDevelopAccessor;}}
	public FoodProduceAccessor FoodProduceAccessor{get{return mFoodProduceAccessor;}}	
	public CupRaceAccessor CupRaceAccessor{get{return mCupRaceAccessor;}}
	public GradeRaceAccessor GradeRaceAccessor{get{return mGradeRaceAccessor;}}
	public DevelopRaceAccessor DevelopRaceAccessor{get{return mDevelopRaceAccessor;}}
	public DoubleRaceAccessor DoubleRaceAccessor{get{return mDoubleRaceAccessor;}}
	public TrainAccessor TrainAccessor{get{return mTrainAccessor;}}
	public PrestigeAccessor PrestigeAccessor{get{return mPrestigeAccessor;}}
	public ExpeditionAccessor ExpeditionAccessor{get{return mExpeditionAccessor;}}
	public StoreAccessor StoreAccessor{get{return mStoreAccessor;}}
	public RaceGuessAccessor RaceGuessAccessor{get{return mRaceGuessAccessor;}}
	public RaceProgressAccessor RaceProgressAccessor{get{return mRaceProgressAccessor;}}
	public MixAccessor MixAccessor{get{return mMixAccessor;}}
	public AchieveAccessor AchieveAccessor{get{return mAchieveAccessor;}}
	public RaceHistoryAccessor RaceHistoryAccessor{get{return mRaceHistoryAccessor;}}
	public DungeonMapAccessor DungeonMapAccessor{get{return mDungeonMapAccessor;}}
	public TowerAccessor TowerAccessor{get{return mTowerAccessor;}}
	public SpTrainAccessor SpTrainAccessor{get{return mSpTrainAccessor;}}
	public SeasonPassAccessor SeasonPassAccessor{get{return mSeasonPassAccessor;}}
	public AttrAccessor AttrAccessor{get{return mAttrAccessor;}}
	#endregion
	
	/// <summary>
	/// Each call builds a fresh bridge with empty accessors and inventories, publishes it through
	/// Instance and registers its handlers.
	/// </summary>
	public static PlayerPrefsBridge CreateInstance(){
		mInstance = new PlayerPrefsBridge();
		// Handlers are registered only here, after the new bridge is published. Packets that
		// arrive later therefore find Instance set, which C2S_VerifyToken and
		// GetDevelopHeroAllCopy rely on.
		mInstance.Init();
		return mInstance;
	}
	/// <summary>
	/// Binds each SnapshotEnum code to the handler that decodes that packet with
	/// MessageBridge.GetPacket_Snapshot and applies it to this bridge's state.
	/// </summary>
	private void Init(){
		IsEnterBotFinish = false;
		GameClient.Instance.RegisterNetCodeHandlerSnap(SnapshotEnum.SnapshotTime, SnapshotTime);
		GameClient.Instance.RegisterNetCodeHandlerSnap(SnapshotEnum.SnapshotPlayer, SnapshotPlayer);
		GameClient.Instance.RegisterNetCodeHandlerSnap(SnapshotEnum.SnapshotInventory, SnapshotInventory);
		GameClient.Instance.RegisterNetCodeHandlerSnap(SnapshotEnum.SnapshotEnterBotting, SnapshotEnterBotting);
		GameClient.Instance.RegisterNetCodeHandlerSnap(SnapshotEnum.SnapshotPlayerAttribute, SnapshotPlayerAttribute);			
		GameClient.Instance.RegisterNetCodeHandlerSnap(SnapshotEnum.SnapshotPlayerAttributeLong, SnapshotPlayerAttributeLong);
		GameClient.Instance.RegisterNetCodeHandlerSnap(SnapshotEnum.SnapshotAddItem, SnapshotAddItem);		
		GameClient.Instance.RegisterNetCodeHandlerSnap(SnapshotEnum.SnapshotFoodPlantChange, SnapshotFoodPlantChange);
		GameClient.Instance.RegisterNetCodeHandlerSnap(SnapshotEnum.SnapshotAddHero, SnapshotAddHero);	
		GameClient.Instance.RegisterNetCodeHandlerSnap(SnapshotEnum.SnapshotDevelop, SnapshotDevelop);	
		GameClient.Instance.RegisterNetCodeHandlerSnap(SnapshotEnum.SnapshotHeroItem, SnapshotHeroItem);		
		GameClient.Instance.RegisterNetCodeHandlerSnap(SnapshotEnum.SnapshotCareerTransfer, SnapshotCareerTransfer);
		GameClient.Instance.RegisterNetCodeHandlerSnap(SnapshotEnum.SnapshotBattleSimpleProcess, SnapshotBattleSimpleProcess);
		GameClient.Instance.RegisterNetCodeHandlerSnap(SnapshotEnum.SnapshotPlayerName, SnapshotPlayerName);
		GameClient.Instance.RegisterNetCodeHandlerSnap(SnapshotEnum.SnapshotTravel, SnapshotTravel);
		GameClient.Instance.RegisterNetCodeHandlerSnap(SnapshotEnum.SnapshotMail, SnapshotMail);
		GameClient.Instance.RegisterNetCodeHandlerSnap(SnapshotEnum.SnapshotMailDetial, SnapshotMailDetial);
		GameClient.Instance.RegisterNetCodeHandlerSnap(SnapshotEnum.SnapshotBanner, SnapshotBanner);
		GameClient.Instance.RegisterNetCodeHandlerSnap(SnapshotEnum.SnapshotReconnect, SnapshotReconnect);	
		GameClient.Instance.RegisterNetCodeHandlerSnap(SnapshotEnum.SnapshotHeroName, SnapshotHeroName);
		GameClient.Instance.RegisterNetCodeHandlerSnap(SnapshotEnum.SnapshotBookCareer, SnapshotBookCareer);	
		GameClient.Instance.RegisterNetCodeHandlerSnap(SnapshotEnum.SnapshotCupRace, SnapshotCupRace);
		GameClient.Instance.RegisterNetCodeHandlerSnap(SnapshotEnum.SnapshotCupRacePointStage, SnapshotCupRacePointStage);
		GameClient.Instance.RegisterNetCodeHandlerSnap(SnapshotEnum.SnapshotCupRacePosMap, SnapshotCupRacePosMap);      
		GameClient.Instance.RegisterNetCodeHandlerSnap(SnapshotEnum.SnapshotCupRaceKnockoutStage, SnapshotCupRaceKnockoutStage);	
		GameClient.Instance.RegisterNetCodeHandlerSnap(SnapshotEnum.SnapshotCupraceKonockoutGroup, SnapshotCupraceKonockoutGroup);
		GameClient.Instance.RegisterNetCodeHandlerSnap(SnapshotEnum.SnapshotCupRaceKnockoutBattle, SnapshotCupRaceKnockoutBattle);
		GameClient.Instance.RegisterNetCodeHandlerSnap(SnapshotEnum.SnapshotCupRaceRank, SnapshotCupRaceRank);
		// The enum name and handler name differ here: the champion code goes to
		// SnapshotCupRaceChampionList.
		GameClient.Instance.RegisterNetCodeHandlerSnap(SnapshotEnum.SnapshotCupRaceChampion, SnapshotCupRaceChampionList);
		GameClient.Instance.RegisterNetCodeHandlerSnap(SnapshotEnum.SnapshotJuniorRace, SnapshotJuniorRace);
		GameClient.Instance.RegisterNetCodeHandlerSnap(SnapshotEnum.SnapshotGradeRaceFormat, SnapshotGradeRaceFormat);
		GameClient.Instance.RegisterNetCodeHandlerSnap(SnapshotEnum.SnapshotGradeRaceRank, SnapshotGradeRaceRank);
		GameClient.Instance.RegisterNetCodeHandlerSnap(SnapshotEnum.SnapshotJuniorRaceSelf, SnapshotJuniorRaceSelf);
		GameClient.Instance.RegisterNetCodeHandlerSnap(SnapshotEnum.SnapshotGradeRace, SnapshotGradeRace);
		GameClient.Instance.RegisterNetCodeHandlerSnap(SnapshotEnum.SnapshotGradeRaceSelf, SnapshotGradeRaceSelf);
		GameClient.Instance.RegisterNetCodeHandlerSnap(SnapshotEnum.SnapshotDoubleRace, SnapshotDoubleRace);
		GameClient.Instance.RegisterNetCodeHandlerSnap(SnapshotEnum.SnapshotDoubleRaceFormat, SnapshotDoubleRaceFormat);
		GameClient.Instance.RegisterNetCodeHandlerSnap(SnapshotEnum.SnapshotDoubleRaceChampion, SnapshotDoubleRaceChampion);			
		GameClient.Instance.RegisterNetCodeHandlerSnap(SnapshotEnum.SnapshotDoubleRaceKnockoutBattle, SnapshotDoubleRaceKnockoutBattle);			
		// The group code is handled by SnapshotDoubleRaceGroupInfo, and the knockout round code on
		// the next line by SnapshotDoubleRaceKnockoutInfo.
		GameClient.Instance.RegisterNetCodeHandlerSnap(SnapshotEnum.SnapshotDoubleRaceGroup, SnapshotDoubleRaceGroupInfo);	
		GameClient.Instance.RegisterNetCodeHandlerSnap(SnapshotEnum.SnapshotDoubleRaceKnockoutRound, SnapshotDoubleRaceKnockoutInfo);			
		GameClient.Instance.RegisterNetCodeHandlerSnap(SnapshotEnum.SnapshotDoubleRaceGroupBattle, SnapshotDoubleRaceGroupBattle);			
		GameClient.Instance.RegisterNetCodeHandlerSnap(SnapshotEnum.SnapshotDevelopRace, SnapshotDevelopRace);
		GameClient.Instance.RegisterNetCodeHandlerSnap(SnapshotEnum.SnapshotDevelopRaceFormat, SnapshotDevelopRaceFormat);
		GameClient.Instance.RegisterNetCodeHandlerSnap(SnapshotEnum.SnapshotDevelopRaceSelf, SnapshotDevelopRaceSelf);
		GameClient.Instance.RegisterNetCodeHandlerSnap(SnapshotEnum.SnapshotTeamLevelUp, SnapshotTeamLevelUp);	
		GameClient.Instance.RegisterNetCodeHandlerSnap(SnapshotEnum.SnapshotWork, SnapshotWork);
		GameClient.Instance.RegisterNetCodeHandlerSnap(SnapshotEnum.SnapshotWorkFinish, SnapshotWorkFinish);
		GameClient.Instance.RegisterNetCodeHandlerSnap(SnapshotEnum.SnapshotPrestige, SnapshotPrestige);
		GameClient.Instance.RegisterNetCodeHandlerSnap(SnapshotEnum.SnapshotPrestigeQuest, SnapshotPrestigeQuest);
		GameClient.Instance.RegisterNetCodeHandlerSnap(SnapshotEnum.SnapshotTrainLevel, SnapshotTrainLevel);
		GameClient.Instance.RegisterNetCodeHandlerSnap(SnapshotEnum.SnapshotUnlockEventBook, SnapshotUnlockEventBook);	
		GameClient.Instance.RegisterNetCodeHandlerSnap(SnapshotEnum.SnapshotExpedition, SnapshotExpedition);			
		GameClient.Instance.RegisterNetCodeHandlerSnap(SnapshotEnum.SnapshotExpeditionFormat, SnapshotExpeditionFormat);
		GameClient.Instance.RegisterNetCodeHandlerSnap(SnapshotEnum.SnapshotExpeditionStep, SnapshotExpeditionStep);	
		GameClient.Instance.RegisterNetCodeHandlerSnap(SnapshotEnum.SnapshotSpellBookRecover, SnapshotSpellBookRecover);
		GameClient.Instance.RegisterNetCodeHandlerSnap(SnapshotEnum.SnapshotMysteryStore, SnapshotMysteryStore);
		GameClient.Instance.RegisterNetCodeHandlerSnap(SnapshotEnum.SnapshotUnlockBookEvent, SnapshotUnlockBookEvent);	
		GameClient.Instance.RegisterNetCodeHandlerSnap(SnapshotEnum.SnapshotRaceGuess, SnapshotRaceGuess);	
		GameClient.Instance.RegisterNetCodeHandlerSnap(SnapshotEnum.SnapshotRaceGuessSelfChange, SnapshotRaceGuessSelfChange);	
		GameClient.Instance.RegisterNetCodeHandlerSnap(SnapshotEnum.SnapshotMedalBinary, SnapshotMedalBinary);	
		GameClient.Instance.RegisterNetCodeHandlerSnap(SnapshotEnum.SnapshotDecorateBinary, SnapshotDecorateBinary);
		GameClient.Instance.RegisterNetCodeHandlerSnap(SnapshotEnum.SnapshotRaceList, SnapshotRaceList);			
		GameClient.Instance.RegisterNetCodeHandlerSnap(SnapshotEnum.SnapshotMixAccessor, SnapshotMixAccessor);	
		GameClient.Instance.RegisterNetCodeHandlerSnap(SnapshotEnum.SnapshotAchieve, SnapshotAchieve);	
		GameClient.Instance.RegisterNetCodeHandlerSnap(SnapshotEnum.SnapshotAchieveSimple, SnapshotAchieveSimple);	
		GameClient.Instance.RegisterNetCodeHandlerSnap(SnapshotEnum.SnapshotRaceHistory, SnapshotRaceHistory);	
		GameClient.Instance.RegisterNetCodeHandlerSnap(SnapshotEnum.SnapshotRaceHistoryRewarded, SnapshotRaceHistoryRewarded);	
	}
	//-----------------------协议----------------------------//	
	#region 本地->服务器协议
	public void C2S_VerifyToken(){
		// The reply handler is registered on every call and before the send, so the response never
		// arrives with nothing bound to VerifyToken.
		GameClient.Instance.RegisterNetCodeHandlerSym(SymmetricEnum.VerifyToken,S2C_VerifyToken);
		GamePlayer player = Instance.PlayerData;
		// The player index and login token come from the last SnapshotPlayer; the index is
		// narrowed to int for the request.
		IPacket contentBytes = MessageBridge.Instance.C2S_VerifyToken((int)player.PlayerIdx,player.LoginToken);
		GameClient.Instance.SendMessage(contentBytes, false);	
	}
	#endregion
	#region 服务器->本地协议
	/**Token校验返回**/
	private void S2C_VerifyToken(BinaryReader ios){
		// Decodes the VerifyToken reply, which comes on the symmetric channel rather than as a
		// snapshot.
		SymmetricPacket.S2C_VerifyToken msg = MessageBridge.Instance.GetPacket_S2C<SymmetricPacket.S2C_VerifyToken>(SymmetricEnum.VerifyToken,ios);
		//校验如果失败且已经进行游戏
		if(!msg.IsSuccess  
		    && (int)mPlayerData.PlayerIdx > 0
		    && GameLauncher.CurLauncherState == GameLauncher.LauncherState.Playing){
			// A rejected token logs the player out only when a player with a positive PlayerIdx is
			// already in the Playing launcher state. A rejection at any other time changes nothing
			// except the reconnect flag below.
			GameClient.Instance.LoginOutGame();
		}else{
			if( msg.IsSuccess 
			   && UIRootMgr.Instance != null
			   && UIRootMgr.Instance.MessageBox != null
			   && UIRootMgr.Instance.MessageBox.gameObject.activeSelf  
			   && UIRootMgr.Instance.MessageBox.Content == "连接已断开"
			){
				// On success, the message box is closed only if it is visible and still shows the
				// disconnect text; any other message box is left open.
				UIRootMgr.Instance.MessageBox.CloseWindow();
			}
		}
		
		// Cleared on every reply, success or failure, as long as the UI root exists.
		if(UIRootMgr.Instance != null){
			UIRootMgr.Instance.IsReconnecting = false;
		}
	}
	
	/**角色数据快照**/
	private void SnapshotPlayer(BinaryReader ios){
		// Full player snapshot: the server start time and every player field listed below are
		// overwritten from the packet.
		SnapshotPacket.SnapshotPlayer msg = MessageBridge.Instance.GetPacket_Snapshot<SnapshotPacket.SnapshotPlayer>(SnapshotEnum.SnapshotPlayer,ios);
		if(mPlayerData == null){
			mPlayerData = new GamePlayer();
		}
		//同步服务器启动时间
		AppTimer.OriginTime = msg.ServerStartTime;
        // Name, index, currencies, guide step and the bit sets all come from this one packet;
        // other fields of the player object keep their values.
        mPlayerData.Name = msg.Name;
        mPlayerData.PlayerIdx = msg.Idx;
        mPlayerData.Diamond = msg.Diamond;
        mPlayerData.Gold = msg.Gold;
        mPlayerData.Potential = msg.Potential;
        mPlayerData.RechargeFlag = msg.RechargeFlag;
        mPlayerData.FirstChargeState = msg.FirstChargeState;
        // The token stored here is the one C2S_VerifyToken sends later.
        mPlayerData.LoginToken = msg.LoginToken;
        mPlayerData.BirthTime = msg.BirthTime;
        mPlayerData.FinishGuideStep = msg.GuideStep;        
        // Medal and decoration bit sets also arrive here, but unlike SnapshotMedalBinary this
        // handler does not set IsMedalInit.
        mPlayerData.MedalBinary = msg.MedalBinary;        
        mPlayerData.DecorateBinary = msg.DecorateBinary;
        mPlayerData.EquipedDecorateBinary = msg.EquipedDecorateBinary;
        mPlayerData.MobileMonth = msg.MobileMonth;
		mPlayerData.BookEvent = msg.BookEvent;
        // Every field is assigned before the SnapshotRole notification below, so listeners see the
        // whole new player state.
        mPlayerData.CurMedalIdx = msg.MedalIdx;
		//刷新当前角色激活奖励状态，防止非当前角色激活奖励推送
		if(PlatformUtils.EnviormentTy == EnviormentType.Android){
			// The player index doubles as the notification id passed to CancelNotify.
			LocalNotificationManger.CancelNotify((int)mPlayerData.PlayerIdx);
		}
        //触发同步
		OnSnapShotHappend(PrefsSnapShotEventType.SnapshotRole);

		TDebug.Log(string.Format("同步角色成功{0}  名字{1}  金币{2} " , msg.Idx , msg.Name , msg.Gold) );
	}
	/**角色名称快照**/
	private void SnapshotPlayerName(BinaryReader ios){
		SnapshotPacket.SnapshotPlayerName msg = MessageBridge.Instance.GetPacket_Snapshot<SnapshotPacket.SnapshotPlayerName>(SnapshotEnum.SnapshotPlayerName,ios);
		// An empty name is logged as an error and leaves the stored name unchanged and the
		// listeners unnotified.
		if(msg.Name == string.Empty || msg.Name == string.Empty){ 
			TDebug.LogError ("SnapshotPlayerName错误，玩家名为空");
			return;			
		}
        mPlayerData.Name = msg.Name;
		// SnapshotPlayerName listeners fire only after a non-empty name has been stored.
		OnSnapShotHappend(PrefsSnapShotEventType.SnapshotPlayerName);
			
	}
	
	/**远征快照**/
	private void SnapshotTravel(BinaryReader ios){
		// Works in two modes: a full travel sync when OnlyHeroList is false, or a light update
		// that only swaps the hero list.
		SnapshotPacket.SnapshotTravel msg = MessageBridge.Instance.GetPacket_Snapshot<SnapshotPacket.SnapshotTravel>(SnapshotEnum.SnapshotTravel,ios);
		//全量同步
		if(!msg.OnlyHeroList){			
			// Compared before the assignment so the lobby stamina display refreshes only when the
			// value actually changed.
			bool isStaminaChange = !(mDevelopAccessor.TravelStamina == msg.TravelStamina);
			mDevelopAccessor.TravelStamina = msg.TravelStamina;
			mDevelopAccessor.TravelLastStaminaTime = msg.TravelLastStaminaTime;
			if(isStaminaChange){
                if (LobbySceneMainUIMgr.Instance != null)
                    LobbySceneMainUIMgr.Instance.FreshStaminaNum();
            }
			
			// The condition map and progress info are taken from the packet as whole objects.
			mDevelopAccessor.ConditionMap = msg.ConditionMap;
			mDevelopAccessor.TravelProgressInfo = msg.ProgressInfo;

			// Must be tested before MaxTeamLevel is overwritten. For example, stored 10 and packet
			// 11 sets TempStorage's IsTeamLevelUp, while an equal or lower value leaves that flag
			// as it was.
			if (msg.MaxTeamLevel > mDevelopAccessor.MaxTeamLevel) {
				TempStorage.Instance.IsTeamLevelUp = true;
			}
			mDevelopAccessor.MaxTeamLevel = msg.MaxTeamLevel;
			mDevelopAccessor.HistoryTeamLv = msg.HistoryTeamLv;
			// The light branch below writes into TravelProgressInfo, so at least one full sync
			// must have set that object first.
			mDevelopAccessor.IsTravelInit = true;
		}else{
			// Only the hero list inside the existing progress object changes; stamina, conditions
			// and team levels keep their last full-sync values.
			mDevelopAccessor.TravelProgressInfo.HeroList = msg.HeroTravelList;
		}
	}
	
	/**快照登录成功**/
	private void SnapshotEnterBotting(BinaryReader ios){
		// Entry snapshot after login: applies server time, time zone, server id and the main
		// accessors, then starts the purchase system and ends the loading state.
		SnapshotPacket.SnapshotEnterBotting msg = MessageBridge.Instance.GetPacket_Snapshot<SnapshotPacket.SnapshotEnterBotting>(SnapshotEnum.SnapshotEnterBotting,ios);
        mMailAccessor.IsHaveNewMail = msg.IsHaveNewMail;

		//时间同步
		AppTimer.SetCurStamp( msg.ServerTime );
		//时区同步
		AppTimer.SetOffsetHourToUtc( msg.OffsetHourToUtc );
		//当前服务器Id
		CurServerId = msg.CurServerId;

        //角色数据
        mDevelopAccessor = msg.DevelopAccessor;
		// The develop accessor arrives as a whole object that replaces the cached one, so IsInit
		// is set on the new instance.
		mDevelopAccessor.IsInit = true;
        //伙食数据
        mFoodProduceAccessor = msg.FoodProduceAccessor;
		
		//成就数据
		mAchieveAccessor = msg.AchieveAccessor;
		
		//训练数据
		mTrainAccessor.TotalWorkTime = msg.TrainAccessor.TotalWorkTime;
		// Only the work fields are copied, so the existing train accessor and its train levels and
		// recover data stay in place.
		mTrainAccessor.WorkMap = msg.TrainAccessor.WorkMap;
		mTrainAccessor.WorkUnlock = msg.TrainAccessor.WorkUnlock;

		//商店数据
		mStoreAccessor.MysteryStore.NextFreshTime = msg.MysteryStoreNextFreshTime;

        // Set only after all entry data above has been stored.
        IsEnterBotFinish = true;

		//初始化支付系统
		UIExtend.CheckAddComponent<PurchaseMgr>(GameClient.Instance.gameObject);
		// The purchase init callback ignores its result code.
		Action<int> afterInitBackFun = (result)=>{
			return;
		};
		// Relies on the PurchaseMgr component attached to the GameClient object just above.
		PurchaseMgr.Instance.InitPurchaser( afterInitBackFun );

		// Tells the lobby that entry is complete and clears the UI loading flag.
		LobbySceneMainUIMgr.SendEnterBottingOver = true;
		UIRootMgr.Instance.IsLoading = false;
	}
	
	/**快照角色属性**/
	private void SnapshotPlayerAttribute(BinaryReader ios){
		// Attributes is an int array whose slot meanings depend on Type; each case reads only the
		// slots it needs and indexes them directly, expecting the server to send them.
		SnapshotPacket.SnapshotPlayerAttribute msg = MessageBridge.Instance.GetPacket_Snapshot<SnapshotPacket.SnapshotPlayerAttribute>(SnapshotEnum.SnapshotPlayerAttribute,ios);
        long beforeProp = 0;
        long afterProp = 0;
		switch(msg.Type){
            // For Diamond, slot 0 is the new total and slot 1 is the UseDiamond achievement
            // counter, which is applied only when positive.
            case PlayerAttribute.Diamond:
                beforeProp = mPlayerData.Diamond;
                mPlayerData.Diamond = msg.Attributes[0];
				if(msg.Attributes[1] > 0){
					// The counter is written inside the callback passed to CheckAchieveFinish, as
					// with every achievement counter in this class. If that callback is not
					// invoked, the stored counter keeps its old value.
					mAchieveAccessor.CheckAchieveFinish(CAchievement.ConEnum.UseDiamond,0, delegate() {
						mAchieveAccessor.UseDiamond = msg.Attributes[1];
					});
				}
                afterProp = mPlayerData.Diamond;
                break;
            case PlayerAttribute.Potential:
                mPlayerData.Potential = msg.Attributes[0];
                afterProp = mPlayerData.Potential;
                break;

            // IsSetName needs no local change. Types with no case are also ignored, but the
            // top-bar refresh and the log below still run for them.
            case PlayerAttribute.IsSetName:
                //nothing to do
                break;
            case PlayerAttribute.HaveNewMail:
                mMailAccessor.IsHaveNewMail = msg.Attributes[0] > 0;
				break;
            // For RechargeBuy, slot 0 is the recharge flag and slot 1 is the diamond amount of the
            // latest purchase.
            case PlayerAttribute.RechargeBuy:
                mPlayerData.RechargeFlag = msg.Attributes[0];
				//-------------------记录上次充值的金额-------------------------
				int lastBuy = msg.Attributes[1];
				mPlayerData.LastRechargeDiamond = lastBuy;
				break;
			// For the kitchen, slot 0 is exp, slot 1 is level, slot 2 is the Cook counter and slot
			// 3 is the CookEvent counter.
			case PlayerAttribute.FoodKitchenExp:                               //厨房经验
				mFoodProduceAccessor.KitchenExp = msg.Attributes[0];
				// Compared with the stored level before it is written. For example, stored 3 and
				// packet 4 takes the level-up path, while packet 3 just stores the value.
				bool isLevelUp = msg.Attributes[1] > mFoodProduceAccessor.KitchenLevel;
				if (isLevelUp) {
					// On level-up, the new level is set through the KitchenLevel achievement
					// callback, and SnapshotFoodKitchenLv listeners are then notified.
					mAchieveAccessor.CheckAchieveFinish(CAchievement.ConEnum.KitchenLevel,0, delegate() {
						mFoodProduceAccessor.KitchenLevel = msg.Attributes[1];
					});
					OnSnapShotHappend(PrefsSnapShotEventType.SnapshotFoodKitchenLv);
				}else {
					mFoodProduceAccessor.KitchenLevel = msg.Attributes[1];
				}
				if(msg.Attributes[2] > 0){
					mAchieveAccessor.CheckAchieveFinish(CAchievement.ConEnum.Cook,0, delegate() {
						mAchieveAccessor.Cook = msg.Attributes[2];
					});
				}
				if(msg.Attributes[3] > 0){
					mAchieveAccessor.CheckAchieveFinish(CAchievement.ConEnum.CookEvent,0, delegate() {
						mAchieveAccessor.CookEvent = msg.Attributes[3];
					});
				}
                break;
			case PlayerAttribute.FoodPlantExp:                                 //种植经验
				// For plants, slot 0 is the plant type and also the achievement parameter, slot 1
				// is exp, slot 2 is level and slot 3 is the PlantEvent counter.
				CFoodSeed.PlantEnum type = (CFoodSeed.PlantEnum)msg.Attributes[0];
				// An unknown plant type is skipped for level and exp, but Attributes[3] is still
				// checked below.
				if (mFoodProduceAccessor.FoodPlantDic.ContainsKey(type)) {
					mAchieveAccessor.CheckAchieveFinish(CAchievement.ConEnum.PlantLevel,msg.Attributes[0], delegate() {
						mFoodProduceAccessor.FoodPlantDic[type].Level = msg.Attributes[2];
					});
					// Exp is written directly, while the level goes through the PlantLevel
					// achievement callback.
					mFoodProduceAccessor.FoodPlantDic[type].Exp = msg.Attributes[1];
				}
				// Attributes[3] carries the PlantEvent counter, separate from the plant level
				// above.
				if(msg.Attributes[3] > 0){
					mAchieveAccessor.CheckAchieveFinish(CAchievement.ConEnum.PlantEvent,0, delegate() {
						mAchieveAccessor.PlantEvent = msg.Attributes[3];
					});
				}
				break;
			case PlayerAttribute.Prestige:									//声望
				// Slots 0 to 2 go to SetPrestige, which runs only inside the PrestigeLevel
				// callback; slot 0 is also that check's parameter.
				mAchieveAccessor.CheckAchieveFinish(CAchievement.ConEnum.PrestigeLevel,msg.Attributes[0], delegate() {
					mPrestigeAccessor.SetPrestige(msg.Attributes[0], msg.Attributes[1], msg.Attributes[2]);
				});
				break;
			case PlayerAttribute.MysteryBuyStatus:							//神秘商店
				// Slot 0 is the mystery store buy status and slot 1 is the StoreBuy counter.
				mStoreAccessor.MysteryStore.BuyStatus = msg.Attributes[0];
				if(msg.Attributes[1] > 0){
					mAchieveAccessor.CheckAchieveFinish(CAchievement.ConEnum.StoreBuy,0, delegate() {
						mAchieveAccessor.StoreBuy = msg.Attributes[1];
					});
				}
				break;
			case PlayerAttribute.BookEvent:									//随机事件
				// A positive event id also opens the random event window with that id; zero or a
				// negative value is just stored.
				mPlayerData.BookEvent = msg.Attributes[0];
				if(mPlayerData.BookEvent > 0){
					UIRootMgr.Instance.OpenWindow<Window_RandomEvent>(WinName.Window_RandomEvent,CloseUIEvent.None).OpenWindow(mPlayerData.BookEvent);
				}
				break;
			case PlayerAttribute.MedalIdx:									//勋章
				// Stores the medal index and notifies SnapshotPlayerMedal listeners.
				mPlayerData.CurMedalIdx = msg.Attributes[0];
				OnSnapShotHappend(PrefsSnapShotEventType.SnapshotPlayerMedal);
				break;
		}
		
		//刷新全局界面
        if(LobbySceneMainUIMgr.Instance != null)
            LobbySceneMainUIMgr.Instance.FreshTopRoleInfo();
		// The log checks each slot against the array length, so short arrays print 0 here instead
		// of throwing.
		TDebug.Log(string.Format("同步角色属性|类型:{0},值1:{1},值2:{2},值3:{3}" , msg.Type ,msg.Attributes.Length > 0 ? msg.Attributes[0] : 0 ,
		        msg.Attributes.Length > 1 ? msg.Attributes[1] : 0 , msg.Attributes.Length > 2 ? msg.Attributes[2] : 0 ));
    }
	
	/**快照角色属性2**/
	private void SnapshotPlayerAttributeLong(BinaryReader ios){
		// Same slot scheme as SnapshotPlayerAttribute but with long values; the types handled here
		// are listed in the cases below.
		SnapshotPacket.SnapshotPlayerAttributeLong msg = MessageBridge.Instance.GetPacket_Snapshot<SnapshotPacket.SnapshotPlayerAttributeLong>(SnapshotEnum.SnapshotPlayerAttributeLong,ios);
		long beforeProp = 0;
		long afterProp = 0;
		switch(msg.Type){
			case PlayerAttribute.Gold:
				beforeProp = mPlayerData.Gold;
				// Gold is stored as int, so slot 0 is narrowed. Slot 1 is the AddGold counter and
				// slot 2 is the UseGold counter, each applied only when positive.
				mPlayerData.Gold = (int)msg.Attributes[0];
				if(msg.Attributes[1] > 0){
					mAchieveAccessor.CheckAchieveFinish(CAchievement.ConEnum.AddGold,0, delegate() {						
						mAchieveAccessor.AddGold = msg.Attributes[1];
					});
				}
				if(msg.Attributes[2] > 0){
					mAchieveAccessor.CheckAchieveFinish(CAchievement.ConEnum.UseGold,0, delegate() {						
						mAchieveAccessor.UseGold = msg.Attributes[2];
					});
				}
				afterProp = mPlayerData.Gold;
				break;
			case PlayerAttribute.GuideStep:
				mPlayerData.FinishGuideStep = msg.Attributes[0];
				break;
			case PlayerAttribute.VIPTime:				//VIP到期时间
				// Slot 0 is stored as VipTime unchanged.
				mPlayerData.VipTime = msg.Attributes[0];
				break;
			case PlayerAttribute.TravelStamina:			//远征体力
				// Stamina is narrowed to int and slot 1 goes to TravelLastStaminaTime; the lobby
				// counter refreshes whenever the lobby UI exists.
				mDevelopAccessor.TravelStamina = (int)msg.Attributes[0];
				mDevelopAccessor.TravelLastStaminaTime = msg.Attributes[1];
				if(LobbySceneMainUIMgr.Instance != null){
					LobbySceneMainUIMgr.Instance.FreshStaminaNum();
				}
				break;
			default:
				// Any type not handled here is logged as an error and changes nothing.
				TDebug.LogErrorFormat("错误的long类型:{0}", msg.Type.ToString());
				break;
		}
		TDebug.Log(string.Format("同步角色属性Long|类型:{0},值1:{1},值2:{2}" , msg.Type ,msg.Attributes.Length > 0 ? msg.Attributes[0] : 0 ,
		                         msg.Attributes.Length > 1 ? msg.Attributes[1] : 0 ));
	}

	/**快照角色时间**/
	private void SnapshotTime(BinaryReader ios){
		SnapshotPacket.SnapshotTime msg = MessageBridge.Instance.GetPacket_Snapshot<SnapshotPacket.SnapshotTime>(SnapshotEnum.SnapshotTime,ios);
		// The server stamp is applied only when GameClient.UseServerTime is set; otherwise the
		// packet is read and dropped.
		if(GameClient.UseServerTime){
			AppTimer.SetCurStamp( msg.time );
		}
	}
	
	/**快照英雄道具**/
	private void SnapshotHeroItem(BinaryReader ios){
		// Partial hero update, where PartEnum selects which part of the hero the packet carries.
		SnapshotPacket.SnapshotHeroItem msg = MessageBridge.Instance.GetPacket_Snapshot<SnapshotPacket.SnapshotHeroItem>(SnapshotEnum.SnapshotHeroItem,ios);
		
		// Uses the live stored hero so edits apply in place. An unknown position, or a stored hero
		// with Idx 0, logs an error and abandons the whole update.
		HeroItem targetHero = GetHeroByPosInInventoryNoCopy(msg.HeroPos);
		if(targetHero == null){
			TDebug.LogErrorFormat("S2C_SnapshotHeroItem失败,英雄不存在| Pos:{0}" , msg.HeroPos);
			return;
		}
		//等级装修
		if(msg.PartEnum == HeroItem.HeroItemPartEnum.LevelUp){		
			targetHero.CurLevel = msg.Level;
			targetHero.CurExp = msg.Exp;
			targetHero.PromFakeMap = msg.PromDic;
			// Stores the edited hero again at the same position through AddHero, which also
			// rewrites its HeroPos.
			AddHero(targetHero,msg.HeroPos);
			OnSnapShotHappend(PrefsSnapShotEventType.SnapshotHeroDevelop);
			
			// For LevelUp, ParamList slot 0 is the Feed counter and slot 1 is the FeedEvent
			// counter; each is applied only when positive.
			if(msg.ParamList[0] > 0){
				mAchieveAccessor.CheckAchieveFinish(CAchievement.ConEnum.FeedHero,0, delegate() {
					//喂食豪华大餐
					mAchieveAccessor.Feed = msg.ParamList[0];
				});
			}
			if(msg.ParamList[1] > 0){
				mAchieveAccessor.CheckAchieveFinish(CAchievement.ConEnum.FeedEvent,0, delegate() {
					//触发喂食能量
					mAchieveAccessor.FeedEvent = msg.ParamList[1];
				});
			}
		}else if(msg.PartEnum == HeroItem.HeroItemPartEnum.Spell){
			// For the Spell part, the attack spells, passive spell books and talent books are
			// replaced as whole lists.
			targetHero.AtkSpellList = msg.AtkSpellList;
			targetHero.SpellBooks = msg.PassiveSpellList;
			targetHero.TalentBooks = msg.PassiveTalentList;
			AddHero(targetHero,msg.HeroPos);
			OnSnapShotHappend(PrefsSnapShotEventType.SnapshotHeroSpell);
			
			// Slot 0 is the StudySpell counter and slot 1 is the StudyBook counter.
			if(msg.ParamList[0] > 0){
				mAchieveAccessor.CheckAchieveFinish(CAchievement.ConEnum.StudySpell,0, delegate() {
					//魔法学习
					mAchieveAccessor.StudySpell = msg.ParamList[0];
				});
			}
			if(msg.ParamList[1] > 0){
				mAchieveAccessor.CheckAchieveFinish(CAchievement.ConEnum.StudyBook,0, delegate() {
					//书籍学习
					mAchieveAccessor.StudyBook = msg.ParamList[1];
				});
			}
		}else if(msg.PartEnum == HeroItem.HeroItemPartEnum.AfterTrain){
			// AfterTrain updates the train count and promotion map; unlike the other two parts, it
			// fires no part-specific event.
			targetHero.TrainNum = msg.TrainNum;
			targetHero.PromFakeMap = msg.PromDic;
			AddHero(targetHero,msg.HeroPos);
			
			// Slot 0 is the Train counter and slot 1 is the TrainEvent counter.
			if(msg.ParamList[0] > 0){
				mAchieveAccessor.CheckAchieveFinish(CAchievement.ConEnum.Train,0, delegate() {
					//触发训练
					mAchieveAccessor.Train = msg.ParamList[0];
				});
			}
			if(msg.ParamList[1] > 0){
				mAchieveAccessor.CheckAchieveFinish(CAchievement.ConEnum.TrainEvent,0, delegate() {
					//触发训练能量
					mAchieveAccessor.TrainEvent = msg.ParamList[1];
				});
			}
		}
		// Fires after whichever branch ran, including when PartEnum matches none of them, so
		// general listeners hear about every hero item packet.
		OnSnapShotHappend(PrefsSnapShotEventType.SnapshotHeroItem);
	}
	/**快照所有背包**/
	private void SnapshotInventory(BinaryReader ios){
		// Bulk fill of the food, item, fruit and hero inventories. This handler reads no seed or
		// spell book data; those arrive through SnapshotAddItem.
		SnapshotPacket.SnapshotInventory msg = MessageBridge.Instance.GetPacket_Snapshot<SnapshotPacket.SnapshotInventory>(SnapshotEnum.SnapshotInventory,ios);
		//1成长背包        		  Food
		foreach(FoodInfo food in msg.FoodInventory){						
			// This handler only adds, so entries already stored but absent from the packet stay in
			// the inventory.
			AddFood(food);
		}		
		//2技巧背包   		  Item
		foreach(ItemInfo item in msg.ItemInventory){
			AddItem(item);
		}
		//3精力背包				  食材
		foreach(FoodFruitsInfo food in msg.FoodFruitInventory){
			AddFoodFruit(food);
		}		
		
		// Hero keys are positions, matching the key AddHero uses.
		foreach(KeyValuePair<int, HeroItem> entry in msg.HeroInventory){
			AddHero(entry.Value,entry.Key);
		}
	}
	
	/**快照种植改变**/
	private void SnapshotFoodPlantChange(BinaryReader ios){
		// Merges grid changes for one plant type: inserts and overwrites first, then deletions.
		SnapshotPacket.SnapshotFoodPlantChange msg = MessageBridge.Instance.GetPacket_Snapshot<SnapshotPacket.SnapshotFoodPlantChange>(SnapshotEnum.SnapshotFoodPlantChange,ios);		
		// An unknown plant type is logged as an error and the whole packet is dropped.
		if (mFoodProduceAccessor.FoodPlantDic.ContainsKey(msg.PlantType)) {
			 FoodPlantItem tempPlantItem = mFoodProduceAccessor.FoodPlantDic[msg.PlantType];
			 if (msg.PlantGridDic.Count > 0) {
				 // Each grid key in the packet is inserted, or overwritten with the packet's grid
				 // if already present.
				 foreach (KeyValuePair<int, FoodPlantGrid> entry in msg.PlantGridDic) {
					 if (tempPlantItem.GridDic.ContainsKey(entry.Key)) {
						 tempPlantItem.GridDic[entry.Key] = entry.Value;
					 }else {
						 tempPlantItem.GridDic.Add(entry.Key, entry.Value);
					 }
				 }
			 }
			 if (msg.DelList.Count > 0) {
				 // Deletions run after the inserts, so a key that appears in both the grid map and
				 // DelList ends up removed.
				 for (int i = 0; i < msg.DelList.Count; i++) {
					 tempPlantItem.GridDic.Remove(msg.DelList[i]);
				 }
			 }
		}else {
			TDebug.LogErrorFormat("同步种植信息失败,类型不存在：{0}", msg.PlantType);
		}
	}
	/**快照背包道具**/
	private void SnapshotAddItem(BinaryReader ios){
		// Sends item-like updates to the handler for their loot type; a loot type with no case is
		// ignored.
		SnapshotPacket.SnapshotAddItem msg = MessageBridge.Instance.GetPacket_Snapshot<SnapshotPacket.SnapshotAddItem>(SnapshotEnum.SnapshotAddItem,ios);
		switch(msg.LootType){
			case CLoot.LootType.Item:SnapshotItem(msg.ItemList , msg.IsAll);break;
			case CLoot.LootType.Food:SnapshotFood(msg.ItemList , msg.IsAll);break;
			case CLoot.LootType.FoodSeed:SnapshotFoodSeed(msg.ItemList , msg.IsAll);break;
			case CLoot.LootType.FoodFruit:SnapshotFoodFruit(msg.ItemList , msg.IsAll);break;
			case CLoot.LootType.SpellBook:SnapshotSpellBook(msg.ItemList , msg.IsAll);break;
		}
	}
	/**快照道具**/
	private void SnapshotItem(List<SnapshotItem> itemList, bool isAll){
		// Each entry carries an absolute count. Num > 0 stores a fresh ItemInfo with CurNum = Num,
		// so Num 5 gives CurNum 5, not the old count plus 5. Num <= 0 removes the Idx.
		SnapshotItem tempItem = null;
		for (int i = 0; i < itemList.Count; i++) {
			tempItem = itemList [i];
			if (tempItem.Num > 0) {
				// An Idx missing from the item config is skipped without a log.
				CItem tempCItem = CItem.Fetcher.GetCItemByNoCopy(tempItem.GoodsIdx);
				if (tempCItem != null) {
					ItemInfo tempItemInfo = new ItemInfo (tempCItem);
					tempItemInfo.CurNum = tempItem.Num;
					AddItem (tempItemInfo);
				}
			} else {
				// Removing an Idx that is not held logs a warning inside RemoveItemByIdx.
				RemoveItemByIdx (tempItem.GoodsIdx);
			}
		}
	}
	/**快照Food**/
	private void SnapshotFood(List<SnapshotItem> itemList, bool isAll){
		// Same absolute-count rule as SnapshotItem, checked against the food config and stored in
		// the food inventory.
		SnapshotItem tempItem = null;
		for (int i = 0; i < itemList.Count; i++) {
			tempItem = itemList [i];
			if (tempItem.Num > 0) {
				CFood tempCFood = CFood.Fetcher.GetCFoodByNoCopy(tempItem.GoodsIdx);
				if (tempCFood != null) {
					FoodInfo tempItemInfo = new FoodInfo (tempCFood);
					tempItemInfo.CurNum = tempItem.Num;
					AddFood (tempItemInfo);
				}
			} else {
				RemoveFoodByIdx (tempItem.GoodsIdx);
			}
		}
	}
	/**快照FoodSeed**/
	private void SnapshotFoodSeed(List<SnapshotItem> itemList, bool isAll){
		// Same absolute-count rule for seeds; a packet flagged IsAll also marks the seed inventory
		// as initialised.
		SnapshotItem tempItem = null;
		for (int i = 0; i < itemList.Count; i++) {
			tempItem = itemList [i];
			if (tempItem.Num > 0) {
				CFoodSeed tempCFoodSeed = CFoodSeed.Fetcher.GetCFoodSeedNoCopy(tempItem.GoodsIdx);
				if (tempCFoodSeed != null) {
					FoodSeedInfo tempItemInfo = new FoodSeedInfo (tempCFoodSeed);
					tempItemInfo.CurNum = tempItem.Num;
					AddFoodSeed (tempItemInfo);
				}
			} else {
				RemoveFoodSeedByIdx (tempItem.GoodsIdx);
			}
		}
		// Set after the loop, so the flag turns true only once the whole list has been applied.
		if(isAll){
			IsFoodSeedInvenInit = true;
		}
	}
	/**快照FoodFruit**/
	private void SnapshotFoodFruit(List<SnapshotItem> itemList, bool isAll){
		// Same absolute-count rule for fruits; isAll is not used here.
		SnapshotItem tempItem = null;
		for (int i = 0; i < itemList.Count; i++) {
			tempItem = itemList [i];
			if (tempItem.Num > 0) {
				CFoodFruit tempCItem = CFoodFruit.Fetcher.GetCFoodFruitNoCopy(tempItem.GoodsIdx);
				if (tempCItem != null) {
					FoodFruitsInfo tempItemInfo = new FoodFruitsInfo (tempCItem);
					tempItemInfo.CurNum = tempItem.Num;
					AddFoodFruit (tempItemInfo);
				}
			} else {
				RemoveFoodFruitByIdx (tempItem.GoodsIdx);
			}
		}
	}
	/**快照SpellBook**/
	private void SnapshotSpellBook(List<SnapshotItem> itemList, bool isAll){
		// Same absolute-count rule for spell books; IsAll marks the spell book inventory as
		// initialised after the loop.
		SnapshotItem tempItem = null;
		for (int i = 0; i < itemList.Count; i++) {
			tempItem = itemList [i];
			if (tempItem.Num > 0) {
				CSpellBook tempCSpellBook = CSpellBook.Fetcher.GetCSpellBookNoCopy(tempItem.GoodsIdx);
				if (tempCSpellBook != null) {
					SpellBookInfo tempItemInfo = new SpellBookInfo (tempCSpellBook);
					tempItemInfo.CurNum = tempItem.Num;
					AddSpellBook (tempItemInfo);
				}
			} else {
				RemoveSpellBookByIdx (tempItem.GoodsIdx);
			}
		}
		if(isAll){
			IsSpellBookInvenInit = true;
		}
	}
	
	/**快照战队**/
	private void SnapshotAddHero(BinaryReader ios){
		// Each entry maps a position to a hero and is stored with AddHero; SnapshotAddHero
		// listeners fire once, after all entries.
		SnapshotPacket.SnapshotAddHero msg = MessageBridge.Instance.GetPacket_Snapshot<SnapshotPacket.SnapshotAddHero>(SnapshotEnum.SnapshotAddHero,ios);
		
		foreach(KeyValuePair<int, HeroItem> entry in msg.HeroDict){
			AddHero(entry.Value,entry.Key);
			TDebug.Log(string.Format("同步英雄信息|下标:{0},id:{1}" , entry.Key , entry.Value));
		}
		OnSnapShotHappend(PrefsSnapShotEventType.SnapshotAddHero);
	}
	
	/**快照培养小队**/
	private void SnapshotDevelop(BinaryReader ios){
		// Copies field by field, so the current develop accessor instance is kept along with its
		// travel and career transfer data.
		SnapshotPacket.SnapshotDevelop msg = MessageBridge.Instance.GetPacket_Snapshot<SnapshotPacket.SnapshotDevelop>(SnapshotEnum.SnapshotDevelop,ios);
		mDevelopAccessor.MaxTeamLevel = msg.DevelopAccessor.MaxTeamLevel;
		mDevelopAccessor.DevelopHeroList = msg.DevelopAccessor.DevelopHeroList;
		mDevelopAccessor.ConditionMap = msg.DevelopAccessor.ConditionMap;
		mDevelopAccessor.HistoryTeamLv = msg.DevelopAccessor.HistoryTeamLv;
	}
	
	/**快照转职**/
	public void SnapshotCareerTransfer(BinaryReader ios){
		SnapshotPacket.SnapshotCareerTransfer msg = MessageBridge.Instance.GetPacket_Snapshot<SnapshotPacket.SnapshotCareerTransfer>(SnapshotEnum.SnapshotCareerTransfer , ios);
		// Overwrites the career transfer state on the current develop accessor; the Transfer
		// counter goes through its achievement check only when positive.
		this.DevelopAccessor.CareerTransfer.CurEvent = msg.CurEvent;
		this.DevelopAccessor.CareerTransfer.Step = msg.Step;
		this.DevelopAccessor.CareerTransfer.HeroPos = msg.HeroPos;
		this.DevelopAccessor.CareerTransfer.PromMap = msg.PromDic;
		this.DevelopAccessor.CareerTransfer.Nature = msg.Nature;
		if(msg.AchieveTransferNum > 0){
			mAchieveAccessor.CheckAchieveFinish(CAchievement.ConEnum.Transfer,0 , delegate() {
				mAchieveAccessor.Transfer = msg.AchieveTransferNum;
			});
		}
	}
	
	/**快照断线后初始数据**/
	private void SnapshotReconnect(BinaryReader ios)
	{
		SnapshotPacket.SnapshotReconnect msg = MessageBridge.Instance.GetPacket_Snapshot<SnapshotPacket.SnapshotReconnect>(SnapshotEnum.SnapshotReconnect , ios);
		// Only gold and potential are refreshed on reconnect; all other player fields keep their
		// values.
		PlayerData.Gold = msg.Gold;
		PlayerData.Potential = msg.Potential;

	}

    public void SnapshotBattleSimpleProcess(BinaryReader ios)
    {
		SnapshotPacket.SnapshotBattleSimpleProcess msg = MessageBridge.Instance.GetPacket_Snapshot<SnapshotPacket.SnapshotBattleSimpleProcess>(SnapshotEnum.SnapshotBattleSimpleProcess, ios);
        // An empty battle list opens no window.
        if (msg.BattleDataList.Count > 0)
        {
            UIRootMgr.Instance.OpenWindow<Window_SimpleBattle>(WinName.Window_SimpleBattle, CloseUIEvent.None).OpenWindow(msg.BattleDataList);
        }
    }
	
	/**快照英雄名字**/
	private void SnapshotHeroName(BinaryReader ios){
		SnapshotPacket.SnapshotHeroName msg = MessageBridge.Instance.GetPacket_Snapshot<SnapshotPacket.SnapshotHeroName>(SnapshotEnum.SnapshotHeroName , ios);
		// Works on a copy of the hero: renames it and stores the copy back at the same position,
		// then notifies SnapshotHeroName listeners.
		HeroItem tempHero = GetHeroByPosInInventory( msg.HeroPos );
		tempHero.SetHeroName(msg.HeroName);
		AddHero(tempHero,msg.HeroPos);
		OnSnapShotHappend(PrefsSnapShotEventType.SnapshotHeroName);
	}	
	
	/**快照符文技能碎片**/
	private void SnapshotSpellBookRecover(BinaryReader ios){
		SnapshotPacket.SnapshotSpellBookRecover msg = MessageBridge.Instance.GetPacket_Snapshot<SnapshotPacket.SnapshotSpellBookRecover>(SnapshotEnum.SnapshotSpellBookRecover , ios);
		// Stores the recover data and marks it initialised.
		mTrainAccessor.SpellBookRecover = msg.SpellBookRecover;
		mTrainAccessor.isSpellBookRecoverInit = true;
	}	
	
	/**快照神秘商店**/
	private void SnapshotMysteryStore(BinaryReader ios){
		SnapshotPacket.SnapshotMysteryStore msg = MessageBridge.Instance.GetPacket_Snapshot<SnapshotPacket.SnapshotMysteryStore>(SnapshotEnum.SnapshotMysteryStore , ios);
		// The whole mystery store object is replaced, so IsInit is set on the new instance.
		mStoreAccessor.MysteryStore = msg.MysteryStore;
		mStoreAccessor.MysteryStore.IsInit = true;		
	}
		
	/**快照图鉴建立状态**/
	private void SnapshotBookCareer(BinaryReader ios){
		SnapshotPacket.SnapshotBookCareer msg = MessageBridge.Instance.GetPacket_Snapshot<SnapshotPacket.SnapshotBookCareer>(SnapshotEnum.SnapshotBookCareer, ios);
		//全量同步
		if (msg.IsInit) {
			// Full sync writes every entry directly, with no achievement checks, and flags the
			// career book as initialised; keys missing from the packet keep their old bit sets.
			foreach (KeyValuePair<int, TBigInteger> entry in msg.BookCareerDic) {
				mPlayerData.BookCareerBinaryDic[entry.Key] = entry.Value;
			}
			mPlayerData.IsBookCareerInit = true;
		}else {
			// In an incremental update, each entry is written inside a CheckAchieveFinish callback
			// that gets the key for the species condition and 0 for the overall career book
			// condition.
			foreach (KeyValuePair<int, TBigInteger> entry in msg.BookCareerDic) {
				//Key是职业图鉴表的Sort
				mAchieveAccessor.CheckAchieveFinish(CAchievement.ConEnum.SpeciesCareerBookUnlock,entry.Key, CAchievement.ConEnum.CareerBookUnlock,0 ,delegate() {					
					mPlayerData.BookCareerBinaryDic[entry.Key] = entry.Value;
				});
			}
		}
	}
	
	/**快照事件图鉴**/
	private void SnapshotUnlockBookEvent(BinaryReader ios){
		SnapshotPacket.SnapshotUnlockBookEvent msg = MessageBridge.Instance.GetPacket_Snapshot<SnapshotPacket.SnapshotUnlockBookEvent>(SnapshotEnum.SnapshotUnlockBookEvent, ios);
		// The event book bit set arrives as a decimal string and is parsed in base 10 into a
		// TBigInteger.
		mPlayerData.BookEventBinary = new TBigInteger(msg.BookEventBinary , 10);
		mPlayerData.IsBookEventInit = true;
	}
	
	/**快照勋章**/
	private void SnapshotMedalBinary(BinaryReader ios){
		SnapshotPacket.SnapshotMedalBinary msg = MessageBridge.Instance.GetPacket_Snapshot<SnapshotPacket.SnapshotMedalBinary>(SnapshotEnum.SnapshotMedalBinary, ios);
		// Same base-10 parse for medals; no listener event fires here.
		mPlayerData.MedalBinary = new TBigInteger(msg.MedalString, 10);
		mPlayerData.IsMedalInit = true;
	}	
	
	/**快照装修**/
	private void SnapshotDecorateBinary(BinaryReader ios){
		SnapshotPacket.SnapshotDecorateBinary msg = MessageBridge.Instance.GetPacket_Snapshot<SnapshotPacket.SnapshotDecorateBinary>(SnapshotEnum.SnapshotDecorateBinary, ios);
		// Owned and equipped decorations are two separate decimal bit sets, and SnapshotDecorate
		// listeners fire after both are parsed.
		mPlayerData.DecorateBinary = new TBigInteger(msg.DecorateString, 10);
		mPlayerData.EquipedDecorateBinary = new TBigInteger(msg.EquipDecorateString, 10);
		OnSnapShotHappend(PrefsSnapShotEventType.SnapshotDecorate);
	}

	/**快照赛事列表**/
	private void SnapshotRaceList(BinaryReader ios){
		SnapshotPacket.SnapshotRaceList msg = MessageBridge.Instance.GetPacket_Snapshot<SnapshotPacket.SnapshotRaceList>(SnapshotEnum.SnapshotRaceList, ios);
		// Replaces the race progress accessor with the packet's object and flags the new one as
		// initialised.
		mRaceProgressAccessor = msg.accessor;
		mRaceProgressAccessor.IsInit = true;
	}
	
	/**快照交融**/
	private void SnapshotMixAccessor(BinaryReader ios){
		SnapshotPacket.SnapshotMixAccessor msg = MessageBridge.Instance.GetPacket_Snapshot<SnapshotPacket.SnapshotMixAccessor>(SnapshotEnum.SnapshotMixAccessor, ios);
		// Replaces the mix accessor and flags the new one as initialised.
		mMixAccessor = msg.accessor;
		mMixAccessor.IsInit = true;
	}
	
	/**快照成就**/
	private void SnapshotAchieve(BinaryReader ios){
		SnapshotPacket.SnapshotAchieve msg = MessageBridge.Instance.GetPacket_Snapshot<SnapshotPacket.SnapshotAchieve>(SnapshotEnum.SnapshotAchieve, ios);
		// Replaces the achievement accessor wholesale with the packet's object.
		mAchieveAccessor = msg.AchieveAccessor;
	}

	/**快照成就精简**/
	private void SnapshotAchieveSimple(BinaryReader ios){
		SnapshotPacket.SnapshotAchieveSimple msg = MessageBridge.Instance.GetPacket_Snapshot<SnapshotPacket.SnapshotAchieveSimple>(SnapshotEnum.SnapshotAchieveSimple, ios);
		// Point is updated on every packet; an AchievementId of 0 or less carries no single
		// achievement entry.
		mAchieveAccessor.Point = msg.Point;
		if (msg.AchievementId > 0) {
			CAchievement tempAchievement = CAchievement.Fetcher.GetCAchievementNoCopy(msg.AchievementId);
			// Only DevelopRaceGroup achievements are written through CheckAchieveFinish; any other
			// type goes straight into AchieveMap.
			if (tempAchievement.ConType == CAchievement.ConEnum.DevelopRaceGroup) {
				mAchieveAccessor.CheckAchieveFinish(CAchievement.ConEnum.DevelopRaceGroup,0, delegate() {					
					mAchieveAccessor.AchieveMap[msg.AchievementId] = msg.AchieveItem;
				});
			}else {
				mAchieveAccessor.AchieveMap[msg.AchievementId] = msg.AchieveItem;
			}
		}
	}
	
	/**快照赛事集锦**/
	private void SnapshotRaceHistory(BinaryReader ios){
		SnapshotPacket.SnapshotRaceHistory msg = MessageBridge.Instance.GetPacket_Snapshot<SnapshotPacket.SnapshotRaceHistory>(SnapshotEnum.SnapshotRaceHistory, ios);
		// History and rewarded state are fully replaced, and the next refresh is set to 60 ×
		// SecondMsSecond after the current millisecond stamp.
		mRaceHistoryAccessor.RaceHistoryDic = msg.RaceHistoryDic;
		mRaceHistoryAccessor.RaceHistoryRewarded = msg.RaceHistoryRewarded;
		mRaceHistoryAccessor.NextFreshTime = AppTimer.CurTimeStampMsSecond + 60 * AppTimer.SecondMsSecond;
	}
	
	/**快照赛事集锦领奖**/
	private void SnapshotRaceHistoryRewarded(BinaryReader ios){
		SnapshotPacket.SnapshotRaceHistoryRewarded msg = MessageBridge.Instance.GetPacket_Snapshot<SnapshotPacket.SnapshotRaceHistoryRewarded>(SnapshotEnum.SnapshotRaceHistoryRewarded, ios);
		// Only the rewarded state changes; the history and refresh time stay as they were.
		mRaceHistoryAccessor.RaceHistoryRewarded = msg.RaceHistoryRewarded;
	}	
	
	/**快照竞猜**/
	private void SnapshotRaceGuess(BinaryReader ios){
		SnapshotPacket.SnapshotRaceGuess msg = MessageBridge.Instance.GetPacket_Snapshot<SnapshotPacket.SnapshotRaceGuess>(SnapshotEnum.SnapshotRaceGuess, ios);
		// The guess accessor is replaced first. The GuessWin counter then goes to the achievement
		// accessor through its callback, and IsInit is set on the new guess accessor last.
		mRaceGuessAccessor = msg.RaceGuessAccessor;
		mAchieveAccessor.CheckAchieveFinish(CAchievement.ConEnum.GuessWin,0, delegate() {
			mAchieveAccessor.Guess = msg.AchieveGuessWin;
		});
		
		mRaceGuessAccessor.IsInit = true;
	}
		
	/**快照竞猜单条**/
	private void SnapshotRaceGuessSelfChange(BinaryReader ios){
		SnapshotPacket.SnapshotRaceGuessSelfChange msg = MessageBridge.Instance.GetPacket_Snapshot<SnapshotPacket.SnapshotRaceGuessSelfChange>(SnapshotEnum.SnapshotRaceGuessSelfChange, ios);
		
		// Guess entries are merged by key, so keys not in the packet keep their values, while the
		// four totals below are overwritten.
		foreach (KeyValuePair<string, int> entry in msg.GuessInfo) {			
			mRaceGuessAccessor.GuessInfo[entry.Key] = entry.Value;
		}
		mRaceGuessAccessor.LastGold = msg.LastGold;
		mRaceGuessAccessor.LastDiamond = msg.LastDiamond;
		mRaceGuessAccessor.TotalGold = msg.TotalGold;
		mRaceGuessAccessor.TotalDiamond = msg.TotalDiamond;
	}
	
	#endregion
	
	/**---------以下为Accessor的快捷方式访问方法-------**/

	#region Food
	/**添加Food**/
	private void AddFood(FoodInfo food){
		// A null food is logged and ignored; otherwise it is stored under its config Idx.
		if(food == null){
			TDebug.LogWarning("添加Food失败,Food为空");
			return;
		}
		mFoodsInventory.AddGoods(food.Idx,food);
	}
	
	/**删除背包中的Food**/
	public bool RemoveFoodByIdx(int idx){
		// Returns false and logs a warning when the Idx is not held.
		bool isSucc = mFoodsInventory.RemoveGoodsByKey(idx);
		if(!isSucc){
			TDebug.LogWarningFormat("移除背包中的Food失败,Food不存在 | idx={0}" , idx);
		}
		return isSucc;
	}
	
	/**通过idx获取背包中的Food**/
	public FoodInfo GetFoodByIdx(int idx){
		// Returns the live stored object, not a copy, or null with a warning.
		DescObject desc = mFoodsInventory.GetGoodsByKey(idx);
		if(desc == null){
			TDebug.LogWarningFormat("获取背包中的Food失败,Food不存在 | idx={0}" , idx);
			return null;
		}
		return (FoodInfo)desc;
	}
	
	/**获取物品数量**/
	public int GetFoodNum(int idx){
		// A missing Idx counts as 0 and logs nothing, unlike GetFoodByIdx.
		DescObject goods = mFoodsInventory.GetGoodsByKey(idx);
		if(goods == null){
			return 0;
		}else{
			return ((FoodInfo)goods).CurNum;
		}		
	}
	
	/**Food背包是否为空(数量为0的Food已移除)**/
	public bool IsFoodInventoryEmpty(){
		// SnapshotFood removes entries whose count reaches zero, so an empty entry count means no
		// food is held.
		return mFoodsInventory.GetInventoryCount(ItemInventoryType.None) <= 0;
	}
	
	/**能否获取食物(Food)**/
	public bool GetFoodCanObtain(){
		// True while the food inventory count is below max_inventory_num.
		return mFoodsInventory.GetInventoryCount(ItemInventoryType.None) < GameConstUtils.max_inventory_num;
	}
	
	/**获取所有Food**/
	private List<FoodInfo> GetFoodAllList(bool isCopy){
		// With isCopy, each food is a new FoodInfo the caller may edit; otherwise the list holds
		// the live inventory objects.
		List<FoodInfo> retFoods = new List<FoodInfo>();
		Dictionary<int,DescObject> goodsDic = mFoodsInventory.GetInventoryAllNoCopy();
		FoodInfo food = null;
		foreach(var entry in goodsDic){
			food = (FoodInfo)entry.Value;
			if(isCopy){
				retFoods.Add(new FoodInfo(food));
			}else{
				retFoods.Add(food);
			}
			
		}
		return retFoods;
	}
	/**获取所有Food**/
	public List<FoodInfo> GetFoodAllListCopy(){
		return GetFoodAllList(true);
	}	
	//获取图鉴需要的食物基础信息
	public List<DescObject> GetFoodBaseListNoCopy(){
		// Returns one entry per configured food, in config order: the live inventory object if
		// held, otherwise a new FoodInfo built from config.
		List<DescObject> bookFoodList = new List<DescObject>();
		Dictionary<int,DescObject> goodsDic = mFoodsInventory.GetInventoryAllNoCopy();
		List<CFood> cFoodList = CFood.Fetcher.GetCFoodAllNoCopy();
		for(int i = 0 ; i < cFoodList.Count ; i++){
			//曾经拥有过.返回拥有的
			if(goodsDic.ContainsKey(cFoodList[i].Idx)){
				bookFoodList.Add(goodsDic[cFoodList[i].Idx]);
			}else{
				FoodInfo tempInfo = new FoodInfo(cFoodList[i]);				
				bookFoodList.Add(tempInfo);
			}
		}
		return bookFoodList;
	}

	#endregion
	
	#region Hero
	/**添加Hero**/
	private void AddHero(HeroItem hero,int pos){
		// Writes the key into the hero before storing, keeping HeroPos and the inventory key
		// equal; hero must be non-null.
		hero.HeroPos = pos;
		mHerosInventory.AddGoods(pos, hero);
	}

	private List<HeroItem> GetHeroAllList(bool isCopy){
		List<HeroItem> retHeroes = new List<HeroItem>();
		Dictionary<int,DescObject> goodsDic = mHerosInventory.GetInventoryAllNoCopy();
		HeroItem hero = null;
		foreach(var entry in goodsDic){
			hero = (HeroItem)entry.Value;
			if(isCopy){
				retHeroes.Add(new HeroItem(hero));
			}else{
				retHeroes.Add(hero);
			}
		}
		return retHeroes;
	}
	/**获取所有英雄(显示出来的) 拷贝**/
	public List<HeroItem> GetHeroAllListCopy(){
		return GetHeroAllList(true);
	}
	/**获取所有英雄(显示出来的)**/
	public List<HeroItem> GetHeroAllListNoCopy(){
		return GetHeroAllList(false);
	}
	/**获取所有未进入远征的英雄拷贝**/
	public List<HeroItem> GetDevelopedHeroAllCopy(){
		// Returns copies of heroes whose position is not in DevelopHeroList and whose MyHero is
		// set with a positive Idx.
		List<int> developHeroList = DevelopAccessor.DevelopHeroList;
		// Copies are taken first, so the returned heroes can be edited without touching the
		// inventory.
		List<HeroItem> allHero = GetHeroAllListCopy();
		List<HeroItem> retList = new List<HeroItem>();
		for(int i = 0;i<allHero.Count;i++){
			var tempHero = allHero[i];
			if(!developHeroList.Contains(tempHero.HeroPos) && tempHero.MyHero != null && tempHero.MyHero.Idx > 0){
				retList.Add(allHero[i]);
			}
		}		
		return retList;
	}
	/**获取远征列表中开始培养的英雄**/
	public List<HeroItem> GetDevelopHeroAllCopy(){
		// Walks DevelopHeroList in order and returns copies. Positions with no hero are skipped,
		// and GetHeroByPosInInventory logs an error for each.
		List<int> developHeroList = DevelopAccessor.DevelopHeroList;
		List<HeroItem> allHero = new List<HeroItem>();
		for(int i = 0;i < developHeroList.Count ; i++){
			// Goes through Instance rather than this, so it reads the bridge published by
			// CreateInstance.
			var temp = Instance.GetHeroByPosInInventory(developHeroList[i]);
			if(temp != null)
				allHero.Add( temp );
		}		
		return allHero;
	}
	public bool GetHeroCanObtain(){
		// Checks hero capacity against the same max_inventory_num limit used by the goods
		// inventories.
		return mHerosInventory.GetInventoryCount(ItemInventoryType.None) < GameConstUtils.max_inventory_num;
	}
	/**获取某个位置的英雄**/
	public HeroItem GetHeroByPosInInventory(int pos){
		HeroItem hero = (HeroItem)mHerosInventory.GetGoodsByKey(pos);
		// A stored hero with Idx 0 counts as an empty slot; like the reference lookup below, this
		// logs an error and returns null, but on success it returns a copy.
		if(hero != null && hero.Idx != 0){
			return new HeroItem(hero);
		}else{
			TDebug.LogErrorFormat("获取英雄失败，Pos:{0}，length:{1}" ,pos , mHerosInventory.GetInventoryLength());
			return null;  
		}
	}

	/**获取某个位置的英雄-引用型**/
	public HeroItem GetHeroByPosInInventoryNoCopy(int pos){
		HeroItem hero = (HeroItem)mHerosInventory.GetGoodsByKey(pos);
		// Returns the stored object itself, so any edit by the caller changes inventory state
		// directly.
		if(hero != null && hero.Idx != 0){
			return hero;
		}else{
			TDebug.LogErrorFormat("获取英雄失败，Pos:{0}，length:{1}" ,pos , mHerosInventory.GetInventoryLength());
			return null;  
		}
	}

	/**移除英雄**/
	public bool RemovHeroByPos(int pos){
		// Returns false with a warning when no hero is stored at the position.
		bool isSucc = mHerosInventory.RemoveGoodsByKey(pos);
		if(!isSucc){
			TDebug.LogWarningFormat("移除背包中的英雄失败,英雄不存在 | pos={0}" , pos);
		}
		return isSucc;
	}
	#endregion
	#region Item
	/**添加Item**/
	private void AddItem(ItemInfo item){
		// The item helpers follow the food rules: null adds are ignored, removing an absent Idx
		// warns, lookups return live objects or null, and counts return 0 when absent.
		if(item == null){
			TDebug.LogWarning("添加道具失败,道具为空");
			return;
		}
		mItemsInventory.AddGoods(item.Idx,item);
	}
	
	/**删除背包中的Item**/
	public bool RemoveItemByIdx(int idx){
		bool isSucc = mItemsInventory.RemoveGoodsByKey(idx);
		if(!isSucc){
			TDebug.LogWarningFormat("移除背包中的item失败,item不存在 | idx={0}" , idx);
		}
		return isSucc;
	}
	
	/**通过idx获取背包中的道具**/
	public ItemInfo GetItemByIdx(int idx){
		DescObject desc = mItemsInventory.GetGoodsByKey(idx);
		if(desc == null){
			TDebug.LogWarningFormat("获取背包中的道具失败,道具不存在 | idx={0}" , idx);
			return null;
		}
		return (ItemInfo)desc;
	}
	
	/**获取道具数量**/
	public int GetItemNum(int idx){
		DescObject goods = mItemsInventory.GetGoodsByKey(idx);
		if(goods == null){
			return 0;
		}else{
			// CurNum is cast to int for the return value.
			return (int)((ItemInfo)goods).CurNum;
		}		
	}
	
	/**能否获取道具**/
	public bool GetItemCanObtain(ItemInventoryType type = ItemInventoryType.None){
		// Passes type to GetInventoryCount; the default None is what the other capacity checks
		// use.
		return mItemsInventory.GetInventoryCount(type) < GameConstUtils.max_inventory_num;
	}
	
	private List<ItemInfo> GetItemAllList(bool isCopy){
		List<ItemInfo> retItems = new List<ItemInfo>();
		Dictionary<int,DescObject> goodsDic = mItemsInventory.GetInventoryAllNoCopy();
		ItemInfo item = null;
		foreach(var entry in goodsDic){
			item = (ItemInfo)entry.Value;
			if(isCopy){
				retItems.Add(new ItemInfo(item));
			}else{
				retItems.Add(item);
			}
			
		}
		return retItems;
	}
	public List<ItemInfo> GetItemAllListCopy(){
		return GetItemAllList(true);
	}
	
	//获取图鉴需要的道具基础信息
	public List<DescObject> GetItemBaseListNoCopy(){
		// Unlike the food and spell book base lists, only held items are returned, as live
		// objects.
		Dictionary<int,DescObject> goodsDic = mItemsInventory.GetInventoryAllNoCopy();
		return new List<DescObject>(goodsDic.Values);
	}
	#endregion
	#region FoodFruit
	/**添加FoodFruit**/
	private void AddFoodFruit(FoodFruitsInfo foodFruit){
		// The fruit helpers follow the same rules as the food ones, checked against the fruit
		// inventory.
		if(foodFruit == null){
			TDebug.LogWarning("添加foodFruit失败,FoodMaterial为空");
			return;
		}
		mFoodFruitsInventory.AddGoods(foodFruit.Idx,foodFruit);
	}
	
	/**删除背包中的FoodFruit**/
	public bool RemoveFoodFruitByIdx(int idx){
		bool isSucc = mFoodFruitsInventory.RemoveGoodsByKey(idx);
		if(!isSucc){
			TDebug.LogWarningFormat("移除背包中的FoodFruit失败,FoodFruit不存在 | idx={0}" , idx);
		}
		return isSucc;
	}
	
	/**通过idx获取背包中的FoodFruit**/
	public FoodFruitsInfo GetFoodFruitByIdx(int idx){
		DescObject desc = mFoodFruitsInventory.GetGoodsByKey(idx);
		if(desc == null){
			TDebug.LogWarningFormat("获取背包中的foodFruit失败,foodFruit不存在 | idx={0}" , idx);
			return null;
		}
		return (FoodFruitsInfo)desc;
	}
	
	/**获取FoodFruit**/
	public int GetFoodFruitNum(int idx){
		DescObject goods = mFoodFruitsInventory.GetGoodsByKey(idx);
		if(goods == null){
			return 0;
		}else{
			return ((FoodFruitsInfo)goods).CurNum;
		}		
	}
	
	/**能否获取FoodFruit**/
	public bool GetFoodFruitCanObtain(){
		return mFoodFruitsInventory.GetInventoryCount(ItemInventoryType.None) < GameConstUtils.max_inventory_num;
	}
	
	/**获取所有FoodFruit**/
	public List<FoodFruitsInfo> GetFoodFruitInfoAll(bool isCopy){
		// With isCopy, each fruit is a new FoodFruitsInfo; otherwise the list holds the live
		// objects.
		List<FoodFruitsInfo> retFoodFruits = new List<FoodFruitsInfo>();
		Dictionary<int,DescObject> goodsDic = mFoodFruitsInventory.GetInventoryAllNoCopy();
		FoodFruitsInfo tempFoodFruit = null;
		foreach(var entry in goodsDic){
			tempFoodFruit = (FoodFruitsInfo)entry.Value;
			if(isCopy){
				retFoodFruits.Add(new FoodFruitsInfo(tempFoodFruit));
			}else{
				retFoodFruits.Add(tempFoodFruit);
			}
		}
		return retFoodFruits;
	}

	/// <summary>
	/// Keyed by Idx, the same key the fruit inventory uses, with copies or live objects depending
	/// on isCopy.
	/// </summary>
	public Dictionary<int,FoodFruitsInfo> GetFoodFruitDicAll(bool isCopy){
		Dictionary<int,FoodFruitsInfo> retFoodFruits = new Dictionary<int, FoodFruitsInfo>();
		Dictionary<int,DescObject> goodsDic = mFoodFruitsInventory.GetInventoryAllNoCopy();
		FoodFruitsInfo tempFoodFruit = null;
		foreach(var entry in goodsDic){
			tempFoodFruit = (FoodFruitsInfo)entry.Value;
			if(isCopy){
				retFoodFruits.Add(tempFoodFruit.Idx, new FoodFruitsInfo(tempFoodFruit));
			}else{
				retFoodFruits.Add(tempFoodFruit.Idx, tempFoodFruit);
			}
		}
		return retFoodFruits;
	}
	/**获取所有FoodFruit**/
	public List<FoodFruitsInfo> GetFoodFruitAllCopy(){
		return GetFoodFruitInfoAll(true);
	}
		
	/// <summary>
	/// Returns held fruits only, as live objects.
	/// </summary>
	public List<DescObject> GetFoodFruitBaseListNoCopy(){
		Dictionary<int,DescObject> goodsDic = mFoodFruitsInventory.GetInventoryAllNoCopy();
		return new List<DescObject>(goodsDic.Values);
	}

	#endregion
	#region FoodSeed
	/**添加FoodSeed**/
	private void AddFoodSeed(FoodSeedInfo foodSeed){
		// The seed helpers follow the same rules as the food ones, against the seed inventory.
		if(foodSeed == null){
			TDebug.LogWarning("添加foodSeed失败,foodSeed为空");
			return;
		}
		mFoodSeedsInventory.AddGoods(foodSeed.Idx,foodSeed);
	}
	/**删除背包中的FoodSeed**/
	public bool RemoveFoodSeedByIdx(int idx){
		bool isSucc = mFoodSeedsInventory.RemoveGoodsByKey(idx);
		if(!isSucc){
			TDebug.LogWarningFormat("移除背包中的foodSeed失败,foodSeed不存在 | idx={0}" , idx);
		}
		return isSucc;
	}
	
	/**通过idx获取背包中的FoodSeedInfo**/
	public FoodSeedInfo GetFoodSeedInfoByIdx(int idx){
		DescObject desc = mFoodSeedsInventory.GetGoodsByKey(idx);
		if(desc == null){
			TDebug.LogWarningFormat("获取背包中的foodSeedInfo失败,foodSeedInfo不存在 | idx={0}" , idx);
			return null;
		}
		return (FoodSeedInfo)desc;
	}

	/**获取FoodMaterial**/
	public int GetFoodMaterialNum(int idx){
		// Reads the seed inventory and returns the CurNum of the seed with this Idx, or 0 if none
		// is held.
		DescObject goods = mFoodSeedsInventory.GetGoodsByKey(idx);
		if(goods == null){
			return 0;
		}else{
			return ((FoodSeedInfo)goods).CurNum;
		}		
	}	
	
	/**获取所有FoodSeedInfo**/
	public List<FoodSeedInfo> GetFoodSeedInfoAll(bool isCopy){
		List<FoodSeedInfo> retFoodMaterials = new List<FoodSeedInfo>();
		Dictionary<int,DescObject> goodsDic = mFoodSeedsInventory.GetInventoryAllNoCopy();
		FoodSeedInfo tempFoodSeed = null;
		foreach(var entry in goodsDic){
			tempFoodSeed = (FoodSeedInfo)entry.Value;
			if(isCopy){
				retFoodMaterials.Add(new FoodSeedInfo(tempFoodSeed));
			}else{
				retFoodMaterials.Add(tempFoodSeed);
			}			
		}
		return retFoodMaterials;
	}
	/**获取所有FoodMaterial**/
	public List<FoodSeedInfo> GetFoodSeedInfosByType(CFoodSeed.PlantEnum type,bool isCopy = true){
		// Filters by the seed config's plant Type and returns copies unless isCopy is false.
		List<FoodSeedInfo> retFoodMaterials = new List<FoodSeedInfo>();
		Dictionary<int,DescObject> goodsDic = mFoodSeedsInventory.GetInventoryAllNoCopy();
		FoodSeedInfo tempFoodSeed = null;
		foreach(var entry in goodsDic){
			tempFoodSeed = (FoodSeedInfo)entry.Value;
			if (tempFoodSeed != null && tempFoodSeed.CFoodSeed.Type == type) {					
				if(isCopy){
					retFoodMaterials.Add(new FoodSeedInfo(tempFoodSeed));
				}else{
					retFoodMaterials.Add(tempFoodSeed);
				}
			}
		}
		return retFoodMaterials;
	}
	#endregion
	#region SpellBook	
	/**添加SpellBook**/
	private void AddSpellBook(SpellBookInfo spellBook){
		// The spell book helpers follow the same rules as the food ones, against the spell book
		// inventory.
		if(spellBook == null){
			TDebug.LogWarning("添加spellBook失败,spellBook为空");
			return;
		}
		mSpellBooksInventory.AddGoods(spellBook.Idx,spellBook);
	}
	/**删除背包中的SpellBook**/
	public bool RemoveSpellBookByIdx(int idx){
		bool isSucc = mSpellBooksInventory.RemoveGoodsByKey(idx);
		if(!isSucc){
			TDebug.LogWarningFormat("移除背包中的spellBook失败,spellBook不存在 | idx={0}" , idx);
		}
		return isSucc;
	}
	
	/**通过idx获取背包中的SpellBook**/
	public SpellBookInfo GetSpellBookInfoByIdx(int idx){
		DescObject desc = mSpellBooksInventory.GetGoodsByKey(idx);
		if(desc == null){
			TDebug.LogWarningFormat("获取背包中的SpellBookInfo失败,SpellBookInfo不存在 | idx={0}" , idx);
			return null;
		}
		return (SpellBookInfo)desc;
	}

	/**获取SpellBook**/
	public int GetSpellBookNum(int idx){
		DescObject goods = mSpellBooksInventory.GetGoodsByKey(idx);
		if(goods == null){
			return 0;
		}else{
			return ((SpellBookInfo)goods).CurNum;
		}		
	}
	
	/**获取所有SpellBookInfo**/
	public List<SpellBookInfo> GetSpellBookInfoAll(bool isCopy){
		List<SpellBookInfo> retSpellBookInfo = new List<SpellBookInfo>();
		Dictionary<int,DescObject> goodsDic = mSpellBooksInventory.GetInventoryAllNoCopy();
		SpellBookInfo tempSpellBookInfo = null;
		foreach(var entry in goodsDic){
			tempSpellBookInfo = (SpellBookInfo)entry.Value;
			if(isCopy){
				retSpellBookInfo.Add(new SpellBookInfo(tempSpellBookInfo));
			}else{
				retSpellBookInfo.Add(tempSpellBookInfo);
			}			
		}
		return retSpellBookInfo;
	}
	
	/// <summary>
	/// Returns live spell books that are not ignoreId, match bookEnum, and whose MutexId is not in
	/// mutexIds; mutexIds must be non-null.
	/// </summary>
	public List<SpellBookInfo> GetSpellBookCanStudy(int ignoreId , List<int> mutexIds , CSpellBook.SpellBookEnum bookEnum){
		List<SpellBookInfo> retSpellBookInfo = new List<SpellBookInfo>();
		Dictionary<int,DescObject> goodsDic = mSpellBooksInventory.GetInventoryAllNoCopy();
		SpellBookInfo tempSpellBookInfo = null;
		foreach(var entry in goodsDic){
			tempSpellBookInfo = (SpellBookInfo)entry.Value;
			if(tempSpellBookInfo.Idx != ignoreId &&
				tempSpellBookInfo.CSpellBook.Type == bookEnum && 
				!mutexIds.Contains(tempSpellBookInfo.CSpellBook.MutexId)){
				retSpellBookInfo.Add(tempSpellBookInfo);
			}
		}
		return retSpellBookInfo;
	}
	
	public List<DescObject> GetSpellBookBaseListNoCopy(){
		// Same pattern as the food base list: the held object if present, else a fresh
		// SpellBookInfo from config, in config order.
		List<DescObject> retSpellBooks = new List<DescObject>();
		Dictionary<int,DescObject> goodsDic = mSpellBooksInventory.GetInventoryAllNoCopy();
		List<CSpellBook> cSpellBookList = CSpellBook.Fetcher.GetCSpellBookAllNoCopy();
		for(int i = 0;i<cSpellBookList.Count;i++){
			//曾经拥有过.返回拥有的
			if(goodsDic.ContainsKey(cSpellBookList[i].Idx)){
				retSpellBooks.Add(goodsDic[cSpellBookList[i].Idx]);
			}else{
				SpellBookInfo tempInfo = new SpellBookInfo(cSpellBookList[i]);
				retSpellBooks.Add(tempInfo);
			}
		}
		return retSpellBooks;
	}
	#endregion
	#region Decorate

	/// <summary>
	/// 获取装饰Base列表
	/// </summary>
	/// <returns>The decorate base list no copy.</returns>
	public List<DescObject> GetDecorateBaseListNoCopy(){
		List<DescObject> bookDecorateList = new List<DescObject>();
		TBigInteger desBinary = mPlayerData.DecorateBinary;
		
		List<CDecorate> cDecorateList = CDecorate.Fetcher.GetDecorateAllNoCopy();
		for(int i = 0 ; i < cDecorateList.Count ; i++){
			// Every configured decoration gets a new DecorateInfo, with IsUnLock taken from the
			// DecorateBinary bit at its Sort.
			DecorateInfo tempInfo = new DecorateInfo(cDecorateList[i]);
			tempInfo.IsUnLock = desBinary.IsTrueInLayer(cDecorateList[i].Sort);
			bookDecorateList.Add(tempInfo);
		}
		return bookDecorateList;
	}
	
	public bool GetDecorateIsEquiped(int decorateSort){
		// The equipped state is the EquipedDecorateBinary bit at the given sort, kept separate
		// from ownership.
		return mPlayerData.EquipedDecorateBinary.IsTrueInLayer(decorateSort);
	}
	#endregion
	
	#region 杯赛
	/**全量同步赛事*/
	public void SnapshotCupRace(BinaryReader ios) {
		// Gets or creates the entry by CupRaceSort and overwrites its schedule, loop and formation
		// fields.
		SnapshotPacket.SnapshotCupRace msg = MessageBridge.Instance.GetPacket_Snapshot<SnapshotPacket.SnapshotCupRace>(SnapshotEnum.SnapshotCupRace, ios);
		CupRaceItem tempCupRaceItem;
		if (!mCupRaceAccessor.CupRaceItemDic.TryGetValue(msg.CupRaceSort, out tempCupRaceItem)) {
			tempCupRaceItem = new CupRaceItem();
		}
		tempCupRaceItem.CurStage = msg.CurStage;
		tempCupRaceItem.CupRaceSort = msg.CupRaceSort;
		tempCupRaceItem.EquipHeroPosDic = msg.EquipHeroPosDic;
		tempCupRaceItem.ReserveHeroPosDic = msg.ReserveHeroPosDic;
		tempCupRaceItem.PointStageCompeteEndTime = msg.PointStageCompeteEndTime;
		tempCupRaceItem.PointStageEndTime = msg.PointStageEndTime;
		tempCupRaceItem.KnockoutCompeteEndTime = msg.KnockoutCompeteEndTime;
		tempCupRaceItem.KnockoutEndTime = msg.KnockoutEndTime;
		tempCupRaceItem.NextFreshTime = msg.NextFreshTime;
		tempCupRaceItem.CurLoopId = msg.CurLoopId;
		tempCupRaceItem.NextLoopId = msg.NextLoopId;
		// The write-back matters when the item was just created, because TryGetValue alone does
		// not insert it; the other cup race handlers end the same way.
		mCupRaceAccessor.CupRaceItemDic[msg.CupRaceSort] = tempCupRaceItem;
	}

	/**快照积分赛阶段**/
	public void SnapshotCupRacePointStage(BinaryReader ios) {
		SnapshotPacket.SnapshotCupRacePointStage msg = MessageBridge.Instance.GetPacket_Snapshot<SnapshotPacket.SnapshotCupRacePointStage>(SnapshotEnum.SnapshotCupRacePointStage, ios);
		CupRaceItem tempCupRaceItem;
		if (!mCupRaceAccessor.CupRaceItemDic.TryGetValue(msg.CupRaceSort, out tempCupRaceItem)) {
			tempCupRaceItem = new CupRaceItem();
		}
		tempCupRaceItem.PointStageInfo = msg.PointStageInfo;
		// The explicit assignment after ResetNextPullRankTime runs last, so the next rank pull
		// time ends up at the current stamp.
		tempCupRaceItem.ResetNextPullRankTime ();
		tempCupRaceItem.NextPullRankListTime = AppTimer.CurTimeStampMsSecond;
		mCupRaceAccessor.CupRaceItemDic [msg.CupRaceSort] = tempCupRaceItem;
	}

	/**快照位置变化*/
	public void SnapshotCupRacePosMap(BinaryReader ios) {
		SnapshotPacket.SnapshotCupRacePosMap msg = MessageBridge.Instance.GetPacket_Snapshot<SnapshotPacket.SnapshotCupRacePosMap>(SnapshotEnum.SnapshotCupRacePosMap, ios);
		CupRaceItem tempCupRaceItem;
		if (!mCupRaceAccessor.CupRaceItemDic.TryGetValue(msg.CupRaceSort, out tempCupRaceItem)) {
			tempCupRaceItem = new CupRaceItem();
		}
		// Formation-only update; the stage and time fields are untouched.
		tempCupRaceItem.EquipHeroPosDic = msg.EquipHeroPosDic;
		tempCupRaceItem.ReserveHeroPosDic = msg.ReserveHeroPosDic;
		mCupRaceAccessor.CupRaceItemDic [msg.CupRaceSort] = tempCupRaceItem;
	}

	/**快照淘汰赛阶段**/
	public void SnapshotCupRaceKnockoutStage(BinaryReader ios) {
		SnapshotPacket.SnapshotCupRaceKnockoutStage msg = MessageBridge.Instance.GetPacket_Snapshot<SnapshotPacket.SnapshotCupRaceKnockoutStage>(SnapshotEnum.SnapshotCupRaceKnockoutStage, ios);
		CupRaceItem tempCupRaceItem;
		if (!mCupRaceAccessor.CupRaceItemDic.TryGetValue(msg.CupRaceSort, out tempCupRaceItem)) {
			tempCupRaceItem = new CupRaceItem();
		}
		// Replaces the whole knockout info object.
		tempCupRaceItem.KnockoutInfo = msg.CupRaceKnockoutInfo;
		mCupRaceAccessor.CupRaceItemDic [msg.CupRaceSort] = tempCupRaceItem;
	}

	/**快照分组战报*/
	public void SnapshotCupraceKonockoutGroup(BinaryReader ios){
		SnapshotPacket.SnapshotCupraceKonockoutGroup msg = MessageBridge.Instance.GetPacket_Snapshot<SnapshotPacket.SnapshotCupraceKonockoutGroup>(SnapshotEnum.SnapshotCupraceKonockoutGroup, ios);
		CupRaceItem tempCupRaceItem;
		if (!mCupRaceAccessor.CupRaceItemDic.TryGetValue(msg.CupRaceSort, out tempCupRaceItem)) {
			tempCupRaceItem = new CupRaceItem();
		}
		// Writes one group's player data into the current knockout info; other groups keep theirs.
		tempCupRaceItem.KnockoutInfo.BattlePlayerDic[msg.GroupKey] = msg.BattleGroup;
		mCupRaceAccessor.CupRaceItemDic [msg.CupRaceSort] = tempCupRaceItem;
	}
	
	/**快照快照战报*/
	public void SnapshotCupRaceKnockoutBattle(BinaryReader ios) {
		SnapshotPacket.SnapshotCupRaceKnockoutBattle msg = MessageBridge.Instance.GetPacket_Snapshot<SnapshotPacket.SnapshotCupRaceKnockoutBattle>(SnapshotEnum.SnapshotCupRaceKnockoutBattle, ios);
		CupRaceItem tempCupRaceItem;
		if (!mCupRaceAccessor.CupRaceItemDic.TryGetValue(msg.CupRaceSort, out tempCupRaceItem)) {
			tempCupRaceItem = new CupRaceItem();
		}
		// Stores one group's battle list under its GroupKey.
		tempCupRaceItem.KnockoutInfo.BattleReportDic[msg.GroupKey] = msg.BattleItemList;
		mCupRaceAccessor.CupRaceItemDic [msg.CupRaceSort] = tempCupRaceItem;
	}

	/**快照排名*/
	public void SnapshotCupRaceRank(BinaryReader ios) {
		SnapshotPacket.SnapshotCupRaceRank msg = MessageBridge.Instance.GetPacket_Snapshot<SnapshotPacket.SnapshotCupRaceRank>(SnapshotEnum.SnapshotCupRaceRank, ios);
		CupRaceItem tempCupRaceItem;
		if (!mCupRaceAccessor.CupRaceItemDic.TryGetValue(msg.CupRaceSort, out tempCupRaceItem)) {
			tempCupRaceItem = new CupRaceItem();
		}
		// After the rank list and own rank are stored, the next rank pull is set to 30 ×
		// SecondMsSecond after now, again following ResetNextPullRankTime.
		tempCupRaceItem.PointStageInfo.PoinRankList = msg.PlayerRankList;
		tempCupRaceItem.PointStageInfo.MyRank = msg.SelfRank;
		tempCupRaceItem.ResetNextPullRankTime ();
		tempCupRaceItem.NextPullRankListTime = AppTimer.CurTimeStampMsSecond + 30 * AppTimer.SecondMsSecond;
		mCupRaceAccessor.CupRaceItemDic [msg.CupRaceSort] = tempCupRaceItem;
	}
	
	/**快照获得的冠军列表*/
	public void SnapshotCupRaceChampionList(BinaryReader ios) {
		SnapshotPacket.SnapshotCupRaceChampionList msg = MessageBridge.Instance.GetPacket_Snapshot<SnapshotPacket.SnapshotCupRaceChampionList>(SnapshotEnum.SnapshotCupRaceChampion, ios);
		CupRaceItem tempCupRaceItem;
		if (!mCupRaceAccessor.CupRaceItemDic.TryGetValue(msg.CupRaceSort, out tempCupRaceItem)) {
			tempCupRaceItem = new CupRaceItem();
		}		
		// Passes the list and count to AddRaceChampionList on the item.
		tempCupRaceItem.AddRaceChampionList(msg.ChampionList, msg.ChampionCount);
		mCupRaceAccessor.CupRaceItemDic [msg.CupRaceSort] = tempCupRaceItem;
	}	
	#endregion
	
	#region 定级赛
	
	/**快照小赛赛自己*/
	public void SnapshotJuniorRaceSelf(BinaryReader ios) {
		SnapshotPacket.SnapshotJuniorRaceSelf msg = MessageBridge.Instance.GetPacket_Snapshot<SnapshotPacket.SnapshotJuniorRaceSelf>(SnapshotEnum.SnapshotJuniorRaceSelf, ios);
		mGradeRaceAccessor.JuniorRaceStage = msg.JuniorRaceStage;
		// Edits the existing junior race info in place and assigns it back; stage times and format
		// are left to SnapshotJuniorRace.
		GradeRaceBase tempGradeRaceInfo = mGradeRaceAccessor.JuniorRaceInfo;
		tempGradeRaceInfo.ChallengeWinNum = msg.WinNum;
		tempGradeRaceInfo.ChallengeFailNum = msg.FailNum;
		tempGradeRaceInfo.BattleNum = msg.ChallengeNum;
		tempGradeRaceInfo.MyPoint = msg.Point;
		tempGradeRaceInfo.PkNpcSuccess = msg.PkNpcSuccess;
		// In the NPC stage the NPC rank is used and no pull time is scheduled; in the player stage
		// the player rank, enemy name and a 30-second pull time are set.
		if(msg.JuniorRaceStage == JuniorRaceStage.PkNpc){//当前是npc阶段，显示下场对手npc的名字
			tempGradeRaceInfo.MyPointRank = msg.PkNpcSelfRank;
			tempGradeRaceInfo.NextBattleEnemy = CBattleSetting.GetName(msg.NpcIdx);
		}else {
			tempGradeRaceInfo.MyPointRank = msg.PkPlayerSelfRank;
			// An empty enemy name falls back to the name of the battle setting
			// id_grade_race_battle_setting.
			if(string.IsNullOrEmpty(msg.EnemyName) ){
				tempGradeRaceInfo.NextBattleEnemy = CBattleSetting.GetName(GameConstUtils.id_grade_race_battle_setting);
			}else{
				tempGradeRaceInfo.NextBattleEnemy = msg.EnemyName;
			}
			mGradeRaceAccessor.NextPullJuniorSelfTime = AppTimer.CurTimeStampMsSecond + 30 * AppTimer.SecondMsSecond;
		}
		mGradeRaceAccessor.JuniorRaceInfo = tempGradeRaceInfo;
	}
	
	/**快照小赛赛*/
	public void SnapshotJuniorRace(BinaryReader ios) {
		// Full junior race sync: copies the stage times and format and builds a fresh
		// GradeRaceBase.
		SnapshotPacket.SnapshotJuniorRace msg = MessageBridge.Instance.GetPacket_Snapshot<SnapshotPacket.SnapshotJuniorRace>(SnapshotEnum.SnapshotJuniorRace, ios);
		mGradeRaceAccessor.JuniorRaceStage = msg.JuniorRaceStage;
		mGradeRaceAccessor.JuniorPkPlayerStep = msg.PkPlayerStep;
		mGradeRaceAccessor.PkNpcStartTime = msg.PkNpcStartTime;
		mGradeRaceAccessor.PkNpcEndTime = msg.PkNpcEndTime;
		mGradeRaceAccessor.PkPlayerStartTime = msg.PkPlayerStartTime;
		mGradeRaceAccessor.PkPlayerEndTime = msg.PkPlayerEndTime;
		mGradeRaceAccessor.JuniorRaceEndTime = msg.JuniorRaceEndTime;
		mGradeRaceAccessor.GradeRaceFormat = msg.GradeRaceFormat;

		// A fresh object, so counts, ranks and the enemy name from earlier junior snapshots do not
		// carry over.
		GradeRaceBase tempGradeRaceInfo = new GradeRaceBase();
		tempGradeRaceInfo.ChallengeWinNum = msg.WinNum;
		tempGradeRaceInfo.ChallengeFailNum = msg.FailNum;
		tempGradeRaceInfo.BattleNum = msg.ChallengeNum;
		tempGradeRaceInfo.MyPoint = msg.Point;
		tempGradeRaceInfo.PkNpcSuccess = msg.PkNpcSuccess;
		if(msg.JuniorRaceStage == JuniorRaceStage.PkNpc){//当前是npc阶段，显示下场对手npc的名字
			tempGradeRaceInfo.MyPointRank = msg.PkNpcSelfRank;
			// The NPC name is set only when NpcIdx is positive and its battle setting exists;
			// otherwise NextBattleEnemy keeps the new object's default.
			if( msg.NpcIdx > 0 ){
				CBattleSetting tempNpc = CBattleSetting.Fetcher.GetCBattleSettingNoCopy( msg.NpcIdx );
				if(tempNpc != null){
					tempGradeRaceInfo.NextBattleEnemy = tempNpc.Name;
				}
			}
		}else {
			tempGradeRaceInfo.MyPointRank = msg.PkPlayerSelfRank;

			if(string.IsNullOrEmpty(msg.EnemyName) ){
				tempGradeRaceInfo.NextBattleEnemy = CBattleSetting.GetName(GameConstUtils.id_grade_race_battle_setting);
			}else{
				tempGradeRaceInfo.NextBattleEnemy = msg.EnemyName;
			}
			mGradeRaceAccessor.NextPullJuniorSelfTime = AppTimer.CurTimeStampMsSecond + 30 * AppTimer.SecondMsSecond;
		}
		mGradeRaceAccessor.JuniorRaceInfo = tempGradeRaceInfo;
		// Puts the accessor in junior mode; SnapshotGradeRace sets the same flag to true.
		mGradeRaceAccessor.IsGradeRace = false;
		mGradeRaceAccessor.IsInit = true;
	}
	
	/**快照定级赛赛制*/
	public void SnapshotGradeRaceFormat(BinaryReader ios) {
		SnapshotPacket.SnapshotGradeRaceFormat msg = MessageBridge.Instance.GetPacket_Snapshot<SnapshotPacket.SnapshotGradeRaceFormat>(SnapshotEnum.SnapshotGradeRaceFormat, ios);
		mGradeRaceAccessor.GradeRaceFormat = msg.GradeRaceFormat;
	}
	
	/**快照定级赛排名*/
	public void SnapshotGradeRaceRank(BinaryReader ios) {
		SnapshotPacket.SnapshotGradeRaceRank msg = MessageBridge.Instance.GetPacket_Snapshot<SnapshotPacket.SnapshotGradeRaceRank>(SnapshotEnum.SnapshotGradeRaceRank, ios);
		// IsGradeRace selects which rank list the packet fills.
		if(msg.IsGradeRace){
			List<RankPlayerItemWinFailNum> pointRankList = new List<RankPlayerItemWinFailNum> ();
			string npcName = GameConstUtils.name_npc;
			//pk普通队和allbosss队
			for(int i = 0;i < msg.PlayerRankList.Count;i++){
				RankPlayerItemWinFailNum tempRankItem = msg.PlayerRankList[i];
				// A negative Idx marks a preset entry, renamed to name_npc plus the last two
				// digits of its absolute Idx. For example, Idx -1234 gives name_npc followed by
				// 34, and -7 gives name_npc followed by 7.
				if(tempRankItem.Idx < 0){//预设
					tempRankItem.Name = string.Format("{0}{1}" , npcName , Mathf.Abs(tempRankItem.Idx)%100);
				}
			}
			// The stored list is the packet's own list, with the renames applied in place on its
			// entries; the next grade rank pull is set one minute of SecondMsSecond units ahead.
			mGradeRaceAccessor.GradeRacePoinRankList = msg.PlayerRankList;
			mGradeRaceAccessor.NextPullGradeRaceRank = AppTimer.CurTimeStampMsSecond + 60 * AppTimer.SecondMsSecond;
		}else {
			// In junior mode the own rank always updates, and the list goes to the NPC or player
			// list depending on the stage.
			mGradeRaceAccessor.JuniorRaceInfo.MyPointRank = msg.SelfRank;
			if (msg.JuniorRaceStage == JuniorRaceStage.PkNpc) {
				List<RankPlayerItemWinFailNum> pointRankList = new List<RankPlayerItemWinFailNum> ();
				Dictionary<int,CBattleSetting> tempDic = new Dictionary<int, CBattleSetting>();
				for(int i = 0;i < msg.PlayerRankList.Count;i++){
					RankPlayerItemWinFailNum tempRankItem = msg.PlayerRankList[i];
					CBattleSetting tempBattle;
					// Battle settings are cached by Idx within this call, so repeated ids cost one
					// config lookup.
					if(!tempDic.TryGetValue(tempRankItem.Idx,out tempBattle)){
						tempBattle = CBattleSetting.Fetcher.GetCBattleSettingNoCopy(tempRankItem.Idx);
						tempDic.Add(tempRankItem.Idx,tempBattle);
					}
					// Each entry is rebuilt as an NPC item named from its battle setting.
					tempRankItem = RankPlayerItemWinFailNum.CreateNpcPlayerItem(tempRankItem , tempBattle.Name);
					pointRankList.Add(tempRankItem);
				}
				// Sorted by Num, highest first; for example, Nums 5, 9, 7 become 9, 7, 5.
				pointRankList.Sort(delegate(RankPlayerItemWinFailNum x, RankPlayerItemWinFailNum y) {
					return y.Num.CompareTo(x.Num);
				});
				mGradeRaceAccessor.PkNpcPoinRankList = pointRankList;
			}
			if (msg.JuniorRaceStage == JuniorRaceStage.PkPlayer) {
				// The player-stage list is stored as received, without sorting.
				mGradeRaceAccessor.PkPlayerPoinRankList = msg.PlayerRankList;
			}
		}
	}
	
	/**快照定级赛自己*/
	public void SnapshotGradeRaceSelf(BinaryReader ios) {
		SnapshotPacket.SnapshotGradeRaceSelf msg = MessageBridge.Instance.GetPacket_Snapshot<SnapshotPacket.SnapshotGradeRaceSelf>(SnapshotEnum.SnapshotGradeRaceSelf, ios);
		// Updates the grade race info in place; NextBattleEnemy changes only when ContainEnemyName
		// is set.
		GradeRaceBase tempGradeRaceInfo = mGradeRaceAccessor.GradeRaceInfo;
		tempGradeRaceInfo.ChallengeWinNum = msg.WinNum;
		tempGradeRaceInfo.ChallengeFailNum = msg.FailNum;
		tempGradeRaceInfo.BattleNum = msg.ChallengeNum;
		tempGradeRaceInfo.MyPoint = msg.Point;
		tempGradeRaceInfo.MyPointRank = msg.SelfRank;
		if(msg.ContainEnemyName){
			tempGradeRaceInfo.NextBattleEnemy = msg.EnemyName;
		}
		// The self pull is scheduled 30 × SecondMsSecond ahead whether or not an enemy name came.
		mGradeRaceAccessor.NextPullGradeRaceSelfTime = AppTimer.CurTimeStampMsSecond + 30 * AppTimer.SecondMsSecond;
		mGradeRaceAccessor.GradeRaceInfo = tempGradeRaceInfo;
		if(msg.AchieveGradeRaceWin > 0){
			mAchieveAccessor.CheckAchieveFinish(CAchievement.ConEnum.GradeRaceWin,0 , delegate() {
				mAchieveAccessor.GradeRaceWin = msg.AchieveGradeRaceWin;
			});
		}
	}
	
	/**快照定级赛(报名确认后开始)*/	
	public void SnapshotGradeRace(BinaryReader ios) {
		SnapshotPacket.SnapshotGradeRace msg = MessageBridge.Instance.GetPacket_Snapshot<SnapshotPacket.SnapshotGradeRace>(SnapshotEnum.SnapshotGradeRace, ios);
		mGradeRaceAccessor.GradeRaceCompeteEndTime = msg.CompetedEndTime;
		mGradeRaceAccessor.GradeRaceEndTime = msg.EndTime;
		mGradeRaceAccessor.GradeRaceFormat = msg.GradeRaceFormat;
		mGradeRaceAccessor.GradeRaceIndex = msg.CurGrade;
		mGradeRaceAccessor.RankToChampion = msg.RankToChampion;
		mGradeRaceAccessor.GradeRaceNextRefreshTime = msg.NextRefreshTime;
		mGradeRaceAccessor.GradeRaceStep = msg.GradeRaceStep;

		// Full grade race sync builds a fresh GradeRaceBase, so nothing from earlier grade
		// snapshots carries over.
		GradeRaceBase tempGradeRaceInfo = new GradeRaceBase();
		tempGradeRaceInfo.ChallengeWinNum = msg.WinNum;
		tempGradeRaceInfo.ChallengeFailNum = msg.FailNum;
		tempGradeRaceInfo.BattleNum = msg.ChallengeNum;
		tempGradeRaceInfo.MyTeamIndex = msg.GroupIndex;
		tempGradeRaceInfo.MyPoint = msg.Point;
		tempGradeRaceInfo.MyPointRank = msg.SelfRank;
		tempGradeRaceInfo.NextBattleEnemy = msg.EnemyName;
		tempGradeRaceInfo.FreshDay = msg.FreshDay;
		mGradeRaceAccessor.NextPullGradeRaceSelfTime = AppTimer.CurTimeStampMsSecond + 30 * AppTimer.SecondMsSecond;
		mGradeRaceAccessor.GradeRaceInfo = tempGradeRaceInfo;
		// Puts the accessor in grade mode and flags it as initialised.
		mGradeRaceAccessor.IsGradeRace = true;
		mGradeRaceAccessor.IsInit = true;
	}
	#endregion
	
	#region 双人赛
	
	/**快照双人赛赛事*/
	public void SnapshotDoubleRace(BinaryReader ios) {
		SnapshotPacket.SnapshotDoubleRace msg = MessageBridge.Instance.GetPacket_Snapshot<SnapshotPacket.SnapshotDoubleRace>(SnapshotEnum.SnapshotDoubleRace, ios);
		DoubleRaceItem tempRaceItem;
		if (!mDoubleRaceAccessor.DoubleRaceItemDic.TryGetValue(msg.DoubleRaceSort, out tempRaceItem)) {
			tempRaceItem = new DoubleRaceItem();
		}
		// Gets or creates the entry by DoubleRaceSort; here, and in the other double race
		// handlers, the item is put into the dictionary before being filled.
		mDoubleRaceAccessor.DoubleRaceItemDic [msg.DoubleRaceSort] = tempRaceItem;
		tempRaceItem.IsAssemHero = msg.IsAssemHeroGroup;
		tempRaceItem.EquipHeroPosDic = msg.EquipHeroPosDic;
		tempRaceItem.ReserveHeroPosDic = msg.ReserveHeroPosDic;
		tempRaceItem.DoubleRaceStage = msg.DoubleRaceStage;
		tempRaceItem.Pos = msg.Pos;
		tempRaceItem.GroupRaceEndTime = msg.GroupRaceEndTime;
		tempRaceItem.KnockoutEndTime = msg.KnockoutEndTime;
        tempRaceItem.Session = msg.Session;
		// An empty knockout player list keeps the one stored earlier.
		if (msg.KnockoutPlayerList.Count > 0) {
			tempRaceItem.KnockoutPlayerList = msg.KnockoutPlayerList;
		}
		// Marks this one race entry as synced, not the whole accessor.
		tempRaceItem.IsInit = true;
	}

	/**快照双人赛阵型*/
	public void SnapshotDoubleRaceFormat(BinaryReader ios) {
		SnapshotPacket.SnapshotDoubleRaceFormat msg = MessageBridge.Instance.GetPacket_Snapshot<SnapshotPacket.SnapshotDoubleRaceFormat>(SnapshotEnum.SnapshotDoubleRaceFormat, ios);
		DoubleRaceItem tempRaceItem;
		if (!mDoubleRaceAccessor.DoubleRaceItemDic.TryGetValue(msg.DoubleRaceSort, out tempRaceItem)) {
			tempRaceItem = new DoubleRaceItem();
		}
		mDoubleRaceAccessor.DoubleRaceItemDic [msg.DoubleRaceSort] = tempRaceItem;
		tempRaceItem.EquipHeroPosDic = msg.EquipHeroPosDic;
		tempRaceItem.ReserveHeroPosDic = msg.ReserveHeroPosDic;
		// Receiving a formation sets IsAssemHero to true whatever it was before.
		tempRaceItem.IsAssemHero = true;
	}

	/**快照淘汰赛战报*/
	public void SnapshotDoubleRaceKnockoutBattle(BinaryReader ios) {
		SnapshotPacket.SnapshotDoubleRaceKnockoutBattle msg = MessageBridge.Instance.GetPacket_Snapshot<SnapshotPacket.SnapshotDoubleRaceKnockoutBattle>(SnapshotEnum.SnapshotDoubleRaceKnockoutBattle, ios);
		DoubleRaceItem tempRaceItem;
		if (!mDoubleRaceAccessor.DoubleRaceItemDic.TryGetValue(msg.DoubleRaceSort, out tempRaceItem)) {
			tempRaceItem = new DoubleRaceItem();
		}
		mDoubleRaceAccessor.DoubleRaceItemDic [msg.DoubleRaceSort] = tempRaceItem;
		// Battle results are stored per knockout round index.
		tempRaceItem.KnockoutBattleDic [msg.RoundIndex] = msg.ResultDic;
	}

	/**快照分组赛战报*/
	public void SnapshotDoubleRaceGroupBattle(BinaryReader ios) {
		SnapshotPacket.SnapshotDoubleRaceGroupBattle msg = MessageBridge.Instance.GetPacket_Snapshot<SnapshotPacket.SnapshotDoubleRaceGroupBattle>(SnapshotEnum.SnapshotDoubleRaceGroupBattle, ios);
		DoubleRaceItem tempRaceItem;
		if (!mDoubleRaceAccessor.DoubleRaceItemDic.TryGetValue(msg.DoubleRaceSort, out tempRaceItem)) {
			tempRaceItem = new DoubleRaceItem();
		}
		mDoubleRaceAccessor.DoubleRaceItemDic [msg.DoubleRaceSort] = tempRaceItem;
		// Battle results are stored per group team index.
		tempRaceItem.GroupRaceBattleDic [msg.TeamIndex] = msg.ResultDic;
	}
	
	/**快照分组赛信息*/
	public void SnapshotDoubleRaceGroupInfo(BinaryReader ios) {
		SnapshotPacket.SnapshotDoubleRaceGroup msg = MessageBridge.Instance.GetPacket_Snapshot<SnapshotPacket.SnapshotDoubleRaceGroup>(SnapshotEnum.SnapshotDoubleRaceGroup, ios);
		DoubleRaceItem tempRaceItem;
		if (!mDoubleRaceAccessor.DoubleRaceItemDic.TryGetValue(msg.DoubleRaceSort, out tempRaceItem)) {
			tempRaceItem = new DoubleRaceItem();
		}
		mDoubleRaceAccessor.DoubleRaceItemDic [msg.DoubleRaceSort] = tempRaceItem;
		// Sets the round number, next battle time, player list and win/loss map for one team.
		tempRaceItem.GroupRaceNextBattleTime = msg.NextBattleTime;
		tempRaceItem.GroupRaceRound = msg.GroupRaceRound;
		tempRaceItem.GroupRacePlayerDic [msg.TeamIndex] = msg.PlayerList;
		tempRaceItem.MatchWinLose [msg.TeamIndex] = msg.ResultDic;
	}

	/**快照淘汰赛信息*/
	public void SnapshotDoubleRaceKnockoutInfo(BinaryReader ios) {
		SnapshotPacket.SnapshotDoubleRaceKnockoutRound msg = MessageBridge.Instance.GetPacket_Snapshot<SnapshotPacket.SnapshotDoubleRaceKnockoutRound>(SnapshotEnum.SnapshotDoubleRaceKnockoutRound, ios);
		DoubleRaceItem tempRaceItem;
		if (!mDoubleRaceAccessor.DoubleRaceItemDic.TryGetValue(msg.DoubleRaceSort, out tempRaceItem)) {
			tempRaceItem = new DoubleRaceItem();
		}
		mDoubleRaceAccessor.DoubleRaceItemDic [msg.DoubleRaceSort] = tempRaceItem;
		tempRaceItem.KnockoutNextBattleTime = msg.NextBattleTime;
		tempRaceItem.KnockoutRound = msg.CurRound;
		// Champion info is replaced only when the packet says it carries one.
		if (msg.HaveChampionInfo) {
			tempRaceItem.DoubleChampionItem = msg.ChampionItem;
		}
		// Passes the round's winners, losers and final winners to SetKnockoutPlayerInfo.
		tempRaceItem.SetKnockoutPlayerInfo (msg.Round, msg.WinnerList, msg.FailList,msg.FinalWinnerList);
	}

	/**快照获得的冠军列表*/
	public void SnapshotDoubleRaceChampion(BinaryReader ios) {
		SnapshotPacket.SnapshotDoubleRaceChampion msg = MessageBridge.Instance.GetPacket_Snapshot<SnapshotPacket.SnapshotDoubleRaceChampion>(SnapshotEnum.SnapshotDoubleRaceChampion, ios);
		DoubleRaceItem tempRaceItem;
		if (!mDoubleRaceAccessor.DoubleRaceItemDic.TryGetValue(msg.DoubleRaceSort, out tempRaceItem)) {
			tempRaceItem = new DoubleRaceItem();
		}
		mDoubleRaceAccessor.DoubleRaceItemDic [msg.DoubleRaceSort] = tempRaceItem;
		tempRaceItem.AddRaceChampionList (msg.ChampionList, msg.ChampionCount);
	}
	#endregion

	#region 培养赛
		
	/**快照培养赛主信息*/
	public void SnapshotDevelopRace(BinaryReader ios) {
		SnapshotPacket.SnapshotDevelopRace msg = MessageBridge.Instance.GetPacket_Snapshot<SnapshotPacket.SnapshotDevelopRace>(SnapshotEnum.SnapshotDevelopRace, ios);
		// Replaces the develop race accessor and flags the new one as initialised.
		mDevelopRaceAccessor = msg.DevelopRaceAccessor;
		mDevelopRaceAccessor.IsInit = true;
	}
	
	/**快照培养赛赛制*/
	public void SnapshotDevelopRaceFormat(BinaryReader ios) {
		SnapshotPacket.SnapshotDevelopRaceFormat msg = MessageBridge.Instance.GetPacket_Snapshot<SnapshotPacket.SnapshotDevelopRaceFormat>(SnapshotEnum.SnapshotDevelopRaceFormat, ios);
		// Changes only the race format.
		mDevelopRaceAccessor.RaceFormat = msg.DevelopRaceFormat;
	}
		
	/**快照培养赛自己*/
	public void SnapshotDevelopRaceSelf(BinaryReader ios) {
		SnapshotPacket.SnapshotDevelopRaceSelf msg = MessageBridge.Instance.GetPacket_Snapshot<SnapshotPacket.SnapshotDevelopRaceSelf>(SnapshotEnum.SnapshotDevelopRaceSelf, ios);
		mDevelopRaceAccessor.ChallengeNum = msg.ChallengeNum;
		mDevelopRaceAccessor.PointKey = msg.PointKey;
		mDevelopRaceAccessor.NpcList = msg.NpcList;
		// Both rank resets run after the new point key and NPC list are stored.
		mDevelopRaceAccessor.ResetPointRank ();
		mDevelopRaceAccessor.ResetMyPointRank ();
	}
	
	#endregion
	
	/**同步等级提升**/
	public void SnapshotTeamLevelUp(BinaryReader ios) {
		SnapshotPacket.SnapshotTeamLevelUp msg = MessageBridge.Instance.GetPacket_Snapshot<SnapshotPacket.SnapshotTeamLevelUp>(SnapshotEnum.SnapshotTeamLevelUp, ios);
		// Updates team level data on the current develop accessor; unlike SnapshotTravel, it does
		// not set the TempStorage level-up flag.
		mDevelopAccessor.ConditionMap = msg.ConditionDic;
		mDevelopAccessor.MaxTeamLevel = msg.MaxTeamLevel;
		mDevelopAccessor.HistoryTeamLv = msg.HistoryTeamLv;
	}
	
	#region 图鉴
	/**获取事件图鉴(未解锁的返回空事件)**/
	public List<CBookEvent> GetUnlockEventBook(out List<int> ownBookList){
		// Returns one entry per configured event book in config order: the config object if its
		// Sort bit is set, else a placeholder built from the Sort alone. ownBookList receives the
		// Idx of each unlocked book.
		TBigInteger bookBinary = mPlayerData.BookEventBinary;
		List<CBookEvent> retBookList = new List<CBookEvent>();
		ownBookList = new List<int>();
		List<CBookEvent> cBookEventList = CBookEvent.Fetcher.GetCBookEventAllNoCopy();
		for(int i = 0 ; i < cBookEventList.Count ; i++){
			if(bookBinary.IsTrueInLayer(cBookEventList[i].Sort)){
				retBookList.Add(cBookEventList[i]);
				ownBookList.Add(cBookEventList[i].Idx);
			}else{
				CBookEvent tempBook = new CBookEvent(cBookEventList[i].Sort);
				retBookList.Add(tempBook);
			}
		}
		return retBookList;
	}
	
	/**获取所有勋章及解锁状态**/
	public List<MedalInfo> GetOwnMedals(){
		TBigInteger medalBinary = mPlayerData.MedalBinary;
		List<MedalInfo> retMedals = new List<MedalInfo>();
		List<CMedal> cMedalList = CMedal.Fetcher.GetCMedalAllNoCopy();
		for(int i = 0 ; i < cMedalList.Count ; i++){
			MedalInfo tempInfo = new MedalInfo(cMedalList[i]);
			// Sort 0 counts as unlocked without checking the bit set.
			tempInfo.IsUnlock = cMedalList[i].Sort == 0 || medalBinary.IsTrueInLayer(cMedalList[i].Sort);
			retMedals.Add(tempInfo);
		}
		return retMedals;
	}
	
	/**种族是否已解锁(成就点数足够)**/
	public bool GetSpeicesIsUnlock(int speices){
		CSpecies tempSpecies = CSpecies.Fetcher.GetCSpeciesByNoCopy(speices);
		// An unknown species id returns false. Otherwise the species unlocks once achievement
		// Point reaches its threshold; for example, Point 120 unlocks a species needing 100 but
		// not one needing 150.
		if(tempSpecies != null && mAchieveAccessor.Point >= tempSpecies.Point){
			return true;
		}
		return false;
	}
	
	/**获取所有已解锁的种族**/
	public List<CSpecies> GetUnlockSpecies(){
		List<CSpecies> retSpecies = new List<CSpecies>();
		List<CSpecies> cSpeciesList = CSpecies.Fetcher.GetCSpeciesAllNoCopy();
		for(int i = 0 ; i < cSpeciesList.Count ; i++){
			// Keeps config order and filters with GetSpeicesIsUnlock.
			if(GetSpeicesIsUnlock(cSpeciesList[i].Idx)){
				retSpecies.Add(cSpeciesList[i]);
			}
		}
		return retSpecies;
	}
	#endregion
	
	/**快照工作**/
	public void SnapshotWork(BinaryReader ios) {
		SnapshotPacket.SnapshotWork msg = MessageBridge.Instance.GetPacket_Snapshot<SnapshotPacket.SnapshotWork>(SnapshotEnum.SnapshotWork, ios);		
		// Copies the three work fields into the current train accessor and marks work as
		// initialised.
		TrainAccessor.TotalWorkTime = msg.MyTrainAccessor.TotalWorkTime;
		TrainAccessor.WorkMap = msg.MyTrainAccessor.WorkMap;
		TrainAccessor.WorkUnlock = msg.MyTrainAccessor.WorkUnlock;
		TrainAccessor.IsWorkInited = true;
	}
	
	/**快照完成工作**/
	public void SnapshotWorkFinish(BinaryReader ios) {
		SnapshotPacket.SnapshotWorkFinish msg = MessageBridge.Instance.GetPacket_Snapshot<SnapshotPacket.SnapshotWorkFinish>(SnapshotEnum.SnapshotWorkFinish, ios);
		TrainAccessor.TotalWorkTime = msg.TotalWorkTime;
		foreach (KeyValuePair<int, long> entry in msg.WorkUnlock) {
			// Each unlocked work group is written through CheckAchieveFinish, with its key for the
			// group condition and 0 for the all-groups condition.
			mAchieveAccessor.CheckAchieveFinish(CAchievement.ConEnum.WorkGroupUnlock,entry.Key, CAchievement.ConEnum.WorkGroupAllUnlock, 0, delegate() {
					TrainAccessor.WorkUnlock[entry.Key] = entry.Value;
			});
		}
		// The finished work is removed from WorkMap if present.
		if (TrainAccessor.WorkMap.ContainsKey(msg.FinishWorkId)) {
			TrainAccessor.WorkMap.Remove(msg.FinishWorkId);
		}
		// WorkTime goes through its check on every finish, with no positive-value guard.
		mAchieveAccessor.CheckAchieveFinish(CAchievement.ConEnum.WorkTime, 0, delegate() {
			mAchieveAccessor.WorkTime = msg.AchieveWorkTime;
		});
	}
	
	/**快照声望**/
	public void SnapshotPrestige(BinaryReader ios) {
		SnapshotPacket.SnapshotPrestige msg = MessageBridge.Instance.GetPacket_Snapshot<SnapshotPacket.SnapshotPrestige>(SnapshotEnum.SnapshotPrestige, ios);
		// Only PrestigeDict is taken from the packet's accessor; the cached prestige accessor
		// itself is kept.
		mPrestigeAccessor.PrestigeDict = msg.MyPrestigeAccessor.PrestigeDict;
		mPrestigeAccessor.IsInit = true;
	}
	
	/**快照声望任务**/
	public void SnapshotPrestigeQuest(BinaryReader ios) {
		SnapshotPacket.SnapshotPrestigeQuest msg = MessageBridge.Instance.GetPacket_Snapshot<SnapshotPacket.SnapshotPrestigeQuest>(SnapshotEnum.SnapshotPrestigeQuest, ios);
		DevelopAccessor.IsPrestigeQuestInit = true;
		DevelopAccessor.PrestigeQuest = msg.PrestigeQuestProgress;
	}
	
	/**快照训练**/
	public void SnapshotTrainLevel(BinaryReader ios) {
		SnapshotPacket.SnapshotTrainLevel msg = MessageBridge.Instance.GetPacket_Snapshot<SnapshotPacket.SnapshotTrainLevel>(SnapshotEnum.SnapshotTrainLevel , ios);
		// With isAll, the whole map is replaced; otherwise entries are merged and a level-up
		// window may open.
		if(msg.isAll){
			mTrainAccessor.TrainLevelMap = msg.trainDic;
			mTrainAccessor.IsTrainInit = true;
		}else{
			PlayerTrainElem levelTrain = null;
			List<PlayerTrainElem> newTrainAll = new List<PlayerTrainElem>();
			foreach( var entry in msg.trainDic){
				// Detection runs before the merge because the merge overwrites the old levels; if
				// several entries rose, the last one visited is shown.
				if(mTrainAccessor.TrainLevelMap.ContainsKey(entry.Key)){
					if(msg.trainDic[entry.Key].CTrain.Level > mTrainAccessor.TrainLevelMap[entry.Key].CTrain.Level){
						levelTrain = msg.trainDic[entry.Key];
					}
				}else{
					// Keys not yet held are new train entries, and they are passed to the window
					// as well.
					newTrainAll.Add(entry.Value);
				}
			}			
			//更新字典
			foreach( var entry in msg.trainDic){
				mTrainAccessor.TrainLevelMap[entry.Key] = entry.Value;
			}
			
			// For example, stored {1: level 2} and packet {1: level 3, 5: level 1} show entry 1
			// with [entry 5]. New entries alone open no window.
			if(levelTrain != null){
				// The window is opened before Init receives the levelled entry and the new list.
				Window_LevelUp window = UIRootMgr.Instance.OpenWindow<Window_LevelUp>(WinName.Window_LevelUp, CloseUIEvent.None);
				window.OpenWindow();
				window.Init(levelTrain, newTrainAll);
			}
		}
	}
		
	/**快照解锁事件图鉴 **/
	public void SnapshotUnlockEventBook(BinaryReader ios) {
		SnapshotPacket.SnapshotUnlockEventBook msg = MessageBridge.Instance.GetPacket_Snapshot<SnapshotPacket.SnapshotUnlockEventBook>(SnapshotEnum.SnapshotUnlockEventBook, ios);
	}
	
	#region 远征
	/**快照远征**/
	public void SnapshotExpedition(BinaryReader ios) {
		SnapshotPacket.SnapshotExpedition msg = MessageBridge.Instance.GetPacket_Snapshot<SnapshotPacket.SnapshotExpedition>(SnapshotEnum.SnapshotExpedition, ios);
		// Replaces the expedition accessor and flags the new one as initialised.
		mExpeditionAccessor = msg.ExpeditionAccessor;
		mExpeditionAccessor.IsInit = true;
	}
	
	/**快照远征阵型**/
	public void SnapshotExpeditionFormat(BinaryReader ios) {
		SnapshotPacket.SnapshotExpeditionFormat msg = MessageBridge.Instance.GetPacket_Snapshot<SnapshotPacket.SnapshotExpeditionFormat>(SnapshotEnum.SnapshotExpeditionFormat, ios);
		// Changes only the equipped expedition heroes.
		mExpeditionAccessor.EquipHeros = msg.EquipHeros;
	}
	
	/**快照远征进度**/
	public void SnapshotExpeditionStep(BinaryReader ios) {
		SnapshotPacket.SnapshotExpeditionStep msg = MessageBridge.Instance.GetPacket_Snapshot<SnapshotPacket.SnapshotExpeditionStep>(SnapshotEnum.SnapshotExpeditionStep, ios);
		// Progress, heroes, NPC hp and NPC list are each replaced from the packet.
		mExpeditionAccessor.ExpeditionProgress = msg.ExpeditionProgress;
		mExpeditionAccessor.HeroDic = msg.HeroDic;
		mExpeditionAccessor.NpcHp = msg.NpcHp;
		mExpeditionAccessor.NpcList = msg.NpcList;
	}
	#endregion
	#region 快照监听
	//注册我的数据改变监听,数据变化时会通过Handler发出通知
	private Dictionary<PrefsSnapShotEventType , List<Action>> mSnapShotHandlers = new Dictionary<PrefsSnapShotEventType, List<Action>>();
	private Dictionary<PrefsSnapShotEventType , Action<object>> mSnapShotObjectHandlers = new Dictionary<PrefsSnapShotEventType, Action<object>>();
	/// <summary>
	/// Adds handler to the list for ty. Delegates compare equal by target and method, so
	/// registering the same method of the same object twice is ignored; calls follow registration
	/// order.
	/// </summary>
	public void RegisterSnapShotHandler(PrefsSnapShotEventType ty , Action handler){
		if(mSnapShotHandlers.ContainsKey(ty)){
			List<Action> handlerList = mSnapShotHandlers[ty];
			if( !handlerList.Contains(handler) ){
				handlerList.Add(handler);
				mSnapShotHandlers[ty] = handlerList;
			}
		}else{
			List<Action> handlerList = new List<Action>(){
				handler
			};
			mSnapShotHandlers.Add(ty,handlerList);
		}
	}
	//移除我的数据改变监听,注意移除时机
	public void RemoveSnapShotHandler(PrefsSnapShotEventType ty , Action handler){
		// An unknown type or handler is ignored, and an emptied list stays in the dictionary.
		if(mSnapShotHandlers.ContainsKey(ty) && mSnapShotHandlers[ty].Contains(handler)){
			mSnapShotHandlers[ty].Remove(handler);
		}
	}
	//当相应数据发生变化时(如技巧学习后的默认值)由相应数据适配器触发
	public void OnSnapShotHappend(PrefsSnapShotEventType ty){
		// Calls handlers by index in registration order; a type with nothing registered does
		// nothing.
		if(mSnapShotHandlers.ContainsKey(ty) && mSnapShotHandlers[ty] != null){
			List<Action> handlerList = mSnapShotHandlers[ty];
			for(int i = 0 ; i < handlerList.Count ; i++){
				handlerList[i]();
			}
		}
	}
	#endregion
	#region 属性相关
	//获得属性值别名
	public int GainValByDecorate(GamePlayer player , CDecorate.DecorateEnum decorateEnum){
		// The bonus for one decoration kind is computed by CDecorate.Fetcher from the player's
		// owned decoration bit set.
		int retVal = CDecorate.Fetcher.GetDecorateAdd(decorateEnum , player.DecorateBinary);
		return retVal;
	}
	//检查消耗物品是否足够(外层的if返回判断应设为CheckConsuming)
	public bool CheckConsume(CCommodity.SellType[] sellTypes , int[] costIds , int[] costNums){
		// Checks every entry without stopping at the first shortfall, so each missing cost shows
		// its own message. costIds and costNums need at least as many entries as sellTypes.
		bool retVal = true;
		for(int i=0;i<sellTypes.Length;i++){
			// Any SellType other than Item is checked as money, with costIds[i] read as the wealth
			// type.
			CLoot.LootType lootType = sellTypes[i] == CCommodity.SellType.Item ? CLoot.LootType.Item : CLoot.LootType.Money;
			if(!CheckConsume(lootType , costIds[i] , costNums[i] , true)){
				retVal = false;
			}
		}
		return retVal;
	}
	public bool CheckConsume(CLoot.LootType lootType , GamePlayer.WealthType goodsIdx , int costNum , bool needShow){
		// Casts the wealth enum to its int id and forwards to the general check.
		return CheckConsume(lootType,(int)goodsIdx,costNum,needShow);
	}
	//检查消耗物品是否足够(外层的if返回判断应设为CheckConsuming)
	public bool CheckConsume(CLoot.LootType lootType , int goodsIdx , int costNum , bool needShow){
		// Returns true only when the held amount is at least costNum; for example, 100 gold
		// against a cost of 100 passes and 99 fails.
		switch(lootType){
			case CLoot.LootType.Money:
				switch( (GamePlayer.WealthType)goodsIdx ){
					case GamePlayer.WealthType.Diamond:
						if(PlayerData.Diamond < costNum){
							if(needShow){
								UIRootMgr.Instance.MessageBox.ShowInfo_OnlyOk(ServerStatusCode.GLOBAL_WARN_CODE_ZHUAN_SHI_BU_ZU);
							}
							return false;
						}
						break;
					case GamePlayer.WealthType.Gold:
						if(PlayerData.Gold < costNum){
							if(needShow){
								UIRootMgr.Instance.MessageBox.ShowInfo_OnlyOk(ServerStatusCode.GLOBAL_WARN_CODE_JIN_BI_BU_ZU);
							}
							return false;
						}
						break;
					case GamePlayer.WealthType.Potentail:
						if(PlayerData.Potential < costNum){
							if(needShow){
								UIRootMgr.Instance.MessageBox.ShowInfo_OnlyOk(ServerStatusCode.GLOBAL_WARN_CODE_QIAN_NENG_BU_ZU);
							}
							return false;
						}
						break;
					// An unknown wealth type, like an unknown loot type below, shows a config
					// error whatever needShow is and returns false.
					default:
						UIRootMgr.Instance.MessageBox.ShowInfo_OnlyOk(LangMgr.GetTextFormat("配置错误{0}",goodsIdx),Color.black);
						return false;
				}
				break;
			case CLoot.LootType.Item:
				// Items are checked against their inventory count, which is 0 when not held.
				int ownNum = GetItemNum(goodsIdx);
				if(ownNum < costNum){
					if(needShow){
						// The shortage message names the item through CItem.GetColorName.
						UIRootMgr.Instance.MessageBox.ShowInfo_OnlyOk(LangMgr.GetTextFormat("{0}数量不足",CItem.GetColorName(goodsIdx)),Color.black);
					}
					return false;
				}
				break;
			default:
				UIRootMgr.Instance.MessageBox.ShowInfo_OnlyOk(LangMgr.GetTextFormat("配置错误{0}",lootType),Color.black);
				return false;
		}		
		return true;
	}	
	#endregion
	#region 邮件系统
	public void SnapshotMailDetial(BinaryReader ios) {
		// Looks up the local mail by the packet's Idx. Only DIY mails take context, sender and
		// goods from the packet; other mails keep their local content, and IsInit is set either
		// way.
		SnapshotPacket.SnapshotMailDetial msg = MessageBridge.Instance.GetPacket_Snapshot<SnapshotPacket.SnapshotMailDetial>(SnapshotEnum.SnapshotMailDetial,ios);
		//赛事邮件实际为预设邮件
		MailItem tempMail = mMailAccessor.MailList[msg.MailItem.Idx];
		if(tempMail.MailType == MailItem.MailEnum.DIY) {
			tempMail.Context = msg.MailItem.Context;
			tempMail.Sender = msg.MailItem.Sender;
			tempMail.GoodsList = msg.MailItem.GoodsList;
		}
		tempMail.IsInit = true;
	}
	
	/**快照邮件列表**/
	public void SnapshotMail(BinaryReader ios) {
		SnapshotPacket.SnapshotMail msg = MessageBridge.Instance.GetPacket_Snapshot<SnapshotPacket.SnapshotMail>(SnapshotEnum.SnapshotMail,ios);
		// Removals run before additions.
		mMailAccessor.RemoveMail(msg.RemoveMailList);
		mMailAccessor.AddMail(msg.MailList);
        // Once Inited is set, HaveMailNoOpened stops relying on the IsHaveNewMail flag.
        mMailAccessor.Inited = true;
	}
	
	/**打开邮件详情**/
	public void OpenMailDetail(int mailIdx){
		// An unknown index is ignored.
		if(mMailAccessor.MailList.ContainsKey(mailIdx)){
			mMailAccessor.MailList[mailIdx].IsOpened = true;
		}
	}
	
	/**有邮件未打开**/
	public bool HaveMailNoOpened(){
        // Before the mail list has loaded, the new-mail flag from entry or attribute snapshots
        // decides. After that, pending new mails or any unopened mail in the list count.
        if (!mMailAccessor.Inited && mMailAccessor.IsHaveNewMail)
        {
            return true;
        }
        if (mMailAccessor.NewMailList.Count > 0)
        {
            return true;
        }
        foreach (var entry in MailData.MailList)
        {
            if (!entry.Value.IsOpened)
            {
                return true;
            }
        }
        return false;
	}
	#endregion
		
	#region 轮播
	
	/**快照广播(跑马灯等)**/
	public void SnapshotBanner(BinaryReader ios) {
		SnapshotPacket.SnapshotBanner msg = MessageBridge.Instance.GetPacket_Snapshot<SnapshotPacket.SnapshotBanner>(SnapshotEnum.SnapshotBanner,ios);
        //广播信息，因为是上行，UI拦截逻辑运算量不大就不写到返回处理中
        if (UIRootMgr.Instance != null && LobbySceneMainUIMgr.Instance != null)
        {
            //根据重复数来计算时间,每次时间间隔一分钟
            for (int i = 0; i < msg.RepeatNum; i++)
            {
                // Queues RepeatNum banners at now plus i × MinOffsetTime × SecondMsSecond; for
                // example, RepeatNum 3 gives offsets of 0, 1 and 2 steps. Nothing is queued if
                // either UI manager is missing or RepeatNum is 0 or less.
                UIRootMgr.Instance.Window_UpTips.InitBannerTips(msg.Context, AppTimer.CurTimeStampMsSecond + msg.MinOffsetTime * AppTimer.SecondMsSecond * i, true);
            }
        }
	}
	
	#endregion
		
	
	#region 训练相关
	
	//获取所有的待训练列表
	public List<PlayerWorkElem> GetWorkList(){
		List<PlayerWorkElem> workList = new List<PlayerWorkElem>();
		// Returns the live work entries from WorkMap in dictionary order.
		foreach( KeyValuePair<int, PlayerWorkElem> entry  in TrainAccessor.WorkMap ){
			workList.Add(entry.Value);
		}
		return workList;
	}
	
	#endregion
}
