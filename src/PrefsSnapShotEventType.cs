/// <summary>
/// Client-side events raised by PlayerPrefsBridge after a snapshot changed its data; not sent on
/// the wire.
/// </summary>
public enum PrefsSnapShotEventType
{
    SnapshotRole = 0,
    SnapshotPlayerName,
    SnapshotPlayerMedal,
    SnapshotAddHero,
    SnapshotHeroItem,
    SnapshotHeroDevelop,
    SnapshotHeroSpell,
    SnapshotHeroName,
    SnapshotFoodKitchenLv,
    SnapshotDecorate,
}
