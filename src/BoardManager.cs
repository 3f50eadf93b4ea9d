/*
 * Drives the live 16 by 16 board, whose CellInfo objects sit on the Cell components DDCellManager
 * supplies, addressed by 1-based x and y in row-major order. A drag start calls BoardReady or
 * BoardSkillReady, which write isPlacable on every cell and light those cells. ShowTarget,
 * ShowCannotPut and ForbiddenHighlightOff then layer drop marks over those lights. PlaceBlock and
 * ApplySkill write their results into the real CellInfo objects. Every change ends in
 * RefreshCells, which repaints cells from their state and the lights array, so lights and Cells()
 * must share one index order.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 対戦中の盤面。マスは DDCellManager が作ったもの(座標は1始まり)。
/// ドラッグ中のブロックやスキルを置ける所を cellInfo.isPlacable とハイライトで示し、置いたブロックやスキルを盤に反映する。
/// </summary>
public class BoardManager : MonoBehaviour {

	private static BoardManager manager;
	public static BoardManager Instance() {
		if (manager == null) {
			// Cached after the first lookup under the object tagged Manager.
			manager = GameObject.FindGameObjectWithTag("Manager").GetComponentInChildren<BoardManager>();
		}
		return manager;
	}

	const int BoardSize = 16;

	// マスの光り方: 置ける所、落とし先、置けない印
	enum LightType {
		None,
		Placable,
		Target,
		Forbidden,
	}
	/// <summary>
	/// Indexed by (int)LightType, so the order must match the enum.
	/// </summary>
	static readonly Color[] LightColors = {
		new Color(0f, 0f, 0f, 0f),
		new Color(1f, 0.9f, 0.3f, 0.5f),
		new Color(0.3f, 0.9f, 1f, 0.6f),
		new Color(1f, 0.2f, 0.2f, 0.6f),
	};

	// 置けない所に落とした時の印
	[SerializeField] Text cannotPutMark;

	List<CellInfo> cellInfoes;
	List<BlockSet> blockSets = new List<BlockSet>();
	bool blockSetIsBlack;
	Skill skill;

	/// <summary>
	/// One light per cell, indexed like Cells().
	/// </summary>
	LightType[] lights = new LightType[BoardSize * BoardSize];

	List<Cell> Cells() {
		return DDCellManager.Instance().cells;
	}

	public Cell GetCell(int x, int y) {
		// Example: (8,9) is index 8*16+7 = 135; x and y must be within 1 to 16.
		return Cells()[(y - 1) * BoardSize + (x - 1)];
	}

	public CellInfo GetCellInfo(int x, int y) {
		return GetCell(x, y).cellInfo;
	}

	public List<CellInfo> GetCellInfoes() {
		// Rebuilt when missing or when the cell count has changed. It holds the cells' own
		// CellInfo objects, so writes through it reach the board.
		if (cellInfoes == null || cellInfoes.Count != Cells().Count) {
			cellInfoes = new List<CellInfo>();
			foreach (Cell cell in Cells()) {
				cellInfoes.Add(cell.cellInfo);
			}
		}
		return cellInfoes;
	}

	/// <summary>
	/// 対戦の始め: 空の盤の中央に黒白2つずつ(斜めに同じ色)。
	/// </summary>
	public void ResetBoard() {
		foreach (CellInfo info in GetCellInfoes()) {
			info.state = Cell.State.Empty;
			info.isBan = false;
			info.isPlacable = false;
		}
		GetCellInfo(8, 8).state = Cell.State.Black;
		GetCellInfo(9, 9).state = Cell.State.Black;
		GetCellInfo(8, 9).state = Cell.State.White;
		GetCellInfo(9, 8).state = Cell.State.White;
		LightOff();
	}

	/// <summary>
	/// 手番のプレイヤーの手札(Player.Ready から)。
	/// </summary>
	public void SetBlockInfo(List<BlockSet> blockSets, bool isBlack) {
		this.blockSets = blockSets;
		blockSetIsBlack = isBlack;
	}

	/// <summary>
	/// Stores the skill for BoardSkillReady, which reads skill.type, so this must be called first.
	/// </summary>
	public void SetSkillInfo(Skill skill, bool isBlack) {
		this.skill = skill;
	}

	/// <summary>
	/// 手札のどれかをどこかに(どの向きでも)置けるか。
	/// </summary>
	public bool IsPlacable() {
		// Stops at the first set with any placable cell; an empty hand returns false.
		foreach (BlockSet set in blockSets) {
			if (BoardUtility.PlacableCells(blockSetIsBlack, set.element, set.elementGroup, GetCellInfoes(), set.blockBoxIndex).Count > 0) {
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// ブロックのドラッグ開始(ドラッグするのはプレイヤー1): 今の向きのまま原点を置けるマスを光らせる。
	/// </summary>
	public void BoardReady(int boxIndex) {
		Player player = GameManager.Instance().Player1;
		bool isBlack = player.IsBlack;
		Block block = player.BlockBoxes()[boxIndex].currentBlock;
		// Clear old lights first. The isPlacable values written here are read later by
		// BlockBox.OnBoardDrag and ClearMarks.
		LightOff();
		foreach (CellInfo info in GetCellInfoes()) {
			info.isPlacable = BlockPlacableUtility.IsPlacable(info, block.elements, block.blockElementGroup, block.direction, isBlack, GetCellInfoes());
			if (info.isPlacable) {
				Light(info.x, info.y, LightType.Placable);
			}
		}
		RefreshCells();
	}

	/// <summary>
	/// スキルのドラッグ開始: 落として何かが変わるマスを光らせる。
	/// </summary>
	public void BoardSkillReady() {
		bool isBlack = GameManager.Instance().IsBlackTurn();
		LightOff();
		// Reset every cell first, so only the skill's targets stay placable.
		foreach (CellInfo info in GetCellInfoes()) {
			info.isPlacable = false;
		}
		foreach (SkillUtility.TargetInfo target in SkillUtility.TargetCells(isBlack, skill.type, GetCellInfoes())) {
			target.target.isPlacable = true;
			Light(target.target.x, target.target.y, LightType.Placable);
		}
		RefreshCells();
	}

	/// <summary>
	/// ドラッグ中の落とし先に当たるマス。置けるなら target 色、置けないなら禁止の色。
	/// </summary>
	public void ShowTarget(List<IntVector2> positions, bool isPlacable) {
		// ClearMarks turns the previous drop marks back into placable lights or none before the
		// new ones are drawn; off-board positions are skipped.
		ClearMarks();
		foreach (IntVector2 pos in positions) {
			if (BoardUtility.IsOnBoard(pos.x, pos.y)) {
				Light(pos.x, pos.y, isPlacable ? LightType.Target : LightType.Forbidden);
			}
		}
		RefreshCells();
	}

	/// <summary>
	/// 置けない所に落とした印(次の LightOff / ForbiddenHighlightOff まで)。
	/// </summary>
	public void ShowCannotPut(List<IntVector2> positions) {
		ShowTarget(positions, false);
		// Set after ShowTarget, because its ClearMarks hides the mark.
		cannotPutMark.text = "×";
		cannotPutMark.gameObject.SetActive(true);
	}

	public void LightOff() {
		for (int i = 0; i < lights.Length; i++) {
			lights[i] = LightType.None;
		}
		cannotPutMark.gameObject.SetActive(false);
		RefreshCells();
	}

	/// <summary>
	/// 禁止の印と落とし先の表示だけ消し、置ける所の光は残す。
	/// </summary>
	public void ForbiddenHighlightOff() {
		ClearMarks();
		RefreshCells();
	}

	void ClearMarks() {
		for (int i = 0; i < lights.Length; i++) {
			if (lights[i] == LightType.Forbidden || lights[i] == LightType.Target) {
				// Restores the light that BoardReady or BoardSkillReady gave this cell.
				lights[i] = Cells()[i].cellInfo.isPlacable ? LightType.Placable : LightType.None;
			}
		}
		cannotPutMark.gameObject.SetActive(false);
	}

	void Light(int x, int y, LightType type) {
		lights[(y - 1) * BoardSize + (x - 1)] = type;
	}

	/// <summary>
	/// ブロックを置く: 要素のマスを自分の色にし、囲んだマスも自分の色に。フラグは予約(Player.OnPlace が確定する)。
	/// </summary>
	public void PlaceBlock(int x, int y, List<Block.BlockElement> elements, Block.Direction direction, bool isBlack) {
		// BoardUtility.CreateBoardInfo returns the resulting board; only each cell's state and
		// flag are copied back to the live cells.
		BoardInfo boardInfo = BoardUtility.CreateBoardInfo(GetCellInfo(x, y), elements, direction, isBlack, GetCellInfoes(), true, false);
		foreach (CellInfo info in boardInfo.cells) {
			CellInfo real = GetCellInfo(info.x, info.y);
			real.state = info.state;
			real.isBan = info.isBan;
		}
		foreach (Block.BlockElement element in elements) {
			if (element.isBan) {
				IntVector2 pos = BoardUtility.CalcPosition(x, y, element, direction);
				// Flag elements are only reserved on the cell here.
				GetCell(pos.x, pos.y).ReserveBan();
			}
		}
		RefreshCells();
	}

	/// <summary>
	/// スキルの効き目(SkillUtility と同じ): Fire はフラグのない相手のマスを空きに、Flag はフラグのない自分のマスをフラグに、
	/// Paint はフラグのない空きと相手のマスを自分の色に、Clean は相手のフラグを取る。
	/// </summary>
	public void ApplySkill(SkillType.Group group, List<CellInfo> cells, bool isBlack) {
		Cell.State myState = isBlack ? Cell.State.Black : Cell.State.White;
		Cell.State enemyState = isBlack ? Cell.State.White : Cell.State.Black;
		foreach (CellInfo cell in cells) {
			CellInfo real = GetCellInfo(cell.x, cell.y);
			// The branches test the group first, so each cell gets at most one change. Paint also
			// covers empty and own cells, and Flag sets the flag whether or not it is already set.
			if (group == SkillType.Group.Fire && real.state == enemyState && !real.isBan) {
				real.state = Cell.State.Empty;
			} else if (group == SkillType.Group.Flag && real.state == myState) {
				real.isBan = true;
			} else if (group == SkillType.Group.Paint && !real.isBan) {
				real.state = myState;
			} else if (group == SkillType.Group.Clean && real.state == enemyState) {
				real.isBan = false;
			}
		}
		RefreshCells();
	}

	/// <summary>
	/// マスの見た目: マスの Image に色、最初の子(DDCellCreator の Light)に光。
	/// </summary>
	void RefreshCells() {
		List<Cell> cells = Cells();
		for (int i = 0; i < cells.Count; i++) {
			CellInfo info = cells[i].cellInfo;
			cells[i].GetComponent<Image>().color = info.state == Cell.State.Empty ? ColorUtility.GrayColor5() : ColorUtility.PlayerColor(info.state == Cell.State.Black);
			Image light = cells[i].transform.GetChild(0).GetComponent<Image>();
			// A light set to None is disabled; any other light uses the colour at its enum
			// position.
			light.enabled = lights[i] != LightType.None;
			light.color = LightColors[(int)lights[i]];
		}
	}
}
