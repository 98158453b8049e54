/*
 * Builds outgoing client-to-server request packets and decodes incoming server packets for a game
 * client. It keeps one packet object per message code and reuses it instead of allocating a new
 * one each time. Six dictionaries act as pools, split by direction and protocol family: NetPacket
 * codes (NetCode_C and NetCode_S), SymmetricEnum codes for each direction, and snapshot and
 * broadcast codes. Request builders fetch or create the pooled packet through C2S_EmptyPacket or
 * an inline lookup, write the arguments into it and return it; decoders fetch or create the pooled
 * packet and fill it with ReadFrom from a BinaryReader. Since every code maps to one shared
 * instance, the next call for the same code overwrites a returned packet, so callers should finish
 * sending or reading it before then.
 */
using static LoadDataFromHTTPS;
using static NetPacket;
using System.Collections.Generic;
using System.IO;
using static SymmetricPacket;
using UnityEngine;

/// <summary>
/// 消息桥接
/// </summary>
public class MessageBridge
{
    /// <summary>
    /// Backing field for Instance; it stays null until Instance is first read.
    /// </summary>
    private static MessageBridge mInstance;
    /// <summary>
    /// The first read constructs the bridge, and every later read returns that same object, so
    /// every caller going through Instance shares the same six pools and the same pooled packets.
    /// </summary>
    public static MessageBridge Instance { get { if(mInstance == null) { mInstance = new MessageBridge(); }return mInstance; } }
    /// <summary>
    /// The constructor is public and does nothing. The pools come from field initializers, so a
    /// bridge created with new has its own empty pools, independent of the Instance object.
    /// </summary>
    public MessageBridge()
    {
    }

    /// <summary>
    /// Empties only the two NetPacket pools, client and server. The SymmetricEnum, snapshot and
    /// broadcast pools keep their packets, so builders and decoders using those keep returning the
    /// same instances after this call. The next NetPacket request or reply after clearing allocates
    /// a fresh packet and registers it again.
    /// </summary>
    public void ClearPool()
    {
        // Clearing drops the pool's references. Packets a caller still holds stay usable but are
        // no longer shared with later calls.
        this.mNCodePool.Clear();
        this.mNSCodePool.Clear();
    }

    #region 包的复用
    /// <summary>
    /// Outgoing NetPacket requests keyed by NetCode_C, one packet per code, filled by the
    /// inline-lookup builders near the end of the class. 128 is only the starting capacity; the
    /// dictionary grows past it if needed.
    /// </summary>
    Dictionary<NetCode_C, IPacket> mNCodePool = new Dictionary<NetCode_C, IPacket>(128);
    /// <summary>
    /// Incoming NetPacket replies keyed by NetCode_S, filled by the S2C_* decoders near the end of
    /// the class.
    /// </summary>
    Dictionary<NetCode_S, IPacket> mNSCodePool = new Dictionary<NetCode_S, IPacket>(128);
    /// <summary>
    /// Incoming SymmetricEnum packets used by GetPacket_S2C. This pool is separate from the
    /// outgoing one, so the same SymmetricEnum value can hold a request type in one pool and a
    /// reply type in the other without a cast clash.
    /// </summary>
    Dictionary<SymmetricEnum, IPacket> mS2C_CodePool = new Dictionary<SymmetricEnum, IPacket>(128);
    /// <summary>
    /// Outgoing SymmetricEnum packets. C2S_EmptyPacket fills this pool, and so do the two ad
    /// builders that look it up directly. No method in this class clears it.
    /// </summary>
    Dictionary<SymmetricEnum, IPacket> mC2S_CodePool = new Dictionary<SymmetricEnum, IPacket>(128);
    /// <summary>
    /// Snapshot packets read by GetPacket_Snapshot. The starting capacity of 20 only presizes the
    /// dictionary.
    /// </summary>
    Dictionary<SnapshotEnum, IPacket> mSnapshot_CodePool = new Dictionary<SnapshotEnum, IPacket>(20);
    /// <summary>
    /// 广播包
    /// </summary>
    Dictionary<BroadcastEnum, IPacket> mBroadcast_CodePool = new Dictionary<BroadcastEnum, IPacket>(10);
    /// <summary>
    /// Decodes an incoming symmetric packet into the pooled instance for code and creates that
    /// instance on first use. Every call with the same code returns the same object, so a result
    /// kept from an earlier call shows the newest data once this runs again. The first T used for a
    /// code fixes the stored type, and a later call with a different T for that code throws
    /// InvalidCastException at the cast.
    /// </summary>
    public T GetPacket_S2C<T>(SymmetricEnum code, BinaryReader ios) where T : Packet, new()
    {
        IPacket packet = null;
        // On a hit, the existing object is reused and ReadFrom overwrites its fields from the
        // stream.
        if (mS2C_CodePool.TryGetValue(code, out packet))
        {
            T result = (T)packet;
            result.ReadFrom(ios);
            return result;
        }

        // On a miss, ReadFrom runs before Add. If reading throws, nothing is stored, and the next
        // call for this code starts over with a new T.
        packet = new T();
        packet.ReadFrom(ios);
        // Add cannot meet a duplicate key here, because TryGetValue has just reported the code
        // absent.
        mS2C_CodePool.Add(code, packet);

        return (T)packet;
    }
    /// <summary>
    /// Uses the same reuse scheme as GetPacket_S2C but is backed by the snapshot pool, so snapshot
    /// codes never share instances with symmetric ones. A type mismatch for a code throws in the
    /// same way.
    /// </summary>
    public T GetPacket_Snapshot<T>(SnapshotEnum code, BinaryReader ios) where T : Packet, new()
    {
        IPacket packet = null;
        if (mSnapshot_CodePool.TryGetValue(code, out packet))
        {
            T result = (T)packet;
            result.ReadFrom(ios);
            return result;
        }

        packet = new T();
        packet.ReadFrom(ios);
        mSnapshot_CodePool.Add(code, packet);

        return (T)packet;
    }
    /// <summary>
    /// Uses the same scheme again over the broadcast pool. A broadcast T is created once per
    /// BroadcastEnum and read into again on every later message with that code.
    /// </summary>
    public T GetPacket_Broadcast<T>(BroadcastEnum code, BinaryReader ios) where T : Packet, new()
    {
        IPacket packet = null;
        if (mBroadcast_CodePool.TryGetValue(code, out packet))
        {
            T result = (T)packet;
            result.ReadFrom(ios);
            return result;
        }

        packet = new T();
        packet.ReadFrom(ios);
        mBroadcast_CodePool.Add(code, packet);

        return (T)packet;
    }
    /// <summary>
    /// 对称包重用
    /// </summary>
    public T C2S_EmptyPacket<T>(SymmetricEnum code) where T : Packet, new()
    {
        // Returns the one outgoing packet registered for code, and creates and stores a new T on
        // first use. It does not reset the packet, so any field a caller leaves unset keeps the
        // value from the previous request with the same code. A T that differs from the type
        // already registered for code throws InvalidCastException at the cast.
        IPacket packet = null;
        var result = (T)null;
        if (mC2S_CodePool.TryGetValue(code, out packet))
        {
            // The existing instance comes back as is. For example, C2S_Login("a","x") followed by
            // C2S_Login("b","y") returns the same object twice, and both references then show "b"
            // and "y".
            result = (T)packet;

        }
        else
        {
            // The new packet is stored before the caller writes its fields, so a builder that
            // throws while assigning still leaves the instance registered.
            result = new T();
            mC2S_CodePool.Add(code, result);
        }

        return result;
    }

    /// <summary>
    /// C2S_Ping
    /// </summary>
    public IPacket C2S_Ping()
    {
        // Ping has no fields, so repeated pings hand out the same unchanged object.
        var packet = C2S_EmptyPacket<C2S_Ping>(SymmetricEnum.Ping);

        return packet;
    }

    /// <summary>
    /// C2S_Login
    /// </summary>
    public IPacket C2S_Login(string username, string passwd)
    {
        // The pooled login packet keeps these credentials until the next C2S_Login call replaces
        // them.
        var packet = C2S_EmptyPacket<C2S_Login>(SymmetricEnum.Login);
        packet.Username = username;
        packet.Password = passwd;

        return packet;
    }
    /// <summary>
    /// C2S_VerifyToken
    /// </summary>
    public IPacket C2S_VerifyToken(int idx, string token)
    {
        // Qualified with SymmetricPacket to pick that family's C2S_VerifyToken. C2S_PassportVerity
        // fills the NetPacket type of the same name from the NetCode_C pool, so the two never
        // share an instance.
        var packet = C2S_EmptyPacket<SymmetricPacket.C2S_VerifyToken>(SymmetricEnum.VerifyToken);
        packet.Token = token;

        return packet;
    }
    /// <summary>
    /// C2S_EnterGame
    /// </summary>
    public IPacket C2S_EnterGame(string token)
    {
        // This token overload fills the SymmetricPacket type. C2S_EnterGame(int) further down
        // fills the NetPacket type in the NetCode_C pool, which ClearPool empties and this pool
        // does not.
        var packet = C2S_EmptyPacket<SymmetricPacket.C2S_EnterGame>(SymmetricEnum.EnterGame);
        packet.Token = token;

        return packet;
    }
    /// <summary>
    /// C2S_EnterLobby
    /// </summary>
    public IPacket C2S_EnterLobby(string token)
    {
        // Same token-only shape as C2S_EnterGame(string), but under its own code, so the two hold
        // separate packets.
        var packet = C2S_EmptyPacket<C2S_EnterLobby>(SymmetricEnum.EnterLobby);
        packet.Token = token;

        return packet;
    }

