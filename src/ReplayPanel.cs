using UnityEngine;

/// <summary>
/// 対戦以外で盤を見せる時(リプレイ、観戦)のパネル。GameFotterPanel が表示を切り替える。
/// </summary>
public class ReplayPanel : MonoBehaviour {
}
