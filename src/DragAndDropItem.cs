/*
 * Drags a UI item by moving a clone, the "icon", while the original stays in place. OnBeginDrag
 * builds and scales the icon by DragType and turns off its raycasts, and OnDrag moves it and, for
 * board types, snaps it to a board cell through CalcPosition. OnEndDrag either moves the original
 * into the target cell and places a block or skill in a coroutine, or flags the cell and tweens
 * the icon back with a bounce. The static draggedItem, icon and sourceCell allow one drag at a
 * time; every end path reaches DragPostProccess or ForceEnd, which clear them and raise
 * OnItemDragEndEvent.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections;


/// <summary>
///  inventory item logic.
/// 내부적으로 해당 아이템이 어디서 시작했는지 체크한다.
/// </summary>
[RequireComponent(typeof(Image))]
public class DragAndDropItem : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler         
{
    /// <summary>
    /// Game types work with the board through BlockBox or SkillBox and snap to cells; Deck types
    /// only follow the pointer.
    /// </summary>
    public enum DragType
    {
        GameBlock,
        GameSkill,
        DeckBlock,
        DeckSkill,
    }

    /// <summary>
    /// Static and shared by every instance; set in OnBeginDrag and kept until the drop or its
    /// bounce-back animation ends, so a new drag can detect an unfinished one.
    /// </summary>
    public static DragAndDropItem draggedItem;

    /// <summary>
    /// Clone of the dragged object that follows the pointer; null when no drag is active.
    /// </summary>
    public static GameObject icon;
    /// <summary>
    /// The DragAndDropCell above the item when the drag began; game-type icons are parented next to
    /// it.
    /// </summary>
    public static DragAndDropCell sourceCell;
    /// <summary>
    /// True only between a successful board drop and the next OnBeginDrag or OnEndDrag.
    /// </summary>
    public static bool isOnPlacing = false;

    public delegate void DragEvent(DragAndDropItem item);
    public static event DragEvent OnItemDragStartEvent;
    public static event DragEvent OnItemDragEndEvent;

    public DragType dragType = DragType.DeckBlock;

    /// <summary>
    /// How much a game-type icon was enlarged at drag start; BackAnimation divides by it to shrink
    /// the icon back. Deck-type items never set it, so it stays 1.0 for them.
    /// </summary>
    private float dragScaleRate = 1.0f;

    /// <summary>
    /// Tutorial state for one drop: false means DragPostProccess re-highlights the target cell of
    /// allHighlightBox instead of turning all lights off.
    /// </summary>
    private bool isAllHighlightClear = true;
    private BlockBox allHighlightBox;

    public void OnBeginDrag(PointerEventData eventData) 
    {
        // A drag that starts while the last one still bounces back ends that one first, so its
        // animation cannot take over this drag's icon.
        if (draggedItem != null) {
            iTween.Stop(icon);
            draggedItem.StopAllCoroutines();
            draggedItem.ForceEnd();
        }
        isOnPlacing = false;

        // BoardReady gets the index of the item's box so the board can prepare for that block.
        if (dragType == DragType.GameBlock) {
            BlockBox blockbox = GetComponentInParent<BlockBox>();
            blockbox.OnBeginDrag();
            var blockGroup = GetComponent<BlockGroup>();
            blockGroup.SetAlphaColor(blockbox.GetPlayer().IsBlack);
            BoardManager.Instance().BoardReady(blockGroup.parentBlock.parentBox.boxIndex);

        } else if (dragType == DragType.GameSkill) {
            var skillbox = GetComponentInParent<SkillBox>();
            // Returning here leaves icon unset, so OnDrag does nothing and OnEndDrag goes straight
            // to DragPostProccess(false).
            if (!skillbox.GetPlayer().CanUseSkill()) {
                return;
            }
            skillbox.OnBeginDrag();
            BoardManager.Instance().BoardSkillReady();

        } else if (dragType == DragType.DeckBlock) {

        } else if (dragType == DragType.DeckSkill) {

        }

        sourceCell = GetComponentInParent<DragAndDropCell>();
        draggedItem = this;

        //initializing the icon 
        icon = (GameObject)Instantiate(draggedItem.gameObject, draggedItem.transform.position, draggedItem.transform.rotation); 

        //adjusting the icon scale in the screen

        if (dragType == DragType.GameBlock) {
            var blockgroup = GetComponent<BlockGroup>();

            // Multiplying by source lossy scale over icon lossy scale gives the unparented clone
            // the source's world scale; setting transform.parent later keeps that world scale. For
            // example, source lossy 0.5 and icon lossy 1.0 give a factor of 0.5 × 2.88 = 1.44.
            icon.transform.localScale *= (draggedItem.transform.lossyScale.x / icon.transform.lossyScale.x) * 2.88f;
            // Dividing by the shape's ScalingSize undoes that shape's box scaling. With a
            // ScalingSize of 1.44, this step and the line above give a total of 2.88 / 1.44 = 2.0.
            icon.transform.localScale *= 1.0f / BlockSizeUtility.ScalingSize(blockgroup.parentBlock.shapeType, blockgroup.parentBlock.banType);

            // The same product as the two scale steps above, kept so BackAnimation can reverse it.
            dragScaleRate = 2.88f * (1.0f / BlockSizeUtility.ScalingSize(blockgroup.parentBlock.shapeType, blockgroup.parentBlock.banType));

         } else if (dragType == DragType.GameSkill) {
            bool isBlack = GameManager.Instance().IsBlackTurn();
            Skill skill = SkillManager.Instance().GetSkill(isBlack);

            // Skills use a per-type coefficient in place of the fixed 2.88 and take no ScalingSize
            // step.
            icon.transform.localScale *= (draggedItem.transform.lossyScale.x / icon.transform.lossyScale.x) * SkillShapeType.DragDropScaleCoef(skill.type);

            dragScaleRate = SkillShapeType.DragDropScaleCoef(skill.type);
            Debug.Log("icon scale : " +icon.transform.lossyScale + "," + icon.transform.localScale);
        } else if (dragType == DragType.DeckBlock) {
            // Deck items use a fixed 1.5 enlargement, so dragScaleRate is not changed for them.
            icon.transform.localScale *= (draggedItem.transform.lossyScale.x / icon.transform.lossyScale.x) * 1.5f;

            var adjust = icon.GetComponent<AdjustBlock>();
            adjust.isCloneBlock = true;
        } else if (dragType == DragType.DeckSkill) {
            icon.transform.localScale *= (draggedItem.transform.lossyScale.x / icon.transform.lossyScale.x) * 1.5f;
        }

        icon.gameObject.name = "Icon";

        // Raycasts are turned off on the icon and all of its children so the clone under the
        // pointer does not catch the pointer events meant for the cells beneath it.
        Image imageItem = icon.GetComponent<Image>();
        imageItem.raycastTarget = false;
        RawImage[] itemContents = icon.GetComponentsInChildren<RawImage>();
        foreach (RawImage itemContent in itemContents) {
            itemContent.raycastTarget = false;
        }

        Image[] itemContents3 = icon.GetComponentsInChildren<Image>();
        foreach (Image itemContent in itemContents3) {
            itemContent.raycastTarget = false;
        }

        Text[] itemContents2 = icon.GetComponentsInChildren<Text>();
        foreach (Text itemContent in itemContents2) {
            itemContent.raycastTarget = false;
        }

        //destroy dragging script
        DestroyImmediate(icon.GetComponent<DragAndDropItem>());

        //adjust icon size based on source
        RectTransform iconTransform = icon.GetComponent<RectTransform>();
        float x = this.GetComponent<RectTransform>().sizeDelta.x; 
        // The clone gets the source's exact sizeDelta, so only its scale differs from the source.
        iconTransform.sizeDelta = new Vector2(x, this.GetComponent<RectTransform>().sizeDelta.y);

        //get canvas of scene
        Canvas myCanvas = GetComponentInParent<Canvas>();

        //set icon parent
        if (myCanvas != null) {
            // Both branches use SetAsLastSibling so the icon draws above its siblings. If no
            // Canvas is found above the item, the icon stays without a parent.
            if (dragType == DragType.GameBlock || dragType == DragType.GameSkill) {
                //在画板上,设置其他Item的Parent
                icon.transform.parent = sourceCell.transform.parent;
                icon.transform.SetAsLastSibling();
            }
            else {
                icon.transform.parent = myCanvas.transform;
                icon.transform.SetAsLastSibling();
            }
        }

        if (OnItemDragStartEvent != null) OnItemDragStartEvent(this);
    }

    /// <summary>
    /// Turns the icon's world position into 1-based board coordinates. It uses the centers of cells
    /// (1,1) and (N,N) and a cell pitch of span / (N - 1), so it assumes N &gt; 1. Example with N =
    /// 8: (1,1) at x 0 and (8,8) at x 7 give a width of 1, and an icon at x 2.6 rounds to 3, then
    /// adds 1 to give column 4. An icon at x -0.4 still maps to column 1, while x -0.6 rounds to
    /// -1, gives column 0 and returns null.
    /// </summary>
    IntVector2 CalcPosition() {
        int displaySize = BoardUtility.BoardSize;

        var bottomleft = BoardManager.Instance().GetCell(1, 1);
        var upright = BoardManager.Instance().GetCell(displaySize, displaySize);

        float width = (upright.transform.position.x - bottomleft.transform.position.x) / (displaySize - 1);
        float height = (upright.transform.position.y - bottomleft.transform.position.y) / (displaySize - 1);

        float cursorXaix = (icon.transform.position.x - bottomleft.transform.position.x) / width;
        float cursorYaix = (icon.transform.position.y - bottomleft.transform.position.y) / height;

        int blockPosX = Mathf.RoundToInt(cursorXaix) + 1;
        int blockPosY = Mathf.RoundToInt(cursorYaix) + 1;

        if (blockPosX <= 0 || blockPosX > displaySize) {
            return null;
        }

        if (blockPosY <= 0 || blockPosY > displaySize) {
            return null;
        }

        return new IntVector2(blockPosX, blockPosY);
    }

    /// <summary>
    /// Deck items sit exactly under the pointer.
    /// </summary>
    public void OnDrag(PointerEventData data) {
        if (dragType == DragType.DeckBlock && icon != null) {
            icon.transform.position = Input.mousePosition;
            return;
        } else if (dragType == DragType.DeckSkill && icon != null) {
            icon.transform.position = Input.mousePosition;
            return;
        }

        //adjust icon position
        if (icon != null) {
            // Board items sit three cell sizes above the pointer, and CalcPosition uses this
            // shifted icon position, not the pointer, to choose the cell.
            icon.transform.position = Input.mousePosition + DDCellManager.Instance().cellSize * 3.0f * Vector3.up;

            if (dragType == DragType.GameBlock) {
                IntVector2 position= CalcPosition();

                if (position == null) {
                    return;
                }

                BlockBox blockbox = GetComponentInParent<BlockBox>();

                if (blockbox) {
                    blockbox.OnBoardDrag(position.x, position.y);
                }
            } else {
                IntVector2 position= CalcPosition();
                if (position == null) {
                    return;
                }

                SkillBox skillbox = GetComponentInParent<SkillBox>();

                if (skillbox) {
                    skillbox.OnBoardDrag(position.x, position.y);
                }
            }
        }
    }

    //drag end 的无条件应对
    public static void DestroyIcon() {
        if (icon != null) {
            Debug.Log("DestroyIcon");
            GameObject.Destroy(icon);
        }
        icon = null;
        draggedItem = null;
    }
    /// <summary>
    /// Moves the original item into the drop cell, centered, with the icon's rotation, and makes
    /// its own Image catch raycasts again.
    /// </summary>
    void PostProccess(IntVector2 pos) {
        Cell cell = BoardManager.Instance().GetCell(pos.x, pos.y);

        transform.SetParent(cell.transform, false);
        transform.localPosition = Vector3.zero;
        transform.rotation = icon.transform.rotation;
        MakeRaycast(true); 
    }

    /// <summary>
    /// Same cleanup as DragPostProccess, but it always turns the board lights off and ignores the
    /// tutorial states.
    /// </summary>
    public void ForceEnd() {
        if (icon != null) {
            Destroy(icon);
            icon = null;
        }

        MakeVisible(true); 

        if (OnItemDragEndEvent != null) OnItemDragEndEvent(this);

        draggedItem = null;
        icon = null;
        sourceCell = null;

        if (dragType == DragType.GameBlock || dragType == DragType.GameSkill) {
            BoardManager.Instance().LightOff();
        }
    }

    /// <summary>
    /// Tutorial highlight flags are reset on every drop, so a value left from the last drop cannot
    /// leak into this one.
    /// </summary>
    public void OnEndDrag(PointerEventData eventData) {
        isAllHighlightClear = true;
        allHighlightBox = null;

        bool isPlacable = false; 
        isOnPlacing = false;

        if (icon != null) {
            if (dragType == DragType.GameBlock) {
                BlockBox blockbox = GetComponentInParent<BlockBox>();
                var blockGroup = GetComponent<BlockGroup>();
                // Restores the block's full color after the alpha color set in OnBeginDrag.
                blockGroup.SetColor(blockbox.GetPlayer().IsBlack);
            }

            if (dragType == DragType.GameBlock || dragType == DragType.GameSkill) {
                IntVector2 pos = CalcPosition();

                // A drop needs both a grid cell and a position inside BoardRangeManager's range;
                // failing either falls through to DragPostProccess(false).
                if (pos != null && BoardRangeManager.Instance().IsInRange(icon.transform.position)) {
                    Debug.Log("OnEndDrag : " + name + ", " + pos.x + "," + pos.y);
                    Cell cell = BoardManager.Instance().GetCell(pos.x, pos.y);

                    if (cell.cellInfo.isPlacable) {
                        isPlacable = true;
                        isOnPlacing = true;

                        // The original moves into the cell now, but placement waits in a
                        // coroutine, and DragPostProccess at the end of this method destroys the
                        // icon in the same frame.
                        PostProccess(pos);

                        if (dragType == DragType.GameBlock) {
                            StartCoroutine(BlockPlace(pos));
                        } else {
                            StartCoroutine(SkillPlace(pos));
                        }
                    } else { //Cell이 놓여질수 없는 장소라면
                        if (TutorialManager.Instance().IsTutorialFinish() == false && 
                            TutorialBattleManager.Instance().tutorialState == TutorialBattleManager.BattleTutorialState.CannotPutState1) {
                            var p = TutorialBattleManager.cannotPutState1Pos;

                            // Dropping on the tutorial's expected forbidden cell finishes that
                            // step and plays the block rejection animation. Any other cell makes
                            // DragPostProccess re-highlight the tutorial target afterwards.
                            if (p.x == pos.x && p.y == pos.y) {
                                isAllHighlightClear = true;

                                TutorialBattleManager.Instance().FinishCannotPut();

                                int boxindex = GetComponent<BlockGroup>().parentBlock.parentBox.boxIndex;
                                CannotPutAnimationBlock(pos, boxindex);
                                return;
                            } else {
                                isAllHighlightClear = false;
                                allHighlightBox = GetComponent<BlockGroup>().parentBlock.parentBox;
                            }
                        }

                        //깜빡이는 X AnimationEffect, 원래 자리로 이동
                        if (dragType == DragType.GameBlock) {
                            int boxindex = GetComponent<BlockGroup>().parentBlock.parentBox.boxIndex;
                            CannotPutAnimationBlock(pos, boxindex);
                        } else {
                            CannotPutAnimationSkill(pos);
                        }

                        // Skips DragPostProccess here; the animation chain calls it by name when
                        // the bounce ends, so the icon must live until then.
                        return;
                    }

                }
            } 
        }

        DragPostProccess(isPlacable);
    }

    void CannotPutAnimationBlock(IntVector2 pos, int boxIndex) {
        FlagAnimationUtility.FlagAnimation(pos, boxIndex);
        BackAnimation();
    }
    
    void CannotPutAnimationSkill(IntVector2 pos) {
        bool isBlack = GameManager.Instance().IsBlackTurn();
        Skill skill = SkillManager.Instance().GetSkill(isBlack);

        FlagAnimationUtility.FlagAnimation(pos, skill.type);
        BackAnimation();
    }

    /// <summary>
    /// Tweens the icon back to the original's world position over 0.25 s and divides its scale by
    /// dragScaleRate; with a rate of 2.0, a local scale of 2.88 returns to 1.44. iTween then sends
    /// StopAnimation to this object by name, and the sound plays halfway through, at 0.125 s.
    /// </summary>
    void BackAnimation() {
        //뒤로 당겨지는 Back 애니메이션
        float animeTime = 0.25f;

        var oripos = icon.transform.position;
        var source = this.transform.position;

        iTween.MoveTo(icon.gameObject, iTween.Hash("x", this.transform.position.x, "y", this.transform.position.y,
                                                  "time", animeTime, "space", "world", "oncomplete", "StopAnimation", "oncompletetarget", this.gameObject));
        iTween.ScaleTo(icon.gameObject, iTween.Hash("x", icon.transform.localScale.x / dragScaleRate, "y", icon.transform.localScale.y / dragScaleRate,
                                                  "time", animeTime ));

        StartCoroutine(StopSound());
    }

    /// <summary>
    /// Called by iTween by name, so renaming it breaks the bounce-back chain.
    /// </summary>
    void StopAnimation() {
        //다시 원점으로 돌아가는 딜레이 애니메이션
        StartCoroutine(StopAnimationImpl());
    }

    IEnumerator StopSound() {
        yield return new WaitForSeconds(0.125f);

        ZenneNixSoundManager.Instance().PlayID27_CannotPutBlock();
    }

    /// <summary>
    /// Three steps of 0.03125 s move the icon up and to the right by fractions of 0.15 cell sizes
    /// from the original's position and tilt it 10 degrees. A final 0.125 s easeOutQuad move then
    /// returns it to the origin and its starting angle, and iTween calls DragPostProccess by name.
    /// The whole bounce takes 0.21875 s.
    /// </summary>
    IEnumerator StopAnimationImpl() {
        float eachTime = 0.03125f;

        var originPos = transform.position;
        float moveSize = DDCellManager.Instance().cellSize * 0.15f;

        //탱탱거리며 돌아가는 애니메이션
        var rotation = icon.transform.rotation;
        // Quaternion.Angle is unsigned, from 0 to 180. For a rotation of -30 degrees about z, z =
        // sin(-15°) < 0 and w > 0, so the product is negative and angle becomes -30.
        float angle = Quaternion.Angle(rotation, Quaternion.identity);

        //원점 기준 반시계방향으로 회전했으므로 각도는 -값으로 나옴. 음수화해준다
        //회전한 각도가 0~180이면 양수, 180~360이면 음수. 값 간단하게 하기 위해 z,w를 활용한다.
        if (rotation.z * rotation.w < 0) {
            angle *= -1.0f;
        }
        iTween.MoveTo(icon.gameObject, iTween.Hash("x", originPos.x + moveSize * 0.186f, "y", originPos.y + moveSize * 0.277f,
                                                  "time", eachTime, "space", "world"));
        iTween.RotateTo(icon.gameObject, iTween.Hash("z", angle - 10.0f,"time", eachTime, "space", "world"));
        yield return new WaitForSeconds(eachTime);

        iTween.MoveTo(icon.gameObject, iTween.Hash("x", originPos.x + moveSize * 0.28f, "y", originPos.y + moveSize * 0.55f,
                                                  "time", eachTime, "space", "world"));
        yield return new WaitForSeconds(eachTime);

        iTween.MoveTo(icon.gameObject, iTween.Hash("x", originPos.x + moveSize * 0.27f, "y", originPos.y + moveSize * 0.53f,
                                                  "time", eachTime, "space", "world"));
        yield return new WaitForSeconds(eachTime);

        iTween.MoveTo(icon.gameObject, iTween.Hash("x", originPos.x, "y", originPos.y,
                                                  "time", eachTime * 4.0f, "easeType", "easeOutQuad", "space", "world", "oncomplete", "DragPostProccess", "oncompletetarget", this.gameObject));
        iTween.RotateTo(icon.gameObject, iTween.Hash("z", angle, "time", eachTime * 4.0f, "easeType", "easeOutQuad", "space", "world"));
    }


    /// <summary>
    /// Target of iTween's oncomplete, which names the method without an argument; it ends the drag
    /// as not placed.
    /// </summary>
    void DragPostProccess() {
        DragPostProccess(false);
    }

    /// <summary>
    /// Destroys the icon, shows the original, raises the end event and clears the shared statics.
    /// For board types, a placed item or a drop outside a tutorial drag state turns all lights off.
    /// In the tutorial's CannotPutState1, a drop on a wrong cell re-highlights the target cell;
    /// other tutorial drag states re-highlight the tutorial cell.
    /// </summary>
    void DragPostProccess(bool isPlacable) {
        if (icon != null) {
            Destroy(icon);
        }

        MakeVisible(true);

        if (OnItemDragEndEvent != null) OnItemDragEndEvent(this);

        draggedItem = null;
        icon = null;
        sourceCell = null;

        if (dragType == DragType.GameBlock || dragType == DragType.GameSkill) {
            if (isPlacable) {
                BoardManager.Instance().LightOff();
            } else {
                if (TutorialBattleManager.Instance().IsDragState() == false) {
                    BoardManager.Instance().LightOff();
                } else {
                    if (TutorialBattleManager.Instance().tutorialState == TutorialBattleManager.BattleTutorialState.CannotPutState1) {
                        if (isAllHighlightClear == true) {
                            BoardManager.Instance().LightOff();
                        } else {
                            BoardManager.Instance().ForbiddenHighlightOff(); 

                            IntVector2 pos = TutorialBattleManager.Instance().DragTargetCell();
                            allHighlightBox.TargetHighlight(pos.x, pos.y); 
                        }
                    } else {
                        BoardManager.Instance().ForbiddenHighlightOff(); 
                        TutorialBattleManager.Instance().HighlightCell();
                    }
                }
            }
        }
    }

    /// <summary>
    /// When the CPU delegate is active, nothing happens after the drop. Otherwise it waits for the
    /// end of the frame, after DragPostProccess has already run, then applies the current player's
    /// skill to the cells its shape covers around the drop cell and destroys this dragged object.
    /// </summary>
    IEnumerator SkillPlace(IntVector2 pos) {
        if (BattleTimeManager.Instance().IsOnCPUDelegate()) {
            yield break;
        }

        yield return new WaitForEndOfFrame();

        TutorialBattleManager.Instance().FinishDrag();

        bool isBlack = GameManager.Instance().IsBlackTurn();
        Skill skill = SkillManager.Instance().GetSkill(isBlack);
        Cell cell = BoardManager.Instance().GetCell(pos.x, pos.y);

        var list = DragDropSkillUtility.GetCellInfoes(skill.type, cell.cellInfo, BoardManager.Instance().GetCellInfoes());
        SkillManager.Instance().UseSkill(cell.cellInfo, list);
        DestroyImmediate(this.gameObject);
    }

    /// <summary>
    /// Same frame delay as SkillPlace; the block is then reported to GameManager with the box index
    /// taken from the item's parent box.
    /// </summary>
    IEnumerator BlockPlace(IntVector2 pos) {
        if (BattleTimeManager.Instance().IsOnCPUDelegate()) {
            Debug.Log("called cpudelegate");
            yield break;
        }

        yield return new WaitForEndOfFrame();

        TutorialBattleManager.Instance().FinishDrag();

        ZenneNixSoundManager.Instance().PlayID12_PutBlock();
        int index = GetComponent<BlockGroup>().parentBlock.parentBox.boxIndex;

        GameManager.Instance().OnBlockPlace(pos.x, pos.y, index);
    }

    /// <summary>
    /// Changes only this object's own Image, not its children.
    /// </summary>
    public void MakeRaycast(bool condition) {
        Image imageItem = GetComponent<Image>();
        if (imageItem != null) {
            imageItem.raycastTarget = condition;
        }
    }

    /// <summary>
    /// The own Image is guaranteed by RequireComponent. GetComponentsInChildren also returns this
    /// object and, by default, only active children.
    /// </summary>
    public void MakeVisible(bool condition) {
        //content visible setting
        GetComponent<Image>().enabled = condition;
        RawImage[] itemContents = GetComponentsInChildren<RawImage>();
        foreach (RawImage itemContent in itemContents) {
            itemContent.enabled = condition;
        }

        Image[] itemContents3 = GetComponentsInChildren<Image>();
        foreach (Image itemContent in itemContents3) {
            itemContent.enabled = condition;
        }

        Text[] itemContents2 = GetComponentsInChildren<Text>();
        foreach (Text itemContent in itemContents2) {
            itemContent.enabled = condition;
        }
    }
}
