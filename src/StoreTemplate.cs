/*
 * A fixed table of six store products, built once on first use and queried the same way as the
 * sound table: Tem by an exact key made from colon-joined parts, and Lis by a whole-segment
 * prefix. Each entry pairs a key with a purchase product ID, a price string and a coin count.
 */
using System.Collections.Generic;
using System.Text;

public class StoreTemplate
{
    protected static Dictionary<string, StoreTemplate> msData = new Dictionary<string, StoreTemplate>();
    protected static bool msIsInit = false;
    public string key;
    public string Icon;
    public string IapId;
    public string productPrice;
    /// <summary>
    /// Coin count for each product: 0 for "NoAds", and "Lucky Bundle" has 6000, the same as "6000
    /// Diamonds".
    /// </summary>
    public int GetCoin;

    public static List<StoreTemplate> Lis(params object[] keys)
    {
        Dic();
        // No key here contains ":", so Lis("NoAds") returns that one entry and Lis() returns all
        // six.
        string prefix = string.Empty;
        foreach (object key in keys)
        {
            prefix = prefix + key.ToString() + ":";
        }

        List<StoreTemplate> list = new List<StoreTemplate>();
        foreach (KeyValuePair<string, StoreTemplate> pair in msData)
        {
            if ((pair.Key + ":").StartsWith(prefix))
            {
                list.Add(pair.Value);
            }
        }

        return list;
    }

    public static Dictionary<string, StoreTemplate> Dic()
    {
        if (!msIsInit)
        {
            // Set before the adds, so an Add that throws, for example on a repeated key, leaves a
            // partly filled table that is never rebuilt.
            msIsInit = true;
            StoreTemplate _temp = new StoreTemplate();
            _temp.key = "NoAds";
            _temp.Icon = string.Empty;
            _temp.IapId = "st20190929rdnoads";
            // Prices are fixed literal strings set here.
            _temp.productPrice = "$2.99";
            _temp.GetCoin = 0;
            msData.Add(_temp.key, _temp);
            _temp = new StoreTemplate();
            _temp.key = "1100 Diamonds";
            _temp.Icon = string.Empty;
            _temp.IapId = "st20191016rddiamond1100";
            _temp.productPrice = "$0.99";
            _temp.GetCoin = 1100;
            msData.Add(_temp.key, _temp);
            _temp = new StoreTemplate();
            _temp.key = "6000 Diamonds";
            _temp.Icon = string.Empty;
            _temp.IapId = "st20191016rddiamond6000";
            _temp.productPrice = "$4.99";
            _temp.GetCoin = 6000;
            msData.Add(_temp.key, _temp);
            _temp = new StoreTemplate();
            _temp.key = "14000 Diamonds";
            _temp.Icon = string.Empty;
            _temp.IapId = "st20191016rddiamond14000";
            _temp.productPrice = "$9.99";
            _temp.GetCoin = 14000;
            msData.Add(_temp.key, _temp);
            _temp = new StoreTemplate();
            _temp.key = "32000 Diamonds";
            _temp.Icon = string.Empty;
            _temp.IapId = "st20191016rddiamond32000";
            _temp.productPrice = "$19.99";
            _temp.GetCoin = 32000;
            msData.Add(_temp.key, _temp);
            _temp = new StoreTemplate();
            _temp.key = "Lucky Bundle";
            _temp.Icon = string.Empty;
            _temp.IapId = "st20191016rdbundle";
            _temp.productPrice = "$4.99";
            _temp.GetCoin = 6000;
            msData.Add(_temp.key, _temp);
        }
        return msData;
    }

    public static StoreTemplate Tem(params object[] keys)
    {
        Dic();
        // Keys contain spaces and are single segments: Tem("1100 Diamonds") finds the entry, but
        // Tem("1100", "Diamonds") builds "1100:Diamonds" and returns null. A call with no
        // arguments throws when keys[0] is read.
        StringBuilder stringBuilder = new StringBuilder(keys[0].ToString());
        if (keys.Length > 1)
        {
            for (int index = 1; index < keys.Length; ++index)
            {
                stringBuilder.Append(":").Append(keys[index].ToString());
            }
        }

        return !msData.TryGetValue(stringBuilder.ToString(), out StoreTemplate storeTemplate) ? null : storeTemplate;
    }
}
