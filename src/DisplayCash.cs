using UnityEngine;
using TMPro;

public class DisplayCash : MonoBehaviour
{
    public MoneyData Money;

    // Update is called once per frame
    void Update()
    {
        // Rebuilt every frame from the shared money asset, so any change to moneyAmount shows at
        // once.
        this.gameObject.GetComponent<TMP_Text>().text = "£" + Money.moneyAmount.ToString();
    }
}
