/*
 * Asset pairing the prefab for one dog body part with its part name.
 */
using UnityEngine;

namespace Dogs.Procedural
{
    [CreateAssetMenu(fileName = "BodyPart", menuName = "ScriptableObjects/Dogs/BodyPart")]
    public class BodyPart : ScriptableObject
    {
        public GameObject prefab;
        public string partName = "";
    }
}
