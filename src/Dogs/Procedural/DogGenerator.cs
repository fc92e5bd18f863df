using System.Collections.Generic;
using Dogs.Description;
using Dogs.Events;
using UnityEngine;

namespace Dogs.Procedural
{
    public class DogGenerator : MonoBehaviour
    {
        [SerializeField]
        private GameObject dogPrefab;

        [Header("Body Parts")]
        [SerializeField]
        private BodyPart[] ears;
        [SerializeField]
        private BodyPart[] heads;
        [SerializeField]
        private BodyPart[] bodies;
        [SerializeField]
        private BodyPart[] tails;
        [SerializeField]
        private BodyPart[] frontLegs;
        [SerializeField]
        private BodyPart[] backLegs;
        [SerializeField]
        private BodyPart[] collars;

        [Header("Information")]
        [SerializeField]
        private StringArray names;
        [SerializeField]
        private SpriteArray images;
        [SerializeField]
        private DogInformationManager descriptions;

        [Space]
        [SerializeField]
        private DogDataEvent onMainDog;

        private List<GameObject> dogs = new List<GameObject>();
        private DogData mainDog;

        /// <summary>
        /// The first dog after ClearDogs is the wanted one; every later dog is drawn again until
        /// it can be told apart from it.
        /// </summary>
        public void SpawnDog(Vector3 position)
        {
            DogData data = CreateDogData();
            while (mainDog && Tools.DogTools.IsDuplicated(data, mainDog))
            {
                data = CreateDogData();
            }

            BuildDog(data, position);

            if (!mainDog)
            {
                mainDog = data;
                onMainDog?.Invoke(data);
            }
        }

        public void ClearDogs()
        {
            foreach (GameObject dog in dogs)
            {
                Destroy(dog);
            }
            dogs.Clear();
            mainDog = null;
        }

        private DogData CreateDogData()
        {
            DogData data = ScriptableObject.CreateInstance<DogData>();
            data.ears = GetRandomPart(ears);
            data.head = GetRandomPart(heads);
            data.body = GetRandomPart(bodies);
            data.tail = GetRandomPart(tails);
            data.frontLegs = GetRandomPart(frontLegs);
            data.backLegs = GetRandomPart(backLegs);
            data.collar = GetRandomPart(collars);

            data.information = ScriptableObject.CreateInstance<DogInformation>();
            data.information.dogName = names.GetRandomValue();
            data.information.image = images.GetRandomValue();
            data.information.image2 = images.GetRandomValue();
            data.information.descriptions = new DogDescription[] { descriptions.GetRandomDescription(), descriptions.GetRandomDescription() };

            return data;
        }

        private BodyPart GetRandomPart(BodyPart[] parts)
        {
            return parts[Random.Range(0, parts.Length)];
        }

        /// <summary>
        /// The body goes under the dog's root; every other part sits at its point of the body.
        /// </summary>
        private void BuildDog(DogData data, Vector3 position)
        {
            GameObject dog = Instantiate(dogPrefab, position, Quaternion.identity, transform);
            BodyConnections connections = SpawnPart(data.body, dog.transform).GetComponent<BodyConnections>();

            foreach (Transform ear in connections.earPosition)
            {
                SpawnPart(data.ears, ear);
            }
            SpawnPart(data.head, connections.headPosition);
            SpawnPart(data.tail, connections.tailPosition);
            SpawnPart(data.collar, connections.collarPosition);
            foreach (Transform leg in connections.frontLegs)
            {
                SpawnPart(data.frontLegs, leg);
            }
            foreach (Transform leg in connections.backLegs)
            {
                SpawnPart(data.backLegs, leg);
            }

            dog.AddComponent<Dog>().data = data;
            dogs.Add(dog);
        }

        private GameObject SpawnPart(BodyPart part, Transform point)
        {
            GameObject go = Instantiate(part.prefab, point);
            go.name = part.partName;
            return go;
        }
    }
}
