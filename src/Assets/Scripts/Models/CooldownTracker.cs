/*
 * Tracks remaining cooldown time per object key. Use sets or resets a key's time, and
 * DecreaseCooldowns subtracts the same amount from every key.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Assets.Scripts.Models
{
    public class CooldownTracker
    {
        public Dictionary<object, float> cooldowns;

        public CooldownTracker()
        {
            cooldowns = new Dictionary<object, float>();
        }

        public void DecreaseCooldowns(float amount)
        {
            // Copies the keys first, because assigning through the indexer while enumerating Keys
            // would invalidate the enumerator.
            var keys = cooldowns.Keys.ToList();
            foreach (var key in keys)
            {
                cooldowns[key] -= amount;
            }
        }

        public void Use(object obj, float cooldown)
        {
            if (cooldowns.ContainsKey(obj))
            {
                cooldowns[obj] = cooldown;
            }
            else
            {
                cooldowns.Add(obj, cooldown);
            }
        }

        public bool IsOnCooldown(object obj)
        {
            if (cooldowns.ContainsKey(obj))
            {
                // Entries are never removed, and a key counts as cooling down while its value is
                // at least zero. Use(x, 1) followed by DecreaseCooldowns(1) leaves 0, which is
                // still on cooldown.
                return cooldowns[obj] >= 0;
            }
            return false;
        }
    }
}
