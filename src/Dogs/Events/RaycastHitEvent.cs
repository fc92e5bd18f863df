using System;
using UnityEngine.Events;

namespace Dogs.Events
{
    [Serializable]
    public class RaycastHitEvent : UnityEvent<UnityEngine.RaycastHit> { }
}
