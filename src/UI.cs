using UnityEngine;
using UnityEngine.UI;

public class UI : MonoBehaviour
{
    public void Clicked()
    {
        // A new event instance is created on every click and released once started, so it frees
        // itself when the sound ends; parameter 1 selects the click variant.
        clickInstance = FMODUnity.RuntimeManager.CreateInstance(clickButton);
        clickInstance.setParameterByName("waitForClick", 1);
        clickInstance.start();
        clickInstance.release();
    }
    private FMOD.Studio.EventInstance clickInstance;
    [FMODUnity.EventRef]
    private string clickButton = "{56d899e8-a663-4529-b701-6e5aa7131c72}";
}
