/*
 * Renders one achievement row. FillData takes the ACHIEVEMENT_DATA at its index, finds the
 * player's matching ObjAchievement by ID, then fills the title, description, progress and button
 * state and sets the reward icon. The reward button raises AchievementReceive with the row's data,
 * which AchievementSys answers with AchievementUpdate so the whole list refills.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 成就项目.
/// </summary>
public class UIAchievementItem : DaldanexScrollGridItem
{
    public DaldanexIcon m_rewardIcon;
    public DaldanexButton m_adBtn;
    public DaldanexImage m_finished;
    public DaldanexText m_title;
    public DaldanexText m_description;
    public DaldanexText m_processLabel;
    public DaldanexSlider m_processSlider;

    private ACHIEVEMENT_DATA m_data;
    private ObjAchievement m_objAchievement;

    private void Start()
    {
        m_adBtn.m_button.onClick.AddListener(OnClick_ReceiveAchievementReward);
    }
    
    private void OnClick_ReceiveAchievementReward()
    {
        EventMgr.TriggerEvent(new GameEvent(EGameEvent.AchievementReceive, m_data));
    }

    public override void FillData(IList datas, int index)
    {
        m_data = (ACHIEVEMENT_DATA) datas[index];
        m_objAchievement = Singleton<GamePlayer>.Instance.Obj.Achievements.Find(x => x.ID == m_data.ID);
        if (m_objAchievement == null)
        {
            // A player with no record for this ID gets a fresh ObjAchievement, so the row still
            // renders using that object's default value and state.
            m_objAchievement = new ObjAchievement();
        }
        SetAchievementState();
        SetReward();
    }

    private void SetAchievementState()
    {
        var typeData = DICT_ACHIEVEMENT_TYPE.Para[m_data.TYPE];
        string name = typeData.NAME;
        name = DaldanexTextLocalization.GetTranslageText(name);
        // The localized type name is a format string whose {0} takes the achievement's LEVEL; the
        // description below takes TARGET the same way.
        name = string.Format(name, m_data.LEVEL);
        m_title.Text = name;

        string description = typeData.DESCRIPTION;
        description = DaldanexTextLocalization.GetTranslageText(description);
        description = string.Format(description, m_data.TARGET);
        m_description.Text = description;

        int valueTarget = m_data.TARGET;
        int valueCurrent = m_objAchievement.CurValue;
        
        // Cast to float before dividing so the progress is fractional. For example, 3 of 10 gives
        // 0.3 rather than the 0 that integer division would give.
        m_processSlider.m_slider.value = (float)valueCurrent / valueTarget;
        m_processLabel.Text = string.Format("{0}/{1}", valueCurrent, valueTarget);

        m_adBtn.gameObject.SetActive(m_objAchievement.State != AchievementState.Received);
        m_finished.gameObject.SetActive(m_objAchievement.State == AchievementState.Received);
        // A NotFinish achievement shows a grey, disabled button and a Finished one shows a white,
        // clickable button. A Received achievement has the button hidden above, so its color is
        // left unchanged.
        if (m_objAchievement.State == AchievementState.NotFinish)
        {
            m_adBtn.m_button.image.color = new Color32(128, 128, 128, 255);
            m_adBtn.m_button.interactable = false;            
        }
        else if (m_objAchievement.State == AchievementState.Finished)
        {
            m_adBtn.m_button.image.color = Color.white;
            m_adBtn.m_button.interactable = true;            
        }
    }

    private void SetReward()
    {
        int type = m_data.REWARD_TYPE;
        int id = m_data.REWARD_ITEM;
        int count = m_data.REWARD_COUNT;
        string icon = string.Empty;
        string atlas = string.Empty;
        // Only reward type 1 resolves an icon, from DICT_ITEMS. Any other type, or an item ID not
        // in DICT_ITEMS, leaves icon and atlas as the empty strings set above.
        switch (type)
        {
            case 1:
                ITEMS_DATA itemsData = null;
                if (DICT_ITEMS.Para.TryGetValue(id, out itemsData))
                {
                    icon = itemsData.ICON;
                    atlas = itemsData.ATLAS;
                }
                break;
        }
        m_rewardIcon.Count = count;
        m_rewardIcon.CreateSprite(atlas, icon);
    }
}
