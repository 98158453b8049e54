/*
 * Plain data holders with public fields and no behavior: a balance reply and a platform login
 * reply.
 */
using UnityEngine;

public class GetBalanceMsg
{
    public int balance;
    public int saveAmt;
}

public class PlatformLoginMsg
{
    public int passportIdx;
    public string openId;
    public string token;
    public string host;
    public int port;
    public int weight;
}
