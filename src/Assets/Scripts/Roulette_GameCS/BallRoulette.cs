/*
 * Ends a roulette spin when the ball touches the collider of the chosen number. It stops the
 * wheel, attaches the ball to that slot, starts the result blink, and sends the game into either
 * the win flow or the loss sound. Half a second later, WaitForNextSpin clears lost bets, reopens
 * betting, offers a rebet when a total was staked, and zeroes the total.
 */
using UnityEngine;
using UnityEngine.UI;

public class BallRoulette : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Both conditions are needed: the spin must be running, and the collider must be the one
        // for GetNumberToStop. Other slots the ball passes over are ignored.
        if ((RouletteGM.Instance.RotateStart == true)&& (collision.gameObject.name == RouletteGM.Instance.NumberColliders[RouletteGM.Instance.GetNumberToStop].gameObject.name))
        {
            SoundManager.Instance.BallSoundPlay();
            // Clearing RotateStart first means this block runs only once per spin.
            RouletteGM.Instance.RotateStart = false;
            RouletteGM.Instance.WheelAnimation.speed = 0;
            RouletteGM.Instance.TargetPointAnimation.speed = 0;
            RouletteGM.Instance.TargetPointAnimation.enabled=false;
            // Parenting the ball to the slot and zeroing its local position keeps it centred on
            // that number.
            gameObject.transform.parent = RouletteGM.Instance.NumberColliders[RouletteGM.Instance.GetNumberToStop].transform;
            gameObject.transform.localPosition = new Vector3(0, 0, 0);
            BetsystemR.Instance.ResultAnimationStart(RouletteGM.Instance.GetNumberToStop);
            RouletteGM.Instance.CenterImage.GetComponent<Animator>().enabled = false;
            // Invoke finds the method by its name as a string, so renaming WaitForNextSpin would
            // silently break the delay.
            Invoke("WaitForNextSpin",.5f);
            if( !RouletteGM.Instance.TakeAniStart)
            {
                if(RouletteGM.Instance.WinAmount > 0)
                {
                    RouletteGM.Instance.TakeAniStart = true;
                    // Betting stays closed while the win amount is being taken.
                    RouletteGM.Instance.closeBetTime = true;
                    RouletteGM.Instance.WinAmountUpdate();
                    SoundManager.Instance.WinSoundRoullet();
                }
                else
                {
                    SoundManager.Instance.FunTargetLossSound();
                }
            }
        }
    }
    public void WaitForNextSpin()
    {
        // Bets are cleared without refund only when nothing was won and no take animation is
        // running.
        if (RouletteGM.Instance.WinAmount == 0 && !RouletteGM.Instance.TakeAniStart)    
        {
            RouletteGM.Instance.OKBETCLICK = false;
            BetsystemR.Instance.BetReset(false);
        }
        
        RouletteGM.Instance.AfterCompleteRotation();
        RouletteGM.Instance.closeBetTime = false;
        if(RouletteGM.Instance.ReplaceBetCoins.Length != 0)
        {
            // Rebet is offered only when stored coins exist and something was staked. Otherwise
            // the stored coins are dropped and the OK button comes back.
            if (RouletteGM.Instance.TotalAountOfBet > 0)
            {
                RouletteGM.Instance.ReplaceBetButton.gameObject.SetActive(true);
                RouletteGM.Instance.OkBet.gameObject.SetActive(false);
                RouletteGM.Instance.replaceAniStart = true;
            }
            else
            {
                RouletteGM.Instance.ReplaceBetCoins = new GameObject[0];
                RouletteGM.Instance.ReplaceBetButton.gameObject.SetActive(false);
                RouletteGM.Instance.OkBet.gameObject.SetActive(true);
            }
            
        }        
        // The total is zeroed after the rebet check above, because that check reads it.
        RouletteGM.Instance.TotalAountOfBet = 0;
        RouletteGM.Instance.TotalUpdate();

    }
}