    /// <summary>
    /// C2S_CreateRole
    /// </summary>
    public IPacket C2S_CreateRole(string roleName)
    {
        var packet = C2S_EmptyPacket<SymmetricPacket.C2S_CreateRole>(SymmetricEnum.CreateRole);
        // Only RoleName is written, so the packet carries nothing else from the caller.
        packet.RoleName = roleName;

        return packet;
    }
    /// <summary>
    /// 注册
    /// </summary>
    public IPacket C2S_Register(string userName, string password, PlatformType platform, string channel)
    {
        // All four fields are rewritten on every call, so nothing from an earlier registration
        // attempt remains in the shared packet.
        var packet = C2S_EmptyPacket<C2S_Register>(SymmetricEnum.Register);

        packet.UserName = userName;
        packet.Password = password;
        packet.Platform = platform;
        packet.Channel = channel;

        return packet;
    }
    /// <summary>
    /// 拉取数据同步
    /// </summary>
    public IPacket C2S_PullInfo(PullInfoType type, int idx = 0)
    {
        // idx defaults to 0. Because the packet is pooled, a call that omits idx writes 0 instead
        // of keeping the previous request's index.
        var packet = C2S_EmptyPacket<C2S_PullInfo>(SymmetricEnum.PullInfo);
        packet.PullType = type;
        packet.Idx = idx;

        return packet;
    }

    /// <summary>
    /// 招募英雄
    /// </summary>
    public IPacket C2S_RecruitHero(int lockIndex, int recruitMapIdx, int pos = -1)
    {
        // pos defaults to -1, and every call that omits it writes that default. For example,
        // C2S_RecruitHero(1, 2, 5) followed by C2S_RecruitHero(1, 2) leaves Pos at -1, not 5.
        var packet = C2S_EmptyPacket<SymmetricPacket.C2S_RecruitHero>(SymmetricEnum.RecruitHero);
        packet.LockIndex = lockIndex;
        packet.RecruitMapIdx = recruitMapIdx;
        packet.Pos = pos;

        return packet;
    }

    /// <summary>
    /// 遣散英雄
    /// </summary>
    public IPacket C2S_DiscardHero(int heroPos, bool isDiscardAll, bool isDevelop)
    {
        // All three fields are overwritten, so a bulk discard request cannot carry over a
        // single-hero position from an earlier call unless heroPos passes it again.
        var packet = C2S_EmptyPacket<SymmetricPacket.C2S_DiscardHero>(SymmetricEnum.DiscardHero);
        packet.IsDevelopHero = isDevelop;
        packet.IsDiscardAll = isDiscardAll;
        packet.HeroPos = heroPos;

        return packet;
    }

    /// <summary>
    /// 喂养英雄
    /// </summary>
    public IPacket C2S_FeedHero(int heroPos, int foodIdx)
    {
        // HeroPos and FoodIdx are both rewritten on each call.
        var packet = C2S_EmptyPacket<SymmetricPacket.C2S_FeedHero>(SymmetricEnum.FeedHero);
        packet.HeroPos = heroPos;
        packet.FoodIdx = foodIdx;

        return packet;
    }

    /// <summary>
    /// 转职开始
    /// </summary>
    public IPacket C2S_CareerTransferStart(int heroPos)
    {
        // Start and select use different codes and therefore different pooled packets, so building
        // one never changes the other.
        var packet = C2S_EmptyPacket<SymmetricPacket.C2S_CareerTransferStart>(SymmetricEnum.CareerTransferStart);
        packet.HeroPos = heroPos;

        return packet;
    }

    /// <summary>
    /// 转职选择
    /// </summary>
    public IPacket C2S_CareerTransferSelect(int selectIndex)
    {
        // Only SelectIndex is set on the select packet.
        var packet = C2S_EmptyPacket<SymmetricPacket.C2S_CareerTransferSelect>(SymmetricEnum.CareerTransferSelect);
        packet.SelectIndex = selectIndex;

        return packet;
    }

    /// <summary>
    /// 快速完成培养
    /// </summary>
    public IPacket C2S_FinishDevelop()
    {
        // No fields, so the pooled instance is returned as stored.
        var packet = C2S_EmptyPacket<SymmetricPacket.C2S_FinishDevelop>(SymmetricEnum.FinishDevelop);

        return packet;
    }

    /// <summary>
    /// 学习技能
    /// </summary>
    public IPacket C2S_StudySpell(int heroPos)
    {
        var packet = C2S_EmptyPacket<SymmetricPacket.C2S_StudySpell>(SymmetricEnum.StudySpell);
        packet.HeroPos = heroPos;

        return packet;
    }

    /// <summary>
    /// 替换天赋
    /// </summary>
    public IPacket C2S_ReStudySpell(int heroPos, int spellIdx, bool reStudyAll)
    {
        var packet = C2S_EmptyPacket<C2S_ReStudySpell>(SymmetricEnum.ReStudySpell);
        // All three fields are set together, so the ReStudyAll flag from an earlier call never
        // lingers.
        packet.HeroPos = heroPos;
        packet.SpellIdx = spellIdx;
        packet.ReStudyAll = reStudyAll;

        return packet;
    }

    /// <summary>
    /// 技能升级
    /// </summary>
    public IPacket C2S_LearnSpell()
    {
        // Parameterless; returns the stored LearnSpell packet untouched.
        var packet = C2S_EmptyPacket<SymmetricPacket.C2S_LearnSpell>(SymmetricEnum.LearnSpell);

        return packet;
    }

    /// <summary>
    /// 重置密码
    /// </summary>
    public IPacket C2S_ResetPasswd(int order, string account, string phoneCode, string password)
    {
        // This is the SymmetricEnum reset packet. C2S_ResetPassword near the end fills a separate
        // NetPacket pooled under NetCode_C.ResetPassword with the same four field names.
        var packet = C2S_EmptyPacket<C2S_ResetPasswd>(SymmetricEnum.ResetPasswd);
        packet.Order = order;
        packet.Account = account;
        packet.PhoneCode = phoneCode;
        packet.Password = password;

        return packet;
    }

    /// <summary>
    /// 请求短信验证码
    /// </summary>
    public IPacket C2S_GetSmsCode(SmsType type, string account, string phone)
    {
        // Writes the same three field names (MySmsType, Account, MobilePhone) that
        // C2S_SmsVerifyPassport(SmsType, string, string) writes into its NetPacket, but this
        // packet lives in the SymmetricEnum pool.
        var packet = C2S_EmptyPacket<C2S_GetSmsCode>(SymmetricEnum.GetSmsCode);
        packet.MySmsType = type;
        packet.Account = account;
        packet.MobilePhone = phone;

        return packet;
    }

    /// <summary>
    /// 账号绑定
    /// </summary>
    public IPacket C2S_AccountBind(string account, int order, string phoneCode, string phoneNum)
    {
        // Account, order, phone code and phone number are all overwritten on the one shared bind
        // packet.
        var packet = C2S_EmptyPacket<SymmetricPacket.C2S_AccountBind>(SymmetricEnum.AccountBind);
        packet.Account = account;
        packet.Order = order;
        packet.PhoneCode = phoneCode;
        packet.PhoneNum = phoneNum;

        return packet;
    }

    /// <summary>
    /// 通行证：忘记密码
    /// </summary>
    public IPacket C2S_PassportForget(string phoneNum, string phoneCode, int order)
    {
        // Writes the same fields as C2S_AccountForget near the end, whose NetPacket is pooled
        // under NetCode_C.AccountForget instead.
        var packet = C2S_EmptyPacket<C2S_PassportForget>(SymmetricEnum.PassportForget);
        packet.PhoneNum = phoneNum;
        packet.Order = order;
        packet.PhoneCode = phoneCode;

        return packet;
    }

    /// <summary>
    /// 所有的通讯验证码请求
    /// </summary>
    public IPacket C2S_SmsVerifyPassport()
    {
        // Parameterless overload that returns the SymmetricPacket type untouched. The
        // three-argument overload fills the NetPacket type from the client NetPacket pool.
        var packet = C2S_EmptyPacket<SymmetricPacket.C2S_SmsVerifyPassport>(SymmetricEnum.SmsVerifyPassport);
        return packet;
    }

    /// <summary>
    /// 保存新手引导步骤
    /// </summary>
    public IPacket C2S_SaveGuideStep(int guideStep)
    {
        var packet = C2S_EmptyPacket<SymmetricPacket.C2S_SaveGuideStep>(SymmetricEnum.SaveGuideStep);
        // GuideStep is the only field, and each call replaces the previous step.
        packet.GuideStep = guideStep;

        return packet;
    }

    /// <summary>
    /// 设置角色名称
    /// </summary>
    public IPacket C2S_SetPlayerName(string playerName)
    {
        var packet = C2S_EmptyPacket<C2S_SetPlayerName>(SymmetricEnum.SetPlayerName);
        // PlayerName is replaced on every call.
        packet.PlayerName = playerName;

        return packet;
    }

    /// <summary>
    /// 改变徽章
    /// </summary>
    public IPacket C2S_ChangeMedal(int medalIdx)
    {
        var packet = C2S_EmptyPacket<C2S_ChangeMedal>(SymmetricEnum.ChangeMedal);
        packet.MedalIdx = medalIdx;

        return packet;
    }

    /// <summary>
    /// 拉取排行榜
    /// </summary>
    public IPacket C2S_PullRaceList()
    {
        // No fields; returns the stored packet as is.
        var packet = C2S_EmptyPacket<C2S_PullRaceList>(SymmetricEnum.PullRaceList);

        return packet;
    }


    /// <summary>
    /// 兑换体力
    /// </summary>
    public IPacket C2S_ExchangeStamina()
    {
        var packet = C2S_EmptyPacket<C2S_ExchangeStamina>(SymmetricEnum.ExchangeStamina);

        return packet;
    }

    /// <summary>
    /// 英雄改名
    /// </summary>
    public IPacket C2S_SetHeroName(int heroPos, string heroName)
    {
        var packet = C2S_EmptyPacket<C2S_SetHeroName>(SymmetricEnum.SetHeroName);
        // Both the position and the new name are rewritten, so every rename request names its hero
        // explicitly.
        packet.HeroPos = heroPos;
        packet.HeroName = heroName;

        return packet;
    }

