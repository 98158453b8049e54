using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Card carousel. Sub-parts: the cards are the UIViewBase of its direct children, in order, each with a Button.
/// </summary>
public class EnhanceScrollView : MonoBehaviour
{
    /// <summary>
    /// The item centred when Init runs.
    /// </summary>
    public int startCenterIndex;

    /// <summary>
    /// Hands the first cardCount cards to initCards, shows item i on card i (for i below itemCount),
    /// then reports startCenterIndex as centred; a click on card i centres it and reports i.
    /// isFirst (starting on the first item) changes nothing here.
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
        for (int i = 0; i < cards.Count; i++)
        {
            int index = i;
            Button button = cards[i].GetComponent<Button>();
            button.onClick.RemoveAllListeners();
            button.onClick.AddListener(() => onCenter(index));
        }
        onCenter(startCenterIndex);
    }
}
