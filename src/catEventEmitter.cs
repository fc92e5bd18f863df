/*
 * Plays the easter-egg FMOD event once as soon as the object awakes.
 */
using UnityEngine;

public class catEventEmitter : MonoBehaviour
{
    private void Awake()
    {
        FMODUnity.RuntimeManager.PlayOneShot(easterEgg);
    }

    [FMODUnity.EventRef]
    private string easterEgg = "{6ded00a2-5bdd-4bdd-aed1-17318eb8036d}";
}
