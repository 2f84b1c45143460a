/*
 * Holds a fixed sound-settings table keyed by strings such as "Common:button", built lazily in a
 * shared static dictionary. Dic fills the table on its first call and returns it on every call.
 * Lis and Tem both call Dic first, so either of them can be the first access. Tem finds one entry
 * by joining its key parts with colons, while Lis returns every entry whose key begins with the
 * given parts.
 */
using System.Collections.Generic;
using System.Text;

public class SoundTemplate
{
    /// <summary>
    /// Shared by all callers; it is filled only by Dic and keyed by each template's key field.
    /// </summary>
    protected static Dictionary<string, SoundTemplate> msData = new Dictionary<string, SoundTemplate>();
    /// <summary>
    /// Set to true before any entry is added, so the table is built at most once.
    /// </summary>
    protected static bool msIsInit = false;
    public string key;
    public string MutexSoundID;
    public string MutexAndStopSoundID;
    public string Name;
    public float Delay;
    public bool IsLoop;
    public float Volume;

    /// <summary>
    /// Joins the parts into a prefix ending in ":" and appends ":" to each key, so matches fall on
    /// whole segments. Lis("Common") returns all 19 entries, but Lis("Common", "enemy") builds
    /// "Common:enemy:" and matches none of "Common:enemy1" to "Common:enemy3".
    /// </summary>
    public static List<SoundTemplate> Lis(params object[] keys)
    {
        Dic();
        // With no arguments the prefix stays empty and every entry is returned.
        string prefix = string.Empty;
        foreach (object key in keys)
        {
            prefix = prefix + key.ToString() + ":";
        }

        List<SoundTemplate> list = new List<SoundTemplate>();
        // Results come in the dictionary's enumeration order; they are not sorted.
        foreach (KeyValuePair<string, SoundTemplate> pair in msData)
        {
            if ((pair.Key + ":").StartsWith(prefix))
            {
                list.Add(pair.Value);
            }
        }

        return list;
    }

