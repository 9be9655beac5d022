/*
 * Serializable data for a battle: a localized battle name and an ordered list of stages. Each
 * nested Stage holds ids, a star count, an icon and a name, and exposes them through read-only
 * properties. GetStage gives index-based access to the list.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class BattleStage
{
    [HideInInspector][SerializeField]
	private Jun_MultiLanguage m_name = new Jun_MultiLanguage();
	
	[HideInInspector][SerializeField]
	private List<Stage> m_stages = new List<Stage>();
	
	public string name
    {
        get { return m_name.ToString(); }
    }

    public int stageCount
    {
        get { return m_stages.Count; }
    }

    /// <summary>
    /// An index at or above stageCount returns null. A negative index reaches the List indexer,
    /// which throws ArgumentOutOfRangeException.
    /// </summary>
    public Stage GetStage( int index )
    {
        if (index < stageCount)
        {
            return m_stages[index];
        }
        return null;
    }
	
	[System.Serializable]
    public class Stage
    {
        [SerializeField]
        private int m_stageID;
		
		[SerializeField]
        private int m_id;
        
        [SerializeField]
        private int m_starCount;
        
        [SerializeField]
        private Sprite m_icon;
        
        [SerializeField]
        private Jun_MultiLanguage m_name;

        
        /// <summary>
        /// Not serialized. It caches the name getter's result and is reassigned only when the name
        /// matches one of the switch cases.
        /// </summary>
        private string m_C_name;
        
        public int stageID
        {
            get { return m_stageID; }
        }
		
		public int id
        {
            get { return m_id; }
        }
        
        public int starCount
        {
            get { return m_starCount; }
        }
        
        public Sprite icon
        {
            get { return m_icon; }
        }

        public string name
        {
            get
			{
				// Maps each listed rank string to a fixed replacement label. An unmatched string
				// leaves m_C_name as an earlier matching call set it, or null if nothing has
				// matched yet.
				switch (m_name.ToString())
				{
					case "Bronze Ⅰ":
					m_C_name = "青铜Ⅰ";
					break;
					case "Bronze Ⅱ":
					m_C_name = "青铜Ⅱ";
					break;
					case "Bronze Ⅲ":
					m_C_name = "青铜Ⅲ";
					break;
					case "Bronze Ⅳ":
					m_C_name = "青铜Ⅳ";
					break;
					case "Silver Ⅰ":
					m_C_name = "白银 Ⅰ";
					break;
					case "Silver Ⅱ":
					m_C_name = "白银Ⅱ";
					break;
					case "Silver Ⅲ":
					m_C_name = "白银Ⅲ";
					break;
					case "Silver Ⅳ":
					m_C_name = "白银Ⅳ";
					break;
					case "Gold Ⅰ":
					m_C_name = "黄金Ⅰ";
					break;
					case "Gold Ⅱ":
					m_C_name = "黄金Ⅱ";
					break;
					case "Gold Ⅲ":
					m_C_name = "黄金Ⅲ";
					break;
					case "Gold Ⅳ":
					m_C_name = "黄金Ⅳ";
					break;
					case "Gold Ⅴ":
					m_C_name = "黄金Ⅴ";
					break;
				}
				return m_C_name;
			}
        }
    }
}
