/*
 * Stores named field values as name, type-name and text triples, and writes them back onto a
 * component by reflection. A subclass overrides GetExData to clear dataList and refill it through
 * RegisterValue. SetExData later parses each entry by its recorded type and assigns the public
 * field of the same name.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Reflection;
using System;


[Serializable]
public class EasyPrefabsStringData
{
    public string Name;
    public string type;
    public string value;
}

public class EasyPrefabExData : MonoBehaviour {

    [HideInInspector]
    public List<EasyPrefabsStringData> dataList = new List<EasyPrefabsStringData>();

    public virtual void GetExData()
    {
        dataList.Clear();
    }

    /// <summary>
    /// list must be non-null. Entries are applied in order, so if a name repeats, the later value
    /// wins.
    /// </summary>
    public virtual void SetExData(List<EasyPrefabsStringData> list)
    {
        for(int i=0;i<list.Count;i++)
        {
            try
            {
                // GetField with only a name finds only public fields, so a private field is
                // reported as missing.
                FieldInfo info = GetType().GetField(list[i].Name);

                if(info != null)
                {
                    // Only bool, float, int and string type names are converted. An entry of any
                    // other type, such as an enum, is left unset here, and a subclass has to
                    // handle it itself.
                    if(list[i].type == true.GetType().FullName)
                    {
                        info.SetValue(this, bool.Parse(list[i].value));
                    }
                    if (list[i].type == 1.0f.GetType().FullName)
                    {
                        info.SetValue(this, float.Parse(list[i].value));
                    }
                    if (list[i].type == 1.GetType().FullName)
                    {
                        info.SetValue(this, int.Parse(list[i].value));
                    }
                    if (list[i].type == string.Empty.GetType().FullName)
                    {
                        info.SetValue(this, (list[i].value));
                    }
                }
                else
                {
                    Debug.Log(gameObject.name + " didn't have a field :" + list[i].Name,gameObject);
                }
            }
            catch (Exception)
            {
                Debug.LogError(gameObject.name + " -> Field Name "+list[i].Name+" Set Value Value Error ", gameObject);
            }
        }
    }

    public void RegisterValue<T>(T addValue, string variable)
    {
        EasyPrefabsStringData data = new EasyPrefabsStringData();

        data.Name = variable;
        data.type = addValue.GetType().FullName;
        // The value is kept as ToString text, so a float of 1.5 is stored as "1.5" and read back
        // with float.Parse.
        data.value = addValue.ToString();

        dataList.Add(data);
    }
}
