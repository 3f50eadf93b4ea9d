/*
 * Measures block shapes once and writes the results to the log. Update starts SaveImpl a single
 * time, guarded by the saved flag. SaveImpl steps the shared Block through every level of each
 * card type, reads its elements into one DebugInfo per level and captures a screenshot. After all
 * card types it passes the nested lists, one per card type, to Output, which joins them into a
 * single CSV-style log entry.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BlockImagePanel : MonoBehaviour
{
    /// <summary>
    /// Measures for one level; surroundLevel is the bounding-box area minus blockNum, and flagNum
    /// counts elements with isBan set.
    /// </summary>
    public class DebugInfo
    {
        public string name;
        public int blockNum;
        public int flagNum;
        public int surroundLevel;

        public DebugInfo()
        {
        }
    }

    [SerializeField]
    private Block block;

    private bool saved;

    public BlockImagePanel()
    {
    }

    private void Update()
    {
        if (saved)
        {
            return;
        }
        saved = true;
        StartCoroutine(SaveImpl());
    }

    /// <summary>
    /// For the two card types starting at Hole, records per level the element count, the flag
    /// count, and the empty cells in the bounding box, then logs them as CSV.
    /// </summary>
    private IEnumerator SaveImpl()
    {
        List<List<DebugInfo>> infoLists = new List<List<DebugInfo>>();
        for (int i = (int)BlockType.CardType.Hole; i < (int)BlockType.CardType.Hole + 2; i++)
        {
            List<DebugInfo> infoList = new List<DebugInfo>();
            BlockType.CardType cardType = (BlockType.CardType)i;
            int maxLevel = BlockType.MaxLevel(cardType);
            for (int j = 1; j <= maxLevel; j++)
            {
                int exp = BlockCardTypeInfo.LevelExp(j);
                BlockCardTypeInfo info = new BlockCardTypeInfo((BlockType.CardType)i, exp);
                block.SetType(info, true);
                block.NoDragType();
                // The pause lets the frame with the new type render before the elements are
                // measured and the screenshot is taken.
                yield return new WaitForSeconds(0.1f);
                DebugInfo debugInfo = new DebugInfo();
                debugInfo.name = ((BlockType.CardType)i).ToString();
                debugInfo.blockNum = block.elements.Count;
                int flagNum = 0;
                // The sentinels assume element coordinates lie strictly between -100 and 100.
                // Example: elements (0,0), (1,0) and (0,1) give a 2 by 2 box, so surroundLevel is
                // 4 - 3 = 1.
                int minX = 100;
                int minY = 100;
                int maxX = -100;
                int maxY = -100;
                foreach (var one in block.elements)
                {
                    if (one.isBan)
                    {
                        flagNum++;
                    }
                    if (minX > one.x)
                    {
                        minX = one.x;
                    }
                    if (maxX < one.x)
                    {
                        maxX = one.x;
                    }
                    if (minY > one.y)
                    {
                        minY = one.y;
                    }
                    if (maxY < one.y)
                    {
                        maxY = one.y;
                    }
                }
                debugInfo.flagNum = flagNum;
                debugInfo.surroundLevel = (maxX - minX + 1) * (maxY - minY + 1) - debugInfo.blockNum;
                infoList.Add(debugInfo);
                // Also keeps a picture of each level, named by card type index and level.
                SaveImage(i, j);
                yield return new WaitForSeconds(0.4f);
            }
            infoLists.Add(infoList);
        }
        Output(infoLists);
    }

    /// <summary>
    /// Produces one line per card type: the name, then blockNum, flagNum and surroundLevel for each
    /// level in order, each followed by a comma, as in a name then 4,0,0,5,1,1, for two levels.
    /// </summary>
    private void Output(List<List<DebugInfo>> infoes)
    {
        string str = string.Empty;
        foreach (var infoList in infoes)
        {
            // The name comes from the first level, so every card type must have at least one
            // level.
            str += infoList[0].name;
            str += ",";
            foreach (var info in infoList)
            {
                str += info.blockNum;
                str += ",";
                str += info.flagNum;
                str += ",";
                str += info.surroundLevel;
                str += ",";
            }
            str += Environment.NewLine;
        }
        Debug.Log(str);
    }

    private void SaveImage(int i, int j)
    {
        Application.CaptureScreenshot("Assets/Develops/picture" + i + "-" + j + ".png");
    }
}
