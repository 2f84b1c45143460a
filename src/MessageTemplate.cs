using System.Collections.Generic;
using System.Text;

/// <summary>
/// Message table keyed by "group:name" strings, built once on the first lookup, like SoundTemplate.
/// The notify entries are the local notifications scheduled when the game goes to the background.
/// </summary>
public class MessageTemplate
{
    protected static Dictionary<string, MessageTemplate> msData = new Dictionary<string, MessageTemplate>();
    protected static bool msIsInit = false;
    public string key;
    public string Text;

    public static Dictionary<string, MessageTemplate> Dic()
    {
        if (!msIsInit)
        {
            msIsInit = true;
            MessageTemplate _temp = new MessageTemplate();
            _temp.key = "notify:nextday";
            _temp.Text = "Time slows down for you. Come back and clear the next level!";
            msData.Add(_temp.key, _temp);
            _temp = new MessageTemplate();
            _temp.key = "notify:thirdday";
            _temp.Text = "Your targets are waiting. One bullet, one shot: are you ready?";
            msData.Add(_temp.key, _temp);
            _temp = new MessageTemplate();
            _temp.key = "notify:fourthday";
            _temp.Text = "New levels need a sharp shooter. Jump back in!";
            msData.Add(_temp.key, _temp);
        }
        return msData;
    }

    /// <summary>
    /// Joins the arguments with ":"; unknown keys give null.
    /// </summary>
    public static MessageTemplate Tem(params object[] keys)
    {
        Dic();
        StringBuilder stringBuilder = new StringBuilder(keys[0].ToString());
        for (int index = 1; index < keys.Length; ++index)
        {
            stringBuilder.Append(":").Append(keys[index].ToString());
        }

        return !msData.TryGetValue(stringBuilder.ToString(), out MessageTemplate messageTemplate) ? null : messageTemplate;
    }
}
