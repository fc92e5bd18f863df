using System;
using UnityEngine.Events;

namespace Dogs.Events
{
    [Serializable]
    public class Vector3Event : UnityEvent<UnityEngine.Vector3> { }
}
