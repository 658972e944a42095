/*
 * Shows the achievement list. ShowAchievement opens the view, and both opening and
 * AchievementUpdate rebuild the scroll grid from every row of DICT_ACHIEVEMENT, with one
 * UIAchievementItem per row.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 成就.
/// </summary>
public class UIAchievement : UIBase
{
    public DaldanexScrollGrid m_scrollGrid;

    protected override SysEventData[] GetUIEventMap()
    {
        SysEventData[] result =
        {
            new SysEventData(EGameEvent.ShowAchievement, Show),
            new SysEventData(EGameEvent.AchievementUpdate, OnEventAchievementUpdate),
        };
        return result;
    }

    protected override void OnAwaked()
    {
    }

    protected override void OnStarted()
    {
        UIEvents();
    }

    protected override void OnDestroyed()
    {
    }

    protected override void OnShowed(IEvent evt)
    {
        UpdateAchievements();
    }

    protected override void OnHided(IEvent evt)
    {
    }

    private void UIEvents()
    {
    }
    
    private void UpdateAchievements()
    {
        // Rows go in dictionary enumeration order, and each UIAchievementItem.FillData reads its
        // row back by index from this list.
        var achievements = new List<ACHIEVEMENT_DATA>();
        achievements.AddRange(DICT_ACHIEVEMENT.Para.Values);
        m_scrollGrid.CreateChildren<UIAchievementItem>(achievements);
    }
    
    private bool OnEventAchievementUpdate(IEvent evt)
    {
        UpdateAchievements();
        return false;
    }
}
