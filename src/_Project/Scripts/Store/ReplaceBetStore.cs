/*
 * Places a stored bet again by briefly setting the shared chip prefab and amount, then asking the
 * target BetButtonsR to add a chip.
 */
using UnityEngine;
using UnityEngine.UI;

public class ReplaceBetStore : MonoBehaviour
{

    public GameObject CurrentOBjects;
    public GameObject Prefeb;

    public float Amount;
  
    public void ReplaceBetClick()
    {

        BetsystemR.Instance.CurrentCoinSelect = Prefeb;
        BetsystemR.Instance.CurrentBetAmount =(int)Amount;
        CurrentOBjects.GetComponent<BetButtonsR>().BetAddclick();


        // The selection is cleared afterwards, so later table clicks do not reuse this chip.
        BetsystemR.Instance.CurrentCoinSelect = null;
        BetsystemR.Instance.CurrentBetAmount = 0;

        for (int i = 0; i < BetsystemR.Instance.selectButtons.Length; i++)
        {
            BetsystemR.Instance.selectButtons[i].SetActive(false);
        }
    }
}
