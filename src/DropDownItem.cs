using UnityEngine;
using UnityEngine.Events;
using System;
using System.Collections.Generic;

public class DropDownItem : MonoBehaviour
{
    [Serializable]
    public class DropDownEvent : UnityEvent<DropDownItem>
    {
    }

    public List<string> options = new List<string>();
    public string Value = string.Empty;
    public DropDownEvent onValueChanged = new DropDownEvent();

    public void Init(List<string> names, string current)
    {
        options = names;
        Value = current;
    }

    /// <summary>
    /// Choosing an option sets Value and raises the change event with this item.
    /// </summary>
    public void Choose(int index)
    {
        Value = options[index];
        onValueChanged.Invoke(this);
    }
}
