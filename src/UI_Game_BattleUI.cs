/*
 * In-battle HUD for two players. Start subscribes to the round and player-change events and sets
 * the names. Every frame, Update redraws the remaining count, both players' scores for the current
 * round, which panel comes first, and where the current-player highlight sits. The events mark
 * round trophies and play a turn label.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_Game_BattleUI : MonoBehaviour {

    public UI_Game_BattlePlayerUI mPlayerUI;
    public UI_Game_BattlePlayerUI aiPlayerUI;
    public Transform currentPlayerFlash;

    public Text setText;
    public Text setTime;
    public Text roundText;

    void Start()
    {
        if (GameController.instance == null)
            return;
        GameController.instance.onBattleRoundUpdate += OnRoundUpdate;
        GameController.instance.onPlayerChange += OnPlayerChanger;
        if (GameController.mPlayer!=null)
        {
            mPlayerUI.playerNameText.text = "Me";
        }
        if (GameController.oPlayer!=null)
        {
            aiPlayerUI.playerNameText.text = GameController.oPlayer.playerName;
        }
    }

    void Update()
    {
        //更改发射数来进行组的切换，以更新弹药数显示
        int maxNum = GameController.instance.gamingData.setFireCount/2+1;
        // Integer division lowers the count by one for every two shots in a set: 0 or 1 shots show
        // 5, 2 or 3 show 4, and 10 shows 0.
        setText.text = (6- maxNum).ToString();

        ShootingPlayer.RoundData mPlayerRoundData = GameController.mPlayer.GetRoundData(GameController.instance.gamingData.roundCount);
        int mscore = 0;
        // With no data for the round, the score stays 0 and the old text is kept.
        if (mPlayerRoundData != null)
        {
            mscore = mPlayerRoundData.score;
            mPlayerUI.scoreText.text = mscore.ToString();
        }

        ShootingPlayer.RoundData aiPlayerRoundData = GameController.oPlayer.GetRoundData(GameController.instance.gamingData.roundCount);
        int aiscore = 0;
        if (aiPlayerRoundData != null)
        {
            aiscore = aiPlayerRoundData.score;
            aiPlayerUI.scoreText.text = aiscore.ToString();
        }

        // The leader's panel is moved to first among its siblings; a tie puts this player's panel
        // first.
        if (aiscore > mscore)
        {
            aiPlayerUI.transform.SetSiblingIndex(0);
        }
        else
        {
            mPlayerUI.transform.SetSiblingIndex(0);
        }

        // The highlight follows the player whose turn it is.
        if (GameController.mPlayer==GameController.instance.gamingData.currentPlayer)
        {
            currentPlayerFlash.position = mPlayerUI.transform.position;
        }
        else
        {
            currentPlayerFlash.position = aiPlayerUI.transform.position;
        }
    }

    void OnRoundUpdate(int round)
    {
        ShootingPlayer.RoundData mRoundData = GameController.mPlayer.GetRoundData(round);
        ShootingPlayer.RoundData aiRoundData = GameController.oPlayer.GetRoundData(round);

        // Each side is checked separately, so both can be marked for the same round.
        if (mRoundData.isWin)
        {
            mPlayerUI.SetRoundWin(round);
        }

        if (aiRoundData.isWin)
        {
            aiPlayerUI.SetRoundWin(round);
        }
    }

    /// <summary>
    /// 显示轮到你啦
    /// </summary>
    /// <param name="changePlayer"></param>
    void OnPlayerChanger(ShootingPlayer changePlayer)
    {
        // The label shows the local player's turn text or the opponent's name with a turn suffix,
        // and its tween is replayed on every change.
        if (changePlayer == GameController.mPlayer)
        {
            roundText.text = "你的回合";
        }
        else
        {
            roundText.text = GameController.oPlayer.playerName + "'回合";
        }
        roundText.GetComponent<Cyvotor_TweenRuntime>().Play();
    }
}
