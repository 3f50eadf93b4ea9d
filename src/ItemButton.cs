/*
 * Shows one item's coin price and switches between its active and inactive icons, storing the
 * chosen state in a public flag.
 */
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;

public class ItemButton : MonoBehaviour {

    [SerializeField]
    private Button button;
    [SerializeField]
    private Text coinText;
    [SerializeField]
    private GameObject activeIcon;
    [SerializeField]
    private GameObject notActiveIcon;
	
    public ItemType.Type skillType;
    /// <summary>
    /// Written only by SetEnable. This field is separate from the component's own enabled property
    /// and does not stop Unity running the component.
    /// </summary>
    public bool enabled;

    private void Start() {
        // The price comes from ItemType.Coin for the inspector-set skillType and is written once,
        // at start.
        coinText.text = ItemType.Coin (skillType).ToString();
    }

    public void SetEnable (bool enable) {
        if(enable){
            activeIcon.SetActive(true);
            notActiveIcon.SetActive(false);
        }else{
            activeIcon.SetActive(false);
            notActiveIcon.SetActive(true);
        }

        this.enabled = enable;
    }
}
