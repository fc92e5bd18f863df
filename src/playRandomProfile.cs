/*
 * On Start, plays the profile FMOD event at this object's position with selectProfile set to a
 * random integer from 0 to 8. The instance is released at once, so FMOD frees it after playback.
 */
using UnityEngine;


public class playRandomProfile : MonoBehaviour
{
    private FMOD.Studio.EventInstance profileInstance;

    void Start()
    {
        profileInstance = FMODUnity.RuntimeManager.CreateInstance(profiles);
        profileInstance.set3DAttributes(FMODUnity.RuntimeUtils.To3DAttributes(gameObject));
        profileInstance.setParameterByName("selectProfile", Random.Range(0, 9));
        profileInstance.start();
        profileInstance.release();
        

    }

    [FMODUnity.EventRef]
    private string profiles = "{e16010de-6b68-423c-9bd7-3f283068c169}";


}
