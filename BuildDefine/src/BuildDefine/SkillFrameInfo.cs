/*
 * Holds the settings for one skill frame as plain public fields with no behaviour of their own.
 * The field initializers supply the defaults for a newly constructed instance.
 */
using System;
using UnityEngine;

namespace BuildDefine
{
    /// <summary>
    /// Serializable lets Unity serialize these public fields along with any object that holds this
    /// class.
    /// </summary>
    [Serializable]
    public class SkillFrameInfo
    {
        public float time;
        public float revert_time;
        public float slow_speed;
        public float attackerEffectDestroyDistance = 0.1f;
        public string attacker_bone_name = string.Empty;
        public string attackerEffect;
        public float attackerEffectSpeed;
        public bool isAttachToRole;
        public string hitEffect;
        public bool hitIsAttachToRole;
        public Vector3 attackerPostion = Vector3.zero;
        public bool isDirect = true;
        public bool showHitAnim;
        public bool showLianji;
        public string HitAnim;
        public WoundType WoundType;
        public string camShockAnimName;
    }
}
