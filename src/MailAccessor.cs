/*
 * Holds the mail list keyed by each mail's Idx, plus flags for new mail and for whether the list
 * has been pulled. RemoveMail and AddMail change only MailList; NewMailList and the flags are set
 * by their callers.
 */
using System.Collections.Generic;

/// <summary>
/// 邮件数据:按邮件 Idx 保存邮件列表
/// </summary>
public class MailAccessor
{
    public bool IsHaveNewMail = false;         //服务器通知有新邮件
    public bool Inited = false;                //邮件列表已拉取
    public long NextPullMailTime = 0;          //下次可拉取邮件列表的时间(毫秒)
    public Dictionary<int, MailItem> MailList = new Dictionary<int, MailItem>();
    public List<int> NewMailList = new List<int>();

    public void RemoveMail(List<int> mailIdxList)
    {
        for (int i = 0; i < mailIdxList.Count; i++)
        {
            // Removing an Idx that is not present does nothing.
            MailList.Remove(mailIdxList[i]);
        }
    }

    public void AddMail(List<MailItem> mailList)
    {
        for (int i = 0; i < mailList.Count; i++)
        {
            // A mail whose Idx is already stored replaces the old one.
            MailList[mailList[i].Idx] = mailList[i];
        }
    }
}
