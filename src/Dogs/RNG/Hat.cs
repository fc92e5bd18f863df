/*
 * Asset for one hat: its prefab, a placement offset and whether it has been purchased.
 */
using UnityEngine;

namespace Dogs.RNG
{
    [CreateAssetMenu(fileName = "Hat", menuName = "ScriptableObjects/Hats/Hat")]
    public class Hat : ScriptableObject
    {
        public bool isPurchased = false;

        public GameObject prefab;
        public Vector3 offset = Vector3.zero;
    }
}
