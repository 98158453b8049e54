/// <summary>
/// Holds a UI view reference that subclasses may extend by overriding Init.
/// </summary>
public class EffectViewObj
{
    public UIViewBase View;

    public virtual void Init(UIViewBase view)
    {
        View = view;
    }
}
