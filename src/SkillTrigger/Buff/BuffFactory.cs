using System;
using System.Collections.Generic;

namespace SkillTrigger.Buff
{
    /// <summary>
    /// Makes the buff for a SkillEffect that reached a character (CharacterBaseCtrl.RPC_BuffAdd).
    /// Each buff class is named after its effect type (Haul → BuffHaul, Poison → BuffPoison ...).
    /// RemoveBuff is cleansing (BuffRemoveDebuff), and a type without a class of its own is a timed
    /// state (BuffJustTimer: stun, silence, shield, sprint ...).
    /// </summary>
    public static class BuffFactory
    {
        private static Dictionary<SkillEffectType, Type> _buffTypes = new Dictionary<SkillEffectType, Type>();

        public static BuffBase Create(SkillEffect effect, CharacterBaseCtrl owner, CharacterBaseCtrl attacker, string id)
        {
            BuffBase buff = (BuffBase)Activator.CreateInstance(GetBuffType(effect.effectType));
            buff.Init(owner, attacker, effect, id);
            return buff;
        }

        private static Type GetBuffType(SkillEffectType effectType)
        {
            Type type;
            if (!_buffTypes.TryGetValue(effectType, out type))
            {
                if (effectType == SkillEffectType.RemoveBuff)
                {
                    type = typeof(BuffRemoveDebuff);
                }
                else
                {
                    type = typeof(BuffBase).Assembly.GetType(typeof(BuffBase).Namespace + ".Buff" + effectType);
                    if (type == null || !typeof(BuffBase).IsAssignableFrom(type))
                    {
                        type = typeof(BuffJustTimer);
                    }
                }
                _buffTypes.Add(effectType, type);
            }
            return type;
        }
    }
}
