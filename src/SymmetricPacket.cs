/*
 * Defines the byte layout of paired network messages. Each nested C2S_ class writes its public
 * fields to a BinaryWriter in WriteTo and leaves ReadFrom empty. The S2C_ class with the same
 * NetCode fills its fields from a BinaryReader in ReadFrom, and all but
 * S2C_PullDoubleGroupRaceBattle leave WriteTo empty. NetCode is a literal short or a SymmetricEnum
 * member cast to short, and it is the only thing tying a pair together, so bytes decode correctly
 * only with the class whose code matches. Field widths come from the casts: (byte), (short) and
 * plain int writes take one, two and four little-endian bytes, and reads must consume the same
 * widths in the same order.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using System.IO;

/// <summary>
/// Acts only as an outer scope. It has no fields or methods of its own and every message class is
/// nested inside it, so callers refer to them as SymmetricPacket.C2S_Login and so on. Codes are not
/// assigned in declaration order: Register is 2, Login 3, EnterGame 4 and CreateRole 5, and the
/// spell-book pair uses 79 and 80 while its neighbours use 14 and 15.
/// </summary>
public class SymmetricPacket
{
    // 心跳包
    public sealed class C2S_Ping : Packet
    {
        /// <summary>
        /// Shares code 0 with S2C_Ping. Both WriteTo and ReadFrom move zero bytes, so the code
        /// alone identifies the message and there is no body to keep in step.
        /// </summary>
        public override short NetCode { get { return 0; } }

        public override void ReadFrom(BinaryReader ios)
        {
        }

        public override void WriteTo(BinaryWriter ios)
        {
        }
    }

    public sealed class S2C_Ping : Packet
    {
        /// <summary>
        /// ReadFrom consumes nothing, so reading this packet leaves the reader's position where it
        /// was. Any bytes that follow belong to whatever the caller reads next.
        /// </summary>
        public override short NetCode { get { return 0; } }

        public override void ReadFrom(BinaryReader ios)
        {
        }

        public override void WriteTo(BinaryWriter ios)
        {
        }
    }

    // 客户端到服务器：验证token是否存在
    public sealed class C2S_VerifyToken : Packet
    {
        /// <summary>
        /// Has no initializer, so it is null until the caller assigns it before WriteTo runs. The
        /// reply's Token, by contrast, starts as an empty string.
        /// </summary>
        public string Token;

        public C2S_VerifyToken() { }
        /// <summary>
        /// Code 1 is shared with S2C_VerifyToken. The body is only the Token string, passed to
        /// NetUtils.WriteUTF.
        /// </summary>
        public override short NetCode { get { return 1; } }

        public override void ReadFrom(BinaryReader ios)
        {
        }

        public override void WriteTo(BinaryWriter ios)
        {
            NetUtils.WriteUTF(Token, ref ios);
        }
    }

    // 服务器到客户端：验证返回
    public sealed class S2C_VerifyToken : Packet
    {
        public bool IsSuccess;
        /// <summary>
        /// Starts as an empty string, so code that reads Token before ReadFrom has run sees ""
        /// rather than null.
        /// </summary>
        public string Token = string.Empty;

        public S2C_VerifyToken() { }

        public override short NetCode { get { return 1; } }

        /// <summary>
        /// Reads a one-byte boolean and then the token string, the order the sender laid them out.
        /// Swapping the two reads would misalign every later field, because ReadBoolean would
        /// consume the first byte of the string data instead.
        /// </summary>
        public override void ReadFrom(BinaryReader ios)
        {
            // BinaryReader.ReadBoolean takes one byte and treats any nonzero value as true, so a
            // byte of 2 still gives IsSuccess = true.
            IsSuccess = ios.ReadBoolean();
            Token = NetUtils.ReadUTF(ios);
        }

        public override void WriteTo(BinaryWriter ios)
        {
        }
    }


    public sealed class C2S_Login : Packet
    {
        /// <summary>
        /// Both credentials start empty, so sending a login before they are filled in still writes
        /// two strings instead of passing null to WriteUTF.
        /// </summary>
        public string Username = string.Empty;
        public string Password = string.Empty;

        public C2S_Login() { }
        public override short NetCode { get { return 3; } }

        public override void ReadFrom(BinaryReader ios)
        {
        }

        /// <summary>
        /// Username is written before Password, and the receiver has to take them in that same
        /// order, because both go through the same string encoding and nothing else marks which is
        /// which.
        /// </summary>
        public override void WriteTo(BinaryWriter ios)
        {
            NetUtils.WriteUTF(Username, ref ios);
            NetUtils.WriteUTF(Password, ref ios);
        }
    }

    public sealed class S2C_Login : Packet
    {
        public int UserId;
        public string Token = string.Empty;

        public S2C_Login() { }

        public override short NetCode { get { return 3; } }

        /// <summary>
        /// UserId takes the first four bytes as a little-endian int32, and the token string
        /// follows. For example, the bytes 07 00 00 00 give UserId = 7 before ReadUTF starts.
        /// </summary>
        public override void ReadFrom(BinaryReader ios)
        {
            UserId = ios.ReadInt32();
            Token = NetUtils.ReadUTF(ios);
        }

        public override void WriteTo(BinaryWriter ios)
        {
        }
    }


    public sealed class C2S_CreateRole : Packet
    {
        /// <summary>
        /// Starts null, as there is no initializer, and it is the only field written by WriteTo.
        /// </summary>
        public string RoleName;

        public C2S_CreateRole() { }
        /// <summary>
        /// Code 5 is numbered after EnterGame's 4, even though it is declared before it.
        /// </summary>
        public override short NetCode { get { return 5; } }

        public override void ReadFrom(BinaryReader ios)
        {
        }

        public override void WriteTo(BinaryWriter ios)
        {
            NetUtils.WriteUTF(RoleName, ref ios);
        }
    }

    public sealed class S2C_CreateRole : Packet
    {
        /// <summary>
        /// The reply for code 5 carries no body. ReadFrom reads nothing, so the code alone tells
        /// the two sides apart.
        /// </summary>
        public S2C_CreateRole() { }

        public override short NetCode { get { return 5; } }

        public override void ReadFrom(BinaryReader ios)
        {
        }

        public override void WriteTo(BinaryWriter ios)
        {
        }
    }

    public sealed class C2S_EnterGame : Packet
    {
        /// <summary>
        /// Starts null. Like C2S_VerifyToken and C2S_EnterLobby, this request's whole body is this
        /// single token string.
        /// </summary>
        public string Token;

        public C2S_EnterGame() { }
        public override short NetCode { get { return 4; } }

        public override void ReadFrom(BinaryReader ios)
        {
        }

        public override void WriteTo(BinaryWriter ios)
        {
            NetUtils.WriteUTF(Token, ref ios);
        }
    }

    public sealed class S2C_EnterGame : Packet
    {
        public bool NeedCreateRole;

        public S2C_EnterGame() { }

        public override short NetCode { get { return 4; } }

        public override void ReadFrom(BinaryReader ios)
        {
            // The whole body of this reply is one boolean byte. Any nonzero value makes
            // NeedCreateRole true.
            NeedCreateRole = ios.ReadBoolean();
        }

        public override void WriteTo(BinaryWriter ios)
        {
        }
    }

    public sealed class C2S_EnterLobby : Packet
    {
        public string Token;

        public C2S_EnterLobby() { }
        /// <summary>
        /// Code 6 follows CreateRole's 5. The body has the same layout as the VerifyToken and
        /// EnterGame requests (one token string), so only the code separates them.
        /// </summary>
        public override short NetCode { get { return 6; } }

        public override void ReadFrom(BinaryReader ios)
        {
        }

        public override void WriteTo(BinaryWriter ios)
        {
            NetUtils.WriteUTF(Token, ref ios);
        }
    }

    public sealed class S2C_EnterLobby : Packet
    {
        /// <summary>
        /// The reply for code 6 has no body.
        /// </summary>
        public S2C_EnterLobby() { }
        public override short NetCode { get { return 6; } }

        public override void ReadFrom(BinaryReader ios)
        {
        }

        public override void WriteTo(BinaryWriter ios)
        {
        }
    }

    public sealed class C2S_Register : Packet
    {
        /// <summary>
        /// Neither credential has an initializer here, unlike C2S_Login, so both stay null until
        /// assigned.
        /// </summary>
        public string UserName;
        public string Password;
        //检查运营平台
        public PlatformType Platform;
        //渠道号
        public string Channel;

        public C2S_Register() { }
        /// <summary>
        /// Code 2. The body is a platform byte followed by three strings.
        /// </summary>
        public override short NetCode { get { return 2; } }

        public override void ReadFrom(BinaryReader ios)
        {
        }

        public override void WriteTo(BinaryWriter ios)
        {
            // PlatformType is narrowed to a single byte and goes first, ahead of the strings. The
            // reader takes it as a fixed one-byte header, and only enum values from 0 to 255 keep
            // their number through the cast.
            ios.Write((byte)Platform);
            // The three strings then follow in the order user name, password, channel. Channel is
            // declared last and is also written last.
            NetUtils.WriteUTF(UserName, ref ios);
            NetUtils.WriteUTF(Password, ref ios);
            NetUtils.WriteUTF(Channel, ref ios);
        }
    }

    public sealed class S2C_Register : Packet
    {
        public S2C_Register() { }
        public override short NetCode { get { return 2; } }

        public override void ReadFrom(BinaryReader ios)
        {
        }

        public override void WriteTo(BinaryWriter ios)
        {
        }
    }

    // 请求数据
    public sealed class C2S_PullInfo:Packet
    {
        //拉取类型
        public PullInfoType PullType;
        //索引
        public int Idx;

        public C2S_PullInfo() { }

        /// <summary>
        /// Code 7. The body is always five bytes: one for the pull type and four for Idx.
        /// </summary>
        public override short NetCode { get { return 7; } }

        public override void ReadFrom(BinaryReader ios)
        {
        }

        public override void WriteTo(BinaryWriter ios)
        {
            // PullInfoType is cast to byte. Idx goes out as a full little-endian int32, so Idx = 3
            // writes 03 00 00 00 after the type byte.
            ios.Write((byte)PullType);
            ios.Write(Idx);
        }
    }

    public sealed class S2C_PullInfo : Packet
    {
        public S2C_PullInfo() { }

        public override short NetCode { get { return 7; } }

        public override void ReadFrom(BinaryReader ios)
        {
        }

        public override void WriteTo(BinaryWriter ios)
        {
        }
    }

    //寻访招募
    public sealed class C2S_RecruitHero:Packet
    {
        //锁定Index，只有1个
        public int LockIndex;
        //寻访时候1次还是10次
        public int RecruitMapIdx;
        //打开招募时传入的位置,未传为-1
        public int Pos;

        public C2S_RecruitHero() { }

        /// <summary>
        /// Code 8. The body is nine bytes: a one-byte LockIndex followed by two int32 fields.
        /// </summary>
        public override short NetCode { get { return 8; } }

        public override void ReadFrom(BinaryReader ios)
        {
        }

        public override void WriteTo(BinaryWriter ios)
        {
            // LockIndex is narrowed to one byte, so it is expected to be between 0 and 255.
            // RecruitMapIdx and Pos keep four bytes each, so a Pos of -1 goes out intact as the
            // int32 -1 rather than being truncated.
            ios.Write((byte)LockIndex);
            ios.Write(RecruitMapIdx);
            ios.Write(Pos);
        }
    }

    public sealed class S2C_RecruitHero : Packet
    {
        public S2C_RecruitHero() { }

        public override short NetCode { get { return 8; } }

        public override void ReadFrom(BinaryReader ios)
        {
        }

        public override void WriteTo(BinaryWriter ios)
        {
        }
    }

    //遣散英雄
    public sealed class C2S_DiscardHero:Packet
    {
        public bool IsDevelopHero;
        public bool IsDiscardAll;
        public int HeroPos;

        public C2S_DiscardHero() { }

        /// <summary>
        /// Code 9. The body is four bytes: two booleans and a two-byte hero position.
        /// </summary>
        public override short NetCode { get { return 9; } }

        public override void ReadFrom(BinaryReader ios)
        {
        }

        public override void WriteTo(BinaryWriter ios)
        {
            // Both flags go first as one byte each (1 or 0). HeroPos is then cast to short, so
            // positions must stay between -32768 and 32767 to survive.
            ios.Write(IsDevelopHero);
            ios.Write(IsDiscardAll);
            ios.Write((short)HeroPos);
        }
    }

    public sealed class S2C_DiscardHero : Packet
    {
        public S2C_DiscardHero() { }

        public override short NetCode { get { return 9; } }

        public override void ReadFrom(BinaryReader ios)
        {
        }

        public override void WriteTo(BinaryWriter ios)
        {
        }
    }

    //英雄喂食
    public sealed class C2S_FeedHero : Packet
    {
        public int HeroPos;
        public int FoodIdx;

        public C2S_FeedHero() { }

        /// <summary>
        /// Code 10. The body is six bytes: a short hero position and an int32 food index.
        /// </summary>
        public override short NetCode { get { return 10; } }

        public override void ReadFrom(BinaryReader ios)
        {
        }

        public override void WriteTo(BinaryWriter ios)
        {
            // HeroPos is written as two bytes and FoodIdx as four. The order matches the
            // declaration order, so HeroPos = 2 and FoodIdx = 5 give 02 00 05 00 00 00.
            ios.Write((short)HeroPos);
            ios.Write(FoodIdx);
        }
    }

    public sealed class S2C_FeedHero : Packet
    {
        public bool IsLevelUp;
        /// <summary>
        /// Has no initializer, so it is null until ReadFrom assigns the map that
        /// NetUtilsLogic.ReadPromDic returns.
        /// </summary>
        public Dictionary<PromType,int> ChangePromDic;
        
        public S2C_FeedHero() { }

        public override short NetCode { get { return 10; } }

        public override void ReadFrom(BinaryReader ios)
        {
            // One boolean byte comes first. The rest of the body is handed to
            // NetUtilsLogic.ReadPromDic, whose result replaces ChangePromDic outright rather than
            // being merged into an earlier map.
            IsLevelUp = ios.ReadBoolean();
            ChangePromDic = NetUtilsLogic.ReadPromDic(ios);
        }

        public override void WriteTo(BinaryWriter ios)
        {
        }
    }

    //职业转职--开始转职
    public sealed class C2S_CareerTransferStart : Packet
    {
        //英雄位置
        public int HeroPos;

        public C2S_CareerTransferStart() { }

        /// <summary>
        /// Code 11 starts the career-transfer flow, and code 12 is its selection step. Both
        /// requests are tiny: this one sends two bytes, the selection sends one.
        /// </summary>
        public override short NetCode { get { return 11; } }

        public override void ReadFrom(BinaryReader ios)
        {
        }

        public override void WriteTo(BinaryWriter ios)
        {
            // The hero position is narrowed to a short, the same two-byte form used by the
            // FeedHero, DiscardHero and StudySpell requests.
            ios.Write((short)HeroPos);
        }
    }

    public sealed class S2C_CareerTransferStart : Packet
    {
        public S2C_CareerTransferStart() { }

        public override short NetCode { get { return 11; } }

        public override void ReadFrom(BinaryReader ios)
        {
        }

        public override void WriteTo(BinaryWriter ios)
        {
        }
    }

    //职业转职--选择转职（5次随机选择1次）
    public sealed class C2S_CareerTransferSelect : Packet
    {
        //选择下标
        public int SelectIndex;

        public C2S_CareerTransferSelect() { }

        public override short NetCode { get { return 12; } }

        public override void ReadFrom(BinaryReader ios)
        {
        }

        public override void WriteTo(BinaryWriter ios)
        {
            // The selection index goes out as one byte, which covers indexes 0 to 255.
            ios.Write((byte)SelectIndex);
        }
    }

    public sealed class S2C_CareerTransferSelect : Packet
    {
        //上次转职结果
        public int LastResult;
        //是否转职完毕
        public bool IsFinish;
        //是否转职成功
        public bool IsSuccess;
        //改变的职业
        public Dictionary<PromType,int> ChangePromType;

        public S2C_CareerTransferSelect() { }

        /// <summary>
        /// Code 12. The read order differs from the field declaration order, so the field list is
        /// no guide to the wire layout.
        /// </summary>
        public override short NetCode { get { return 12; } }

        public override void ReadFrom(BinaryReader ios)
        {
            // Layout: IsSuccess byte, IsFinish byte, four-byte LastResult, then the profession
            // map. The two booleans come before LastResult, although LastResult is declared first.
            IsSuccess = ios.ReadBoolean();
            IsFinish = ios.ReadBoolean();
            LastResult = ios.ReadInt32();
            // The map is rebuilt on every read by NetUtilsLogic.ReadPromDic and assigned whole.
            // ChangePromType starts null until the first read.
            ChangePromType = NetUtilsLogic.ReadPromDic(ios);
        }

        public override void WriteTo(BinaryWriter ios)
        {
        }
    }

    //培养完成
    public sealed class C2S_FinishDevelop : Packet
    {
        public C2S_FinishDevelop() { }

        /// <summary>
        /// Code 13. The request has no body; all of the data for this step arrives in the reply.
        /// </summary>
        public override short NetCode { get { return 13; } }

        public override void ReadFrom(BinaryReader ios)
        {
        }

        public override void WriteTo(BinaryWriter ios)
        {
        }
    }

    //培养完成
    public sealed class S2C_FinishDevelop : Packet
    {
        //掉落列表
        public List<GoodsDrop> Drops = new List<GoodsDrop>();
        //累计职业达成培养的职业
        public int AchieveDevelopEnd;
        //进化专精职业达成
        public Dictionary<int,int> AchieveSpeciesMap = new Dictionary<int, int>();

        public S2C_FinishDevelop() { }

        public override short NetCode { get { return 13; } }

        public override void ReadFrom(BinaryReader ios)
        {
            // Layout: the drop list, a four-byte AchieveDevelopEnd, a one-byte entry count, then
            // that many pairs of a one-byte key and a four-byte value. Each read depends on the
            // previous one having consumed exactly its own bytes.
            Drops = GoodsDrop.SerializeList(ios);
            AchieveDevelopEnd = ios.ReadInt32();
            // A new dictionary is made on each read, so a packet object that is reused does not
            // keep entries from an earlier message.
            AchieveSpeciesMap = new Dictionary<int, int>();
            // The count is a single byte, so at most 255 pairs can follow. A count of 0 leaves the
            // map empty and ends the body right after AchieveDevelopEnd.
            var count=ios.ReadByte();
            for (int i = 0; i < count; i++)
            {
                // C# evaluates the indexer argument before the right-hand side, so the key byte is
                // read before its int32 value. The indexer overwrites a repeated key instead of
                // throwing as Add would. For example, count 2 with pairs (5, 10) and (5, 3) leaves
                // {5: 3}.
                AchieveSpeciesMap[ios.ReadByte()] = ios.ReadInt32();
            }
        }

        public override void WriteTo(BinaryWriter ios)
        {
        }
    }

    //学习技能
    public sealed class C2S_StudySpell : Packet
    {
        public int HeroPos;

        public C2S_StudySpell() { }

        /// <summary>
        /// Code 14. The body is just the two-byte hero position.
        /// </summary>
        public override short NetCode { get { return 14; } }

        public override void ReadFrom(BinaryReader ios)
        {
        }

        public override void WriteTo(BinaryWriter ios)
        {
            ios.Write((short)HeroPos);
        }
    }

    public sealed class S2C_StudySpell : Packet
    {
        //SpellIdx
        public int SpellIdx;
        //是否学习成功
        public bool IsSuccess;

        public S2C_StudySpell() { }

        public override short NetCode { get { return 14; } }

        public override void ReadFrom(BinaryReader ios)
        {
            // The success flag is read first and the spell index second, the reverse of the
            // declaration order: one byte, then four.
            IsSuccess = ios.ReadBoolean();
            SpellIdx = ios.ReadInt32();
        }

        public override void WriteTo(BinaryWriter ios)
        {
        }
    }

    //使用技能书
    public sealed class C2S_UseSpellBook : Packet
    {
        //是天赋技能
        public bool IsPassiveTalent;
        //英雄位置
        public int HeroPos;
        //技能书下标
        public int SpellBookIdx;
        //技能页Index
        public int PlotPos;

        public C2S_UseSpellBook() { }

        /// <summary>
        /// Code 79 sits apart from the other spell codes. Its neighbour C2S_StudyPassiveSpell uses
        /// 78 and the recover step uses 80.
        /// </summary>
        public override short NetCode { get { return 79; } }

        public override void ReadFrom(BinaryReader ios)
        {
        }

        public override void WriteTo(BinaryWriter ios)
        {
            // Layout: IsPassiveTalent byte, HeroPos as a full int32 (not the short that most other
            // hero-position fields use), SpellBookIdx int32, then PlotPos narrowed to one byte.
            // That is ten bytes in all.
            ios.Write(IsPassiveTalent);
            ios.Write(HeroPos);
            ios.Write(SpellBookIdx);
            ios.Write((byte)PlotPos);
        }
    }

    public sealed class S2C_UseSpellBook : Packet
    {
        //是否使用成功
        public bool IsSuccess;

        public S2C_UseSpellBook() { }

        public override short NetCode { get { return 79; } }

        public override void ReadFrom(BinaryReader ios)
        {
            // The whole reply is one boolean byte.
            IsSuccess = ios.ReadBoolean();
        }

        public override void WriteTo(BinaryWriter ios)
        {
        }
    }

    //转生--恢复技能书
    public sealed class C2S_RecoverSpellBook : Packet
    {
        //是否恢复
        public bool IsRecover;

        public C2S_RecoverSpellBook() { }

        public override short NetCode { get { return 80; } }

        public override void ReadFrom(BinaryReader ios)
        {
        }

        public override void WriteTo(BinaryWriter ios)
        {
            // The request is a single boolean byte, 1 when IsRecover is true and 0 when it is
            // false.
            ios.Write(IsRecover);
        }
    }

    public sealed class S2C_RecoverSpellBook : Packet
    {
        //是否恢复
        public bool IsRecover;
        //领取情况
        public bool IsSuccess;

        public S2C_RecoverSpellBook() { }

        public override short NetCode { get { return 80; } }

        public override void ReadFrom(BinaryReader ios)
        {
            // Two boolean bytes, read in declaration order. The first echoes the recover choice
            // and the second carries the result.
            IsRecover = ios.ReadBoolean();
            IsSuccess = ios.ReadBoolean();
        }

        public override void WriteTo(BinaryWriter ios)
        {
        }
    }

    //遗忘技能
    public sealed class C2S_ReStudySpell : Packet
    {
        public int HeroPos;
        public int SpellIdx;
        public bool ReStudyAll;

        public C2S_ReStudySpell() { }

        /// <summary>
        /// Code 15 is shared with S2C_DiscardSpell. The pairing is by code, not by class name.
        /// </summary>
        public override short NetCode { get { return 15; } }

        public override void ReadFrom(BinaryReader ios)
        {
        }

        public override void WriteTo(BinaryWriter ios)
        {
            // Layout: the ReStudyAll byte first, then HeroPos as a short, then SpellIdx as an
            // int32, seven bytes in all. SpellIdx is written even when ReStudyAll is true, so the
            // length never changes.
            ios.Write(ReStudyAll);
            ios.Write((short)HeroPos);
            ios.Write(SpellIdx);
        }
    }

    public sealed class S2C_DiscardSpell : Packet
    {
        /// <summary>
        /// The reply for code 15 has no body.
        /// </summary>
        public S2C_DiscardSpell() { }

        public override short NetCode { get { return 15; } }

        public override void ReadFrom(BinaryReader ios)
        {
        }

        public override void WriteTo(BinaryWriter ios)
        {
        }
    }

    //--------------------------------内部通讯用-------------------------------------------
    public sealed class C2S_LearnSpell : Packet
    {
        public C2S_LearnSpell() { }

        /// <summary>
        /// Code 99, shared with S2C_LearnSpell. Both directions carry an empty body.
        /// </summary>
        public override short NetCode { get { return 99; } }

        public override void ReadFrom(BinaryReader ios)
        {
        }

        public override void WriteTo(BinaryWriter ios)
        {
        }
    }

    public sealed class S2C_LearnSpell : Packet
    {
        public S2C_LearnSpell() { }

        public override short NetCode { get { return 99; } }

        public override void ReadFrom(BinaryReader ios)
        {
        }

        public override void WriteTo(BinaryWriter ios)
        {
        }
    }

    //修改密码
    public sealed class C2S_ResetPasswd : Packet
    {
        //第几次提交
        public int Order;
        //账号
        public string Account;
        //手机验证码
        public string PhoneCode=string.Empty;
        //新密码
        public string Password=string.Empty;

        public C2S_ResetPasswd() { }

        /// <summary>
        /// Code 100. The body is one byte followed by three strings.
        /// </summary>
        public override short NetCode { get { return 100; } }

        public override void ReadFrom(BinaryReader ios)
        {
        }

        public override void WriteTo(BinaryWriter ios)
        {
            // The string order is account, phone code, password. PhoneCode and Password start
            // empty, so a step that leaves them unset still writes two empty strings. Account has
            // no initializer and stays null unless the caller sets it.
            ios.Write((byte)Order);
            NetUtils.WriteUTF(Account, ref ios);
            NetUtils.WriteUTF(PhoneCode, ref ios);
            NetUtils.WriteUTF(Password, ref ios);
        }
    }

    public sealed class S2C_ResetPasswd : Packet
    {
        public S2C_ResetPasswd() { }

        public override short NetCode { get { return 100; } }

        public override void ReadFrom(BinaryReader ios)
        {
        }

        public override void WriteTo(BinaryWriter ios)
        {
        }
    }

    //获取手机验证码
    public sealed class C2S_GetSmsCode : Packet
    {
        /// <summary>
        /// The SMS purpose is an enum nested in LoadDataFromHTTPS and is sent as a single byte
        /// ahead of the two strings.
        /// </summary>
        public LoadDataFromHTTPS.SmsType MySmsType;
        public string Account = string.Empty;
        public string MobilePhone = string.Empty;

        public C2S_GetSmsCode() { }

        /// <summary>
        /// Code 101. The body is a type byte, then the account string, then the phone number
        /// string.
        /// </summary>
        public override short NetCode { get { return 101; } }

        public override void ReadFrom(BinaryReader ios)
        {
        }

        public override void WriteTo(BinaryWriter ios)
        {
            ios.Write((byte)MySmsType);
            NetUtils.WriteUTF(Account, ref ios);
            NetUtils.WriteUTF(MobilePhone, ref ios);
        }
    }

    public sealed class S2C_GetSmsCode : Packet
    {
        public int SmsOrder;

        public S2C_GetSmsCode() { }

        public override short NetCode { get { return 101; } }

        public override void ReadFrom(BinaryReader ios)
        {
            // SmsOrder arrives as one unsigned byte widened to int, so it is always between 0 and
            // 255.
            SmsOrder = ios.ReadByte();
        }

        public override void WriteTo(BinaryWriter ios)
        {
        }
    }

    //-------------------------------客户端-登录服通讯－-------------------------
    //验证通行证的登录
    public sealed class C2S_SmsVerifyPassport : Packet
    {
        public C2S_SmsVerifyPassport()
        { }

        /// <summary>
        /// Code 103. The request has no body. Its reply reads the same single SmsOrder byte as the
        /// code 101 reply.
        /// </summary>
        public override short NetCode { get { return 103; } }

        public override void ReadFrom(BinaryReader ios)
        { }

        public override void WriteTo(BinaryWriter ios)
        { }
    }

    public sealed class S2C_SmsVerifyPassport : Packet
    {
        public int SmsOrder;

        public S2C_SmsVerifyPassport() { }

        public override short NetCode { get { return 103; } }

        public override void ReadFrom(BinaryReader ios)
        {
            // Same one-byte layout as S2C_GetSmsCode.SmsOrder, with values 0 to 255.
            SmsOrder = ios.ReadByte();
        }

        public override void WriteTo(BinaryWriter ios)
        { }
    }

    //账号绑定
    public sealed class C2S_AccountBind : Packet
    {
        //账号
        public string Account;
        //手机验证码
        public string PhoneCode = string.Empty;
        //绑定的手机号码
        public string PhoneNum = string.Empty;
        //第几次提交
        public int Order;

        public C2S_AccountBind() { }

        /// <summary>
        /// Code 104. The body uses the same step-byte-then-strings scheme as C2S_ResetPasswd.
        /// </summary>
        public override short NetCode { get { return 104; } }

        public override void ReadFrom(BinaryReader ios)
        { }

        public override void WriteTo(BinaryWriter ios)
        {
            // Order goes first as one byte, even though it is declared last. The strings follow as
            // account, phone code, phone number.
            ios.Write((byte)Order);
            NetUtils.WriteUTF(Account, ref ios);
            NetUtils.WriteUTF(PhoneCode, ref ios);
            NetUtils.WriteUTF(PhoneNum, ref ios);
        }
    }

    public sealed class S2C_AccountBind : Packet
    {
        //补充钻石
        public int AddDiamond;

        public S2C_AccountBind() { }

        public override short NetCode { get { return 104; } }

        public override void ReadFrom(BinaryReader ios)
        {
            // The diamond amount is only two bytes: a signed short widened to int. It ranges from
            // -32768 to 32767, and bytes FF FF read as -1.
            AddDiamond = ios.ReadInt16();
        }

        public override void WriteTo(BinaryWriter ios)
        { }
    }

    //通行证找回密码
    public sealed class C2S_PassportForget : Packet
    {
        //手机号
        public string PhoneNum;
        //验证码
        public string PhoneCode = string.Empty;
        //第几次提交
        public int Order;

        public C2S_PassportForget() { }

        /// <summary>
        /// Code 102 is numbered between 101 and 103, although it is declared after 104.
        /// </summary>
        public override short NetCode { get { return 102; } }

        public override void ReadFrom(BinaryReader ios)
        { }

        public override void WriteTo(BinaryWriter ios)
        {
            // Order byte first, then the phone number and the code. There is no account string,
            // unlike the ResetPasswd and AccountBind requests.
            ios.Write((byte)Order);
            NetUtils.WriteUTF(PhoneNum, ref ios);
            NetUtils.WriteUTF(PhoneCode, ref ios);
        }
    }

    public sealed class S2C_PassportForget : Packet
    {
        public S2C_PassportForget() { }

        public override short NetCode { get { return 102; } }

        public override void ReadFrom(BinaryReader ios)
        {
        }

        public override void WriteTo(BinaryWriter ios)
        { }
    }

    //存储引导步长
    public sealed class C2S_SaveGuideStep:Packet
    {
        //存储步长数
        public int GuideStep;

        public C2S_SaveGuideStep() { }

        /// <summary>
        /// Code 81. The body is two bytes.
        /// </summary>
        public override short NetCode { get { return 81; } }

        public override void ReadFrom(BinaryReader ios)
        {
        }

        public override void WriteTo(BinaryWriter ios)
        {
            // The step count is cast to short, so only values up to 32767 survive unchanged; for
            // example, 32768 would arrive as -32768.
            ios.Write((short)GuideStep);
        }
    }

    public sealed class S2C_SaveGuideStep : Packet
    {
        public S2C_SaveGuideStep() { }

        public override short NetCode { get { return 81; } }

        public override void ReadFrom(BinaryReader ios)
        {
        }

        public override void WriteTo(BinaryWriter ios)
        {
        }
    }

    //设置角色名字
    public sealed class C2S_SetPlayerName:Packet
    {
        public string PlayerName;

        public C2S_SetPlayerName() { }

        /// <summary>
        /// Code 17. The body is the name string only.
        /// </summary>
        public override short NetCode { get { return 17; } }

        public override void ReadFrom(BinaryReader ios)
        {
        }

        public override void WriteTo(BinaryWriter ios)
        {
            NetUtils.WriteUTF(PlayerName, ref ios);
        }
    }

    public sealed class S2C_SetPlayerName : Packet
    {
        public S2C_SetPlayerName() { }

        public override short NetCode { get { return 17; } }

        public override void ReadFrom(BinaryReader ios)
        {
        }

        public override void WriteTo(BinaryWriter ios)
        {
        }
    }

    //改变徽章Idx
    public sealed class C2S_ChangeMedal : Packet
    {
        //徽章Idx
        public int MedalIdx;

        public C2S_ChangeMedal() { }

        /// <summary>
        /// Code 88. The medal index goes out as a full four-byte int.
        /// </summary>
        public override short NetCode { get { return 88; } }

        public override void ReadFrom(BinaryReader ios)
        {
        }

        public override void WriteTo(BinaryWriter ios)
        {
            ios.Write(MedalIdx);
        }
    }

    public sealed class S2C_ChangeMedal : Packet
    {
        public S2C_ChangeMedal() { }

        public override short NetCode { get { return 88; } }

        public override void ReadFrom(BinaryReader ios)
        {
        }

        public override void WriteTo(BinaryWriter ios)
        {
        }
    }

    //拉取竞技场排名
    public sealed class C2S_PullRaceList : Packet
    {
        public C2S_PullRaceList() { }

        /// <summary>
        /// Code 89. Both directions have an empty body.
        /// </summary>
        public override short NetCode { get { return 89; } }

        public override void ReadFrom(BinaryReader ios)
        {
        }

        public override void WriteTo(BinaryWriter ios)
        {
        }
    }

    public sealed class S2C_PullRaceList : Packet
    {
        public S2C_PullRaceList() { }

        public override short NetCode { get { return 89; } }

        public override void ReadFrom(BinaryReader ios)
        {
        }

        public override void WriteTo(BinaryWriter ios)
        {
        }
    }

    //兑换体力
    public sealed class C2S_ExchangeStamina:Packet
    {
        public C2S_ExchangeStamina() { }

        /// <summary>
        /// Code 90. The request carries nothing; the reply reports the result.
        /// </summary>
        public override short NetCode { get { return 90; } }

        public override void ReadFrom(BinaryReader ios)
        {
        }

        public override void WriteTo(BinaryWriter ios)
        {
        }
    }

    public sealed class S2C_ExchangeStamina : Packet
    {    
        //获得体力数
        public int AddStamina;

        public S2C_ExchangeStamina() { }

        public override short NetCode { get { return 90; } }

        public override void ReadFrom(BinaryReader ios)
        {
            // The stamina gain is one unsigned byte, so it is always between 0 and 255.
            AddStamina = ios.ReadByte();
        }

        public override void WriteTo(BinaryWriter ios)
        {
        }
    }

    //进入PVE战斗
    public sealed class C2S_EnterPVE:Packet
    {
        //敌人Idx
        public int EnemyIdx;
        //战斗部类型
        public BattleType BattleType;
        //场景类型
        public PVESceneType SceneType;
        //附加Idx
        public int AttachIdx;

        public C2S_EnterPVE() { }

        /// <summary>
        /// Code 16. The body is ten bytes: an int32, two enum bytes, then another int32.
        /// </summary>
        public override short NetCode { get { return 16; } }

        public override void ReadFrom(BinaryReader ios)
        {
        }

        public override void WriteTo(BinaryWriter ios)
        {
            // The enemy index comes first as four bytes. BattleType and SceneType are each
            // narrowed to one byte, and AttachIdx closes the body as four bytes.
            ios.Write(EnemyIdx);
            ios.Write((byte)this.BattleType);
            ios.Write((byte)this.SceneType);
            ios.Write(AttachIdx);
        }
    }

    public sealed class S2C_EnterPVE : Packet
    {
        //战斗包
        public BattleRecordStr BattleStr;

        public S2C_EnterPVE() { }

        public override short NetCode { get { return 16; } }

        public override void ReadFrom(BinaryReader ios)
        {
            // A new BattleRecordStr is made for each read, so a reused packet never returns the
            // record object from an earlier message.
            BattleStr = new BattleRecordStr();
            // The record is read with the start-containing type and this packet's code.
            BattleStr.ReadFrom(ios, BattleRecordStr.RecordType.ConstainStart, NetCode);
        }

        public override void WriteTo(BinaryWriter ios)
        {
        }
    }

    //设置英雄名字
    public sealed class C2S_SetHeroName : Packet
    {
        public int HeroPos;
        public string HeroName;

        public C2S_SetHeroName() { }

        /// <summary>
        /// Code 18. The body is a two-byte hero position followed by the name string.
        /// </summary>
        public override short NetCode { get { return 18; } }

        public override void ReadFrom(BinaryReader ios)
        {
        }

        public override void WriteTo(BinaryWriter ios)
        {
            ios.Write((short)HeroPos);
            NetUtils.WriteUTF(HeroName, ref ios);
        }
    }

    public sealed class S2C_SetHeroName : Packet
    {
        public S2C_SetHeroName() { }

        public override short NetCode { get { return 18; } }

        public override void ReadFrom(BinaryReader ios)
        {
        }

        public override void WriteTo(BinaryWriter ios)
        {
        }
    }

    //食物厨房烹饪
    public sealed class C2S_FoodKitchenCook : Packet
    {
        //锅序列
        public int PotIdx;
        //食物数量
        public int FoodNum;
        //各个食谱的果实数
        public List<int> FoodFruitList = new List<int>();

        public C2S_FoodKitchenCook() { }

        /// <summary>
        /// Code 19. The body is two int32 fields, then a one-byte count, then that many int32
        /// values.
        /// </summary>
        public override short NetCode { get { return 19; } }

        public override void ReadFrom(BinaryReader ios)
        {
        }

        public override void WriteTo(BinaryWriter ios)
        {
            // FoodNum is written before PotIdx, the reverse of the declaration order.
            ios.Write(FoodNum);
            ios.Write(PotIdx);
            // The list count is narrowed to one byte, so the prefix can express at most 255
            // entries. A list of {3, 0, 2} produces 4 + 4 + 1 + 12 = 21 body bytes.
            ios.Write((byte)FoodFruitList.Count);
            for (int i = 0; i < FoodFruitList.Count; i++)
            {
                ios.Write((FoodFruitList[i]));
            }
        }
    }

    public sealed class S2C_FoodKitchenCook : Packet
    {
        //烹饪结果
        public string FoodBinary;
        //掉落种子
        public List<GoodsDrop> DropList = new List<GoodsDrop>();

        public S2C_FoodKitchenCook() { }

        public override short NetCode { get { return 19; } }

        public override void ReadFrom(BinaryReader ios)
        {
            // The drop list is read before the result string, although FoodBinary is declared
            // first.
            DropList = GoodsDrop.SerializeList(ios);
            FoodBinary = NetUtils.ReadUTF(ios);
        }

        public override void WriteTo(BinaryWriter ios)
        {
        }
    }

    //食物培育--开始种植
    public sealed class C2S_FoodPlantStart : Packet
    {
        //种植类型
        public CFoodSeed.PlantEnum PlantType;
        //位置
        public int Pos;
        //种子idx
        public int SeedIdx;

        public C2S_FoodPlantStart() { }

        /// <summary>
        /// Planting uses code 20, harvest 21, delete 22 and unlock 23. All four requests start with
        /// the same one-byte plant type.
        /// </summary>
        public override short NetCode { get { return 20; } }

        public override void ReadFrom(BinaryReader ios)
        {
        }

        public override void WriteTo(BinaryWriter ios)
        {
            // Layout: plant type byte, position byte, then a four-byte seed index, six bytes in
            // all. Pos has to be between 0 and 255.
            ios.Write((byte)PlantType);
            ios.Write((byte)Pos);
            ios.Write(SeedIdx);
        }
    }

    public sealed class S2C_FoodPlantStart : Packet
    {
        public int AchievePlantNum;

        public S2C_FoodPlantStart() { }

        public override short NetCode { get { return 20; } }

        public override void ReadFrom(BinaryReader ios)
        {
            // The whole reply is one int32.
            AchievePlantNum = ios.ReadInt32();
        }

        public override void WriteTo(BinaryWriter ios)
        {
        }
    }

    //食物培育 --铲除
    public sealed class C2S_FoodPlantDelete : Packet
    {
        public CFoodSeed.PlantEnum PlantType;
        public int Pos;

        public C2S_FoodPlantDelete() { }

        public override short NetCode { get { return 22; } }

        public override void ReadFrom(BinaryReader ios)
        { }

        public override void WriteTo(BinaryWriter ios)
        {
            // Two bytes: plant type and position. The delete request has the same layout as the
            // first two bytes of the harvest request.
            ios.Write((byte)PlantType);
            ios.Write((byte)Pos);
        }
    }

    public sealed class S2C_FoodPlantDelete : Packet
    {
        public S2C_FoodPlantDelete() { }

        public override short NetCode { get { return 22; } }

        public override void ReadFrom(BinaryReader ios)
        {
        }

        public override void WriteTo(BinaryWriter ios)
        {
        }
    }


    //食物培育-收获
    public sealed class C2S_FoodPlantHarvest : Packet
    {
        public CFoodSeed.PlantEnum PlantType;
        public int Pos;
        //消耗钻石
        public bool UsedDiamond;

        public C2S_FoodPlantHarvest() { }

        public override short NetCode { get { return 21; } }

        public override void ReadFrom(BinaryReader ios)
        {
        }

        public override void WriteTo(BinaryWriter ios)
        {
            // Three bytes: plant type, position, and the diamond flag as 1 or 0.
            ios.Write((byte)PlantType);
            ios.Write((byte)Pos);
            ios.Write(UsedDiamond);
        }
    }

    public sealed class S2C_FoodPlantHarvest : Packet
    {
        //收获的食材列表
        public List<GoodsDrop> Drops =new List<GoodsDrop>();
        public S2C_FoodPlantHarvest() { }
        
        public override short NetCode { get { return 21; } }

        public override void ReadFrom(BinaryReader ios)
        {
            // SerializeList's result replaces the list that the field initializer created.
            Drops = GoodsDrop.SerializeList(ios);
        }

        public override void WriteTo(BinaryWriter ios)
        {
        }
    }


    //解锁食物培育槽
    public sealed class C2S_FoodPlantUnlock:Packet
    {
        public CFoodSeed.PlantEnum PlantType;
        public bool UseDiamond;

        public C2S_FoodPlantUnlock() { }

        public override short NetCode { get { return 23; } }

        public override void ReadFrom(BinaryReader ios)
        {
        }

        public override void WriteTo(BinaryWriter ios)
        {
            // Two bytes: plant type, then the diamond flag.
            ios.Write((byte)PlantType);
            ios.Write(UseDiamond);
        }
    }

    public sealed class S2C_FoodPlantUnlock : Packet
    {
        public S2C_FoodPlantUnlock() { }

        public override short NetCode { get { return 23; } }

        public override void ReadFrom(BinaryReader ios)
        {
        }

        public override void WriteTo(BinaryWriter ios)
        {
        }
    }

    //外出历练 -开始历练
    public sealed class C2S_TravelStart:Packet
    {
        //历练的Index
        public int TravelIdx;
        //出行阵容(英雄Pos),无则为空
        public int[] HeroPosArray;

        public C2S_TravelStart() { }

        /// <summary>
        /// Code 24. The body is a four-byte travel index followed by the hero list.
        /// </summary>
        public override short NetCode { get { return 24; } }

        public override void ReadFrom(BinaryReader ios)
        { }

        public override void WriteTo(BinaryWriter ios)
        {
            ios.Write(TravelIdx);
            // A null HeroPosArray is replaced by an empty array before the copy into a List, so
            // null and empty produce the same bytes. The array is copied on each call, and later
            // edits to it do not affect bytes already written.
            NetUtils.WriteListSizeByte(ios, IntSizeEnum.Int32, new List<int>(HeroPosArray ?? new int[0]));
        }
    }

    public sealed class S2C_TravelStart : Packet
    {
        public S2C_TravelStart() { }

        public override short NetCode { get { return 24; } }

        public override void ReadFrom(BinaryReader ios)
        {
        }

        public override void WriteTo(BinaryWriter ios)
        {
        }
    }


    //外出历练-变换英雄位置
    public sealed class C2S_TravelChangeHero:Packet
    {
        //上阵位置1
        public int Index0;
        //上阵位置2
        public int Index1;

        public C2S_TravelChangeHero() { }

        public override short NetCode { get { return 25; } }

        public override void ReadFrom(BinaryReader ios)
        {
        }

        public override void WriteTo(BinaryWriter ios)
        {
            // Both slot indexes are narrowed to one byte each, so the body is two bytes and each
            // index must be between 0 and 255.
            ios.Write((byte)Index0);
            ios.Write((byte)Index1);
        }
    }

    public sealed class S2C_TravelChangeHero : Packet
    {
        public S2C_TravelChangeHero() { }

        public override short NetCode { get { return 25; } }

        public override void ReadFrom(BinaryReader ios)
        {
        }

        public override void WriteTo(BinaryWriter ios)
        {
        }
    }

    //外出历练-历练选择
    public sealed class C2S_TravelSelect:Packet
    {
        public int SelectIndex;

        public C2S_TravelSelect() { }

        public override short NetCode { get { return 26; } }

        public override void ReadFrom(BinaryReader ios)
        {
        }

        public override void WriteTo(BinaryWriter ios)
        {
            // The travel choice is one byte. The special-event selection at the end of the class
            // sends its index as four bytes instead.
            ios.Write((byte)SelectIndex);
        }
    }

    public sealed class S2C_TravelSelect : Packet
    {
        //小事件Id
        public int SmallEventId;
        //掉落
        public List<GoodsDrop> DropsAll;
        //是否是战斗
        public bool IsBattle;
        //场上英雄列表
        public List<int> TravelHeroPosList ;
        //状态
        public byte State;
        //额外的掉落
        public List<GoodsDrop> DropsAdd;
        public S2C_TravelSelect() { }

        public override short NetCode { get { return 26; } }

        /// <summary>
        /// The wire order is State, IsBattle, SmallEventId, DropsAll, the hero list, then DropsAdd.
        /// This differs from the declaration order.
        /// </summary>
        public override void ReadFrom(BinaryReader ios)
        {
            // State is a raw byte and IsBattle a boolean byte. SmallEventId then takes four bytes,
            // and the first drop list follows.
            State = ios.ReadByte();
            IsBattle = ios.ReadBoolean();
            SmallEventId = ios.ReadInt32();
            DropsAll = GoodsDrop.SerializeList(ios);
            // The hero list is rebuilt on each read. Between its one-byte count and the second
            // drop list it holds count four-byte positions: a count of 2 consumes 1 + 8 bytes
            // before DropsAdd begins.
            TravelHeroPosList = new List<int>();
            var count=ios.ReadByte();
            for (int i = 0; i < count; i++)
            {
                TravelHeroPosList.Add(ios.ReadInt32());
            }
            DropsAdd = GoodsDrop.SerializeList(ios);
        }

        public override void WriteTo(BinaryWriter ios)
        {
        }
    }

    //领取邮件
    public sealed class C2S_ReciveMail:Packet
    {
        /// <summary>
        /// 领取邮件
        /// </summary>
        public List<int> ReciveMailList= new List<int>();
        public C2S_ReciveMail() { }

        /// <summary>
        /// Code 48. The body is a one-byte count followed by four-byte mail ids.
        /// </summary>
        public override short NetCode { get { return 48; } }

        public override void ReadFrom(BinaryReader ios)
        {
        }

        public override void WriteTo(BinaryWriter ios)
        {
            // The count byte comes first. Two mails produce 1 + 8 = 9 bytes, and an empty list
            // produces the single byte 00.
            ios.Write((byte)ReciveMailList.Count);
            for (int i = 0; i < ReciveMailList.Count; i++)
            {
                ios.Write(ReciveMailList[i]);
            }
        }
    }

    public sealed class S2C_ReciveMail : Packet
    {
        /// <summary>
        /// 收到的奖励物品
        /// </summary>
        public List<GoodsDrop> GoodsList =new List<GoodsDrop>();
        public S2C_ReciveMail() { }

        public override short NetCode { get { return 48; } }

        public override void ReadFrom(BinaryReader ios)
        {
            // The reward list is taken entirely from GoodsDrop.SerializeList.
            GoodsList = GoodsDrop.SerializeList(ios);
        }

        public override void WriteTo(BinaryWriter ios)
        {
        }
    }

    //资源界面-物品出售
    public sealed class C2S_SellItem:Packet
    {
        /// <summary>
        /// 物品类型
        /// </summary>
        public CLoot.LootType LootType;
        //物品Idx
        public int Idx;
        //出售数量
        public int Num;

        public C2S_SellItem() { }

        /// <summary>
        /// Code 62. The body is nine bytes.
        /// </summary>
        public override short NetCode { get { return 62; } }

        public override void ReadFrom(BinaryReader ios)
        {
        }

        public override void WriteTo(BinaryWriter ios)
        {
            // LootType takes one byte. Num is written before Idx, both as four-byte ints, which is
            // the reverse of their declaration order.
            ios.Write((byte)LootType);
            ios.Write(Num);
            ios.Write(Idx);
        }
    }

    public sealed class S2C_SellItem : Packet
    {
        //卖出的掉落
        public List<GoodsDrop> drops=new List<GoodsDrop>();
        public S2C_SellItem() { }

        public override short NetCode { get { return 62; } }

        public override void ReadFrom(BinaryReader ios)
        {
            drops=new List<GoodsDrop>();
            // The list that SerializeList returns is what the field finally holds.
            drops = GoodsDrop.SerializeList(ios);
        }

        public override void WriteTo(BinaryWriter ios)
        {
        }
    }

    //道具使用
    public sealed class C2S_UseItem:Packet
    {
        /// <summary>
        /// 物品Idx
        /// </summary>
        public int ItemIdx;
        /// <summary>
        /// 使用数量
        /// </summary>
        public int UseNum;

        public C2S_UseItem() { }

        /// <summary>
        /// Code 63. The body is six bytes.
        /// </summary>
        public override short NetCode { get { return 63; } }

        public override void ReadFrom(BinaryReader ios)
        {
        }

        public override void WriteTo(BinaryWriter ios)
        {
            // The use count goes first, narrowed to a short, and then the item index as four
            // bytes. This is the mirror image of the reply's layout, so the widths must be swapped
            // when comparing the two.
            ios.Write((short)UseNum);
            ios.Write(ItemIdx);
        }
    }

    public sealed class S2C_UseItem : Packet
    {
        //物品Idx
        public int ItemIdx;
        //获得数量
        public int Num;
        //获得的额外物品
        public List<GoodsDrop> Drops=new List<GoodsDrop>();
        public S2C_UseItem() { }

        public override short NetCode { get { return 63; } }

        public override void ReadFrom(BinaryReader ios)
        {
            // Item index is four bytes and the count two bytes, the reverse of the order used in
            // the request.
            ItemIdx = ios.ReadInt32();
            Num = ios.ReadInt16();
            Drops=new List<GoodsDrop>();
            Drops = GoodsDrop.SerializeList(ios);
        }

        public override void WriteTo(BinaryWriter ios)
        {
        }
    }

    //天赋技能使用
    public sealed class C2S_StudyPassiveSpell:Packet
    {
        public bool IsPassiveTalent;
        public int HeroPos;
        public int PlotPos;

        public C2S_StudyPassiveSpell() { }

        /// <summary>
        /// Code 78. Its layout is C2S_UseSpellBook's without SpellBookIdx.
        /// </summary>
        public override short NetCode { get { return 78; } }

        public override void ReadFrom(BinaryReader ios)
        {
        }

        public override void WriteTo(BinaryWriter ios)
        {
            // Flag byte, four-byte HeroPos, one-byte PlotPos: six bytes.
            ios.Write(IsPassiveTalent);
            ios.Write(HeroPos);
            ios.Write((byte)PlotPos);
        }
    }

    public sealed class S2C_StudyPassiveSpell : Packet
    {
        public S2C_StudyPassiveSpell() { }

        public override short NetCode { get { return 78; } }

        public override void ReadFrom(BinaryReader ios)
        {
        }

        public override void WriteTo(BinaryWriter ios)
        {
        }
    }

    //请求转生数据
    public sealed class C2S_PullRebirthInfo : Packet
    {
        public C2S_PullRebirthInfo() { }

        /// <summary>
        /// Code 94. The request has no body; the reply is a single int32.
        /// </summary>
        public override short NetCode { get { return 94; } }

        public override void ReadFrom(BinaryReader ios)
        {
        }

        public override void WriteTo(BinaryWriter ios)
        {
        }
    }

    public sealed class S2C_PullRebirthInfo : Packet
    {
        //转生费用（钻石）
        public int PayDiamond;

        public S2C_PullRebirthInfo() { }

        public override short NetCode { get { return 94; } }

        public override void ReadFrom(BinaryReader ios)
        {
            // Reads the diamond cost as a four-byte int.
            PayDiamond = ios.ReadInt32();
        }

        public override void WriteTo(BinaryWriter ios)
        {
        }
    }

    //验证转生
    public sealed class C2S_VerifyRebirth : Packet
    {
        public C2S_VerifyRebirth() { }

        /// <summary>
        /// Code 95. Both directions carry an empty body.
        /// </summary>
        public override short NetCode { get { return 95; } }

        public override void ReadFrom(BinaryReader ios)
        {
        }

        public override void WriteTo(BinaryWriter ios)
        {
        }
    }

    public sealed class S2C_VerifyRebirth : Packet
    {
        public S2C_VerifyRebirth() { }

        public override short NetCode { get { return 95; } }

        public override void ReadFrom(BinaryReader ios)
        {
        }

        public override void WriteTo(BinaryWriter ios)
        {
        }
    }

    //购买装饰
    public sealed class C2S_BuyDecorate : Packet
    {
        //装饰Idx
        public int DecorateIdx;

        public C2S_BuyDecorate() { }

        /// <summary>
        /// Code 96. The body is the four-byte decoration index.
        /// </summary>
        public override short NetCode { get { return 96; } }

        public override void ReadFrom(BinaryReader ios)
        {
        }

        public override void WriteTo(BinaryWriter ios)
        {
            ios.Write(DecorateIdx);
        }
    }

    public sealed class S2C_BuyDecorate : Packet
    {
        public S2C_BuyDecorate() { }

        public override short NetCode { get { return 96; } }

        public override void ReadFrom(BinaryReader ios)
        {
        }

        public override void WriteTo(BinaryWriter ios)
        {
        }
    }

    //装饰穿
    public sealed class C2S_EquipDecorate : Packet
    {
        //装饰Idx
        public int DecorateIdx;
        //是否装备
        public bool IsEquip;

        public C2S_EquipDecorate() { }

        /// <summary>
        /// Code 97. The body is five bytes.
        /// </summary>
        public override short NetCode { get { return 97; } }

        public override void ReadFrom(BinaryReader ios)
        {
        }

        public override void WriteTo(BinaryWriter ios)
        {
            // The equip flag goes first, then the four-byte index, the reverse of the declaration
            // order.
            ios.Write(IsEquip);
            ios.Write(DecorateIdx);
        }
    }

    public sealed class S2C_EquipDecorate : Packet
    {
        public S2C_EquipDecorate() { }

        public override short NetCode { get { return 97; } }

        public override void ReadFrom(BinaryReader ios)
        {
        }

        public override void WriteTo(BinaryWriter ios)
        {
        }
    }

    //领取竞技场历史奖励
    public sealed class C2S_GetRaceHistoryReward:Packet
    {
        public int RaceHistoryId;

        public C2S_GetRaceHistoryReward() { }

        /// <summary>
        /// Code 98. The body is the four-byte history id.
        /// </summary>
        public override short NetCode { get { return 98; } }

        public override void ReadFrom(BinaryReader ios)
        {
        }

        public override void WriteTo(BinaryWriter ios)
        {
            ios.Write(RaceHistoryId);
        }
    }

    public sealed class S2C_GetRaceHistoryReward : Packet
    {
        //获得道具
        public List<GoodsDrop> Drops = new List<GoodsDrop>();

        public S2C_GetRaceHistoryReward() { }

        public override short NetCode { get { return 98; } }

        public override void ReadFrom(BinaryReader ios)
        {
            // The reward list is read with GoodsDrop.SerializeList and replaces the initial empty
            // list.
            Drops = GoodsDrop.SerializeList(ios);
        }

        public override void WriteTo(BinaryWriter ios)
        {
        }
    }

    //完成重生成就
    public sealed class C2S_AchieveFinish : Packet
    {
        //成就Id
        public int AchievementId;

        public C2S_AchieveFinish() { }

        /// <summary>
        /// Code 91. The body is the four-byte achievement id.
        /// </summary>
        public override short NetCode { get { return 91; } }

        public override void ReadFrom(BinaryReader ios)
        {
        }

        public override void WriteTo(BinaryWriter ios)
        {
            ios.Write(AchievementId);
        }
    }

    public sealed class S2C_AchieveFinish : Packet
    {
        //完成成就增加的声望
        public int AddPoint;
        //掉落
        public List<GoodsDrop> Drops;

        public S2C_AchieveFinish() { }

        public override short NetCode { get { return 91; } }

        public override void ReadFrom(BinaryReader ios)
        {
            // AddPoint is read as a signed two-byte short widened to int, and the drop list
            // follows.
            AddPoint = ios.ReadInt16();
            Drops = GoodsDrop.SerializeList(ios);
        }

        public override void WriteTo(BinaryWriter ios)
        {
        }
    }

    //请求数据根据成就
    public sealed class C2S_PullInfoByAchieve : Packet
    {
        //是否拉取声望信息
        public bool PullPrestige;

        public C2S_PullInfoByAchieve() { }

        /// <summary>
        /// Code 92. The body is one boolean byte.
        /// </summary>
        public override short NetCode { get { return 92; } }

        public override void ReadFrom(BinaryReader ios)
        {
        }

        public override void WriteTo(BinaryWriter ios)
        {
            ios.Write(PullPrestige);
        }
    }

    public sealed class S2C_PullInfoByAchieve : Packet
    {
        public S2C_PullInfoByAchieve() { }

        public override short NetCode { get { return 92; } }

        public override void ReadFrom(BinaryReader ios)
        {
        }

        public override void WriteTo(BinaryWriter ios)
        {
        }
    }

    public sealed class C2S_PullRaceHistory : Packet
    {
        public C2S_PullRaceHistory() { }

        /// <summary>
        /// Code 93. Both directions carry an empty body.
        /// </summary>
        public override short NetCode { get { return 93; } }

        public override void ReadFrom(BinaryReader ios)
        {
        }

        public override void WriteTo(BinaryWriter ios)
        {
        }
    }

    public sealed class S2C_PullRaceHistory : Packet
    {
        public S2C_PullRaceHistory() { }

        public override short NetCode { get { return 93; } }

        public override void ReadFrom(BinaryReader ios)
        {
        }

        public override void WriteTo(BinaryWriter ios)
        {
        }
    }

    //请求竞技场猜猜乐数据
    public sealed class C2S_PullRaceGuess:Packet
    {
        public C2S_PullRaceGuess() { }

        /// <summary>
        /// Code 85. Both directions have an empty body. 86 and 87 continue the guess flow.
        /// </summary>
        public override short NetCode { get { return 85; } }

        public override void ReadFrom(BinaryReader ios)
        {
        }

        public override void WriteTo(BinaryWriter ios)
        {
        }
    }

    public sealed class S2C_PullRaceGuess : Packet
    {
        public S2C_PullRaceGuess() { }

        public override short NetCode { get { return 85; } }

        public override void ReadFrom(BinaryReader ios)
        {
        }

        public override void WriteTo(BinaryWriter ios)
        {
        }
    }

    //开始竞技场猜猜乐
    public sealed class C2S_StartRaceGuess : Packet
    {
        public string GuessKey;//竞猜key值
        public int GuessWinner;//竞猜获胜者

        public C2S_StartRaceGuess() { }

        /// <summary>
        /// Code 86. The body is an int32 followed by a string.
        /// </summary>
        public override short NetCode { get { return 86; } }

        public override void ReadFrom(BinaryReader ios)
        {
        }

        public override void WriteTo(BinaryWriter ios)
        {
            // The winner int is written before the key string, although the key is declared first.
            ios.Write(GuessWinner);
            NetUtils.WriteUTF(GuessKey, ref ios);
        }
    }

    public sealed class S2C_StartRaceGuess : Packet
    {
        public S2C_StartRaceGuess() { }

        public override short NetCode { get { return 86; } }

        public override void ReadFrom(BinaryReader ios)
        {
        }

        public override void WriteTo(BinaryWriter ios)
        {
        }
    }

    //获取竞技场猜猜乐奖励
    public sealed class C2S_GetRaceGuessReward : Packet
    {
        public C2S_GetRaceGuessReward() { }

        /// <summary>
        /// Code 87. The request is empty; the reply has two int32 fields.
        /// </summary>
        public override short NetCode { get { return 87; } }

        public override void ReadFrom(BinaryReader ios)
        {
        }

        public override void WriteTo(BinaryWriter ios)
        {
        }
    }

    public sealed class S2C_GetRaceGuessReward : Packet
    {
        //获得的钻石
        public int Diamond;
        //获得的金币
        public int Gold;
        public S2C_GetRaceGuessReward() { }

        public override short NetCode { get { return 87; } }

        public override void ReadFrom(BinaryReader ios)
        {
            // Gold is read before Diamond, the reverse of the declaration order, eight bytes in
            // all.
            Gold = ios.ReadInt32();
            Diamond = ios.ReadInt32();
        }

        public override void WriteTo(BinaryWriter ios)
        {
        }
    }

    //刷新神秘商品
    public sealed class C2S_FreshMysteryProduct : Packet
    {
        public C2S_FreshMysteryProduct() { }
        /// <summary>
        /// Code 83. Both directions carry an empty body.
        /// </summary>
        public override short NetCode { get { return 83; } }

        public override void ReadFrom(BinaryReader ios)
        {
        }

        public override void WriteTo(BinaryWriter ios)
        {
        }
    }

    public sealed class S2C_FreshMysteryProduct : Packet
    {
        public S2C_FreshMysteryProduct() { }
        public override short NetCode { get { return 83; } }

        public override void ReadFrom(BinaryReader ios)
        {
        }

        public override void WriteTo(BinaryWriter ios)
        {
        }
    }

    //购买神秘商品
    public sealed class C2S_BuyMysteryProduct : Packet
    {
        //位置编号
        public int Pos;

        public C2S_BuyMysteryProduct() { }

        /// <summary>
        /// Code 82. The body is one byte.
        /// </summary>
        public override short NetCode { get { return 82; } }

        public override void ReadFrom(BinaryReader ios)
        {
        }

        public override void WriteTo(BinaryWriter ios)
        {
            // The shelf position is narrowed to a byte, so only positions 0 to 255 can be sent.
            ios.Write((byte)Pos);
        }
    }

    public sealed class S2C_BuyMysteryProduct : Packet
    {
        //获得的物品列表
        public List<GoodsDrop> DropList = new List<GoodsDrop>();

        public S2C_BuyMysteryProduct() { }

        public override short NetCode { get { return 82; } }

        public override void ReadFrom(BinaryReader ios)
        {
            // The bought items are taken entirely from GoodsDrop.SerializeList.
            DropList = GoodsDrop.SerializeList(ios);
        }

        public override void WriteTo(BinaryWriter ios)
        {
        }
    }

    //抽取技能书
    public sealed class C2S_DrawSpellBook : Packet
    {
        public CSpellBook.SpellBookEnum SpellBookEnum;
        //抽取类型 0 1次抽取 1 10次抽取
        public int DrawNumType;

        public C2S_DrawSpellBook() { }
        /// <summary>
        /// Code 77. The body is two bytes.
        /// </summary>
        public override short NetCode { get { return 77; } }

        public override void ReadFrom(BinaryReader ios)
        {
        }

        public override void WriteTo(BinaryWriter ios)
        {
            // The book kind and the draw type are each narrowed to one byte.
            ios.Write((byte)SpellBookEnum);

            ios.Write((byte)DrawNumType);
        }
    }

    public sealed class S2C_DrawSpellBook : Packet
    {
        public int AchieveStoreBook;
        public List<int> SpellBookList = new List<int>();

        public S2C_DrawSpellBook() { }

        public override short NetCode { get { return 77; } }

        public override void ReadFrom(BinaryReader ios)
        {
            // The book list comes first, read with NetUtils.ReadListSizeByte and
            // IntSizeEnum.Int32, and the four-byte AchieveStoreBook follows, although it is
            // declared first.
            SpellBookList=NetUtils.ReadListSizeByte(ios,IntSizeEnum.Int32);
            AchieveStoreBook = ios.ReadInt32();
        }

        public override void WriteTo(BinaryWriter ios)
        {
        }
    }

    //拉取事件书信息
    public sealed class C2S_PullUnlockEventBook : Packet
    {
        public C2S_PullUnlockEventBook() { }

        /// <summary>
        /// Code 68. Both directions carry an empty body.
        /// </summary>
        public override short NetCode { get { return 68; } }

        public override void ReadFrom(BinaryReader ios)
        {
        }

        public override void WriteTo(BinaryWriter ios)
        {
        }
    }

    public sealed class S2C_PullUnlockEventBook : Packet
    {
        public S2C_PullUnlockEventBook() { }

        public override short NetCode { get { return 68; } }

        public override void ReadFrom(BinaryReader ios)
        {
        }

        public override void WriteTo(BinaryWriter ios)
        {
        }
    }

    //完成事件书
    public sealed class C2S_FinishBookEvent : Packet
    {
        //事件书ID
        public int BookEventId;
        //选项
        public bool ChooseYes;

        public C2S_FinishBookEvent() { }

        /// <summary>
        /// Code 84. The body is five bytes.
        /// </summary>
        public override short NetCode { get { return 84; } }

        public override void ReadFrom(BinaryReader ios)
        {
        }

        public override void WriteTo(BinaryWriter ios)
        {
            // The event id is four bytes and the choice flag one byte.
            ios.Write(BookEventId);
            ios.Write(ChooseYes);
        }
    }

    public sealed class S2C_FinishBookEvent : Packet
    {
        public int Result;
        public int UnlockBookSort;
        public List<GoodsDrop> Drops = new List<GoodsDrop>();

        public S2C_FinishBookEvent() { }

        public override short NetCode { get { return 84; } }

        public override void ReadFrom(BinaryReader ios)
        {
            // Result is one unsigned byte widened to int (0 to 255). UnlockBookSort takes four
            // bytes, and the drop list closes the body.
            Result = ios.ReadByte();
            UnlockBookSort = ios.ReadInt32();
            Drops = GoodsDrop.SerializeList(ios);
        }

        public override void WriteTo(BinaryWriter ios)
        {
        }
    }

    //循环赛-获取循环赛数据
    public sealed class C2S_PullCupRace : Packet
    {
        //循环赛sort
        public int CupRaceSort;

        public C2S_PullCupRace() { }

        /// <summary>
        /// Codes 29 to 37 cover the cup-race flow. Every request in it sends CupRaceSort narrowed
        /// to a short.
        /// </summary>
        public override short NetCode { get { return 29; } }

        public override void ReadFrom(BinaryReader ios)
        {
        }

        public override void WriteTo(BinaryWriter ios)
        {
            // The body is the two-byte sort number only.
            ios.Write((short)CupRaceSort);
        }
    }

    public sealed class S2C_PullCupRace : Packet
    {
        public S2C_PullCupRace() { }

        public override short NetCode { get { return 29; } }

        public override void ReadFrom(BinaryReader ios)
        {
        }

        public override void WriteTo(BinaryWriter ios)
        {
        }
    }

    //循环赛--开始
    public sealed class C2S_CupRaceStart : Packet
    {
        //循环赛Sort
        public int CupRaceSort;
        //前排英雄字典
        public Dictionary<int, int> EquipHeroPosDic;
        //后排英雄字典
        public Dictionary<int, int> ReserveHeroPosDic;

        public C2S_CupRaceStart() { }

        /// <summary>
        /// Code 30. The body is a short sort number followed by two count-prefixed maps.
        /// </summary>
        public override short NetCode { get { return 30; } }

        public override void ReadFrom(BinaryReader ios)
        {
        }

        public override void WriteTo(BinaryWriter ios)
        {
            // Each map is written as a one-byte count followed by (one-byte key, four-byte value)
            // pairs, in the order foreach yields them. Both maps have no initializer, so each must
            // be assigned before WriteTo, because .Count on null throws NullReferenceException.
            // Equip {0: 12, 1: 7} with an empty reserve map gives 2 + 1 + 10 + 1 = 14 bytes.
            ios.Write((short)CupRaceSort);
            ios.Write((byte)EquipHeroPosDic.Count);
            foreach (KeyValuePair<int,int> keyValuePair in EquipHeroPosDic)
            {
                ios.Write((byte)keyValuePair.Key);
                ios.Write(keyValuePair.Value);
            }
            // The reserve map starts right after the last equip pair. The receiver can only find
            // where it begins by reading the equip count first.
            ios.Write((byte)ReserveHeroPosDic.Count);
            foreach (KeyValuePair<int,int> keyValuePair in ReserveHeroPosDic)
            {
                ios.Write((byte)keyValuePair.Key);
                ios.Write(keyValuePair.Value);
            }
        }
    }

    public sealed class S2C_CupRaceStart : Packet
    {
        public S2C_CupRaceStart() { }

        public override short NetCode { get { return 30; } }

        public override void ReadFrom(BinaryReader ios)
        {
        }

        public override void WriteTo(BinaryWriter ios)
        {
        }
    }

    //循环赛--阵型更改
    public sealed class C2S_CupRaceChange : Packet
    {
        public int OriginHeroPos;
        public int TargetHeroPos;
        public int CupRaceSort;
        public bool OriginIsEquip;
        public bool TargetIsEquip;

        public C2S_CupRaceChange() { }

        /// <summary>
        /// Code 31. The body is six bytes.
        /// </summary>
        public override short NetCode { get { return 31; } }

        public override void ReadFrom(BinaryReader ios)
        {
        }

        public override void WriteTo(BinaryWriter ios)
        {
            // The sort number goes first as a short although it is declared third. Both hero
            // positions then follow as one byte each, and the two flags as one byte each.
            ios.Write((short)CupRaceSort);
            ios.Write((byte)OriginHeroPos);
            ios.Write((byte)TargetHeroPos);
            ios.Write(OriginIsEquip);
            ios.Write(TargetIsEquip);
        }
    }

    public sealed class S2C_CupRaceChange : Packet
    {
        public S2C_CupRaceChange() { }

        public override short NetCode { get { return 31; } }

        public override void ReadFrom(BinaryReader ios)
        {
        }

        public override void WriteTo(BinaryWriter ios)
        {
        }
    }

    //循环赛挑战
    public sealed class C2S_CupRaceChallenge : Packet
    {
        public int CupRaceSort;

        public C2S_CupRaceChallenge() { }

        /// <summary>
        /// Code 32. The body is the two-byte sort number.
        /// </summary>
        public override short NetCode { get { return 32; } }

        public override void ReadFrom(BinaryReader ios)
        {
        }

        public override void WriteTo(BinaryWriter ios)
        {
            ios.Write((short)CupRaceSort);
        }
    }

    public sealed class S2C_CupRaceChallenge : Packet
    {
        public S2C_CupRaceChallenge() { }

        public override short NetCode { get { return 32; } }

        public override void ReadFrom(BinaryReader ios)
        {
        }

        public override void WriteTo(BinaryWriter ios)
        {
        }
    }

    //获取循环赛排名
    public sealed class C2S_PullCupRaceRank : Packet
    {
        public int CupRaceSort;

        public C2S_PullCupRaceRank() { }

        /// <summary>
        /// Code 33. The body is the two-byte sort number.
        /// </summary>
        public override short NetCode { get { return 33; } }

        public override void ReadFrom(BinaryReader ios)
        {
        }

        public override void WriteTo(BinaryWriter ios)
        {
            ios.Write((short)CupRaceSort);
        }
    }

    public sealed class S2C_PullCupRaceRank : Packet
    {
        public S2C_PullCupRaceRank() { }

        public override short NetCode { get { return 33; } }

        public override void ReadFrom(BinaryReader ios)
        {
        }

        public override void WriteTo(BinaryWriter ios)
        {
        }
    }

    //获取循环赛淘汰赛分组
    public sealed class C2S_PullCupRaceKnockoutGroup : Packet
    {
        //循环赛Sort
        public int CupRaceSort;
        //组号
        public int GroupKey;
        //是否拉取淘汰赛信息
        public bool GetKnockoutInfo;

        public C2S_PullCupRaceKnockoutGroup() { }

        /// <summary>
        /// Code 34. The body is five bytes.
        /// </summary>
        public override short NetCode { get { return 34; } }

        public override void ReadFrom(BinaryReader ios)
        {
        }

        public override void WriteTo(BinaryWriter ios)
        {
            // The write order is the reverse of the declaration order: flag byte, two-byte group
            // key, then two-byte sort number.
            ios.Write(GetKnockoutInfo);
            ios.Write((short)GroupKey);
            ios.Write((short)CupRaceSort);
        }
    }

    public sealed class S2C_PullCupRaceKnockoutGroup : Packet
    {
        public S2C_PullCupRaceKnockoutGroup() { }

        public override short NetCode { get { return 34; } }

        public override void ReadFrom(BinaryReader ios)
        {
        }

        public override void WriteTo(BinaryWriter ios)
        {
        }
    }

    //循环赛获取冠军分页
    public sealed class C2S_PullCupRaceChampion : Packet
    {
        //循环赛Sort
        public int CupRaceSort;
        //是否初始化数据
        public bool IsInit;
        //数量
        public int Count;
        //起始下标
        public int StartIndex;

        public C2S_PullCupRaceChampion() { }

        /// <summary>
        /// Code 36. The body is six bytes.
        /// </summary>
        public override short NetCode { get { return 36; } }

        public override void ReadFrom(BinaryReader ios)
        {
        }

        public override void WriteTo(BinaryWriter ios)
        {
            // Layout: short sort, init flag byte, Count as one byte (0 to 255), then StartIndex as
            // a short. The double-race champion request uses the same layout under code 56.
            ios.Write((short)CupRaceSort);
            ios.Write(IsInit);
            ios.Write((byte)Count);
            ios.Write((short)StartIndex);
        }
    }

    public sealed class S2C_PullCupRaceChampion : Packet
    {
        public S2C_PullCupRaceChampion() { }

        public override short NetCode { get { return 36; } }

        public override void ReadFrom(BinaryReader ios)
        {
        }

        public override void WriteTo(BinaryWriter ios)
        {
        }
    }

    //拉取循环赛其他玩家
    public sealed class C2S_PullCupRaceOtherPlayer : Packet
    {
        public int CupRaceSort;
        //组Key
        public int GroupKey;
        //玩家Idx
        public int PlayerIdx;

        public C2S_PullCupRaceOtherPlayer() { }

        /// <summary>
        /// Code 37. The body is eight bytes.
        /// </summary>
        public override short NetCode { get { return 37; } }

        public override void ReadFrom(BinaryReader ios)
        {
        }

        public override void WriteTo(BinaryWriter ios)
        {
            // Two shorts for sort and group, then the player index as a full int32.
            ios.Write((short)CupRaceSort);
            ios.Write((short)GroupKey);
            ios.Write(PlayerIdx);
        }
    }

    public sealed class S2C_PullCupRaceOtherPlayer : Packet
    {
        public RaceOtherPlayer RaceOtherPlayer;

        public S2C_PullCupRaceOtherPlayer() { }

        public override short NetCode { get { return 37; } }

        public override void ReadFrom(BinaryReader ios)
        {
            // A new RaceOtherPlayer is created for each read and fills itself from the reader.
            // Unlike the double-race reply, NextPullTime is not set here.
            RaceOtherPlayer = new RaceOtherPlayer();
            RaceOtherPlayer.ReadFrom(ios);
        }

        public override void WriteTo(BinaryWriter ios)
        {
        }
    }

    //循环赛淘汰赛信息
    public sealed class C2S_PullCupRaceKnockoutBattle : Packet
    {
        //循环赛Sort
        public int CupRaceSort;
        //组号
        public int GroupKey;

        public C2S_PullCupRaceKnockoutBattle() { }

        /// <summary>
        /// Code 35 is numbered between the group request (34) and the champion request (36).
        /// </summary>
        public override short NetCode { get { return 35; } }

        public override void ReadFrom(BinaryReader ios)
        {
        }

        public override void WriteTo(BinaryWriter ios)
        {
            // Two shorts: sort number, then group key.
            ios.Write((short)CupRaceSort);
            ios.Write((short)GroupKey);
        }
    }

    public sealed class S2C_PullCupRaceKnockoutBattle : Packet
    {
        public S2C_PullCupRaceKnockoutBattle() { }
        public override short NetCode { get { return 35; } }

        public override void ReadFrom(BinaryReader ios)
        {
        }

        public override void WriteTo(BinaryWriter ios)
        {
        }
    }

    //拉取晋级赛数据
    public sealed class C2S_PullGradeRace : Packet
    {
        public C2S_PullGradeRace() { }

        /// <summary>
        /// Codes 39 to 43 cover the grade race. Only the format change (40) carries a body.
        /// </summary>
        public override short NetCode { get { return 39; } }

        public override void ReadFrom(BinaryReader ios)
        {
        }

        public override void WriteTo(BinaryWriter ios)
        {
        }
    }

    public sealed class S2C_PullGradeRace : Packet
    {
        public S2C_PullGradeRace() { }

        public override short NetCode { get { return 39; } }

        public override void ReadFrom(BinaryReader ios)
        {
        }

        public override void WriteTo(BinaryWriter ios)
        {
        }
    }


    //晋级赛更换阵型
    public sealed class C2S_GradeRaceChangeFormat : Packet
    {
        /// <summary>
        /// Initialized empty, so sending without adding heroes writes the single count byte 00.
        /// </summary>
        public Dictionary<int,int> HeroPosDic=new Dictionary<int, int>();

        public C2S_GradeRaceChangeFormat() { }

        public override short NetCode { get { return 40; } }

        public override void ReadFrom(BinaryReader ios)
        {
        }

        public override void WriteTo(BinaryWriter ios)
        {
            // Same map layout as the CupRaceStart maps: a one-byte count, then (one-byte key,
            // four-byte value) pairs.
            ios.Write((byte)HeroPosDic.Count);
            foreach (KeyValuePair<int,int> keyValuePair in HeroPosDic)
            {
                ios.Write((byte)keyValuePair.Key);
                ios.Write(keyValuePair.Value);
            }
        }
    }

    public sealed class S2C_GradeRaceChangeFormat : Packet
    {
        public S2C_GradeRaceChangeFormat() { }

        public override short NetCode { get { return 40; } }

        public override void ReadFrom(BinaryReader ios)
        {
        }

        public override void WriteTo(BinaryWriter ios)
        {
        }
    }

    //获取晋级赛排名
    public sealed class C2S_PullGradeRaceRank : Packet
    {
        public C2S_PullGradeRaceRank() { }

        public override short NetCode { get { return 41; } }

        public override void ReadFrom(BinaryReader ios)
        {
        }

        public override void WriteTo(BinaryWriter ios)
        {
        }
    }

    public sealed class S2C_PullGradeRaceRank : Packet
    {
        public S2C_PullGradeRaceRank() { }

        public override short NetCode { get { return 41; } }

        public override void ReadFrom(BinaryReader ios)
        {
        }

        public override void WriteTo(BinaryWriter ios)
        {
        }
    }

    //晋级赛挑战
    public sealed class C2S_GradeRaceChallenge : Packet
    {
        public C2S_GradeRaceChallenge() { }

        public override short NetCode { get { return 42; } }

        public override void ReadFrom(BinaryReader ios)
        {
        }

        public override void WriteTo(BinaryWriter ios)
        {
        }
    }

    public sealed class S2C_GradeRaceChallenge : Packet
    {
        public S2C_GradeRaceChallenge() { }

        public override short NetCode { get { return 42; } }

        public override void ReadFrom(BinaryReader ios)
        {
        }

        public override void WriteTo(BinaryWriter ios)
        {
        }
    }

    //初阶赛挑战
    public sealed class C2S_JuniorRaceChallenge : Packet
    {
        public C2S_JuniorRaceChallenge() { }

        /// <summary>
        /// Codes 44 to 47 cover the junior race. Only the rank request (45) carries a body.
        /// </summary>
        public override short NetCode { get { return 44; } }

        public override void ReadFrom(BinaryReader ios)
        {
        }

        public override void WriteTo(BinaryWriter ios)
        {
        }
    }

    public sealed class S2C_JuniorRaceChallenge : Packet
    {
        public S2C_JuniorRaceChallenge() { }

        public override short NetCode { get { return 44; } }

        public override void ReadFrom(BinaryReader ios)
        {
        }

        public override void WriteTo(BinaryWriter ios)
        {
        }
    }

    //拉取初阶赛排行榜信息
    public sealed class C2S_PullJuniorRaceRank : Packet
    {
        //拉取NPC排名
        public bool IsNpcRank;
        public C2S_PullJuniorRaceRank() { }

        public override short NetCode { get { return 45; } }

        public override void ReadFrom(BinaryReader ios)
        {
        }

        public override void WriteTo(BinaryWriter ios)
        {
            // The body is one boolean byte selecting which ranking is requested.
            ios.Write(IsNpcRank);
        }
    }

    public sealed class S2C_PullJuniorRaceRank : Packet
    {
        public S2C_PullJuniorRaceRank() { }

        public override short NetCode { get { return 45; } }

        public override void ReadFrom(BinaryReader ios)
        {
        }

        public override void WriteTo(BinaryWriter ios)
        {
        }
    }

    //拉取初阶赛自身信息
    public sealed class C2S_PullJuniorRaceSelf : Packet
    {
        public C2S_PullJuniorRaceSelf() { }

        public override short NetCode { get { return 46; } }

        public override void ReadFrom(BinaryReader ios)
        {
        }

        public override void WriteTo(BinaryWriter ios)
        {
        }
    }

    public sealed class S2C_PullJuniorRaceSelf : Packet
    {
        public S2C_PullJuniorRaceSelf() { }

        public override short NetCode { get { return 46; } }

        public override void ReadFrom(BinaryReader ios)
        {
        }

        public override void WriteTo(BinaryWriter ios)
        {
        }
    }

    //初阶赛重置
    public sealed class C2S_JuniorRaceRestart : Packet
    {
        public C2S_JuniorRaceRestart() { }

        public override short NetCode { get { return 47; } }

        public override void ReadFrom(BinaryReader ios)
        {
        }

        public override void WriteTo(BinaryWriter ios)
        {
        }
    }

    public sealed class S2C_JuniorRaceRestart : Packet
    {
        public S2C_JuniorRaceRestart() { }

        public override short NetCode { get { return 47; } }

        public override void ReadFrom(BinaryReader ios)
        {
        }

        public override void WriteTo(BinaryWriter ios)
        {
        }
    }

    //拉取晋级赛自身信息
    public sealed class C2S_PullGradeRaceSelf : Packet
    {
        public C2S_PullGradeRaceSelf() { }

        /// <summary>
        /// Code 43 comes last in the grade-race range, although it is declared after the
        /// junior-race packets.
        /// </summary>
        public override short NetCode { get { return 43; } }

        public override void ReadFrom(BinaryReader ios)
        {
        }

        public override void WriteTo(BinaryWriter ios)
        {
        }
    }

    public sealed class S2C_PullGradeRaceSelf : Packet
    {
        public S2C_PullGradeRaceSelf() { }

        public override short NetCode { get { return 43; } }

        public override void ReadFrom(BinaryReader ios)
        {
        }

        public override void WriteTo(BinaryWriter ios)
        {
        }
    }

    //拉取双赛道数据
    public sealed class C2S_PullDoubleRace : Packet
    {
        public int DoubleRaceSort;

        public C2S_PullDoubleRace() { }

        /// <summary>
        /// Codes 50 to 57 cover the double race. Every request starts with DoubleRaceSort narrowed
        /// to a short.
        /// </summary>
        public override short NetCode { get { return 50; } }

        public override void ReadFrom(BinaryReader ios)
        {
        }

        public override void WriteTo(BinaryWriter ios)
        {
            // The body is the two-byte sort number only.
            ios.Write((short)DoubleRaceSort);
        }
    }

    public sealed class S2C_PullDoubleRace : Packet
    {
        public S2C_PullDoubleRace() { }

        public override short NetCode { get { return 50; } }

        public override void ReadFrom(BinaryReader ios)
        {
        }

        public override void WriteTo(BinaryWriter ios)
        {
        }
    }

    //拉取双赛道组排行榜
    public sealed class C2S_PullDoubleRaceGroup : Packet
    {
        //双赛道Sort
        public int DoubleRaceSort;
        public int TeamIndex;

        public C2S_PullDoubleRaceGroup() { }

        /// <summary>
        /// Code 51. S2C_PullDoubleGroupRace uses the same code despite its differently ordered
        /// name.
        /// </summary>
        public override short NetCode { get { return 51; } }

        public override void ReadFrom(BinaryReader ios)
        {
        }

        public override void WriteTo(BinaryWriter ios)
        {
            // Short sort, then the team index as one byte: three bytes.
            ios.Write((short)DoubleRaceSort);
            ios.Write((byte)TeamIndex);
        }
    }

    public sealed class S2C_PullDoubleGroupRace : Packet
    {
        public S2C_PullDoubleGroupRace() { }

        public override short NetCode { get { return 51; } }

        public override void ReadFrom(BinaryReader ios)
        {
        }

        public override void WriteTo(BinaryWriter ios)
        {
        }
    }

    //拉取双赛道组排行榜战斗
    public sealed class C2S_PullDoubleRaceGroupBattle : Packet
    {
        public int DoubleRaceSort;
        public int TeamIndex;

        public C2S_PullDoubleRaceGroupBattle() { }

        /// <summary>
        /// Code 52. The byte layout is identical to the group request's, so only the code tells the
        /// two apart.
        /// </summary>
        public override short NetCode { get { return 52; } }

        public override void ReadFrom(BinaryReader ios)
        {
        }

        public override void WriteTo(BinaryWriter ios)
        {
            ios.Write((short)DoubleRaceSort);
            ios.Write((byte)TeamIndex);
        }
    }

    public sealed class S2C_PullDoubleGroupRaceBattle : Packet
    {
        //拉取排行赛的类型
        public int DoubleRaceSort;

        public S2C_PullDoubleGroupRaceBattle() { }

        public override short NetCode { get { return 52; } }

        public override void ReadFrom(BinaryReader ios)
        {
        }

        public override void WriteTo(BinaryWriter ios)
        {
            ios.Write((short)DoubleRaceSort);
        }
    }

    //双赛道-冠军分页拉取
    public sealed class C2S_PullDoubleRaceChampion : Packet
    {
        public int DoubleRaceSort;
        public int StartIndex;
        public int Count;
        public bool IsInit;

        public C2S_PullDoubleRaceChampion() { }

        /// <summary>
        /// Code 56. The body is six bytes.
        /// </summary>
        public override short NetCode { get { return 56; } }

        public override void ReadFrom(BinaryReader ios)
        {
        }

        public override void WriteTo(BinaryWriter ios)
        {
            // Same order as the cup-race champion request: short sort, init flag, one-byte Count,
            // short StartIndex. This differs from the field declaration order.
            ios.Write((short)DoubleRaceSort);
            ios.Write(IsInit);
            ios.Write((byte)Count);
            ios.Write((short)StartIndex);
        }
    }

    public sealed class S2C_PullDoubleRaceChampion : Packet
    {
        public S2C_PullDoubleRaceChampion() { }

        public override short NetCode { get { return 56; } }

        public override void ReadFrom(BinaryReader ios)
        {
        }

        public override void WriteTo(BinaryWriter ios)
        {
        }
    }

    //双赛道更改阵型
    public sealed class C2S_DoubleRaceChangeFormat : Packet
    {
        //双赛道Sort
        public int DoubleRaceSort;
        //前排英雄
        public Dictionary<int, int> EquipHeroDic;
        //后排英雄
        public Dictionary<int, int> ReserveHeroDic;

        public C2S_DoubleRaceChangeFormat() { }

        /// <summary>
        /// Code 55. The layout matches C2S_CupRaceStart.
        /// </summary>
        public override short NetCode { get { return 55; } }

        public override void ReadFrom(BinaryReader ios)
        {
        }

        public override void WriteTo(BinaryWriter ios)
        {
            // Short sort, then two count-prefixed maps of (one-byte key, four-byte value). Both
            // maps must be assigned first, since neither has an initializer.
            ios.Write((short)DoubleRaceSort);
            ios.Write((byte)EquipHeroDic.Count);
            foreach (KeyValuePair<int,int> keyValue in EquipHeroDic)
            {
                ios.Write((byte)keyValue.Key);
                ios.Write(keyValue.Value);
            }
            ios.Write((byte)ReserveHeroDic.Count);
            foreach (KeyValuePair<int,int> keyValue in ReserveHeroDic)
            {
                ios.Write((byte)keyValue.Key);
                ios.Write(keyValue.Value);
            }
        }
    }

    public sealed class S2C_DoubleRaceChangeFormat : Packet
    {
        public S2C_DoubleRaceChangeFormat() { }

        public override short NetCode { get { return 55; } }

        public override void ReadFrom(BinaryReader ios)
        {
        }

        public override void WriteTo(BinaryWriter ios)
        {
        }
    }

    //双赛道淘汰赛轮次数据
    public sealed class C2S_PullDoubleRaceKnockoutRound : Packet
    {
        public int DoubleRaceSort;
        public int Round;

        public C2S_PullDoubleRaceKnockoutRound() { }

        /// <summary>
        /// Code 53. The body is three bytes.
        /// </summary>
        public override short NetCode { get { return 53; } }

        public override void ReadFrom(BinaryReader ios)
        {
        }

        public override void WriteTo(BinaryWriter ios)
        {
            // Short sort, then Round narrowed to one byte.
            ios.Write((short)DoubleRaceSort);
            ios.Write((byte)Round);
        }
    }

    public sealed class S2C_PullDoubleKnockoutRound : Packet
    {
        public S2C_PullDoubleKnockoutRound() { }

        public override short NetCode { get { return 53; } }

        public override void ReadFrom(BinaryReader ios)
        {
        }

        public override void WriteTo(BinaryWriter ios)
        {
        }
    }

    //双赛道淘汰拉取对方信息
    public sealed class C2S_PullDoubleRaceOtherPlayer : Packet
    {
        //双赛道SOrt
        public int DoubleRaceSort;
        //玩家Idx
        public int PlayerIdx;

        public C2S_PullDoubleRaceOtherPlayer() { }

        /// <summary>
        /// Code 57. The body is six bytes.
        /// </summary>
        public override short NetCode { get { return 57; } }

        public override void ReadFrom(BinaryReader ios)
        {
        }

        public override void WriteTo(BinaryWriter ios)
        {
            // Short sort, then the player index as four bytes. There is no group key, unlike the
            // cup-race version.
            ios.Write((short)DoubleRaceSort);
            ios.Write(PlayerIdx);
        }
    }

    public sealed class S2C_PullDoubleRaceOtherPlayer : Packet
    {
        public RaceOtherPlayer RaceOtherPlayer;

        public S2C_PullDoubleRaceOtherPlayer()
        {
        }

        public override short NetCode
        {
            get { return 57; }
        }

        public override void ReadFrom(BinaryReader ios)
        {
            // A new RaceOtherPlayer is created and fills itself from the reader before the extra
            // field below is set.
            RaceOtherPlayer = new RaceOtherPlayer();
            RaceOtherPlayer.ReadFrom(ios);
            // NextPullTime is stamped locally rather than read from the stream: the current
            // AppTimer timestamp plus 1,200,000, which is twenty minutes when the timestamp is in
            // milliseconds.
            RaceOtherPlayer.NextPullTime=AppTimer.CurTimeStampMsSecond + 1200000;
        }

        public override void WriteTo(BinaryWriter ios)
        {
        }
    }

    //双赛道淘汰赛战斗
    public sealed class C2S_PullDoubleRaceKnockoutBattle : Packet
    {
        public int DoubleRaceSort;
        public int Round;

        public C2S_PullDoubleRaceKnockoutBattle()
        {
        }

        public override short NetCode
        {
            // Code 54. The layout is the same as the knockout-round request's.
            get { return 54; }
        }

        public override void ReadFrom(BinaryReader ios)
        {
        }

        public override void WriteTo(BinaryWriter ios)
        {
            // Short sort, then the round as one byte.
            ios.Write((short)DoubleRaceSort);
            ios.Write((byte)Round);
        }
    }

    public sealed class S2C_PullDoubleRaceKnockoutBattle : Packet
    {
        public S2C_PullDoubleRaceKnockoutBattle()
        {
        }

        public override short NetCode
        {
            get { return 54; }
        }

        public override void ReadFrom(BinaryReader ios)
        {
        }

        public override void WriteTo(BinaryWriter ios)
        {
        }
    }

    //培养赛拉取数据
    public sealed class C2S_PullDevelopRace : Packet
    {
        public C2S_PullDevelopRace() { }

        /// <summary>
        /// Codes 58 to 61 cover the develop race.
        /// </summary>
        public override short NetCode { get { return 58; } }

        public override void ReadFrom(BinaryReader ios)
        {
        }

        public override void WriteTo(BinaryWriter ios)
        {
        }
    }

    public sealed class S2C_PullDevelopRace : Packet
    {
        public S2C_PullDevelopRace() { }

        public override short NetCode { get { return 58; } }

        public override void ReadFrom(BinaryReader ios)
        {
        }

        public override void WriteTo(BinaryWriter ios)
        {
        }
    }

    //培养赛选择种族
    public sealed class C2S_DevelopRaceChoose : Packet
    {
        public int RaceIdx;

        public C2S_DevelopRaceChoose() { }

        public override short NetCode { get { return 59; } }

        public override void ReadFrom(BinaryReader ios)
        {
        }

        public override void WriteTo(BinaryWriter ios)
        {
            // The race index goes out as four bytes.
            ios.Write(RaceIdx);
        }
    }

    public sealed class S2C_DevelopRaceChoose : Packet
    {
        public S2C_DevelopRaceChoose() { }

        public override short NetCode { get { return 59; } }

        public override void ReadFrom(BinaryReader ios)
        {
        }

        public override void WriteTo(BinaryWriter ios)
        {
        }
    }

    //培养赛更改阵型
    public sealed class C2S_DevelopRaceChangeFormat : Packet
    {
        /// <summary>
        /// Initialized empty, so an unfilled map writes just the count byte 00.
        /// </summary>
        public Dictionary<int,int> HeroPosDic=new Dictionary<int, int>();

        public C2S_DevelopRaceChangeFormat() { }

        public override short NetCode { get { return 60; } }

        public override void ReadFrom(BinaryReader ios)
        {
        }

        public override void WriteTo(BinaryWriter ios)
        {
            // Same one-byte-count map layout as the other formation requests.
            ios.Write((byte)HeroPosDic.Count);
            foreach (KeyValuePair<int,int> keyValuePair in HeroPosDic)
            {
                ios.Write((byte)keyValuePair.Key);
                ios.Write(keyValuePair.Value);
            }
        }
    }

    public sealed class S2C_DevelopRaceChangeFormat : Packet
    {
        public S2C_DevelopRaceChangeFormat() { }

        public override short NetCode { get { return 60; } }

        public override void ReadFrom(BinaryReader ios)
        {
        }

        public override void WriteTo(BinaryWriter ios)
        {
        }
    }

    //培养赛挑战
    public sealed class C2S_DevelopRaceChallenge : Packet
    {
        public C2S_DevelopRaceChallenge() { }

        /// <summary>
        /// Code 61. The request has no body; the reply's length depends on its first byte.
        /// </summary>
        public override short NetCode { get { return 61; } }

        public override void ReadFrom(BinaryReader ios)
        {
        }

        public override void WriteTo(BinaryWriter ios)
        {
        }
    }

    public sealed class S2C_DevelopRaceChallenge : Packet
    {
        //是否结束
        public bool IsFinish;

        //是否成功
        public bool IsSuccess;
        //排名
        public int PointRank;
        //点数
        public int Point;
        //掉落
        public List<GoodsDrop> Drops;

        public S2C_DevelopRaceChallenge() { }

        public override short NetCode { get { return 61; } }

        public override void ReadFrom(BinaryReader ios)
        {
            // The length of this reply depends on the first byte. When it is 0, nothing else is
            // read.
            IsFinish = ios.ReadBoolean();
            // Only a finished challenge carries the result, rank, points and drops. For an
            // unfinished one these fields keep whatever they held before, which on a new object
            // means false, 0, 0 and a null Drops.
            if (IsFinish)
            {
                // Layout of the finished case: result byte, rank as one unsigned byte (0 to 255),
                // points as a signed short, then the drop list.
                IsSuccess = ios.ReadBoolean();
                PointRank = ios.ReadByte();
                Point = ios.ReadInt16();
                Drops = GoodsDrop.SerializeList(ios);
            }
        }

        public override void WriteTo(BinaryWriter ios)
        {
        }
    }

    //发送购买订单
    public sealed class C2S_CreatePayOrder : Packet
    {
        //SDKChannelId
        public PurchaserChannel Channel;
        //Idx
        public int RechargeId;
        //获得用户 openId
        public string OpenId;
        //支付标志 openKey
        public string OpenKey;
        //渠道
        public string Pf;
        //支付标志 pfkey
        public string PfKey;
        //分区
        public string ZoneId;

        public C2S_CreatePayOrder() { }

        /// <summary>
        /// Code 27. The body length depends on Channel.
        /// </summary>
        public override short NetCode { get { return 27; } }

        public override void ReadFrom(BinaryReader ios)
        {
        }

        public override void WriteTo(BinaryWriter ios)
        {
            // Channel and RechargeId are always written, five bytes in all.
            ios.Write((byte)Channel);
            ios.Write(RechargeId);
            // Only the two channel values tested here add the five strings: open id, open key, pf,
            // pf key and zone id, in that order. Every other channel sends just the five-byte
            // header.
            if (Channel == PurchaserChannel.AndroidYingYongBao_QQ ||
                Channel == PurchaserChannel.AndroidYingYongBao_WX)
            {
                NetUtils.WriteUTF(OpenId, ref ios);
                NetUtils.WriteUTF(OpenKey, ref ios);
                NetUtils.WriteUTF(Pf, ref ios);
                NetUtils.WriteUTF(PfKey, ref ios);
                NetUtils.WriteUTF(ZoneId, ref ios);
            }
        }
    }

    public sealed class S2C_CreatePayOrder : Packet
    {
        public PurchaserChannel Channel;
        public string OrderInfo;
        public string OrderIdx;

        public S2C_CreatePayOrder() { }

        public override short NetCode { get { return 27; } }

        /// <summary>
        /// The first byte selects the layout, and it must be read before any string.
        /// </summary>
        public override void ReadFrom(BinaryReader ios)
        {
            Channel = (PurchaserChannel)ios.ReadByte();
            // The channel checked here sends only the order index. Every other channel sends the
            // index and then the order info, so for this channel OrderInfo stays at its previous
            // value (null on a new object).
            if (Channel == PurchaserChannel.AppStore)
            {
                OrderIdx = NetUtils.ReadUTF(ios);
            }
            else
            {
                OrderIdx = NetUtils.ReadUTF(ios);
                OrderInfo = NetUtils.ReadUTF(ios);
            }
        }

        public override void WriteTo(BinaryWriter ios)
        {
            
        }
    }

    //发送校验订单
    public sealed class C2S_VerifyPayOrder : Packet
    {
        //存储（ios还是android）
        public string Store;
        //交易 Id
        public string TransactionID;
        //收据
        public string Payload;
        //产品 Id
        public string ProductId;

        public C2S_VerifyPayOrder() { }

        /// <summary>
        /// Code 28. The body is four strings.
        /// </summary>
        public override short NetCode { get { return 28; } }

        public override void ReadFrom(BinaryReader ios)
        {
        }

        public override void WriteTo(BinaryWriter ios)
        {
            // The write order is product id, transaction id, store, payload. This differs from the
            // declaration order, which starts with Store.
            NetUtils.WriteUTF(ProductId, ref ios);
            NetUtils.WriteUTF(TransactionID, ref ios);
            NetUtils.WriteUTF(Store, ref ios);
            NetUtils.WriteUTF(Payload, ref ios);
        }
    }

    public sealed class S2C_VerifyPayOrder : Packet
    {
        public string ProductId;
        //是否订单验证成功
        public bool IsSuccess;
        public S2C_VerifyPayOrder() { }

        public override short NetCode { get { return 28; } }

        public override void ReadFrom(BinaryReader ios)
        {
            ProductId = NetUtils.ReadUTF(ios);
            // IsSuccess defaults to true before the check, so a reply that stops after the product
            // string counts as a success.
            IsSuccess = true;
            // A trailing boolean is read only if bytes remain. This relies on the stream ending
            // exactly where this packet ends, and on a stream that supports Length. For example, a
            // 10-byte stream positioned at 10 after ReadUTF keeps IsSuccess true, while one
            // positioned at 9 reads the last byte.
            if (ios.BaseStream.Length > ios.BaseStream.Position)
            {
                IsSuccess = ios.ReadBoolean();
            }
        }

        public override void WriteTo(BinaryWriter ios)
        {
        }
    }

    //重播战斗
    public sealed class C2S_ReplayBattle : Packet
    {
        //是否需要重发
        public bool NeedEnter;
        //战斗Idx
        public int BattleIdx;
        //PVE存储对象
        public PVESaveEnum MyPVESaveEnum;
        public C2S_ReplayBattle() { }

        /// <summary>
        /// Code 38. The body is six bytes.
        /// </summary>
        public override short NetCode { get { return 38; } }

        public override void ReadFrom(BinaryReader ios)
        {
        }

        public override void WriteTo(BinaryWriter ios)
        {
            // Flag byte, four-byte battle index, then the save target narrowed to one byte.
            ios.Write(NeedEnter);
            ios.Write(BattleIdx);
            ios.Write((byte)MyPVESaveEnum);
        }
    }

    public sealed class S2C_ReplayBattle : Packet
    {
        //是否需要重发
        public bool NeedEnter;
        //是否是分包传输
        public bool IsByteSplit;
        //是否结束
        public bool IsByteEnd;
        //战斗Idx
        public int BattleIdx;
        //战斗buff
        public byte[] BattleReportBytes;
        public S2C_ReplayBattle() { }

        public override short NetCode { get { return 38; } }

        public override void ReadFrom(BinaryReader ios)
        {
            // The three flags take one byte each and BattleIdx four. If the body starts at
            // position 0 in a 120-byte stream, these reads end at 7, and the remaining 113 bytes
            // become BattleReportBytes.
            NeedEnter = ios.ReadBoolean();
            IsByteSplit = ios.ReadBoolean();
            IsByteEnd = ios.ReadBoolean();
            BattleIdx = ios.ReadInt32();
            //这里直接读取剩余字节数,因为这是最后一个属性了
            BattleReportBytes = ios.ReadBytes((int)(ios.BaseStream.Length-ios.BaseStream.Position));
        }

        public override void WriteTo(BinaryWriter ios)
        {
        }
    }

    //派遣作业
    public sealed class C2S_WorkStart:Packet
    {
        //作业Idx
        public int WorkId;
        //派遣英雄列表
        public List<int> HeroList=new List<int>();

        public C2S_WorkStart() { }

        /// <summary>
        /// Code 64. The body is a four-byte work id followed by the hero list.
        /// </summary>
        public override short NetCode { get { return 64; } }

        public override void ReadFrom(BinaryReader ios)
        {
            
        }

        public override void WriteTo(BinaryWriter ios)
        {
            ios.Write(WorkId);
            // The list goes through NetUtils.WriteListSizeByte with IntSizeEnum.Int32. HeroList is
            // initialized empty, so an unfilled list is still passed as an object rather than
            // null.
            NetUtils.WriteListSizeByte(ios, IntSizeEnum.Int32, HeroList);
        }
    }

    public sealed class S2C_WorkStart : Packet
    {
        public S2C_WorkStart() { }

        public override short NetCode { get { return 64; } }

        public override void ReadFrom(BinaryReader ios)
        {
        }

        public override void WriteTo(BinaryWriter ios)
        {
        }
    }

    //结束作业
    public sealed class C2S_WorkFinish:Packet
    {
        //是否跳过
        public bool IsSkip;
        //作业Idx
        public int WorkId;

        public C2S_WorkFinish() { }

        /// <summary>
        /// Code 65. The body is five bytes.
        /// </summary>
        public override short NetCode { get { return 65; } }

        public override void ReadFrom(BinaryReader ios)
        {
            
        }

        public override void WriteTo(BinaryWriter ios)
        {
            // The skip flag byte goes first, then the four-byte work id, the reverse of the
            // declaration order.
            ios.Write(IsSkip);
            ios.Write(WorkId);
        }
    }

    public sealed class S2C_WorkFinish : Packet
    {
        //完成的作业Idx
        public int WorkIdx;
        //解锁的作业组
        public int UnlockWorkGroup;
        //获得道具列表
        public List<GoodsDrop> GoodsList;

        public S2C_WorkFinish() { }

        public override short NetCode { get { return 65; } }

        public override void ReadFrom(BinaryReader ios)
        {
            // Two int32 fields, completed work and unlocked group, come before the drop list.
            WorkIdx=ios.ReadInt32();
            UnlockWorkGroup=ios.ReadInt32();
            
            GoodsList = GoodsDrop.SerializeList(ios);
        }

        public override void WriteTo(BinaryWriter ios)
        {
        }
    }

    //拉取训练等级数据
    public sealed class C2S_PullTrainLevel:Packet
    {
        public C2S_PullTrainLevel() { }

        /// <summary>
        /// Code 66. Both directions carry an empty body.
        /// </summary>
        public override short NetCode { get { return 66; } }

        public override void ReadFrom(BinaryReader ios)
        {
        }

        public override void WriteTo(BinaryWriter ios)
        {
        }
    }

    public sealed class S2C_PullTrainLevel : Packet
    {
        public S2C_PullTrainLevel() { }

        public override short NetCode { get { return 66; } }

        public override void ReadFrom(BinaryReader ios)
        {
        }

        public override void WriteTo(BinaryWriter ios)
        {
        }
    }

    //开始训练
    public sealed class C2S_TrainStart:Packet
    {
        //训练类型
        public CTrain.TrainEnum TrainEnum;
        //英雄位置
        public int HeroPos;

        public C2S_TrainStart() { }

        public override short NetCode { get { return 67; } }

        public override void ReadFrom(BinaryReader ios)
        {
            
        }

        public override void WriteTo(BinaryWriter ios)
        {
            // The train kind is narrowed to one byte and the hero position kept as four bytes:
            // five bytes in all.
            ios.Write((byte)TrainEnum);
            ios.Write(HeroPos);
        }
    }

    public sealed class S2C_TrainStart : Packet
    {
        //改变的职业
        public Dictionary<PromType,int> ChangePromDic=new Dictionary<PromType, int>();

        public S2C_TrainStart() { }

        public override short NetCode { get { return 67; } }

        public override void ReadFrom(BinaryReader ios)
        {
            // The whole reply is the profession map that NetUtilsLogic.ReadPromDic reads. It
            // replaces the initial empty map.
            ChangePromDic = NetUtilsLogic.ReadPromDic(ios);
        }

        public override void WriteTo(BinaryWriter ios)
        {
        }
    }

    //拉取远征数据
    public sealed class C2S_PullExpedition:Packet
    {
        public C2S_PullExpedition() { }

        /// <summary>
        /// Codes 69 to 73 cover the expedition flow.
        /// </summary>
        public override short NetCode { get { return 69; } }

        public override void ReadFrom(BinaryReader ios)
        {
        }

        public override void WriteTo(BinaryWriter ios)
        {
        }
    }

    public sealed class S2C_PullExpedition : Packet
    {
        public S2C_PullExpedition() { }

        public override short NetCode { get { return 69; } }

        public override void ReadFrom(BinaryReader ios)
        {
        }

        public override void WriteTo(BinaryWriter ios)
        {
        }
    }

    //开始远征
    public sealed class C2S_StartExpedition:Packet
    {
        public Dictionary<int,int> HeroPosDic=new Dictionary<int, int>();

        public C2S_StartExpedition() { }

        public override short NetCode { get { return 70; } }

        public override void ReadFrom(BinaryReader ios)
        {
        }

        public override void WriteTo(BinaryWriter ios)
        {
            // Same one-byte-count map layout as the formation requests. An empty map writes only
            // the byte 00.
            ios.Write((byte)HeroPosDic.Count);
            foreach (KeyValuePair<int,int> keyValuePair in HeroPosDic)
            {
                ios.Write((byte)keyValuePair.Key);
                ios.Write(keyValuePair.Value);
            }
        }
    }

    public sealed class S2C_StartExpedition : Packet
    {
        public S2C_StartExpedition() { }

        public override short NetCode { get { return 70; } }

        public override void ReadFrom(BinaryReader ios)
        {
        }

        public override void WriteTo(BinaryWriter ios)
        {
        }
    }

    //远征换人
    public sealed class C2S_ChangeExpeditionHero:Packet
    {
        //原格子(index)
        public int OriginIndex;
        //目标格子(index)
        public int TargetIndex;

        public C2S_ChangeExpeditionHero() { }

        public override short NetCode { get { return 71; } }

        public override void ReadFrom(BinaryReader ios)
        {
            
        }

        public override void WriteTo(BinaryWriter ios)
        {
            // Both cell indexes are narrowed to one byte each, so the body is two bytes.
            ios.Write((byte)OriginIndex);
            ios.Write((byte)TargetIndex);
        }
    }

    public sealed class S2C_ChangeExpeditionHero : Packet
    {
        public S2C_ChangeExpeditionHero() { }

        public override short NetCode { get { return 71; } }

        public override void ReadFrom(BinaryReader ios)
        {
        }

        public override void WriteTo(BinaryWriter ios)
        {
        }
    }

    //远征-挑战
    public sealed class C2S_ExpeditionChallenge : Packet
    {
        public C2S_ExpeditionChallenge() { }

        /// <summary>
        /// Code 72. The request has no body.
        /// </summary>
        public override short NetCode { get { return 72; } }

        public override void ReadFrom(BinaryReader ios)
        {
        }

        public override void WriteTo(BinaryWriter ios)
        {
        }
    }

    public sealed class S2C_ExpeditionChallenge : Packet
    {
        public int AchieveExpeditionLevel;
        public S2C_ExpeditionChallenge() { }

        public override short NetCode { get { return 72; } }

        public override void ReadFrom(BinaryReader ios)
        {
            // The level arrives as one unsigned byte widened to int (0 to 255).
            AchieveExpeditionLevel = ios.ReadByte();
        }

        public override void WriteTo(BinaryWriter ios)
        {
        }
    }

    //远征-卸下英雄
    public sealed class C2S_UnloadExpeditionHero:Packet
    {
        public int Pos;

        public C2S_UnloadExpeditionHero() { }

        public override short NetCode { get { return 73; } }

        public override void ReadFrom(BinaryReader ios)
        {
            
        }

        public override void WriteTo(BinaryWriter ios)
        {
            // The body is one byte, so positions must be between 0 and 255.
            ios.Write((byte)Pos);
        }
    }

    public sealed class S2C_UnloadExpeditionHero : Packet
    {
        public S2C_UnloadExpeditionHero() { }

        public override short NetCode { get { return 73; } }

        public override void ReadFrom(BinaryReader ios)
        {
        }

        public override void WriteTo(BinaryWriter ios)
        {
        }
    }

    //声望--放弃
    public sealed class C2S_PrestigeQuestGiveUp : Packet
    {
        public int QuestId;
        public List<int> HeroList=new List<int>();

        public C2S_PrestigeQuestGiveUp() { }

        /// <summary>
        /// Codes 74 to 76 cover the prestige quest. Give-up is 75, although it is declared first.
        /// </summary>
        public override short NetCode { get { return 75; } }

        public override void ReadFrom(BinaryReader ios)
        {
            
        }

        public override void WriteTo(BinaryWriter ios)
        {
            // The quest id takes four bytes and the hero list follows through
            // NetUtils.WriteListSizeByte.
            ios.Write(QuestId);
            NetUtils.WriteListSizeByte(ios, IntSizeEnum.Int32, HeroList);
        }
    }

    public sealed class S2C_PrestigeQuestGiveUp : Packet
    {
        public S2C_PrestigeQuestGiveUp() { }

        public override short NetCode { get { return 75; } }

        public override void ReadFrom(BinaryReader ios)
        {
        }

        public override void WriteTo(BinaryWriter ios)
        {
        }
    }

    //声望--接受
    public sealed class C2S_PrestigeQuestReceive:Packet
    {
        public int QuestId;

        public C2S_PrestigeQuestReceive() { }

        public override short NetCode { get { return 74; } }

        public override void ReadFrom(BinaryReader ios)
        {
            
        }

        public override void WriteTo(BinaryWriter ios)
        {
            // The body is the four-byte quest id only.
            ios.Write(QuestId);
        }
    }

    public sealed class S2C_PrestigeQuestReceive : Packet
    {
        public S2C_PrestigeQuestReceive() { }

        public override short NetCode { get { return 74; } }

        public override void ReadFrom(BinaryReader ios)
        {
        }

        public override void WriteTo(BinaryWriter ios)
        {
        }
    }

    //声望--出发战斗
    public sealed class C2S_PrestigeQuestEnterPVE : Packet
    {
        /// <summary>
        /// Has no initializer and is passed to WriteListSizeByte as it stands, so it must be
        /// assigned before WriteTo.
        /// </summary>
        public List<int> TravelHeroPosList;

        public C2S_PrestigeQuestEnterPVE() { }

        public override short NetCode { get { return 76; } }

        public override void ReadFrom(BinaryReader ios)
        {
            
        }

        public override void WriteTo(BinaryWriter ios)
        {
            NetUtils.WriteListSizeByte(ios, IntSizeEnum.Int32, TravelHeroPosList);
        }
    }

    public sealed class S2C_PrestigeQuestEnterPVE : Packet
    {
        public int QuestId;
        public List<GoodsDrop> GoodsList;

        public S2C_PrestigeQuestEnterPVE() { }

        public override short NetCode { get { return 76; } }

        public override void ReadFrom(BinaryReader ios)
        {
            // The four-byte quest id comes before the drop list.
            QuestId=ios.ReadInt32();
            GoodsList = GoodsDrop.SerializeList(ios);
        }

        public override void WriteTo(BinaryWriter ios)
        {
        }
    }

    //广告--验证
    public sealed class C2S_AdsPlayVetify : Packet
    {
        /// <summary>
        /// From here on, codes come from SymmetricEnum members cast to short instead of literals,
        /// and the classes rely on the compiler-provided parameterless constructor.
        /// </summary>
        public override short NetCode { get { return (short)SymmetricEnum.AdsPlayVetify; } }

        public override void ReadFrom(BinaryReader ios)
        { }

        public override void WriteTo(BinaryWriter ios)
        { }
    }

    public sealed class S2C_AdsPlayVetify : Packet
    {
        public int Seq;

        public override short NetCode { get { return (short)SymmetricEnum.AdsPlayVetify; } }

        public override void ReadFrom(BinaryReader ios)
        {
            // Seq is read as four bytes. C2S_AdsPlaySuccess sends its own Seq with the same width.
            Seq = ios.ReadInt32();
        }

        public override void WriteTo(BinaryWriter ios)
        { }
    }

    //广告--播放完成
    public sealed class C2S_AdsPlaySuccess : Packet
    {
        public int Seq;

        public override short NetCode { get { return (short)SymmetricEnum.AdsPlaySuccess; } }

        public override void ReadFrom(BinaryReader ios)
        { }

        public override void WriteTo(BinaryWriter ios)
        {
            // The body is the four-byte Seq only.
            ios.Write(Seq);
        }
    }

    public sealed class S2C_AdsPlaySuccess : Packet
    {
        public int AddDiamond;

        public override short NetCode { get { return (short)SymmetricEnum.AdsPlaySuccess; } }

        public override void ReadFrom(BinaryReader ios)
        {
            // The diamond amount is a full four-byte int here, unlike the two-byte amount in
            // S2C_AccountBind.
            AddDiamond = ios.ReadInt32();
        }

        public override void WriteTo(BinaryWriter ios)
        { }
    }

    //每日签到
    public sealed class C2S_GetDailySignReward : Packet
    {
        /// <summary>
        /// The request has no body; the reply is one int32.
        /// </summary>
        public override short NetCode { get { return (short)SymmetricEnum.GetDailySignReward; } }

        public override void ReadFrom(BinaryReader ios)
        { }

        public override void WriteTo(BinaryWriter ios)
        { }
    }

    public sealed class S2C_GetDailySignReward : Packet
    {
        public int AddDiamond;

        public override short NetCode { get { return (short)SymmetricEnum.GetDailySignReward; } }

        public override void ReadFrom(BinaryReader ios)
        {
            AddDiamond = ios.ReadInt32();
        }

        public override void WriteTo(BinaryWriter ios)
        { }
    }

    //首充奖励
    public sealed class C2S_GetFirstCharge : Packet
    {
        /// <summary>
        /// The class name and the SymmetricEnum member differ (GetFirstCharge vs
        /// GetFirstChargeReward). It is the enum member that sets the code.
        /// </summary>
        public override short NetCode { get { return (short)SymmetricEnum.GetFirstChargeReward; } }

        public override void ReadFrom(BinaryReader ios)
        { }

        public override void WriteTo(BinaryWriter ios)
        { }
    }

    public sealed class S2C_GetFirstCharge : Packet
    {
        public List<GoodsDrop> Drops = new List<GoodsDrop>();

        public override short NetCode { get { return (short)SymmetricEnum.GetFirstChargeReward; } }

        public override void ReadFrom(BinaryReader ios)
        {
            // The reward list replaces the initial empty list.
            Drops = GoodsDrop.SerializeList(ios);
        }

        public override void WriteTo(BinaryWriter ios)
        { }
    }

    //地图结束
    public sealed class C2S_MapEnd : Packet
    {
        public int MapIdx;

        public override short NetCode { get { return (short)SymmetricEnum.MapEnd; } }

        public override void ReadFrom(BinaryReader ios)
        { }

        public override void WriteTo(BinaryWriter ios)
        {
            // The body is the four-byte map index.
            ios.Write(MapIdx);
        }
    }

    public sealed class S2C_MapEnd : Packet
    {
        //累计培养结束次数
        public int DevelopEnd;
        public List<GoodsDrop> Dops = new List<GoodsDrop>();

        public override short NetCode { get { return (short)SymmetricEnum.MapEnd; } }

        public override void ReadFrom(BinaryReader ios)
        {
            // The four-byte count comes before the drop list, which is stored in Dops.
            DevelopEnd = ios.ReadInt32();
            Dops = GoodsDrop.SerializeList(ios);
        }

        public override void WriteTo(BinaryWriter ios)
        { }
    }

    //地图英雄换位
    public sealed class C2S_ChangeDevelopHeroPos : Packet
    {
        public int DragIdx;
        public int ItemIdx;
        public int MapIdx;

        public override short NetCode { get { return (short)SymmetricEnum.ChangeDungeonMapHeroPos; } }

        public override void ReadFrom(BinaryReader ios)
        { }

        public override void WriteTo(BinaryWriter ios)
        {
            // Three four-byte ints in declaration order: drag index, item index, map index, twelve
            // bytes in all.
            ios.Write(DragIdx);
            ios.Write(ItemIdx);
            ios.Write(MapIdx);
        }
    }

    //转职完成
    public sealed class C2S_CareerTransferFinish : Packet
    {
        public int Idx;

        public override short NetCode { get { return (short)SymmetricEnum.CareerTransferFinish; } }

        public override void ReadFrom(BinaryReader ios)
        { }

        public override void WriteTo(BinaryWriter ios)
        {
            // The body is the four-byte Idx only.
            ios.Write(Idx);
        }
    }

    //晋级赛周排行
    public sealed class C2S_PullGradeRaceWeekRank : Packet
    {
        /// <summary>
        /// The request carries no body.
        /// </summary>
        public override short NetCode { get { return (short)SymmetricEnum.PullGradeRaceWeekRank; } }

        public override void ReadFrom(BinaryReader ios)
        { }

        public override void WriteTo(BinaryWriter ios)
        { }
    }

    //通天塔--拉取信息
    public sealed class C2S_PullTowerInfo : Packet
    {
        /// <summary>
        /// The request carries no body.
        /// </summary>
        public override short NetCode { get { return (short)SymmetricEnum.PullTowerInfo; } }

        public override void ReadFrom(BinaryReader ios)
        { }

        public override void WriteTo(BinaryWriter ios)
        { }
    }

    //通天塔--拉取小游戏
    public sealed class C2S_PullTowerGame : Packet
    {
        public TowerGameEnum GameType;

        public override short NetCode { get { return (short)SymmetricEnum.PullTowerGame; } }

        public override void ReadFrom(BinaryReader ios)
        { }

        public override void WriteTo(BinaryWriter ios)
        {
            // The game kind is narrowed to a single byte.
            ios.Write((byte)GameType);
        }
    }

    //通天塔--战报
    public sealed class C2S_PullTowerBattleReport : Packet
    {
        public int PlayerIdx;

        public override short NetCode { get { return (short)SymmetricEnum.PullTowerBattleReport; } }

        public override void ReadFrom(BinaryReader ios)
        { }

        public override void WriteTo(BinaryWriter ios)
        {
            // The body is the four-byte player index.
            ios.Write(PlayerIdx);
        }
    }

    //通天塔--搜索玩家(空名为随机)
    public sealed class C2S_TowerFindPlayer : Packet
    {
        public string PlayerName;

        public override short NetCode { get { return (short)SymmetricEnum.TowerFindPlayer; } }

        public override void ReadFrom(BinaryReader ios)
        { }

        public override void WriteTo(BinaryWriter ios)
        {
            // The body is the name string only.
            NetUtils.WriteUTF(PlayerName, ref ios);
        }
    }

    //通天塔--今日收益
    public sealed class C2S_TowerTodayReward : Packet
    {
        public override short NetCode { get { return (short)SymmetricEnum.TowerTodayReward; } }

        public override void ReadFrom(BinaryReader ios)
        { }

        public override void WriteTo(BinaryWriter ios)
        { }
    }

    public sealed class S2C_TowerTodayReward : Packet
    {
        public int Gold;

        public override short NetCode { get { return (short)SymmetricEnum.TowerTodayReward; } }

        public override void ReadFrom(BinaryReader ios)
        {
            // The whole reply is a four-byte gold amount.
            Gold = ios.ReadInt32();
        }

        public override void WriteTo(BinaryWriter ios)
        { }
    }

    //通天塔--掠夺
    public sealed class C2S_TowerRobPVP : Packet
    {
        public int PlayerIdx;

        public override short NetCode { get { return (short)SymmetricEnum.TowerRobPVP; } }

        public override void ReadFrom(BinaryReader ios)
        { }

        public override void WriteTo(BinaryWriter ios)
        {
            // The body is the four-byte target player index.
            ios.Write(PlayerIdx);
        }
    }

    public sealed class S2C_TowerRobPVP : Packet
    {
        public int SeasonPoint;
        public int AchieveRobNum;

        public override short NetCode { get { return (short)SymmetricEnum.TowerRobPVP; } }

        public override void ReadFrom(BinaryReader ios)
        {
            // Two int32 fields, read in declaration order.
            SeasonPoint = ios.ReadInt32();
            AchieveRobNum = ios.ReadInt32();
        }

        public override void WriteTo(BinaryWriter ios)
        { }
    }

    //通天塔--排行
    public sealed class C2S_PullTowerRank : Packet
    {
        public TowerRankEnum RankType;

        public override short NetCode { get { return (short)SymmetricEnum.PullTowerRank; } }

        public override void ReadFrom(BinaryReader ios)
        { }

        public override void WriteTo(BinaryWriter ios)
        {
            // The rank kind is narrowed to a single byte.
            ios.Write((byte)RankType);
        }
    }

    //通天塔--打地鼠开始
    public sealed class C2S_TowerDaDiShuStart : Packet
    {
        /// <summary>
        /// Has no initializer, so it must be assigned before WriteTo hands it to WriteListSizeByte.
        /// </summary>
        public List<int> HeroList;

        public override short NetCode { get { return (short)SymmetricEnum.TowerDaDiShuStart; } }

        public override void ReadFrom(BinaryReader ios)
        { }

        public override void WriteTo(BinaryWriter ios)
        {
            NetUtils.WriteListSizeByte(ios, IntSizeEnum.Int32, HeroList);
        }
    }

    //通天塔--打地鼠结束
    public sealed class C2S_TowerDaDiShuFinish : Packet
    {
        //第几次点击 -> 格子Index
        public Dictionary<int, int> ChooseDic;

        public override short NetCode { get { return (short)SymmetricEnum.TowerDaDiShuFinish; } }

        public override void ReadFrom(BinaryReader ios)
        { }

        public override void WriteTo(BinaryWriter ios)
        {
            // Same layout as the formation maps: a one-byte count, then (one-byte click number,
            // four-byte cell index) pairs. {1: 4, 2: 9} gives 1 + 5 + 5 = 11 bytes. ChooseDic has
            // no initializer and must be set first.
            ios.Write((byte)ChooseDic.Count);
            foreach (KeyValuePair<int, int> keyValuePair in ChooseDic)
            {
                ios.Write((byte)keyValuePair.Key);
                ios.Write(keyValuePair.Value);
            }
        }
    }

    public sealed class S2C_TowerDaDiShuFinish : Packet
    {
        public int ExpAdd;
        public int SeasonPoint;

        public override short NetCode { get { return (short)SymmetricEnum.TowerDaDiShuFinish; } }

        public override void ReadFrom(BinaryReader ios)
        {
            // Two int32 fields: experience gain, then season points.
            ExpAdd = ios.ReadInt32();
            SeasonPoint = ios.ReadInt32();
        }

        public override void WriteTo(BinaryWriter ios)
        { }
    }

    //通天塔--招工
    public sealed class C2S_TowerZhaoGongFinish : Packet
    {
        /// <summary>
        /// Has no initializer. The list is sent with the same helper and element size as the
        /// whack-a-mole start request.
        /// </summary>
        public List<int> HeroList;

        public override short NetCode { get { return (short)SymmetricEnum.TowerZhaoGongFinish; } }

        public override void ReadFrom(BinaryReader ios)
        { }

        public override void WriteTo(BinaryWriter ios)
        {
            NetUtils.WriteListSizeByte(ios, IntSizeEnum.Int32, HeroList);
        }
    }

    public sealed class S2C_TowerZhaoGongFinish : Packet
    {
        public Dictionary<int, int> ScoreDic = new Dictionary<int, int>();
        public int Score;
        public int ExpAdd;
        public int SeasonPoint;

        public override short NetCode { get { return (short)SymmetricEnum.TowerZhaoGongFinish; } }

        public override void ReadFrom(BinaryReader ios)
        {
            // The map is rebuilt on each read. After it come three four-byte fields: Score,
            // ExpAdd, SeasonPoint.
            ScoreDic = new Dictionary<int, int>();
            int count = ios.ReadByte();
            for (int i = 0; i < count; i++)
            {
                // The key byte is read before its int32 value, and a repeated key keeps the later
                // value. Count 1 followed by key 3 and value 50 gives {3: 50}.
                ScoreDic[ios.ReadByte()] = ios.ReadInt32();
            }
            Score = ios.ReadInt32();
            ExpAdd = ios.ReadInt32();
            SeasonPoint = ios.ReadInt32();
        }

        public override void WriteTo(BinaryWriter ios)
        { }
    }

    //特训--挑战
    public sealed class C2S_TrainSpEnterPVE : Packet
    {
        public int MemberIdx;

        public override short NetCode { get { return (short)SymmetricEnum.TrainSpEnterPVE; } }

        public override void ReadFrom(BinaryReader ios)
        { }

        public override void WriteTo(BinaryWriter ios)
        {
            // The body is the four-byte member index.
            ios.Write(MemberIdx);
        }
    }

    public sealed class S2C_TrainSpEnterPVE : Packet
    {
        public int TrainSpWinNum;

        public override short NetCode { get { return (short)SymmetricEnum.TrainSpEnterPVE; } }

        public override void ReadFrom(BinaryReader ios)
        {
            // The whole reply is one four-byte win count.
            TrainSpWinNum = ios.ReadInt32();
        }

        public override void WriteTo(BinaryWriter ios)
        { }
    }

    //特训--结算
    public sealed class C2S_TrainSpEnd : Packet
    {
        /// <summary>
        /// The request has no body; the reply is three int32 fields and a drop list.
        /// </summary>
        public override short NetCode { get { return (short)SymmetricEnum.TrainSpEnd; } }

        public override void ReadFrom(BinaryReader ios)
        { }

        public override void WriteTo(BinaryWriter ios)
        { }
    }

    public sealed class S2C_TrainSpEnd : Packet
    {
        public int TrainSpPoint;
        public int HeroPos;
        public int MapIdx;
        public List<GoodsDrop> Drops = new List<GoodsDrop>();

        public override short NetCode { get { return (short)SymmetricEnum.TrainSpEnd; } }

        public override void ReadFrom(BinaryReader ios)
        {
            // Points, hero position and map index are read as three four-byte ints in declaration
            // order, and the drop list follows them.
            TrainSpPoint = ios.ReadInt32();
            HeroPos = ios.ReadInt32();
            MapIdx = ios.ReadInt32();
            Drops = GoodsDrop.SerializeList(ios);
        }

        public override void WriteTo(BinaryWriter ios)
        { }
    }

    //特训--复活
    public sealed class C2S_TrainSpRevive : Packet
    {
        /// <summary>
        /// The request carries no body.
        /// </summary>
        public override short NetCode { get { return (short)SymmetricEnum.TrainSpRevive; } }

        public override void ReadFrom(BinaryReader ios)
        { }

        public override void WriteTo(BinaryWriter ios)
        { }
    }

    //出行特殊事件选择
    public sealed class C2S_TravelSpecEventSelect : Packet
    {
        public int SelectIndex;

        public override short NetCode { get { return (short)SymmetricEnum.TravelSpecEventSelect; } }

        public override void ReadFrom(BinaryReader ios)
        { }

        public override void WriteTo(BinaryWriter ios)
        {
            // Unlike C2S_TravelSelect's one-byte index, this index is written as four bytes.
            ios.Write(SelectIndex);
        }
    }

    public sealed class S2C_TravelSpecEventSelect : Packet
    {
        public bool IsDiscard;
        public bool IsSuccess;
        public List<GoodsDrop> GoodsDrops = new List<GoodsDrop>();

        public override short NetCode { get { return (short)SymmetricEnum.TravelSpecEventSelect; } }

        public override void ReadFrom(BinaryReader ios)
        {
            // Two boolean bytes, discard then success, followed by the drop list.
            IsDiscard = ios.ReadBoolean();
            IsSuccess = ios.ReadBoolean();
            GoodsDrops = GoodsDrop.SerializeList(ios);
        }

        public override void WriteTo(BinaryWriter ios)
        { }
    }

    //试炼战斗
    public sealed class C2S_TrialBattlePVE : Packet
    {
        public int HeroPos;
        public int Index;

        public override short NetCode { get { return (short)SymmetricEnum.TrialBattlePVE; } }

        public override void ReadFrom(BinaryReader ios)
        { }

        public override void WriteTo(BinaryWriter ios)
        {
            // Two four-byte ints in declaration order: hero position, then index.
            ios.Write(HeroPos);
            ios.Write(Index);
        }
    }
}
