/*
 * Keeps a shared banned-word list, loaded by SetRegexStr from a '|'-separated text resource, and
 * uses it to detect or mask words. English mode compares whole space-separated tokens, while other
 * languages match substrings anywhere. Until SetRegexStr runs, the list is empty and nothing
 * matches.
 */
using System.Collections;

// 过滤器，过滤特殊字符
public sealed class FilterHelper
{
    static ArrayList _words = new ArrayList();

    // 检查字符串
    public static bool CheckIllegalWord(string str)
    {
        // Only the input is lowercased, so listed words containing uppercase letters never match
        // here.
        str = str.ToLower();
        if (GameDefine.LangueType == GameDefine.ELANGUE_TYPE.ENGLISH)
        {
            string[] strWords = str.Split(' ');
            foreach (string word in _words)
            {
                foreach (string token in strWords)
                {
                    if (token == word)
                        return true;
                }
            }
        }
        else
        {
            foreach (string word in _words)
            {
                // 中文
                if (str.IndexOf(word) > -1)
                {
                    return true;
                }
            }
        }
        return false;
    }

    // 检查替换非法字符串
    public static void CheckIllegalWordAndReplace(ref string str)
    {
        if (GameDefine.LangueType == GameDefine.ELANGUE_TYPE.ENGLISH)
        {
            string result = string.Empty;
            string[] strWords = str.Split(' ');
            foreach (string token in strWords)
            {
                string output = token;
                // Empty tokens from repeated spaces become a space, and every token gets a leading
                // space, so "a  b" becomes " a   b".
                if (output == string.Empty)
                    output = " ";
                else
                {
                    foreach (string word in _words)
                    {
                        // Any banned token, such as "BAD" when "bad" is listed, becomes "**"
                        // whatever its length.
                        if (token == word || token.ToLower() == word)
                        {
                            output = "**";
                            break;
                        }
                    }
                }
                result = result + " " + output;
            }
            str = result;
        }
        else
        {
            foreach (string word in _words)
            {
                // Unlike the English branch, this is case-sensitive and also masks words inside
                // longer words.
                str = str.Replace(word, "**");
            }
        }
    }

    public static bool CheckNpcName(string str)
    {
        return false;
    }

    public static void SetRegexStr(ResObj res)
    {
        if (res == null)
            return;

        // Clearing first makes a reload replace the list rather than append to it.
        _words.Clear();
        _words.AddRange(res.GetText().Split('|'));
        GameGlobal.g_res.DelRes(res._name);
    }
}
