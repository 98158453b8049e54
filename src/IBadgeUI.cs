/// <summary>
/// Contract for UI that refreshes its badge display when FreshBadge is called.
/// </summary>
public interface IBadgeUI
{
    void FreshBadge();
}
