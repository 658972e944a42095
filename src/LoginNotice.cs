using UnityEngine;

/// <summary>
/// The login notice UILoginNotice shows: the text of the notice setting (Config/Notice.txt).
/// </summary>
public class LoginNotice
{
    const string m_noticePath = "Config/Notice";

    /// <summary>
    /// The notice text, read from the setting on each use.
    /// </summary>
    public string Notice
    {
        get
        {
            TextAsset notice = Resources.Load<TextAsset>(m_noticePath);
            return notice.text;
        }
    }
}
