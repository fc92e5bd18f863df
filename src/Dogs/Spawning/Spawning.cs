/*
 * Shuffles the spawn points into a random order and raises onSpawn once with each point's
 * position. RandomisePoints draws from a copy without replacement and writes the picks back into
 * the same array, so each entry is used exactly once per call.
 */
using System.Collections.Generic;
using Dogs.Events;
using UnityEngine;

namespace Dogs.Spawning
{
    public class Spawning : MonoBehaviour
    {
        [SerializeField]
        private Transform[] spawnPoints;

        [Space]
        [SerializeField]
        private Vector3Event onSpawn;

        public void InvokeSpawning()
        {
            spawnPoints = RandomisePoints(spawnPoints);
            for (int i = 0; i < spawnPoints.Length; i++)
            {
                onSpawn?.Invoke(spawnPoints[i].position);
            }
        }

        private Transform[] RandomisePoints(Transform[] points)
        {
            List<Transform> list = new List<Transform>(points);

            for (int i = 0; i < points.Length; i++)
            {
                Transform point = list[Random.Range(0, list.Count)];
                points[i] = point;
                list.Remove(point);
            }

            return points;
        }
    }

}
