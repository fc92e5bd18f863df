/*
 * Holds the anchor transforms on a dog body where the ears, head, tail, collar, front legs and
 * back legs attach.
 */
using UnityEngine;

namespace Dogs.Procedural
{
    public class BodyConnections : MonoBehaviour
    {
        [Header("Body Positions")]
        public Transform[] earPosition;
        public Transform headPosition;
        public Transform tailPosition;
        public Transform collarPosition;
        public Transform[] frontLegs;
        public Transform[] backLegs;
    }
}
