/*
 * Result screen for a battle. Show reads both players' results for rounds 0 to 2 from
 * GameController, marks each round win on that player's panel, and shows the win count as
 * mine:theirs. The player with more wins gets the flash and win badge moved onto their panel, and
 * the title is set to match. Equal counts hide both and show a draw title.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UI_Game_BattleCompleteUI : MonoBehaviour
{
    public UI_Game_BattlePlayerUI mPlayerUI;
    public UI_Game_BattlePlayerUI oPlayerUI;
    public Text titleText;
    public Text scoreText;
    public GameObject flash;
    public GameObject winUI;

    public void Show()
    {
        int mscore = 0;
        int oscore = 0;
        for (int i = 0; i < 3; i++)
        {
            ShootingPlayer.RoundData m_RoundData = GameController.mPlayer.GetRoundData(i);
            ShootingPlayer.RoundData o_RoundData = GameController.oPlayer.GetRoundData(i);
            mPlayerUI.playerNameText.text = "Me";
            oPlayerUI.playerNameText.text = GameController.oPlayer.playerName;
            if (m_RoundData.isWin)
            {
                mPlayerUI.SetRoundWin(i);
                mscore++;
            }
            if (o_RoundData.isWin)
            {
                oPlayerUI.SetRoundWin(i);
                oscore++;
            }
        }
        scoreText.text = mscore+":"+oscore;

        if (mscore!=oscore)
        {
            flash.SetActive(true);
            winUI.SetActive(true);
            if (mscore>oscore)
            {
                winUI.transform.position = flash.transform.position = mPlayerUI.transform.position;
                titleText.text = "YOU WIN!";
            }
            else
            {
                winUI.transform.position = flash.transform.position = oPlayerUI.transform.position;
                titleText.text = "YOU LOSE!";
            }
        }
        else
        {
            flash.SetActive(false);
            winUI.SetActive(false);
            titleText.text = "LEVEL THE SCORE";
        }
    }
}
