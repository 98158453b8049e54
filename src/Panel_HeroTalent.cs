/*
 * Hero talent sub-panel; opening it only runs the base OpenPanel.
 */
using UnityEngine;
using UnityEngine.UI;

public class Panel_HeroTalent : SubPanel
{
    public void OpenPanel(int heroPos)
    {
        OpenPanel();
    }
}
