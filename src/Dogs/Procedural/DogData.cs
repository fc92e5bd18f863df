/*
 * Describes one dog as its information asset plus one BodyPart for each slot: ears, head, body,
 * tail, front legs, back legs and collar.
 */
using UnityEngine;

namespace Dogs.Procedural
{
    [CreateAssetMenu(fileName = "Dog", menuName = "ScriptableObjects/Dogs/Dog")]
    public class DogData : ScriptableObject
    {
        public Dogs.Description.DogInformation information;
        public BodyPart ears;
        public BodyPart head;
        public BodyPart body;
        public BodyPart tail;
        public BodyPart frontLegs;
        public BodyPart backLegs;
        public BodyPart collar;
    }
}
