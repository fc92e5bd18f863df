/*
 * Shared money asset. CreateReward draws a reward of 7 to 11 (integer upper bound excluded), and
 * AddingCash adds it to the balance.
 */
using UnityEngine;


[CreateAssetMenu(fileName = "Money", menuName = "ScriptableObjects/Player/Money")]
public class MoneyData : ScriptableObject
{
    public int moneyAmount;
    public int moneyReward;

    public void CreateReward()
    {
        moneyReward = Random.Range(7, 12);
    }    

    public void AddingCash()
    {
        moneyAmount += moneyReward;
    }
}
