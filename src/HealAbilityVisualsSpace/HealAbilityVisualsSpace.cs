/*
 * Two callback signatures: a parameterless void button hit, and a parameterless bool check.
 */
using UnityEngine;

namespace HealAbilityVisualsSpace {
    public delegate void HealButtonHitDelegate();
    public delegate bool CanUseDelegate();
}
