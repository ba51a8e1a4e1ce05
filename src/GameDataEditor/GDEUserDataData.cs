using UnityEngine;
using System;
using System.Collections.Generic;
namespace GameDataEditor
{
    /// <summary>
    /// The user's record, where the setter writes the new value straight to saved data under the
    /// user key joined to the field key by an underscore.
    /// </summary>
    [Serializable]
    public class GDEUserDataData : IGDEData
    {
        [SerializeField]
        private int _money;

        public GDEUserDataData() : base()
        {
            _key = String.Empty;
        }

        public GDEUserDataData(string key) : base()
        {
            _key = key;
        }

        private static string moneyKey = "money";

        //Use the code below for accessing your data from code
        public int money
        {
            get
            {
                return _money;
            }
            set
            {
                if (_money != value)
                {
                    _money = value;
                    GDEDataManager.SetInt(_key + "_" + moneyKey, _money);
                }
            }
        }

        public override void LoadFromDict(string dataKey, Dictionary<string, object> dict)
        {
            _key = dataKey;
            if (dict == null)
            {
                LoadFromSavedData(dataKey);
                return;
            }
            dict.TryGetInt(moneyKey,out _money);
            LoadFromSavedData(dataKey);
        }

        public override void LoadFromSavedData(string dataKey)
        {
            _key = dataKey;
            _money = GDEDataManager.GetInt(_key + "_" + moneyKey,_money);
        }
    }
}
