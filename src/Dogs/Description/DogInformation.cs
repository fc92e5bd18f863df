/*
 * Data asset grouping a dog's name, two sprites and its description assets.
 */
using UnityEngine;

namespace Dogs.Description
{
    public class DogInformation : ScriptableObject
    {
        public Sprite image;
        public Sprite image2;
        public DogDescription[] descriptions;
        public string dogName = "";
    }
}
