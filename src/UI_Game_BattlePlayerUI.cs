/*
 * Panel for one battle player; SetRoundWin turns the trophy for a round yellow and ignores rounds
 * past the end of the trophy array.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_Game_BattlePlayerUI : MonoBehaviour
{

    public Image playerIcon;
    public Image[] trophys;
    public Text playerNameText;
    public Text scoreText;
    
    public void SetRoundWin(int round)
    {
        if (round < trophys.Length)
        {
            trophys[round].color = Color.yellow;
        }
    }
}