    /// <summary>
    /// 进入PVE战斗
    /// </summary>
    public IPacket C2S_EnterPVE(BattleType battleType, int enemyIdx, PVESceneType sceneType, int attachId)
    {
        // attachId is stored in the AttachIdx field. All four fields are rewritten, so nothing
        // from an earlier battle request lingers.
        var packet = C2S_EmptyPacket<C2S_EnterPVE>(SymmetricEnum.EnterPVE);
        packet.EnemyIdx = enemyIdx;
        packet.BattleType = battleType;
        packet.SceneType = sceneType;
        packet.AttachIdx = attachId;
        return packet;
    }

    /// <summary>
    /// 出售物品
    /// </summary>
    public IPacket C2S_SellItem(CLoot.LootType lootType, int idx, int num)
    {
        var packet = C2S_EmptyPacket<SymmetricPacket.C2S_SellItem>(SymmetricEnum.SellItem);
        // Loot type, index and count are set on every call, so the sale described is only the one
        // from this call.
        packet.LootType = lootType;
        packet.Idx = idx;
        packet.Num = num;
        return packet;
    }

    /// <summary>
    /// 使用物品
    /// </summary>
    public IPacket C2S_UseItem(int itemIdx, int useNum)
    {
        var packet = C2S_EmptyPacket<SymmetricPacket.C2S_UseItem>(SymmetricEnum.UseItem);
        // Both the item index and the count are overwritten.
        packet.ItemIdx = itemIdx;
        packet.UseNum = useNum;
        return packet;
    }

    /// <summary>
    /// 被动技能学习
    /// </summary>
    public IPacket C2S_StudyPassiveSpell(int heroPos, int plotPos, bool isPassiveTalent)
    {
        var packet = C2S_EmptyPacket<C2S_StudyPassiveSpell>(SymmetricEnum.StudyPassiveSpell);
        // All three fields are written, including the IsPassiveTalent flag, which selects between
        // the two kinds of slot named by the parameter.
        packet.HeroPos = heroPos;
        packet.PlotPos = plotPos;
        packet.IsPassiveTalent = isPassiveTalent;
        return packet;
    }

    /// <summary>
    /// 使用技能书
    /// </summary>
    public IPacket C2S_UseSpellBook(int heroPos, int spellBookIdx, int plotPos, bool isPassiveTalent)
    {
        // All four fields are set; PlotPos and IsPassiveTalent mirror C2S_StudyPassiveSpell.
        var packet = C2S_EmptyPacket<C2S_UseSpellBook>(SymmetricEnum.UseSpellBook);
        packet.HeroPos = heroPos;
        packet.SpellBookIdx = spellBookIdx;
        packet.PlotPos = plotPos;
        packet.IsPassiveTalent = isPassiveTalent;
        return packet;
    }

    /// <summary>
    /// 回收技能书页
    /// </summary>
    public IPacket C2S_RecoverSpellBook(bool isRecover)
    {
        var packet = C2S_EmptyPacket<C2S_RecoverSpellBook>(SymmetricEnum.RecoverSpellBook);
        // The one flag is rewritten each call, so a false overwrites an earlier true.
        packet.IsRecover = isRecover;
        return packet;
    }

    /// <summary>
    /// 拉取轮回信息
    /// </summary>
    public IPacket C2S_PullRebirthInfo()
    {
        // No fields; returns the stored packet.
        var packet = C2S_EmptyPacket<C2S_PullRebirthInfo>(SymmetricEnum.PullRebirthInfo);
        return packet;
    }

    /// <summary>
    /// 开始轮回
    /// </summary>
    public IPacket C2S_VerifyRebirth()
    {
        // No fields; returns the stored packet.
        var packet = C2S_EmptyPacket<C2S_VerifyRebirth>(SymmetricEnum.VerifyRebirth);
        return packet;
    }

    /// <summary>
    /// 购买装饰
    /// </summary>
    public IPacket C2S_BuyDecorate(int decorateIdx)
    {
        var packet = C2S_EmptyPacket<C2S_BuyDecorate>(SymmetricEnum.BuyDecorate);
        // Only DecorateIdx is written.
        packet.DecorateIdx = decorateIdx;
        return packet;
    }
    /// <summary>
    /// 装备或卸下装饰
    /// </summary>
    public IPacket C2S_EquipDecorate(int decorateIdx, bool isEquip)
    {
        var packet = C2S_EmptyPacket<C2S_EquipDecorate>(SymmetricEnum.EquipDecorate);
        // The index and the equip flag travel together, so one packet type covers both equipping
        // and removing.
        packet.DecorateIdx = decorateIdx;
        packet.IsEquip = isEquip;
        return packet;
    }

    /// <summary>
    /// 领取排行榜历史奖励
    /// </summary>
    public IPacket C2S_GetRaceHistoryReward(int raceHistoryId)
    {
        // Pooled under SymmetricEnum.RaceHistoryReward; the enum member, not the method name, is
        // the pool key.
        var packet = C2S_EmptyPacket<C2S_GetRaceHistoryReward>(SymmetricEnum.RaceHistoryReward);
        packet.RaceHistoryId = raceHistoryId;
        return packet;
    }

    /// <summary>
    /// 开始研究技能书
    /// </summary>
    public IPacket C2S_DrawSpellBook(CSpellBook.SpellBookEnum type, int drawNumType)
    {
        var packet = C2S_EmptyPacket<C2S_DrawSpellBook>(SymmetricEnum.DrawSpellBook);
        // type is stored as SpellBookEnum and drawNumType as DrawNumType.
        packet.SpellBookEnum = type;
        packet.DrawNumType = drawNumType;
        return packet;
    }

    /// <summary>
    /// 购买神秘商店商品
    /// </summary>
    public IPacket C2S_BuyMysteryProduct(int pos)
    {
        var packet = C2S_EmptyPacket<C2S_BuyMysteryProduct>(SymmetricEnum.BuyMysteryProduct);
        // Only the slot position is sent.
        packet.Pos = pos;
        return packet;
    }

    /// <summary>
    /// 手动刷新神秘商店
    /// </summary>
    public IPacket C2S_FreshMysteryProduct()
    {
        // No fields; returns the stored packet.
        var packet = C2S_EmptyPacket<C2S_FreshMysteryProduct>(SymmetricEnum.FreshMysteryProduct);
        return packet;
    }

    /// <summary>
    /// 领取成就
    /// </summary>
    public IPacket C2S_AchieveFinish(int achievementId)
    {
        var packet = C2S_EmptyPacket<C2S_AchieveFinish>(SymmetricEnum.AchieveFinish);
        // AchievementId is the only field.
        packet.AchievementId = achievementId;
        return packet;
    }

    /// <summary>
    /// 拉取名望和成就相关信息
    /// </summary>
    public IPacket C2S_PullInfoByAchieve(bool pullPrestige)
    {
        var packet = C2S_EmptyPacket<C2S_PullInfoByAchieve>(SymmetricEnum.PullInfoByAchieve);
        // The PullPrestige flag is rewritten on each call.
        packet.PullPrestige = pullPrestige;
        return packet;
    }

    /// <summary>
    /// 拉取历史排名记录
    /// </summary>
    public IPacket C2S_PullRaceHistory()
    {
        // No fields; returns the stored packet.
        var packet = C2S_EmptyPacket<C2S_PullRaceHistory>(SymmetricEnum.PullRaceHistory);
        return packet;
    }

    /// <summary>
    /// 参考PVE录像
    /// </summary>
    public IPacket C2S_ReplayBattle(bool needEnter, int battleIdx, PVESaveEnum pveSaveEnum)
    {
        var packet = C2S_EmptyPacket<SymmetricPacket.C2S_ReplayBattle>(SymmetricEnum.ReplayBattle);
        // All three fields are set; pveSaveEnum is stored as MyPVESaveEnum.
        packet.NeedEnter = needEnter;
        packet.BattleIdx = battleIdx;
        packet.MyPVESaveEnum = pveSaveEnum;
        return packet;
    }

    #region 食神食府食谱

    /// <summary>
    /// 食神食府食谱
    /// </summary>
    public IPacket C2S_FoodKitchenCook(int foodNum, int potIdx, List<int> foodFruitList)
    {
        // The food count, pot index and list argument are assigned together on every cook request.
        var packet = C2S_EmptyPacket<C2S_FoodKitchenCook>(SymmetricEnum.FoodKitchenCook);
        packet.FoodNum = foodNum;
        packet.PotIdx = potIdx;
        packet.FoodFruitList = foodFruitList;
        return packet;
    }

    /// <summary>
    /// 种植开始
    /// </summary>
    public IPacket C2S_FoodPlantStart(CFoodSeed.PlantEnum plantType, int pos, int seedIdx)
    {
        // Plant type, plot position and seed index are all rewritten, so the pooled packet
        // describes only this planting.
        var packet = C2S_EmptyPacket<C2S_FoodPlantStart>(SymmetricEnum.FoodPlantStart);
        packet.PlantType = plantType;
        packet.Pos = pos;
        packet.SeedIdx = seedIdx;
        return packet;
    }

    /// <summary>
    /// 铲除种子
    /// </summary>
    public IPacket C2S_FoodPlantDelete(CFoodSeed.PlantEnum plantType, int pos)
    {
        // Plant type and position identify the plot.
        var packet = C2S_EmptyPacket<C2S_FoodPlantDelete>(SymmetricEnum.FoodPlantDelete);
        packet.PlantType = plantType;
        packet.Pos = pos;
        return packet;
    }

    /// <summary>
    /// 种子收获
    /// </summary>
    public IPacket C2S_FoodPlantHarvest(CFoodSeed.PlantEnum plantType, int pos, bool usedDiamond)
    {
        // usedDiamond is rewritten each call, so an earlier diamond harvest does not carry over.
        var packet = C2S_EmptyPacket<C2S_FoodPlantHarvest>(SymmetricEnum.FoodPlantHarvest);
        packet.PlantType = plantType;
        packet.Pos = pos;
        packet.UsedDiamond = usedDiamond;
        return packet;
    }

