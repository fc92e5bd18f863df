using UnityEngine;

namespace Dogs.Procedural
{
    /// <summary>
    /// Put on each spawned dog, so a hit on it leads to what it is built from.
    /// </summary>
    public class Dog : MonoBehaviour
    {
        public DogData data;
    }
}
