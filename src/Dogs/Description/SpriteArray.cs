/*
 * Wraps a sprite array. GetRandomValue returns a uniform element, since integer Random.Range
 * excludes values.Length.
 */
using UnityEngine;

namespace Dogs.Description
{
    [CreateAssetMenu(fileName = "SpriteArray", menuName = "ScriptableObjects/Data/SpriteArray")]
    public class SpriteArray : ScriptableObject
    {
        public Sprite[] values;

        public Sprite GetRandomValue()
        {
            return values[Random.Range(0, values.Length)];
        }
    }
}
