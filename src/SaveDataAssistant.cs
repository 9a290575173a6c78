/*
 * Helpers for the save classes: building the save file path, fetching JSON text from a cache or
 * from the file, and converting objects to and from Base64-wrapped JSON.
 */
using UnityEngine;
using System.IO; //ファイル入出力

public class SaveDataAssistant
{

    ///<summary>(クラス　データ)をstringに変換する関数　</summary>//文字列に変換して返す
	public static string Serialize<T>(T obj)
    {
        string json = JsonUtility.ToJson(obj);
        // The JSON is encoded as UTF-8 and then as Base64; Deserialize reverses both steps.
        return System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(json));
    }

    ///<summary>(文字列)をobject型へ変換する関数</summary>
    public static T Deserialize<T>(string str)
    {
        string json = System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(str));
        return JsonUtility.FromJson<T>(json);
    }

    public static string GetJson(string jsonText, string fileName)
    {
        //中身がないかチェック
        if (!string.IsNullOrEmpty(jsonText))
        {
            return jsonText;
        }
        string filePath = GetSaveFilePath(fileName);
        if (File.Exists(filePath))
        {
            jsonText = File.ReadAllText(filePath);
        }
        else
        {
            jsonText = string.Empty;
        }
        return jsonText;
    }

    public static string GetSaveFilePath(string fileName)
    {
        // The path is built and logged again on every call.
        string filePath = Application.persistentDataPath + "/" + fileName + ".json";
        Debug.Log("ファイルパス:"+filePath);
        return filePath;
    }

}
