using System.Collections.Generic;

namespace AI
{
    /// <summary>
    /// Builds the conditions and actions of AI entries from their AIData rows.
    /// </summary>
    public static class AIHelper
    {
        /// <summary>
        /// The condition of an id with its parameter; null (always met) for None.
        /// </summary>
        public static ConditionBase GetCondition(Condition condition, string param)
        {
            switch (condition)
            {
                case Condition.InUnsafeArea:
                    return new ConditionInUnsafeArea(param);
                case Condition.SkillReady:
                    return new ConditionSkillReady(param);
                case Condition.GuideMsg:
                    return new ConditionGuideMsg(param);
            }
            return null;
        }

        /// <summary>
        /// The action of a row for this fighter; null for an unknown type.
        /// </summary>
        public static AIActionBase GetAIAction(CharacterBaseCtrl ctrl, AIData dt)
        {
            switch ((AIActionType)dt.ActionType)
            {
                case AIActionType.None:
                    return new AIActionNone(ctrl, dt.ActionParam, dt.Interrupt, dt.InterruptParam);
                case AIActionType.Stand:
                    return new AIActionStand(ctrl, dt.ActionParam, dt.Interrupt, dt.InterruptParam);
                case AIActionType.Saunter:
                    return new AIActionSaunter(ctrl, dt.ActionParam, dt.Interrupt, dt.InterruptParam);
                case AIActionType.GetScore:
                    return new AIActionGetScore(ctrl, dt.ActionParam, dt.Interrupt, dt.InterruptParam);
                case AIActionType.GoLand:
                    return new AIActionGoLand(ctrl, dt.ActionParam, dt.Interrupt, dt.InterruptParam);
                case AIActionType.GoToSaveLand:
                    return new AIActionGoToSaveLand(ctrl, dt.ActionParam, dt.Interrupt, dt.InterruptParam);
                case AIActionType.GoToPos:
                    return new AIActionGoToPos(ctrl, dt.ActionParam, dt.Interrupt, dt.InterruptParam);
                case AIActionType.UseSkill:
                    return new AIActionUseSkill(ctrl, dt.ActionParam, dt.Interrupt, dt.InterruptParam);
                case AIActionType.UseMoveSkill:
                    return new AIActionUseMoveSkill(ctrl, dt.ActionParam, dt.Interrupt, dt.InterruptParam);
                case AIActionType.Expression:
                    return new AIActionExpression(ctrl, dt.ActionParam, dt.Interrupt, dt.InterruptParam);
            }
            return null;
        }

        /// <summary>
        /// The skills the rows cast (the first parameter field of UseSkill and UseMoveSkill rows),
        /// each once, for the robot's skill component.
        /// </summary>
        public static string[] GetSkillIds(List<AIData> dataList)
        {
            List<string> ids = new List<string>();
            for (int i = 0; i < dataList.Count; i++)
            {
                AIActionType type = (AIActionType)dataList[i].ActionType;
                if (type == AIActionType.UseSkill || type == AIActionType.UseMoveSkill)
                {
                    string id = CommonFunction.ParseString(dataList[i].ActionParam)[0];
                    if (!ids.Contains(id))
                    {
                        ids.Add(id);
                    }
                }
            }
            return ids.ToArray();
        }
    }
}
