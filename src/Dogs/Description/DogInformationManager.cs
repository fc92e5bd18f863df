/*
 * Holds a pool of descriptions. GetRandomDescription picks one uniformly, and an empty array makes
 * the index out of range.
 */
using UnityEngine;

namespace Dogs.Description
{
    [CreateAssetMenu(fileName = "DescriptionManager", menuName = "ScriptableObjects/Dogs/DescriptionManager")]
    public class DogInformationManager : ScriptableObject
    {
        public DogDescription[] descriptions;

        public DogDescription GetRandomDescription()
        {
            return descriptions[Random.Range(0, descriptions.Length)];
        }
    }
}