    /// <summary>
    /// 解锁一个种子区域
    /// </summary>
    public IPacket C2S_FoodPlantUnlock(CFoodSeed.PlantEnum plantType, bool useDiamond)
    {
        // The useDiamond flag is rewritten with the plant type.
        var packet = C2S_EmptyPacket<C2S_FoodPlantUnlock>(SymmetricEnum.FoodPlantUnlock);
        packet.PlantType = plantType;
        packet.UseDiamond = useDiamond;
        return packet;
    }

    #endregion

    /// <summary>
    /// 出行开始
    /// </summary>
    public IPacket C2S_TravelStart(int travelIdx, int[] heroPosArray = null)
    {
        // heroPosArray defaults to null. A call that omits it writes null and so clears any array
        // left by an earlier travel start.
        var packet = C2S_EmptyPacket<C2S_TravelStart>(SymmetricEnum.TravelStart);
        packet.TravelIdx = travelIdx;
        packet.HeroPosArray = heroPosArray;
        return packet;
    }

    /// <summary>
    /// 出行换人
    /// </summary>
    public IPacket C2S_TravelChangeHero(int index0, int index1)
    {
        // Index0 and Index1 name the two positions to exchange.
        var packet = C2S_EmptyPacket<C2S_TravelChangeHero>(SymmetricEnum.TravelChangeHero);
        packet.Index0 = index0;
        packet.Index1 = index1;
        return packet;
    }

    /// <summary>
    /// 出行选择
    /// </summary>
    public IPacket C2S_TravelSelect(int selectIndex)
    {
        var packet = C2S_EmptyPacket<C2S_TravelSelect>(SymmetricEnum.TravelSelect);
        // Only SelectIndex is written.
        packet.SelectIndex = selectIndex;

        return packet;
    }

    /// <summary>
    /// 领取邮件
    /// </summary>
    public IPacket C2S_ReciveMail(List<int> reciveMailList)
    {
        // The list argument is stored on the packet as ReciveMailList.
        var packet = C2S_EmptyPacket<C2S_ReciveMail>(SymmetricEnum.ReciveMail);
        packet.ReciveMailList = reciveMailList;
        return packet;
    }

    #region 决斗赛

    /// <summary>
    /// 拉取决斗赛
    /// </summary>
    public IPacket C2S_PullCupRace(int cupRaceSort)
    {
        // CupRaceSort selects which cup race the pull refers to; every builder in this region sets
        // it.
        var packet = C2S_EmptyPacket<C2S_PullCupRace>(SymmetricEnum.PullCupRace);
        packet.CupRaceSort = cupRaceSort;
        return packet;
    }

    /// <summary>
    /// 上下阵决斗赛英雄
    /// </summary>
    public IPacket C2S_CupRaceChange(int cupRaceSort, int originHeroPos, int targetHeroPos, bool originIsEquip, bool targetIsEquip)
    {
        // All five fields are rewritten, so the change sent reflects only this call's positions
        // and equip flags.
        var packet = C2S_EmptyPacket<C2S_CupRaceChange>(SymmetricEnum.CupRaceChange);
        packet.OriginHeroPos = originHeroPos;
        packet.TargetHeroPos = targetHeroPos;
        packet.CupRaceSort = cupRaceSort;
        packet.OriginIsEquip = originIsEquip;
        packet.TargetIsEquip = targetIsEquip;
        return packet;
    }

    /// <summary>
    /// 决斗赛下场挑战
    /// </summary>
    public IPacket C2S_CupRaceChallenge(int cupRaceSort)
    {
        // Only the cup race sort is sent.
        var packet = C2S_EmptyPacket<C2S_CupRaceChallenge>(SymmetricEnum.CupRaceChallenge);
        packet.CupRaceSort = cupRaceSort;
        return packet;
    }

    /// <summary>
    /// 拉取决斗赛排行榜
    /// </summary>
    public IPacket C2S_PullCupRaceRank(int cupRaceSort)
    {
        // Only the cup race sort is sent.
        var packet = C2S_EmptyPacket<C2S_PullCupRaceRank>(SymmetricEnum.PullCupRaceRank);
        packet.CupRaceSort = cupRaceSort;
        return packet;
    }

    /// <summary>
    /// 拉取决斗赛淘汰赛分组
    /// </summary>
    public IPacket C2S_PullCupRaceKnockoutGroup(int cupRaceSort, int key, bool getKnockoutInfo)
    {
        // key is stored as GroupKey, next to the GetKnockoutInfo flag.
        var packet = C2S_EmptyPacket<C2S_PullCupRaceKnockoutGroup>(SymmetricEnum.PullCupRaceKnockoutGroup);
        packet.CupRaceSort = cupRaceSort;
        packet.GroupKey = key;
        packet.GetKnockoutInfo = getKnockoutInfo;
        return packet;
    }

    /// <summary>
    /// 决斗赛当前场景玩家相关
    /// </summary>
    public IPacket C2S_PullCupRaceKnockoutBattle(int cupRaceSort, int groupKey)
    {
        // The race sort and group key are both rewritten.
        var packet = C2S_EmptyPacket<C2S_PullCupRaceKnockoutBattle>(SymmetricEnum.PullCupRaceKnockoutBattle);
        packet.CupRaceSort = cupRaceSort;
        packet.GroupKey = groupKey;

        return packet;
    }

    /// <summary>
    /// 决斗赛修改阵形
    /// </summary>
    public IPacket C2S_CupRaceStart(int cupRaceSort, Dictionary<int, int> equipHeroPosDic, Dictionary<int, int> reserveHeroPosDic)
    {
        // Both dictionaries and the race sort are stored on the pooled packet; passing null for
        // either dictionary stores null.
        var packet = C2S_EmptyPacket<C2S_CupRaceStart>(SymmetricEnum.CupRaceStart);
        packet.EquipHeroPosDic = equipHeroPosDic;
        packet.ReserveHeroPosDic = reserveHeroPosDic;
        packet.CupRaceSort = cupRaceSort;

        return packet;
    }

    /// <summary>
    /// 拉取决斗赛冠军名人堂信息
    /// </summary>
    public IPacket C2S_PullCupRaceChampion(int cupRaceSort, int startIndex, int count, bool isInit)
    {
        // StartIndex, Count and IsInit are reset on each call. C2S_PullDoubleRaceChampion uses the
        // same four-field shape for its race.
        var packet = C2S_EmptyPacket<C2S_PullCupRaceChampion>(SymmetricEnum.PullCupRaceChampion);
        packet.CupRaceSort = cupRaceSort;
        packet.StartIndex = startIndex;
        packet.Count = count;
        packet.IsInit = isInit;
        return packet;
    }

    /// <summary>
    /// 決斗賽拉取其他玩家
    /// </summary>
    public IPacket C2S_PullCupRaceOtherPlayer(int cupRaceSort, int groupKey, int playerIdx)
    {
        // Race sort, group key and player index are all rewritten.
        var packet = C2S_EmptyPacket<C2S_PullCupRaceOtherPlayer>(SymmetricEnum.PullCupRaceOtherPlayer);
        packet.CupRaceSort = cupRaceSort;
        packet.GroupKey = groupKey;
        packet.PlayerIdx = playerIdx;
        return packet;
    }
    #endregion

    #region  实力赛

    /// <summary>
    /// 拉取实力赛信息
    /// </summary>
    public IPacket C2S_PullGradeRace()
    {
        // No fields; returns the stored packet.
        var packet = C2S_EmptyPacket<C2S_PullGradeRace>(SymmetricEnum.PullGradeRace);
        return packet;
    }

    /// <summary>
    /// 实力赛调整阵型
    /// </summary>
    public IPacket C2S_GradeRaceChangeFormat(Dictionary<int, int> heroPosDic)
    {
        var packet = C2S_EmptyPacket<C2S_GradeRaceChangeFormat>(SymmetricEnum.GradeRaceChangeFormat);
        // heroPosDic replaces whatever formation dictionary the pooled packet held.
        packet.HeroPosDic = heroPosDic;
        return packet;
    }

    /// <summary>
    /// 拉取实力赛总排行榜
    /// </summary>
    public IPacket C2S_PullGradeRaceRank()
    {
        // No fields; returns the stored packet.
        var packet = C2S_EmptyPacket<C2S_PullGradeRaceRank>(SymmetricEnum.PullGradeRaceRank);
        return packet;
    }

    /// <summary>
    /// 实力赛挑战
    /// </summary>
    public IPacket C2S_GradeRaceChallenge()
    {
        // No fields; returns the stored packet.
        var packet = C2S_EmptyPacket<C2S_GradeRaceChallenge>(SymmetricEnum.GradeRaceChallenge);
        return packet;
    }
    #endregion

    #region 小型赛

    /// <summary>
    /// 小型赛挑战
    /// </summary>
    public IPacket C2S_JuniorRaceChallenge()
    {
        // No fields; returns the stored packet.
        var packet = C2S_EmptyPacket<C2S_JuniorRaceChallenge>(SymmetricEnum.JuniorRaceChallenge);
        return packet;
    }

    /// <summary>
    /// 小型赛拉取排行榜
    /// </summary>
    public IPacket C2S_PullJuniorRaceRank(bool isNpcRank)
    {
        var packet = C2S_EmptyPacket<C2S_PullJuniorRaceRank>(SymmetricEnum.PullJuniorRaceRank);
        // The IsNpcRank flag is rewritten each call.
        packet.IsNpcRank = isNpcRank;
        return packet;
    }

    /// <summary>
    /// 小型赛拉取自己的排名
    /// </summary>
    public IPacket C2S_PullJuniorRaceSelf()
    {
        // No fields; returns the stored packet.
        var packet = C2S_EmptyPacket<C2S_PullJuniorRaceSelf>(SymmetricEnum.PullJuniorRaceSelf);
        return packet;
    }

