/*
 * Writes the dog name from a DogData's information asset into the poster text.
 */
using TMPro;
using UnityEngine;

namespace Dogs.Description
{
    public class PosterData : MonoBehaviour
    {
        [SerializeField]
        private TMP_Text text;

        public void UpdatePoster(Dogs.Procedural.DogData data)
        {
            text.text = data.information.dogName;
        }
    }
}
