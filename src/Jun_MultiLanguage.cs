/// <summary>
/// 多语言文本
/// </summary>
[System.Serializable]
public class Jun_MultiLanguage
{
    public string text;

    /// <summary>
    /// Returns the single stored text as is; no language is chosen here.
    /// </summary>
    public override string ToString()
    {
        return text;
    }
}
