/*
 * Plain data holder for a mail entry: sender name, description, and reward values itemRewardID and
 * itemRewardQ, all set by the constructor.
 */
using UnityEngine;

public class Mail
{
    public string senderName;
    public string desc;
    public int itemRewardID;
    public int itemRewardQ;

    public Mail(string senderName, string desc, int itemRewardID, int itemRewardQ)
    {
        this.senderName = senderName;
        this.desc = desc;
        this.itemRewardID = itemRewardID;
        this.itemRewardQ = itemRewardQ;
    }
}
