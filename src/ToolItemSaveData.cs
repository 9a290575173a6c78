/*
 * Lazily loaded singleton save record that lists owned tools and materials as item index, count
 * and kind, serialized with JsonUtility. Instance loads the JSON through SaveDataAssistant on
 * first access and falls back to an empty record when parsing yields null. Lookups match an item
 * index together with a kind mapped from ConstData.ITEM_KIND, and the save and reload overrides
 * move the record to and from a static JSON string.
 */
using UnityEngine;
using System.Collections.Generic;
[SerializeField]
public class ToolItemSaveData : BaseSaveData
{
	[SerializeField]
	private List<ToolData> _toolList = new List<ToolData>();
	[System.SerializableAttribute]
	public class ToolData
	{
		public enum TOOL_KIND
		{
			KIND_TOOL = 0,
			KIND_MATERIAL,
		}
		[SerializeField]
		private int 		_index;
		[SerializeField]
		private int 		_num;
		[SerializeField]
		private TOOL_KIND	_kind;
		public ToolData (int index, int num, TOOL_KIND kind)
		{
			_index = index;
			// The constructor assigns through the Num setter, so new entries are capped as well.
			Num = num;
			_kind = kind;
		}
		public int Index
		{
			get{ return _index; }
		}
		public int Num
		{
			get{ return _num; }
			// Counts are capped at 99, so setting 120 stores 99; negative values pass through
			// unchanged.
			set{
				_num = value;
				if( _num >= 99 )
				{
					_num = 99;
				}
			}
		}
		public TOOL_KIND Kind
		{
			get{ return _kind; }
		}
	}

	private static ToolItemSaveData _instance;
	private static string FILE_NAME = "ToolItemSaveData";
	
	private static string _jsonText = string.Empty;
	public ToolItemSaveData()
	{
	}
	#region データアクセス
	public static ToolItemSaveData Instance
	{
		get{ 
				if( _instance == null )
				{
					loadJson();
				}
				return _instance; 
				}
	}
	public int getToolCount()
	{
		return _toolList.Count;
	}
	public ToolData getToolData( int index )
	{
		// An out-of-range position logs an error and returns null instead of throwing.
		if( index < 0 || index >= _toolList.Count )
		{
			Debug.LogError( "ToolSaveData.jsonのIndex範囲外!" );
			return null;
		}
		return _toolList[index];
	}
	public ToolData searchMultipleDatas( int index, ConstData.ITEM_KIND kind )
	{
		for( var i = 0 ; i < _toolList.Count ; ++ i )
		{
			var data = _toolList[i];
			// あえて一致しないものは除外する仕様の為
			if( data == null ){ continue; }
			// Returns the first match, so a second entry with the same index and kind is never
			// reached.
			if( data.Index == index && 
					data.Kind == changeConstKind( kind ) )
			{
				return data;
			}
		}
		return null;
	}
	public int searchToolIndex( int itemIndex, ConstData.ITEM_KIND kind )
	{
		for( var i = 0 ; i < _toolList.Count ; ++ i )
		{
			var data = _toolList[i];
			// あえて一致しないものは除外する仕様の為
			if( data == null ){ continue; }
			// Returns a list position, not the entry, which suits removeMultipleData; WEAPON and
			// ARMOR match neither branch and give -1.
			if( kind == ConstData.ITEM_KIND.TOOL && 
					data.Kind == ToolData.TOOL_KIND.KIND_TOOL && 
				itemIndex == data.Index )
			{
				return i;
			}
			if( kind == ConstData.ITEM_KIND.MATERIAL && 
				data.Kind == ToolData.TOOL_KIND.KIND_MATERIAL && 
				itemIndex == data.Index )
			{
				return i;
			}
		}
		return -1;
	}
	#endregion

	#region 書き込み
	public void removeMultipleData( int index )
	{
		if( _toolList.Count <= index ||
			index < 0 )
		{
			return;
		}
		_toolList.RemoveAt(index);
	}
	public ToolData createMultipleData( int index, int num, ConstData.ITEM_KIND kind )
	{
		// A negative index is rejected with null. No duplicate check is made, so calling again for
		// the same item appends a second entry.
		if( index < 0 )
		{
			return null;
		}
		var tool = new ToolData( index, num, changeConstKind(kind) );
		_toolList.Add( tool );
		return tool;
	}
	#endregion
	private ToolData.TOOL_KIND changeConstKind( ConstData.ITEM_KIND kind )
	{
		// Only TOOL maps to KIND_TOOL; every other ITEM_KIND, including WEAPON and ARMOR, maps to
		// KIND_MATERIAL.
		if( kind == ConstData.ITEM_KIND.TOOL )
		{
			return ToolData.TOOL_KIND.KIND_TOOL;
		}
		else
		{
			return ToolData.TOOL_KIND.KIND_MATERIAL;
		}
	}
	#region ファイル管理
	private static void loadJson()
	{
		_jsonText = SaveDataAssistant.GetJson( _jsonText, FILE_NAME );
		_instance = JsonUtility.FromJson<ToolItemSaveData>( _jsonText );
		if( _instance == null )
		{
			_instance = new ToolItemSaveData();
		}
	}
	protected override void saveJson()
	{
		_jsonText = JsonUtility.ToJson(this);
	}
	protected override void reloadJson()
	{
		// Overwrites this object's fields with whatever record _jsonText currently holds.
		JsonUtility.FromJsonOverwrite( _jsonText, this );
	}
	protected override string getFileName()
	{
		return FILE_NAME;
	}
	protected override string getJSONText()
	{
		return _jsonText;
	}
	protected override void setJSONText( string data )
	{
		_jsonText = data;
	}
	#endregion

	#region デバッグ用
    /// <summary>
    /// デバッグ専用なのであてにしない事
    /// </summary>
	protected override void allDelete()
	{
		// Empties only the in-memory list; _jsonText keeps the old data until saveJson runs.
		_toolList.Clear();
	}
	#endregion
}