    /// <summary>
    /// 小型赛再起一盘
    /// </summary>
    public IPacket C2S_JuniorRaceRestart()
    {
        // No fields; returns the stored packet.
        var packet = C2S_EmptyPacket<C2S_JuniorRaceRestart>(SymmetricEnum.JuniorRaceRestart);
        return packet;
    }

    /// <summary>
    /// 实力赛排名数据
    /// </summary>
    public IPacket C2S_PullGradeRaceSelf()
    {
        // No fields; returns the stored packet.
        var packet = C2S_EmptyPacket<C2S_PullGradeRaceSelf>(SymmetricEnum.PullGradeRaceSelf);
        return packet;
    }
    #endregion

    #region 双人赛

    /// <summary>
    /// 拉取双人赛基础数据
    /// </summary>
    public IPacket C2S_PullDoubleRace(int raceSort)
    {
        // raceSort is stored as DoubleRaceSort, the field every double-race builder in this region
        // sets.
        var packet = C2S_EmptyPacket<C2S_PullDoubleRace>(SymmetricEnum.PullDoubleRace);
        packet.DoubleRaceSort = raceSort;
        return packet;
    }

    /// <summary>
    /// 拉取双人赛小组数据
    /// </summary>
    public IPacket C2S_PullDoubleRaceGroup(int raceSort, int teamIndex)
    {
        // Race sort and team index are both written.
        var packet = C2S_EmptyPacket<C2S_PullDoubleRaceGroup>(SymmetricEnum.PullDoubleRaceGroup);
        packet.DoubleRaceSort = raceSort;
        packet.TeamIndex = teamIndex;
        return packet;
    }

    /// <summary>
    /// 双人赛小组挑战
    /// </summary>
    public IPacket C2S_PullDoubleGroupRaceBattle(int raceSort, int teamIndex)
    {
        // The method name orders the words differently from the packet type, which is
        // C2S_PullDoubleRaceGroupBattle under SymmetricEnum.PullDoubleRaceGroupBattle.
        var packet = C2S_EmptyPacket<C2S_PullDoubleRaceGroupBattle>(SymmetricEnum.PullDoubleRaceGroupBattle);
        packet.DoubleRaceSort = raceSort;
        packet.TeamIndex = teamIndex;
        return packet;
    }

    /// <summary>
    /// 拉取双人赛冠军信息
    /// </summary>
    public IPacket C2S_PullDoubleRaceChampion(int raceSort, int startIndex, int count, bool isInit)
    {
        // Same paging-style fields as C2S_PullCupRaceChampion, keyed by DoubleRaceSort instead of
        // CupRaceSort.
        var packet = C2S_EmptyPacket<C2S_PullDoubleRaceChampion>(SymmetricEnum.PullDoubleRaceChampion);
        packet.DoubleRaceSort = raceSort;
        packet.StartIndex = startIndex;
        packet.Count = count;
        packet.IsInit = isInit;
        return packet;
    }

    /// <summary>
    /// 双人赛调整阵型
    /// </summary>
    public IPacket C2S_DoubleRaceChangeFormat(int raceSort, Dictionary<int, int> equipHeroDic, Dictionary<int, int> reserveHeroDic)
    {
        // The race sort and both dictionaries are written; a null dictionary is stored as null.
        var packet = C2S_EmptyPacket<C2S_DoubleRaceChangeFormat>(SymmetricEnum.DoubleRaceChangeFormat);
        packet.DoubleRaceSort = raceSort;
        packet.EquipHeroDic = equipHeroDic;
        packet.ReserveHeroDic = reserveHeroDic;

        return packet;
    }

    /// <summary>
    /// 拉取一个淘汰赛轮次排名信息
    /// </summary>
    public IPacket C2S_PullDoubleKnockoutRound(int raceSort, int round)
    {
        // The packet type is C2S_PullDoubleRaceKnockoutRound, and round is stored as Round.
        var packet = C2S_EmptyPacket<C2S_PullDoubleRaceKnockoutRound>(SymmetricEnum.PullDoubleRaceKnockoutRound);
        packet.DoubleRaceSort = raceSort;
        packet.Round = round;

        return packet;
    }

    /// <summary>
    /// 双人赛拉取其他玩家数据
    /// </summary>
    public IPacket C2S_PullDoubleRaceOtherPlayer(int raceSort, int playerIdx)
    {
        // Race sort and player index identify the player.
        var packet = C2S_EmptyPacket<C2S_PullDoubleRaceOtherPlayer>(SymmetricEnum.PullDoubleRaceOtherPlayer);
        packet.DoubleRaceSort = raceSort;
        packet.PlayerIdx = playerIdx;

        return packet;
    }

    /// <summary>
    /// 双人赛淘汰赛挑战
    /// </summary>
    public IPacket C2S_PullDoubleRaceKnockoutBattle(int raceSort, int round)
    {
        // Race sort and round are both rewritten.
        var packet = C2S_EmptyPacket<C2S_PullDoubleRaceKnockoutBattle>(SymmetricEnum.PullDoubleRaceKnockoutBattle);
        packet.DoubleRaceSort = raceSort;
        packet.Round = round;

        return packet;
    }
    #endregion

    #region 培养赛

    /// <summary>
    /// 培养赛调整阵型
    /// </summary>
    public IPacket C2S_DevelopRaceChangeFormat(Dictionary<int, int> heroPosDic)
    {
        // heroPosDic replaces the formation held by the pooled packet.
        var packet = C2S_EmptyPacket<C2S_DevelopRaceChangeFormat>(SymmetricEnum.DevelopRaceChangeFormat);
        packet.HeroPosDic = heroPosDic;
        return packet;
    }
    /// <summary>
    /// 培养赛直接挑战
    /// </summary>
    public IPacket C2S_DevelopRaceChallenge()
    {
        // No fields; returns the stored packet.
        var packet = C2S_EmptyPacket<C2S_DevelopRaceChallenge>(SymmetricEnum.DevelopRaceChallenge);
        return packet;
    }

    /// <summary>
    /// 培养赛更改选择的精英
    /// </summary>
    public IPacket C2S_DevelopRaceChoose(int raceIdx)
    {
        // The choose packet is pooled under SymmetricEnum.DevelopRaceStart. Requesting any other
        // packet type through C2S_EmptyPacket for that code would fail the cast.
        var packet = C2S_EmptyPacket<C2S_DevelopRaceChoose>(SymmetricEnum.DevelopRaceStart);
        packet.RaceIdx = raceIdx;
        return packet;
    }
    /// <summary>
    /// 拉取培养赛信息
    /// </summary>
    public IPacket C2S_PullDevelopRace()
    {
        // No fields; returns the stored packet.
        var packet = C2S_EmptyPacket<C2S_PullDevelopRace>(SymmetricEnum.PullDevelopRace);
        return packet;
    }
    #endregion
    #endregion

    /// <summary>
    /// NetPacket login. It looks up NetCode_C.PlatformLogin itself instead of going through
    /// C2S_EmptyPacket, with the same one-instance-per-code result. The credentials stay on the
    /// shared packet until the next call or until ClearPool drops it.
    /// </summary>
    public IPacket C2S_PlatformLogin(string username, string passwd)
    {
        IPacket packet = null;
        NetPacket.C2S_PlatformLogin p = null;
        // TryGetValue leaves packet null on a miss. The else branch then creates the instance and
        // registers it before any field is written.
        if (mNCodePool.TryGetValue(NetCode_C.PlatformLogin, out packet))
            p = (C2S_PlatformLogin)packet;
        else
        {
            p = new C2S_PlatformLogin();
            mNCodePool.Add(NetCode_C.PlatformLogin, p);
        }
        p.Username = username;
        p.Password = passwd;
        


        return p;
    }

    /// <summary>
    /// NetPacket overload of C2S_EnterGame. It takes a role uid instead of a token, and its packet
    /// sits in the NetCode_C pool that ClearPool empties.
    /// </summary>
    public IPacket C2S_EnterGame(int uid)
    {
        IPacket packet = null;
        NetPacket.C2S_EnterGame p = null;
        if (mNCodePool.TryGetValue(NetCode_C.EnterGame, out packet))
            p = (NetPacket.C2S_EnterGame)packet;
        else
        {
            p = new NetPacket.C2S_EnterGame();
            mNCodePool.Add(NetCode_C.EnterGame, p);
        }
        p.RoleUid = uid;
        
        return p;
    }

    /// <summary>
    /// Decoder for the login reply. Unlike the GetPacket_* methods, it adds a new packet to the
    /// pool before calling ReadFrom, so if reading throws, the partly filled packet stays pooled
    /// and is read into again on the next call.
    /// </summary>
    public S2C_PlatformLogin S2C_PlatformLogin(BinaryReader ios)
    {
        IPacket p = null;
        if (!mNSCodePool.TryGetValue(NetCode_S.PlatformLogin, out p))
        {
            p = new S2C_PlatformLogin();
            mNSCodePool.Add(NetCode_S.PlatformLogin, p);
        }
        // Runs on both paths. The returned object is the same one earlier calls returned, now
        // holding the new data.
        p.ReadFrom(ios);

        return (NetPacket.S2C_PlatformLogin)p;
    }

