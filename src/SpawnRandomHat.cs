/*
 * On Start, rolls catChance for the cat hat and, failing that, spawnChance for a random unlocked
 * hat. The component removes itself when no hat is placed. With the defaults, any hat appears with
 * chance 0.05 + 0.95 × 0.3 ≈ 0.34.
 */
using Dogs.RNG;
using UnityEngine;

public class SpawnRandomHat : MonoBehaviour
{
    [SerializeField]
    private HatManager allHats;
    private Hat currentHat;
    [SerializeField]
    private Hat catHat;

    [SerializeField]
    [Range(0f, 1f)]
    private float catChance = 0.05f;
    [SerializeField]
    [Range(0f, 1f)]
    private float spawnChance = 0.3f;
    [SerializeField]
    private Vector3 offset;

    private void Start()
    {
        if(CanSpawnHat(catChance))
        {
            SpawnHat(catHat);
            return;
        } else if(CanSpawnHat(spawnChance)) {
            currentHat = allHats.GetRandomHat();
            if (!currentHat)
            {
                Destroy(this);
                return;
            }
            SpawnHat(currentHat);
        }
        else
        {
            Destroy(this);
        }
    }

    private bool CanSpawnHat(float chance) => Random.Range(0f, 1f) <= chance;

    private void SpawnHat(Hat hat)
    {
        // The hat is parented here at this position plus both offsets, then turned to share this
        // object's facing.
        GameObject hatGO = Instantiate(hat.prefab, transform.position + hat.offset + offset, Quaternion.identity, transform);
        hatGO.transform.forward = transform.forward;
    }
}
