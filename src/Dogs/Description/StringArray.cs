/*
 * Wraps a string array. GetRandomValue returns a uniform element, since integer Random.Range
 * excludes values.Length.
 */
using UnityEngine;

namespace Dogs.Description
{
    [CreateAssetMenu(fileName = "StringArray", menuName = "ScriptableObjects/Data/StringArray")]
    public class StringArray : ScriptableObject
    {
        public string[] values;

        public string GetRandomValue()
        {
            return values[Random.Range(0, values.Length)];
        }
    }
}