    /// <summary>
    /// NetPacket overload keyed by NetCode_C.SmsVerifyPassport; the parameterless overload above
    /// uses the SymmetricEnum pool.
    /// </summary>
    public IPacket C2S_SmsVerifyPassport(SmsType smsType, string account, string phoneNum)
    {
        IPacket packet = null;
        NetPacket.C2S_SmsVerifyPassport p = null;
        if (mNCodePool.TryGetValue(NetCode_C.SmsVerifyPassport, out packet))
            p = (NetPacket.C2S_SmsVerifyPassport)packet;
        else
        {
            p = new NetPacket.C2S_SmsVerifyPassport();
            mNCodePool.Add(NetCode_C.SmsVerifyPassport, p);
        }
        p.MySmsType = smsType;
        p.Account = account;
        p.MobilePhone = phoneNum;
        return p;
    }
    /// <summary>
    /// Uses the same add-then-read order as S2C_PlatformLogin, under NetCode_S.SmsVerifyPassport.
    /// </summary>
    public NetPacket.S2C_SmsVerifyPassport S2C_SmsVerifyPassport(BinaryReader ios)
    {
        IPacket p = null;
        if (!mNSCodePool.TryGetValue(NetCode_S.SmsVerifyPassport, out p))
        {
            p = new NetPacket.S2C_SmsVerifyPassport();
            mNSCodePool.Add(NetCode_S.SmsVerifyPassport, p);
        }
        p.ReadFrom(ios);

        return (NetPacket.S2C_SmsVerifyPassport)p;
    }

    /// <summary>
    /// NetPacket reset pooled under NetCode_C.ResetPassword. The parameters arrive as account,
    /// code, order and password and fill four fields with those names.
    /// </summary>
    public IPacket C2S_ResetPassword(string account, string phoneCode, int order, string password)
    {
        IPacket packet = null;
        NetPacket.C2S_ResetPassword p = null;
        if (mNCodePool.TryGetValue(NetCode_C.ResetPassword, out packet))
            p = (C2S_ResetPassword)packet;
        else
        {
            p = new C2S_ResetPassword();
            mNCodePool.Add(NetCode_C.ResetPassword, p);
        }
        p.Account = account;
        p.Order = order;
        p.PhoneCode = phoneCode;
        p.Password = password;
        return p;
    }
    /// <summary>
    /// Reads the reply into the NetCode_S.ResetPassword slot; a caller keeping the result sees it
    /// change on the next reset reply.
    /// </summary>
    public S2C_ResetPassword S2C_ResetPassword(BinaryReader ios)
    {
        IPacket p = null;
        if (!mNSCodePool.TryGetValue(NetCode_S.ResetPassword, out p))
        {
            p = new S2C_ResetPassword();
            mNSCodePool.Add(NetCode_S.ResetPassword, p);
        }
        p.ReadFrom(ios);

        return (NetPacket.S2C_ResetPassword)p;
    }

    /// <summary>
    /// Phone number, order and phone code are all rewritten on the shared packet.
    /// </summary>
    public IPacket C2S_AccountForget(string phoneNum, string phoneCode, int order)
    {
        IPacket packet = null;
        NetPacket.C2S_AccountForget p = null;
        if (mNCodePool.TryGetValue(NetCode_C.AccountForget, out packet))
            p = (C2S_AccountForget)packet;
        else
        {
            p = new C2S_AccountForget();
            mNCodePool.Add(NetCode_C.AccountForget, p);
        }
        p.PhoneNum = phoneNum;
        p.Order = order;
        p.PhoneCode = phoneCode;
        return p;
    }
    /// <summary>
    /// Reads the reply into the NetCode_S.AccountForget slot using the add-then-read order.
    /// </summary>
    public S2C_AccountForget S2C_AccountForget(BinaryReader ios)
    {
        IPacket p = null;
        if (!mNSCodePool.TryGetValue(NetCode_S.AccountForget, out p))
        {
            p = new S2C_AccountForget();
            mNSCodePool.Add(NetCode_S.AccountForget, p);
        }
        p.ReadFrom(ios);

        return (NetPacket.S2C_AccountForget)p;
    }

    /// <summary>
    /// Account, password and token are all replaced; the packet is shared with any earlier bind
    /// request until ClearPool runs.
    /// </summary>
    public IPacket C2S_BindPassportMobile(string account, string password, string token)
    {
        IPacket packet = null;
        NetPacket.C2S_BindPassportMobile p = null;
        if (mNCodePool.TryGetValue(NetCode_C.BindPassportMobile, out packet))
            p = (C2S_BindPassportMobile)packet;
        else
        {
            p = new C2S_BindPassportMobile();
            mNCodePool.Add(NetCode_C.BindPassportMobile, p);
        }
        p.Account = account;
        p.Password = password;
        p.Token = token;
        return p;
    }
    /// <summary>
    /// Reads the bind reply into its pooled slot.
    /// </summary>
    public S2C_BindPassportMobile S2C_BindPassportMobile(BinaryReader ios)
    {
        IPacket p = null;
        if (!mNSCodePool.TryGetValue(NetCode_S.BindPassportMobile, out p))
        {
            p = new S2C_BindPassportMobile();
            mNSCodePool.Add(NetCode_S.BindPassportMobile, p);
        }
        p.ReadFrom(ios);

        return (NetPacket.S2C_BindPassportMobile)p;
    }

    /// <summary>
    /// Token-only login. S2C_LoginFormPassport below decodes the reply into its own pooled
    /// instance.
    /// </summary>
    public IPacket C2S_LoginFormPassport(string token)
    {
        IPacket packet = null;
        NetPacket.C2S_LoginFormPassport p = null;
        if (mNCodePool.TryGetValue(NetCode_C.LoginFormPassport, out packet))
            p = (C2S_LoginFormPassport)packet;
        else
        {
            p = new C2S_LoginFormPassport();
            mNCodePool.Add(NetCode_C.LoginFormPassport, p);
        }
        p.Token = token;
        return p;
    }
    /// <summary>
    /// Reads the reply into the NetCode_S.LoginFormPassport slot.
    /// </summary>
    public S2C_LoginFormPassport S2C_LoginFormPassport(BinaryReader ios)
    {
        IPacket p = null;
        if (!mNSCodePool.TryGetValue(NetCode_S.LoginFormPassport, out p))
        {
            p = new S2C_LoginFormPassport();
            mNSCodePool.Add(NetCode_S.LoginFormPassport, p);
        }
        p.ReadFrom(ios);

        return (NetPacket.S2C_LoginFormPassport)p;
    }

    /// <summary>
    /// The passport reset takes the same four fields as C2S_ResetPassword but is pooled under
    /// NetCode_C.PassportResetPasswd, so the two are separate objects.
    /// </summary>
    public IPacket C2S_PassportResetPasswd(string account, string phoneCode, int order, string password)
    {
        IPacket packet = null;
        NetPacket.C2S_PassportResetPasswd p = null;
        if (mNCodePool.TryGetValue(NetCode_C.PassportResetPasswd, out packet))
            p = (C2S_PassportResetPasswd)packet;
        else
        {
            p = new C2S_PassportResetPasswd();
            mNCodePool.Add(NetCode_C.PassportResetPasswd, p);
        }
        p.Account = account;
        p.Order = order;
        p.PhoneCode = phoneCode;
        p.Password = password;
        return p;
    }
    /// <summary>
    /// Reads the reply into the NetCode_S.PassportResetPasswd slot.
    /// </summary>
    public S2C_PassportResetPasswd S2C_PassportResetPasswd(BinaryReader ios)
    {
        IPacket p = null;
        if (!mNSCodePool.TryGetValue(NetCode_S.PassportResetPasswd, out p))
        {
            p = new S2C_PassportResetPasswd();
            mNSCodePool.Add(NetCode_S.PassportResetPasswd, p);
        }
        p.ReadFrom(ios);

        return (NetPacket.S2C_PassportResetPasswd)p;
    }

    /// <summary>
    /// Account, password and token are rewritten on every call.
    /// </summary>
    public IPacket C2S_PassportBind(string account, string password, string token)
    {
        IPacket packet = null;
        NetPacket.C2S_PassportBind p = null;
        if (mNCodePool.TryGetValue(NetCode_C.PassportBind, out packet))
            p = (C2S_PassportBind)packet;
        else
        {
            p = new C2S_PassportBind();
            mNCodePool.Add(NetCode_C.PassportBind, p);
        }
        p.Account = account;
        p.Password = password;
        p.Token = token;
        return p;
    }
    /// <summary>
    /// Reads the reply into the NetCode_S.PassportBind slot.
    /// </summary>
    public S2C_PassportBind S2C_PassportBind(BinaryReader ios)
    {
        IPacket p = null;
        if (!mNSCodePool.TryGetValue(NetCode_S.PassportBind, out p))
        {
            p = new S2C_PassportBind();
            mNSCodePool.Add(NetCode_S.PassportBind, p);
        }
        p.ReadFrom(ios);

        return (NetPacket.S2C_PassportBind)p;
    }

    /// <summary>
    /// Decodes the passport login reply into the NetCode_S.PassportLogin slot with the same
    /// add-then-read order.
    /// </summary>
    public S2C_PassportLogin S2C_PassportLogin(BinaryReader ios)
    {
        IPacket p = null;
        if (!mNSCodePool.TryGetValue(NetCode_S.PassportLogin, out p))
        {
            p = new S2C_PassportLogin();
            mNSCodePool.Add(NetCode_S.PassportLogin, p);
        }
        p.ReadFrom(ios);

        return (NetPacket.S2C_PassportLogin)p;
    }

    /// <summary>
    /// Fills the NetPacket C2S_VerifyToken pooled under NetCode_C.VerifyToken, so it never shares
    /// an instance with the symmetric C2S_VerifyToken builder. The reply is read by
    /// S2C_PassportVerity under NetCode_S.PassportVerity.
    /// </summary>
    public IPacket C2S_PassportVerity(int userId, string token)
    {
        IPacket packet = null;
        NetPacket.C2S_VerifyToken p = null;
        if (mNCodePool.TryGetValue(NetCode_C.VerifyToken, out packet))
            p = (NetPacket.C2S_VerifyToken)packet;
        else
        {
            p = new NetPacket.C2S_VerifyToken();
            mNCodePool.Add(NetCode_C.VerifyToken, p);
        }
        p.Token = token;
        p.UserId = userId;
        return p;
    }

