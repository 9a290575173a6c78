/*
 * Base for the JSON save singletons. Subclasses hold the text and their list, while Save and
 * Delete fix the order of steps: serialize and then write the file, or empty the text, clear the
 * list and then reload.
 */
using UnityEngine;
using System.IO;

/// <summary>
/// SaveDataの基シリアライズクラス
/// </summary>
[System.Serializable]
public abstract class BaseSaveData : ISerializationCallbackReceiver
{
    //純粋仮想関数
    protected abstract void saveJson();
    protected abstract void reloadJson();
    protected abstract string getFileName();
    protected abstract string getJSONText();
    protected abstract void setJSONText(string data);
    protected abstract void allDelete();

    protected virtual void serializeSaveData(){ }
    protected virtual void deserializeSaveData() { }

    /// <summary>
    /// Unity's serializer calls this before ToJson; the hooks do nothing unless overridden.
    /// </summary>
    public void OnBeforeSerialize()
    {
        serializeSaveData();
    }

    public void OnAfterDeserialize()
    {
        deserializeSaveData();
    }

    // jsonから読み込む
    private void Reload()
    {
        reloadJson();
    }

    // jsonを保存する
    public void Save()
    {
        saveJson();
        Debug.Log(getFileName() + "をセーブする");
        // セーブデータをすぐ確認できるように出力
        Debug.Log(getJSONText());

        File.WriteAllText(SaveDataAssistant.GetSaveFilePath(getFileName()), getJSONText());
    }

    //削除
    public void Delete()
    {
        // The file on disk is not touched here; the emptied data only reaches it on a later Save.
        setJSONText(string.Empty);
        allDelete();
        Reload();
    }
}
