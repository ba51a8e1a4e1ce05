/*
 * Holds one level's record in memory and keeps it in step with GDEDataManager's store.
 * LoadFromDict fills the record by reading the definition dictionary for its key and then laying
 * any saved values on top through LoadFromSavedData. Each property setter writes a changed value
 * back to the manager under the record key, an underscore and the field key. The Reset_ methods
 * and ResetAll ask the manager to reset stored values and then reload the affected fields from the
 * definition dictionary, so the in-memory fields match the reset state.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
namespace GameDataEditor
{
    /// <summary>
    /// [Serializable] together with the [SerializeField] attributes lets Unity serialize these
    /// backing fields even though they are private. The public properties wrap the fields and add
    /// the write-back to GDEDataManager.
    /// </summary>
    [Serializable]
    public class GDELevelDataData : IGDEData
    {
        /// <summary>
        /// There are twenty-two backing fields: five bool, seven int, five float and five string.
        /// Each has a matching private key name, one property, one Reset_ method, one
        /// ResetToDefault line in ResetAll and one line in each load method. Adding a field means
        /// adding it in all of those places.
        /// </summary>
        [SerializeField]
        private bool _isunlcok;
        [SerializeField]
        private bool _isCompleted;
        [SerializeField]
        private bool _mission1Completed;
        [SerializeField]
        private bool _mission2Completed;
        [SerializeField]
        private bool _mission3Completed;
        [SerializeField]
        private int _unlockMoney;
        [SerializeField]
        private int _initPeopleCount;
        [SerializeField]
        private int _hp;
        [SerializeField]
        private int _nowStars;
        [SerializeField]
        private int _money;
        [SerializeField]
        private int _exmoney;
        [SerializeField]
        private int _weather;
        [SerializeField]
        private float _Time;
        [SerializeField]
        private float _g3st;
        [SerializeField]
        private float _g2st;
        [SerializeField]
        private float _g1st;
        [SerializeField]
        private float _best;
        [SerializeField]
        private string _showName;
        [SerializeField]
        private string _belongscene;
        [SerializeField]
        private string _mission1;
        [SerializeField]
        private string _mission2;
        [SerializeField]
        private string _mission3;

        /// <summary>
        /// _key is not declared here, so it comes from the base type. This constructor leaves it
        /// empty until a load method sets it, and in that state a setter would write under "_" plus
        /// the field key, for example "_money".
        /// </summary>
        public GDELevelDataData() : base()
        {
            _key = String.Empty;
        }

        /// <summary>
        /// Only the key is set here. Every field keeps its default (false, 0, 0f or null) until one
        /// of the load methods runs.
        /// </summary>
        public GDELevelDataData(string key) : base()
        {
            _key = key;
        }

        /// <summary>
        /// These strings name the fields inside the definition dictionary and also form the suffix
        /// of every saved-value key. If one is renamed, values already saved under the old name,
        /// such as "level1_isunlcok", are no longer found.
        /// </summary>
        private static string isunlcokKey = "isunlcok";
        private static string isCompletedKey = "isCompleted";
        private static string mission1CompletedKey = "mission1Completed";
        private static string mission2CompletedKey = "mission2Completed";
        private static string mission3CompletedKey = "mission3Completed";
        private static string unlockMoneyKey = "unlockMoney";
        private static string initPeopleCountKey = "initPeopleCount";
        private static string hpKey = "hp";
        private static string nowStarsKey = "nowStars";
        private static string moneyKey = "money";
        private static string exmoneyKey = "exmoney";
        private static string weatherKey = "weather";
        private static string TimeKey = "Time";
        private static string g3stKey = "g3st";
        private static string g2stKey = "g2st";
        private static string g1stKey = "g1st";
        private static string bestKey = "best";
        private static string showNameKey = "showName";
        private static string belongsceneKey = "belongscene";
        private static string mission1Key = "mission1";
        private static string mission2Key = "mission2";
        private static string mission3Key = "mission3";

        //Use the code below for accessing your data from code
        public bool isunlcok
        {
            // Every property has this shape. The getter returns only the backing field and never
            // asks GDEDataManager, so it reflects the last load, reset or set.
            get
            {
                return _isunlcok;
            }
            // The setter compares before writing, so assigning the current value causes no write.
            // A new value goes into the field and is then saved with SetBool under _key + "_" +
            // "isunlcok", which is "level2_isunlcok" for the key level2.
            set
            {
                if (_isunlcok != value)
                {
                    _isunlcok = value;
                    GDEDataManager.SetBool(_key + "_" + isunlcokKey, _isunlcok);
                }
            }
        }
        public bool isCompleted
        {
            get
            {
                return _isCompleted;
            }
            set
            {
                if (_isCompleted != value)
                {
                    _isCompleted = value;
                    GDEDataManager.SetBool(_key + "_" + isCompletedKey, _isCompleted);
                }
            }
        }
        public bool mission1Completed
        {
            get
            {
                return _mission1Completed;
            }
            set
            {
                if (_mission1Completed != value)
                {
                    _mission1Completed = value;
                    GDEDataManager.SetBool(_key + "_" + mission1CompletedKey, _mission1Completed);
                }
            }
        }
        public bool mission2Completed
        {
            get
            {
                return _mission2Completed;
            }
            set
            {
                if (_mission2Completed != value)
                {
                    _mission2Completed = value;
                    GDEDataManager.SetBool(_key + "_" + mission2CompletedKey, _mission2Completed);
                }
            }
        }
        public bool mission3Completed
        {
            get
            {
                return _mission3Completed;
            }
            set
            {
                if (_mission3Completed != value)
                {
                    _mission3Completed = value;
                    GDEDataManager.SetBool(_key + "_" + mission3CompletedKey, _mission3Completed);
                }
            }
        }
        /// <summary>
        /// The int properties save with SetInt under the same kind of key. Setting money to 500 on
        /// level5 writes 500 under "level5_money", and setting 500 a second time writes nothing.
        /// </summary>
        public int unlockMoney
        {
            get
            {
                return _unlockMoney;
            }
            set
            {
                if (_unlockMoney != value)
                {
                    _unlockMoney = value;
                    GDEDataManager.SetInt(_key + "_" + unlockMoneyKey, _unlockMoney);
                }
            }
        }
        public int initPeopleCount
        {
            get
            {
                return _initPeopleCount;
            }
            set
            {
                if (_initPeopleCount != value)
                {
                    _initPeopleCount = value;
                    GDEDataManager.SetInt(_key + "_" + initPeopleCountKey, _initPeopleCount);
                }
            }
        }
        public int hp
        {
            get
            {
                return _hp;
            }
            set
            {
                if (_hp != value)
                {
                    _hp = value;
                    GDEDataManager.SetInt(_key + "_" + hpKey, _hp);
                }
            }
        }
        public int nowStars
        {
            get
            {
                return _nowStars;
            }
            set
            {
                if (_nowStars != value)
                {
                    _nowStars = value;
                    GDEDataManager.SetInt(_key + "_" + nowStarsKey, _nowStars);
                }
            }
        }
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
        public int exmoney
        {
            get
            {
                return _exmoney;
            }
            set
            {
                if (_exmoney != value)
                {
                    _exmoney = value;
                    GDEDataManager.SetInt(_key + "_" + exmoneyKey, _exmoney);
                }
            }
        }
        public int weather
        {
            get
            {
                return _weather;
            }
            set
            {
                if (_weather != value)
                {
                    _weather = value;
                    GDEDataManager.SetInt(_key + "_" + weatherKey, _weather);
                }
            }
        }
        public float Time
        {
            get
            {
                return _Time;
            }
            set
            {
                // The float change check uses exact equality, so 1.0f and 1.0000001f count as
                // different and cause a write. NaN never equals itself, so assigning NaN writes
                // every time.
                if (_Time != value)
                {
                    _Time = value;
                    GDEDataManager.SetFloat(_key + "_" + TimeKey, _Time);
                }
            }
        }
        public float g3st
        {
            get
            {
                return _g3st;
            }
            set
            {
                if (_g3st != value)
                {
                    _g3st = value;
                    GDEDataManager.SetFloat(_key + "_" + g3stKey, _g3st);
                }
            }
        }
        public float g2st
        {
            get
            {
                return _g2st;
            }
            set
            {
                if (_g2st != value)
                {
                    _g2st = value;
                    GDEDataManager.SetFloat(_key + "_" + g2stKey, _g2st);
                }
            }
        }
        public float g1st
        {
            get
            {
                return _g1st;
            }
            set
            {
                if (_g1st != value)
                {
                    _g1st = value;
                    GDEDataManager.SetFloat(_key + "_" + g1stKey, _g1st);
                }
            }
        }
        public float best
        {
            get
            {
                return _best;
            }
            set
            {
                if (_best != value)
                {
                    _best = value;
                    GDEDataManager.SetFloat(_key + "_" + bestKey, _best);
                }
            }
        }
        public string showName
        {
            get
            {
                return _showName;
            }
            set
            {
                // String != compares contents, not references. Null and "" are still different, so
                // changing showName from null to "" causes a SetString call.
                if (_showName != value)
                {
                    _showName = value;
                    GDEDataManager.SetString(_key + "_" + showNameKey, _showName);
                }
            }
        }
        public string belongscene
        {
            get
            {
                return _belongscene;
            }
            set
            {
                if (_belongscene != value)
                {
                    _belongscene = value;
                    GDEDataManager.SetString(_key + "_" + belongsceneKey, _belongscene);
                }
            }
        }
        public string mission1
        {
            get
            {
                return _mission1;
            }
            set
            {
                if (_mission1 != value)
                {
                    _mission1 = value;
                    GDEDataManager.SetString(_key + "_" + mission1Key, _mission1);
                }
            }
        }
        public string mission2
        {
            get
            {
                return _mission2;
            }
            set
            {
                if (_mission2 != value)
                {
                    _mission2 = value;
                    GDEDataManager.SetString(_key + "_" + mission2Key, _mission2);
                }
            }
        }
        public string mission3
        {
            get
            {
                return _mission3;
            }
            set
            {
                if (_mission3 != value)
                {
                    _mission3 = value;
                    GDEDataManager.SetString(_key + "_" + mission3Key, _mission3);
                }
            }
        }
        /// <summary>
        /// Definition values are loaded first and saved values are laid over them, so saved data
        /// wins. If dict is null, the definition step is skipped and saved data is read over
        /// whatever the fields already hold.
        /// </summary>
        public override void LoadFromDict(string dataKey, Dictionary<string, object> dict)
        {
            // The key is set before either branch, so LoadFromSavedData and every later setter
            // build their composite keys from the same prefix.
            _key = dataKey;
            if (dict == null)
            {
                LoadFromSavedData(dataKey);
                return;
            }
            // The TryGet calls assign the backing fields directly through out and skip the
            // setters. Loading therefore never triggers a write back to GDEDataManager.
            dict.TryGetBool(isunlcokKey,out _isunlcok);
            dict.TryGetBool(isCompletedKey,out _isCompleted);
            dict.TryGetBool(mission1CompletedKey,out _mission1Completed);
            dict.TryGetBool(mission2CompletedKey,out _mission2Completed);
            dict.TryGetBool(mission3CompletedKey,out _mission3Completed);
            dict.TryGetInt(unlockMoneyKey,out _unlockMoney);
            dict.TryGetInt(initPeopleCountKey,out _initPeopleCount);
            dict.TryGetInt(hpKey,out _hp);
            dict.TryGetInt(nowStarsKey,out _nowStars);
            dict.TryGetInt(moneyKey,out _money);
            dict.TryGetInt(exmoneyKey,out _exmoney);
            dict.TryGetInt(weatherKey,out _weather);
            dict.TryGetFloat(TimeKey,out _Time);
            dict.TryGetFloat(g3stKey,out _g3st);
            dict.TryGetFloat(g2stKey,out _g2st);
            dict.TryGetFloat(g1stKey,out _g1st);
            dict.TryGetFloat(bestKey,out _best);
            dict.TryGetString(showNameKey,out _showName);
            dict.TryGetString(belongsceneKey,out _belongscene);
            dict.TryGetString(mission1Key,out _mission1);
            dict.TryGetString(mission2Key,out _mission2);
            dict.TryGetString(mission3Key,out _mission3);
            // This call must come after the TryGet calls. LoadFromSavedData passes each field's
            // current value as the fallback, so a field falls back to its dictionary value.
            // Swapping the two steps would let definition values overwrite saved ones.
            LoadFromSavedData(dataKey);
        }
        /// <summary>
        /// Each GetX call receives the field's current value as its fallback argument. On a freshly
        /// constructed object that fallback is false, 0, 0f or null.
        /// </summary>
        public override void LoadFromSavedData(string dataKey)
        {
            _key = dataKey;
            // For level1 this line reads "level1_isunlcok". Reads here and writes in the setters
            // build the key in the same way, so a value a setter saved is the one read back here.
            _isunlcok = GDEDataManager.GetBool(_key + "_" + isunlcokKey,_isunlcok);
            _isCompleted = GDEDataManager.GetBool(_key + "_" + isCompletedKey,_isCompleted);
            _mission1Completed = GDEDataManager.GetBool(_key + "_" + mission1CompletedKey,_mission1Completed);
            _mission2Completed = GDEDataManager.GetBool(_key + "_" + mission2CompletedKey,_mission2Completed);
            _mission3Completed = GDEDataManager.GetBool(_key + "_" + mission3CompletedKey,_mission3Completed);
            _unlockMoney = GDEDataManager.GetInt(_key + "_" + unlockMoneyKey,_unlockMoney);
            _initPeopleCount = GDEDataManager.GetInt(_key + "_" + initPeopleCountKey,_initPeopleCount);
            _hp = GDEDataManager.GetInt(_key + "_" + hpKey,_hp);
            _nowStars = GDEDataManager.GetInt(_key + "_" + nowStarsKey,_nowStars);
            _money = GDEDataManager.GetInt(_key + "_" + moneyKey,_money);
            _exmoney = GDEDataManager.GetInt(_key + "_" + exmoneyKey,_exmoney);
            _weather = GDEDataManager.GetInt(_key + "_" + weatherKey,_weather);
            _Time = GDEDataManager.GetFloat(_key + "_" + TimeKey,_Time);
            _g3st = GDEDataManager.GetFloat(_key + "_" + g3stKey,_g3st);
            _g2st = GDEDataManager.GetFloat(_key + "_" + g2stKey,_g2st);
            _g1st = GDEDataManager.GetFloat(_key + "_" + g1stKey,_g1st);
            _best = GDEDataManager.GetFloat(_key + "_" + bestKey,_best);
            _showName = GDEDataManager.GetString(_key + "_" + showNameKey,_showName);
            _belongscene = GDEDataManager.GetString(_key + "_" + belongsceneKey,_belongscene);
            _mission1 = GDEDataManager.GetString(_key + "_" + mission1Key,_mission1);
            _mission2 = GDEDataManager.GetString(_key + "_" + mission2Key,_mission2);
            _mission3 = GDEDataManager.GetString(_key + "_" + mission3Key,_mission3);
        }

        /// <summary>
        /// The reset runs in two steps. It first asks the manager to reset the stored value, then
        /// fetches the record's definition dictionary and re-reads only this one field. The field
        /// is assigned through out, not through the setter, so no SetBool write follows the reset.
        /// </summary>
        public void Reset_isunlcok()
        {
            GDEDataManager.ResetToDefault(_key, isunlcokKey);
            Dictionary<string, object> _dict;
            GDEDataManager.Get(_key, out _dict);
            _dict.TryGetBool(isunlcokKey,out _isunlcok);
        }
        public void Reset_isCompleted()
        {
            GDEDataManager.ResetToDefault(_key, isCompletedKey);
            Dictionary<string, object> _dict;
            GDEDataManager.Get(_key, out _dict);
            _dict.TryGetBool(isCompletedKey,out _isCompleted);
        }
        public void Reset_mission1Completed()
        {
            GDEDataManager.ResetToDefault(_key, mission1CompletedKey);
            Dictionary<string, object> _dict;
            GDEDataManager.Get(_key, out _dict);
            _dict.TryGetBool(mission1CompletedKey,out _mission1Completed);
        }
        public void Reset_mission2Completed()
        {
            GDEDataManager.ResetToDefault(_key, mission2CompletedKey);
            Dictionary<string, object> _dict;
            GDEDataManager.Get(_key, out _dict);
            _dict.TryGetBool(mission2CompletedKey,out _mission2Completed);
        }
        public void Reset_mission3Completed()
        {
            GDEDataManager.ResetToDefault(_key, mission3CompletedKey);
            Dictionary<string, object> _dict;
            GDEDataManager.Get(_key, out _dict);
            _dict.TryGetBool(mission3CompletedKey,out _mission3Completed);
        }
        /// <summary>
        /// Int resets work the same way with TryGetInt. Every other field of the record keeps both
        /// its in-memory and its stored value.
        /// </summary>
        public void Reset_unlockMoney()
        {
            GDEDataManager.ResetToDefault(_key, unlockMoneyKey);
            Dictionary<string, object> _dict;
            GDEDataManager.Get(_key, out _dict);
            _dict.TryGetInt(unlockMoneyKey,out _unlockMoney);
        }
        public void Reset_initPeopleCount()
        {
            GDEDataManager.ResetToDefault(_key, initPeopleCountKey);
            Dictionary<string, object> _dict;
            GDEDataManager.Get(_key, out _dict);
            _dict.TryGetInt(initPeopleCountKey,out _initPeopleCount);
        }
        public void Reset_hp()
        {
            GDEDataManager.ResetToDefault(_key, hpKey);
            Dictionary<string, object> _dict;
            GDEDataManager.Get(_key, out _dict);
            _dict.TryGetInt(hpKey,out _hp);
        }
        public void Reset_nowStars()
        {
            GDEDataManager.ResetToDefault(_key, nowStarsKey);
            Dictionary<string, object> _dict;
            GDEDataManager.Get(_key, out _dict);
            _dict.TryGetInt(nowStarsKey,out _nowStars);
        }
        public void Reset_money()
        {
            GDEDataManager.ResetToDefault(_key, moneyKey);
            Dictionary<string, object> _dict;
            GDEDataManager.Get(_key, out _dict);
            _dict.TryGetInt(moneyKey,out _money);
        }
        public void Reset_exmoney()
        {
            GDEDataManager.ResetToDefault(_key, exmoneyKey);
            Dictionary<string, object> _dict;
            GDEDataManager.Get(_key, out _dict);
            _dict.TryGetInt(exmoneyKey,out _exmoney);
        }
        public void Reset_weather()
        {
            GDEDataManager.ResetToDefault(_key, weatherKey);
            Dictionary<string, object> _dict;
            GDEDataManager.Get(_key, out _dict);
            _dict.TryGetInt(weatherKey,out _weather);
        }
        /// <summary>
        /// Each float field resets on its own, so resetting g1st leaves g2st, g3st and best
        /// untouched.
        /// </summary>
        public void Reset_Time()
        {
            GDEDataManager.ResetToDefault(_key, TimeKey);
            Dictionary<string, object> _dict;
            GDEDataManager.Get(_key, out _dict);
            _dict.TryGetFloat(TimeKey,out _Time);
        }
        public void Reset_g3st()
        {
            GDEDataManager.ResetToDefault(_key, g3stKey);
            Dictionary<string, object> _dict;
            GDEDataManager.Get(_key, out _dict);
            _dict.TryGetFloat(g3stKey,out _g3st);
        }
        public void Reset_g2st()
        {
            GDEDataManager.ResetToDefault(_key, g2stKey);
            Dictionary<string, object> _dict;
            GDEDataManager.Get(_key, out _dict);
            _dict.TryGetFloat(g2stKey,out _g2st);
        }
        public void Reset_g1st()
        {
            GDEDataManager.ResetToDefault(_key, g1stKey);
            Dictionary<string, object> _dict;
            GDEDataManager.Get(_key, out _dict);
            _dict.TryGetFloat(g1stKey,out _g1st);
        }
        public void Reset_best()
        {
            GDEDataManager.ResetToDefault(_key, bestKey);
            Dictionary<string, object> _dict;
            GDEDataManager.Get(_key, out _dict);
            _dict.TryGetFloat(bestKey,out _best);
        }
        /// <summary>
        /// String resets re-read the field through TryGetString and keep the same reset-then-fetch
        /// order as the bool resets.
        /// </summary>
        public void Reset_showName()
        {
            GDEDataManager.ResetToDefault(_key, showNameKey);
            Dictionary<string, object> _dict;
            GDEDataManager.Get(_key, out _dict);
            _dict.TryGetString(showNameKey,out _showName);
        }
        public void Reset_belongscene()
        {
            GDEDataManager.ResetToDefault(_key, belongsceneKey);
            Dictionary<string, object> _dict;
            GDEDataManager.Get(_key, out _dict);
            _dict.TryGetString(belongsceneKey,out _belongscene);
        }
        public void Reset_mission1()
        {
            GDEDataManager.ResetToDefault(_key, mission1Key);
            Dictionary<string, object> _dict;
            GDEDataManager.Get(_key, out _dict);
            _dict.TryGetString(mission1Key,out _mission1);
        }
        public void Reset_mission2()
        {
            GDEDataManager.ResetToDefault(_key, mission2Key);
            Dictionary<string, object> _dict;
            GDEDataManager.Get(_key, out _dict);
            _dict.TryGetString(mission2Key,out _mission2);
        }
        /// <summary>
        /// This reset uses mission3Key, not mission3CompletedKey, so it leaves the
        /// mission3Completed flag as it is.
        /// </summary>
        public void Reset_mission3()
        {
            GDEDataManager.ResetToDefault(_key, mission3Key);
            Dictionary<string, object> _dict;
            GDEDataManager.Get(_key, out _dict);
            _dict.TryGetString(mission3Key,out _mission3);
        }

        /// <summary>
        /// Resets all twenty-two keys with one ResetToDefault call per field, in an order unrelated
        /// to the field declarations, then reloads the whole record with LoadFromDict. Because
        /// LoadFromDict also calls LoadFromSavedData, any value still stored for this key after the
        /// resets is laid over the definition values.
        /// </summary>
        public void ResetAll()
        {
            GDEDataManager.ResetToDefault(_key,isunlcokKey);
            GDEDataManager.ResetToDefault(_key,showNameKey);
            GDEDataManager.ResetToDefault(_key,belongsceneKey);
            GDEDataManager.ResetToDefault(_key,unlockMoneyKey);
            GDEDataManager.ResetToDefault(_key,TimeKey);
            GDEDataManager.ResetToDefault(_key,g3stKey);
            GDEDataManager.ResetToDefault(_key,g2stKey);
            GDEDataManager.ResetToDefault(_key,g1stKey);
            GDEDataManager.ResetToDefault(_key,initPeopleCountKey);
            GDEDataManager.ResetToDefault(_key,hpKey);
            GDEDataManager.ResetToDefault(_key,nowStarsKey);
            GDEDataManager.ResetToDefault(_key,moneyKey);
            GDEDataManager.ResetToDefault(_key,bestKey);
            GDEDataManager.ResetToDefault(_key,exmoneyKey);
            GDEDataManager.ResetToDefault(_key,mission1Key);
            GDEDataManager.ResetToDefault(_key,mission2Key);
            GDEDataManager.ResetToDefault(_key,mission3Key);
            GDEDataManager.ResetToDefault(_key,weatherKey);
            GDEDataManager.ResetToDefault(_key,isCompletedKey);
            GDEDataManager.ResetToDefault(_key,mission1CompletedKey);
            GDEDataManager.ResetToDefault(_key,mission2CompletedKey);
            GDEDataManager.ResetToDefault(_key,mission3CompletedKey);
            // The dictionary is fetched once, after every reset has run, so the reload sees the
            // state after the resets. If Get gives null, LoadFromDict takes its null branch and
            // reads saved data only.
            Dictionary<string, object> _dict;
            GDEDataManager.Get(_key, out _dict);
            LoadFromDict(_key,_dict);
        }
    }
}
