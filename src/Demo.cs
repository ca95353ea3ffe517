/*
 * Lets a tester step one node through every merge type with on-screen buttons. Awake colours the
 * node red and makes its four cells half transparent. Each button press clears the shared merge
 * list, merges the node's cells for the chosen type, fires the animator's Activate trigger and
 * shows the type's name.
 */
using UnityEngine;

public class Demo : MonoBehaviour
{
    public Node CurrentNode;
    public float ScaleValue;
    public UnityEngine.UI.Text Label;
    public Animator CurrentAnimator;

    private NodeMergeType nodeMergeType;


    private void Awake()
    {
        CurrentNode.Initalise(NodeType.Red);

        CurrentNode.TopCell.ChangeAlpha(0.5f);
        CurrentNode.BottomCell.ChangeAlpha(0.5f);
        CurrentNode.RightCell.ChangeAlpha(0.5f);
        CurrentNode.LeftCell.ChangeAlpha(0.5f);
    }

    private void OnGUI()
    {
        if (GUI.Button(new Rect(10, 10, 100, 50), "Next"))
        {
            int currentValue = (int)nodeMergeType;

            // Next stops stepping at the last merge type, so from TopBottomLeftRight it stays there.
            if (currentValue < (int)NodeMergeType.TopBottomLeftRight)
            {
                currentValue++;
            }
            nodeMergeType = (NodeMergeType)currentValue;
            // ClearMergeList is static and runs before every merge, so each press starts after a
            // clear rather than adding to the last merge.
            Node.ClearMergeList();
            CurrentNode.MergeNodeCells(nodeMergeType);
            CurrentAnimator.SetTrigger("Activate");

            Label.text = nodeMergeType.ToString();

        }

        if (GUI.Button(new Rect(110, 10, 100, 50), "Prev"))
        {
            int currentValue = (int)nodeMergeType;
            if (currentValue > 0)
            {
                currentValue--;
            }
            nodeMergeType = (NodeMergeType)currentValue;
            Node.ClearMergeList();
            CurrentNode.MergeNodeCells(nodeMergeType);
            CurrentAnimator.SetTrigger("Activate");
            Label.text = nodeMergeType.ToString();
        }

        if (GUI.Button(new Rect(210, 10, 100, 50), "Restart"))
        {
            Node.ClearMergeList();
            CurrentNode.MergeNodeCells(nodeMergeType);
            CurrentAnimator.SetTrigger("Activate");
            Label.text = nodeMergeType.ToString();
        }
    }
}
