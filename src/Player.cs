/*
 * Runs one side of a match: its three block boxes, its next-block box, its skill box and its UI
 * panels. CanRotate, CanDrag and CanUseSkill gate human input on global manager state, and
 * BoardUpdate publishes this side's current blocks and skill to BoardManager so placement can be
 * checked. OnPlace counts down the remaining blocks after each placement. On a CPU turn, ThinkNext
 * gathers both sides' block shapes, both skills and the board cells, and hands them to the
 * cpuLogic coroutine. Its callback then auto-places a block or starts CPUSkill, and CPUSkill loops
 * back into ThinkNext.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System;
	
public class Player : MonoBehaviour
{
	public PlayerType.Type playerType;
	
	public PlayerType.NetworkType networkType;
	
	public PlayerType.ThinkType thinkType;
	
	string playerName;
	/// <summary>
	/// Setting the name also writes it to nameText, so nameText must be assigned before the first
	/// set.
	/// </summary>
	public string PlayerName 
	{ 
		get{ return playerName;}
		set 
		{
			playerName = value;
			nameText.text = value;
		}
		
	}

	public string PlayerId { get; set; }
	public int Rating { get; set; }
	public CPULevel.Type levelType;
	/// <summary>
	/// Init resets this to 8, and OnPlace lowers it by one per placement.
	/// </summary>
	public int leftBlockNumber;
	bool isBlack = true;
	/// <summary>
	/// The backing field starts true, and setting it pushes the color to both panels. Init only
	/// reapplies it to playerColorPanel.
	/// </summary>
	public bool IsBlack
	{
		get{ return isBlack;}
		set
		{
			isBlack = value;
			playerColorPanel.SetColor(isBlack);
			scoreTimePanel.SetColor(isBlack);
		}
	}
	
	[SerializeField]
	List<BlockBox>	blockBoxes;
	
	[SerializeField]
	BlockBox nextBlockBox;
	
	[SerializeField]
	SkillBox skillBox;

	[SerializeField]
	CPULogic cpuLogic;
	[SerializeField]
	Player enemyPlayer;
	
	[SerializeField]
	Text	nameText;
	[SerializeField]
	Text	timeText;
	[SerializeField]
	ScoreTimePanel scoreTimePanel;
	
	[SerializeField]
	PlayerColorPanel playerColorPanel;
	[SerializeField]
	GameObject left0CoverPanel;
	[SerializeField]
	FirstPlayerBonus firstPlayerBonus;
	[SerializeField]
	LeftNumberPanel	leftNumberPanel;
	[SerializeField]
	BigLeftNumberPanel bigLeftNumberPanel;

	/// <summary>
	/// Rotation is blocked while a skill arrow is flying, during a CPU delegate, or outside Game
	/// mode. Unlike CanDrag, it does not check whose turn it is or which player this is.
	/// </summary>
	public bool CanRotate()
	{
		// 黒矢印が飛んでいる時
		if(SkillManager.Instance().IsUsingSkill())
		{
			return false;
		}
		// CPUのデリゲート中
		if(BattleTimeManager.Instance().IsOnCPUDelegate())
		{
			return false;
		}
			
		if(ModeManager.Instance().GetMode() != ModeManager.Mode.Game)
		{
			return false;
		}
		
		return true;
	}
	
	/// <summary>
	/// Every check must pass: no player change in progress, no skill in flight, no CPU delegate,
	/// Game mode, a human controller, state OnPlayer1 and this object being Player1. So only a
	/// human Player1 can drag, and only on its own turn.
	/// </summary>
	public bool CanDrag()
	{
		if( GameManager.Instance().isChangingPlayer)
		{
			return false;
		}
		// 黒矢印が飛んでいる時
		else if(SkillManager.Instance().IsUsingSkill())
		{
			return false;
		}
		// CPUのデリゲート中
		else if(BattleTimeManager.Instance().IsOnCPUDelegate())
		{
			return false;
		}
		
		if(ModeManager.Instance().GetMode() != ModeManager.Mode.Game)
		{
			return false;
		}
			
		// 相手がCPUである
		else if(this.thinkType == PlayerType.ThinkType.CPU)
		{
			return false;
		}
		// 自分のターンではない
		else if(GameManager.Instance().gameState != GameManager.GameState.OnPlayer1)
		{
			return false;
		}
		// プレイヤー1ではない
		else if(this.playerType != PlayerType.Type.Player1)
		{
			return false;
		}
		
		return true;
	}
	
	
	/// <summary>
	/// Unlike CanDrag, this does not check isChangingPlayer or a skill already in flight.
	/// </summary>
	public bool CanUseSkill()
	{
		if(ModeManager.Instance().GetMode() != ModeManager.Mode.Game)
		{
			return false;
		}
		
		// 相手がCPUである
		if(this.thinkType == PlayerType.ThinkType.CPU)
		{
			return false;
		}
		// CPUのデリゲート中
		if(BattleTimeManager.Instance().IsOnCPUDelegate())
		{
			return false;
		}
		
		// While an item is being dragged, a skill is allowed only if a SkillBox found on this
		// object or its ancestors belongs to this player. If none is found, or it is the other
		// player's, the answer is false.
		if(DragAndDropItem.draggedItem != null)
		{
			// This local hides the skillBox field. GetComponentInParent searches this GameObject
			// first, then its parents.
			SkillBox skillBox = GetComponentInParent<SkillBox>();
			if( skillBox != null)
			{
				if( skillBox.GetPlayer().gameObject != this.gameObject)
				{
					return false;
				}
			}
			else
			{
				return false;
			}
		}
		
		// 自分のターンではない
		if(GameManager.Instance().gameState != GameManager.GameState.OnPlayer1)
		{
			return false;
		}
		// プレイヤー1ではない
		else if(this.playerType != PlayerType.Type.Player1)
		{
			return false;
		}
		
		return true;
	}
	
	public void ResetColor(bool black)
	{
		playerColorPanel.ResetColor(black);
	}
	
	public List<BlockBox> BlockBoxes()
	{
		return blockBoxes;
	}
	
	public BlockBox NextBlockBox()
	{
		return nextBlockBox;
	}
	
	public SkillBox GetSkillBox()
	{
		return skillBox;
	}
	
	/// <summary>
	/// Needs at least three boxes and three infos. Boxes 0 to 2 take infos 0 to 2 and the next box
	/// takes the last one, so with four infos it takes info 3. With exactly three, the next box
	/// repeats info 2.
	/// </summary>
	public void ShowBlock(List<BlockCardTypeInfo> infoes)
	{
		for(int i = 0;i < 3; ++i)
		{
			blockBoxes[i].Show(infoes[i]);
		}
		
		nextBlockBox.Show(infoes[infoes.Count -1]);
	}
	
	public void ShowSkill(SkillBattleInfo skillBattleInfo)
	{
		skillBox.Show(skillBattleInfo);
	}
	
	public void Init()
	{
		leftBlockNumber = 8;
		for(int i = 0; i < blockBoxes.Count; ++i)
		{
			BlockBox blockBox = blockBoxes[i];
			blockBox.Init(i);
		}
		
		// The next box gets -1, which is outside the 0-based indices the regular boxes receive in
		// the loop above.
		nextBlockBox.Init(-1);
		skillBox.Init();
		leftNumberPanel.Init();

		playerColorPanel.SetColor(isBlack);
	}
	
	public void Ready()
	{
		BoardUpdate();
	}
	
	/// <summary>
	/// Rebuilds this side's placement data from what the boxes currently show, including each
	/// block's present rotation. It tags each set with its list position k, then sends the sets and
	/// this color's skill to BoardManager.
	/// </summary>
	void BoardUpdate()
	{
		List<BlockSet> blockSets = new List<BlockSet>();
		for(int k = 0; k < blockBoxes.Count; ++k)
		{
			BlockBox b = blockBoxes[k];
			blockSets.Add(new BlockSet(
				b.currentBlock.elements, 
				b.currentBlock.blockElementGroup, 
				b.currentBlock.direction, 
				k));
		}
		BoardManager.Instance().SetBlockInfo(blockSets, IsBlack);
		SkillBattleInfo skillBattleInfo = SkillManager.Instance().GetSkillBattleInfo(IsBlack);
		BoardManager.Instance().SetSkillInfo(skillBattleInfo.skill, IsBlack);
		
		// A full garbage collection runs on each refresh, which happens on every Ready (and so
		// every Next) and every OnUseSkill.
		GC.Collect();
	}
	
	/// <summary>
	/// Wraps the board cell at (x, y) and the direction in a PlaceInfo tagged with the box index.
	/// boxIndex must be a valid position in blockBoxes.
	/// </summary>
	public void AutoPlace(int x, int y, Block.Direction direction, int boxIndex)
	{
		PlaceInfo placeInfo = new PlaceInfo(BoardManager.Instance().GetCellInfo(x, y), direction);
		placeInfo.boxIndex = boxIndex;
		blockBoxes[boxIndex].AutoPlace(placeInfo);
	}
	
	public void OnEnd()
	{
		leftNumberPanel.FlashEnd();
	}

	public void OnPlace(int x, int y, Block.Direction direction, int boxIndex, System.Action onComplete = null, System.Action onCompleteSurround = null)
	{
		// The onComplete callbacks go to the box. The bookkeeping below runs straight away rather
		// than waiting for them.
		blockBoxes[boxIndex].OnPlace(x, y, direction, onComplete, onCompleteSurround);
		
		List<CellInfo> cellInfos = BoardManager.Instance().GetCellInfoes();
		foreach(CellInfo info in cellInfos)
		{
			Cell cell = BoardManager.Instance().GetCell(info.x, info.y);
			// Clears the reserved ban on every board cell after any placement.
			cell.FinishReserveBan ();
		}		
		
		leftBlockNumber--;
		leftNumberPanel.Animation(false);
		// Starting from 8, the eighth placement brings the count to 0 and shows the cover panel.
		// Further calls would push the count negative, but the cover simply stays on.
		if(leftBlockNumber <= 0)
		{
			left0CoverPanel.SetActive(true);
		}
	}
	
	public void OnUseSkill()
	{
		skillBox.OnUseSkill();
		BoardUpdate();
	}
	
	// 次を考える タストで
	public IEnumerator	ThinkNext()
	{
		// Player1 always thinks at the Player1Delegate level, which overwrites whatever levelType
		// was set before.
		if(playerType == PlayerType.Type.Player1)
		{
			levelType = CPULevel.Type.Player1Delegate;
		}
		// Waits one frame before reading board and block state.
		yield return null;
		List<BlockSet> sets = new List<BlockSet>();
		// Shapes come from BlockManager by box index and color, always in Agree0 direction. This
		// differs from BoardUpdate, which uses the blocks as currently rotated in the boxes.
		foreach(BlockBox b in blockBoxes)
		{
			BlockCardTypeInfo shapeInfo = BlockManager.Instance().BoxBlockType(b.boxIndex, IsBlack);
			List<Block.BlockElement> elements = BlockType.BlockElements(shapeInfo.ShapeType().blockType, shapeInfo.ShapeType().banType);
			BlockElementGroup group = BlockElementGroup.GetBlockElementGroup(shapeInfo.ShapeType().blockType, shapeInfo.ShapeType().banType);
			sets.Add(new BlockSet(elements, group, Block.Direction.Agree0, b.boxIndex));
		}

		List<BlockSet> enemySets = new List<BlockSet>();
		List<BlockBox> enemyBlockBoxes = enemyPlayer.BlockBoxes();
		// The opponent's sets are built the same way, but with the opposite color (!IsBlack).
		foreach(BlockBox b in enemyBlockBoxes)
		{
			BlockCardTypeInfo shapeInfo = BlockManager.Instance().BoxBlockType(b.boxIndex, !IsBlack);
			List<Block.BlockElement> elements = BlockType.BlockElements(shapeInfo.ShapeType().blockType, shapeInfo.ShapeType().banType);
			BlockElementGroup group = BlockElementGroup.GetBlockElementGroup(shapeInfo.ShapeType().blockType, shapeInfo.ShapeType().banType);
			enemySets.Add(new BlockSet(elements, group, Block.Direction.Agree0, b.boxIndex));
		}
		
		SkillBattleInfo skill = SkillManager.Instance().GetSkillBattleInfo(IsBlack);
		SkillBattleInfo enemySkill = SkillManager.Instance().GetSkillBattleInfo(!IsBlack);
		
		List<CellInfo> infoes = BoardManager.Instance().GetCellInfoes();
		
		// チュートリアル用の作戦変更
		CPULogic.TutorialState tutorialState = CPULogic.TutorialState.NoTutorial;
		// Only these four tutorial states change the CPU's plan. Every other state, and any
		// non-tutorial battle, stays NoTutorial.
		if(TutorialBattleManager.Instance().IsBattleTutorial() )
		{
			TutorialBattleManager.BattleTutorialState state = TutorialBattleManager.Instance().tutorialState;
			if(state == TutorialBattleManager.BattleTutorialState.FirstState1)
			{
				tutorialState = CPULogic.TutorialState.Enemy1st;
			}
			else if(state == TutorialBattleManager.BattleTutorialState.SurroundState3)
			{
				tutorialState = CPULogic.TutorialState.Enemy2nd;
			}
			else if(state == TutorialBattleManager.BattleTutorialState.CannotPutState4)
			{
				tutorialState = CPULogic.TutorialState.Enemy3rd;
			}
			else if(state == TutorialBattleManager.BattleTutorialState.CannotPutState5)
			{
				tutorialState = CPULogic.TutorialState.Enemy4th;
			}
		}
			
		
		// A SKILL answer starts CPUSkill. A BLOCK answer with a PlaceInfo auto-places into the box
		// named by its boxIndex. Anything else is only logged, so no move is made.
		StartCoroutine(cpuLogic.ThinkNextPlace2(IsBlack, sets, enemySets, skill, enemySkill, infoes, levelType, leftBlockNumber, tutorialState, 
		(CPUAnswer result)=>
		{
			if(result.answerType == CPUAnswer.AnswerType.SKILL)
			{
				StartCoroutine(CPUSkill(result.skillInfo));
			}
			else if(result.answerType == CPUAnswer.AnswerType.BLOCK && result.placeInfo != null)
			{
				blockBoxes[result.placeInfo.boxIndex].AutoPlace(result.placeInfo);
			}
			else
			{
				Debug.Log("no ThinkNextPlace");
			}
		}));
	}
	
	/// <summary>
	/// A skill with no target points triggers immediate rethinking. Otherwise the first point is
	/// the target, the utility expands it into the affected cells, and the skill fires. After 2.5
	/// seconds the CPU thinks again, so it still places a block after using the skill.
	/// </summary>
	IEnumerator CPUSkill(SkillInfo skillInfo)
	{
		Debug.Log("CPUSkill : " + skillInfo.points.Count);
		if(skillInfo.points.Count == 0)
		{
			StartCoroutine(ThinkNext());
			yield break;
		}
		
		CellInfo target = BoardManager.Instance().GetCellInfo(skillInfo.points[0].x, skillInfo.points[0].y);
		List<CellInfo> infoes = DragDropSkillUtility.GetCellInfoes(skillInfo.type, target, BoardManager.Instance().GetCellInfoes());
		SkillManager.Instance().UseSkill(target, infoes);
		
		yield return new WaitForSeconds(2.5f);
		StartCoroutine(ThinkNext());
	}
	
	/// <summary>
	/// Refreshes BoardManager with this side's blocks first, so IsPlacable judges the current
	/// pieces. A false result means this player has no legal placement.
	/// </summary>
	public bool Next()
	{
		Ready();
		
		if(!BoardManager.Instance().IsPlacable())
		{
			Debug.Log("not placable : " + playerType);
			return false;
		}
		
		return true;
	}
	
	// 自分のターンならプレイヤーの色にする
	// 自分のターンでないなら灰色
	public void OnPlayerChange(bool active)
	{
		playerColorPanel.OnPlayerChange(active);
	}
	
	/// <summary>
	/// Only the side that has just become active shows the big remaining-count panel.
	/// </summary>
	public void OnPlayerChangeComplete(bool active)
	{
		if(active)
		{
			bigLeftNumberPanel.Show(leftBlockNumber, playerType);
		}
	}

	/// <summary>
	/// The delayed big-number panel appears only once the tutorial is finished. The bonus animation
	/// plays either way.
	/// </summary>
	public void ShowFirstPlayerBonus()
	{
		firstPlayerBonus.ShowAnimation();
		
		if(TutorialManager.Instance().IsTutorialFinish())
		{
			StartCoroutine(ShowBigLeftNumberPanel());
		}
		
	}
	
	IEnumerator ShowBigLeftNumberPanel()
	{
		yield return new WaitForSeconds(1.0f);
		bigLeftNumberPanel.Show(leftBlockNumber, playerType);
	}


}
