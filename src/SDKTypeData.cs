/*
 * Stores SDK request and reply fields in a string-keyed dictionary and converts it to and from
 * JSON with LitJson. Typed setters write text (int as decimal, bool as "1"/"0", enum as its
 * number), and typed getters parse it back with fallbacks. SetDataObj and GetDataObj keep raw
 * objects instead. Most members recreate the map if it is null, so a null passed to the dictionary
 * constructor is repaired on first use.
 */
using LitJson;
using System.Collections.Generic;
using UnityEngine;

public class SDKTypeData
{
    private Dictionary<string, object> mAttMap;

    public SDKTypeData()
    {
        if (mAttMap == null)
        {
            mAttMap = new Dictionary<string, object>();
        }
    }

    /// <summary>
    /// Keeps the caller's dictionary itself, so later changes through either side are seen by both.
    /// </summary>
    public SDKTypeData(Dictionary<string, object> attMap)
    {
        mAttMap = attMap;
    }

    public Dictionary<string, object> attMap()
    {
        return mAttMap;
    }

    //设置属性值
    public void SetData(string attName, TypePushRepeatIntervalType enumValue)
    {
        SetData(attName, (int)enumValue);
    }

    //设置属性值
    public void SetData(string attName, bool boolValue)
    {
        // Booleans are stored as "1" or "0", which GetBool reads back.
        if (boolValue)
        {
            SetData(attName, "1");
        }
        else
        {
            SetData(attName, "0");
        }
    }

    //设置属性值
    public void SetData(string attName, int intValue)
    {
        SetData(attName, intValue.ToString());
    }

    //设置属性值
    public void SetData(string attName, string attValue)
    {
        if (mAttMap == null)
        {
            mAttMap = new Dictionary<string, object>();
        }

        if (mAttMap.ContainsKey(attName))
        {
            mAttMap[attName] = attValue;
        }
        else
        {
            mAttMap.Add(attName, attValue);
        }
    }

    public void SetDataObj(string attName, object objValue)
    {
        if (mAttMap == null)
        {
            mAttMap = new Dictionary<string, object>();
        }

        if (mAttMap.ContainsKey(attName))
        {
            mAttMap[attName] = objValue;
        }
        else
        {
            mAttMap.Add(attName, objValue);
        }
    }

    public string GetDataString(string attName)
    {
        if (mAttMap == null)
        {
            mAttMap = new Dictionary<string, object>();
        }
        // Missing keys and null values both give an empty string; only the null case logs an
        // error.
        string res = string.Empty;
        if (mAttMap.ContainsKey(attName))
        {
            if (mAttMap[attName] == null)
            {
                Debug.LogError(attName + "为空！");
            }
            else
            {
                res = mAttMap[attName].ToString();
            }
        }
        return res;
    }

    public object GetDataObj(string attName)
    {
        if (mAttMap == null)
        {
            mAttMap = new Dictionary<string, object>();
        }
        if (mAttMap.ContainsKey(attName))
        {
            return mAttMap[attName];
        }
        return null;
    }

    public int GetDataInt(string attName)
    {
        string strvalue = GetDataString(attName);
        int res = 0;
        // TryParse leaves res at 0 on failure, so "12a", "" or a missing key all give 0.
        int.TryParse(strvalue, out res);
        return res;
    }

    public bool GetBool(string attName)
    {
        int res = GetDataInt(attName);
        // Only exactly 1 is true; "2" or "-1" give false.
        if (res == 1)
        {
            return true;
        }

        return false;
    }

    public string DataToString()
    {
        if (mAttMap == null)
        {
            mAttMap = new Dictionary<string, object>();
        }
        string jsonData = JsonMapper.ToJson(mAttMap);
        return jsonData;
    }

    public void StringToData(string jsonData)
    {
        if (mAttMap == null)
        {
            mAttMap = new Dictionary<string, object>();
        }
        // Clearing before reassigning also empties a dictionary shared through the second
        // constructor.
        mAttMap.Clear();
        if (jsonData == null || string.Empty == jsonData)
        {
            // Null or empty input becomes an empty JSON object, leaving an empty map.
            jsonData = "{}";
        }
        mAttMap = JsonMapper.ToObject<Dictionary<string, object>>(jsonData);
    }

    /// <summary>
    /// 先做字符拼接再用md5加密
    /// </summary>
    public void FreshSign()
    {
        string str1 = string.Empty;
        foreach (var key in mAttMap.Keys)
        {
            // Values are joined in the dictionary's enumeration order, each followed by "|", so
            // values "a" and "b" give "a|b|". An existing "sign" entry is hashed too before being
            // replaced, and a null value throws.
            str1 = str1 + mAttMap[key].ToString() + "|";
        }
        string md5str = TypeSDKTool.StringTool.MD5StringByString(str1);
        SetData("sign", md5str);

    }
}
