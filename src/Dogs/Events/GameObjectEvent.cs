using System;
using UnityEngine.Events;

namespace Dogs.Events
{
    [Serializable]
    public class GameObjectEvent : UnityEvent<UnityEngine.GameObject> { }
}
