/*
 * Renders the elements of a block as image tiles and captures a screenshot of each level, once, on
 * the first frame this component updates. Update starts SaveImpl a single time, guarded by the
 * saved flag. SaveImpl sets the shared Block to each level, clones the origin image into a fresh
 * prefab instance once per element, captures, then destroys the instance before moving to the next
 * level.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BlockCheckPanel : MonoBehaviour
{
    [SerializeField]
    private Block block;

    [SerializeField]
    private GameObject prefab;

    [SerializeField]
    private Image origin;

    [SerializeField]
    private Image right;

    [SerializeField]
    private Image bottom;

    /// <summary>
    /// Set on the first Update so the capture coroutine starts only once for the lifetime of this
    /// component.
    /// </summary>
    private bool saved;

    public BlockCheckPanel()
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
    /// Renders each level of the Takefu card only, with one tile per element offset on the
    /// origin grid, and screenshots it.
    /// </summary>
    private IEnumerator SaveImpl()
    {
        for (int i = (int)BlockType.CardType.Takefu; i < (int)BlockType.CardType.Takefu + 1; i++)
        {
            BlockType.CardType cardType = (BlockType.CardType)i;
            int maxLevel = BlockType.MaxLevel(cardType);
            for (int j = 1; j <= maxLevel; j++)
            {
                int exp = BlockCardTypeInfo.LevelExp(j);
                BlockCardTypeInfo info = new BlockCardTypeInfo((BlockType.CardType)i, exp);
                block.SetType(info, true);
                block.NoDragType();
                var parent = Instantiate(prefab, transform);
                parent.SetActive(true);
                // Grid spacing is the distance from origin to the right and bottom marker images.
                // Example: with width 30 and height -30, an element at (2, -1) lands at origin +
                // 60 right + 30 up.
                float width = right.transform.position.x - origin.transform.position.x;
                float height = bottom.transform.position.y - origin.transform.position.y;
                foreach (var one in block.elements)
                {
                    Image image = Instantiate(origin, parent.transform);
                    image.transform.position = origin.transform.position + width * one.x * Vector3.right + height * one.y * Vector3.up;
                    image.gameObject.SetActive(true);
                }
                // Scaling happens after all tiles are placed, so the parent's scale applies to
                // every tile at once.
                parent.transform.localScale = BlockSizeUtility.ScalingSize(info) * Vector3.one;
                // The pause lets the new tiles render before the capture.
                yield return new WaitForSeconds(0.1f);
                SaveImage(i, j);
                // The tiles stay on screen while the capture is written, and are destroyed before
                // the next level is built.
                yield return new WaitForSeconds(0.4f);
                Destroy(parent);
            }
        }
    }

    private void SaveImage(int i, int j)
    {
        Application.CaptureScreenshot("Assets/Develops/picture" + i + "-" + j + ".png");
    }
}
