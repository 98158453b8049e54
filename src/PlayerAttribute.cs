/// <summary>
/// Attribute carried by SnapshotPlayerAttribute (Diamond to MedalIdx, int values) and
/// SnapshotPlayerAttributeLong (Gold to TravelStamina, long values); read as one byte.
/// </summary>
public enum PlayerAttribute : byte
{
    Diamond = 0,
    Potential,
    IsSetName,
    HaveNewMail,
    RechargeBuy,
    FoodKitchenExp,
    FoodPlantExp,
    Prestige,
    MysteryBuyStatus,
    BookEvent,
    MedalIdx,
    Gold,
    GuideStep,
    VIPTime,
    TravelStamina,
}
