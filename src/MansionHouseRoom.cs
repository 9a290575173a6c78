/*
 * Manages a rentable house room. Once the saved next-collection time passes, Update marks rent
 * available and shows the CoinLabel child. Entering the room, or moneyCollect, then pays _rent
 * coins, hides the label and saves the next collection time _updateTimeSpace seconds ahead. While
 * Building is true the label stays hidden and the rent check is skipped. The coin-time,
 * coin-animation, mission and sound helpers are each skipped when unset.
 */
using UnityEngine;

public class MansionHouseRoom : BaseMansionRoom {

    [SerializeField] int _rent;
    [SerializeField] int _updateTimeSpace;
    public int UpdateTimeSpace{
        get{ return _updateTimeSpace;}
    }


    [SerializeField]private SoundPlayer _soundPlayer;
    private int _updateTime;
    public int UpdateTime{
        // Unix seconds at which rent becomes available again.
        set{_updateTime = value;}
    }

    private MansionEnterCoinTime _enterCoinTime;
    public MansionEnterCoinTime EnterCoinTime{
        set{_enterCoinTime = value;}
    }
    private CoinAnimationCreator _coinAnimeCreate;
    public CoinAnimationCreator CoinAnimeCreate{
        set{_coinAnimeCreate = value;}
    }
    private MissionClear _missionClearAccessor;
    public MissionClear MissionClearAccessor{
        set{_missionClearAccessor = value;}
    }
    private bool _rentEnable;
    public bool RentEnable{
        get{ return _rentEnable;}
        // Setting it also shows or hides the CoinLabel.
        set{
            _rentEnable = value;
            changeViewCoinLabel(_rentEnable);
        }
    }
    private bool _building;
    public bool Building{
        set{
            _building = value;
            Debug.Log("Building中:" + _building);
        }
    }
	// Update is called once per frame
	void Update () {
        // ビルダー作業中はビルダー作業中のみ表示するようにする
        if(_building){
            changeViewCoinLabel(false);
            return;
        }
        if(_rentEnable){
            changeViewCoinLabel(true);
        }
        int now = TimeTool.getNowUnixTime();
        // Example: with _updateTime 1000, now 999 returns early, and now 1000 enables rent.
        if(_updateTime > now && !_rentEnable){
            return;
        }
        RentEnable = true;
        
	}

    public override void enterRoom(){
        // With rent ready, entering collects it and updates the coin mission; otherwise the base
        // behavior runs and the remaining wait is shown.
        if(_rentEnable){
            getCoin();
            if(_missionClearAccessor){
                _missionClearAccessor.gameObject.SetActive(true);
                _missionClearAccessor.updateCoinClear();
            }
            if(_soundPlayer){
                _soundPlayer.clickPlaySound(1);
            }
        }else{
            base.enterRoom();
            int now = TimeTool.getNowUnixTime();
            int remainTime = _updateTime - now;
            // A past due time shows 0 rather than a negative wait.
            remainTime = remainTime <= 0 ? 0 : remainTime;
            if(_enterCoinTime){
                _enterCoinTime.setCoinTime(remainTime);
            }
            if(_soundPlayer){
                _soundPlayer.clickPlaySound(0);
            }
        }
    }

    public void moneyCollect(){
        if(_rentEnable){
            getCoin();
        }
    }

    private void getCoin(){
        PlayerStats.InstancePlayerStats.addCoin(_rent);
        _rentEnable = false;
        changeViewCoinLabel(_rentEnable);
        if(_coinAnimeCreate){
            _coinAnimeCreate.createCoinAnimation(_rent,this.gameObject);
        }
        // Both the in-memory time and the saved record get now plus the interval, so the wait
        // persists after the save.
        _updateTime = TimeTool.getNowUnixTime() + _updateTimeSpace;
        RoomSaveData.RoomData data = RoomSaveData.Instance.searchRoomData(_floor,_number);
        data.UpdateTime = TimeTool.getNowUnixTime() + _updateTimeSpace;
        RoomSaveData.Instance.Save();
    }
    private void changeViewCoinLabel(bool state){
        // Looks for a direct child named CoinLabel; a room without one is left unchanged.
        Transform childTrans = this.gameObject.transform.Find("CoinLabel");
        if(!childTrans){
            return;
        }
        GameObject child = childTrans.gameObject;
        child.SetActive(state);
    }
}