    /// <summary>
    /// The reply's server code, PassportVerity, differs in name from the request's client code,
    /// VerifyToken.
    /// </summary>
    public S2C_PassportVerity S2C_PassportVerity(BinaryReader ios)
    {
        IPacket p = null;
        if (!mNSCodePool.TryGetValue(NetCode_S.PassportVerity, out p))
        {
            p = new S2C_PassportVerity();
            mNSCodePool.Add(NetCode_S.PassportVerity, p);
        }
        p.ReadFrom(ios);

        return (NetPacket.S2C_PassportVerity)p;
    }

    /// <summary>
    /// Mixes families: the request goes into the same SymmetricEnum outgoing pool that
    /// C2S_EmptyPacket uses, while its reply is a NetPacket read through the NetCode_S pool.
    /// Calling C2S_EmptyPacket with another type for SymmetricEnum.AdsPlaySuccess would make
    /// whichever call runs second fail its cast.
    /// </summary>
    public IPacket C2S_AdsPlaySuccess(int seq)
    {
        IPacket packet = null;
        SymmetricPacket.C2S_AdsPlaySuccess p = null;
        if (mC2S_CodePool.TryGetValue(SymmetricEnum.AdsPlaySuccess, out packet))
            p = (SymmetricPacket.C2S_AdsPlaySuccess)packet;
        else
        {
            p = new SymmetricPacket.C2S_AdsPlaySuccess();
            mC2S_CodePool.Add(SymmetricEnum.AdsPlaySuccess, p);
        }
        p.Seq = seq;
        return p;
    }
    /// <summary>
    /// This reply sits in the NetCode_S pool, so ClearPool discards it, while the request packet
    /// built above survives.
    /// </summary>
    public NetPacket.S2C_AdsPlaySuccess S2C_AdsPlaySuccess(BinaryReader ios)
    {
        IPacket p = null;
        if (!mNSCodePool.TryGetValue(NetCode_S.AdsPlaySuccess, out p))
        {
            p = new NetPacket.S2C_AdsPlaySuccess();
            mNSCodePool.Add(NetCode_S.AdsPlaySuccess, p);
        }
        p.ReadFrom(ios);

        return (NetPacket.S2C_AdsPlaySuccess)p;
    }
    /// <summary>
    /// No fields to set; returns the verify packet from the SymmetricEnum pool, created on first
    /// use.
    /// </summary>
    public IPacket C2S_AdsPlayVetify()
    {
        IPacket packet = null;
        SymmetricPacket.C2S_AdsPlayVetify p = null;
        if (mC2S_CodePool.TryGetValue(SymmetricEnum.AdsPlayVetify, out packet))
            p = (SymmetricPacket.C2S_AdsPlayVetify)packet;
        else
        {
            p = new SymmetricPacket.C2S_AdsPlayVetify();
            mC2S_CodePool.Add(SymmetricEnum.AdsPlayVetify, p);
        }
        return p;
    }
    /// <summary>
    /// Reads the reply into the NetCode_S.AdsPlayVetify slot using the add-then-read order.
    /// </summary>
    public NetPacket.S2C_AdsPlayVetify S2C_AdsPlayVetify(BinaryReader ios)
    {
        IPacket p = null;
        if (!mNSCodePool.TryGetValue(NetCode_S.AdsPlayVetify, out p))
        {
            p = new NetPacket.S2C_AdsPlayVetify();
            mNSCodePool.Add(NetCode_S.AdsPlayVetify, p);
        }
        p.ReadFrom(ios);

        return (NetPacket.S2C_AdsPlayVetify)p;
    }

    /// <summary>
    /// 验证IOS支付结果
    /// </summary>
    public IPacket C2S_VerifyPayOrder(string productId, string trasId, string store, string payload)
    {
        // All four purchase fields are overwritten, and trasId is stored as TransactionID.
        var packet = C2S_EmptyPacket<C2S_VerifyPayOrder>(SymmetricEnum.VerifyPayOrder);
        packet.Store = store;
        packet.TransactionID = trasId;
        packet.Payload = payload;
        packet.ProductId = productId;
        return packet;
    }

    /// <summary>
    /// 创建支付订单
    /// </summary>
    public IPacket C2S_CreatePayOrder(PurchaserChannel channel, int rechargeId, string zoneId)
    {
        var packet = C2S_EmptyPacket<C2S_CreatePayOrder>(SymmetricEnum.CreatePayOrder);
        packet.Channel = channel;
        packet.RechargeId = rechargeId;
        packet.RechargeId = rechargeId;
        return packet;
    }

    #region 派遣

    /// <summary>
    /// 开始派遣
    /// </summary>
    public IPacket C2S_WorkStart(int workIdx, List<int> heroList)
    {
        // workIdx is stored as WorkId, and heroList as HeroList.
        var packet = C2S_EmptyPacket<C2S_WorkStart>(SymmetricEnum.WorkStart);
        packet.WorkId = workIdx;
        packet.HeroList = heroList;
        return packet;
    }

    /// <summary>
    /// 结束派遣（提前结束）
    /// </summary>
    public IPacket C2S_WorkFinish(int workIdx, bool isSkip)
    {
        // The IsSkip flag is rewritten with the work id on every call.
        var packet = C2S_EmptyPacket<C2S_WorkFinish>(SymmetricEnum.WorkFinish);
        packet.WorkId = workIdx;
        packet.IsSkip = isSkip;
        return packet;
    }

    #endregion

    #region 颁布悬赏令

    /// <summary>
    /// 名望任务放弃
    /// </summary>
    public IPacket C2S_PrestigeQuestGiveUp(int questIdx)
    {
        // questIdx is stored as QuestId. Give-up and receive use separate codes and packets.
        var packet = C2S_EmptyPacket<C2S_PrestigeQuestGiveUp>(SymmetricEnum.PrestigeQuestGiveUp);
        packet.QuestId = questIdx;
        return packet;
    }

    /// <summary>
    /// 名望任务接受
    /// </summary>
    public IPacket C2S_PrestigeQuestReceive(int questIdx)
    {
        // questIdx is stored as QuestId on the receive packet.
        var packet = C2S_EmptyPacket<C2S_PrestigeQuestReceive>(SymmetricEnum.PrestigeQuestReceive);
        packet.QuestId = questIdx;
        return packet;
    }

    /// <summary>
    /// 悬赏令、盗匪异动进入PVE
    /// </summary>
    public IPacket C2S_PrestigeQuestEnterPVE(List<int> heroList)
    {
        // heroList is stored as TravelHeroPosList.
        var packet = C2S_EmptyPacket<C2S_PrestigeQuestEnterPVE>(SymmetricEnum.PrestigeQuestEnterPVE);
        packet.TravelHeroPosList = heroList;
        return packet;
    }

    #endregion

    #region 陪练

    /// <summary>
    /// 拉取陪练信息
    /// </summary>
    public IPacket C2S_PullTrainLevel()
    {
        // No fields; returns the stored packet.
        var packet = C2S_EmptyPacket<C2S_PullTrainLevel>(SymmetricEnum.PullTrainLevel);
        return packet;
    }

    /// <summary>
    /// 开始陪练
    /// </summary>
    public IPacket C2S_TrainStart(CTrain.TrainEnum type, int heroPos)
    {
        var packet = C2S_EmptyPacket<C2S_TrainStart>(SymmetricEnum.TrainStart);
        // type is stored as TrainEnum, next to the hero position.
        packet.TrainEnum = type;
        packet.HeroPos = heroPos;
        return packet;
    }

    #endregion

    #region 奇书事件

    /// <summary>
    /// 拉取奇书事件信息
    /// </summary>
    public IPacket C2S_PullUnlockEventBook()
    {
        // No fields; returns the stored packet.
        var packet = C2S_EmptyPacket<C2S_PullUnlockEventBook>(SymmetricEnum.PullUnlockEventBook);

        return packet;
    }
    /// <summary>
    /// 完成奇书任务
    /// </summary>
    public IPacket C2S_FinishBookEvent(int bookEventId, bool chooseYes)
    {
        var packet = C2S_EmptyPacket<C2S_FinishBookEvent>(SymmetricEnum.FinishBookEvent);
        // The event id and the yes/no choice are both rewritten.
        packet.BookEventId = bookEventId;
        packet.ChooseYes = chooseYes;
        return packet;
    }
    #endregion

    #region 讨伐赛

    /// <summary>
    /// 拉取讨伐赛信息
    /// </summary>
    public IPacket C2S_PullExpedition()
    {
        // No fields; returns the stored packet.
        var packet = C2S_EmptyPacket<C2S_PullExpedition>(SymmetricEnum.PullExpedition);

        return packet;
    }

    /// <summary>
    /// 讨伐赛开始出征
    /// </summary>
    public IPacket C2S_StartExpedition(Dictionary<int, int> heroPosDic)
    {
        var packet = C2S_EmptyPacket<C2S_StartExpedition>(SymmetricEnum.StartExpedition);
        // heroPosDic replaces the formation held by the pooled packet.
        packet.HeroPosDic = heroPosDic;
        return packet;
    }

    /// <summary>
    /// 讨伐赛调整阵型
    /// </summary>
    public IPacket C2S_ChangeExpeditionHero(int originIndex, int targetIndex)
    {
        var packet = C2S_EmptyPacket<C2S_ChangeExpeditionHero>(SymmetricEnum.ChangeExpeditionHero);
        // Origin and target indexes are both written.
        packet.OriginIndex = originIndex;
        packet.TargetIndex = targetIndex;

        return packet;
    }

    /// <summary>
    /// 讨伐赛挑战
    /// </summary>
    public IPacket C2S_ExpeditionChallenge()
    {
        // No fields; returns the stored packet.
        var packet = C2S_EmptyPacket<C2S_ExpeditionChallenge>(SymmetricEnum.ExpeditionChallenge);

        return packet;
    }

