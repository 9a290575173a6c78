/*
 * Rank-up window. Each time it is enabled it pauses the BGM, runs the tutorial hook, raises the
 * player rank and shows it. It then sets the build attention mark depending on whether the new
 * rank unlocks anything to build, shows the mission mark, and plays the rank-up sound after a
 * short delay. The OK button resumes the BGM.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// ランクアップウインドウのスクリプト
/// 開くとランクアップし，今のランクを表示する
/// </summary>
public class RankUp : MonoBehaviour {

    [SerializeField]
    private Text _txtRank;                              //ランクテキスト
    [SerializeField]
    private GameTutorialManager _tutorialManager;       //チュートリアル管理者
    [SerializeField]
    private GameObject _buildAttentionLabel;            //やったよマーク
    [SerializeField]
    private GameObject _missionAttentionLabel;	        //上に同じ	
	[SerializeField]
	private ScriptableObject _buildScriptable;		//建築リスト

    private void OnEnable()
    {
        //ランクアップウインドウ開いてるときはBGM止める
        BGMManager.InstanceBGMManager.PauseBGM(true);

        _tutorialManager.rankUpTutorial();
        // The rank rises on every enable, so toggling this window off and on again ranks up again.
        PlayerStats.InstancePlayerStats.rankUp();
        _txtRank.text = PlayerStats.InstancePlayerStats.getRank().ToString();

		// This is the same PlayerPrefs key MissionCreator reads to pick its missions.
		int rank = PlayerPrefs.GetInt(DataKey.DATAKEY_INT_PLAYER_RANK);
        updateBuildAttentionLabel(rank);
        _missionAttentionLabel.SetActive(true);

        StartCoroutine("playRankUpSoundEffect");


    }

    private IEnumerator playRankUpSoundEffect()
    {
        // The sound starts 0.3 seconds after the window opens.
        yield return new WaitForSeconds(0.3f);
        SoundManager.Instance.ManagerSE.playSoundEffect("sound_rankup");
    }

    private void updateBuildAttentionLabel(int rank)
    {
        BuildDataListScript buildData = (BuildDataListScript)_buildScriptable;
        List<BuildDataListScript.BuildRankData> buildDataList = buildData.getBuildDataList(rank);
		// Ranks start at 1, so rank N reads entry N - 1 of the build list.
		Debug.Log("rank:" + rank + " listCount:" + buildDataList[rank - 1].BuildList.Count);

        //新しく建築できるものがあればマークを表示
        if (buildDataList[rank - 1].BuildList.Count > 0)
        {
            _buildAttentionLabel.SetActive(true);
        }
        else
        {
            _buildAttentionLabel.SetActive(false);
        }
    }

    /// <summary>
    /// RankUp StateのOKを押すと呼ばれる
    /// </summary>
    public void clickRankUpOKButton()
    {
        BGMManager.InstanceBGMManager.PauseBGM(false);
    }
}
