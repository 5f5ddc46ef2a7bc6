namespace SkillTrigger.Buff
{
    /// <summary>
    /// The buffs' names of the playerStateNum slots. Where a buff state is one that PlayerCtrl
    /// reads, it shares the slot of that global PlayerState.
    /// </summary>
    public static class PlayerState
    {
        public enum Type
        {
            /// <summary>
            /// Invincible buff: the global PlayerState.Invincible.
            /// </summary>
            BeInvincibleAndSuckBlood = (int)global::PlayerState.Invincible,
            /// <summary>
            /// Invisible buff: PlayerState.Invisible.
            /// </summary>
            CanNotBeLock = (int)global::PlayerState.Invisible,
            ReflectShoot = (int)global::PlayerState.ReflectBullet,
            ReflectAny = (int)global::PlayerState.SuperReflectBullet,
            /// <summary>
            /// Silent buff: PlayerState.Silent.
            /// </summary>
            NormalSkillCanNotUse = (int)global::PlayerState.Silent,
            /// <summary>
            /// Freeze buff: PlayerState.Freeze.
            /// </summary>
            BanSkill = (int)global::PlayerState.Freeze,
            /// <summary>
            /// Vacuum buff: PlayerState.Translucent.
            /// </summary>
            BePulling = (int)global::PlayerState.Translucent,
            /// <summary>
            /// RecoverHP buff: PlayerState.RecoverHP.
            /// </summary>
            StateNotBlultTreat = (int)global::PlayerState.RecoverHP,
            /// <summary>
            /// Shield: no damage.
            /// </summary>
            BeInvincible = 17,
            /// <summary>
            /// STOP: no attacks.
            /// </summary>
            ForbidAttack = 18,
            /// <summary>
            /// Athanasy: health does not drop below 1.
            /// </summary>
            WaitZeroHp = 21,
            /// <summary>
            /// Imprison: no walking.
            /// </summary>
            StateImprisoned = 22,
            /// <summary>
            /// ImmuneDeBuff: debuffs are refused.
            /// </summary>
            ImmuneControl = 23,
            StateLeaped = 24,
            LifeAll = 26,
            InvisibleRole = 27,
            /// <summary>
            /// No walking, no attacks.
            /// </summary>
            Stun = 28,
            /// <summary>
            /// Function (rune) skills blocked.
            /// </summary>
            FunctionSkillCanNotUse = 29,
            StateMaxHealthUp = 32,
        }
    }
}
