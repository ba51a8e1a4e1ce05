/*
 * Runs a tree of mission steps laid out as child objects, with their settings saved through the
 * extra-data mechanism. MissionStart marks a node active and, for a parent node, starts either its
 * first child or all of its children. MissionComplete marks the node done and can complete the
 * parent first. MissionJump then picks a sibling to start next according to the jump type. The
 * object name shows the state as running or done, and the static freecount totals completions
 * across all nodes.
 */
using UnityEngine;

public class MissionNode : EasyPrefabExData {

    [Header("是否为父节点")]
    public bool isParent = false;
    [Header("是否为并行")]
    public bool isParallel = false;
    [Header("是否自动完成")]
    public bool isAutoComplete = false;
    [Header("完成时完成父节点")]
    public bool isCompleteParent  = false;
    public bool isActive = false;
    public bool isComplete = false;
    public string nodeName = string.Empty;
    public JumpType jumpType;
    public int JumpTo;

    /// <summary>
    /// NEXT, BACK and JUMP choose a sibling by index; RANDOM picks an unfinished sibling from the
    /// middle of the list.
    /// </summary>
    public enum JumpType
    {
        NEXT,
        BACK,
        JUMP,
        RANDOM,
    }

    public void MissionJump()
    {
        if(jumpType == JumpType.NEXT)
        {
            // A last sibling set to NEXT starts nothing, and neither does a target that lacks
            // MissionNode.
            if(transform.parent.childCount > transform.GetSiblingIndex() + 1)
            {
                Transform obj = transform.parent.GetChild(transform.GetSiblingIndex() + 1);
                if (obj.GetComponent<MissionNode>() != null)
                {
                    obj.GetComponent<MissionNode>().MissionStart();
                }
            }
        }

        if (jumpType == JumpType.BACK)
        {
            if (transform.GetSiblingIndex() > 0)
            {
                Transform obj = transform.parent.GetChild(transform.GetSiblingIndex() - 1);
                if (obj.GetComponent<MissionNode>() != null)
                {
                    obj.GetComponent<MissionNode>().MissionStart();
                }
            }
        }

        if (jumpType == JumpType.JUMP)
        {
            
            // JumpTo is an absolute sibling index under the same parent, not an offset from this
            // node.
            if (transform.parent.childCount > JumpTo)
            {
                Transform obj = transform.parent.GetChild(JumpTo);
                if (obj.GetComponent<MissionNode>() != null)
                {
                    obj.GetComponent<MissionNode>().MissionStart();
                }
            }
        }

        if (jumpType == JumpType.RANDOM)
        {
            int total;
            Transform obj;
            // The int Random.Range excludes its maximum, so indices 2 to childCount-3 are drawn,
            // and the first two and last two siblings are never picked here. With 8 siblings it
            // draws from 2 to 5 and retries up to 5 times while the pick is complete.
            total = transform.parent.childCount - 3;
            int a = Random.Range(2, transform.parent.childCount - 2);
            obj = transform.parent.GetChild(a);
            while (obj.GetComponent<MissionNode>().isComplete && total > 0)
            {
                a = Random.Range(2, transform.parent.childCount - 2);
                obj = transform.parent.GetChild(a);
                total--;
            }

            if (!obj.GetComponent<MissionNode>().isComplete)
            {
                obj.GetComponent<MissionNode>().MissionStart();
            }
            else
            {
                Debug.Log("transform.parent.childCount:" + transform.parent.childCount);

                // When the retries run out on finished siblings, the last sibling is started instead.
                a = transform.parent.childCount - 1;
                obj = transform.parent.GetChild(a);
                obj.GetComponent<MissionNode>().MissionStart();
            }
        }
    }
    
    public static  int freecount = 0;

    void Start()
    {
        MissionInit();
    }

    /// <summary>
    /// jumpType is stored under its enum type name, which base SetExData does not convert, so the
    /// SetExData override restores it by comparing the text.
    /// </summary>
    public override void GetExData()
    {
        base.GetExData();

        this.RegisterValue(jumpType,"jumpType");
        this.RegisterValue(JumpTo,"JumpTo");

        this.RegisterValue(isParent,"isParent");
        this.RegisterValue(isParallel, "isParallel");
        this.RegisterValue(isAutoComplete, "isAutoComplete");
        this.RegisterValue(isCompleteParent, "isCompleteParent");
        // nodeName is refreshed from the object name at capture time, and MissionInit later
        // restores that name.
        nodeName = gameObject.name;
        this.RegisterValue(nodeName, "nodeName");
    }

    /// <summary>
    /// The base call sets the bool and int fields first; this loop then handles only the jumpType
    /// entry.
    /// </summary>
    public override void SetExData(System.Collections.Generic.List<EasyPrefabsStringData> list)
    {
        base.SetExData(list);

        for (int i =0 ;i < list.Count;i ++ )
        {
            if(list[i].Name == "jumpType")
            {
                if (list[i].value == JumpType.BACK.ToString())
                {
                    jumpType = JumpType.BACK;
                }
                if (list[i].value == JumpType.JUMP.ToString())
                {
                    jumpType = JumpType.JUMP;
                }
                if (list[i].value == JumpType.NEXT.ToString())
                {
                    jumpType = JumpType.NEXT;
                }
                if (list[i].value == JumpType.RANDOM.ToString())
                {
                    jumpType = JumpType.RANDOM;
                }
            }
        }
    }

    /// <summary>
    /// At Start, the object name is reset to the saved nodeName, which drops any state suffix.
    /// </summary>
    public virtual void MissionInit()
    {
        name = nodeName;
    }

    public virtual void MissionStart()
    {
        isActive = true;
        name = nodeName + "--Running...";
        if(isParent)
        {
            if (!isParallel)
            {
                if (transform.childCount > 0)
                {
                    Transform obj = transform.GetChild(0);
                    if (obj.GetComponent<MissionNode>() != null)
                    {
                        obj.GetComponent<MissionNode>().MissionStart();
                    }
                }
            }
            else
            {
                for(int i=0;i<transform.childCount;i++)
                {
                    Transform obj = transform.GetChild(i);
                    if (obj.GetComponent<MissionNode>() != null)
                    {
                        obj.GetComponent<MissionNode>().MissionStart();
                    }
                }
            }
        }

        // Auto-completion runs after the children are started, so a parallel parent has started
        // all of its children before it finishes and jumps.
        if (isAutoComplete)
        {
            MissionComplete();
        }
    }

    public virtual void MissionComplete()
    {
        name = nodeName + "--Done";
        isActive = false;

        // The parent completes, and runs its own jump, before this node is marked complete and
        // jumps.
        if(isCompleteParent)
        {
            if (transform.parent.GetComponent<MissionNode>() != null)
            {
                transform.parent.GetComponent<MissionNode>().MissionComplete();
            }
        }

        isComplete = true;
        // freecount is shared by every MissionNode and only ever increases.
        freecount ++;
        MissionJump();
    }
}