    /// <summary>
    /// 讨伐赛卸载部队
    /// </summary>
    public IPacket C2S_UnloadExpeditionHero(int pos)
    {
        var packet = C2S_EmptyPacket<C2S_UnloadExpeditionHero>(SymmetricEnum.UnloadExpeditionHero);
        // Only the position is sent.
        packet.Pos = pos;
        return packet;
    }

    #endregion

    #region 竞猜

    /// <summary>
    /// 拉取赛事竞猜
    /// </summary>
    public IPacket C2S_PullRaceGuess()
    {
        // No fields; returns the stored packet.
        var packet = C2S_EmptyPacket<C2S_PullRaceGuess>(SymmetricEnum.PullRaceGuess);

        return packet;
    }

    /// <summary>
    /// 开始竞猜
    /// </summary>
    public IPacket C2S_StartRaceGuess(string guessKey, int guessWinner)
    {
        var packet = C2S_EmptyPacket<C2S_StartRaceGuess>(SymmetricEnum.StartRaceGuess);
        // guessKey is a string here, unlike the integer keys the race builders use; the guessed
        // winner is stored as an int.
        packet.GuessKey = guessKey;
        packet.GuessWinner = guessWinner;

        return packet;
    }

    /// <summary>
    /// 领取竞猜奖励
    /// </summary>
    public IPacket C2S_GetRaceGuessReward()
    {
        // No fields; returns the stored packet.
        var packet = C2S_EmptyPacket<C2S_GetRaceGuessReward>(SymmetricEnum.GetRaceGuessReward);

        return packet;
    }
    #endregion

    #region 新功能

    /// <summary>
    /// 每日签到
    /// </summary>
    public IPacket C2S_GetDailySignReward()
    {
        // No fields; returns the stored packet.
        var packet = C2S_EmptyPacket<SymmetricPacket.C2S_GetDailySignReward>(SymmetricEnum.GetDailySignReward);

        return packet;
    }

    /// <summary>
    /// 领取首充奖励
    /// </summary>
    public IPacket C2S_GetFirstCharge()
    {
        // Pooled under SymmetricEnum.GetFirstChargeReward, a name that differs from the method's.
        var packet = C2S_EmptyPacket<SymmetricPacket.C2S_GetFirstCharge>(SymmetricEnum.GetFirstChargeReward);

        return packet;
    }

    /// <summary>
    /// 结束地图
    /// </summary>
    public IPacket C2S_MapEnd(int mapIdx)
    {
        // Only MapIdx is written.
        var packet = C2S_EmptyPacket<SymmetricPacket.C2S_MapEnd>(SymmetricEnum.MapEnd);
        packet.MapIdx = mapIdx;

        return packet;
    }

    /// <summary>
    /// 地图英雄换位
    /// </summary>
    public IPacket C2S_ChangeDevelopHeroPos(int dragIdx, int itemIdx, int mapIdx)
    {
        // Pooled under SymmetricEnum.ChangeDungeonMapHeroPos. dragIdx, itemIdx and mapIdx fill the
        // fields of the same names.
        var packet = C2S_EmptyPacket<SymmetricPacket.C2S_ChangeDevelopHeroPos>(SymmetricEnum.ChangeDungeonMapHeroPos);
        packet.DragIdx = dragIdx;
        packet.ItemIdx = itemIdx;
        packet.MapIdx = mapIdx;

        return packet;
    }

    /// <summary>
    /// 转职完成
    /// </summary>
    public IPacket C2S_CareerTransferFinish(int idx)
    {
        // idx is stored as Idx on the finish packet.
        var packet = C2S_EmptyPacket<SymmetricPacket.C2S_CareerTransferFinish>(SymmetricEnum.CareerTransferFinish);
        packet.Idx = idx;

        return packet;
    }

    /// <summary>
    /// 拉取晋级赛周排行
    /// </summary>
    public IPacket C2S_PullGradeRaceWeekRank()
    {
        // No fields; returns the stored packet.
        var packet = C2S_EmptyPacket<SymmetricPacket.C2S_PullGradeRaceWeekRank>(SymmetricEnum.PullGradeRaceWeekRank);

        return packet;
    }

    /// <summary>
    /// 拉取通天塔信息
    /// </summary>
    public IPacket C2S_PullTowerInfo()
    {
        // No fields; returns the stored packet.
        var packet = C2S_EmptyPacket<SymmetricPacket.C2S_PullTowerInfo>(SymmetricEnum.PullTowerInfo);

        return packet;
    }

    /// <summary>
    /// 拉取通天塔小游戏
    /// </summary>
    public IPacket C2S_PullTowerGame(TowerGameEnum gameType)
    {
        // gameType is stored as GameType.
        var packet = C2S_EmptyPacket<SymmetricPacket.C2S_PullTowerGame>(SymmetricEnum.PullTowerGame);
        packet.GameType = gameType;

        return packet;
    }

    /// <summary>
    /// 拉取通天塔战报
    /// </summary>
    public IPacket C2S_PullTowerBattleReport(int playerIdx)
    {
        // Only the player index is written.
        var packet = C2S_EmptyPacket<SymmetricPacket.C2S_PullTowerBattleReport>(SymmetricEnum.PullTowerBattleReport);
        packet.PlayerIdx = playerIdx;

        return packet;
    }

    /// <summary>
    /// 搜索通天塔玩家
    /// </summary>
    public IPacket C2S_TowerFindPlayer(string playerName)
    {
        // Only the searched name is written.
        var packet = C2S_EmptyPacket<SymmetricPacket.C2S_TowerFindPlayer>(SymmetricEnum.TowerFindPlayer);
        packet.PlayerName = playerName;

        return packet;
    }

    /// <summary>
    /// 领取通天塔今日收益
    /// </summary>
    public IPacket C2S_TowerTodayReward()
    {
        // No fields; returns the stored packet.
        var packet = C2S_EmptyPacket<SymmetricPacket.C2S_TowerTodayReward>(SymmetricEnum.TowerTodayReward);

        return packet;
    }

    /// <summary>
    /// 通天塔掠夺
    /// </summary>
    public IPacket C2S_TowerRobPVP(int playerIdx)
    {
        // Only the target player index is written.
        var packet = C2S_EmptyPacket<SymmetricPacket.C2S_TowerRobPVP>(SymmetricEnum.TowerRobPVP);
        packet.PlayerIdx = playerIdx;

        return packet;
    }

    /// <summary>
    /// 拉取通天塔排行
    /// </summary>
    public IPacket C2S_PullTowerRank(TowerRankEnum rankType)
    {
        // rankType is stored as RankType.
        var packet = C2S_EmptyPacket<SymmetricPacket.C2S_PullTowerRank>(SymmetricEnum.PullTowerRank);
        packet.RankType = rankType;

        return packet;
    }

    /// <summary>
    /// 打地鼠开始
    /// </summary>
    public IPacket C2S_TowerDaDiShuStart(List<int> heroList)
    {
        // The hero list argument is stored as HeroList.
        var packet = C2S_EmptyPacket<SymmetricPacket.C2S_TowerDaDiShuStart>(SymmetricEnum.TowerDaDiShuStart);
        packet.HeroList = heroList;

        return packet;
    }

    /// <summary>
    /// 打地鼠结束
    /// </summary>
    public IPacket C2S_TowerDaDiShuFinish(Dictionary<int, int> chooseDic)
    {
        // The choice dictionary is stored as ChooseDic.
        var packet = C2S_EmptyPacket<SymmetricPacket.C2S_TowerDaDiShuFinish>(SymmetricEnum.TowerDaDiShuFinish);
        packet.ChooseDic = chooseDic;

        return packet;
    }

    /// <summary>
    /// 招工结束
    /// </summary>
    public IPacket C2S_TowerZhaoGongFinish(List<int> heroList)
    {
        // The hero list argument is stored as HeroList.
        var packet = C2S_EmptyPacket<SymmetricPacket.C2S_TowerZhaoGongFinish>(SymmetricEnum.TowerZhaoGongFinish);
        packet.HeroList = heroList;

        return packet;
    }

    /// <summary>
    /// 特训挑战
    /// </summary>
    public IPacket C2S_TrainSpEnterPVE(int memberIdx)
    {
        var packet = C2S_EmptyPacket<SymmetricPacket.C2S_TrainSpEnterPVE>(SymmetricEnum.TrainSpEnterPVE);
        // Only MemberIdx is written.
        packet.MemberIdx = memberIdx;

        return packet;
    }

    /// <summary>
    /// 特训结算
    /// </summary>
    public IPacket C2S_TrainSpEnd()
    {
        // No fields; returns the stored packet.
        var packet = C2S_EmptyPacket<SymmetricPacket.C2S_TrainSpEnd>(SymmetricEnum.TrainSpEnd);

        return packet;
    }

    /// <summary>
    /// 特训复活
    /// </summary>
    public IPacket C2S_TrainSpRevive()
    {
        // No fields; returns the stored packet.
        var packet = C2S_EmptyPacket<SymmetricPacket.C2S_TrainSpRevive>(SymmetricEnum.TrainSpRevive);

        return packet;
    }

    /// <summary>
    /// 出行特殊事件选择
    /// </summary>
    public IPacket C2S_TravelSpecEventSelect(int selectIndex)
    {
        // Only SelectIndex is written, on a packet separate from C2S_TravelSelect's.
        var packet = C2S_EmptyPacket<SymmetricPacket.C2S_TravelSpecEventSelect>(SymmetricEnum.TravelSpecEventSelect);
        packet.SelectIndex = selectIndex;

        return packet;
    }

    /// <summary>
    /// 试炼战斗
    /// </summary>
    public IPacket C2S_TrialBattlePVE(int heroPos, int index)
    {
        // The hero position and index are both rewritten on every call.
        var packet = C2S_EmptyPacket<SymmetricPacket.C2S_TrialBattlePVE>(SymmetricEnum.TrialBattlePVE);
        packet.HeroPos = heroPos;
        packet.Index = index;

        return packet;
    }
    #endregion

}
