/*
 * Extension on VipAddition that returns 0 for every type and VIP state.
 */
using UnityEngine;

public static class VipAdditionExt
{
    public static int getValueByVip(this VipAddition ty, bool isVip)
    {
        return 0;
    }
}
