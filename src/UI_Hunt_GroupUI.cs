using UnityEngine;
using UnityEngine.UI;


//组物体UI
public class UI_Hunt_GroupUI : MonoBehaviour 
{
    //组ID
    private int m_id;

    /// <summary>
    /// Read-only; the number is set from outside through SetGroupID.
    /// </summary>
    public int groupID
    {
        get { return m_id; }
    }

	// Use this for initialization
	void Start () 
    {
		
	}
	
	// Update is called once per frame
	void Update () 
    {
		
	}

    /// <summary>
    /// 设置组ID
    /// </summary>
    /// <param name="id"></param>
    public void SetGroupID(int id)
    {
        // UI_HuntUI sets this to the group's index in the level manager.
        m_id = id;
    }
}
