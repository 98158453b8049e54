using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Card carousel. Sub-parts: the cards are the UIViewBase of its direct children, in order.
/// </summary>
public class EnhanceScrollView : MonoBehaviour
{
    /// <summary>
    /// The item centred when Init runs.
    /// </summary>
    public int startCenterIndex;

    /// <summary>
    /// Hands the first cardCount cards to initCards, shows item i on card i (for i below itemCount),
    /// then reports startCenterIndex as centred. isFirst (starting on the first item) changes nothing here.
    /// </summary>
    public void Init(int cardCount, int itemCount, Action<List<UIViewBase>> initCards, Action<int, int> freshItem, Action<int> onCenter, bool isFirst)
    {
        List<UIViewBase> cards = new List<UIViewBase>();
        for (int i = 0; i < transform.childCount && cards.Count < cardCount; i++)
        {
            cards.Add(transform.GetChild(i).GetComponent<UIViewBase>());
        }
        initCards(cards);
        for (int i = 0; i < cards.Count && i < itemCount; i++)
        {
            freshItem(i, i);
        }
        onCenter(startCenterIndex);
    }
}