    public static Dictionary<string, SoundTemplate> Dic()
    {
        if (!msIsInit)
        {
            // The flag is set first, so if an Add below throws, for example on a repeated key,
            // later calls skip setup and return the partly filled table.
            msIsInit = true;
            // Each entry gets a fresh instance in _temp, sets all seven fields and is added under
            // its key.
            SoundTemplate _temp = new SoundTemplate();
            // This is the key that ButtonSoundEffect plays through Common.PlaySoundEffect. Every
            // entry's Name equals the part of its key after "Common:".
            _temp.key = "Common:button";
            _temp.MutexSoundID = string.Empty;
            _temp.MutexAndStopSoundID = string.Empty;
            _temp.Name = "button";
            _temp.Delay = 0f;
            _temp.IsLoop = false;
            _temp.Volume = 1f;
            msData.Add(_temp.key, _temp);
            _temp = new SoundTemplate();
            _temp.key = "Common:bg";
            _temp.MutexSoundID = string.Empty;
            _temp.MutexAndStopSoundID = string.Empty;
            _temp.Name = "bg";
            _temp.Delay = 0f;
            // "Common:bg" is the only looping entry; all 19 entries use a Delay of 0 and a Volume
            // of 1.
            _temp.IsLoop = true;
            _temp.Volume = 1f;
            msData.Add(_temp.key, _temp);
            _temp = new SoundTemplate();
            _temp.key = "Common:win";
            _temp.MutexSoundID = string.Empty;
            _temp.MutexAndStopSoundID = string.Empty;
            _temp.Name = "win";
            _temp.Delay = 0f;
            _temp.IsLoop = false;
            _temp.Volume = 1f;
            msData.Add(_temp.key, _temp);
            _temp = new SoundTemplate();
            _temp.key = "Common:fail";
            _temp.MutexSoundID = string.Empty;
            _temp.MutexAndStopSoundID = string.Empty;
            _temp.Name = "fail";
            _temp.Delay = 0f;
            _temp.IsLoop = false;
            _temp.Volume = 1f;
            msData.Add(_temp.key, _temp);
            _temp = new SoundTemplate();
            _temp.key = "Common:boom";
            _temp.MutexSoundID = string.Empty;
            _temp.MutexAndStopSoundID = string.Empty;
            _temp.Name = "boom";
            _temp.Delay = 0f;
            _temp.IsLoop = false;
            _temp.Volume = 1f;
            msData.Add(_temp.key, _temp);
            _temp = new SoundTemplate();
            _temp.key = "Common:fallen";
            _temp.MutexSoundID = string.Empty;
            _temp.MutexAndStopSoundID = string.Empty;
            _temp.Name = "fallen";
            _temp.Delay = 0f;
            _temp.IsLoop = false;
            _temp.Volume = 1f;
            msData.Add(_temp.key, _temp);
            _temp = new SoundTemplate();
            _temp.key = "Common:gun";
            _temp.MutexSoundID = string.Empty;
            _temp.MutexAndStopSoundID = string.Empty;
            _temp.Name = "gun";
            _temp.Delay = 0f;
            _temp.IsLoop = false;
            _temp.Volume = 1f;
            msData.Add(_temp.key, _temp);
            _temp = new SoundTemplate();
            _temp.key = "Common:loading";
            _temp.MutexSoundID = string.Empty;
            _temp.MutexAndStopSoundID = string.Empty;
            _temp.Name = "loading";
            _temp.Delay = 0f;
            _temp.IsLoop = false;
            _temp.Volume = 1f;
            msData.Add(_temp.key, _temp);
            _temp = new SoundTemplate();
            _temp.key = "Common:none";
            _temp.MutexSoundID = string.Empty;
            _temp.MutexAndStopSoundID = string.Empty;
            _temp.Name = "none";
            _temp.Delay = 0f;
            _temp.IsLoop = false;
            _temp.Volume = 1f;
            msData.Add(_temp.key, _temp);
            _temp = new SoundTemplate();
            _temp.key = "Common:glass";
            _temp.MutexSoundID = string.Empty;
            _temp.MutexAndStopSoundID = string.Empty;
            _temp.Name = "glass";
            _temp.Delay = 0f;
            _temp.IsLoop = false;
            _temp.Volume = 1f;
            msData.Add(_temp.key, _temp);
            _temp = new SoundTemplate();
            _temp.key = "Common:wood";
            _temp.MutexSoundID = string.Empty;
            _temp.MutexAndStopSoundID = string.Empty;
            _temp.Name = "wood";
            _temp.Delay = 0f;
            _temp.IsLoop = false;
            _temp.Volume = 1f;
            msData.Add(_temp.key, _temp);
            _temp = new SoundTemplate();
            _temp.key = "Common:metal";
            _temp.MutexSoundID = string.Empty;
            _temp.MutexAndStopSoundID = string.Empty;
            _temp.Name = "metal";
            _temp.Delay = 0f;
            _temp.IsLoop = false;
            _temp.Volume = 1f;
            msData.Add(_temp.key, _temp);
            _temp = new SoundTemplate();
            _temp.key = "Common:enemy1";
            _temp.MutexSoundID = string.Empty;
            _temp.MutexAndStopSoundID = string.Empty;
            _temp.Name = "enemy1";
            _temp.Delay = 0f;
            _temp.IsLoop = false;
            _temp.Volume = 1f;
            msData.Add(_temp.key, _temp);
            _temp = new SoundTemplate();
            _temp.key = "Common:enemy2";
            _temp.MutexSoundID = string.Empty;
            _temp.MutexAndStopSoundID = string.Empty;
            _temp.Name = "enemy2";
            _temp.Delay = 0f;
            _temp.IsLoop = false;
            _temp.Volume = 1f;
            msData.Add(_temp.key, _temp);
            _temp = new SoundTemplate();
            _temp.key = "Common:enemy3";
            _temp.MutexSoundID = string.Empty;
            _temp.MutexAndStopSoundID = string.Empty;
            _temp.Name = "enemy3";
            _temp.Delay = 0f;
            _temp.IsLoop = false;
            _temp.Volume = 1f;
            msData.Add(_temp.key, _temp);
            _temp = new SoundTemplate();
            _temp.key = "Common:MC";
            _temp.MutexSoundID = string.Empty;
            _temp.MutexAndStopSoundID = string.Empty;
            _temp.Name = "MC";
            _temp.Delay = 0f;
            _temp.IsLoop = false;
            _temp.Volume = 1f;
            msData.Add(_temp.key, _temp);
            _temp = new SoundTemplate();
            _temp.key = "Common:enemy_gun";
            // This is the only entry with a mutex ID, and the ID is its own key. Every other entry
            // leaves both mutex fields empty.
            _temp.MutexSoundID = "Common:enemy_gun";
            _temp.MutexAndStopSoundID = string.Empty;
            _temp.Name = "enemy_gun";
            _temp.Delay = 0f;
            _temp.IsLoop = false;
            _temp.Volume = 1f;
            msData.Add(_temp.key, _temp);
            _temp = new SoundTemplate();
            _temp.key = "Common:jump";
            _temp.MutexSoundID = string.Empty;
            _temp.MutexAndStopSoundID = string.Empty;
            _temp.Name = "jump";
            _temp.Delay = 0f;
            _temp.IsLoop = false;
            _temp.Volume = 1f;
            msData.Add(_temp.key, _temp);
            _temp = new SoundTemplate();
            _temp.key = "Common:fall";
            _temp.MutexSoundID = string.Empty;
            _temp.MutexAndStopSoundID = string.Empty;
            _temp.Name = "fall";
            _temp.Delay = 0f;
            _temp.IsLoop = false;
            _temp.Volume = 1f;
            // This is the last of the 19 entries; any new sound must use a key not already used
            // above.
            msData.Add(_temp.key, _temp);
        }

        // Returns the live shared dictionary, so changes made by a caller are seen by Lis and Tem.
        return msData;
    }

    /// <summary>
    /// Joins the parts with ":" and returns the exact match or null. Tem("Common", "button") and
    /// Tem("Common:button") both find the button entry, while Tem("Common", "btn") returns null.
    /// </summary>
    public static SoundTemplate Tem(params object[] keys)
    {
        Dic();
        // keys[0] is read without a length check, so a call with no arguments throws
        // IndexOutOfRangeException; a null part throws when ToString is called on it.
        StringBuilder stringBuilder = new StringBuilder(keys[0].ToString());
        if (keys.Length > 1)
        {
            for (int index = 1; index < keys.Length; ++index)
            {
                stringBuilder.Append(":").Append(keys[index].ToString());
            }
        }

        return !msData.TryGetValue(stringBuilder.ToString(), out SoundTemplate soundTemplate) ? null : soundTemplate;
    }
}
