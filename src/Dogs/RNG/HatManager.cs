/*
 * Holds every hat and the list of unlocked ones. GetRandomHat picks uniformly among the unlocked
 * hats and returns null while none are unlocked.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Dogs.RNG
{
    [CreateAssetMenu(fileName = "HatsManager", menuName = "ScriptableObjects/Hats/HatsManager")]
    public class HatManager : ScriptableObject
    {
        public List<Hat> unlockedHats = new List<Hat>();
        public Hat[] hats;

        public Hat GetRandomHat()
        {
            if (unlockedHats.Count == 0)
                return null;

            return unlockedHats[Random.Range(0, unlockedHats.Count)];
        }
    }
}
