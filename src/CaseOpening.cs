/*
 * Spends casePrice from the shared MoneyData to unlock one random Hat that is not yet purchased,
 * then shows its model and a status message for three seconds. OpenCase rebuilds the candidate
 * list on each call, so hats already marked isPurchased are not offered again. While the message
 * or the model is on screen, the two coroutines keep the buy button disabled. Every outcome plays
 * the same FMOD event, and a different waitForClick value selects the sound.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Dogs.RNG;

public class CaseOpening : MonoBehaviour
{
    private FMOD.Studio.EventInstance purchaseInstance;

    public MoneyData Money;
    public HatManager HatsManager;
    public TMP_Text hatStatusText;
    public GameObject clone;
    public Transform unboxingPosition;
    public Button buyButton;

    public List<Hat> unlockableHats;

    public int casePrice;

    public void OpenCase()
    {
        unlockableHats = new List<Hat>();

        // The balance is checked here but only deducted below when at least one hat remains, so an
        // exhausted pool costs nothing.
        if (Money.moneyAmount >= casePrice)
        {
            for (int i = 0; i < HatsManager.hats.Length; i++)
            {
                if (HatsManager.hats[i].isPurchased == false)
                {
                    unlockableHats.Add(HatsManager.hats[i]);
                }
            }

            if(unlockableHats.Count > 0)
            {
                Money.moneyAmount -= casePrice;
                // Integer Random.Range excludes the upper bound, so rand is a valid index; three
                // candidates give 0, 1 or 2.
                int rand = Random.Range(0, unlockableHats.Count);
                unlockableHats[rand].isPurchased = true;
                HatsManager.unlockedHats.Add(unlockableHats[rand]);
                // The model is parented to unboxingPosition and scaled up 50 times. clone keeps
                // the reference so DestroyClone can remove it later.
                clone = Instantiate(unlockableHats[rand].prefab, unboxingPosition);
                clone.transform.localScale = new Vector3(50, 50, 50);

                hatStatusText.gameObject.SetActive(true);
                hatStatusText.text = "You got a " + unlockableHats[rand].name + "!";
                StartCoroutine(DisableText());
                StartCoroutine(DestroyClone());

                unlockableHats = null;


                // Releasing right after start lets FMOD free the instance when the sound ends. The
                // value here is 2, and both refusals below use 3.
                purchaseInstance = FMODUnity.RuntimeManager.CreateInstance(clickButton);
                purchaseInstance.setParameterByName("waitForClick", 2);
                purchaseInstance.start();
                purchaseInstance.release();
            }
            else
            {
                hatStatusText.gameObject.SetActive(true);
                hatStatusText.text = "No more hats to purchase!";
                StartCoroutine(DisableText());

                purchaseInstance = FMODUnity.RuntimeManager.CreateInstance(clickButton);
                purchaseInstance.setParameterByName("waitForClick", 3);
                purchaseInstance.start();
                purchaseInstance.release();
            }
        }
        else
        {
            hatStatusText.gameObject.SetActive(true);
            hatStatusText.text = "Not enough Money!";
            StartCoroutine(DisableText());

            purchaseInstance = FMODUnity.RuntimeManager.CreateInstance(clickButton);
            purchaseInstance.setParameterByName("waitForClick", 3);
            purchaseInstance.start();
            purchaseInstance.release();
        }
    }

    private IEnumerator DisableText()
    {
        buyButton.interactable = false;
        yield return new WaitForSeconds(3);
        hatStatusText.gameObject.SetActive(false);
        buyButton.interactable = true;
    }

    /// <summary>
    /// Removes whatever clone holds when the wait ends, then clears the reference.
    /// </summary>
    private IEnumerator DestroyClone()
    {
        buyButton.interactable = false;
        yield return new WaitForSeconds(3);
        Destroy(clone);
        clone = null;
        buyButton.interactable = true;
    }

    [FMODUnity.EventRef]
    private string clickButton = "{56d899e8-a663-4529-b701-6e5aa7131c72}";
}
