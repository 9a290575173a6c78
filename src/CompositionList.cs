/*
 * A ScriptableObject asset holding three editable recipe lists, one each for weapons, armor and
 * tools. Each recipe names the item it produces, how many copies one composition yields, and the
 * materials it consumes, each with a count. The properties return the stored lists themselves
 * rather than copies, so callers that change a list change the asset's data.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using SubjectNerd.Utilities;

public class CompositionList : ScriptableObject {
    [Reorderable]
    [SerializeField]
    private List<CompositionData> _weaponList = new List<CompositionData>();

    [Reorderable]
    [SerializeField]
    private List<CompositionData> _armorList = new List<CompositionData>();

    [Reorderable]
    [SerializeField]
    private List<CompositionData> _toolList = new List<CompositionData>();

    public List<CompositionData> WeaponList {
        get { return _weaponList; }
    }

    public List<CompositionData> ArmorList {
        get { return _armorList; }
    }

    public List<CompositionData> ToolList {
        get { return _toolList; }
    }


    // クラス
    [Serializable]
    public class CompositionData {
        [SerializeField]
        private CompositionItemStats _compositionObject;

        [SerializeField]
        private int _compositionNum;

        [SerializeField]
        private List<MaterialData> _needMaterialList = new List<MaterialData>();


        public CompositionItemStats CompositionObject {
            get { return _compositionObject; }
        }

        /// <summary>
        /// Copies produced per composition. The product window adds this count to the panel name
        /// when it is above 1, and the buy button adds this many items to the bag.
        /// </summary>
        public int CompositionNum {
            get { return _compositionNum; }
        }

        public List<MaterialData> NeedMaterialList {
            get { return _needMaterialList; }
        }
    }

    [Serializable]
    public class MaterialData {
        [SerializeField]
        private GameObject _material;

        [SerializeField]
        private int _num;

        /// <summary>
        /// Sets both fields. Unity fills serialized instances from the asset without calling this
        /// constructor.
        /// </summary>
        public MaterialData(GameObject material, int num) {
            _material = material;
            _num = num;
        }

        public GameObject Material {
            get { return _material; }
        }

        /// <summary>
        /// How many of Material one composition consumes. The buy button removes equipment one
        /// piece per call, repeated this many times, and removes other kinds in a single call.
        /// </summary>
        public int Num {
            get { return _num; }
        }
    }
}
