/*
 * Represents one mail that is decoded in two passes. Serialize reads the list header: type, opened
 * flag, attachment count, ids, lifetime and the names per language. SerializeDetail later reads
 * the content, the senders and the attachments. Each getter branches on MailType. DIY mail answers
 * from its per-language dictionaries. Config mail fetches its CMail by ConfigMailIdx on first use,
 * caches it in mMailConfig and resolves its text through LangMgr. For config mail, the attachment
 * list is built from the CMail loot arrays the first time it is requested.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// 邮件类
/// </summary>
public class MailItem  :DescObject
{
    //-------------------------Ios----------------------------------
    public enum MailEnum
    {
        None = 0,
        DIY = 1,// 玩家自定义邮件 内容存储在字典里
        Config = 2,// 系统邮件 配置文件
    }
    public List<GoodsDrop> GoodsList;//附件
    public long LifeTime { get; private set; }//生存时间
    public int ConfigMailIdx { get; private set; } // 如果使用配置邮件，需要用Idx获取配置邮件
    //-------------------------Ios----------------------------------
    public long ReceiveTime { get; private set; }//领取时间——不是领取时间，是领取的Tick值
    public MailEnum MailType { get; private set; }//邮件种类
    /// <summary>
    /// Only non-Config mail reports this value; GetGoodsLength ignores it for Config mail.
    /// </summary>
    private int GoodsLength = 0; // 附件长度 避免解读附件
    //-------------------------字段----------------------------------
    public Dictionary<LanguageType, string> MailName = new Dictionary<LanguageType, string>();//邮件名称
    public Dictionary<LanguageType, string> Sender = new Dictionary<LanguageType, string>();//最终发送者
    public Dictionary<LanguageType, string> Context = new Dictionary<LanguageType, string>();//内容
    private CMail mMailConfig;//配置邮件
    public bool IsInit = false;//是不是已经初始化
    public bool IsOpened = false;// 是否打开过
    //-------------------------方法----------------------------------
    public int GetGoodsLength() {
        // For Config mail the count comes from GetGoodsList, which also builds and caches
        // GoodsList from the config as a side effect.
        if (MailType == MailEnum.Config) {
            List<GoodsDrop> list = this.GetGoodsList();
            return list != null ? list.Count : 0;
        }
        return GoodsLength;
    }
    /// <summary>
    /// LifeTime is compared with the current millisecond timestamp, so it acts as an absolute
    /// expiry moment rather than a duration.
    /// </summary>
    public bool AlreadyRead()
    {
        //领取时间大于0，或者生存时间小于的话
        return ReceiveTime > 0 || LifeTime < AppTimer.CurTimeStampMsSecond;
    
    }

    /// <summary>
    /// The read order must match the stream: type byte, opened bool, attachment count byte, Idx
    /// int32, ConfigMailIdx int32, LifeTime int64, and then a byte count of (language byte, UTF
    /// string) pairs.
    /// </summary>
    public override void Serialize(BinaryReader ios)
    {
        MailType = (MailEnum)ios.ReadByte();
        IsOpened = ios.ReadBoolean();
        GoodsLength = ios.ReadByte();
        Idx = ios.ReadInt32();
        ConfigMailIdx = ios.ReadInt32();
        LifeTime = ios.ReadInt64();
        //获取邮件名称
        MailName = new Dictionary<LanguageType, string>();
        int mailNameLength = ios.ReadByte();
        for (int i = 0; i < mailNameLength; i++)
        {
            LanguageType language = (LanguageType)ios.ReadByte();
            string name = NetUtils.ReadUTF(ios);
            MailName[language] = name;
        }
    }
    /// <summary>
    /// Idx is read again here, followed by the content pairs and the sender pairs (each in the same
    /// format as the names) and then the attachments.
    /// </summary>
    public void SerializeDetail(BinaryReader ios)
    {
        Idx = ios.ReadInt32();
        //获取内容
        Context = new Dictionary<LanguageType, string>();
        int contextLength = ios.ReadByte();
        for (int i = 0; i < contextLength; i++)
        {
            LanguageType language = (LanguageType)ios.ReadByte();
            string context = NetUtils.ReadUTF(ios);
            Context[language] = context;
        }
        //获取发送人
        Sender = new Dictionary<LanguageType, string>();
        contextLength = ios.ReadByte();
        for (int i = 0; i < contextLength; i++)
        {
            LanguageType language = (LanguageType)ios.ReadByte();
            string context = NetUtils.ReadUTF(ios);
            Sender[language] = context;
        }
       
        
        // This overwrites GoodsList, so a detail read replaces any list that GetGoodsList built
        // from the config.
        GoodsList = GoodsDrop.SerializeList(ios);
    }
    /// <summary>
    /// 获取邮件名称
    /// </summary>
    public string GetMailName(LanguageType languageType)
    {
        string mailName = string.Empty;
        // For DIY mail with no entry for the language, TryGetValue sets mailName to null, so the
        // result is null rather than empty. Config mail ignores languageType and relies on
        // LangMgr.
        if (MailType == MailEnum.DIY)
        {
            MailName.TryGetValue(languageType, out mailName);
        }
        else
        {
            // When the config lookup finds nothing, the field stays null, the fetch is tried again
            // on the next call, and the method returns an empty string.
            if (mMailConfig == null) { mMailConfig = CMail.Fetcher.GetCMailNoCopy(ConfigMailIdx); }
            if (mMailConfig != null) { mailName = LangMgr.GetText(mMailConfig.Name); }
        }
        return mailName;
    }
    /// <summary>
    /// 获取邮件发送人
    /// </summary>
    public string GetMailSender(LanguageType languageType)
    {
        string mailSender = string.Empty;
        if (MailType == MailEnum.DIY)
        {
            // Like the name, a missing language returns null.
            Sender.TryGetValue(languageType, out mailSender);
        }
        else
        {
            if (mMailConfig == null) { mMailConfig = CMail.Fetcher.GetCMailNoCopy(ConfigMailIdx); }
            if (mMailConfig != null) { mailSender = LangMgr.GetText(mMailConfig.Sender); }
        }
        return mailSender;
    }
    /// <summary>
    /// 获取邮件内容
    /// </summary>
    public string GetMailContext(LanguageType languageType)
    {
        string mailContext = string.Empty;
        if (MailType == MailEnum.DIY)
        {
            // Like the name, a missing language returns null.
            Context.TryGetValue(languageType, out mailContext);
        }
        else
        {
            if (mMailConfig == null) { mMailConfig = CMail.Fetcher.GetCMailNoCopy(ConfigMailIdx); }
            if (mMailConfig != null) { mailContext = LangMgr.GetText(mMailConfig.Context); }
        }
        return mailContext;
    }
    /// <summary>
    /// 获取邮件物品
    /// </summary>
    public List<GoodsDrop> GetGoodsList()
    {
        // The list is built only once, while GoodsList is still null. The loop runs over
        // LootType.Length and uses the same index into LootMisc and LootNum, so those arrays need
        // at least as many entries.
        if (MailType == MailEnum.Config && GoodsList == null)
        {
            if (mMailConfig == null) { mMailConfig = CMail.Fetcher.GetCMailNoCopy(ConfigMailIdx); }
            GoodsList = new List<GoodsDrop>();
            for (int i = 0; mMailConfig != null && i < mMailConfig.LootType.Length; i++)
            {
                GoodsDrop goods = new GoodsDrop(mMailConfig.LootMisc[i], mMailConfig.LootNum[i],(CLoot.LootType)mMailConfig.LootType[i]);
                GoodsList.Add(goods);
            }
        }

        // This makes sure callers get a non-null list, for example DIY mail whose detail has not
        // been read yet.
        if (GoodsList == null)
        {
            GoodsList = new List<GoodsDrop>();
        }
        return GoodsList;
    }
}
