/*
 * Match panel that shows both player names and the elapsed matching time. The searching indicator
 * starts hidden and is toggled by Matching and Matched.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_Battle_MatchPlayerUI : MonoBehaviour {
    public Image mPlayerIcon;
    public Text mPlayerName;
    public Image oPlayerIcon;
    public Text oPlayerName;
    public Text matchTimeText;

    public GameObject matchingUI;

    int matchTime;

	// Use this for initialization
	void Start () {
        matchingUI.SetActive(false);
    }

    public void SetMatchTime(int setTime)
    {
        matchTime = setTime;
        matchTimeText.text = Cyvotor_Tools.TimeString(matchTime, 2);
    }

    public void SetMPlayerData(ShootingPlayer data)
    {
        // Shows a fixed label for the local player; data is not read.
        mPlayerName.text = "我自己...";
    }

    public void SetOPlayerData(ShootingPlayer data)
    {
        oPlayerName.text = data.playerName;
    }

    public void Matching()
    {
        matchingUI.SetActive(true);
    }

    public void Matched()
    {
        matchingUI.SetActive(false);
    }
}
