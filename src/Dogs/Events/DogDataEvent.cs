using System;
using UnityEngine.Events;

namespace Dogs.Events
{
    [Serializable]
    public class DogDataEvent : UnityEvent<Dogs.Procedural.DogData> { }
}
