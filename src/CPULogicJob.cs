/*
 * Chooses one CPU turn, either a skill use or a block placement, and stores it in Result.
 * LoopCount is the entry point: during the scripted tutorial it returns fixed moves, otherwise
 * ShouldUseSkill decides whether to spend a skill charge and ThinkNextPlace dispatches on the CPU
 * level to a random, one-ply or two-ply search. The searches list legal placements per block set
 * through BoardUtility, simulate each on a board, and score it with SurroundInfo or FillInfo. All
 * searches in one job share a single thinking budget measured from initThinkTime.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Diagnostics;

public class CPULogicJob
{

    public bool IsEnd { get; set; }
    public int Count { get; set; }
    public Action<CPULogicJob> CallBack { get; set; }
    /// <summary>
    /// Set by LoopCount. A BLOCK answer carries a null placeInfo when ThinkNextPlace finds no move.
    /// </summary>
    public CPUAnswer Result { get; set; }

    /// <summary>
    /// Side the CPU plays; simulated placements use Black when true and White otherwise, and scores
    /// are read from this side's view.
    /// </summary>
    bool isBlack;
    List<BlockSet> sets;
    List<BlockSet> enemySets;
    SkillBattleInfo skill;
    SkillBattleInfo enemySkill;
    List<CellInfo> cells;
    CPULevel.Type levelType;
    /// <summary>
    /// Blocks this side still has to place; it drives skill timing in ShouldUseSkill, last-block
    /// scoring in ThinkCPULevelFirst and flag scoring for ThinkSecondWithFlag.
    /// </summary>
    int leftBlockNumber;
    /// <summary>
    /// Start of the thinking budget; because it is a field, nested searches in ThinkCPULevelSecond
    /// all draw on the same budget.
    /// </summary>
    DateTime initThinkTime;
    CPULogic.TutorialState tutorialState;

    public CPULogicJob(bool _isBlack, List<BlockSet> _sets, List<BlockSet> _enemySets, SkillBattleInfo _skill, SkillBattleInfo _enemySkill, List<CellInfo> cellInfoes, CPULevel.Type level, int _leftBlockNumber, CPULogic.TutorialState _tutorialState, DateTime _initThinkTime, Action<CPULogicJob> callback = null)
    {
        IsEnd = false;
        Count = 0;
        CallBack = callback;
        isBlack = _isBlack;
        sets = _sets;
        enemySets = _enemySets;
        skill = _skill;
        enemySkill = _enemySkill;
        cells = cellInfoes;
        levelType = level;
        leftBlockNumber = _leftBlockNumber;
        initThinkTime = _initThinkTime;
        tutorialState = _tutorialState;
    }

    /// <summary>
    /// While the tutorial runs, each scripted enemy state maps to a fixed cell, direction and third
    /// PlaceInfo argument, and any other non-end tutorial state leaves placeInfo unset. Outside the
    /// tutorial a skill answer is tried first, then a placement from ThinkNextPlace.
    /// </summary>
    public void LoopCount()
    {
        Result = new CPUAnswer();
        if (tutorialState != CPULogic.TutorialState.EnemyEnd)
        {
            Result.answerType = CPUAnswer.AnswerType.BLOCK;
            if (tutorialState == CPULogic.TutorialState.Enemy1st)
            {
                Result.placeInfo = new PlaceInfo(BoardUtility.GetCell(11, 8, cells), Block.Direction.Agree270, 0);
            }
            else if (tutorialState == CPULogic.TutorialState.Enemy2nd)
            {
                // The second scripted turn uses the skill on (9, 8) while charges remain and
                // switches to a fixed placement once they are gone.
                if (skill.skillCount > 0)
                {
                    Result.answerType = CPUAnswer.AnswerType.SKILL;
                    Result.skillInfo = new SkillInfo();
                    Result.skillInfo.type = skill.skill.type;
                    var list = new List<IntVector2>();
                    list.Add(new IntVector2(9, 8));
                    Result.skillInfo.points = list;
                }
                else
                {
                    Result.placeInfo = new PlaceInfo(BoardUtility.GetCell(8, 8, cells), Block.Direction.Agree90, 2);
                }
            }
            else if (tutorialState == CPULogic.TutorialState.Enemy3rd)
            {
                Result.placeInfo = new PlaceInfo(BoardUtility.GetCell(9, 9, cells), Block.Direction.Agree0, 1);
            }
            else if (tutorialState == CPULogic.TutorialState.Enemy4th)
            {
                Result.placeInfo = new PlaceInfo(BoardUtility.GetCell(7, 9, cells), Block.Direction.Agree90, 0);
            }
        }
        else if (ShouldUseSkill())
        {
            Result.answerType = CPUAnswer.AnswerType.SKILL;
            Result.skillInfo = new SkillInfo();
            // ShouldUseSkill returned true only after the same call gave a non-empty list, so the
            // random picks below have a target to choose from.
            List<SkillUtility.TargetInfo> targetsInfo = SkillUtility.TargetCells(isBlack, skill.skill.type, cells);
            Result.skillInfo.type = skill.skill.type;
            List<IntVector2> target = new List<IntVector2>();
            if (levelType == CPULevel.Type.Normal)
            {
                var random = new System.Random();
                target.Add(targetsInfo[random.Next(targetsInfo.Count)].target.ToIntVector2());
            }
            else
            {
                int max = -1;
                CellInfo currentSkillCell = null;
                foreach (var info in targetsInfo)
                {
                    // Flag changes count double. Example: self cells +3, self flags +1, enemy
                    // cells -2, enemy flags 0 give 3 + 2 + 2 + 0 = 7. Ties keep the earlier target
                    // because the comparison is strict.
                    int eval = info.selfCellIncreaseNum + info.selfFlagIncreaseNum * 2 + info.enemyCellDecreaseNum + info.enemyFlagDecreaseNum * 2;
                    if (max < eval)
                    {
                        max = eval;
                        currentSkillCell = info.target;
                    }
                }
                // A best score of 0 means no target changes anything, so a random target is used
                // instead.
                if (max > 0)
                {
                    target.Add(currentSkillCell.ToIntVector2());
                }
                else
                {
                    var random = new System.Random();
                    target.Add(targetsInfo[random.Next(targetsInfo.Count)].target.ToIntVector2());
                }
            }
            Result.skillInfo.points = target;
        }
        else
        {
            Result.answerType = CPUAnswer.AnswerType.BLOCK;
            Result.placeInfo = ThinkNextPlace(isBlack, sets, enemySets, cells, levelType);
        }
    }

    /// <summary>
    /// Player1Delegate and the tutorial never use skills, and the target list is built only after
    /// the cheaper checks pass. When charges are at least the blocks left, for example 2 charges
    /// with 2 blocks, the skill is always used; otherwise it is a coin flip.
    /// </summary>
    bool ShouldUseSkill()
    {
        if (levelType == CPULevel.Type.Player1Delegate)
        {
            return false;
        }
        if (tutorialState != CPULogic.TutorialState.EnemyEnd)
        {
            return false;
        }
        if (skill.skillCount <= 0)
        {
            return false;
        }
        if (leftBlockNumber == 8)
        {
            return false;
        }
        List<SkillUtility.TargetInfo> targetsInfo = SkillUtility.TargetCells(isBlack, skill.skill.type, cells);
        UnityEngine.Debug.Log("ShouldUseSkill: " + targetsInfo.Count);
        if (targetsInfo.Count <= 0)
        {
            return false;
        }
        if (skill.skillCount >= leftBlockNumber)
        {
            return true;
        }
        var random = new System.Random();
        if (random.Next(2) == 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Collects every legal placement of every block set into one list and picks uniformly, so a
    /// set with more legal placements is chosen more often. InsertRange at index 0 only changes the
    /// order, which a uniform pick ignores. Each placement is tagged with its set's box index so
    /// the caller knows which block to play.
    /// </summary>
    PlaceInfo ThinkCPULevelRandom(bool isBlack, List<BlockSet> sets, List<CellInfo> cellInfoes)
    {
        List<PlaceInfo> candidates = new List<PlaceInfo>();
        foreach (BlockSet blockSet in sets)
        {
            List<PlaceInfo> placeInfoes = BoardUtility.PlacableCells(isBlack, blockSet.element, blockSet.elementGroup, cellInfoes, blockSet.blockBoxIndex);
            if (placeInfoes.Count == 0)
            {
                continue;
            }
            foreach (var one in placeInfoes)
            {
                one.boxIndex = blockSet.blockBoxIndex;
            }
            candidates.InsertRange(0, placeInfoes);
        }
        if (candidates.Count == 0)
        {
            return null;
        }
        var random = new System.Random();
        return candidates[random.Next(candidates.Count)];
    }

    /// <summary>
    /// Pairs a candidate placement with its score, for the pool SelectThinkCPULevelFirst draws from
    /// and for duplicate checks in CalcFillInfo.
    /// </summary>
    public class EvalPlaceInfo
    {
        public PlaceInfo placeInfo;
        public int eval = 0;

        public EvalPlaceInfo(PlaceInfo _info, int _eval)
        {
            placeInfo = _info;
            eval = _eval;
        }
    }

    /// <summary>
    /// Compares wall-clock seconds since initThinkTime with CPULogic.CPULimitThinkingTime; the
    /// one-ply search checks it around each block set and returns its best so far once it is
    /// exceeded.
    /// </summary>
    bool IsTimeLimit()
    {
        var elapsedTime = DateTime.Now - initThinkTime;
        if (elapsedTime.TotalSeconds > CPULogic.CPULimitThinkingTime)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// ThinkFirstLevel1 always takes a random scored candidate. ThinkFirstLevel2 does that half the
    /// time. Every other level takes the best one. With no legal placement at all (bestInfo null)
    /// there is no move: null.
    /// </summary>
    PlaceInfo SelectThinkCPULevelFirst( List<EvalPlaceInfo> infoes, EvalPlaceInfo bestInfo)
    {
        if (bestInfo == null)
        {
            return null;
        }
        var random = new System.Random();
        if (levelType == CPULevel.Type.ThinkFirstLevel1)
        {
            if (infoes.Count > 0)
            {
                return infoes[random.Next(infoes.Count)].placeInfo;
            }
            return bestInfo.placeInfo;
        }
        if (levelType == CPULevel.Type.ThinkFirstLevel2)
        {
            if (infoes.Count > 0 && random.NextDouble() < 0.5)
            {
                return infoes[random.Next(infoes.Count)].placeInfo;
            }
            return bestInfo.placeInfo;
        }
        return bestInfo.placeInfo;
    }

    /// <summary>
    /// One-ply search. For each block set with a legal placement it scores surround candidates,
    /// then fill candidates, against one running max. A new best also adds the rest of that ranked
    /// list to infoes, so infoes ends up holding every scored candidate for the random levels. With
    /// thinkFlag set, flags add to surround scores.
    /// </summary>
    PlaceInfo ThinkCPULevelFirst(bool isBlack, List<BlockSet> sets, List<CellInfo> cellInfoes, bool thinkFlag = false)
    {
        // Only the white side treats its final block as the last one; last-block scoring drops
        // flags and the factor of 3.
        bool isLastBlock = (leftBlockNumber == 1 && !isBlack);
        List<EvalPlaceInfo> infoes = new List<EvalPlaceInfo>();
        EvalPlaceInfo bestInfo = null;
        // bestInfo is seeded below with score 0 from the first legal placement, so a move exists
        // even when nothing surrounds or fills; any scored candidate above -100 then replaces it.
        int max = -100;
        foreach (var blockSet in sets)
        {
            List<PlaceInfo> placeInfoes = BoardUtility.PlacableCells(isBlack, blockSet.element, blockSet.elementGroup, cellInfoes, blockSet.blockBoxIndex);
            if (placeInfoes.Count == 0)
            {
                continue;
            }
            if (bestInfo == null)
            {
                bestInfo = new EvalPlaceInfo(placeInfoes[0], 0);
                bestInfo.placeInfo.boxIndex = blockSet.blockBoxIndex;
            }

            if (IsTimeLimit())
            {
                return SelectThinkCPULevelFirst(infoes, bestInfo);
            }
            // These indices point into placeInfoes in its current order and must be used before
            // CalcFillInfo, which shuffles that same list in place.
            var surroundInfoes = CalcSurroundInfo(placeInfoes, blockSet.element, isBlack, cellInfoes, 1, thinkFlag, isLastBlock);
            if (surroundInfoes.Count > 0 && surroundInfoes[0].Evaluate(thinkFlag, isLastBlock) > max)
            {
                PlaceInfo bestPlaceInfo = placeInfoes[surroundInfoes[0].index];
                bestPlaceInfo.boxIndex = blockSet.blockBoxIndex;
                max = surroundInfoes[0].Evaluate(thinkFlag, isLastBlock);
                infoes.Add(new EvalPlaceInfo(bestPlaceInfo, max));
                bestInfo = new EvalPlaceInfo(bestPlaceInfo, max);
                for (int i = 1; i < surroundInfoes.Count; i++)
                {
                    PlaceInfo addPlaceInfo = placeInfoes[surroundInfoes[i].index];
                    addPlaceInfo.boxIndex = blockSet.blockBoxIndex;
                    infoes.Add(new EvalPlaceInfo(addPlaceInfo, surroundInfoes[i].Evaluate(thinkFlag, isLastBlock)));
                }
            }
            else if (surroundInfoes.Count > 0)
            {
                foreach (var one in surroundInfoes)
                {
                    PlaceInfo addPlaceInfo = placeInfoes[one.index];
                    addPlaceInfo.boxIndex = blockSet.blockBoxIndex;
                    infoes.Add(new EvalPlaceInfo(addPlaceInfo, one.Evaluate(thinkFlag, isLastBlock)));
                }
            }

            // infoes is passed so placements already scored by the surround step are skipped; fill
            // scores are then compared with the same max.
            var fillInfoes = CalcFillInfo(placeInfoes, blockSet.element, isBlack, cellInfoes, 1, infoes, isLastBlock);
            // Surround scores are multiplied by 3 and fill scores are not. Example: a surround
            // with 1 empty, 0 enemy and a 4-element block scores 15, so a fill needs a net gain of
            // at least 16 to become the best.
            if (fillInfoes.Count > 0 && fillInfoes[0].Evaluate(isLastBlock) > max)
            {
                PlaceInfo bestPlaceInfo = placeInfoes[fillInfoes[0].index];
                bestPlaceInfo.boxIndex = blockSet.blockBoxIndex;
                infoes.Add(new EvalPlaceInfo(bestPlaceInfo, fillInfoes[0].Evaluate(isLastBlock)));
                bestInfo = new EvalPlaceInfo(bestPlaceInfo, fillInfoes[0].Evaluate(isLastBlock));
                max = fillInfoes[0].Evaluate(isLastBlock);
                for (int i = 1; i < fillInfoes.Count; i++)
                {
                    PlaceInfo addPlaceInfo = placeInfoes[fillInfoes[i].index];
                    addPlaceInfo.boxIndex = blockSet.blockBoxIndex;
                    infoes.Add(new EvalPlaceInfo(addPlaceInfo, fillInfoes[i].Evaluate(isLastBlock)));
                }
            }
            else if (fillInfoes.Count > 0)
            {
                foreach (var info in fillInfoes)
                {
                    PlaceInfo addPlaceInfo = placeInfoes[info.index];
                    addPlaceInfo.boxIndex = blockSet.blockBoxIndex;
                    infoes.Add(new EvalPlaceInfo(addPlaceInfo, info.Evaluate(isLastBlock)));
                }
            }

            if (IsTimeLimit())
            {
                return SelectThinkCPULevelFirst(infoes, bestInfo);
            }
        }

        return SelectThinkCPULevelFirst(infoes, bestInfo);
    }

    /// <summary>
    /// Two-ply search. For each placement that surrounds something, it places the block on a
    /// simulated board, lets ThinkCPULevelFirst pick the opponent's reply from enemySets at this
    /// job's level, applies that reply, and scores the resulting cell difference from this side's
    /// view. The highest score wins; with no surround candidate at all, the first legal placement
    /// of the first placeable set is returned.
    /// </summary>
    private PlaceInfo ThinkCPULevelSecond(bool isBlack, List<BlockSet> sets, List<BlockSet> enemySets, List<CellInfo> cellInfoes, bool thinkFlag)
    {
        PlaceInfo bestPlaceInfo = null;
        int bestNum = 0;
        int thinkNum = 0;
        int max = -1000;
        foreach (var blockSet in sets)
        {
            List<PlaceInfo> placeInfoes = BoardUtility.PlacableCells(isBlack, blockSet.element, blockSet.elementGroup, cellInfoes, blockSet.blockBoxIndex);
            if (placeInfoes.Count == 0)
            {
                continue;
            }
            if (bestPlaceInfo == null)
            {
                bestPlaceInfo = placeInfoes[0];
                bestPlaceInfo.boxIndex = blockSet.blockBoxIndex;
            }

            var surroundInfoes = CalcSurroundInfo(placeInfoes, blockSet.element, isBlack, cellInfoes, 5);
            var placeNumbers = new List<int>();
            foreach (var surroundInfo in surroundInfoes)
            {
                placeNumbers.Add(surroundInfo.index);
            }
            foreach (var number in placeNumbers)
            {
                PlaceInfo oneInfo = placeInfoes[number];
                BoardInfo boardInfo = BoardUtility.CreateBoardInfo(oneInfo.cell, blockSet.element, oneInfo.direction, isBlack, cellInfoes, true, false);
                PlaceInfo nextInfo = ThinkCPULevelFirst(!isBlack, enemySets, boardInfo.cells, thinkFlag);
                // Assumes the reply's boxIndex indexes enemySets directly. With no reply the board
                // stays as this placement left it.
                BoardInfo nextBoardInfo = nextInfo == null ? boardInfo : BoardUtility.CreateBoardInfo(nextInfo.cell, enemySets[nextInfo.boxIndex].element, nextInfo.direction, !isBlack, boardInfo.cells, true, false);
                // Example: 20 black and 17 white after the reply give 3; for the white side this
                // becomes -3.
                int num = nextBoardInfo.BlackCellCount() - nextBoardInfo.WhiteCellCount();
                if (!isBlack)
                {
                    num *= -1;
                }
                if (max < num)
                {
                    max = num;
                    // A new PlaceInfo is built from the cell and direction, and the box index is
                    // set on it next.
                    bestPlaceInfo = new PlaceInfo(oneInfo.cell, oneInfo.direction);
                    bestPlaceInfo.boxIndex = blockSet.blockBoxIndex;
                }
            }
        }
        return bestPlaceInfo;
    }

    /// <summary>
    /// Normal and Player1Delegate play randomly, the three ThinkFirst levels run the one-ply search
    /// with flag scoring, ThinkSecond runs the two-ply search without flags, and
    /// ThinkSecondWithFlag uses flags only while more than one block remains. Any other level
    /// yields null.
    /// </summary>
    public PlaceInfo ThinkNextPlace(bool isBlack, List<BlockSet> sets, List<BlockSet> enemySets, List<CellInfo> cellInfoes, CPULevel.Type level)
    {
        if (level == CPULevel.Type.Normal || level == CPULevel.Type.Player1Delegate)
        {
            return ThinkCPULevelRandom(isBlack, sets, cellInfoes);
        }
        if (level == CPULevel.Type.ThinkFirst || level == CPULevel.Type.ThinkFirstLevel1 || level == CPULevel.Type.ThinkFirstLevel2)
        {
            return ThinkCPULevelFirst(isBlack, sets, cellInfoes, true);
        }
        if (level == CPULevel.Type.ThinkSecond)
        {
            return ThinkCPULevelSecond(isBlack, sets, enemySets, cellInfoes, false);
        }
        if (level == CPULevel.Type.ThinkSecondWithFlag)
        {
            return ThinkCPULevelSecond(isBlack, sets, enemySets, cellInfoes, leftBlockNumber > 1);
        }
        return null;
    }

    /// <summary>
    /// Keeps only placements that surround at least one empty or enemy cell, sorted by descending
    /// score under the caller's scoring. Each index points back into placeInfoes.
    /// </summary>
    private List<SurroundInfo> CalcSurroundInfo(List<PlaceInfo> placeInfoes, List<Block.BlockElement> elements, bool isBlack, List<CellInfo> cellInfoes, int maxNumber, bool thinkFlag = false, bool isLastBlock = false)
    {
        List<SurroundInfo> surroundInfoes = new List<SurroundInfo>();
        for (int i = 0; i < placeInfoes.Count; i++)
        {
            PlaceInfo placeInfo = placeInfoes[i];
            // Each placement is simulated on its own board, and SurroundLogic counts what it would
            // enclose for this side.
            BoardInfo boardInfo = CreateBoardInfo(placeInfo, elements, isBlack, cellInfoes);
            SurroundLogic.SurroundInfo info = SurroundLogic.SurroundCellInfo(boardInfo, isBlack);
            if (info.emptyNumber == 0 && info.enemyNumber == 0)
            {
                continue;
            }
            SurroundInfo item = new SurroundInfo();
            item.index = i;
            item.surroundEmptyNum = info.emptyNumber;
            item.surroundEnemyNum = info.enemyNumber;
            item.surroundFlagNum = info.flagNumber;
            item.selfBlockNum = elements.Count;
            surroundInfoes.Add(item);
        }
        // Sorts in descending order; the caller must pass the same thinkFlag and isLastBlock to
        // Evaluate later, or the first entry may not be its best.
        surroundInfoes.Sort(delegate (SurroundInfo a, SurroundInfo b)
        {
            return b.Evaluate(thinkFlag, isLastBlock) - a.Evaluate(thinkFlag, isLastBlock);
        });
        if (surroundInfoes.Count < 2)
        {
            return surroundInfoes;
        }
        return surroundInfoes;
    }

    public class SurroundInfo
    {
        public int index;
        public int surroundEnemyNum;
        public int surroundEmptyNum;
        public int surroundFlagNum;
        public int selfBlockNum;

        public SurroundInfo()
        {
        }

        /// <summary>
        /// Plain count of enclosed cells, without weights or block size.
        /// </summary>
        public int SurroundNum()
        {
            return surroundEmptyNum + surroundEnemyNum;
        }

        /// <summary>
        /// Example with 2 empty, 1 enemy, 1 flag and a 4-element block: with flags (2 + 2 + 2 + 4)
        /// * 3 = 30, without flags (2 + 2 + 4) * 3 = 24, as the last block 2 + 2 + 4 = 8. Enemy
        /// cells count double and block size is added, so larger blocks score higher.
        /// </summary>
        public int Evaluate(bool thinkFlag = false, bool isLastBlock = false)
        {
            if (isLastBlock)
            {
                return surroundEmptyNum + surroundEnemyNum * 2 + selfBlockNum;
            }
            if (thinkFlag)
            {
                return (surroundEmptyNum + surroundEnemyNum * 2 + surroundFlagNum * 2 + selfBlockNum) * 3;
            }
            return (surroundEmptyNum + surroundEnemyNum * 2 + selfBlockNum) * 3;
        }
    }

    public class FillInfo
    {
        public int index;
        public int enemyNum;
        public int selfNum;
        public int enemyFlagNum;
        public int selfFlagNum;

        public FillInfo()
        {
        }

        /// <summary>
        /// selfNum and selfFlagNum are this side's gains, while enemyNum and enemyFlagNum are the
        /// other side's changes, negative when it loses cells. Example: self +5, enemy -1, no flags
        /// gives 5 - (-1) = 6. As the last block, flags are ignored.
        /// </summary>
        public int Evaluate(bool isLastBlock = false)
        {
            if (isLastBlock)
            {
                return selfNum - enemyNum;
            }
            return selfNum + selfFlagNum - enemyNum - enemyFlagNum;
        }
    }

    /// <summary>
    /// Placements match only when box index, direction and both anchor coordinates agree; the same
    /// cell with another block or rotation counts as different.
    /// </summary>
    bool IsEqualPlaceInfo(PlaceInfo a, PlaceInfo b)
    {
        if (a.boxIndex != b.boxIndex)
        {
            return false;
        }
        if (a.direction != b.direction)
        {
            return false;
        }
        if (a.cell.x != b.cell.x)
        {
            return false;
        }
        if (a.cell.y != b.cell.y)
        {
            return false;
        }
        return true;
    }

    bool ExistPlaceInfo(List<EvalPlaceInfo> targets, PlaceInfo a)
    {
        foreach (var info in targets)
        {
            if (IsEqualPlaceInfo(info.placeInfo, a))
            { 
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Scores placements by how the cell and flag totals of each color change between the board
    /// before and after each simulated placement. The list is shuffled in place first, so each
    /// index refers to the shuffled order of that same list, and tied scores come out in a random
    /// order. Returns at most maxNumber of the best.
    /// </summary>
    private List<FillInfo> CalcFillInfo(List<PlaceInfo> placeInfoes, List<Block.BlockElement> elements, bool isBlack, List<CellInfo> cellInfoes, int maxNumber, List<EvalPlaceInfo> targets, bool isLastBlock = false)
    {
        // Totals of the board before any placement, the baseline every candidate is compared
        // against.
        BoardUtility.BoardNumberInfo boardNum = BoardUtility.GetBoardInfo(cellInfoes);
        List<FillInfo> fillInfos = new List<FillInfo>();
        var newPlaceList = Shuffle(placeInfoes);
        for (int i = 0; i < newPlaceList.Count; i++)
        {
            if (ExistPlaceInfo(targets, newPlaceList[i]))
            {
                continue;
            }

            int enemy = 0;
            int flag = 0;
            PlaceInfo placeInfo = newPlaceList[i];
            BoardInfo boardInfo = BoardUtility.CreateBoardInfo(placeInfo.cell, elements, placeInfo.direction, isBlack, cellInfoes, true, true);
            BoardUtility.BoardNumberInfo newInfo = BoardUtility.GetBoardInfo(boardInfo.cells);

            int selfAll = elements.Count - enemy - flag;
            FillInfo fillInfo = new FillInfo();
            // Example for white: 12 black and 10 white before, 11 black and 15 white after give
            // enemyNum -1 and selfNum 5.
            fillInfo.enemyNum = !isBlack ? newInfo.blackCell - boardNum.blackCell : newInfo.whiteCell - boardNum.whiteCell;
            fillInfo.selfNum = !isBlack ? newInfo.whiteCell - boardNum.whiteCell : newInfo.blackCell - boardNum.blackCell;
            fillInfo.enemyFlagNum = !isBlack ? newInfo.blackFlag - boardNum.blackFlag : newInfo.whiteFlag - boardNum.whiteFlag;
            fillInfo.selfFlagNum = !isBlack ? newInfo.whiteFlag - boardNum.whiteFlag : newInfo.blackFlag - boardNum.blackFlag;
            fillInfo.index = i;
            fillInfos.Add(fillInfo);
        }
        fillInfos.Sort(delegate (FillInfo a, FillInfo b)
        {
            return b.Evaluate(isLastBlock) - a.Evaluate(isLastBlock);
        });
        // Math.Min keeps the range inside the list, so fewer candidates than maxNumber, including
        // none, is fine.
        return fillInfos.GetRange(0, Math.Min(maxNumber, fillInfos.Count));
    }

    /// <summary>
    /// Builds a board from cellInfoes and marks each block element at its rotated position relative
    /// to the anchor cell in this side's color, carrying the element's isBan flag.
    /// </summary>
    private BoardInfo CreateBoardInfo(PlaceInfo placeInfo, List<Block.BlockElement> elements, bool isBlack, List<CellInfo> cellInfoes)
    {
        BoardInfo boardInfo = new BoardInfo(cellInfoes);
        foreach (var element in elements)
        {
            IntVector2 pos = BoardUtility.CalcPosition(placeInfo.cell.x, placeInfo.cell.y, element, placeInfo.direction);
            if (isBlack)
            {
                boardInfo.SetCell(pos.x, pos.y, Cell.State.Black, element.isBan);
            }
            else
            {
                boardInfo.SetCell(pos.x, pos.y, Cell.State.White, element.isBan);
            }
        }
        return boardInfo;
    }

    /// <summary>
    /// Fisher-Yates shuffle in place, returning the same list rather than a copy. Each step swaps
    /// position i with a random r in i..n-1; with n = 4, i = 1 and a draw of 0.9, r = 1 + (int)(0.9
    /// * 3) = 3.
    /// </summary>
    public static List<PlaceInfo> Shuffle(List<PlaceInfo> aList)
    {
        System.Random _random = new System.Random();

        PlaceInfo temp;

        int n = aList.Count;
        for (int i = 0; i < n; i++)
        {
            // NextDouble returns a random number between 0 and 1.
            int r = i + (int)(_random.NextDouble() * (n - i));
            temp = aList[r];
            aList[r] = aList[i];
            aList[i] = temp;
        }

        return aList;
    }
}
