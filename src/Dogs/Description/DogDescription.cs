/*
 * Asset holding one line of descriptive text about a dog.
 */
using UnityEngine;

namespace Dogs.Description
{
    [CreateAssetMenu(fileName = "Description", menuName = "ScriptableObjects/Dogs/Description")]
    public class DogDescription : ScriptableObject 
    {
        public string description = "";
    }
}
