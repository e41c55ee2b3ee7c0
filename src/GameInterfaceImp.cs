/*
 * AddCoins grants a reward, and what it does depends on the active scene. Outside the Garage scene
 * the coins argument is unused: it re-enables the countdown and car audio, hides the overview
 * panel and continues the game. In Garage, the isGetCoins flag chooses between the coins and one
 * ticket.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;
using UnityEngine.Advertisements;

public class GameInterfaceImp : GameInterface {

    public override void AddCoins(int coins) {
        if (SceneManager.GetActiveScene().name != "Garage") {
            GamePlay.Instance.countDown.enabled = true;
            GameMgr.Instance.lineCarControl.lineCarAudio.source.enabled = true;
            GameMgr.Instance.GamePause(true);
            OverViewPresenter.Instance.HidePanel();
            GameMgr.Instance.ContinueGame();
        } else {
            // Both branches show a tip and refresh the car and map views, so their displayed
            // totals match PlayerManager.
            if (GameMgr.Instance.isGetCoins) {
                PlayerManager.Instance.AddCoins(coins);
                TipViewPresenter.Instance.UpdateTipMessage("Got " + coins + " Coins.");
                CarsViewPresenter.Instance.UpdateCoin();
                MapViewPresenter.Instance.UpdateCoins();
            } else {
                PlayerManager.Instance.AddTickets(1);
                TipViewPresenter.Instance.UpdateTipMessage("Got " + 1 + " Ticket.");
                CarsViewPresenter.Instance.UpdateTickets();
                MapViewPresenter.Instance.UpdateTickets();
            }
        }

    }

}
