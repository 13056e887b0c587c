/*
 * Picks the first talk row, in table order, that matches a trigger type and the player's progress.
 * It opens the talk window for that row and runs the callback when the window closes. If no row
 * matches, the callback runs at once, so the caller continues either way.
 */
using UnityEngine;

/// <summary>
/// 对话子系统
/// </summary>
public class TalkManager : Singleton<TalkManager>
{
    public void BindTalkWindow(int type, System.Action callBack)
    {
        TalkBase[] allItem = Singleton<TalkBaseManager>.Instance.GetAllItem();
        for (int i = 0; i < allItem.Length; i++)
        {
            TalkBase talkBase = allItem[i];
            if (talkBase.Condition != type)
            {
                continue;
            }
            // A TriggerLevel of 0 or less matches any scene.
            if (talkBase.TriggerLevel > 0 && talkBase.TriggerLevel !=SceneHelper.CurrentScene.ID)
            {
                continue;
            }
            // Rows whose QuestID is already in the quest list are skipped, so a talk keeps
            // appearing until that quest is recorded.
            if (Singleton<PlayerDataManager>.Instance.Quests.List.Exists((QuestInfo x) => x.ID == talkBase.QuestID))
            {
                continue;
            }
            // A positive PreQuest has to be recorded before the row can show.
            if (talkBase.PreQuest > 0 && !Singleton<PlayerDataManager>.Instance.Quests.List.Exists((QuestInfo x) => x.ID == talkBase.PreQuest))
            {
                continue;
            }
            // A positive LimitLevel requires rank 1 on Simple difficulty for that stage.
            if (talkBase.LimitLevel > 0)
            {
                PveRecordData pveRecordData = null;
                Singleton<PlayerDataManager>.Instance.PveRecords.List.TryGetValue(talkBase.LimitLevel, out pveRecordData);
                if (pveRecordData == null || pveRecordData.Difficulty[(int)EGameDifficulty.Simple] != 1)
                {
                    continue;
                }
            }
            Window<TalkWnd>.Open().Bind(talkBase);
            // The close handler is assigned after opening and replaces any handler set earlier.
            Window<TalkWnd>.OnClose = delegate
            {
                if (callBack != null)
                {
                    callBack();
                }
            };
            return;
        }
        if (callBack != null)
        {
            callBack();
        }
    }
}
